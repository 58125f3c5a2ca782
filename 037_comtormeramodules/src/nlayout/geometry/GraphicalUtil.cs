using System;

using Point = java.awt.Point;

namespace com.tormera.modules.nlayout.geometry
{
	/// <summary>Plane arithmetic on integer points.</summary>
	public abstract class GraphicalUtil
	{
		public static int sign(int value)
		{
			return value > 0 ? 1 : value < 0 ? -1 : 0;
		}

		public static int sign(float value)
		{
			return value > 0 ? 1 : value < 0 ? -1 : 0;
		}

		public static double distance(Point first, Point second)
		{
			double dx = second.x - first.x;
			double dy = second.y - first.y;
			return Math.Sqrt(dx * dx + dy * dy);
		}

		/// <summary>The middle of the two points, rounded down.</summary>
		public static Point center(Point first, Point second)
		{
			return new Point((first.x + second.x) / 2, (first.y + second.y) / 2);
		}

		public static double scalarProduct(Point first, Point second)
		{
			return (double) first.x * second.x + (double) first.y * second.y;
		}

		/// <summary>The point that lies the given part of the way from start to end (0.5 is the middle).</summary>
		public static Point inPoint(Point start, Point end, double part)
		{
			return new Point(start.x + (int) java.lang.Math.round((end.x - start.x) * part), start.y + (int) java.lang.Math.round((end.y - start.y) * part));
		}
	}
}
