/*
 * Models an infinite straight line through two integer points. Geometry questions are answered
 * through the implicit form A*x + B*y + C = 0, where A, B and C are recomputed from the two points
 * on every call rather than stored. The angle, orientation, intersection, membership and equality
 * methods all build on those three coefficients. Changing either point through a setter therefore
 * changes every later result at once. Rectangle clipping divides with integers, so its points are
 * truncated toward zero.
 */
using System;
using com.ms.vjsharp.lang;

namespace com.tormera.modules.nlayout.geometry
{
	
	
	public class PlaneLine
	{
		
		/// <summary>
		/// Both points are kept by reference as passed in; a null point or two equal points make
		/// the line invalid, and several queries check isValid first.
		/// </summary>
		private java.awt.Point firstGeneratrixPoint;
		
		private java.awt.Point secondGeneratrixPoint;
		
		public PlaneLine(java.awt.Point p1, java.awt.Point p2)
		{
			firstGeneratrixPoint = p1;
			secondGeneratrixPoint = p2;
		}
		
		public PlaneLine(PlaneSegment planeSegment)
		{
			firstGeneratrixPoint = planeSegment.getStartPoint();
			secondGeneratrixPoint = planeSegment.getEndPoint();
		}
		
		virtual public bool isValid()
		{
			return !((firstGeneratrixPoint == null) || (secondGeneratrixPoint == null) || (firstGeneratrixPoint.Equals(secondGeneratrixPoint)));
		}
		
		virtual public java.awt.Point getFirstGeneratrixPoint()
		{
			return firstGeneratrixPoint;
		}
		
		virtual public java.awt.Point getSecondGeneratrixPoint()
		{
			return secondGeneratrixPoint;
		}
		
		virtual public void  setFirstGeneratrixPoint(java.awt.Point p)
		{
			firstGeneratrixPoint = p;
		}
		
		virtual public void  setSecondGeneratrixPoint(java.awt.Point p)
		{
			secondGeneratrixPoint = p;
		}
		
		/// <summary>
		/// A = y1 - y2, B = x2 - x1, C = x1*y2 - x2*y1; for (0,0) and (2,1) this gives -x + 2y + 0
		/// = 0, which both points satisfy.
		/// </summary>
		virtual public int getXCoeff()
		{
			return firstGeneratrixPoint.y - secondGeneratrixPoint.y;
		}
		
		virtual public int getYCoeff()
		{
			return secondGeneratrixPoint.x - firstGeneratrixPoint.x;
		}
		
		virtual public int getFreeTerm()
		{
			return firstGeneratrixPoint.x * secondGeneratrixPoint.y - secondGeneratrixPoint.x * firstGeneratrixPoint.y;
		}
		
		virtual public double cosPHY()
		{
			// (A, B) is a normal vector of the line, so this is the cosine of the normal's angle;
			// for the example above it is -1/sqrt(5).
			int aX = getXCoeff();
			int bY = getYCoeff();
			return (aX) / java.lang.Math.sqrt((double) (aX * aX + bY * bY));
		}
		
		virtual public double sinPHY()
		{
			int aX = getXCoeff();
			int bY = getYCoeff();
			return (bY) / java.lang.Math.sqrt((double) (aX * aX + bY * bY));
		}
		
		virtual public double tgPHY()
		{
			double cos = cosPHY();
			double sin = sinPHY();
			// A zero cosine means A = 0, a horizontal line, so an infinity signed like the sine is
			// returned instead of dividing.
			if (cos == 0)
			{
				if (sin < 0)
				{
					return System.Double.NegativeInfinity;
				}
				return System.Double.PositiveInfinity;
			}
			return sin / cos;
		}
		
		virtual public double ctgPHY()
		{
			double cos = cosPHY();
			double sin = sinPHY();
			if (sin == 0)
			{
				if (cos < 0)
				{
					return System.Double.NegativeInfinity;
				}
				return System.Double.PositiveInfinity;
			}
			return cos / sin;
		}
		
		virtual public bool isVertical()
		{
			// B = 0 only when both points share an x, and A = 0 only when they share a y.
			return getYCoeff() == 0;
		}
		
		virtual public bool isHorizontal()
		{
			return getXCoeff() == 0;
		}
		
		virtual public java.util.ArrayList getIntersectionsWithRect(java.awt.Rectangle rect)
		{
			// Each of the four edge lines is intersected in turn and a hit is kept only within
			// that edge's closed range; a line through a corner can therefore be added twice.
			java.util.ArrayList intersectionPoints = new java.util.ArrayList();
			
			java.awt.Point intersectPoint = getIntersection(rect.x, true);
			if ((intersectPoint != null) && (intersectPoint.y >= rect.y) && (intersectPoint.y <= rect.y + rect.height))
				intersectionPoints.add(intersectPoint);
			
			intersectPoint = getIntersection(rect.x + rect.width, true);
			if ((intersectPoint != null) && (intersectPoint.y >= rect.y) && (intersectPoint.y <= rect.y + rect.height))
				intersectionPoints.add(intersectPoint);
			
			intersectPoint = getIntersection(rect.y, false);
			if ((intersectPoint != null) && (intersectPoint.x >= rect.x) && (intersectPoint.x <= rect.x + rect.width))
				intersectionPoints.add(intersectPoint);
			
			intersectPoint = getIntersection(rect.y + rect.height, false);
			if ((intersectPoint != null) && (intersectPoint.x >= rect.x) && (intersectPoint.x <= rect.x + rect.width))
				intersectionPoints.add(intersectPoint);
			
			return intersectionPoints;
		}
		
