object Form1: TForm1
  Left = 200
  Top = -3
  Width = 100000
  Caption = 'Orders '#8211' '#39'2024'#39
  Color = clBtnFace
  Font.Style = [fsBold, fsItalic]
  Scaled = False
  Hint = 
    'first part, ' +
    'second part'
  object Panel1: TPanel
    Align = alTop
    Ratio = 1.5
    object Memo1: TMemo
      Lines.Strings = (
        'one'
        'two')
      ReadOnly = True
    end
  end
  object Grid1: TDBGrid
    Columns = <
      item
        FieldName = 'ID'
        Width = 40
      end
      item
        FieldName = 'NAME'
      end>
  end
  object Image1: TImage
    Picture.Data = {
      07544269746D6170
      0001FF}
  end
end
