object ClientDataForm: TClientDataForm
  OnCreate = FormCreate
  object DataSetList: TListBox
    Enabled = False
    OnDblClick = DataSetListDblClick
  end
  object OkBtn: TButton
    Default = True
    Enabled = False
    ModalResult = 1
    OnClick = OkBtnClick
  end
  object CancelBtn: TButton
    Cancel = True
    ModalResult = 2
  end
  object HelpBtn: TButton
    OnClick = HelpBtnClick
  end
end
