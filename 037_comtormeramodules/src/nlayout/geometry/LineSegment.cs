using System;

using ArrayList = java.util.ArrayList;

namespace com.tormera.modules.nlayout.geometry
{
	/// <summary>
	/// A segment of one axis, from min to max. The ends are put in order when the segment is
	/// made, so new LineSegment(5, 1) spans 1..5. A segment made from one value is a point.
	/// </summary>
	public class LineSegment
	{
		private float min;
		private float max;

		public LineSegment(float point) : this(point, point)
		{
		}

		public LineSegment(float first, float second)
		{
			min = Math.Min(first, second);
			max = Math.Max(first, second);
		}

		public LineSegment(LineSegment other) : this(other.min, other.max)
		{
		}

		public virtual float getMin()
		{
			return min;
		}

		public virtual float getMax()
		{
			return max;
		}

		public virtual void setMin(float min)
		{
			this.min = min;
		}

		public virtual void setMax(float max)
		{
			this.max = max;
		}

		public virtual float getCenter()
		{
			return (min + max) / 2;
		}

		public virtual float getLength()
		{
			return max - min;
		}

		/// <summary>
		/// Zero when the point lies within the segment, negative below its minimum, positive
		/// beyond its maximum.
		/// </summary>
		public virtual float getDistance(float point)
		{
			if (point < min)
			{
				return point - min;
			}
			if (point > max)
			{
				return point - max;
			}
			return 0;
		}

		/// <summary>The ends count as belonging to the segment.</summary>
		public virtual bool pointBelongToSegment(float point)
		{
			return min <= point && point <= max;
		}

		public virtual bool pointDealWithBounds(float point)
		{
			return point == min || point == max;
		}

		/// <summary>Segments that share only an end intersect too.</summary>
		public virtual bool intersectsWithAnotherSegment(LineSegment other)
		{
			return other != null && other.min <= max && min <= other.max;
		}

		public virtual LineSegment getCopy()
		{
			return new LineSegment(min, max);
		}

		/// <summary>Removes from the list every segment that fails the filter.</summary>
		public static void filterSegments(ArrayList segments, LineSegmentFilter filter)
		{
			for (int i = segments.size() - 1; i >= 0; i--)
			{
				if (!filter.checkCondition((LineSegment) segments.get(i)))
				{
					segments.remove(i);
				}
			}
		}

		/// <summary>The longest segment of the list (the first of equal ones), or null for an empty list.</summary>
		public static LineSegment getMaxLengthSegment(ArrayList segments)
		{
			LineSegment result = null;
			for (int i = 0; i < segments.size(); i++)
			{
				LineSegment segment = (LineSegment) segments.get(i);
				if (result == null || segment.getLength() > result.getLength())
				{
					result = segment;
				}
			}
			return result;
		}

		public override bool Equals(object obj)
		{
			LineSegment other = obj as LineSegment;
			return other != null && other.min == min && other.max == max;
		}

		public override int GetHashCode()
		{
			return min.GetHashCode() * 31 + max.GetHashCode();
		}

		public override string ToString()
		{
			return "[" + java.lang.Float.toString(min) + ", " + java.lang.Float.toString(max) + "]";
		}
	}
}
