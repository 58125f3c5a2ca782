/*
 * Builds and edits orthogonal edge routes, where a route is a list of axis-aligned line segments,
 * each segment starting at its out point and ending at its in point, with each in point matching
 * the next segment's out point. The public calculateDefaultBody either copies the shape of a
 * sibling hierarchical edge's route (calculateGuideCoordinatesSequence) or builds a one- or
 * three-segment route from a guide line and the two vertex boxes. It then trims that route through
 * reduceBody. bend and movePoint change an existing body in place, then run the two
 * validateSceleton overloads to merge parallel neighbours and calculateCoreSegmentsAmount to cut
 * away parts that enter a vertex box or cross the route itself. getNextFreeAttachPoint searches a
 * vertex side for a gap between the attach segments of incident edges, and
 * calculateDefaultBodyForLoop uses it to place self-loops.
 */
using System;
using System.Collections;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.edge;
using com.tormera.modules.impl.nlayout.util.operation;
using Point = java.awt.Point;
using Rectangle = java.awt.Rectangle;

namespace com.tormera.modules.impl.nlayout.graph.edge
{
	/// <summary>
	/// Holds no state of its own: every method works on the edge or body passed in, so one instance
	/// can serve any number of edges.
	/// </summary>
	public class OrthogonalEdgeRepresentationUtil : EdgeRepresentation
	{
		/// <summary>
		/// Segment type value marking straight lines; only segments of this type are cast to
		/// EdgeSegmentLine, and other segments are skipped by the scans below.
		/// </summary>
		private const int LINE_SEGMENT_TYPE = 5;
		
		/// <summary>
		/// Case values compared with TwoBoxPositionalRelationship.getCase() in the private
		/// calculateDefaultBody; any other case leaves that method's path empty.
		/// </summary>
		private const int VERTICAL_STACK_VARIANT = 1;
		private const int HORIZONTAL_STACK_VARIANT = 2;
		
		/// <summary>
		/// Side and corner codes handed to BoxInfo to pick the box sides for intersection tests and
		/// the two sides a self-loop attaches to.
		/// </summary>
		private const sbyte TOP_SIDE_CODE = 12;
		private const sbyte RIGHT_SIDE_CODE = 14;
		private const sbyte BOTTOM_RIGHT_CORNER = 15;
		private const sbyte BOTTOM_SIDE_CODE = 16;
		private const sbyte LEFT_SIDE_CODE = 18;
		
		/// <summary>
		/// Walks all body segments once: it removes null entries, skips segments that are not lines
		/// and expects lines to alternate between vertical and horizontal. A diagonal line discards
		/// the route by asking the edge for its default body. A line running the same way as the
		/// previous one is merged into it. Example: V(0,0→0,10), V(0,10→0,30), H gives V(0,0→0,30),
		/// H.
		/// </summary>
		public virtual void validateSceleton(Edge edge)
		{
			Debug.logMe("OrthERU:: validateSceleton in: \n " + edge, false);
			
			if (edge == null || edge.bodyIsEmpty())
			{
				return ;
			}
			
			bool isValid = true;
			const sbyte HORIZONTAL = 1;
			const sbyte VERTICAL = 2;
			const sbyte NO_VALUE = 4;
			// Stays NO_VALUE until the first line segment fixes the starting direction.
			sbyte lastDirection = NO_VALUE;
			
			java.util.Iterator segments = edge.getBody().segments();
			EdgeSegment segment;
			EdgeSegmentLine currLine;
			EdgeSegmentLine lastLine = null;
			
			while (segments.hasNext())
			{
				segment = (EdgeSegment) segments.next();
				
				if (segment == null)
				{
					segments.remove();
				}
				else
				{
					if (segment.getType() != LINE_SEGMENT_TYPE)
					{
						continue;
					}
					
					currLine = (EdgeSegmentLine) segment;
					
					bool isVertical = currLine.isVertical();
					bool isHorizontal = currLine.isHorizontal();
					
					// Any line that is neither vertical nor horizontal makes the whole route
					// invalid, so the checks stop and the route is rebuilt from scratch.
					if (!isVertical && !isHorizontal)
					{
						edge.calculateDefaultBody();
						
						return ;
					}
					// On a repeat direction lastDirection is left unchanged, so the next line is
					// still compared against the direction of the merged run.
					switch (lastDirection)
					{
							
						case NO_VALUE:  {
								if (isVertical)
								{
									lastDirection = VERTICAL;
								}
								else if (isHorizontal)
								{
									lastDirection = HORIZONTAL;
								}
								
								break;
							}
							
						case VERTICAL:  {
								if (isHorizontal)
								{
									lastDirection = HORIZONTAL;
								}
								else
								{
									isValid = false;
								}
								
								break;
							}
							
						case HORIZONTAL:  {
								if (isVertical)
								{
									lastDirection = VERTICAL;
								}
								else
								{
									isValid = false;
								}
								
								break;
							}
						}
					
					// Merging extends the kept line's end to the end of the current one and drops
					// the current one. Because lastLine is left as it was, a run of three parallel
					// lines collapses into the first line. isValid is reset so that later lines
					// are judged again.
					if ((!isValid) && (lastLine != null))
					{
						lastLine.setInPoint(currLine.getInPoint());
						
						segments.remove();
						
						isValid = true;
					}
					else
					{
						lastLine = currLine;
					}
				}
			}
			Debug.logMe("OrthERU::validateSceleton out: \n " + edge, false);
		}
		
