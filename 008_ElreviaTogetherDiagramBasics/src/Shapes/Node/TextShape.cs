/*
 * Single-line text node that sizes itself to its measured text. It paints the text centered
 * vertically and placed horizontally by its alignment, cut short with "..." when it is too wide
 * for the shape. Changes to Text or Style call textSizeUpdated, which sets Size to textSize when
 * updateSize reports a change. When no size change occurs, changed() is called directly instead.
 */
using System;
using System.Drawing;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
public partial class TextShape: NodeShape, ITextShapeEx
{
    /// <summary>
    /// One Graphics object, shared by all text shapes and created when the type is first used.
    /// </summary>
    protected static Graphics cGraphics
        = new System.Windows.Forms.Control().CreateGraphics();
    public static int LEFT_ALIGNMENT = 0;
    public static int CENTER_ALIGNMENT = 1;
    public static int RIGHT_ALIGNMENT = 2;

    private string mText = null;
    private int mAlignment = LEFT_ALIGNMENT;    
    /// <summary>
    /// The measured size of the text. The minimum and preferred sizes return it unless explicit
    /// sizes are set.
    /// </summary>
    protected Size textSize = Size.Empty;

    public TextShape()
    {
    }

    public string Text 
    {
        get
        {
            return mText;
        }
        set
        {
            mText = value;
            updateEventCategory(4);
            // changed() runs only when textSizeUpdated did not assign a new Size.
            if (!textSizeUpdated())
            {
                changed();
            }
        }
    }
    
    public int Alignment
    {
        get
        {
            return mAlignment;
        }
        set
        {
            mAlignment = value;
        }
    }

    public override IShapeStyle Style
    {
        set
        {
            base.Style = value;
            updateEventCategory(4);
            if (!textSizeUpdated())
            {
                changed();
            }
        }
    }
    /// <summary>
    /// textSize is refreshed before it is returned.
    /// </summary>
    public override Size getMinimumSize(int width)
    {
        textSizeUpdated();
        if (minimumSize.IsEmpty)
        {
            return new Size(textSize.Width, textSize.Height);
        } else {
            return minimumSize;
        }
    }
    
    public override Size getPreferredSize(int width)
    {
        textSizeUpdated();
        if (preferredSize.IsEmpty)
        {
            return new Size(textSize.Width, textSize.Height);
        } else {
            return preferredSize;
        }
    }
    
    protected override void paintSelf(IDiagramGraphics g)
    {
        base.paintSelf(g);
        int dx = 0;
        int dy = 0;
            
        // There is no clamp on this value, so text taller than the shape starts above it.
        dy = (Size.Height - textSize.Height)/2;
        if (mAlignment == CENTER_ALIGNMENT)
        {
            dx = (Size.Width - textSize.Width)/2;
        }
        else if (mAlignment == RIGHT_ALIGNMENT)
        {
            dx = Size.Width - textSize.Width;
        }
        // Overlong text is clamped to start at the left edge instead of shifting left.
        if (dx < 0)
        {
            dx = 0;
        }
        
        bool selected = Selected && ((g.Mode & 1) == 0);
        Color foreColor = selected ? Style.SelectionForegroundColor
                                   : Style.ForegroundColor;
        
        String text = getTextToPaint(mText, g, Size.Width, Style.Font);
        
        g.DrawString(text,
                     Style.Font,
                     new SolidBrush(foreColor),
                     Location.X + dx,
                     Location.Y + dy);

    }

    /// <summary>
    /// Returns the text unchanged when it fits. Otherwise it drops trailing characters until the
    /// text fits in the width less the ellipsis width, plus 2, or until one character is left, and
    /// then adds "...". For example, with width 100 and an ellipsis width of 12, characters are
    /// trimmed until the text is at most 90 wide.
    /// </summary>
    private String getTextToPaint(String txt,
                                  IDiagramGraphics g,
                                  int width,
                                  Font font)
    {
        if (g.MeasureString(txt, font).Width <= width)
        {
            return txt;
        }
        String res = txt;
        bool bbreak = false;
        int ellWidth = g.MeasureString("...", font).Width;
        int newWidth = width - ellWidth + 2;
        while (res.Length > 1 && g.MeasureString(res, font).Width > newWidth)
        {
            res = res.Substring(0, res.Length - 1); // cutting last char
            bbreak = true;
        }
        // Without any trimming, no ellipsis is added even though the full text was too wide.
        if (!bbreak)
        {
            return res;
        }
        return res + "...";
    }
    
    /// <summary>
    /// The size is refreshed first, then change category 4 is signalled.
    /// </summary>
    protected override void styleChanged()
    {
        textSizeUpdated();
        changed(4);
    }

    /// <summary>
    /// Returns true only when updateSize reported a change and Size was set to the new textSize.
    /// </summary>
    private bool textSizeUpdated()
    {
        bool ret = false;
        if (updateSize())
        {
            Size = textSize;
            ret = true;
        }
        return ret;
    }
}
}
