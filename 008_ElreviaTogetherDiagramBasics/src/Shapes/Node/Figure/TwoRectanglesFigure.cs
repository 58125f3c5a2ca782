namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
	using System.Drawing;
	using System.Drawing.Drawing2D;

	using Elrevia.Together.OpenAPI3.Diagram;
	using Elrevia.Together.OpenAPI3.Diagram.Shape;

	/// <summary>
	/// 2 Rectangles that intersect in a special way.
	/// </summary>
	public class TwoRectanglesFigure : AbstractFigure
	{
        /// <summary>
        /// The height of the tab.
        /// </summary>
        private int tabHeight = 3;

        /// <summary>
        /// The main rectangle.
        /// </summary>
        private Rectangle main;

        /// <summary>
        /// The top and left rectangle.
        /// </summary>
        private Rectangle tab;

        /// <summary>
        /// Constructs a new one.
        /// </summary>
        public TwoRectanglesFigure()
        {
        }

		/// <summary>
		/// Both rectangles are shadowed separately, each offset by the same shadow distance.
		/// </summary>
		public override void paintShadow(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			int sD = style.ShadowDistance;

            // Draw the rectangle 
            g.FillRectangle(ShadowBrush, main.X + sD, main.Y + sD, main.Width, main.Height);
            g.FillRectangle(ShadowBrush, tab.X + sD, tab.Y + sD, tab.Width, tab.Height);
		}

		public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style, bool selected)
		{
			// Draw the inner shape 
			g.FillRectangle(BackgroundBrush, main);
			// The tab rectangle is filled last, so it covers the main rectangle where they
			// overlap.
			g.FillRectangle(BackgroundBrush, tab);
		}

		public override void paintBorder(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			// Draw the main rectangle's border without the last tabHeight lines of pixels. 
			g.DrawLine(BorderPen, main.X, main.Y, main.X, main.Y + tabHeight);
			// The main outline is drawn in four separate lines with gaps at the left and bottom,
			// so these edges never cross the tab rectangle drawn after them.
			g.DrawLine(BorderPen, main.X, main.Y, main.Right, main.Y);
			g.DrawLine(BorderPen, main.Right, main.Y, main.Right, main.Bottom);
			// The bottom line stops tabHeight pixels to the left of the right edge.
			g.DrawLine(BorderPen, main.Right, main.Bottom, main.Right - tabHeight, main.Bottom);

			// Draw the outer shape 
			g.DrawRectangle(BorderPen, tab);
		}

		/// <summary>
		/// Corrects the insets of the shape.
		/// </summary>
		/// <param name="oldInsets">The old insets. Regularly coherent to the required insets for the text in the shape.</param>
		/// <param name="size">The size of this shape. This can serve as basis for calculating relative insets.</param>
		/// <param name="forContent"><code>True</code> if these insets are used to 
		/// calculate the content insets; <code>false</code> if they are used to 
		/// calculate insets in which a resize handle can be grabbed. The latter 
		/// is used e.g. in CornFigures, and also influences the  resizability of the shape.</param>
		/// <returns>The corrected insets. May be the same as the old insets.</returns>
		public override Insets correctInsets(Insets oldInsets, Size size, bool forContent)
		{
			// Both top and right grow by tabHeight, 3 pixels, to keep the text off the shifted
			// corner.
			return new Insets(oldInsets.top + tabHeight, oldInsets.left, oldInsets.bottom, oldInsets.right + tabHeight);
		}
	}
}
