object CollectionEditor: TCollectionEditor
  object ListView1: TListView
    MultiSelect = True
    OnDragOver = ListView1DragOver
  end
  object ActionList1: TActionList
    object AddCmd: TAction
      OnExecute = AddCmdExecute
    end
    object DeleteCmd: TAction
      OnExecute = DeleteCmdExecute
    end
    object MoveUpCmd: TAction
      OnExecute = MoveUpCmdExecute
    end
    object MoveDownCmd: TAction
      OnExecute = MoveDownCmdExecute
    end
    object SelectAllCmd: TAction
      OnExecute = SelectAllCmdExecute
    end
  end
end
