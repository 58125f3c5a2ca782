object IBUpdateSQLEditForm: TIBUpdateSQLEditForm
  OnCloseQuery = FormCloseQuery
  OnDestroy = FormDestroy
  object PageControl: TPageControl
    object FieldsPage: TTabSheet
      object UpdateTableName: TComboBox
        OnChange = UpdateTableNameChange
        OnClick = UpdateTableNameClick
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
        PopupMenu = FieldListPopup
        OnClick = SettingsChanged
      end
      object UpdateFieldList: TListBox
        MultiSelect = True
        PopupMenu = FieldListPopup
        OnClick = SettingsChanged
      end
    end
    object SQLPage: TTabSheet
      object StatementType: TRadioGroup
        Items.Strings = (
          '&Modify'
          '&Insert'
          '&Delete'
          '&Refresh')
        ItemIndex = 0
        OnClick = StatementTypeClick
      end
      object SQLMemo: TMemo
        OnKeyPress = SQLMemoKeyPress
      end
    end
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
  object FieldListPopup: TPopupMenu
    object miSelectAll: TMenuItem
      OnClick = SelectAllClick
    end
    object miClearAll: TMenuItem
      OnClick = ClearAllClick
    end
  end
  object FTempTable: TIBTable
  end
end
