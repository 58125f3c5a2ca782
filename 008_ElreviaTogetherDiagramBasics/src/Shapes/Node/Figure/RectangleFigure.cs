namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
	using System.Drawing;
	using System.Drawing.Drawing2D;

	using Elrevia.Together.OpenAPI3.Diagram;
	using Elrevia.Together.OpenAPI3.Diagram.Shape;

	/// <summary>
	/// The figure of a rectangle.
	/// </summary>
	public class RectangleFigure : AbstractFigure
	{
        /// <summary>
        /// Indicates whether to draw a border.
        /// </summary>
        private bool drawingBorder = true;

        /// <summary>
        /// Indicates whether to draw a shadow.
        /// </summary>
        private bool drawingShadow = true;

        /// <summary>
        /// Constructs a new one.
        /// </summary>
        public RectangleFigure()
        {
        }

        /// <summary>
        /// Constructs a new one.
        /// </summary>
        /// <param name="drawBorder"><code>True</code> if the border shall be painted; <code>false</code> if not.</param>
        /// <param name="drawShadow"><code>True</code> if the shadow shall be painted; <code>false</code> if not.</param>
        public RectangleFigure(bool drawBorder, bool drawShadow)
        {
            // The background is still filled when both flags are false.
            drawingBorder = drawBorder;
            drawingShadow = drawShadow;
        }

		public override void paintShadow(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
            // Returns before reading the style, so no shadow is drawn even when the style asks for
            // one.
            if (!drawingShadow)
                return;

			int sD = style.ShadowDistance;

            // Draw the rectangle 
            g.FillRectangle(ShadowBrush, bounds.X + sD, bounds.Y + sD, bounds.Width, bounds.Height);
		}

		public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style, bool selected)
		{
            // The background always fills the full bounds, whether or not the border and shadow
            // are drawn.
            g.FillRectangle(BackgroundBrush, bounds);
		}

		public override void paintBorder(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
            // Returning here leaves the filled background without an outline.
            if(!drawingBorder)
                return;

			g.DrawRectangle(BorderPen, bounds);
        }
    }
}
