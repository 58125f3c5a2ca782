object IndexFiles: TIndexFiles
  OnCreate = FormCreate
  object ListBox1: TListBox
    MultiSelect = True
    OnClick = ListBox1Click
  end
  object Add: TButton
    OnClick = AddClick
  end
  object Delete: TButton
    OnClick = DeleteClick
  end
  object Clear: TButton
    OnClick = ClearClick
  end
  object Ok: TButton
    Default = True
    ModalResult = 1
  end
  object Cancel: TButton
    Cancel = True
    ModalResult = 2
  end
  object OpenDialog: TOpenDialog
    Filter = 'dBASE index files|*.mdx;*.ndx'
  end
end