		/// <summary>
		/// For hierarchical edges it first tries to follow a sibling edge's route. A null result,
		/// or a non-hierarchical edge, falls back to a route built from the guide line and the
		/// positional relationship of the two vertex boxes. The body is replaced, then trimmed
		/// against the vertex boxes and against itself.
		/// </summary>
		public virtual void calculateDefaultBody(SimpleEdge edge)
		{
			if (edge == null)
			{
				return ;
			}
			
			java.util.ArrayList path = null;
			
			if (edge.isHierarchical())
			{
				path = calculateGuideCoordinatesSequence(edge);
			}
			
			if (path == null)
			{
				path = new java.util.ArrayList();
				TwoBoxPositionalRelationship relationship = new TwoBoxPositionalRelationship((edge.getStartVertex()).getBounds(), (edge.getEndVertex()).getBounds());
				EdgeSegmentLine guideLine = EdgeRepresentationAuxiliaryUtils.calculateGuideLine(edge);
				
				// The private overload returns an empty list for an invalid guide or relationship,
				// so in that case the body is set to an empty path.
				ListUtil.addAll(path, calculateDefaultBody(guideLine, relationship));
			}
			
			edge.setBody(path);
			
			reduceBody(edge);
		}
		
		/// <summary>
		/// Inserts a detour through bendPoint in front of segment segmentNo. Example: a vertical
		/// segment (10,0→10,100) with bendPoint (40,50) gives third=(40,0) and fourth=(10,50). The
		/// route becomes (40,0→40,50), (40,50→10,50), (10,50→10,100), and the nearest earlier line
		/// now ends at (40,0). Returns false for bad arguments, an empty body or an invalid
		/// segment.
		/// </summary>
		public virtual bool bend(Edge edge, Point bendPoint, int segmentNo)
		{
			if (edge == null || bendPoint == null || segmentNo < 0)
			{
				return false;
			}
			
			SimpleEdgeBody body = edge.getBody();
			
			if (body == null || body.isEmpty())
			{
				return false;
			}
			
			EdgeSegmentLine checkedSegment = (EdgeSegmentLine) body.getSegmentWithNo(segmentNo);
			
			if (checkedSegment == null || !checkedSegment.isValid())
			{
				return false;
			}
			
			// The detour is anchored at the segment's start, so the earlier part of the route is
			// the part that gets reconnected.
			Point tracePoint = checkedSegment.getOutPoint();
			Point third, fourth;
			
			if (isVertical(checkedSegment))
			{
				third = new Point(bendPoint.x, tracePoint.y);
				fourth = new Point(tracePoint.x, bendPoint.y);
			}
			else if (isHorizontal(checkedSegment))
			{
				third = new Point(tracePoint.x, bendPoint.y);
				fourth = new Point(bendPoint.x, tracePoint.y);
			}
			else
			{
				// A diagonal segment cannot be bent orthogonally; the whole route is recomputed
				// instead, and the call still reports success.
				edge.calculateDefaultBody();
				
				return true;
			}
			
			EdgeSegmentLine secondSegment = new EdgeSegmentLineImpl(third, new Point(bendPoint));
			EdgeSegmentLine thirdSegment = new EdgeSegmentLineImpl(new Point(bendPoint), fourth);
			
			// The bent segment now starts where the detour comes back to its line.
			checkedSegment.setOutPoint(new Point(fourth));
			
			// Both segments are inserted at the same index, so inserting thirdSegment first leaves
			// the order secondSegment, thirdSegment, bent segment.
			body.addSegment(segmentNo, thirdSegment);
			body.addSegment(segmentNo, secondSegment);
			
			if (segmentNo > 0)
			{
				
				EdgeSegment segment;
				
				// Searches backwards for the nearest line segment, skipping segments of other
				// types, and makes it end at third so the chain stays connected.
				for (int i = (segmentNo - 1); i >= 0; i--)
				{
					segment = body.getSegmentWithNo(i);
					
					if (segment.getType() == LINE_SEGMENT_TYPE)
					{
						((EdgeSegmentLine) segment).setInPoint(new Point(third));
						
						break;
					}
				}
			}
			
			// Cleanup order: first merge parallel neighbours over all segments, then keep merging
			// core segments until none remain to merge, and finally trim against the boxes and
			// self-crossings.
			validateSceleton(edge);
			
			validateSceleton(body);
			
			reduceBody(edge);
			
			return true;
		}
		
		/// <summary>
		/// Moves the corner between segment movedElementNo-1, which ends there, and segment
		/// movedElementNo, which starts there, to actionPoint. Each of the two segments also has
		/// its far end moved across its own axis so that it keeps its orientation. The neighbours
		/// beyond them are reattached, or the edge's start or end is updated when no neighbour
		/// exists. Returns true if either segment was changed.
		/// </summary>
		public virtual bool movePoint(Edge edge, Point actionPoint, int movedElementNo)
		{
			if (edge == null || edge.bodyIsEmpty() || actionPoint == null || movedElementNo < 0)
			{
				return false;
			}
			
			SimpleEdgeBody body = edge.getBody();
			
			EdgeSegmentLine firstSegment = (EdgeSegmentLine) body.getSegmentWithNo(movedElementNo - 2);
			EdgeSegmentLine secondSegment = (EdgeSegmentLine) body.getSegmentWithNo(movedElementNo - 1);
			EdgeSegmentLine thirdSegment = (EdgeSegmentLine) body.getSegmentWithNo(movedElementNo);
			EdgeSegmentLine fourthSegment = (EdgeSegmentLine) body.getSegmentWithNo(movedElementNo + 1);
			
			bool result = false;
			
			if (secondSegment != null && secondSegment.isValid())
			{
				Point outPoint = secondSegment.getOutPoint();
				
				if (secondSegment.isVertical())
				{
					// The coordinate is written onto the point object getOutPoint returns. The
					// start is read back through getOutPoint below to reconnect the earlier
					// segment.
					outPoint.x = actionPoint.x;
				}
				else if (secondSegment.isHorizontal())
				{
					outPoint.y = actionPoint.y;
				}
				
				secondSegment.setInPoint(new Point(actionPoint));
				
				if (firstSegment == null)
				{
					// Without a segment before the moved one, the edge's start attachment has to
					// follow instead.
					edge.updateStart();
				}
				else
				{
					firstSegment.setInPoint(new Point(secondSegment.getOutPoint()));
				}
				
				result = true;
			}
			
			if (thirdSegment != null && thirdSegment.isValid())
			{
				Point inPoint = thirdSegment.getInPoint();
				
				if (thirdSegment.isVertical())
				{
					inPoint.x = actionPoint.x;
				}
				else if (thirdSegment.isHorizontal())
				{
					inPoint.y = actionPoint.y;
				}
				
				thirdSegment.setOutPoint(new Point(actionPoint));
				
				if (fourthSegment == null)
				{
					edge.updateEnd();
				}
				else
				{
					fourthSegment.setOutPoint(new Point(thirdSegment.getInPoint()));
				}
				
				result = true;
			}
			
			// Uses cleanUp=true, so the trimming works on the body directly, without separating
			// and later restoring the template that reduceBody keeps.
			validateSceleton(edge);
			calculateCoreSegmentsAmount(edge, true);
			
			return result;
		}
		
