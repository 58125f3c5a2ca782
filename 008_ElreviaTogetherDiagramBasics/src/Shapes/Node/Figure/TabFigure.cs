namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
	using System.Drawing;
	using System.Drawing.Drawing2D;

	using Elrevia.Together.OpenAPI3.Diagram;
	using Elrevia.Together.OpenAPI3.Diagram.Shape;

	/// <summary>
	/// A rectangle figure with a tab on the upper left corner.
	/// </summary>
	public class TabFigure : AbstractFigure
	{
        /// <summary>
        /// The height of the tab.
        /// </summary>
        private int tabHeight = 20;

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
        public TabFigure()
        {
        }

		/// <summary>
		/// The main rectangle and the tab each get their own offset shadow, drawn the same way as
		/// the bodies.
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
			// The tab is filled after the main rectangle, so it is drawn over any overlap between
			// them.
			g.FillRectangle(BackgroundBrush, tab);
		}

		public override void paintBorder(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
            g.DrawRectangle(BorderPen, main);
		    // The tab outline is drawn last, so it lies on top of the main outline where the two
		    // touch.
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
			// The text is moved down by tabHeight, 20 pixels, to keep it clear of the tab area.
			return new Insets(oldInsets.top + tabHeight, oldInsets.left, oldInsets.bottom, oldInsets.right);
		}
	}
}
