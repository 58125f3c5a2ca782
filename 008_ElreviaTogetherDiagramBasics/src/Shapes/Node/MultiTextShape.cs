/*
 * Multi-line text node. It measures its text with one shared Graphics object, wrapping at the
 * offered width or at 200 when the width is 0, and draws the text into its bounds with left,
 * center or right alignment. Every minimum or preferred size query measures the text again and
 * stores the result in preferredSizeWidth200, unless an explicit size is set. The measuring code
 * and the painting code build the same StringFormat, so the drawn wrapping matches the measured
 * size.
 */
using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.DiagramBasics.Shapes.Common;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
public class MultiTextShape: NodeShape, ITextShapeEx
{
    /// <summary>
    /// One Graphics object, shared by every instance and used for measuring text. It is created
    /// when the type is first used.
    /// </summary>
    private static Graphics cGraphics =
        new System.Windows.Forms.Control().CreateGraphics();
    
    /// <summary>
    /// Any alignment other than center or right is drawn left-aligned.
    /// </summary>
    public static int LEFT_ALIGNMENT = 0;
    public static int CENTER_ALIGNMENT = 1;
    public static int RIGHT_ALIGNMENT = 2;
    
    private string cText = null;
    private int cAlignment = LEFT_ALIGNMENT;
    /// <summary>
    /// The last measured size. It is replaced on each size query.
    /// </summary>
    private Size preferredSizeWidth200 = Size.Empty;
    private bool wordWrap = true;
    private bool useWholeWidth = false;

    public MultiTextShape()
    {
    }

    public string Text 
    {
        get
        { return cText; }

        set
        {
            // A null value is stored as an empty string.
            if (value == null)
            {
                cText = "";
            }
            else
            {
                cText = value;
            }
            updateEventCategory(2);
            changed();
        }
    }
    
    public int Alignment
    {
        set
        {
            cAlignment = value;
        }
    }

    /// <summary>
    /// An explicit minimumSize wins. Otherwise the minimum size equals the measured preferred size.
    /// </summary>
    public override Size getMinimumSize(int width)
    {
        if (minimumSize.IsEmpty)
        {
            updateSize200(width);
            return new Size(preferredSizeWidth200.Width,
                            preferredSizeWidth200.Height);
        } else {
            return minimumSize;
        }
    }
    
    public override Size getPreferredSize(int width)
    {
        if (preferredSize.IsEmpty)
        {
            updateSize200(width);
            return new Size(preferredSizeWidth200.Width,
                            preferredSizeWidth200.Height);
        } else {
            return preferredSize;
        }
    }
    
    protected override void paintSelf(IDiagramGraphics g)
    {
        base.paintSelf(g);
        // Selection colors are used only while bit 0 of g.Mode is clear.
        bool selected = Selected && ((g.Mode & 1) == 0);
        Color foreColor = selected ? Style.SelectionForegroundColor
                                   : Style.ForegroundColor;
        StringFormat sf = new StringFormat();
        if (!wordWrap)
        {
            sf.FormatFlags |= StringFormatFlags.NoWrap;
        }
        if (cAlignment == CENTER_ALIGNMENT)
        {
            sf.Alignment = StringAlignment.Center;
        }
        else if (cAlignment == RIGHT_ALIGNMENT)
        {
            sf.Alignment = StringAlignment.Far;
        }
        g.DrawString(
            cText,
            Style.Font,
            new SolidBrush(foreColor),
            new RectangleF(
                new PointF(Location.X, Location.Y), 
                new SizeF(Size.Width, Size.Height)),
            sf);
    }
    
    /// <summary>
    /// Measures the text and returns whether the size differs from the last one measured. A width
    /// of 0 becomes 200 unless useWholeWidth is set. For example, a measurement of 150.4 x 30.2
    /// becomes 150x30 through ToSize, then 151x30 once one pixel of width is added.
    /// </summary>
    private bool updateSize200(int width)
    {
        if (width == 0 && !useWholeWidth)
        {
            width = 200;
        }
        StringFormat sf = new StringFormat();
        if (!wordWrap)
        {
            sf.FormatFlags |= StringFormatFlags.NoWrap;
        }
        if (cAlignment == CENTER_ALIGNMENT)
        {
            sf.Alignment = StringAlignment.Center;
        }
        else if (cAlignment == RIGHT_ALIGNMENT)
        {
            sf.Alignment = StringAlignment.Far;
        }
        Size newSize = cGraphics.MeasureString(cText,
                                               Style.Font,
                                               width,
                                               sf).ToSize();
        newSize = new Size(newSize.Width + 1, newSize.Height);

        bool ret = !newSize.Equals(preferredSizeWidth200);
        preferredSizeWidth200 = newSize;

        return ret;
    }

    public bool WordWrap
    {
        set
        {
            wordWrap = value;
        }
    }
    
    /// <summary>
    /// When this is set, a width of 0 is passed to MeasureString unchanged instead of being
    /// replaced by 200.
    /// </summary>
    public bool UseWholeWidth
    {
        set
        {
            useWholeWidth = value;
        }
    }
}
}
