using System;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
public partial class TextShape
{
    /// <summary>
    /// Measures the text in the style's font into textSize (whole pixels, rounded up; an empty
    /// text is as high as one line) and tells whether the size changed.
    /// </summary>
    protected virtual bool updateSize()
    {
        Font font = Style.Font;
        Size size = Size.Empty;
        if (font != null)
        {
            SizeF measured = cGraphics.MeasureString(mText == null || mText.Length == 0 ? " " : mText, font);
            size = new Size((int)Math.Ceiling(measured.Width), (int)Math.Ceiling(measured.Height));
        }
        if (size == textSize)
        {
            return false;
        }
        textSize = size;
        return true;
    }
}
}
