object frmIBSecurityEditor: TfrmIBSecurityEditor
  object ServerName: TEdit
  end
  object UserName: TEdit
  end
  object Password: TEdit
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
