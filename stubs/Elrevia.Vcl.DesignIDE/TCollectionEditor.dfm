object CollectionEditor: TCollectionEditor
  Left = 200
  Top = 120
  Width = 240
  Height = 300
  Caption = 'Editing'
  object ListView1: TListView
    Left = 0
    Top = 0
    Width = 232
    Height = 266
    MultiSelect = True
    OnDragOver = ListView1DragOver
  end
  object ActionList1: TActionList
    object AddCmd: TAction
      Caption = '&Add New'
      OnExecute = AddCmdExecute
    end
    object DeleteCmd: TAction
      Caption = '&Delete'
      OnExecute = DeleteCmdExecute
    end
    object MoveUpCmd: TAction
      Caption = 'Move Up'
      OnExecute = MoveUpCmdExecute
    end
    object MoveDownCmd: TAction
      Caption = 'Move Down'
      OnExecute = MoveDownCmdExecute
    end
    object SelectAllCmd: TAction
      Caption = 'Select All'
      OnExecute = SelectAllCmdExecute
    end
  end
end