		private java.awt.Point getIntersection(int value, bool xIsKnown)
		{
			// Solves the line equation for the unknown coordinate, returning null when the line is
			// parallel to that edge; for -x + 2y = 0 and x = 4, y = (-4 + 0) / -2 = 2.
			if (xIsKnown)
			{
				if (getYCoeff() == 0)
					return null;
				return new java.awt.Point(value, (getXCoeff() * value + getFreeTerm()) / (- 1 * getYCoeff()));
			}
			if (getXCoeff() == 0)
				return null;
			return new java.awt.Point((getYCoeff() * value + getFreeTerm()) / (- 1 * getXCoeff()), value);
		}
		
		virtual public java.awt.Point getIntersection(PlaneLine line)
		{
			if (!(isValid()) || (line == null) || (!(line.isValid())))
				return null;
			return getIntersection((double) line.getXCoeff(), (double) line.getYCoeff(), (double) line.getFreeTerm());
		}
		
		virtual public java.awt.Point getIntersection(double lineXCoeff, double lineYCoeff, double lineFreeTerm)
		{
			double xCoeff = getXCoeff();
			double yCoeff = getYCoeff();
			double freeTerm = getFreeTerm();
			// Cramer's rule: a zero determinant means parallel or coincident lines, which yield
			// null.
			double d = xCoeff * lineYCoeff - lineXCoeff * yCoeff;
			if (d == 0)
				return null;
			// With this line -x + 2y = 0 and the line -x + 3 = 0, d = 2, x = (3*2 - 0)/2 = 3 and y
			// = (0 + 3)/2 = 1.5 before conversion to int.
			return new java.awt.Point(com.ms.vjsharp.util.Utilities.doubleToInt((lineFreeTerm * yCoeff - freeTerm * lineYCoeff) / d), com.ms.vjsharp.util.Utilities.doubleToInt((freeTerm * lineXCoeff - lineFreeTerm * xCoeff) / d));
		}
		
		virtual public bool detectParallelism(PlaneLine line)
		{
			if (!(isValid()) || (line == null) || (!(line.isValid())))
				return false;
			double d = getXCoeff() * line.getYCoeff() - line.getXCoeff() * getYCoeff();
			return d == 0;
		}
		
		virtual public bool pointBelongToLine(java.awt.Point point)
		{
			if (point == null)
				return false;
			return getValue(point) == 0;
		}
		
		virtual public bool pointBelongToLine(java.awt.Point point, int epsilon)
		{
			if (point == null)
				return false;
			// Only a horizontal span of 2*epsilon around the point is tested; a sign change or
			// zero across it counts as membership.
			java.awt.Point l = new java.awt.Point(point.x - epsilon, point.y);
			java.awt.Point r = new java.awt.Point(point.x + epsilon, point.y);
			return getValue(l) * getValue(r) <= 0;
		}
		
		virtual public double getValue(java.awt.Point point)
		{
			if (point == null)
				return double.PositiveInfinity;
			// The sign tells which side of the line the point lies on, and zero means the point is
			// on it.
			return getXCoeff() * point.x + getYCoeff() * point.y + getFreeTerm();
		}
		
		virtual public double getNormalizedValue(java.awt.Point point)
		{
			if ((point == null) || !(isValid()))
				return double.PositiveInfinity;
			double xCoeff = getXCoeff();
			double yCoeff = getYCoeff();
			// Dividing by the normal's length gives a signed distance; the point (0,5) against -x
			// + 2y = 0 gives 10/sqrt(5), about 4.47.
			return getValue(point) / java.lang.Math.sqrt(xCoeff * xCoeff + yCoeff * yCoeff);
		}
		
		public  override bool Equals(System.Object obj)
		{
			if ((obj == null) || (!(obj is PlaneLine)))
			{
				return false;
			}
			PlaneLine other = (PlaneLine) obj;
			if (!(other.isValid()) || !(isValid()))
			{
				return false;
			}
			double xCoeff1 = getXCoeff();
			double yCoeff1 = getYCoeff();
			double freeTerm1 = getFreeTerm();
			double xCoeff2 = other.getXCoeff();
			double yCoeff2 = other.getYCoeff();
			double freeTerm2 = other.getFreeTerm();
			// Two lines are equal when their coefficient triples are proportional, even if they
			// come from different point pairs. The ratio is taken from A, or from B when the other
			// line's A is zero, and compared exactly.
			double ratio = ((xCoeff2 != 0)?xCoeff1 / xCoeff2:yCoeff1 / yCoeff2);
			return approximatelyEqual(xCoeff1, xCoeff2, ratio) && approximatelyEqual(yCoeff1, yCoeff2, ratio) && approximatelyEqual(freeTerm1, freeTerm2, ratio);
		}
		
		private bool approximatelyEqual(double d1, double d2, double ratio)
		{
			// A zero coefficient in the other line matches only a zero here.
			if (d2 != 0)
			{
				return d1 / d2 == ratio;
			}
			return d1 == 0;
		}
		
		public  override System.String ToString()
		{
			return "PlaneLine:[fgp = " + firstGeneratrixPoint + ", sgp = " + secondGeneratrixPoint + "; coeffs = (" + getXCoeff() + ", " + getYCoeff() + ", " + getFreeTerm() + ");" + "]";
		}
		
		[com.ms.vjsharp.cor.JavaFlags(0x408004)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		virtual public System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			// The base copy is shallow, so the clone shares both Point objects with this line.
			return base.MemberwiseClone();
		}
	}
}
