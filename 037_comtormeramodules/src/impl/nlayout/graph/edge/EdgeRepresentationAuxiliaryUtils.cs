/*
 * Static helpers that work on edge bodies made of core segments. calculateGuideLine turns the
 * attach segment from EdgeAttacher into a line segment. getEdgeSegmentIntersectionUtil finds where
 * two line segments of a body meet, and it does not count the shared end of neighbouring segments.
 * The two-argument updateOneEndQuietly re-routes one end of a body. It clears that end, builds a
 * temporary 1x1 dummy vertex and dummy edge in the graph, takes the dummy's default body, splices
 * its segments in, and then calls deleteStar on the dummy. The three-argument overload wraps this
 * with separateSceleton before the update and completeBody afterwards.
 */
namespace com.tormera.modules.impl.nlayout.graph.edge
{
	/// <summary> This abstract class aggregates a bunch of functions to process edges
	/// references and bodies. Processes of edges and bodies creating are
	/// also included.
	/// </summary>
	/// <seealso cref="SimpleEdge">
	/// </seealso>
	/// <seealso cref="SimpleEdgeBody">
	/// </seealso>
	/// <seealso cref="EdgeRepresentation">
	/// </seealso>
    
	public abstract class EdgeRepresentationAuxiliaryUtils
	{
        /// <summary>
        /// Returns null when EdgeAttacher yields no segment. Otherwise the attach segment's start
        /// point becomes the out point and its end point becomes the in point of a new line.
        /// </summary>
        public static com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine calculateGuideLine(com.tormera.modules.nlayout.graph.SimpleEdge edge)
        {
            com.tormera.modules.nlayout.geometry.PlaneSegment temp = EdgeAttacher.calculateEdgeAttach(edge);
            return (temp == null) ?
                null
                : new EdgeSegmentLineImpl(temp.getStartPoint(), temp.getEndPoint());
        }

		/// <summary>
		/// firstIndex and secondIndex are the segments' positions in a body. A null or invalid line
		/// on either side gives null.
		/// </summary>
		public static java.awt.Point getEdgeSegmentIntersectionUtil(com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine first, 
            com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine second, int firstIndex, int secondIndex)
		{
			if (first == null || !first.isValid() || second == null || !second.isValid())
			{
				return null;
			}
			
			com.tormera.modules.nlayout.geometry.PlaneLine firstLine = new com.tormera.modules.nlayout.geometry.PlaneLine(first.getOutPoint(), first.getInPoint());
			com.tormera.modules.nlayout.geometry.PlaneLine secondLine = new com.tormera.modules.nlayout.geometry.PlaneLine(second.getOutPoint(), second.getInPoint());
			
			java.awt.Point lineIntersection = firstLine.getIntersection(secondLine);
			
			if (lineIntersection != null)
			{
				// Both casts need EdgeSegmentLineImpl instances, and any other EdgeSegmentLine
				// implementation throws InvalidCastException here.
				bool firstDealsWithEnds = ((EdgeSegmentLineImpl) first).pointDealsWithEnds(lineIntersection);
				bool secondDealsWithEnds = ((EdgeSegmentLineImpl) second).pointDealsWithEnds(lineIntersection);
				
				// Example: with firstIndex 2 and secondIndex 3, the lines meet at (10,5), which is
				// an end of both. That is the joint of consecutive segments, not a crossing, so
				// the method returns null.
				if (firstDealsWithEnds && secondDealsWithEnds && secondIndex - 1 == firstIndex)
				{
					return null;
				}
				
				// The crossing point of the two infinite lines counts only if its x and its y each
				// fall within the ranges of both segments, and each range is checked separately
				// through LineSegment.
				com.tormera.modules.nlayout.geometry.LineSegment firstXSegment = new com.tormera.modules.nlayout.geometry.LineSegment(first.getOutPoint().x, first.getInPoint().x);
				
				com.tormera.modules.nlayout.geometry.LineSegment firstYSegment = new com.tormera.modules.nlayout.geometry.LineSegment(first.getOutPoint().y, first.getInPoint().y);
				
				com.tormera.modules.nlayout.geometry.LineSegment secondXSegment = new com.tormera.modules.nlayout.geometry.LineSegment(second.getOutPoint().x, second.getInPoint().x);
				
				com.tormera.modules.nlayout.geometry.LineSegment secondYSegment = new com.tormera.modules.nlayout.geometry.LineSegment(second.getOutPoint().y, second.getInPoint().y);

                if (firstXSegment.pointBelongToSegment(lineIntersection.x) && secondXSegment.pointBelongToSegment(lineIntersection.x)
                    && firstYSegment.pointBelongToSegment(lineIntersection.y) && secondYSegment.pointBelongToSegment(lineIntersection.y))
				{
					return lineIntersection;
				}
				
				return null;
			}
			
			// here the analysis of the lines that have the same slope 
			
			com.tormera.modules.nlayout.geometry.PlaneSegment firstSegment = new com.tormera.modules.nlayout.geometry.PlaneSegment(first.getOutPoint(), first.getInPoint());
			
			// This point is reached only when getIntersection returned null. The overlap of the
			// two segments is then used instead of a single crossing point.
			com.tormera.modules.nlayout.geometry.PlaneSegment secondSegment = new com.tormera.modules.nlayout.geometry.PlaneSegment(second.getOutPoint(), second.getInPoint());
			
			com.tormera.modules.nlayout.geometry.PlaneSegment overlapping = com.tormera.modules.nlayout.geometry.PlaneSegment.getOverlapping(firstSegment, secondSegment);
			
			// A null overlap means the segments share nothing. An inane overlap between
			// consecutive segments is treated like the shared end above and is ignored.
			if (overlapping == null || (overlapping.isInane() && secondIndex - 1 == firstIndex))
			{
				return null;
			}

			// Any other overlap is reported through its start point.
			return overlapping.getStartPoint();
		}


