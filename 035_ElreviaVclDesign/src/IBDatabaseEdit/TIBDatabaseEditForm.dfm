object IBDatabaseEditForm: TIBDatabaseEditForm
  object DatabaseName: TEdit
  end
  object Browse: TButton
    OnClick = BrowseClick
  end
  object UserName: TEdit
  end
  object Password: TEdit
  end
  object SQLRole: TEdit
  end
  object CharacterSet: TComboBox
  end
  object LoginPrompt: TCheckBox
  end
  object DatabaseParams: TMemo
  end
  object Test: TButton
    OnClick = TestClick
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
