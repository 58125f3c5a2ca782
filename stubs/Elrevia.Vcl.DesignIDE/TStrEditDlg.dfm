object StrEditDlg: TStrEditDlg
  Left = 250
  Top = 150
  BorderStyle = bsDialog
  Width = 420
  Height = 300
  Caption = 'String List Editor'
  object Memo: TMemo
    Left = 8
    Top = 8
    Width = 396
    Height = 220
  end
  object OKButton: TButton
    Left = 248
    Top = 236
    Width = 75
    Height = 25
    Caption = 'OK'
    Default = True
    ModalResult = 1
  end
  object CancelButton: TButton
    Left = 328
    Top = 236
    Width = 75
    Height = 25
    Cancel = True
    Caption = 'Cancel'
    ModalResult = 2
  end
end
