namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
	using System.Drawing;
	using System.Drawing.Drawing2D;

	using Elrevia.Together.OpenAPI3.Diagram;
	using Elrevia.Together.OpenAPI3.Diagram.Shape;

	/// <summary>
	/// The figure of a note.
	/// </summary>
	public class NoteFigure : AbstractFigure
	{
		/// <summary>
		/// The five corners of the note outline, clockwise from top left, with the top right corner
		/// cut off by a 16 pixel diagonal.
		/// </summary>
		private Point[] alltheway;
        private Point[] smallIn;
        private Point[] smallShadow;

		/// <summary>
		/// Must run before any paint method, since all three read the arrays built here; bounds of
		/// 100 by 60 at the origin give corners (0,0), (84,0), (100,16), (100,60), (0,60).
		/// </summary>
		public override void calcGeometry(Rectangle bounds)
		{
			alltheway = new Point[] {
                    new Point(bounds.Left, bounds.Top),
					new Point(bounds.Right - 16, bounds.Top),
					new Point(bounds.Right, bounds.Top + 16),
					new Point(bounds.Right, bounds.Bottom),
					new Point(bounds.Left, bounds.Bottom)};

			// The folded corner triangle, from the start of the cut to the end of the cut, with
			// its inner point one pixel in from 16 below the cut start.
			smallIn = new Point[]{new Point(alltheway[1].X, alltheway[1].Y),
									 new Point(alltheway[1].X - 1, alltheway[1].Y + 16 - 1),
									 new Point(alltheway[2].X, alltheway[2].Y),};

			// The triangle that shades the fold, reaching 3 pixels further down than the fold
			// itself so a strip stays visible below it.
			smallShadow = new Point[]{new Point(alltheway[1].X, alltheway[1].Y + 1),
									 new Point(alltheway[1].X, alltheway[1].Y + 16 + 3),
									 new Point(alltheway[2].X - 1, alltheway[2].Y),};
		}

		public override void paintShadow(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
            int sD = style.ShadowDistance;

            // The whole outline shifted by the shadow distance on both axes.
            Point[] tmpPoints = new Point[] {
                    new Point(alltheway[0].X + sD, alltheway[0].Y + sD),
					new Point(alltheway[1].X + sD, alltheway[1].Y + sD),
					new Point(alltheway[2].X + sD, alltheway[2].Y + sD),
					new Point(alltheway[3].X + sD, alltheway[3].Y + sD),
					new Point(alltheway[4].X + sD, alltheway[4].Y + sD)};

            g.FillPolygon(ShadowBrush, tmpPoints);
		}

		public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style, bool selected)
		{
            // Order matters here: the fold shadow goes over the body, and the fold is then filled
            // over the shadow, so only the part of the shadow outside the fold stays visible.
            g.FillPolygon(BackgroundBrush, alltheway);
            if (style.NeedDropShadow)
            {
                g.FillPolygon(ShadowBrush, smallShadow);
            }
            g.FillPolygon(BackgroundBrush, smallIn);
		}

		public override void paintBorder(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
            // The fold is outlined first and the body after, so the body outline lies on top where
            // the two meet.
            g.DrawPolygon(BorderPen, smallIn);
	        g.DrawPolygon(BorderPen, alltheway);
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
			// The text starts 16 pixels lower so it stays below the folded corner.
			return new Insets(oldInsets.top + 16, oldInsets.left, oldInsets.bottom, oldInsets.right);
		}
	}
}
