object frmIBServiceEditor: TfrmIBServiceEditor
  object ServerName: TEdit
  end
  object Protocol: TComboBox
    Items.Strings = (
      'TCP'
      'SPX'
      'NamedPipe'
      'Local')
  end
  object UserName: TEdit
  end
  object Password: TEdit
  end
  object ServiceParams: TMemo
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
