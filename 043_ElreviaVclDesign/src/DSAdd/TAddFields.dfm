object AddFields: TAddFields
  Left = 320
  Top = 180
  BorderStyle = bsDialog
  Width = 200
  Height = 280
  Caption = 'Add Fields'
  OnCreate = FormCreate
  object FieldsList: TListBox
    Left = 8
    Top = 8
    Width = 176
    Height = 196
    MultiSelect = True
  end
  object OkBtn: TButton
    Left = 8
    Top = 216
    Width = 56
    Height = 25
    Caption = 'OK'
    Default = True
    ModalResult = 1
  end
  object CancelBtn: TButton
    Left = 68
    Top = 216
    Width = 56
    Height = 25
    Cancel = True
    Caption = 'Cancel'
    ModalResult = 2
  end
  object HelpBtn: TButton
    Left = 128
    Top = 216
    Width = 56
    Height = 25
    Caption = '&Help'
    OnClick = HelpBtnClick
  end
end
