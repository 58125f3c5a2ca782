object StrEditDlg: TStrEditDlg
  object Memo: TMemo
  end
  object OKButton: TButton
    Default = True
    ModalResult = 1
  end
  object CancelButton: TButton
    Cancel = True
    ModalResult = 2
  end
end
