using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
public class LineSeparatorShape: NodeShape
{
    public LineSeparatorShape()
    {
	    Style.ShadowColor = Color.FromArgb(40, 0, 0, 0);
	}

    public override Size Size
	{
	    set
	    {
		    // Any height assigned is replaced by 3; the width is kept.
		    base.Size = new Size(value.Width, 3);
		}
	}

    public override Size getMaximumSize()
    {
	    return new Size(9000, 3);
	}

    public override Size getMinimumSize()
    {
	    return new Size (0, 3);
	}

    /// <summary>
    /// Takes the whole width it is offered.
    /// </summary>
    public override Size getPreferredSize(int width)
    {
	    return new Size(width, 3);
	}

    protected override void paintSelf(IDiagramGraphics g)
    {
	    g.DrawLine(new Pen(Style.ShadowColor), Location.X + 1, Location.Y + 1, Location.X + Size.Width, Location.Y + 1);
	    g.DrawLine(new Pen(Style.ForegroundColor, 1.5f), Location.X, Location.Y, Location.X + Size.Width - 2, Location.Y);
	}
}
}
