object DBEditForm: TDBEditForm
  Left = 300
  Top = 150
  BorderStyle = bsDialog
  Width = 420
  Height = 330
  Caption = 'Database Editor'
  OnCreate = FormCreate
  object DatabaseName: TEdit
    Left = 12
    Top = 12
    Width = 180
    Height = 21
  end
  object AliasName: TComboBox
    Left = 12
    Top = 40
    Width = 180
    Height = 21
    OnChange = AliasNameChange
    OnDropDown = AliasNameDropDown
  end
  object DriverName: TComboBox
    Left = 12
    Top = 68
    Width = 180
    Height = 21
    OnChange = DriverNameChange
    OnDropDown = DriverNameDropDown
  end
  object DatabaseParams: TMemo
    Left = 200
    Top = 12
    Width = 196
    Height = 160
  end
  object DefaultsButton: TButton
    Left = 200
    Top = 180
    Width = 75
    Height = 25
    Caption = '&Defaults'
    OnClick = DefaultsButtonClick
  end
  object ClearButton: TButton
    Left = 281
    Top = 180
    Width = 75
    Height = 25
    Caption = '&Clear'
    OnClick = ClearButtonClick
  end
  object LoginPrompt: TCheckBox
    Left = 12
    Top = 104
    Width = 180
    Height = 17
    Caption = '&Login prompt'
  end
  object KeepConnection: TCheckBox
    Left = 12
    Top = 128
    Width = 180
    Height = 17
    Caption = '&Keep inactive connection'
  end
  object OkButton: TButton
    Left = 240
    Top = 256
    Width = 75
    Height = 25
    Caption = 'OK'
    Default = True
    OnClick = OkButtonClick
  end
  object CancelButton: TButton
    Left = 321
    Top = 256
    Width = 75
    Height = 25
    Caption = 'Cancel'
    Cancel = True
    ModalResult = 2
  end
end
