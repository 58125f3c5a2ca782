object ReconcileErrorForm: TReconcileErrorForm
  OnCreate = FormCreate
  OnDestroy = FormDestroy
  object UpdateType: TLabel
  end
  object ErrorMsg: TMemo
    ReadOnly = True
  end
  object UpdateData: TStringGrid
    OnSetEditText = UpdateDataSetEditText
  end
  object ActionGroup: TRadioGroup
  end
  object ConflictsOnly: TCheckBox
  end
  object ChangedOnly: TCheckBox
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
