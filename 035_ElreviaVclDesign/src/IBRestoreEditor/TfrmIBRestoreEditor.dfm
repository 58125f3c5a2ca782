object frmIBRestoreEditor: TfrmIBRestoreEditor
  Left = 300
  Top = 150
  BorderStyle = bsDialog
  Width = 340
  Height = 260
  Caption = 'Files'
  object FileList: TMemo
    Left = 12
    Top = 12
    Width = 308
    Height = 170
  end
  object OKBtn: TButton
    Left = 164
    Top = 192
    Width = 75
    Height = 25
    Caption = 'OK'
    Default = True
    ModalResult = 1
  end
  object CancelBtn: TButton
    Left = 245
    Top = 192
    Width = 75
    Height = 25
    Caption = 'Cancel'
    Cancel = True
    ModalResult = 2
  end
end
