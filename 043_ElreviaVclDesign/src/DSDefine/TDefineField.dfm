object DefineField: TDefineField
  OnCreate = FormCreate
  object FieldNameLabel: TLabel
    FocusControl = FieldNameEdit
  end
  object FieldNameEdit: TEdit
    OnChange = FieldNameEditChange
  end
  object ComponentNameLabel: TLabel
    FocusControl = ComponentNameEdit
  end
  object ComponentNameEdit: TEdit
  end
  object FieldTypeLabel: TLabel
    FocusControl = FieldTypeList
  end
  object FieldTypeList: TComboBox
    OnChange = FieldTypeListChange
  end
  object SizeEdit: TEdit
  end
  object FieldKind: TRadioGroup
    Items.Strings = (
      '&Data'
      '&Calculated'
      '&Lookup')
    ItemIndex = 0
    OnClick = FieldKindClick
  end
  object LookupGroup: TGroupBox
    object KeyFieldsLabel: TLabel
      Enabled = False
      FocusControl = KeyFieldsList
    end
    object KeyFieldsList: TComboBox
      Enabled = False
    end
    object DatasetLabel: TLabel
      Enabled = False
      FocusControl = DatasetList
    end
    object DatasetList: TComboBox
      Enabled = False
      OnChange = DatasetListChange
    end
    object LookupKeysLabel: TLabel
      Enabled = False
      FocusControl = LookupKeysList
    end
    object LookupKeysList: TComboBox
      Enabled = False
    end
    object ResultFieldLabel: TLabel
      Enabled = False
      FocusControl = ResultFieldList
    end
    object ResultFieldList: TComboBox
      Enabled = False
    end
  end
  object OkBtn: TButton
    Default = True
    OnClick = OkBtnClick
  end
  object CancelBtn: TButton
    Cancel = True
    ModalResult = 2
  end
  object HelpBtn: TButton
    OnClick = HelpBtnClick
  end
end