		/// <summary>
		/// Trims the route with the template preserved: the template is taken out before trimming
		/// and put back with completeBody afterwards.
		/// </summary>
		public virtual void reduceBody(Edge edge)
		{
			calculateCoreSegmentsAmount(edge, false);
		}
		
		public virtual int getDefaultCoreSegmentsAmount()
		{
			return 1;
		}
		
		/// <summary>
		/// Builds a four-segment self-loop around the vertex's bottom-right corner: out of the
		/// right side, outward, around the corner and back into the bottom side. Example: with
		/// corner (100,80), point1 (100,76) and point2 (95,80), indent is max(4,5)+10=15. The path
		/// is then (100,76)→(115,76)→(115,95)→(95,95)→(95,80). Returns null when the edge or its
		/// start vertex is null.
		/// </summary>
		public virtual java.util.ArrayList calculateDefaultBodyForLoop(SimpleEdge edge)
		{
			if (edge == null)
			{
				return null;
			}
			
			Vertex vertex = edge.getStartVertex();
			if (vertex == null)
			{
				return null;
			}
			
			java.util.ArrayList path = new java.util.ArrayList();
			Rectangle rectangle = vertex.getBounds();
			
			Point fPoint = BoxInfo.getCorner(rectangle, BOTTOM_RIGHT_CORNER);
			
			// direction=false searches from the corner's coordinate toward the side minimum, so
			// the attach points fall at or before the corner. Each point is then pulled back
			// further by 5% of the box size.
			Point point1 = getNextFreeAttachPoint(vertex, fPoint.y, RIGHT_SIDE_CODE, false);
			point1.y -= (int) (rectangle.height * 0.05);
			
			Point point2 = getNextFreeAttachPoint(vertex, fPoint.x, BOTTOM_SIDE_CODE, false);
			point2.x -= (int) (rectangle.width * 0.05);
			
			// Adding 10 keeps the loop off the box even when both insets are zero.
			int indent = System.Math.Max(fPoint.y - point1.y, fPoint.x - point2.x) + 10;
			
			Point point3 = new Point(point1.x + indent, point1.y);
			Point point4 = new Point(point2.x, point2.y + indent);
			Point point5 = new Point(point3.x, point4.y);
			
			path.add(new EdgeSegmentLineImpl(point1, point3));
			// Points are copied so that adjacent segments never share one Point object.
			path.add(new EdgeSegmentLineImpl(new Point(point3), point5));
			path.add(new EdgeSegmentLineImpl(new Point(point5), point4));
			path.add(new EdgeSegmentLineImpl(new Point(point4), point2));
			
			return path;
		}
		
