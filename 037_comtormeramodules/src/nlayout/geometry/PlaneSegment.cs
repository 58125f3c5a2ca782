/*
 * Models a straight segment between two java.awt.Point ends and answers geometric questions about
 * it: bounds, per-axis LineSegment projections, length, midpoint, interpolated points, rectangle
 * intersection, point membership, crossing and overlap with another segment, and the nearest point
 * to a guide point. Most tests build a PlaneLine through the ends and then trim its answers with
 * the x and y LineSegment spans of the ends. Ends are mutable references: the two-point
 * constructors keep the caller's Points, and the setters, order, reverse and getOverlapping change
 * them in place.
 */
using System;














using ArrayList = java.util.ArrayList;

using Iterator = java.util.Iterator;





namespace com.tormera.modules.nlayout.geometry
{
	/* WE USE Points TO DEFINE SEGMENT
	*/
	public class PlaneSegment
	{
		/// <summary>
		/// Keeps the caller's Points rather than copies, so changing those Points later moves this
		/// segment; a null end makes isValid false.
		/// </summary>
		public PlaneSegment(java.awt.Point startPoint, java.awt.Point endPoint)
		{
			start = null;
			end = null;
			start = startPoint;
			end = endPoint;
		}
		
		/// <summary>
		/// Copies each end into a new Point so the two segments stay independent; a null source, or
		/// a null end in it, leaves that end null.
		/// </summary>
		public PlaneSegment(PlaneSegment otherSegment)
		{
			start = null;
			end = null;
			if (otherSegment == null)
			{
				return ;
			}
			java.awt.Point p = otherSegment.getStartPoint(); start = (p != null)?new java.awt.Point(p):null;
			p = otherSegment.getEndPoint(); end = (p != null)?new java.awt.Point(p):null;
		}
		
		/// <summary>
		/// Both ends are the same Point object, so this is a zero-length segment that moves as a
		/// whole if that Point changes.
		/// </summary>
		public PlaneSegment(java.awt.Point onlyPoint)
		{
			start = null;
			end = null;
			start = onlyPoint;
			end = onlyPoint;
		}
		
		public virtual java.awt.Point getStartPoint()
		{
			return start;
		}
		
		public virtual void  setStartPoint(java.awt.Point startPoint)
		{
			start = startPoint;
		}
		
		public virtual java.awt.Point getEndPoint()
		{
			return end;
		}
		
		public virtual void  setEndPoint(java.awt.Point endPoint)
		{
			end = endPoint;
		}
		
		/// <summary>
		/// Compares by value and needs a non-null start; distinct Points with equal coordinates
		/// count as zero length.
		/// </summary>
		public virtual bool isInane()
		{
			return start.Equals(end);
		}
		
		public virtual bool isValid()
		{
			return ((start != null) && (end != null));
		}
		
		/// <summary>
		/// A zero-length segment is both horizontal and vertical; a segment with a null end is
		/// neither.
		/// </summary>
		public virtual bool isHorizontal()
		{
			return (isValid() && (start.y == end.y));
		}
		
		public virtual bool isVertical()
		{
			return (isValid() && (start.x == end.x));
		}
		
		/// <summary>
		/// Start (5,8) and end (2,3) give x 2, y 3, width 3, height 5; the result is the same
		/// whatever the order of the ends, and both ends must be non-null.
		/// </summary>
		public virtual java.awt.Rectangle getBounds()
		{
			int x, y, width, height;
			if (start.x < end.x)
			{
				x = start.x; width = end.x - start.x;
			}
			else
			{
				x = end.x; width = start.x - end.x;
			}
			if (start.y < end.y)
			{
				y = start.y; height = end.y - start.y;
			}
			else
			{
				y = end.y; height = start.y - end.y;
			}
			
			return new java.awt.Rectangle(x, y, width, height);
		}
		
		public static java.awt.Rectangle getBounds(java.awt.Point p1, java.awt.Point p2)
		{
			PlaneSegment ps = new PlaneSegment(p1, p2);
			return ps.getBounds();
		}
		
		public virtual LineSegment getXProjection()
		{
			return new LineSegment(start.x, end.x);
		}
		
		public virtual LineSegment getYProjection()
		{
			return new LineSegment(start.y, end.y);
		}
		
		/// <summary>
		/// A null list gives null; otherwise the result has one projection per element in list
		/// order, and every element must be a PlaneSegment or the cast fails.
		/// </summary>
		public static ArrayList getXProjections(ArrayList planeSegments)
		{
			if (planeSegments == null)
			{
				return null;
			}
			ArrayList retList = new ArrayList();
			for (Iterator enumeration = planeSegments.iterator(); enumeration.hasNext(); )
			{
				retList.add(((PlaneSegment) enumeration.next()).getXProjection());
			}
			return retList;
		}
		
