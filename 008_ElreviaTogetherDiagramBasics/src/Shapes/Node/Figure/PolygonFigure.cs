namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
	using System.Drawing;
	using System.Drawing.Drawing2D;

	using Elrevia.Together.OpenAPI3.Diagram;
	using Elrevia.Together.OpenAPI3.Diagram.Shape;

	/// <summary>
	/// A structure similar to Rectangle, but as a polygon.
	/// </summary>
	public partial class PolygonFigure : AbstractFigure
	{
		/// <summary>
		/// A structure similar to Point, altough it's relative to the Rectangle
		/// encapsulating the figure.<br>
		/// It also encapsulates parameters if the coordinates are computed from
		/// the rectangle at first or in theopposite direction.
		/// </summary>
		public partial class PPoint
		{
			/// <summary>
			/// Relative coordinates, as fractions of the bounds such as 0.5 for the middle.
			/// </summary>
			public System.Drawing.PointF point;
			public bool xFromOtherSide;
			public bool xFromEnd;
			public bool yFromOtherSide;
			public bool yFromEnd;

			/// <summary>
			/// A point whose fractions apply to the plain axes, measured from the left and top
			/// edges.
			/// </summary>
			public PPoint(float x, float y)
				: this(x, false, false, y, false, false)
			{ }
		}

		/// <summary>
		/// A structure similar to Insets, but relative to the size of the encapsulating
		/// bound of a shape.<br> The structure also contains parameters to in which
		/// order the horizontal and vertical parameters are multiplied by the shape's size.
		/// </summary>
		public class PInsets
		{
			/// <summary>
			/// Fractions of the shape size, each applied to height for top and bottom and to width
			/// for left and right, unless the matching flag is set.
			/// </summary>
			public float top = 0, left = 0, bottom = 0, right = 0;
			/// <summary>
			/// When set, the inset is multiplied by the other dimension, so top becomes a fraction
			/// of the width.
			/// </summary>
			public bool tFromOtherSide = false, lFromOtherSide = false, bFromOtherSide = false, rFromOtherSide = false;

			public PInsets(float t, float l, float b, float r)
			{
				top = t;
				left = l;
				bottom = b;
				right = r;
			}

			public PInsets(float t, bool tFOS, float l, bool lFOS, float b, bool bFOS, float r, bool rFOS)
			{
				top = t;
				left = l;
				bottom = b;
				right = r;
				tFromOtherSide = tFOS;
				lFromOtherSide = lFOS;
				bFromOtherSide = bFOS;
				rFromOtherSide = rFOS;
			}
		}

		/// <summary>
		/// The relative points in the bounding rectangle of the figure.
		/// </summary>
		private PPoint[] ppoints;

		/// <summary>
		/// The absolute points of the figure.
		/// </summary>
		private Point[] points;

		/// <summary>
		/// The insets for content of the shape.
		/// </summary>
		private PInsets insets;

		/// <summary>
		/// The shape of a decision.
		/// </summary>
		public static PPoint[] DECISION = new PPoint[]{
						new PPoint(0.5f, 0),
						new PPoint(1, 0.5f),
						new PPoint(0.5f, 1),
						new PPoint(0, 0.5f)};

		/// <summary>
		/// The shape of a signal to send.
		/// </summary>
		public static PPoint[] SIGNALSEND = new PPoint[]{
						new PPoint(0, 0),
						new PPoint(0.33f, true, true, 0, false, false),
						new PPoint(1, 0.5f),
						new PPoint(0.33f, true, true, 1, false, false),
						new PPoint(0, 1)};

		/// <summary>
		/// The shape of a signal to receive.
		/// </summary>
		public static PPoint[] SIGNALRECEIPT = new PPoint[]{
						new PPoint(0, 0),
						new PPoint(1, 0),
						new PPoint(0.33f, true, true, 0.5f, false, false),
						new PPoint(1, 1),
						new PPoint(0, 1)};

		/// <summary>
		/// The inner shape of a decision.
		/// </summary>
		public static PInsets DECISIONINSETS = new PInsets(0.25f, 0.25f, 0.25f, 0.25f);

		/// <summary>
		/// The inner shape of a signal.
		/// </summary>
		public static PInsets SIGNALINSETS = new PInsets(0, false, 0, false, 0, false, 0.33f, true);

		/// <summary>
		/// Creates a figure.
		/// </summary>
		/// <param name="ppts">The points of the figure. At least 3.</param>
		public PolygonFigure(PPoint[] ppts)
		{
			// Content insets stay zero, so correctInsets only adds what calculateInsets gives for
			// zero fractions, which is nothing.
			ppoints = ppts;
			insets = new PInsets(0, 0, 0, 0);
		}

		/// <summary>
		///	Creates a figure.
		/// </summary>
		/// <param name="ppts">The points of the figure. At least 3.</param>
		/// <param name="pinsets">The inner shape of this figure.</param>
		public PolygonFigure(PPoint[] ppts, PInsets pinsets)
		{
			ppoints = ppts;
			insets = pinsets;
		}

		/// <summary>
		/// Paints the background of a shape.
		/// </summary>
		/// <param name="g">The graphics object.</param>
		/// <param name="bounds">The bounds of the shape.</param>
		/// <param name="style">The style of the shape.</param>
		/// <param name="selected">If the shape is selected.</param>
		/// <see cref="IFigure.paintBackground"/>  
		public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style, bool selected)
		{
            // Uses the points from the last calcGeometry call, so calcGeometry must run first.
            g.FillPolygon(BackgroundBrush, points);
		}

		/// <summary>
		/// Paints the border of a shape.
		/// </summary>
		/// <param name="g">The graphics object.</param>
		/// <param name="bounds">The bounds of the shape.</param>
		/// <param name="style">The style of the shape.</param>
		/// <see cref="IFigure.paintBorder"/>  
		public override void paintBorder(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
            g.DrawPolygon(BorderPen, points);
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
            // Relative insets are recomputed on every call because they depend on the current
            // size.
            Insets ins = calculateInsets(size);
			// The shape insets are added to the text insets, not used in their place.
			return new Insets(oldInsets.top + ins.top, oldInsets.left + ins.left, oldInsets.bottom + ins.bottom, oldInsets.right + ins.right);
		}

		/// <summary>
		/// Calculates the relative points for this shape.
		/// </summary>
		/// <param name="bounds">The bounds of the shape.</param>
		public override void calcGeometry(Rectangle bounds)
		{
			// Turns the relative points into absolute ones for these bounds; this must be redone
			// after every resize.
			points = calculatePoints(bounds);
		}
 
        /// <summary>
        /// Calculates the insets with which the shaped can contain content.
        /// </summary>
        /// <param name="size">The shape's size.</param>
        /// <returns>The computed insets.</returns>
        private Insets calculateInsets(Size size) {
            // The result is truncated to int, so with DECISIONINSETS and a height of 50, top is
            // (int)(0.25 * 50) = 12.
            int top = !insets.tFromOtherSide ? (int)(insets.top * size.Height) : (int)(insets.top * size.Width);
            int left = !insets.lFromOtherSide ? (int)(insets.left * size.Width) : (int)(insets.left * size.Height);
            int bottom = !insets.bFromOtherSide ? (int)(insets.bottom * size.Height) : (int)(insets.bottom * size.Width);
            // For SIGNALINSETS the right inset follows the height: a height of 60 gives (int)(0.33
            // * 60) = 19 pixels, whatever the width.
            int right = !insets.rFromOtherSide ? (int)(insets.right * size.Width) : (int)(insets.right * size.Height);
            return new Insets(top, left, bottom, right);
		}
	}
}