		/// <summary>
		/// Returns a point on side sideNo that lies in a gap between the projections of other
		/// edges' attach segments. length is twice the parallel-edge distance and space is half of
		/// length, at least 1. direction=true scans upward from guideCoordinate. Example: guide 50,
		/// length 10, space 5 gives next=45. A projection [48,56] covers 50, so next=56. [60,70]
		/// lies within 10 of 56, so next=70. A sentinel at 100 leaves room, so coordinate 75 is
		/// returned.
		/// </summary>
		public virtual Point getNextFreeAttachPoint(Vertex vertex, int guideCoordinate, sbyte sideNo, bool direction)
		{
			Rectangle rectangle = vertex.getBounds();
			
			LineSegment side = BoxInfo.getSideLine(rectangle, sideNo);
			
			java.util.ArrayList occupiedProjections = calculateOccupiedProjections(vertex, rectangle, sideNo);
			// Zero-length sentinels at both ends of the side act as occupied spots. A point
			// returned inside the loop therefore stays at least space away from the side ends, and
			// the loop always meets a final candidate.
			occupiedProjections.add(0, new LineSegment(side.getMin()));
			occupiedProjections.add(new LineSegment(side.getMax()));
			
			float length = EdgeRepresentationManager.getParallelEdgesDistanceValue(side.getLength()) * 2;
			
			// Math.Max keeps space at 1 or more, so a very short side still moves the candidate
			// off the guide coordinate.
			float space = System.Math.Max(1, length / 2);
			
			if (direction)
			{
				int nextAttachCoordinate = com.ms.vjsharp.util.Utilities.floatToInt(guideCoordinate - space);
				LineSegment projection;
				
				for (int i = 0; i < occupiedProjections.size(); i++)
				{
					projection = (LineSegment) occupiedProjections.get(i);
					
					if (projection.getMax() < guideCoordinate)
					{
						continue;
					}
					
					if (projection.getMin() < guideCoordinate)
					{
						nextAttachCoordinate = com.ms.vjsharp.util.Utilities.floatToInt(projection.getMax());
					}
					else if ((projection.getMin() - nextAttachCoordinate) < length)
					{
						nextAttachCoordinate = com.ms.vjsharp.util.Utilities.floatToInt(projection.getMax());
					}
					else
					{
						return BoxInfo.getPointOnSide(rectangle, sideNo, com.ms.vjsharp.util.Utilities.floatToInt(nextAttachCoordinate + space));
					}
				}
				
				// No gap was found before the side's end, so the point falls back to the side
				// maximum.
				return BoxInfo.getPointOnSide(rectangle, sideNo, com.ms.vjsharp.util.Utilities.floatToInt(side.getMax()));
			}
			
			// Mirror of the upward scan: it walks the projections from the highest index down,
			// starting at guideCoordinate+space, and falls back to the side minimum.
			int nextAttachCoordinate2 = com.ms.vjsharp.util.Utilities.floatToInt(guideCoordinate + space);
			LineSegment projection2;
			
			for (int i = (occupiedProjections.size() - 1); i >= 0; i--)
			{
				projection2 = (LineSegment) occupiedProjections.get(i);
				
				if (projection2.getMin() > guideCoordinate)
				{
					continue;
				}
				
				if (projection2.getMax() > guideCoordinate)
				{
					nextAttachCoordinate2 = com.ms.vjsharp.util.Utilities.floatToInt(projection2.getMin());
				}
				else if ((nextAttachCoordinate2 - projection2.getMax()) < length)
				{
					nextAttachCoordinate2 = com.ms.vjsharp.util.Utilities.floatToInt(projection2.getMin());
				}
				else
				{
					return BoxInfo.getPointOnSide(rectangle, sideNo, com.ms.vjsharp.util.Utilities.floatToInt(nextAttachCoordinate2 - space));
				}
			}
			
			return BoxInfo.getPointOnSide(rectangle, sideNo, com.ms.vjsharp.util.Utilities.floatToInt(side.getMin()));
		}
		
		/// <summary>
		/// Collects the attach segments of every edge incident to the vertex, taking both ends when
		/// an edge starts and ends there, as a self-loop does. A segment is kept if either endpoint
		/// lies within 2 of the side, or if the integer average distance of its endpoints to the
		/// side is below 10. The kept segments are projected onto the side's variable coordinate
		/// and sorted.
		/// </summary>
		private java.util.ArrayList calculateOccupiedProjections(Vertex vertex, Rectangle box, sbyte sideNo)
		{
			java.util.ArrayList result = new java.util.ArrayList();
			
			GraphElementId vertexId = vertex.getId();
			java.util.ArrayList edges = vertex.getParentGraph().getIncidentSimpleEdges(vertexId);
			
			int deviation = 2;
			
			SimpleEdge edge;
			java.util.ArrayList implSegments;
			PlaneSegment[] currSegments;
			PlaneSegment currSegment;
			
			for (int i = 0; i < edges.size(); i++)
			{
				edge = (SimpleEdge) edges.get(i);
				
				implSegments = new java.util.ArrayList();
				
				Edge edge2 = edge;
				
				SimpleEdgeBody body = edge2.getBody();
				
				if (body != null)
				{
					if (edge2.startsWith(vertexId))
					{
						implSegments.add(body.getStartAttachSegment());
					}
					if (edge2.endsWith(vertexId))
					{
						implSegments.add(body.getEndAttachSegment());
					}
				}
				
				if (implSegments.size() == 0)
				{
					continue;
				}
				
				for (int j = 0; j < implSegments.size(); j++)
				{
					// Each attach entry is an array of PlaneSegment; a null array means that end
					// has nothing attached and is skipped.
					currSegments = (PlaneSegment[]) implSegments.get(j);
					
					if (currSegments == null)
					{
						continue;
					}
					
					for (int k = 0; k < currSegments.Length; k++)
					{
						currSegment = currSegments[k];
						
						if ((BoxInfo.pointBelongToSide(box, sideNo, currSegment.getStartPoint(), deviation)) || (BoxInfo.pointBelongToSide(box, sideNo, currSegment.getEndPoint(), deviation)))
						{
							result.add(currSegment);
						}
						else
						{
							// Integer average: distances 6 and 13 give 9, which is below 10, so
							// the segment still counts as occupying the side.
							int centerRemoteness = ((BoxInfo.calculateDistance(box, sideNo, currSegment.getStartPoint()) + BoxInfo.calculateDistance(box, sideNo, currSegment.getEndPoint()))) / 2;
							
							if (centerRemoteness < 5 * deviation)
							{
								result.add(currSegment);
							}
						}
					}
				}
			}
			
			return SortCenter.sortSegments(PlaneSegment.getProjections(result, BoxInfo.getSideVariableCoordinate(sideNo)));
		}
		
