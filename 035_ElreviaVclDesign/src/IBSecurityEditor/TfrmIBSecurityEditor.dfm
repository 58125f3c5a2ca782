object frmIBSecurityEditor: TfrmIBSecurityEditor
  Left = 300
  Top = 150
  BorderStyle = bsDialog
  Width = 240
  Height = 200
  Caption = 'Security Editor'
  object ServerName: TEdit
    Left = 12
    Top = 12
    Width = 200
    Height = 21
  end
  object UserName: TEdit
    Left = 12
    Top = 40
    Width = 200
    Height = 21
  end
  object Password: TEdit
    Left = 12
    Top = 68
    Width = 200
    Height = 21
  end
  object OKBtn: TButton
    Left = 56
    Top = 128
    Width = 75
    Height = 25
    Caption = 'OK'
    Default = True
    ModalResult = 1
  end
  object CancelBtn: TButton
    Left = 137
    Top = 128
    Width = 75
    Height = 25
    Caption = 'Cancel'
    Cancel = True
    ModalResult = 2
  end
end
