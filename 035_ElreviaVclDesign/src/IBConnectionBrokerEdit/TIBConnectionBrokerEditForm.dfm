object IBConnectionBrokerEditForm: TIBConnectionBrokerEditForm
  Left = 300
  Top = 150
  BorderStyle = bsDialog
  Width = 360
  Height = 260
  Caption = 'Connection Broker Editor'
  object DatabaseName: TEdit
    Left = 12
    Top = 12
    Width = 328
    Height = 21
  end
  object InitConnections: TEdit
    Left = 12
    Top = 40
    Width = 60
    Height = 21
  end
  object MaxConnections: TEdit
    Left = 80
    Top = 40
    Width = 60
    Height = 21
  end
  object ConnectionParams: TMemo
    Left = 12
    Top = 68
    Width = 328
    Height = 110
  end
  object OKBtn: TButton
    Left = 184
    Top = 190
    Width = 75
    Height = 25
    Caption = 'OK'
    Default = True
    ModalResult = 1
  end
  object CancelBtn: TButton
    Left = 265
    Top = 190
    Width = 75
    Height = 25
    Caption = 'Cancel'
    Cancel = True
    ModalResult = 2
  end
end