		/// <summary>
		/// If the guide is already axis-aligned, the guide object itself is returned as a
		/// one-segment route. Otherwise a three-segment Z route replaces it, and its middle segment
		/// position depends on the relationship case. An invalid guide or relationship gives an
		/// empty list.
		/// </summary>
		private java.util.ArrayList calculateDefaultBody(EdgeSegmentLine centralGuide, TwoBoxPositionalRelationship relationship)
		{
			java.util.ArrayList path = new java.util.ArrayList();
			
			if (centralGuide == null || !centralGuide.isValid() || relationship == null || !relationship.isValid())
			{
				return path;
			}
			
			Point outPoint = centralGuide.getOutPoint();
			Point inPoint = centralGuide.getInPoint();
			
			if ((outPoint.x == inPoint.x) || (outPoint.y == inPoint.y))
			{
				path.add(centralGuide);
				
				return path;
			}
			
			switch (relationship.getCase())
			{
				case VERTICAL_STACK_VARIANT:  {
						// z -- z coordinate (vertical or horizontal)
						
						int sum = BoxInfo.getSideConstantCoordinateValue(relationship.getStartBox(), relationship.getStartAttachSide()) + BoxInfo.getSideConstantCoordinateValue(relationship.getEndBox(), relationship.getEndAttachSide());
						
						// The middle segment runs halfway between the two attach sides. Example:
						// constant coordinates 100 and 200 give z=150. If the start side is
						// vertical, the route goes horizontally to x=150, vertically, then
						// horizontally into the end.
						int z = sum / 2;
						
						Point p1, p2;
						
						if (BoxInfo.sideIsVertical(relationship.getStartAttachSide()))
						{
							p1 = new Point(z, outPoint.y);
							p2 = new Point(z, inPoint.y);
						}
						else
						{
							p1 = new Point(outPoint.x, z);
							p2 = new Point(inPoint.x, z);
						}
						
						path.add(new EdgeSegmentLineImpl(new Point(outPoint), p1));
						path.add(new EdgeSegmentLineImpl(new Point(p1), p2));
						path.add(new EdgeSegmentLineImpl(new Point(p2), new Point(inPoint)));
						
						break;
					}
					
				case HORIZONTAL_STACK_VARIANT:  {
						Rectangle startBox = relationship.getStartBox();
						
						bool startBoxIsLeftToEndBox = (relationship.getEndBox().x > (startBox.x + startBox.width)) ? true : false;
						
						bool startBoxIsUpperEndBox = (relationship.getEndBox().y > (startBox.y + startBox.height)) ? true : false;
						
						int startMiddle = startBox.x + startBox.width / 2;
						
						// The sign is +1 when the end box is both right of and below the start
						// box, or neither; otherwise it is -1. distance is how far the start point
						// sits from the start box's middle.
						int distance = (startMiddle - outPoint.x) * ((!(startBoxIsLeftToEndBox ^ startBoxIsUpperEndBox)) ? 1 : -1);
						
						// k is 0.5 for a start point at the middle and moves by 0.8 per box width.
						// A start point inside the box keeps k in [0.1, 0.9], so z stays strictly
						// between the two y values. Example: width 100 and distance 25 give k=0.7,
						// so z lies 70% of the way from outPoint.y to inPoint.y.
						double k = (distance / (double) startBox.width) * 0.8 + 0.5;
						
						int z = com.ms.vjsharp.util.Utilities.doubleToInt(outPoint.y * (1 - k) + inPoint.y * k);
						
						Point p1 = new Point(outPoint.x, z);
						Point p2 = new Point(inPoint.x, z);
						
						path.add(new EdgeSegmentLineImpl(new Point(outPoint), p1));
						path.add(new EdgeSegmentLineImpl(new Point(p1), p2));
						path.add(new EdgeSegmentLineImpl(new Point(p2), new Point(inPoint)));
						
						break;
					}
				}
			
			return path;
		}

		/// <summary>
		/// Repeats passes until nothing changes. A line that crosses the end box is cut there and
		/// every later segment is removed. A line that crosses the start box is cut there and every
		/// earlier segment is removed. A line that crosses a later line is joined to it at the
		/// crossing, and the segments between them are removed. Each change restarts the scan,
		/// because indices shift.
		/// </summary>
		private void calculateCoreSegmentsAmount(Edge edge, bool cleanUp)
		{
			if (edge == null || edge.bodyIsEmpty())
			{
				return ;
			}
			
			SimpleEdgeBody body = edge.getBody();
			java.util.ArrayList temp = null;
			
			// When cleanUp is false, the template is kept and the skeleton separated before
			// trimming; completeBody puts the template back at the end.
			if (!cleanUp)
			{
				temp = body.getTemplate();
				body.separateSceleton();
			}
			
			EdgeSegment segment;
			EdgeSegmentLineImpl mainSegment;
			EdgeSegmentLineImpl crossSegment;
			
			Rectangle startBox = EdgeRepresentationAuxiliaryUtils.getVertexBox(edge.getStart());
			Rectangle endBox = EdgeRepresentationAuxiliaryUtils.getVertexBox(edge.getEnd());
			
			bool trimmed = true;
			
			while (trimmed)
			{
				trimmed = false;
				
				for (int i = 0; i < body.getSegmentsAmount(); i++)
				{
					segment = body.getSegmentWithNo(i);
					
					if (segment == null || !segment.isValid() || segment.getType() != LINE_SEGMENT_TYPE)
					{
						continue;
					}
					
					mainSegment = (EdgeSegmentLineImpl) segment;
					
					// attachStart=true is used with the end box, and the returned point becomes
					// the segment's end.
					var intersectionPoint = calculateConnectionPoint(endBox, mainSegment, true);
                    
					if (intersectionPoint != null)
					{
						mainSegment.setInPoint(new Point(intersectionPoint));
						
						body.removeSegments(new LineSegment(i + 1, body.getSegmentsAmount() - 1));
						
						trimmed = true;
						break;
					}
					
					
					intersectionPoint = calculateConnectionPoint(startBox, mainSegment, false);
					
					if (intersectionPoint != null)
					{
						mainSegment.setOutPoint(new Point(intersectionPoint));
						
						body.removeSegments(new LineSegment(i - 1, 0));
						
						trimmed = true;
						break;
					}
					
					
					// Scanning later segments from the last one backwards finds the furthest
					// crossing first, so the largest self-loop is removed in one step.
					for (int j = (body.getSegmentsAmount() - 1); j > i; j--)
					{
						segment = body.getSegmentWithNo(j);
						
						if (segment == null || !segment.isValid() || segment.getType() != LINE_SEGMENT_TYPE)
						{
							continue;
						}
						
						crossSegment = (EdgeSegmentLineImpl) segment;
						
						intersectionPoint = EdgeRepresentationAuxiliaryUtils.getEdgeSegmentIntersectionUtil(mainSegment, crossSegment, i, j);
						
						if (intersectionPoint == null)
						{
							continue;
						}
						
						mainSegment.setInPoint(new Point(intersectionPoint));
						crossSegment.setOutPoint(new Point(intersectionPoint));
						
						body.removeSegments(new LineSegment(j - 1, i + 1));
						
						trimmed = true;
						break;
					}
					
					if (trimmed)
					{
						break;
					}
				}
			}
			
			if (temp != null)
			{
				body.completeBody(temp);
			}
		}
		
