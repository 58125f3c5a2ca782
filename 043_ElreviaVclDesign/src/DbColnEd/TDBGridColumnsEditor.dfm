inherited CollectionEditor: TDBGridColumnsEditor
  Caption = 'DBGridColumnsEditor'
  inherited ActionList1: TActionList
    object AddAllFieldsCmd: TAction
      Caption = 'Add &All Fields'
      OnExecute = AddAllFieldsClick
      OnUpdate = AddAllFieldsCmdUpdate
    end
    object RestoreDefaultsCmd: TAction
      Caption = '&Restore Defaults'
      OnExecute = RestoreDefaultsClick
      OnUpdate = RestoreDefaultsCmdUpdate
    end
  end
end
