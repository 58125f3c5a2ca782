object IBSQLEditForm: TIBSQLEditForm
  Left = 250
  Top = 120
  Width = 520
  Height = 380
  Caption = 'SQL Editor'
  OnDestroy = FormDestroy
  OnShow = FormShow
  object TableList: TListBox
    Left = 8
    Top = 8
    Width = 160
    Height = 130
    OnClick = TableListClick
  end
  object AddTableButton: TButton
    Left = 8
    Top = 142
    Width = 160
    Height = 25
    Caption = 'Add &Table to SQL'
    OnClick = AddTableButtonClick
  end
  object FieldList: TListBox
    Left = 8
    Top = 174
    Width = 160
    Height = 130
    MultiSelect = True
  end
  object AddFieldButton: TButton
    Left = 8
    Top = 308
    Width = 160
    Height = 25
    Caption = 'Add &Field to SQL'
    OnClick = AddFieldButtonClick
  end
  object SQLMemo: TMemo
    Left = 176
    Top = 8
    Width = 328
    Height = 290
  end
  object Image1: TImage
    Left = 176
    Top = 300
    Width = 8
    Height = 8
    Visible = False
  end
  object OkButton: TButton
    Left = 348
    Top = 308
    Width = 75
    Height = 25
    Caption = 'OK'
    Default = True
    ModalResult = 1
  end
  object CancelButton: TButton
    Left = 429
    Top = 308
    Width = 75
    Height = 25
    Caption = 'Cancel'
    Cancel = True
    ModalResult = 2
  end
end
