object IBTransactionEditForm: TIBTransactionEditForm
  object TransactionGroup: TRadioGroup
    Items.Strings = (
      'Snapshot'
      'Read Committed'
      'Read-Only Table Stability'
      'Read-Write Table Stability')
    OnClick = TransactionGroupClick
  end
  object TransactionParams: TMemo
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
