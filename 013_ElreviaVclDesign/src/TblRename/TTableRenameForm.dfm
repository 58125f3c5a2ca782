object TableRenameForm: TTableRenameForm
  Left = 300
  Top = 150
  BorderStyle = bsDialog
  Width = 300
  Height = 140
  Caption = 'Rename Table'
  object OldNameLabel: TLabel
    Left = 12
    Top = 12
    Width = 260
    Height = 13
  end
  object NewName: TEdit
    Left = 12
    Top = 32
    Width = 260
    Height = 21
  end
  object OkButton: TButton
    Left = 116
    Top = 68
    Width = 75
    Height = 25
    Caption = 'OK'
    Default = True
    ModalResult = 1
  end
  object CancelButton: TButton
    Left = 197
    Top = 68
    Width = 75
    Height = 25
    Caption = 'Cancel'
    Cancel = True
    ModalResult = 2
  end
end
