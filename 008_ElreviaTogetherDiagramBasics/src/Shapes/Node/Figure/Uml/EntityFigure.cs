/*
 * Paints an entity symbol from a circle and a box rectangle, and every painter handles both parts.
 * The shadow moves each part by the style's shadow distance, and the background fills both with
 * one brush made from the style's background colour.
 */
namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml
{
	using System.Drawing;
	using System.Drawing.Drawing2D;

	using Elrevia.Together.OpenAPI3.Diagram;
	using Elrevia.Together.OpenAPI3.Diagram.Shape;

	/// <summary>
	/// The Entity shape as used in UML Use Case diagrams 
	/// </summary>
	public class EntityFigure : AbstractFigure
	{
        private Rectangle circle;

        private Rectangle box;

		public override void paintShadow(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			int sd = style.ShadowDistance;

			Rectangle cShadow = new Rectangle(
				circle.X+sd, circle.Y+sd, circle.Width, circle.Height);

			Rectangle bShadow = new Rectangle(
				box.X + sd, box.Y+sd, box.Width, box.Height);

			g.FillEllipse(ShadowBrush, cShadow);
			g.FillRectangle(ShadowBrush, bShadow);
		}

		public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style, bool selected)
		{
			Brush b = new SolidBrush(style.BackgroundColor);
            g.FillEllipse(b, circle);
            g.FillRectangle(b, box);
		}

		public override void paintBorder(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
            // Draws outlines only, so the edges of both the circle and the box stay visible where
            // they overlap.
            g.DrawEllipse(BorderPen, circle);
            g.DrawRectangle(BorderPen, box);
		}
	}
}
