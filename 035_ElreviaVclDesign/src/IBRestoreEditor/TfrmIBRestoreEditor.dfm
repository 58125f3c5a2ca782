object frmIBRestoreEditor: TfrmIBRestoreEditor
  object FileList: TMemo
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
