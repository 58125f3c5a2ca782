/*
 * Draws a control symbol as an ellipse with an arrowhead of two lines on its top edge. The shadow
 * is the ellipse moved by the style's shadow distance.
 */
namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    using Elrevia.Together.OpenAPI3.Diagram;
    using Elrevia.Together.OpenAPI3.Diagram.Shape;

    /// <summary>
    /// The Control shape as used in UML Use Case diagrams 
    /// </summary>
    public class ControlFigure : AbstractFigure
    {
        private Rectangle ellipse;

        private int hw;	// width of the arrow thingy 
        private int hh;	// height of the arrow thingy 

        public override void paintShadow(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
        {
            int sd = style.ShadowDistance;

            Rectangle shadow = new Rectangle(ellipse.X + sd, ellipse.Y + sd, ellipse.Width, ellipse.Height);
            g.FillEllipse(ShadowBrush, shadow);
        }

        public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style, bool selected)
        {
            g.FillEllipse(new SolidBrush(style.BackgroundColor), ellipse);

            // Both lines start hw to the left of the top centre; one ends hw to the right and hh
            // above it, the other hw to the right and hh below it, forming a '<' shape that opens
            // to the right. For a 40-wide ellipse at x 0 with hw 4, the tip is at x 16 and both
            // ends are at x 24.
            g.DrawLine(BorderPen, ellipse.X + ellipse.Width / 2 - hw, ellipse.Y, ellipse.X + ellipse.Width / 2 + hw, ellipse.Y - hh);
            g.DrawLine(BorderPen, ellipse.X + ellipse.Width / 2 - hw, ellipse.Y, ellipse.X + ellipse.Width / 2 + hw, ellipse.Y + hh);
        }

        public override void paintBorder(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
        {
            g.DrawEllipse(BorderPen, ellipse);
        }
    }
}
