/*
 * Draws a boundary symbol as an ellipse with a vertical line at the left edge of its bounding box.
 * The shadow is the ellipse moved by the style's shadow distance.
 */
namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml
{
	using System.Drawing;
	using System.Drawing.Drawing2D;

	using Elrevia.Together.OpenAPI3.Diagram;
	using Elrevia.Together.OpenAPI3.Diagram.Shape;

	/// <summary>
	/// The Boundary shape as used in UML Use Case diagrams 
	/// </summary>
	public class BoundaryFigure : AbstractFigure
	{
        private Rectangle ellipse;

		public override void paintShadow(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			int sd = style.ShadowDistance;

			Rectangle shadow = new Rectangle(ellipse.X+sd, ellipse.Y+sd, ellipse.Width, ellipse.Height);
			g.FillEllipse(ShadowBrush, shadow);
		}

		public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style, bool selected)
		{
			g.FillEllipse(new SolidBrush(style.BackgroundColor), ellipse);
		}

		public override void paintBorder(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			g.DrawEllipse(BorderPen, ellipse);
			// Runs from the top to the bottom of the ellipse's bounding box at its left x.
			g.DrawLine(BorderPen, ellipse.X, ellipse.Y, ellipse.X, ellipse.Bottom);
		}
	}
}
