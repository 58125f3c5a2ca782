object frmIBServiceEditor: TfrmIBServiceEditor
  Left = 300
  Top = 150
  BorderStyle = bsDialog
  Width = 400
  Height = 280
  Caption = 'Service Editor'
  object ServerName: TEdit
    Left = 12
    Top = 12
    Width = 180
    Height = 21
  end
  object Protocol: TComboBox
    Left = 200
    Top = 12
    Width = 180
    Height = 21
    Items.Strings = (
      'TCP'
      'SPX'
      'NamedPipe'
      'Local')
  end
  object UserName: TEdit
    Left = 12
    Top = 44
    Width = 180
    Height = 21
  end
  object Password: TEdit
    Left = 12
    Top = 72
    Width = 180
    Height = 21
  end
  object ServiceParams: TMemo
    Left = 200
    Top = 44
    Width = 180
    Height = 140
  end
  object OKBtn: TButton
    Left = 224
    Top = 208
    Width = 75
    Height = 25
    Caption = 'OK'
    Default = True
    ModalResult = 1
  end
  object CancelBtn: TButton
    Left = 305
    Top = 208
    Width = 75
    Height = 25
    Caption = 'Cancel'
    Cancel = True
    ModalResult = 2
  end
end
