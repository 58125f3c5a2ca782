using System;

using ArrayList = java.util.ArrayList;
using Iterator = java.util.Iterator;
using Dimension = java.awt.Dimension;
using Point = java.awt.Point;
using Rectangle = java.awt.Rectangle;

namespace com.tormera.modules.nlayout.geometry
{
	/// <summary>
	/// Sides and corners of a box, numbered clockwise from the top left corner: corners are odd
	/// (11, 13, 15, 17) and sides even (12 top, 14 right, 16 bottom, 18 left). A side's variable
	/// coordinate is the one that changes along it (X for top and bottom; true stands for X as in
	/// <code>PlaneSegment</code>), its constant coordinate the other.
	/// </summary>
	public abstract class BoxInfo
	{
		public const sbyte TOP_LEFT_CORNER = 11;
		public const sbyte TOP = 12;
		public const sbyte TOP_RIGHT_CORNER = 13;
		public const sbyte RIGHT = 14;
		public const sbyte BOTTOM_RIGHT_CORNER = 15;
		public const sbyte BOTTOM = 16;
		public const sbyte BOTTOM_LEFT_CORNER = 17;
		public const sbyte LEFT = 18;

		public const sbyte UPPER_LEFT_CORNER = TOP_LEFT_CORNER;
		public const sbyte UPPER_SIDE = TOP;
		public const sbyte UPPER_RIGHT_CORNER = TOP_RIGHT_CORNER;
		public const sbyte RIGHT_SIDE = RIGHT;
		public const sbyte LOWER_RIGHT_CORNER = BOTTOM_RIGHT_CORNER;
		public const sbyte DOWN_SIDE = BOTTOM;
		public const sbyte LOWER_LEFT_CORNER = BOTTOM_LEFT_CORNER;
		public const sbyte LEFT_SIDE = LEFT;

		private const bool X_COORDINATE = true;

		public static bool sideIsValid(sbyte side)
		{
			return side == TOP || side == RIGHT || side == BOTTOM || side == LEFT;
		}

		public static bool cornerIsValid(sbyte corner)
		{
			return corner == TOP_LEFT_CORNER || corner == TOP_RIGHT_CORNER || corner == BOTTOM_RIGHT_CORNER || corner == BOTTOM_LEFT_CORNER;
		}

		public static bool sideIsVertical(sbyte side)
		{
			return side == LEFT || side == RIGHT;
		}

		public static bool sideIsHorizontal(sbyte side)
		{
			return side == TOP || side == BOTTOM;
		}

		public static bool getSideVariableCoordinate(sbyte side)
		{
			return sideIsHorizontal(side) ? X_COORDINATE : !X_COORDINATE;
		}

		public static bool getSideConstantCoordinate(sbyte side)
		{
			return !getSideVariableCoordinate(side);
		}

		public static int getPointCoordinate(Point point, bool coordinate)
		{
			return coordinate == X_COORDINATE ? point.x : point.y;
		}

		/// <summary>x when coordinate stands for X, else y.</summary>
		public static int getPointCoordinate(int x, int y, bool coordinate)
		{
			return coordinate == X_COORDINATE ? x : y;
		}

		/// <summary>The four sides in clockwise order from the top, as java.lang.Byte.</summary>
		public static ArrayList getSides()
		{
			ArrayList sides = new ArrayList(4);
			sides.add(new java.lang.Byte(TOP));
			sides.add(new java.lang.Byte(RIGHT));
			sides.add(new java.lang.Byte(BOTTOM));
			sides.add(new java.lang.Byte(LEFT));
			return sides;
		}

		public static Iterator getSidesIterator()
		{
			return getSides().iterator();
		}

		public static string getSideName(sbyte side)
		{
			switch (side)
			{
				case TOP: return "top";
				case RIGHT: return "right";
				case BOTTOM: return "bottom";
				case LEFT: return "left";
			}
			return "unknown side";
		}

		public static string getElementName(sbyte element)
		{
			switch (element)
			{
				case TOP_LEFT_CORNER: return "top left corner";
				case TOP_RIGHT_CORNER: return "top right corner";
				case BOTTOM_RIGHT_CORNER: return "bottom right corner";
				case BOTTOM_LEFT_CORNER: return "bottom left corner";
			}
			return sideIsValid(element) ? getSideName(element) + " side" : "unknown element";
		}

		public static Point getCorner(Rectangle box, sbyte corner)
		{
			switch (corner)
			{
				case TOP_LEFT_CORNER: return new Point(box.x, box.y);
				case TOP_RIGHT_CORNER: return new Point(box.x + box.width, box.y);
				case BOTTOM_RIGHT_CORNER: return new Point(box.x + box.width, box.y + box.height);
				case BOTTOM_LEFT_CORNER: return new Point(box.x, box.y + box.height);
			}
			return null;
		}

		/// <summary>The y of a top or bottom side, the x of a left or right one.</summary>
		public static int getSideConstantCoordinateValue(Rectangle box, sbyte side)
		{
			switch (side)
			{
				case TOP: return box.y;
				case BOTTOM: return box.y + box.height;
				case LEFT: return box.x;
				default: return box.x + box.width;
			}
		}

		/// <summary>The side as a plane segment from its first corner to its second, clockwise.</summary>
		public static PlaneSegment getSide(Rectangle box, sbyte side)
		{
			switch (side)
			{
				case TOP: return new PlaneSegment(getCorner(box, TOP_LEFT_CORNER), getCorner(box, TOP_RIGHT_CORNER));
				case RIGHT: return new PlaneSegment(getCorner(box, TOP_RIGHT_CORNER), getCorner(box, BOTTOM_RIGHT_CORNER));
				case BOTTOM: return new PlaneSegment(getCorner(box, BOTTOM_RIGHT_CORNER), getCorner(box, BOTTOM_LEFT_CORNER));
				case LEFT: return new PlaneSegment(getCorner(box, BOTTOM_LEFT_CORNER), getCorner(box, TOP_LEFT_CORNER));
			}
			return null;
		}

