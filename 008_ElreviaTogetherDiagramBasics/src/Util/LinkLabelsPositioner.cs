using System;
using System.Collections;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Util
{

	/// <summary>
	/// This class handles link labels position
	/// </summary>
	public partial class LinkLabelsPositioner
	{
		/// <summary>
		/// These statics hold state between calls, so positioning is not reentrant; each calculate
		/// method overwrites them before it reads them.
		/// </summary>
		static Point start_pointCached;
		static Point end_pointCached;
		static Rectangle sourceBoxCached;
		static Rectangle destinationBoxCached;
		/// <summary>
		/// Quadrant 1..4 of the direction vector: 1 is dx&gt;=0, dy&gt;=0; 2 is dx&lt;0, dy&gt;=0;
		/// 3 is dx&lt;0, dy&lt;0; 4 is dx&gt;=0, dy&lt;0. Screen y grows downward.
		/// </summary>
		static int quadrantCached;

		private const int POSITION_START = 0;
		private const int POSITION_STARTRIGHT = 1;
		private const int POSITION_CENTER_TOP = 2;
		private const int POSITION_CENTER_BOTTOM = 3;
		private const int POSITION_END = 4;
		private const int POSITION_ENDBOTTOM = 5;

		/// <summary>
		/// Updates the positions of all label groups of the link
		/// </summary>
		/// <param name="labels">a collection of labels.See ILinkShape.getLabels</param>
		/// <param name="link">the link on which labels are placed</param>
		public static void updateLabelPositions(SortedList labels, ILinkShape link) {
			// iterate through the position lists
			IDictionaryEnumerator lpit = labels.GetEnumerator();
			// Keys must be the POSITION_* values and each value a Hashtable of labels, or the
			// casts below throw.
			while(lpit.MoveNext())
			{
				ICollection group = ((Hashtable)lpit.Value).Values;
				updateLabelsGroup(group, (int)lpit.Key, link);
			}
			return;
		}
		/// <summary>
		/// Labels are stacked top to bottom inside a box as wide as the widest label and as tall as
		/// all labels together.
		/// </summary>
		public static void updateLabelsGroup(ICollection group, int position, ILinkShape link) {
			Size groupSize = calcGroupSize(group);
			Point startPoint = calcStartPointFor(position, groupSize, link);
			Rectangle bounds = new Rectangle(startPoint, groupSize);
			rearrangeLabelGroup(group, bounds, position);
		}



		/// <summary>
		/// Calculate the starting point of the group based on group size
		/// and the position relative to the link.
		/// </summary>
		/// <param name="position">The position relative to the link. (start, end, center, etc)</param>
		/// <param name="groupSize">The size of the group</param>
		/// <returns>The starting point of the group ( leftmost up corner of the rectangle )</returns>
		private static Point calcStartPointFor(int position, Size groupSize, ILinkShape link) {
			// Any key outside 0..5 places the group at the origin, and rearrangeLabelGroup then
			// leaves every label where it is because no alignment branch matches.
			switch(position) {
				case POSITION_CENTER_TOP:
				case POSITION_CENTER_BOTTOM:
					return calculateMiddleStartPoint(position, groupSize, link);
				case POSITION_START:
					return calculateStartPoint(groupSize, link);
				case POSITION_END:
					return calculateEndPoint(groupSize, link);
				case POSITION_STARTRIGHT:
					return calculateStartRightPoint(groupSize, link);
				case POSITION_ENDBOTTOM:
					return calculateEndBottomPoint(groupSize, link);
				default:
					return Point.Empty;
			}
		}



		/// <summary>
		/// Function sets the final position for a group of labels
		/// So the labels are rearranged starting at givem TOP-LEFT point.
		/// </summary>
		/// <param name="group">Group of labels to be laid</param>
		/// <param name="bounds">The bounding rectangle of the group, determined by group size and starting point</param>
		/// <param name="position">Specifies the position of the group relative to the link</param>
		private static void rearrangeLabelGroup(ICollection group, Rectangle bounds, int position) {
			// Labels are stacked in enumeration order, which for a Hashtable has no defined order.
			// Null entries are skipped and take no space.
			int y_current = bounds.Y;
			IEnumerator labelsit = group.GetEnumerator();
			while( labelsit.MoveNext() )
			{
				INodeShape label = (INodeShape)labelsit.Current;
				if(label != null) {
					Size labelSize = label.DisplayBox.Size;
					// align positions according to label positions
					if(position == POSITION_STARTRIGHT || position == POSITION_START) {
						label.Location = new Point( bounds.X, y_current);
					}
					else if(position == POSITION_CENTER_BOTTOM || position == POSITION_CENTER_TOP) {
						// Centers each label in the group width, for example width 100 and label
						// 60 gives an offset of 20.
						int center_Horizontal = (int)Math.Round((bounds.Width - labelSize.Width)/2d);
						label.Location = new Point( bounds.X+center_Horizontal, y_current );
					}
					else if( position == POSITION_ENDBOTTOM || position == POSITION_END) {
						// Start positions are left-aligned and end positions right-aligned, so the
						// group reads from the link end it sits next to.
						label.Location = new Point( bounds.Right - labelSize.Width, y_current );
					}
					y_current += labelSize.Height;
				}//if(label != null)
			}//while
		}



		/// <summary>
		/// Returns the size of the given collection of labels
		/// </summary>
		/// <param name="group">collection of labels</param>
		/// <returns>overall size</returns>
		private static Size calcGroupSize(ICollection group) {
			// An empty or all-null group gives a zero size, and the group then collapses onto the
			// anchor point.
			Size groupSize = Size.Empty;
			IEnumerator labelIter = group.GetEnumerator();
			//iterate through current collection
			while( labelIter.MoveNext() ) {
				INodeShape label = (INodeShape)labelIter.Current;
				if(label != null) {
					Size labelSize = label.DisplayBox.Size;
					if(groupSize.Width < labelSize.Width) { groupSize.Width = labelSize.Width; }
					groupSize.Height += labelSize.Height;
				}//if(label != null)
			}//while
			return groupSize;
		}



		/// <summary>
		/// Finds the point at half the polyline length and offsets the group from it. With fewer
		/// than two points both loops are skipped, and the anchor stays at Point.Empty.
		/// </summary>
		private static Point calculateMiddleStartPoint(int position, Size size, ILinkShape link) {
			// First calculate distance from ends of link
			double distance = 0;
			Point start_point = Point.Empty;
			Point end_point = Point.Empty;
			int index = 0;
			for( index=1 ; index<link.pointCount() ; index++ ) {
				start_point = link.getPointAt(index-1);
				end_point = link.getPointAt(index);
				distance += getDistance(start_point, end_point);
			}//for
			// Having distance now we can found middle of it. But our points are not
			//spaced precisely along link, so we need to found
			//the nearest point on link.
			double middle =  distance / 2d;
			// The second pass finds the segment that contains the midpoint. k0 is that segment's
			// length and k1 is the distance along it.
			distance = 0d;
			double k0 = 0d;
			double k1 = 0d;
			for( index=1 ; index<link.pointCount() ; index++ ) {
				start_point = link.getPointAt(index-1);
				end_point = link.getPointAt(index);
				k0 = getDistance(start_point, end_point);
				if( distance+k0 > middle ) {
					k1 = middle - distance;
					break;
				}//if
				distance += k0;
			}//for
			// Having the points and differences, we can use formula:
			// (y2-y1)/(y0-y1) = (x2-x1)/(x0-x1) = k1/k0
			int x0 = start_point.X;
			int y0 = start_point.Y;
			// k = k0/k1, so the midpoint is start + delta/k. For example, segment length 10 with 4
			// to go gives k = 2.5, so the anchor is 40% along. With k1 = 0, k is infinite and the
			// division yields start. With 0/0, NaN keeps the start point.
			double k = k0/k1;
			if (!double.IsNaN(k) && k != 0) {
				x0 = (int)(start_point.X + (end_point.X - start_point.X)/k);
				y0 = (int)(start_point.Y + (end_point.Y - start_point.Y)/k);
			}
			// Set cache
			setCachedQuadrant(Rectangle.Empty, start_point, end_point);

			// Define quadrant to correctly place start point
			setQuadrant( position == POSITION_CENTER_TOP ? 1 : 2, size, ref x0, ref y0);

			return new Point(x0, y0);
		}//calculateMiddleStartPoint



		/// <summary>
		/// Calculates the start point for a group of labels starting from POSITION_START
		/// </summary>
		/// <param name="groupSize">Size of the label group</param>
		/// <param name="link">target link shape</param>
		/// <returns>Point at which topleft corner of the label group bounding rectangle should lie</returns>
		private static Point calculateStartPoint(Size groupSize, ILinkShape link) {
			// These need at least two points. The first segment leaves the source shape.
			start_pointCached = link.getPointAt(0);
			end_pointCached = link.getPointAt(1);

			// Sets sourceBoxCached and destinationBoxCached, whose code is not in this file. The
			// quadrant test below depends on what it stores.
			setCachedBoxes(link.SourceShape.DisplayBox, groupSize);

			// correct cached points upto parent boundary
			setCachedQuadrant(link.SourceShape.DisplayBox, start_pointCached, end_pointCached);

			// choose weather if the start point is within container box
			// or it's within the contained box
			Rectangle compareBox = (quadrantCached%2 == 0) ? destinationBoxCached : sourceBoxCached;

			// calculate basic start point
			setEndPoint(link.SourceShape.DisplayBox, compareBox);

			// start point now is the parent box edge point
			// find the exact start position
			end_pointCached = findCrossPointWithBound(compareBox, start_pointCached, end_pointCached);

			int x = end_pointCached.X;
			int y = end_pointCached.Y;

			// define the quadrant to position label groud around the found point
			setQuadrant(1, groupSize, ref x, ref y);

			return new Point(x,y);
		}//calculateStartPoint



		/// <summary>
		/// Calculates the start point for a group of labels starting from POSITION_STARTRIGHT
		/// </summary>
		/// <param name="groupSize">Size of the label group</param>
		/// <param name="link">target link shape</param>
		/// <returns>Point at which topleft corner of the label group bounding rectangle should lie</returns>
		private static Point calculateStartRightPoint(Size groupSize, ILinkShape link) {
			// Same steps as calculateStartPoint, but with the box choice inverted and placement
			// mode 2, so the group sits on the other side of the link.
			start_pointCached = link.getPointAt(0);
			end_pointCached = link.getPointAt(1);

			setCachedBoxes(link.SourceShape.DisplayBox, groupSize);

			// correct cached points upto parent boundary
			setCachedQuadrant(link.SourceShape.DisplayBox, start_pointCached, end_pointCached);

			// choose weather if the start point is within container box
			// or it's within the contained box
			Rectangle compareBox = (quadrantCached%2 != 0) ? destinationBoxCached : sourceBoxCached;

			// calculate basic start point
			setEndPoint(link.SourceShape.DisplayBox, compareBox);

			// start point now is the parent box edge point
			// find the exact start position
			end_pointCached = findCrossPointWithBound(compareBox, start_pointCached, end_pointCached);

			int x = end_pointCached.X;
			int y = end_pointCached.Y;

			// define the quadrant to position label groud around the found point
			setQuadrant(2, groupSize, ref x, ref y);

			return new Point(x,y);
		}//calculateStartRightPoint



		/// <summary>
		/// Calculates the start point for a group of labels starting from POSITION_END
		/// </summary>
		/// <param name="groupSize">Size of the label group</param>
		/// <param name="link">target link shape</param>
		/// <returns>Point at which topleft corner of the label group bounding rectangle should lie</returns>
		private static Point calculateEndPoint(Size groupSize, ILinkShape link) {
			// The end variants walk backward from the last point, so the segment runs from the
			// destination outward. They need at least two points.
			start_pointCached = link.getPointAt(link.pointCount()-1);
			end_pointCached = link.getPointAt(link.pointCount()-2);

			setCachedBoxes(link.DestinationShape.DisplayBox, groupSize);

			// correct cached points upto parent boundary
			setCachedQuadrant(link.DestinationShape.DisplayBox, start_pointCached, end_pointCached);

			// choose weather if the start point is within container box
			// or it's within the contained box
			Rectangle compareBox = (quadrantCached%2 != 0) ? destinationBoxCached : sourceBoxCached;

			// calculate basic start point
			setEndPoint(link.DestinationShape.DisplayBox, compareBox);

			// start point now is the parent box edge point
			// find the exact start position
			end_pointCached = findCrossPointWithBound(compareBox, start_pointCached, end_pointCached);

			int x = end_pointCached.X;
			int y = end_pointCached.Y;

			// define the quadrant to position label groud around the found point
			setQuadrant(2, groupSize, ref x, ref y);

			return new Point(x,y);
		}//calculateEndPoint



		/// <summary>
		/// Calculates the start point for a group of labels starting from POSITION_ENDBOTTOM
		/// </summary>
		/// <param name="groupSize">Size of the label group</param>
		/// <param name="link">target link shape</param>
		/// <returns>Point at which topleft corner of the label group bounding rectangle should lie</returns>
		private static Point calculateEndBottomPoint(Size groupSize, ILinkShape link) {
			// Mirrors calculateEndPoint with the box choice inverted and placement mode 1.
			start_pointCached = link.getPointAt(link.pointCount()-1);
			end_pointCached = link.getPointAt(link.pointCount()-2);

			setCachedBoxes(link.DestinationShape.DisplayBox, groupSize);

			// correct cached points upto parent boundary
			setCachedQuadrant(link.DestinationShape.DisplayBox, start_pointCached, end_pointCached);

			// choose weather if the start point is within container box
			// or it's within the contained box
			Rectangle compareBox = (quadrantCached%2 == 0) ? destinationBoxCached : sourceBoxCached;

			// calculate basic start point
			setEndPoint(link.DestinationShape.DisplayBox, compareBox);

			// start point now is the parent box edge point
			// find the exact start position
			end_pointCached = findCrossPointWithBound(compareBox, start_pointCached, end_pointCached);

			int x = end_pointCached.X;
			int y = end_pointCached.Y;

			// define the quadrant to position label groud around the found point
			setQuadrant(1, groupSize, ref x, ref y);

			return new Point(x,y);
		}//calculateEndBottomPoint



		/// <summary>
		/// Finds the exact cross-point of link and container boundaries.
		/// The links are stored approximately, so the exact bound intersection is needed.
		/// </summary>
		private static Point findCrossPointWithBound(Rectangle container, Point contained, Point end) {
			// Bisection assumes contained lies inside the container and end lies outside. If both
			// are inside or both outside, it still converges, but to one of the two ends rather
			// than the border. Rounding can stall it only if the points are 1 unit apart, which
			// the >2 bound excludes.
			while (getDistance(contained, end)>2) {
				int x = (int)Math.Round((contained.X + end.X) / 2.0);
				int y = (int)Math.Round((contained.Y + end.Y) / 2.0);

				Point pt = new Point(x,y);

				if( container.Contains(pt) ) { contained = pt; }
				else { end = pt; }
			}
			// Returns the outside point, so the result lies on or just past the border.
			return end;
		}//findCrossPointWithBound



		/// <summary>
		/// Calculates the quadrant code for two given points with respect to the box
		/// </summary>
		private static void setCachedQuadrant(Rectangle argBox, Point first, Point second)
		{
			int deltax;
			int deltay;

			// Sets only quadrantCached. It does not store the points.
			if( !argBox.IsEmpty && argBox.Contains(second) )
			{
				deltax = first.X - second.X;
				deltay = first.Y - second.Y;
			}
			else
			{
				deltax = second.X - first.X;
				deltay = second.Y - first.Y;
			}

			// A zero component counts as positive, so a horizontal rightward link is quadrant 1.
			if( deltax >= 0)
				quadrantCached = ( deltay >= 0 ) ? 1 : 4;
			else
				quadrantCached = ( deltay >= 0 ) ? 2 : 3;
		}//setCachedQuadrant



		/// <summary>
		/// corrects point coords according to desired position in quadrant
		/// </summary>
		private static void setQuadrant( int position, Size groupSize,
		                                ref int x, ref int y )
		{
			// Mode 1 and mode 2 shift the top-left so the group sits on opposite sides of the
			// anchor for the same quadrant.
			switch (position) {
				default:
					return;
				// position relative to cached point: start
				case 1:
					switch(quadrantCached) {
						case 1:
							y -= groupSize.Height;
							break;

						case 2:
							break;

						case 3:
							x -= groupSize.Width;
							break;

						case 4:
							x -= groupSize.Width;
							y -= groupSize.Height;
							break;

						default:
							return;
					} break;

				// position relative to cached point: end
				case 2:
					// In mode 2, quadrant 4 falls to default and leaves the anchor as the top-left
					// corner.
					switch(quadrantCached) {
						default:
							return;

						case 1:
							x -= groupSize.Width;
							break;

						case 2:
							x -= groupSize.Width;
							y -= groupSize.Height;
							break;

						case 3:
							y -= groupSize.Height;
							break;
					} break;
			}//switch
		}//setQuadrant



		/// <summary>
		/// Returns distance between two points
		/// </summary>
		private static double getDistance(Point first, Point second) {
			// Integer products can overflow for coordinates beyond about 32k.
			return Math.Sqrt( (first.X-second.X)*(first.X-second.X) +
			                  (first.Y-second.Y)*(first.Y-second.Y) );
		}
	}//class LinkLabelsPositioner
}//namespace
