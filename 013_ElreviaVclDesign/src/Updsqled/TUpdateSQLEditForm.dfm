object UpdateSQLEditForm: TUpdateSQLEditForm
  object UpdateTableName: TComboBox
    OnChange = SettingsChanged
  end
  object GetTableFieldsButton: TButton
    OnClick = GetTableFieldsButtonClick
  end
  object DefaultButton: TButton
    OnClick = DefaultButtonClick
  end
  object PrimaryKeyButton: TButton
    OnClick = PrimaryKeyButtonClick
  end
  object GenerateButton: TButton
    OnClick = GenerateButtonClick
  end
  object QuoteFields: TCheckBox
    OnClick = SettingsChanged
  end
  object KeyFieldList: TListBox
    MultiSelect = True
    OnClick = SettingsChanged
  end
  object UpdateFieldList: TListBox
    MultiSelect = True
    OnClick = SettingsChanged
  end
  object StatementType: TRadioGroup
    Items.Strings = (
      'Modify'
      'Insert'
      'Delete')
    ItemIndex = 0
    OnClick = StatementTypeClick
  end
  object SQLMemo: TMemo
  end
  object OkButton: TButton
    Default = True
    ModalResult = 1
    OnClick = OkButtonClick
  end
  object CancelButton: TButton
    Cancel = True
    ModalResult = 2
  end
  object FTempTable: TTable
  end
end