		/// <summary>The span of the side along its variable coordinate.</summary>
		public static LineSegment getSideLine(Rectangle box, sbyte side)
		{
			return sideIsHorizontal(side) ? new LineSegment(box.x, box.x + box.width) : new LineSegment(box.y, box.y + box.height);
		}

		public static int getSideLength(Rectangle box, sbyte side)
		{
			return sideIsHorizontal(side) ? box.width : box.height;
		}

		/// <summary>The point of the side whose variable coordinate is the given position.</summary>
		public static Point getPointOnSide(Rectangle box, sbyte side, int position)
		{
			int constant = getSideConstantCoordinateValue(box, side);
			return sideIsHorizontal(side) ? new Point(position, constant) : new Point(constant, position);
		}

		/// <summary>The distance of the point from the line of the side.</summary>
		public static int calculateDistance(Rectangle box, sbyte side, Point point)
		{
			return Math.Abs(getPointCoordinate(point, getSideConstantCoordinate(side)) - getSideConstantCoordinateValue(box, side));
		}

		public static bool pointBelongToSide(Rectangle box, sbyte side, Point point, int deviation)
		{
			LineSegment line = getSideLine(box, side);
			int along = getPointCoordinate(point, getSideVariableCoordinate(side));
			return calculateDistance(box, side, point) <= deviation && line.getMin() - deviation <= along && along <= line.getMax() + deviation;
		}

		public static bool pointBelongToSide(Rectangle box, sbyte side, Point point)
		{
			return pointBelongToSide(box, side, point, 0);
		}

		/// <summary>Boxes intersect when their insides overlap; boxes that only touch do not.</summary>
		public static bool boxesIntersect(Rectangle first, Rectangle second)
		{
			return first.x < second.x + second.width && second.x < first.x + first.width && first.y < second.y + second.height && second.y < first.y + first.height;
		}

		public static bool boxLiesInBox(Rectangle outer, Rectangle inner)
		{
			return outer.x <= inner.x && outer.y <= inner.y && inner.x + inner.width <= outer.x + outer.width && inner.y + inner.height <= outer.y + outer.height;
		}

		/// <summary>The common span of the boxes along X, or null when they have none.</summary>
		public static LineSegment getBoxesXIntersection(Rectangle first, Rectangle second)
		{
			return intersection(first.x, first.x + first.width, second.x, second.x + second.width);
		}

		public static LineSegment getBoxesYIntersection(Rectangle first, Rectangle second)
		{
			return intersection(first.y, first.y + first.height, second.y, second.y + second.height);
		}

		private static LineSegment intersection(int min1, int max1, int min2, int max2)
		{
			int min = Math.Max(min1, min2);
			int max = Math.Min(max1, max2);
			return min <= max ? new LineSegment(min, max) : null;
		}

		/// <summary>Sets result to the smallest box that covers both boxes and returns it.</summary>
		public static Rectangle joinBoxes(Rectangle first, Rectangle second, Rectangle result)
		{
			int x = Math.Min(first.x, second.x);
			int y = Math.Min(first.y, second.y);
			int right = Math.Max(first.x + first.width, second.x + second.width);
			int bottom = Math.Max(first.y + first.height, second.y + second.height);
			result.setBounds(x, y, right - x, bottom - y);
			return result;
		}

		/// <summary>The smallest box covering all boxes of the list, or null for an empty list.</summary>
		public static Rectangle joinBoxes(ArrayList boxes)
		{
			Rectangle result = null;
			for (int i = 0; boxes != null && i < boxes.size(); i++)
			{
				Rectangle box = (Rectangle) boxes.get(i);
				if (box == null)
				{
					continue;
				}
				result = result == null ? new Rectangle(box) : joinBoxes(result, box, result);
			}
			return result;
		}

		/// <summary>The smallest box covering all points of the list, or null for an empty list.</summary>
		public static Rectangle getCoverBox(ArrayList points)
		{
			Rectangle result = null;
			for (int i = 0; points != null && i < points.size(); i++)
			{
				Point point = (Point) points.get(i);
				if (result == null)
				{
					result = new Rectangle(point.x, point.y, 0, 0);
				}
				else
				{
					result.add(point);
				}
			}
			return result;
		}

		/// <summary>
		/// Places the boxes in rows, in their order, with the spacing between them, wrapping a row
		/// once it gets wider than the width that gives the whole the proportion width / height.
		/// Returns the top left corner of each box, starting at 0, 0.
		/// </summary>
		public static Point[] packBoxes(Dimension[] sizes, int spacing, double proportion)
		{
			Point[] positions = new Point[sizes.Length];
			double area = 0;
			int widest = 0;
			foreach (Dimension size in sizes)
			{
				area += (double) (size.width + spacing) * (size.height + spacing);
				widest = Math.Max(widest, size.width);
			}
			double rowWidth = Math.Max(widest, Math.Sqrt(area * (proportion > 0 ? proportion : 1)));
			int x = 0, y = 0, rowHeight = 0;
			for (int i = 0; i < sizes.Length; i++)
			{
				if (x > 0 && x + sizes[i].width > rowWidth)
				{
					x = 0;
					y += rowHeight + spacing;
					rowHeight = 0;
				}
				positions[i] = new Point(x, y);
				x += sizes[i].width + spacing;
				rowHeight = Math.Max(rowHeight, sizes[i].height);
			}
			return positions;
		}
	}
}