		public static ArrayList getYProjections(ArrayList planeSegments)
		{
			if (planeSegments == null)
			{
				return null;
			}
			ArrayList retList = new ArrayList();
			for (Iterator enumeration = planeSegments.iterator(); enumeration.hasNext(); )
			{
				retList.add(((PlaneSegment) enumeration.next()).getYProjection());
			}
			return retList;
		}
		
		/// <summary>
		/// true picks the x projection and false the y projection.
		/// </summary>
		public virtual LineSegment getProjection(bool coordinate)
		{
			bool x = true;
			if (coordinate == x)
				//X_COORDINATE 
				return getXProjection();
			
			return getYProjection();
		}
		
		public static ArrayList getProjections(ArrayList planeSegments, bool coordinate)
		{
			bool x = true;
			if (planeSegments == null)
			{
				return null;
			}
			if (coordinate == x)
				//X_COORDINATE
				return getXProjections(planeSegments);
			
			return getYProjections(planeSegments);
		}
		
		public static LineSegment getProjection(PlaneSegment planeSegment, bool coordinate)
		{
			bool x = true;
			//X_COORDINATE
			if (planeSegment == null)
			{
				return null;
			}
			if (coordinate == x)
				return planeSegment.getXProjection();
			
			return planeSegment.getYProjection();
		}
		
		/// <summary>
		/// The rectangle's spans run from x to x + width and from y to y + height; for rect
		/// (0,0,10,10) and segment (5,5)-(20,5) the start lies in both spans, so no line math is
		/// needed.
		/// </summary>
		public virtual bool intersectsWithRect(java.awt.Rectangle rect)
		{
			LineSegment xSeg = new LineSegment(rect.x, (rect.x + rect.width));
			LineSegment ySeg = new LineSegment(rect.y, (rect.y + rect.height));
			if ((xSeg.pointBelongToSegment(start.x) && ySeg.pointBelongToSegment(start.y)) || (xSeg.pointBelongToSegment(end.x) && ySeg.pointBelongToSegment(end.y)))
			{
				//One of the segment's ends lies in rect
				return true;
			}
			return intersectsWithRectBound(rect);
		}
		
		public virtual bool intersectsWithRectBound(java.awt.Rectangle rect)
		{
			// A zero-length segment has no line to build, so its point is checked against the
			// rectangle with pointDealWithBounds on one axis and span membership on the other.
			if (isInane())
			{
				LineSegment xSeg = new LineSegment(rect.x, (rect.x + rect.width));
				LineSegment ySeg = new LineSegment(rect.y, (rect.y + rect.height));
				return ((xSeg.pointBelongToSegment(start.x) && ySeg.pointDealWithBounds(start.y)) || (ySeg.pointBelongToSegment(start.y) && xSeg.pointDealWithBounds(start.x)));
			}
			
			LineSegment xProj = getXProjection();
			LineSegment yProj = getYProjection();
			// Crossings of the infinite line with the rectangle count only when they also fall
			// inside this segment's spans, which drops hits beyond the ends.
			PlaneLine thisLine = new PlaneLine(this);
			ArrayList intersections = thisLine.getIntersectionsWithRect(rect);
			java.awt.Point p;
			for (java.util.Iterator enumeration = intersections.iterator(); enumeration.hasNext(); )
			{
				p = (java.awt.Point) enumeration.next();
				if (xProj.pointBelongToSegment(p.x) && yProj.pointBelongToSegment(p.y))
				{
					return true;
				}
			}
			return false;
		}
		
		public virtual bool pointBelongToSegment(java.awt.Point point, int proximity)
		{
			return pointBelongToSegment(start, end, point, proximity);
		}
		
		/// <summary>
		/// Any null argument gives false; the point must lie within proximity of the line and
		/// inside both coordinate spans of the ends, and those span checks take no proximity.
		/// </summary>
		public static bool pointBelongToSegment(java.awt.Point firstSegmentPoint, java.awt.Point secondSegmentPoint, java.awt.Point point, int proximity)
		{
			if (firstSegmentPoint == null || secondSegmentPoint == null || point == null)
			{
				return false;
			}
			PlaneLine pl = new PlaneLine(firstSegmentPoint, secondSegmentPoint);
			LineSegment xLs = new LineSegment(firstSegmentPoint.x, secondSegmentPoint.x);
			LineSegment yLs = new LineSegment(firstSegmentPoint.y, secondSegmentPoint.y);
			return (pl.pointBelongToLine(point, proximity) && xLs.pointBelongToSegment(point.x) && yLs.pointBelongToSegment(point.y));
		}
		
