object FieldsEditor: TFieldsEditor
  Left = 300
  Top = 150
  Width = 180
  Height = 280
  Caption = 'FieldsEditor'
  OnCreate = FormCreate
  OnDestroy = FormDestroy
  object FieldListBox: TListBox
    Left = 0
    Top = 0
    Width = 172
    Height = 180
    MultiSelect = True
    PopupMenu = LocalMenu
    OnClick = AListBoxClick
  end
  object Splitter1: TSplitter
    Left = 0
    Top = 180
    Width = 172
    Height = 3
    Visible = False
  end
  object AggListBox: TListBox
    Left = 0
    Top = 183
    Width = 172
    Height = 63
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
      Caption = '&Add fields...'
      OnClick = AddItemClick
    end
    object NewItem: TMenuItem
      Caption = '&New field...'
      OnClick = NewItemClick
    end
    object Addallfields1: TMenuItem
      Caption = 'Add all fields'
      OnClick = AddAllFields
    end
    object N1: TMenuItem
      Caption = '-'
    end
    object CutItem: TMenuItem
      Caption = 'Cu&t'
      OnClick = CutItemClick
    end
    object CopyItem: TMenuItem
      Caption = '&Copy'
      OnClick = CopyItemClick
    end
    object PasteItem: TMenuItem
      Caption = '&Paste'
      OnClick = PasteItemClick
    end
    object DeleteItem: TMenuItem
      Caption = '&Delete'
      OnClick = DeleteItemClick
    end
    object SelectAllItem: TMenuItem
      Caption = 'Se&lect all'
      OnClick = SelectAllItemClick
    end
  end
end
