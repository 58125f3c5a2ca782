object DBEditForm: TDBEditForm
  OnCreate = FormCreate
  object DatabaseName: TEdit
  end
  object AliasName: TComboBox
    OnChange = AliasNameChange
    OnDropDown = AliasNameDropDown
  end
  object DriverName: TComboBox
    OnChange = DriverNameChange
    OnDropDown = DriverNameDropDown
  end
  object DatabaseParams: TMemo
  end
  object DefaultsButton: TButton
    OnClick = DefaultsButtonClick
  end
  object ClearButton: TButton
    OnClick = ClearButtonClick
  end
  object LoginPrompt: TCheckBox
  end
  object KeepConnection: TCheckBox
  end
  object OkButton: TButton
    Default = True
    OnClick = OkButtonClick
  end
  object CancelButton: TButton
    Cancel = True
    ModalResult = 2
  end
end
