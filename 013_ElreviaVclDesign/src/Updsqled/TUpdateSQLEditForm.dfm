object UpdateSQLEditForm: TUpdateSQLEditForm
  Left = 250
  Top = 120
  BorderStyle = bsDialog
  Width = 460
  Height = 360
  Caption = 'UpdateSQL Editor'
  object PageControl: TPageControl
    Left = 8
    Top = 8
    Width = 436
    Height = 280
    object FieldsPage: TTabSheet
      Caption = 'Options'
      object UpdateTableName: TComboBox
        Left = 8
        Top = 20
        Width = 130
        Height = 21
        OnChange = SettingsChanged
      end
      object GetTableFieldsButton: TButton
        Left = 8
        Top = 50
        Width = 130
        Height = 25
        Caption = 'Get &Table Fields'
        OnClick = GetTableFieldsButtonClick
      end
      object DefaultButton: TButton
        Left = 8
        Top = 80
        Width = 130
        Height = 25
        Caption = '&Dataset Defaults'
        OnClick = DefaultButtonClick
      end
      object PrimaryKeyButton: TButton
        Left = 8
        Top = 110
        Width = 130
        Height = 25
        Caption = 'Select &Primary Keys'
        OnClick = PrimaryKeyButtonClick
      end
      object GenerateButton: TButton
        Left = 8
        Top = 140
        Width = 130
        Height = 25
        Caption = '&Generate SQL'
        OnClick = GenerateButtonClick
      end
      object QuoteFields: TCheckBox
        Left = 8
        Top = 172
        Width = 130
        Height = 17
        Caption = '&Quote Field Names'
        OnClick = SettingsChanged
      end
      object KeyFieldList: TListBox
        Left = 148
        Top = 20
        Width = 130
        Height = 220
        MultiSelect = True
        OnClick = SettingsChanged
      end
      object UpdateFieldList: TListBox
        Left = 288
        Top = 20
        Width = 130
        Height = 220
        MultiSelect = True
        OnClick = SettingsChanged
      end
    end
    object SQLPage: TTabSheet
      Caption = 'SQL'
      object StatementType: TRadioGroup
        Left = 8
        Top = 4
        Width = 412
        Height = 40
        Columns = 3
        Items.Strings = (
          '&Modify'
          '&Insert'
          '&Delete')
        ItemIndex = 0
        OnClick = StatementTypeClick
      end
      object SQLMemo: TMemo
        Left = 8
        Top = 50
        Width = 412
        Height = 190
      end
    end
  end
  object OkButton: TButton
    Left = 206
    Top = 296
    Width = 75
    Height = 25
    Caption = 'OK'
    Default = True
    ModalResult = 1
    OnClick = OkButtonClick
  end
  object CancelButton: TButton
    Left = 287
    Top = 296
    Width = 75
    Height = 25
    Caption = 'Cancel'
    Cancel = True
    ModalResult = 2
  end
  object FTempTable: TTable
  end
end
