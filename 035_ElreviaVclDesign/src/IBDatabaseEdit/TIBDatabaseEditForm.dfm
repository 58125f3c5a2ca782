object IBDatabaseEditForm: TIBDatabaseEditForm
  Left = 300
  Top = 150
  BorderStyle = bsDialog
  Width = 420
  Height = 330
  Caption = 'Database Component Editor'
  object DatabaseName: TEdit
    Left = 12
    Top = 12
    Width = 300
    Height = 21
  end
  object Browse: TButton
    Left = 320
    Top = 10
    Width = 75
    Height = 25
    Caption = '&Browse'
    OnClick = BrowseClick
  end
  object UserName: TEdit
    Left = 12
    Top = 44
    Width = 140
    Height = 21
  end
  object Password: TEdit
    Left = 12
    Top = 72
    Width = 140
    Height = 21
  end
  object SQLRole: TEdit
    Left = 12
    Top = 100
    Width = 140
    Height = 21
  end
  object CharacterSet: TComboBox
    Left = 12
    Top = 128
    Width = 140
    Height = 21
  end
  object LoginPrompt: TCheckBox
    Left = 12
    Top = 160
    Width = 140
    Height = 17
    Caption = 'Login Prompt'
  end
  object DatabaseParams: TMemo
    Left = 168
    Top = 44
    Width = 228
    Height = 133
  end
  object Test: TButton
    Left = 12
    Top = 256
    Width = 75
    Height = 25
    Caption = '&Test'
    OnClick = TestClick
  end
  object OKBtn: TButton
    Left = 240
    Top = 256
    Width = 75
    Height = 25
    Caption = 'OK'
    Default = True
    ModalResult = 1
  end
  object CancelBtn: TButton
    Left = 321
    Top = 256
    Width = 75
    Height = 25
    Caption = 'Cancel'
    Cancel = True
    ModalResult = 2
  end
end
