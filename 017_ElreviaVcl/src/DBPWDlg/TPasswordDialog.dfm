object PasswordDialog: TPasswordDialog
  Left = 245
  Top = 108
  ActiveControl = Edit
  BorderStyle = bsDialog
  Caption = 'Enter password'
  ClientHeight = 116
  ClientWidth = 259
  Position = poScreenCenter
  object GroupBox1: TGroupBox
    Left = 8
    Top = 6
    Width = 153
    Height = 103
    Caption = 'Password'
    TabOrder = 0
    object Edit: TEdit
      Left = 10
      Top = 20
      Width = 133
      Height = 21
      PasswordChar = '*'
      TabOrder = 0
      OnChange = EditChange
    end
    object AddButton: TButton
      Left = 10
      Top = 48
      Width = 64
      Height = 21
      Caption = '&Add'
      Enabled = False
      TabOrder = 1
      OnClick = AddButtonClick
    end
    object RemoveButton: TButton
      Left = 79
      Top = 48
      Width = 64
      Height = 21
      Caption = '&Remove'
      Enabled = False
      TabOrder = 2
      OnClick = RemoveButtonClick
    end
    object RemoveAllButton: TButton
      Left = 10
      Top = 74
      Width = 133
      Height = 21
      Caption = 'Remove A&ll'
      TabOrder = 3
      OnClick = RemoveAllButtonClick
    end
  end
  object OKButton: TButton
    Left = 173
    Top = 12
    Width = 75
    Height = 25
    Caption = 'OK'
    Default = True
    Enabled = False
    ModalResult = 1
    TabOrder = 1
    OnClick = OKButtonClick
  end
  object CancelButton: TButton
    Left = 173
    Top = 44
    Width = 75
    Height = 25
    Cancel = True
    Caption = 'Cancel'
    ModalResult = 2
    TabOrder = 2
  end
end
