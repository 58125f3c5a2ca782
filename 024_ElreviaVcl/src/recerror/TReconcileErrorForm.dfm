object ReconcileErrorForm: TReconcileErrorForm
  OnCreate = FormCreate
  OnDestroy = FormDestroy
  object UpdateType: TLabel
  end
  object ErrorMsg: TMemo
    ReadOnly = True
  end
  object UpdateData: TStringGrid
    OnSelectCell = UpdateDataSelectCell
    OnSetEditText = UpdateDataSetEditText
  end
  object ActionGroup: TRadioGroup
  end
  object ConflictsOnly: TCheckBox
    OnClick = DisplayFieldValues
  end
  object ChangedOnly: TCheckBox
    OnClick = DisplayFieldValues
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