        /// <summary>
        /// When the skeleton is not yet separated and a body exists, the body's template positions
        /// are saved and the skeleton is separated before the update. The positions are then given
        /// back through completeBody afterwards.
        /// </summary>
        public static void updateOneEndQuietly(com.tormera.modules.nlayout.graph.SimpleEdge edge, bool startUpdateIsRequired, 
            bool sceletonIsSeparated)
        {
            if (edge == null)
            {
                return;
            }

            com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody body = edge.getBody();
            java.util.ArrayList positions = null;
            if (!sceletonIsSeparated && body != null)
            {
                positions = body.getTemplate();
                body.separateSceleton();
            }
            
            updateOneEndQuietly(edge, startUpdateIsRequired);

            // The body is read again because the core update may have replaced it through
            // calculateDefaultBody.
            body = edge.getBody();
            if (body != null && positions != null)
            {
                body = edge.getBody();
                body.completeBody(positions);
            }
        }

		
		/// <summary>
		/// startUpdateIsRequired selects the start end (true) or the last end (false) of the body
		/// to re-route.
		/// </summary>
		public static void  updateOneEndQuietly(com.tormera.modules.nlayout.graph.SimpleEdge edge, bool startUpdateIsRequired)
		{
			if (edge == null)
			{
				return ;
			}
			
			com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody edgeBody = edge.getBody();
			// A missing or invalid body, or one with at most one core segment, gets a fresh
			// default body instead of being spliced.
			if (edgeBody == null || !edgeBody.isValid() || edgeBody.getCoreSegmentsAmount() <= 1)
			{
                edge.calculateDefaultBody();
				return ;
			}
			
			com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine updatedLine = null;
			// set the latest point of the last segment into the position (to make this place free) 
			
			if (startUpdateIsRequired)
			{
				// The moved end is set to null so that its old position is dropped. The cast
				// requires the first and last core segments to be lines.
				updatedLine = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) edgeBody.getFirstCoreSegment();
				updatedLine.setOutPoint(null);
			}
			else
			{
				updatedLine = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) edgeBody.getLastCoreSegment();
				updatedLine.setInPoint(null);
			}
			
            com.tormera.modules.nlayout.graph.Graph graph = edge.getStartVertex().getParentGraph();
			com.tormera.modules.nlayout.graph.Vertex dummyVertex;
			if (startUpdateIsRequired)
			{
				// The dummy vertex is 1x1 and placed at the end of the updated line that is kept.
				// Because the point is copied, later changes to the dummy do not move the segment.
				dummyVertex = new VertexImpl(null, new java.awt.Point(updatedLine.getInPoint()), new java.awt.Dimension(1, 1));
			}
			else
			{
				dummyVertex = new VertexImpl(null, new java.awt.Point(updatedLine.getOutPoint()), new java.awt.Dimension(1, 1));
			}
			graph.addDummyVertex(dummyVertex);
			
			com.tormera.modules.nlayout.graph.SimpleEdge dummyEdge;
			if (startUpdateIsRequired)
			{
				// The dummy edge connects the real start vertex to the dummy, or the dummy to the
				// real end vertex. It uses the same representation, so its default body is routed
				// the same way.
				dummyEdge = new SimpleEdgeImpl(null, edge.getStartVertex(), dummyVertex, null);
			}
			else
			{
				dummyEdge = new SimpleEdgeImpl(null, dummyVertex, edge.getEndVertex(), null);
			}
			graph.addDummyEdge(dummyEdge);
			
			dummyEdge.setRepresentation(edge.getRepresentation());
			dummyEdge.calculateDefaultBody();
			
			java.util.ArrayList newSegments = dummyEdge.getBody().getStructureCopy();
			if (startUpdateIsRequired)
			{
				// Every new segment except the last is inserted at index 0 in reverse order, so
				// they keep their order. Example: [A,B,C] inserts B and then A, and the body then
				// starts A,B. C is not added, but its out point becomes the new out point of
				// updatedLine.
				for (int index = newSegments.size() - 2; index > - 1; --index)
				{
					edgeBody.addSegment(0, (com.tormera.modules.nlayout.graph.edge.EdgeSegment) newSegments.get(index));
				}
				com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine lineStatus = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) newSegments.get(newSegments.size() - 1);
				updatedLine.setOutPoint(new java.awt.Point(lineStatus.getOutPoint()));
			}
			else
			{
				// Every new segment after the first is appended. The first one is not added, and
				// only its in point is copied into updatedLine.
				for (int index = 1; index < newSegments.size(); index++)
				{
					edgeBody.addSegment((com.tormera.modules.nlayout.graph.edge.EdgeSegment) newSegments.get(index));
				}
				com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine lineStatus = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) newSegments.get(0);
				updatedLine.setInPoint(new java.awt.Point(lineStatus.getInPoint()));
			}
			
			// The dummy is removed through deleteStar only after its segments have been spliced
			// into the real body.
			graph.deleteStar(dummyVertex.getId());
		}


		/// <summary>
		/// Returns the element's bounds only when GraphUtil.isVertex accepts it, and null
		/// otherwise.
		/// </summary>
		public static java.awt.Rectangle getVertexBox(com.tormera.modules.nlayout.graph.GraphElement mayBeVertex)
		{
			if (GraphUtil.isVertex(mayBeVertex))
			{
				return mayBeVertex.getBounds();
			}
			
			return null;
		}
	}
}
