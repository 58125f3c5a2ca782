object PasswordDialog: TPasswordDialog
  ActiveControl = Edit
  object Edit: TEdit
    PasswordChar = '*'
    OnChange = EditChange
  end
  object AddButton: TButton
    Enabled = False
    OnClick = AddButtonClick
  end
  object RemoveButton: TButton
    Enabled = False
    OnClick = RemoveButtonClick
  end
  object RemoveAllButton: TButton
    OnClick = RemoveAllButtonClick
  end
  object OKButton: TButton
    Default = True
    Enabled = False
    ModalResult = 1
    OnClick = OKButtonClick
  end
  object CancelButton: TButton
    Cancel = True
    ModalResult = 2
  end
end
