object AddFields: TAddFields
  OnCreate = FormCreate
  object FieldsList: TListBox
    MultiSelect = True
  end
  object OkBtn: TButton
    Default = True
    ModalResult = 1
  end
  object CancelBtn: TButton
    Cancel = True
    ModalResult = 2
  end
  object HelpBtn: TButton
    OnClick = HelpBtnClick
  end
end