		private bool isVertical(EdgeSegmentLine segment)
		{
			return (segment == null || !segment.isVertical()) ? false : true;
		}
		
		private bool isHorizontal(EdgeSegmentLine segment)
		{
			return (segment == null || !segment.isHorizontal()) ? false : true;
		}
		
		/// <summary>
		/// Each union call merges at most one pair, so it is repeated until a pass finds nothing to
		/// merge.
		/// </summary>
		private void validateSceleton(SimpleEdgeBody body)
		{
			if (body == null)
			{
				return ;
			}
			
			while (union(body)) ;
		}
		
		/// <summary>
		/// Scans core segments, ignoring any that are both or neither vertical and horizontal. At
		/// the first two kept segments in a row that share an orientation, the earlier one is
		/// extended to the later one's end and the later one is removed. Ignored segments do not
		/// reset lastSegment, so parallel lines on either side of them still merge.
		/// </summary>
		private bool union(SimpleEdgeBody body)
		{
			bool result = false;
			
			java.util.Iterator segments = body.coreSegments();
			
			EdgeSegmentLine foundSegment = null;
			EdgeSegmentLine lastSegment = null;
			
			bool isVertFound = false;
			bool isVertLast = false;
			
			while (segments.hasNext())
			{
				foundSegment = (EdgeSegmentLine) segments.next();
				
				bool foundIsVert = isVertical(foundSegment);
				bool foundIsHor = isHorizontal(foundSegment);
				
				if (foundIsVert == foundIsHor)
				{
					continue;
				}
				
				isVertFound = isVertical(foundSegment);
				
				if ((lastSegment != null) && (isVertFound == isVertLast))
				{
					lastSegment.setInPoint(foundSegment.getInPoint());
					
					result = true;
					
					break;
				}
				
				lastSegment = foundSegment;
				
				isVertLast = isVertFound;
			}
			
			if (result)
			{
				body.removeSegment(foundSegment);
			}
			
			return result;
		}

		/// <summary>
		/// Finds where the segment enters the box through one of the two sides crossing its axis.
		/// Points off the segment (tolerance 2) or at its own ends are dropped. One remaining point
		/// is returned as is. With two points, the one on the far side of testPoint is chosen; if
		/// it touches a segment end, null is returned.
		/// </summary>
		private Point calculateConnectionPoint(Rectangle vertexBounds, EdgeSegmentLineImpl segment, bool attachStart)
		{
			if (vertexBounds == null)
			{
				return null;
			}
			
			PlaneSegment intersectionSegment = new PlaneSegment(segment.getOutPoint(), segment.getInPoint());
			
			java.util.ArrayList intersections = getBoxAndSegmentIntersections(intersectionSegment, vertexBounds);
			
			if (intersections == null || intersections.size() == 0)
			{
				return null;
			}
			
			int deviation = 2;
			Point point;
			
			for (java.util.Iterator iter = intersections.iterator(); iter.hasNext();)
			{
				point = (Point) iter.next();
				
				if (!intersectionSegment.pointBelongToSegment(point, deviation) || segment.pointDealsWithEnds(point))
				{
					iter.remove();
				}
			}
			
			if (intersections.size() == 0)
			{
				return null;
			}
			
			bool simpleIntersection = (intersections.size() == 1) ? true : false;
			
			Point first = (Point) intersections.get(0);
			
			if (simpleIntersection)
			{
				return first;
			}
			
			Point second = (Point) intersections.get(1);
			
			// testPoint is the segment's start when attachStart is true and its end otherwise. If
			// it lies between the two crossings, the second crossing is the one away from it.
			Point testPoint = !attachStart ? segment.getInPoint() : segment.getOutPoint();
			
			if (PlaneSegment.pointBelongToSegment(testPoint, first, second, deviation))
			{
				return segment.pointDealsWithEnds(second) ? null : second;
			}
			
			return segment.pointDealsWithEnds(first) ? null : first;
			
		}
		
