object IBTransactionEditForm: TIBTransactionEditForm
  Left = 300
  Top = 150
  BorderStyle = bsDialog
  Width = 400
  Height = 240
  Caption = 'Transaction Editor'
  object TransactionGroup: TRadioGroup
    Left = 12
    Top = 12
    Width = 180
    Height = 150
    Caption = 'Transaction Properties'
    Items.Strings = (
      'Snapshot'
      'Read Committed'
      'Read-Only Table Stability'
      'Read-Write Table Stability')
    OnClick = TransactionGroupClick
  end
  object TransactionParams: TMemo
    Left = 204
    Top = 18
    Width = 176
    Height = 144
  end
  object OKBtn: TButton
    Left = 224
    Top = 176
    Width = 75
    Height = 25
    Caption = 'OK'
    Default = True
    ModalResult = 1
  end
  object CancelBtn: TButton
    Left = 305
    Top = 176
    Width = 75
    Height = 25
    Caption = 'Cancel'
    Cancel = True
    ModalResult = 2
  end
end
