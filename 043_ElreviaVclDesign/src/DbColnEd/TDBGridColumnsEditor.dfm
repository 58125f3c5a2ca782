inherited CollectionEditor: TDBGridColumnsEditor
  inherited ActionList1: TActionList
    object AddAllFieldsCmd: TAction
      OnExecute = AddAllFieldsClick
      OnUpdate = AddAllFieldsCmdUpdate
    end
    object RestoreDefaultsCmd: TAction
      OnExecute = RestoreDefaultsClick
      OnUpdate = RestoreDefaultsCmdUpdate
    end
  end
end
