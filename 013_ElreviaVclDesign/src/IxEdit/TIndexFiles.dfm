object IndexFiles: TIndexFiles
  Left = 300
  Top = 150
  BorderStyle = bsDialog
  Width = 340
  Height = 260
  Caption = 'Index Files'
  OnCreate = FormCreate
  object ListBox1: TListBox
    Left = 12
    Top = 12
    Width = 220
    Height = 200
    MultiSelect = True
    OnClick = ListBox1Click
  end
  object Add: TButton
    Left = 244
    Top = 12
    Width = 75
    Height = 25
    Caption = '&Add...'
    OnClick = AddClick
  end
  object Delete: TButton
    Left = 244
    Top = 42
    Width = 75
    Height = 25
    Caption = '&Delete'
    OnClick = DeleteClick
  end
  object Clear: TButton
    Left = 244
    Top = 72
    Width = 75
    Height = 25
    Caption = '&Clear'
    OnClick = ClearClick
  end
  object Ok: TButton
    Left = 244
    Top = 156
    Width = 75
    Height = 25
    Caption = 'OK'
    Default = True
    ModalResult = 1
  end
  object Cancel: TButton
    Left = 244
    Top = 186
    Width = 75
    Height = 25
    Caption = 'Cancel'
    Cancel = True
    ModalResult = 2
  end
  object OpenDialog: TOpenDialog
    Filter = 'dBASE index files|*.mdx;*.ndx'
  end
end
