object LinkFields: TLinkFields
  Left = 300
  Top = 160
  BorderStyle = bsDialog
  Width = 360
  Height = 300
  Caption = 'Field Link Designer'
  OnCreate = FormCreate
  OnDestroy = FormDestroy
  object IndexLabel: TLabel
    Left = 8
    Top = 12
    Width = 80
    Height = 13
    Caption = 'A&vailable Indexes'
    FocusControl = IndexList
  end
  object IndexList: TComboBox
    Left = 96
    Top = 8
    Width = 150
    Height = 21
    OnChange = IndexListChange
  end
  object DetailList: TListBox
    Left = 8
    Top = 40
    Width = 130
    Height = 80
    OnClick = BindingListClick
  end
  object AddButton: TButton
    Left = 146
    Top = 56
    Width = 60
    Height = 25
    Caption = '&Add'
    Enabled = False
    OnClick = AddButtonClick
  end
  object MasterList: TListBox
    Left = 214
    Top = 40
    Width = 130
    Height = 80
    OnClick = BindingListClick
  end
  object BindList: TListBox
    Left = 8
    Top = 132
    Width = 260
    Height = 90
    MultiSelect = True
    OnClick = BindListClick
  end
  object DeleteButton: TButton
    Left = 276
    Top = 132
    Width = 68
    Height = 25
    Caption = '&Delete'
    Enabled = False
    OnClick = DeleteButtonClick
  end
  object ClearButton: TButton
    Left = 276
    Top = 164
    Width = 68
    Height = 25
    Caption = '&Clear'
    Enabled = False
    OnClick = ClearButtonClick
  end
  object Button1: TButton
    Left = 112
    Top = 236
    Width = 75
    Height = 25
    Caption = 'OK'
    Default = True
    ModalResult = 1
    OnClick = Button1Click
  end
  object Button2: TButton
    Left = 192
    Top = 236
    Width = 75
    Height = 25
    Cancel = True
    Caption = 'Cancel'
    ModalResult = 2
  end
  object Help: TButton
    Left = 272
    Top = 236
    Width = 75
    Height = 25
    Caption = '&Help'
    OnClick = HelpClick
  end
end
