object FieldsEditor: TFieldsEditor
  OnCreate = FormCreate
  OnDestroy = FormDestroy
  object FieldListBox: TListBox
    MultiSelect = True
    PopupMenu = LocalMenu
    OnClick = AListBoxClick
  end
  object Splitter1: TSplitter
    Visible = False
  end
  object AggListBox: TListBox
    MultiSelect = True
    PopupMenu = LocalMenu
    Visible = False
    OnClick = AListBoxClick
  end
  object DataSource: TDataSource
  end
  object LocalMenu: TPopupMenu
    OnPopup = LocalMenuPopup
    object AddItem: TMenuItem
      OnClick = AddItemClick
    end
    object NewItem: TMenuItem
      OnClick = NewItemClick
    end
    object Addallfields1: TMenuItem
      OnClick = AddAllFields
    end
    object CutItem: TMenuItem
      OnClick = CutItemClick
    end
    object CopyItem: TMenuItem
      OnClick = CopyItemClick
    end
    object PasteItem: TMenuItem
      OnClick = PasteItemClick
    end
    object DeleteItem: TMenuItem
      OnClick = DeleteItemClick
    end
    object SelectAllItem: TMenuItem
      OnClick = SelectAllItemClick
    end
  end
end
