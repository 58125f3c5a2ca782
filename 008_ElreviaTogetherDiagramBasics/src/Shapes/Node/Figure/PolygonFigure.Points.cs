using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
	public partial class PolygonFigure
	{
		public partial class PPoint
		{
			/// <summary>
			/// A point whose x fraction applies to the height instead when xFromOtherSide is set,
			/// and is measured from the right edge when xFromEnd is set; the same for y.
			/// </summary>
			public PPoint(float x, bool xFromOtherSide, bool xFromEnd, float y, bool yFromOtherSide, bool yFromEnd)
			{
				point = new PointF(x, y);
				this.xFromOtherSide = xFromOtherSide;
				this.xFromEnd = xFromEnd;
				this.yFromOtherSide = yFromOtherSide;
				this.yFromEnd = yFromEnd;
			}
		}

		/// <summary>
		/// The absolute points of the figure in the given bounds, e.g. (0.33, true, true) in bounds
		/// 100 wide and 60 high gives x = right - 19.
		/// </summary>
		private Point[] calculatePoints(Rectangle bounds)
		{
			Point[] result = new Point[ppoints.Length];
			for (int i = 0; i < ppoints.Length; i++)
			{
				PPoint pp = ppoints[i];
				int dx = (int)(pp.point.X * (pp.xFromOtherSide ? bounds.Height : bounds.Width));
				int dy = (int)(pp.point.Y * (pp.yFromOtherSide ? bounds.Width : bounds.Height));
				result[i] = new Point(pp.xFromEnd ? bounds.Right - dx : bounds.X + dx,
					pp.yFromEnd ? bounds.Bottom - dy : bounds.Y + dy);
			}
			return result;
		}
	}
}