		public virtual double getLength()
		{
			return getSegmentLength(start, end);
		}
		
		/// <summary>
		/// A null point gives -1; (0,0) to (3,4) gives 5.
		/// </summary>
		public static double getSegmentLength(java.awt.Point p1, java.awt.Point p2)
		{
			if ((p1 == null) || (p2 == null))
			{
				return - 1;
			}
			int dx = p1.x - p2.x, dy = p1.y - p2.y;
			return System.Math.Sqrt((double) (dx * dx + dy * dy));
		}
		
		public virtual java.awt.Point getCenter()
		{
			return getSegmentCenter(start, end);
		}
		
		/// <summary>
		/// Integer division truncates toward zero: (0,0) and (3,5) give (1,2), and (-3,0) and (0,0)
		/// give (-1,0); a null point gives null.
		/// </summary>
		public static java.awt.Point getSegmentCenter(java.awt.Point p1, java.awt.Point p2)
		{
			if ((p1 == null) || (p2 == null))
			{
				return null;
			}
			return new java.awt.Point((p1.x + p2.x) / 2, (p1.y + p2.y) / 2);
		}

		public virtual java.awt.Point getPointOnSegment(double distanceFromStart)
		{
			return getPointOnSegment(start, end, distanceFromStart);
		}
		
		/// <summary>
		/// distanceFromStart is used as a fraction of the way from start to end, clamped to 0..1:
		/// from (0,0) to (10,20), 0.5 gives (5,10) and 1.7 gives (10,20).
		/// </summary>
		public static java.awt.Point getPointOnSegment(java.awt.Point start, java.awt.Point end, double distanceFromStart)
		{
			if (distanceFromStart < 0)
			{
				distanceFromStart = 0;
			}
			else if (distanceFromStart > 1)
			{
				distanceFromStart = 1;
			}
			return new java.awt.Point(com.ms.vjsharp.util.Utilities.doubleToInt((start.x * (1 - distanceFromStart) + end.x * distanceFromStart)), com.ms.vjsharp.util.Utilities.doubleToInt((start.y * (1 - distanceFromStart) + end.y * distanceFromStart)));
		}
		
		public virtual java.awt.Point getIntersection(PlaneSegment segment)
		{
			return getIntersection(this, segment);
		}
		
		/// <summary>
		/// The crossing of the extended lines is kept only if it lies on both segments with zero
		/// proximity, so a crossing beyond either end gives null, as do null or invalid segments.
		/// </summary>
		public static java.awt.Point getIntersection(PlaneSegment first, PlaneSegment second)
		{
			if (first == null || !first.isValid() || second == null || !second.isValid())
			{
				return null;
			}
			PlaneLine firstLn = new PlaneLine(first);
			PlaneLine secondLn = new PlaneLine(second);
			java.awt.Point intersection = firstLn.getIntersection(secondLn);
			if (intersection == null)
			{
				return null;
			}
			int proximityRadius = 0;
			if (first.pointBelongToSegment(intersection, proximityRadius) && second.pointBelongToSegment(intersection, proximityRadius))
			{
				return intersection;
			}
			return null;
		}

		/// <summary>
		/// Returns the shared part of two segments on one PlaneLine, or null if they are not on the
		/// same line or do not meet; touching ends give a zero-length result. Both arguments are
		/// reordered in place, so their ends may come back swapped.
		/// </summary>
		public static PlaneSegment getOverlapping(PlaneSegment first, PlaneSegment second)
		{
			if (first == null || !first.isValid() || second == null || !second.isValid())
			{
				return null;
			}
			PlaneLine firstLn = new PlaneLine(first);
			PlaneLine secondLn = new PlaneLine(second);
			if (!firstLn.Equals(secondLn))
			{
				// Segments are not co-line
				return null;
			}
			
			//  (startPoint < endPoint)
			
			java.awt.Point start, end;
			// Only vertical lines are compared by y; every other line, sloped ones included, takes
			// the x branch below.
			if (firstLn.isVertical())
			{
				//firstLn.isVertical() == true
				first.order(false);
				second.order(false);
				start = ((first.getStartPoint().y <= second.getStartPoint().y))?second.getStartPoint():first.getStartPoint();
				end = ((first.getEndPoint().y >= second.getEndPoint().y))?second.getEndPoint():first.getEndPoint();
				if (end.y < start.y)
				{
					// second segment is out of first segment
					return null;
				}
			}
			else
			{
				//firstLn.isHorizontal() == true
				first.order(true);
				second.order(true);
				// The overlap runs from the later start to the earlier end: (0,0)-(10,0) with
				// (15,0)-(4,0), once the second is flipped, gives (4,0)-(10,0).
				start = ((first.getStartPoint().x <= second.getStartPoint().x))?second.getStartPoint():first.getStartPoint();
				end = ((first.getEndPoint().x >= second.getEndPoint().x))?second.getEndPoint():first.getEndPoint();
				if (end.x < start.x)
				{
					// second segment is out of first segment
					return null;
				}
			}
			
			return new PlaneSegment(new java.awt.Point(start), new java.awt.Point(end));
		}
		
