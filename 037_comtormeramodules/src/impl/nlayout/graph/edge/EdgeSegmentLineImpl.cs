/*
 * A straight edge segment between an out point (its start) and an in point (its end). Either point
 * may be null, and isValid holds only when both are set. EdgeRepresentationAuxiliaryUtils relies
 * on this: it clears one end with a setter to re-route it, and uses pointDealsWithEnds to tell a
 * joint of neighbouring segments from a crossing. Copying, painting and the direction tests all
 * handle unset points.
 */
using System;

namespace com.tormera.modules.impl.nlayout.graph.edge
{
	
	/// <summary> This class represents an EdgeSegment with the straight line architecture.
	/// Every instance of this class contains both starting and ending points.
	/// </summary>
	/// <version>  1.0
	/// </version>
	/// <seealso cref="EdgeSegmentImpl">
	/// </seealso>
    
	public class EdgeSegmentLineImpl : EdgeSegmentImpl, com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine
	{		
		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine.getOutPoint">
		/// </seealso>
		public virtual java.awt.Point getOutPoint()
		{
			// Returns the stored Point itself, so a caller that changes it moves this segment.
			return outPoint;
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine.getInPoint()">
		/// </seealso>
		public virtual java.awt.Point getInPoint()
		{
			return inPoint;
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine.setOutPoint">
		/// </seealso>
		public virtual void  setOutPoint(java.awt.Point outPoint)
		{
			// null is accepted and makes the segment invalid until a point is set again.
			this.outPoint = outPoint;
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine.setInPoint">
		/// </seealso>
		public virtual void  setInPoint(java.awt.Point inPoint)
		{
			this.inPoint = inPoint;
		}

		private java.awt.Point outPoint;
		
		private java.awt.Point inPoint;
		

		
		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine.pointDealsWithEnds">
		/// </seealso>
		public virtual bool pointDealsWithEnds(java.awt.Point point)
		{
			// Points are compared by value with either end. Example: (4,7) matches an in point of
			// (4,7) even when it is a different object.
			if (point == null)
			{
				return false;
			}
			
			if (point.Equals(outPoint))
			{
				return true;
			}
			
			if (point.Equals(inPoint))
			{
				return true;
			}
			
			return false;
		}
		
		public EdgeSegmentLineImpl():base(LINE)
		{
		}
		
		/// <summary>
		/// The out point comes first in the arguments. Both points are stored by reference, not
		/// copied.
		/// </summary>
		public EdgeSegmentLineImpl(java.awt.Point outPoint, java.awt.Point inPoint):base(LINE)
		{
			this.inPoint = inPoint;
			this.outPoint = outPoint;
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment.getInSegments"></seealso>
		public override com.tormera.modules.nlayout.geometry.PlaneSegment[] getInSegments()
		{
            // Returns a one-element array holding a PlaneSegment built from the in point alone, or
            // null when the in point is unset.
            if (inPoint == null)
            {
                return null;
            }

			return new com.tormera.modules.nlayout.geometry.PlaneSegment[]{new com.tormera.modules.nlayout.geometry.PlaneSegment(inPoint)};
		}
		
		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment.getOutSegments"></seealso>
		public override com.tormera.modules.nlayout.geometry.PlaneSegment[] getOutSegments()
		{
            if (outPoint == null)
            {
                return null;
            }

            return new com.tormera.modules.nlayout.geometry.PlaneSegment[]{new com.tormera.modules.nlayout.geometry.PlaneSegment(outPoint)};
		}
		
		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment.isValid()"></seealso>
		public override bool isValid()
		{
			return (outPoint != null && inPoint != null);
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine.isVertical()">
		/// </seealso>
		public virtual bool isVertical()
		{
			// A segment whose two ends are equal counts as both vertical and horizontal. An
			// invalid segment is neither.
			if (!isValid())
			{
				return false;
			}
			
			return (outPoint.x == inPoint.x);
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine.isHorizontal()">
		/// </seealso>
        public virtual bool isHorizontal()
		{
			if (!isValid())
			{
				return false;
			}
			
			return (outPoint.y == inPoint.y);
		}
		
		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment.getBounds">
		/// </seealso>
		public override java.awt.Rectangle getBounds()
		{
			return com.tormera.modules.nlayout.geometry.PlaneSegment.getBounds(outPoint, inPoint);
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment.getTemplate">
		/// </seealso>
		public override com.tormera.modules.nlayout.graph.edge.EdgeSegment getTemplate()
		{
			// The template keeps only the segment kind and has no positions, because both points
			// are null.
			com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine lineRest = new EdgeSegmentLineImpl(null, null);
			return lineRest;
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine.getLength">
		/// </seealso>
        public virtual double getLength()
		{
			return com.tormera.modules.nlayout.geometry.PlaneSegment.getSegmentLength(outPoint, inPoint);
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment.intersectsWithRectangle">
		/// </seealso>
		public override bool intersectsWithRectangle(java.awt.Rectangle rect)
		{
			com.tormera.modules.nlayout.geometry.PlaneSegment line = new com.tormera.modules.nlayout.geometry.PlaneSegment(outPoint, inPoint);
			return line.intersectsWithRect(rect);
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment.applyParallelTranslation">
		/// </seealso>
		public override void  applyParallelTranslation(java.awt.Point moveVector)
		{
			// The Point objects are changed in place, so anything sharing them moves too. Example:
			// (2,3) moved by (5,-1) becomes (7,2). A null end is skipped, but a null moveVector
			// throws.
			if (inPoint != null)
			{
				inPoint.x += moveVector.x;
				inPoint.y += moveVector.y;
			}
			if (outPoint != null)
			{
				outPoint.x += moveVector.x;
				outPoint.y += moveVector.y;
			}
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine.pointDealsWithSegment">
		/// </seealso>
		public virtual bool pointDealsWithSegment(java.awt.Point point, int proximity)
		{
			return (com.tormera.modules.nlayout.geometry.PlaneSegment.pointBelongToSegment(outPoint, inPoint, point, proximity));
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment.getCopy">
		/// </seealso>
		public override com.tormera.modules.nlayout.graph.edge.EdgeSegment getCopy()
		{
			// Each end is copied into a new Point, so the copy can be translated without affecting
			// this segment.
			com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine copy = new EdgeSegmentLineImpl((outPoint == null)?null:new java.awt.Point(outPoint), (inPoint == null)?null:new java.awt.Point(inPoint));
			return copy;
		}

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment.paint">
		/// </seealso>
		public override void  paint(java.awt.Graphics g)
		{
            // Incomplete segments are not drawn.
            if (inPoint == null || outPoint == null)
            {
                return;
            }

			// The caller's colour is saved here and restored at the end.
			java.awt.Color oldColor = g.getColor();
			
			g.drawLine(outPoint.x, outPoint.y, inPoint.x, inPoint.y);
			
			// Each end gets a red 1x1 marker, and a blue "x,y" label is drawn 10 px to the left of
			// and 3 px above that end.
			g.setColor(java.awt.Color.red);
            g.drawRect(outPoint.x, outPoint.y, 1, 1);
            g.drawRect(inPoint.x, inPoint.y, 1, 1);
			
			g.setFont(new java.awt.Font("Serif", 0, 9));
			g.setColor(java.awt.Color.blue);
			
            g.drawString(System.Convert.ToString(outPoint.x) + ","
				 + outPoint.y, outPoint.x - 10, outPoint.y - 3);
            g.drawString(System.Convert.ToString(inPoint.x) + ","
				 + inPoint.y, inPoint.x - 10, inPoint.y - 3);

			g.setColor(oldColor);
		}
		
		public override System.String ToString()
		{
			// Example output: "EdgeSegmentLine:out=(1,2), in=null." followed by a newline.
			System.String stringOut = (outPoint == null)?"null":("(" + outPoint.x + "," + outPoint.y + ")");
			System.String stringIn = (inPoint == null)?"null":("(" + inPoint.x + "," + inPoint.y + ")");
			return "EdgeSegmentLine:out=" + stringOut + ", in=" + stringIn + ".\n";
		}
	}
}
