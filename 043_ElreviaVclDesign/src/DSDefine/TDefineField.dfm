object DefineField: TDefineField
  Left = 300
  Top = 160
  BorderStyle = bsDialog
  Width = 380
  Height = 330
  Caption = 'New Field'
  OnCreate = FormCreate
  object FieldNameLabel: TLabel
    Left = 12
    Top = 12
    Width = 40
    Height = 13
    Caption = '&Name:'
    FocusControl = FieldNameEdit
  end
  object FieldNameEdit: TEdit
    Left = 12
    Top = 28
    Width = 110
    Height = 21
    OnChange = FieldNameEditChange
  end
  object ComponentNameLabel: TLabel
    Left = 132
    Top = 12
    Width = 60
    Height = 13
    Caption = 'C&omponent:'
    FocusControl = ComponentNameEdit
  end
  object ComponentNameEdit: TEdit
    Left = 132
    Top = 28
    Width = 110
    Height = 21
  end
  object FieldTypeLabel: TLabel
    Left = 12
    Top = 56
    Width = 30
    Height = 13
    Caption = '&Type:'
    FocusControl = FieldTypeList
  end
  object FieldTypeList: TComboBox
    Left = 12
    Top = 72
    Width = 110
    Height = 21
    OnChange = FieldTypeListChange
  end
  object SizeEditLabel: TLabel
    Left = 132
    Top = 56
    Width = 24
    Height = 13
    Caption = '&Size:'
    FocusControl = SizeEdit
  end
  object SizeEdit: TEdit
    Left = 132
    Top = 72
    Width = 60
    Height = 21
  end
  object FieldKind: TRadioGroup
    Left = 12
    Top = 104
    Width = 350
    Height = 40
    Caption = 'Field type'
    Columns = 3
    Items.Strings = (
      '&Data'
      '&Calculated'
      '&Lookup')
    ItemIndex = 0
    OnClick = FieldKindClick
  end
  object LookupGroup: TGroupBox
    Left = 12
    Top = 152
    Width = 350
    Height = 110
    Caption = 'Lookup definition'
    object KeyFieldsLabel: TLabel
      Left = 8
      Top = 16
      Width = 50
      Height = 13
      Caption = '&Key Fields:'
      Enabled = False
      FocusControl = KeyFieldsList
    end
    object KeyFieldsList: TComboBox
      Left = 8
      Top = 32
      Width = 160
      Height = 21
      Enabled = False
    end
    object DatasetLabel: TLabel
      Left = 180
      Top = 16
      Width = 40
      Height = 13
      Caption = 'D&ataset:'
      Enabled = False
      FocusControl = DatasetList
    end
    object DatasetList: TComboBox
      Left = 180
      Top = 32
      Width = 160
      Height = 21
      Enabled = False
      OnChange = DatasetListChange
    end
    object LookupKeysLabel: TLabel
      Left = 8
      Top = 60
      Width = 60
      Height = 13
      Caption = 'Look&up Keys:'
      Enabled = False
      FocusControl = LookupKeysList
    end
    object LookupKeysList: TComboBox
      Left = 8
      Top = 76
      Width = 160
      Height = 21
      Enabled = False
    end
    object ResultFieldLabel: TLabel
      Left = 180
      Top = 60
      Width = 60
      Height = 13
      Caption = '&Result Field:'
      Enabled = False
      FocusControl = ResultFieldList
    end
    object ResultFieldList: TComboBox
      Left = 180
      Top = 76
      Width = 160
      Height = 21
      Enabled = False
    end
  end
  object OkBtn: TButton
    Left = 128
    Top = 272
    Width = 75
    Height = 25
    Caption = 'OK'
    Default = True
    OnClick = OkBtnClick
  end
  object CancelBtn: TButton
    Left = 208
    Top = 272
    Width = 75
    Height = 25
    Cancel = True
    Caption = 'Cancel'
    ModalResult = 2
  end
  object HelpBtn: TButton
    Left = 288
    Top = 272
    Width = 75
    Height = 25
    Caption = '&Help'
    OnClick = HelpBtnClick
  end
end
