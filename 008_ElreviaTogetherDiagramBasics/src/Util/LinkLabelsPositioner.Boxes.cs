using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Util
{
	public partial class LinkLabelsPositioner
	{
		/// <summary>
		/// The source box is the end shape's box; the destination box is that box grown on every
		/// side by the label group's size, the outer limit of where the group may sit.
		/// </summary>
		private static void setCachedBoxes(Rectangle shapeBox, Size groupSize)
		{
			sourceBoxCached = shapeBox;
			destinationBoxCached = Rectangle.Inflate(shapeBox, groupSize.Width, groupSize.Height);
		}

		/// <summary>
		/// Moves the cached end point along the segment from the cached start point until it lies
		/// outside the compare box, so the crossing with the box's border can be searched between
		/// the two.
		/// </summary>
		private static void setEndPoint(Rectangle shapeBox, Rectangle compareBox)
		{
			int dx = end_pointCached.X - start_pointCached.X;
			int dy = end_pointCached.Y - start_pointCached.Y;
			if (dx == 0 && dy == 0)
				return;
			int step = 1;
			while (compareBox.Contains(end_pointCached))
			{
				step *= 2;
				end_pointCached = new Point(start_pointCached.X + dx * step, start_pointCached.Y + dy * step);
			}
		}
	}
}
