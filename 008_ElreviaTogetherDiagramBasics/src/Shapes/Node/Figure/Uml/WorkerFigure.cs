namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml
{
	using System.Drawing;

	using Elrevia.Together.OpenAPI3.Diagram;
	using Elrevia.Together.OpenAPI3.Diagram.Shape;

	/// <summary>
	/// The Worker shape as used in UML Use Case diagrams.
	/// </summary>
	public class WorkerFigure : AbstractFigure
	{
        /// <summary>
        /// The ellipse of the belt.
        /// </summary>
        private Rectangle ellipse;

        /// <summary>
        /// Helper value to calculate.
        /// </summary>
        private float hw;	// width of the arrow thingy 

        /// <summary>
        /// Helper value to calculate.
        /// </summary>
        private float hh;	// height of the arrow thingy 

        /// <summary>
        /// Helper value to calculate.
        /// </summary>
        private float block;

		/// <summary>
		/// Only the ellipse gets a shadow; the lines and the small figure drawn over it have none.
		/// </summary>
		public override void paintShadow(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			int sd = style.ShadowDistance;
			Rectangle shadow = new Rectangle(ellipse.X+sd, ellipse.Y+sd, ellipse.Width, ellipse.Height);
			g.FillEllipse(ShadowBrush, shadow);
		}

		public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style, bool selected)
		{
			// A new brush is made from the style color on every paint.
			Brush bg = new SolidBrush(style.BackgroundColor);
			g.FillEllipse(bg, ellipse);

			// Same two lines as the control figure, opening to the right from left of the top
			// center, but in floats so odd widths are not rounded.
			g.DrawLine(BorderPen, ellipse.X + ellipse.Width / 2.0f - hw, ellipse.Y, ellipse.X + ellipse.Width / 2.0f + hw, ellipse.Y - hh);
			g.DrawLine(BorderPen, ellipse.X + ellipse.Width / 2.0f - hw, ellipse.Y, ellipse.X + ellipse.Width / 2.0f + hw, ellipse.Y + hh);

			// The small figure is laid out in units of block from the ellipse corner, with the
			// same layout as in the case worker figure.
			g.DrawEllipse(BorderPen, ellipse.X + block * 4, ellipse.Y + block * 2, block * 2, block * 2);
			g.DrawLine(BorderPen, ellipse.X + block * 5, ellipse.Y + block * 4, ellipse.X + block * 5, ellipse.Y + block * 6);
			g.DrawLine(BorderPen, ellipse.X + block * 3, ellipse.Y + block * 4.85f, ellipse.X + block * 7, ellipse.Y + block * 4.85f);
			g.DrawLine(BorderPen, ellipse.X + block * 5, ellipse.Y + block * 6, ellipse.X + block * 3, ellipse.Y + block * 8);
			g.DrawLine(BorderPen, ellipse.X + block * 5, ellipse.Y + block * 6, ellipse.X + block * 7, ellipse.Y + block * 8);
		}

		public override void paintBorder(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			// Only the ellipse outline is drawn here, because the other lines are drawn in
			// paintBackground.
			g.DrawEllipse(BorderPen, ellipse);
		}
	}
}
