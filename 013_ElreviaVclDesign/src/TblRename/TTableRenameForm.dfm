object TableRenameForm: TTableRenameForm
  object OldNameLabel: TLabel
  end
  object NewName: TEdit
  end
  object OkButton: TButton
    Default = True
    ModalResult = 1
  end
  object CancelButton: TButton
    Cancel = True
    ModalResult = 2
  end
end