		/// <summary>
		/// A horizontal segment is tested against the left and right sides, and any other segment
		/// against the top and bottom sides. The result holds zero to two points, and null means
		/// the input was invalid.
		/// </summary>
		private java.util.ArrayList getBoxAndSegmentIntersections(PlaneSegment segment, Rectangle box)
		{
			if (box == null || segment == null || !segment.isValid())
			{
				return null;
			}
			
			java.util.ArrayList result = new java.util.ArrayList(); // of Point
			
			PlaneSegment[] sides = new PlaneSegment[2];
			
			bool isHorizontal = segment.isHorizontal();
			
			if (isHorizontal)
			{
				sides[0] = BoxInfo.getSide(box, LEFT_SIDE_CODE); 
				sides[1] = BoxInfo.getSide(box, RIGHT_SIDE_CODE);
			}
			else
			{
				sides[0] = BoxInfo.getSide(box, TOP_SIDE_CODE); 
				sides[1] = BoxInfo.getSide(box, BOTTOM_SIDE_CODE);
			}
			
			Point intersection;
			
			for (int i = 0; i < 2; i++)
			{
				if (isHorizontal)
				{
					intersection = getVerticalAndHorizontalPlaneSegmIntersection(segment, sides[i]);
				}
				else
				{
					intersection = getVerticalAndHorizontalPlaneSegmIntersection(sides[i], segment);
				}
				
				if (intersection != null)
				{
					result.add(intersection);
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// The only possible crossing of a horizontal and a vertical segment is (vertical x,
		/// horizontal y). That point is returned only if it lies within both segments' extents.
		/// </summary>
		private Point getVerticalAndHorizontalPlaneSegmIntersection(PlaneSegment hSegment, PlaneSegment vSegment)
		{
			LineSegment hProj = hSegment.getXProjection(); // x
			LineSegment vProj = vSegment.getYProjection(); // y
			
			Point tempPoint = new Point(vSegment.getStartPoint().x, hSegment.getStartPoint().y); // (x, y)
			
			if (vProj.pointBelongToSegment(((float) tempPoint.y)) && hProj.pointBelongToSegment(((float) tempPoint.x)))
			{
				return tempPoint;
			}
			
			return null;
		}

		/// <summary>
		/// Looks among the end vertex's incident edges for the first hierarchical edge that ends at
		/// that vertex and has core segments; this can be the edge itself. Its last core segment
		/// gives the guide point: the segment's midpoint when there is at most one core segment,
		/// otherwise the segment's start. Returns null when the end vertex has no parent graph, no
		/// incident edges or no such edge.
		/// </summary>
		private java.util.ArrayList calculateGuideCoordinatesSequence(SimpleEdge edge)
		{
			Vertex ownerVertex = edge.getEndVertex();
			
			Graph parentGraph = ownerVertex.getParentGraph();
			if (parentGraph == null)
			{
				return null;
			}
			
			java.util.ArrayList edges = parentGraph.getIncidentSimpleEdges(ownerVertex.getId());
			
			if (CollectionUtil.arrayIsEmpty(edges))
			{
				return null;
			}
			
			EdgeSegmentLine ownerLine = null;
			int length = 0;
			
			int i;
			SimpleEdge currEdge;
			SimpleEdgeBody body;
			
			for (i = 0; i < edges.size(); i++)
			{
				currEdge = (SimpleEdge) edges.get(i);
				body = currEdge.getBody();
				
				if (body == null)
				{
					continue;
				}
				
				if ( currEdge.isHierarchical() &&  ownerVertex.Equals(currEdge.getEnd()) &&  body.coreSegments().hasNext())
				{
					ownerLine = (EdgeSegmentLine) body.getLastCoreSegment();
					length = body.getCoreSegmentsAmount();
					
					break;
				}
			}
			
			if (ownerLine == null)
			{
				return null;
			}
			
			Point guide = (length <= 1) ? GraphicalUtil.center(ownerLine.getOutPoint(), ownerLine.getInPoint()) : new Point(ownerLine.getOutPoint());
			
			if (guide == null)
			{
				return null;
			}
			
			Vertex edgeStart = edge.getStartVertex();
			
			
			LineSegment xProjectionStaticEndPoint = new LineSegment(edgeStart.getX(), edgeStart.getX() + edgeStart.getWidth());
			LineSegment yProjectionStaticEndPoint = new LineSegment(edgeStart.getY(), edgeStart.getY() + edgeStart.getHeight());
			
			LineSegment xProjectionMutableVertex = new LineSegment(ownerVertex.getX(), ownerVertex.getX() + ownerVertex.getWidth());
			LineSegment yProjectionMutableVertex = new LineSegment(ownerVertex.getY(), ownerVertex.getY() + ownerVertex.getHeight());
			
			// True when the guide's x lies within the end vertex's horizontal extent. In that case
			// the x projections are passed as the along-axis extents and the y projections as the
			// across-axis extents; otherwise the roles swap.
			bool afterXElseAfterY = xProjectionMutableVertex.pointBelongToSegment((float) guide.x);
			
			return calculateGuideCoordinatesSequence(guide, afterXElseAfterY, (afterXElseAfterY ? xProjectionStaticEndPoint : yProjectionStaticEndPoint), (afterXElseAfterY ? yProjectionStaticEndPoint : xProjectionStaticEndPoint), (afterXElseAfterY ? xProjectionMutableVertex : yProjectionMutableVertex), (afterXElseAfterY ? yProjectionMutableVertex : xProjectionMutableVertex));
		}
		
		/// <summary>
		/// Picks one of three route shapes. If the signs of getDistance from staticCoord to the two
		/// across-axis extents differ, and mutableCoord falls within the static extent, a single
		/// straight segment joins the facing sides. If only the second condition holds, a
		/// four-segment detour passes 30 units beyond the smaller extent minimum. Otherwise three
		/// segments run from the static box's nearer side, through a corner and endPoint, to the
		/// mutable box's nearer side.
		/// </summary>
		private java.util.ArrayList calculateGuideCoordinatesSequence(Point endPoint, bool afterXElseAfterY, LineSegment horizontalStatic, LineSegment verticalStatic, LineSegment horizontalMutable, LineSegment verticalMutable)
		{
			bool xCoordRelative = true;

			java.util.ArrayList result = new java.util.ArrayList();
			
			int mutableCoord = BoxInfo.getPointCoordinate(endPoint, afterXElseAfterY);
			int staticCoord = BoxInfo.getPointCoordinate(endPoint, !afterXElseAfterY);
			
			bool relativePosition = (GraphicalUtil.sign(verticalMutable.getDistance(staticCoord)) * GraphicalUtil.sign(verticalStatic.getDistance(staticCoord)) < 0);
			bool relativePosition2 = horizontalStatic.pointBelongToSegment(((float) mutableCoord));
			
			if (relativePosition)
			{
				
				if (relativePosition2)
				{
					
					if (verticalStatic.getMax() < verticalMutable.getMin())
					{
						result.add(new EdgeSegmentLineImpl(new Point(mutableCoord, com.ms.vjsharp.util.Utilities.floatToInt(verticalStatic.getMax())), new Point(mutableCoord, com.ms.vjsharp.util.Utilities.floatToInt(verticalMutable.getMin()))));
					}
					else
					{
						result.add(new EdgeSegmentLineImpl(new Point(mutableCoord, com.ms.vjsharp.util.Utilities.floatToInt(verticalStatic.getMin())), new Point(mutableCoord, com.ms.vjsharp.util.Utilities.floatToInt(verticalMutable.getMax()))));
					}
					
					return result;
				}
			}
			
			// True when the static extent ends before the mutable extent begins. In the detour it
			// selects the mutable extent's max; otherwise its min is used.
			bool mutableMaxNotLessStaticMin= (verticalStatic.getMax() < verticalMutable.getMin());
			
			if (!relativePosition)
			{
				if (relativePosition2)
				{
					
					Point startSegmentHandlerGuidePoint = calculateCommonSegmentHandlerGuide(com.ms.vjsharp.util.Utilities.floatToInt(horizontalStatic.getMin()), com.ms.vjsharp.util.Utilities.floatToInt(verticalStatic.getCenter()), afterXElseAfterY);
					Point startSegmentHandlerCornerPoint = calculateCommonSegmentHandlerGuide(com.ms.vjsharp.util.Utilities.floatToInt(System.Math.Min(horizontalStatic.getMin(), horizontalMutable.getMin())) - 30, BoxInfo.getPointCoordinate(startSegmentHandlerGuidePoint, afterXElseAfterY ^ xCoordRelative), afterXElseAfterY);
					
					Point endSegmentHandlerGuidePoint = calculateCommonSegmentHandlerGuide(BoxInfo.getPointCoordinate(startSegmentHandlerCornerPoint, afterXElseAfterY), staticCoord, afterXElseAfterY);
					
					Point endSegmentHandlerFinalEndPoint = !mutableMaxNotLessStaticMin ? calculateCommonSegmentHandlerGuide(mutableCoord, com.ms.vjsharp.util.Utilities.floatToInt(verticalMutable.getMin()), afterXElseAfterY) : calculateCommonSegmentHandlerGuide(mutableCoord, com.ms.vjsharp.util.Utilities.floatToInt(verticalMutable.getMax()), afterXElseAfterY);
					
					result.add(new EdgeSegmentLineImpl(startSegmentHandlerGuidePoint, startSegmentHandlerCornerPoint));
					result.add(new EdgeSegmentLineImpl(new Point(startSegmentHandlerCornerPoint), endSegmentHandlerGuidePoint));
					result.add(new EdgeSegmentLineImpl(new Point(endSegmentHandlerGuidePoint), new Point(endPoint)));
					result.add(new EdgeSegmentLineImpl(new Point(endPoint), endSegmentHandlerFinalEndPoint));
					
					return result;
				}
			}
			
			// The route leaves the static box at its center along the axis, on whichever
			// across-axis edge lies closer to staticCoord.
			Point startPoint = calculateCommonSegmentHandlerGuide(com.ms.vjsharp.util.Utilities.floatToInt(horizontalStatic.getCenter()), System.Math.Abs(verticalStatic.getMax() - staticCoord) < System.Math.Abs(verticalStatic.getMin() - staticCoord) ? com.ms.vjsharp.util.Utilities.floatToInt(verticalStatic.getMax()) : com.ms.vjsharp.util.Utilities.floatToInt(verticalStatic.getMin()), afterXElseAfterY);
			
			Point corner = calculateCommonSegmentHandlerGuide(BoxInfo.getPointCoordinate(startPoint, afterXElseAfterY), staticCoord, afterXElseAfterY);
			
			Point endPoint2 = calculateCommonSegmentHandlerGuide(mutableCoord, System.Math.Abs(verticalMutable.getMax() - staticCoord) < System.Math.Abs(verticalMutable.getMin() - staticCoord) ? com.ms.vjsharp.util.Utilities.floatToInt(verticalMutable.getMax()) : com.ms.vjsharp.util.Utilities.floatToInt(verticalMutable.getMin()), afterXElseAfterY);
			
			result.add(new EdgeSegmentLineImpl(startPoint, corner));
			result.add(new EdgeSegmentLineImpl(new Point(corner), new Point(endPoint)));
			result.add(new EdgeSegmentLineImpl(new Point(endPoint), endPoint2));
			
			return result;
		}
		
		/// <summary>
		/// With staticValueAfterX true the point is (staticCoordinate, dynamicCoordinate); with
		/// false the two are swapped. This lets one piece of code build routes for either axis.
		/// </summary>
		private Point calculateCommonSegmentHandlerGuide(int staticCoordinate, int dynamicCoordinate, bool staticValueAfterX)
		{
			bool xCoordRelative = true;

			return staticValueAfterX != xCoordRelative ? new Point(dynamicCoordinate, staticCoordinate) : new Point(staticCoordinate, dynamicCoordinate);
		}
		public override System.String ToString()
		{
			return "Orthogonal";
		}
		
		public OrthogonalEdgeRepresentationUtil()
		{
		}
	}
}