		/// <summary>
		/// Writes the nearest point into closestPoint and returns its distance from guidePoint;
		/// null arguments or an invalid segment return Double.MaxValue and leave closestPoint
		/// unchanged.
		/// </summary>
		public virtual double calculateClosestPointOnSegment(java.awt.Point guidePoint, java.awt.Point closestPoint)
		{
			double notThisSegment = System.Double.MaxValue;
			if (guidePoint == null || closestPoint == null || (!(isValid())))
			{
				return notThisSegment;
			}
			// pc runs from start to end, pm from start to guidePoint and pp from end to
			// guidePoint; the signs of their two scalar products choose start, end, or the line
			// point computed below.
			java.awt.Point pc = new java.awt.Point(end.x - start.x, end.y - start.y);
			java.awt.Point pm = new java.awt.Point(guidePoint.x - start.x, guidePoint.y - start.y);
			java.awt.Point pp = new java.awt.Point(guidePoint.x - end.x, guidePoint.y - end.y);
			double dotProdC = GraphicalUtil.scalarProduct(pc, pm);
			double dotProdP = GraphicalUtil.scalarProduct(pc, pp);
			//if c is near a, b is near p 
			if (dotProdC <= 0 && dotProdP < 0)
			{
				//if c is near a 
				closestPoint.x = start.x;
				closestPoint.y = start.y;
				return GraphicalUtil.distance(guidePoint, start);
			}
			else if (dotProdC > 0 && dotProdP >= 0)
			{
				//if b is near p 
				closestPoint.x = end.x;
				closestPoint.y = end.y;
				return GraphicalUtil.distance(guidePoint, end);
			}
			// if p and c is far from each other 
			PlaneLine thisPlaneLine = new PlaneLine(new java.awt.Point(start), new java.awt.Point(end));
			//the normal from the pm to the [ac] 
			double a1 = - pc.x;
			double b1 = - pc.y;
			double c1 = GraphicalUtil.scalarProduct(pc, guidePoint);
			java.awt.Point pInter = thisPlaneLine.getIntersection(a1, b1, c1);
			if (pInter == null)
			{
				//or  where a1==b1==c1==0 //there must not be this situation 
				closestPoint.x = start.x;
				closestPoint.y = start.y;
				return GraphicalUtil.distance(guidePoint, start);
			}
			closestPoint.x = pInter.x;
			closestPoint.y = pInter.y;
			//return the normalised value 
			return System.Math.Abs(thisPlaneLine.getNormalizedValue(guidePoint));
		}
		
		/// <summary>
		/// Swaps the ends only when start is strictly greater on the chosen axis (true for x, false
		/// for y), so ties keep their order; a segment with a null end is left alone.
		/// </summary>
		public virtual void  order(bool coordinate)
		{
			bool x = true;
			if (!(isValid()))
			{
				return ;
			}
			if ((coordinate == x && start.x > end.x) || (!coordinate && start.y > end.y))
			{
				reverse();
			}
		}
		
		public virtual void  reverse()
		{
			java.awt.Point t = start;
			start = end;
			end = t;
		}
		
		/* Debugging Service Methods
		*/
		public override System.String ToString()
		{
			return "PalneSegment:[\n\tstart = " + start + "\n\tend = " + end + "]\n";
		}
		
		/*
		* Inner area 
		*/
		private java.awt.Point start;
		/// <summary>
		/// Either end may be null, and the getters return these same objects, so a caller changing
		/// one of them moves the segment.
		/// </summary>
		private java.awt.Point end;
		
		
		
		//
		// java.lang.ObjectImpl (base class) methods.
		//
		
		public virtual System.Object MemberwiseClone()
		{
			// base.MemberwiseClone is shallow, so the clone shares its start and end Points with
			// the original.
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
