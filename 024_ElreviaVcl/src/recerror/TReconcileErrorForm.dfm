object ReconcileErrorForm: TReconcileErrorForm
  Left = 192
  Top = 107
  BorderStyle = bsDialog
  Caption = 'Update Error'
  ClientHeight = 309
  ClientWidth = 433
  Position = poScreenCenter
  OnCreate = FormCreate
  OnDestroy = FormDestroy
  object IconImage: TImage
    Left = 12
    Top = 10
    Width = 34
    Height = 34
  end
  object UpdateType: TLabel
    Left = 56
    Top = 8
    Width = 64
    Height = 13
  end
  object ErrorMsg: TMemo
    Left = 56
    Top = 26
    Width = 366
    Height = 47
    ReadOnly = True
    TabOrder = 0
  end
  object UpdateData: TStringGrid
    Left = 8
    Top = 82
    Width = 414
    Height = 139
    ColCount = 4
    DefaultColWidth = 100
    RowCount = 2
    TabOrder = 1
    OnSetEditText = UpdateDataSetEditText
  end
  object ActionGroup: TRadioGroup
    Left = 8
    Top = 228
    Width = 268
    Height = 75
    Caption = ' Reconcile Action '
    Columns = 2
    TabOrder = 2
  end
  object ConflictsOnly: TCheckBox
    Left = 286
    Top = 234
    Width = 135
    Height = 17
    Caption = 'Show conflicting fields only'
    TabOrder = 3
  end
  object ChangedOnly: TCheckBox
    Left = 286
    Top = 254
    Width = 135
    Height = 17
    Caption = 'Show changed fields only'
    TabOrder = 4
  end
  object OKBtn: TButton
    Left = 266
    Top = 278
    Width = 75
    Height = 25
    Caption = 'OK'
    Default = True
    ModalResult = 1
    TabOrder = 5
  end
  object CancelBtn: TButton
    Left = 347
    Top = 278
    Width = 75
    Height = 25
    Cancel = True
    Caption = 'Cancel'
    ModalResult = 2
    TabOrder = 6
  end
end
