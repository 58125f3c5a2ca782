object LinkFields: TLinkFields
  OnCreate = FormCreate
  OnDestroy = FormDestroy
  object IndexLabel: TLabel
  end
  object IndexList: TComboBox
    OnChange = IndexListChange
  end
  object DetailList: TListBox
    OnClick = BindingListClick
  end
  object AddButton: TButton
    Enabled = False
    OnClick = AddButtonClick
  end
  object MasterList: TListBox
    OnClick = BindingListClick
  end
  object BindList: TListBox
    MultiSelect = True
    OnClick = BindListClick
  end
  object DeleteButton: TButton
    Enabled = False
    OnClick = DeleteButtonClick
  end
  object ClearButton: TButton
    Enabled = False
    OnClick = ClearButtonClick
  end
  object Button1: TButton
    Default = True
    ModalResult = 1
    OnClick = Button1Click
  end
  object Button2: TButton
    Cancel = True
    ModalResult = 2
  end
  object Help: TButton
    OnClick = HelpClick
  end
end
