object ClientDataForm: TClientDataForm
  Left = 300
  Top = 180
  BorderStyle = bsDialog
  Width = 260
  Height = 280
  Caption = 'Assign Local Data'
  OnCreate = FormCreate
  object DataSetList: TListBox
    Left = 8
    Top = 8
    Width = 236
    Height = 196
    Enabled = False
    OnDblClick = DataSetListDblClick
  end
  object OkBtn: TButton
    Left = 8
    Top = 216
    Width = 75
    Height = 25
    Caption = 'OK'
    Default = True
    Enabled = False
    ModalResult = 1
    OnClick = OkBtnClick
  end
  object CancelBtn: TButton
    Left = 88
    Top = 216
    Width = 75
    Height = 25
    Cancel = True
    Caption = 'Cancel'
    ModalResult = 2
  end
  object HelpBtn: TButton
    Left = 168
    Top = 216
    Width = 75
    Height = 25
    Caption = '&Help'
    OnClick = HelpBtnClick
  end
end
