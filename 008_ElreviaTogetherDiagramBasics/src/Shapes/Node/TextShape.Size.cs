using System;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
public partial class TextShape
{
    /// <summary>
    /// Measures the text in the style's font into textSize (whole pixels, rounded up; no text
    /// takes no room) and tells whether the size changed.
    /// </summary>
    protected virtual bool updateSize()
    {
        Font font = Style.Font;
        Size size = Size.Empty;
        if (font != null && mText != null && mText.Length > 0)
        {
            SizeF measured = cGraphics.MeasureString(mText, font);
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
