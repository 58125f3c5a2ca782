object IBConnectionBrokerEditForm: TIBConnectionBrokerEditForm
  object DatabaseName: TEdit
  end
  object InitConnections: TEdit
  end
  object MaxConnections: TEdit
  end
  object ConnectionParams: TMemo
  end
  object OKBtn: TButton
    Default = True
    ModalResult = 1
  end
  object CancelBtn: TButton
    Cancel = True
    ModalResult = 2
  end
end
