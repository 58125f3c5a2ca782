object IBSQLEditForm: TIBSQLEditForm
  OnDestroy = FormDestroy
  OnShow = FormShow
  object TableList: TListBox
    OnClick = TableListClick
  end
  object AddTableButton: TButton
    OnClick = AddTableButtonClick
  end
  object FieldList: TListBox
    MultiSelect = True
  end
  object AddFieldButton: TButton
    OnClick = AddFieldButtonClick
  end
  object SQLMemo: TMemo
  end
  object Image1: TImage
    Visible = False
  end
  object OkButton: TButton
    Default = True
    ModalResult = 1
  end
  object CancelButton: TButton
    Cancel = True
    ModalResult = 2
  end
end
