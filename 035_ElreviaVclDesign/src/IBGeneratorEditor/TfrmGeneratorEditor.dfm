object frmGeneratorEditor: TfrmGeneratorEditor
  Left = 300
  Top = 150
  BorderStyle = bsDialog
  Width = 320
  Height = 250
  Caption = 'Generator Properties'
  object cbxGenerators: TComboBox
    Left = 100
    Top = 12
    Width = 200
    Height = 21
  end
  object cbxFields: TComboBox
    Left = 100
    Top = 40
    Width = 200
    Height = 21
  end
  object edtIncrement: TEdit
    Left = 100
    Top = 68
    Width = 60
    Height = 21
  end
  object grpApplyEvent: TRadioGroup
    Left = 12
    Top = 96
    Width = 288
    Height = 80
    Caption = 'Apply Event'
    Items.Strings = (
      'On New Record'
      'On Post'
      'On Server')
  end
  object btnOk: TButton
    Left = 144
    Top = 186
    Width = 75
    Height = 25
    Caption = 'OK'
    Default = True
    ModalResult = 1
  end
  object btnCancel: TButton
    Left = 225
    Top = 186
    Width = 75
    Height = 25
    Caption = 'Cancel'
    Cancel = True
    ModalResult = 2
  end
end
