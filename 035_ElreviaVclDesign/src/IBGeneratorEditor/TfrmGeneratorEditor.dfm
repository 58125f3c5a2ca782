object frmGeneratorEditor: TfrmGeneratorEditor
  object cbxGenerators: TComboBox
  end
  object cbxFields: TComboBox
  end
  object edtIncrement: TEdit
  end
  object grpApplyEvent: TRadioGroup
    Items.Strings = (
      'On New Record'
      'On Post'
      'On Server')
  end
  object btnOk: TButton
    Default = True
    ModalResult = 1
  end
  object btnCancel: TButton
    Cancel = True
    ModalResult = 2
  end
end
