/*
 * Computes a two-point skeleton for a simple edge between its two vertex boxes, placing attach
 * points on box sides so that the edge keeps clear of points where other incident edges already
 * touch. calculateEdgeAttach runs a fixed sequence. First analyseEdgeCase classifies how the boxes
 * overlap on each axis, picks the attach sides and may swap the boxes. Then createFilters gathers
 * each vertex's incident edges into sorted left, center and right lists, one of three process
 * methods builds the skeleton, and releaseObjects clears everything. All working data lives in
 * static fields shared by these steps, so calls must not overlap and each step relies on fields
 * filled by the steps before it. IncidentEdgeInfo holds one neighbouring edge's attach and guide
 * coordinates along a side.
 */
using System;
using com.tormera.modules.impl.nlayout.util.operation;
namespace com.tormera.modules.impl.nlayout.graph.edge
{
	public class EdgeAttacher
	{

		/// <summary>
		/// The edge being attached; selectMatching and selectEdges compare each incident edge's end
		/// vertices against it.
		/// </summary>
		private static com.tormera.modules.nlayout.graph.SimpleEdge edge; 
		/// <summary>
		/// Parent graph of edge; applyFilter asks it for the simple and semi edges incident to each
		/// vertex.
		/// </summary>
		private static com.tormera.modules.nlayout.graph.Graph graph; 

		/// <summary>      derived objects </summary>
		private static com.tormera.modules.nlayout.geometry.PlaneSegment edgeSceleton; 
		/// <summary>
		/// Bounds of the two vertices. After reverseIncidentKnowledge they are swapped, so startBox
		/// may belong to the edge's end vertex; startVertex() and endVertex() follow the same swap.
		/// </summary>
		private static java.awt.Rectangle startBox; 
		private static java.awt.Rectangle endBox; 
		/// <summary>
		/// Side segments on startBox and endBox selected by the side numbers. Attach points are
		/// coordinates along these segments, and their min, center and max serve as fallbacks when
		/// no incident edge bounds a range.
		/// </summary>
		private static com.tormera.modules.nlayout.geometry.LineSegment startSide;    
		private static com.tormera.modules.nlayout.geometry.LineSegment endSide;
    
		/// <summary>     attach sides </summary> 
		private static System.SByte startSideNumber; 
		/// <summary>
		/// Side codes passed to BoxInfo for the start and end boxes; analyseEdgeCase sets both and
		/// releaseObjects resets both to 77.
		/// </summary>
		private static System.SByte endSideNumber; 

		/// <summary>  reverse definition      </summary> 
		private static bool reversed;
    
		/// <summary>     attach case </summary> 
		private static System.SByte attachCase; 
		/// <summary>
		/// Incident edges of each vertex, split by IncidentEdgeInfo guide case and sorted by attach
		/// point. A list stays null when no edge falls in that class, which is why readers check
		/// CollectionUtil.arrayIsEmpty first. Code below reads index 0 as the smallest attach point
		/// and the last index as the largest.
		/// </summary>
		private static java.util.ArrayList startLeftIncident; 
		private static java.util.ArrayList startCenterIncident; 
		private static java.util.ArrayList startRightIncident; 
		private static java.util.ArrayList endLeftIncident; 
		private static java.util.ArrayList endCenterIncident; 
		private static java.util.ArrayList endRightIncident;
    
		/// <summary>   edge cases   </summary> 
		public const sbyte LEFT_EDGE = 0; 
		/// <summary>
		/// Indices into the three-slot filter array filled by applyFilter, and the values
		/// IncidentEdgeInfo.setGuideCase stores.
		/// </summary>
		public const  sbyte CENTER_EDGE = 1; 
		public const  sbyte RIGHT_EDGE = 2;

		/// <summary>
		/// Attach cases set by analyseEdgeCase. calculateEdgeAttach compares attachCase against the
		/// literals 0, 1 and 4, and processAngleAttach and getAttach compare it against 2 and 16,
		/// so changing a value here means changing those literals too.
		/// </summary>
		private const sbyte NORMAL_ATTACH_CASE = 0;
		private const sbyte Y_INTERSECTING_ATTACH_CASE = 1;
		private const sbyte LEFT_ANGLING_ATTACH_CASE = 2;
		private const sbyte X_INTERSECTING_ATTACH_CASE = 4;
		/// <summary>
		/// Assigned only by releaseObjects, as the value attachCase holds between calls.
		/// </summary>
		private const sbyte BAD_ATTACH_CASE = 7;
		private const sbyte RIGHT_ANGLING_ATTACH_CASE = 16;

		/// <summary>   helpers</summary> 
		private static com.tormera.modules.nlayout.geometry.LineSegment intersection; 
		/// <summary>
		/// getTG value for the current edge. analyseEdgeCase sets it from box corners in the
		/// angling cases, processAngleAttach overwrites it, and divideArray compares incident edges
		/// against it.
		/// </summary>
		private static double tg; 


		/// <summary> Calculates edge attaching with a body and returns the new edge's body. 
		/// 
		/// </summary>
		public static com.tormera.modules.nlayout.geometry.PlaneSegment calculateEdgeAttach(com.tormera.modules.nlayout.graph.SimpleEdge edge)
		{
			// Returns null when analyseEdgeCase rejects the edge; every later step assumes the
			// boxes, sides and case that analyseEdgeCase fills in.
			if (!analyseEdgeCase(edge))
			{
				return null;
			}
        
			// Must follow analyseEdgeCase because it reads the side numbers, side segments, boxes
			// and reversed flag set there.
			createFilters();
        
			// The dump is built here, after both filters are filled, so the log shows the
			// classified incident lists before any skeleton exists.
			Debug.logMe("------------------INIT FINISHED:\n" + stringState(), false);
        
			// Case 0 (boxes overlap on both axes) goes to processCrossAttachCase1, and cases 4 and
			// 1 (overlap on one axis) go to processCrossAttachCase2. Everything else, the angling
			// cases 2 and 16, goes to processAngleAttach.
			if (attachCase==0)
			{
				processCrossAttachCase1();
			}
			else if (attachCase==4 || attachCase==1)
			{
				processCrossAttachCase2();            
			}
			else 
			{
				processAngleAttach();
			}
        
			com.tormera.modules.nlayout.geometry.PlaneSegment result = null;
			// The chosen process method is expected to set edgeSceleton; if it does not, the
			// result stays null.
			if (edgeSceleton != null)
			{
				// After a swap the skeleton runs from the original end vertex to the original
				// start vertex, so its points are swapped back to follow the edge's own direction.
				if (reversed)
				{
					result = new com.tormera.modules.nlayout.geometry.PlaneSegment(edgeSceleton.getEndPoint(), edgeSceleton.getStartPoint());
				}
				else 
				{
					// A new PlaneSegment is returned instead of the static field itself, which
					// releaseObjects sets to null next.
					result = new com.tormera.modules.nlayout.geometry.PlaneSegment(edgeSceleton);
				}
			}
        
			// Clears every static field, so nothing from this edge carries into the next call.
			releaseObjects();
			return result;
		}

		/// <summary>
		/// Fills the static fields for one edge: the two boxes, the attach case, the side numbers
		/// and side segments, and, in the one-axis cases, the overlap segment. Returns false when
		/// the edge, its graph or either vertex's bounds is missing.
		/// </summary>
		private static bool analyseEdgeCase(com.tormera.modules.nlayout.graph.SimpleEdge i_edge)
		{
			if (i_edge == null)
			{
				return false;
			}
            
			com.tormera.modules.nlayout.graph.Graph i_graph = i_edge.getParentGraph();
			if (i_graph == null)
			{
				return false;
			}

			edge = i_edge; 
			graph = i_graph;
            
			com.tormera.modules.nlayout.graph.Vertex mainVertex = edge.getStartVertex();
			startBox = mainVertex != null ? mainVertex.getBounds() : null;
            
			mainVertex = edge.getEndVertex();
			endBox = mainVertex != null ? mainVertex.getBounds() : null;
            
			/// .... no calculations ...
			if ((startBox == null) || (endBox == null))
				return false;
			
			
			/// ..... set default values: 
			reversed = false; 
			// Reset here because intersection is assigned only in the one-axis cases and reversed
			// only by reverseIncidentKnowledge.
			intersection = null;
			
			// Overlap segments of the two boxes along each axis as returned by BoxInfo. A null
			// value means no overlap on that axis, and which of the two is null selects the attach
			// case.
			com.tormera.modules.nlayout.geometry.LineSegment xIntersection = com.tormera.modules.nlayout.geometry.BoxInfo.getBoxesXIntersection(startBox, endBox);
			com.tormera.modules.nlayout.geometry.LineSegment yIntersection = com.tormera.modules.nlayout.geometry.BoxInfo.getBoxesYIntersection(startBox, endBox);
			
			if ((xIntersection != null) && (yIntersection != null))
			{
				attachCase = EdgeAttacher.NORMAL_ATTACH_CASE;                
			}
			else if ((xIntersection != null) && (yIntersection == null))
			{
				attachCase = EdgeAttacher.X_INTERSECTING_ATTACH_CASE;
				intersection = xIntersection;
				// Swaps so that startBox is the box with the larger y. The fixed side codes set
				// below then always refer to the same relative position, whichever vertex lies
				// lower, and reversed records the swap.
				if (startBox.y < endBox.y)
				{
					reverseIncidentKnowledge();
				}
				startSideNumber = 12;
				endSideNumber = 16;
			}
			else if ((xIntersection == null) && (yIntersection != null))
			{
				attachCase = EdgeAttacher.Y_INTERSECTING_ATTACH_CASE;
				intersection = yIntersection;
				// Same idea on the other axis: after a swap, startBox is the box with the larger
				// x.
				if (startBox.x < endBox.x)
				{
					reverseIncidentKnowledge();
				}
				startSideNumber = 18;
				endSideNumber = 14;
			}
			else 
			{
				// No overlap on either axis. The side codes are the same as in the x-overlap case,
				// and the boxes may first be swapped on y. The x comparison below therefore sees
				// the boxes after that swap.
				startSideNumber = 12;
				endSideNumber = 16;
				if (startBox.y < endBox.y)
				{
					reverseIncidentKnowledge();
				}
				// The corner codes differ by branch. tg becomes the getTG value of the line
				// between the two chosen corners and serves as the first estimate that divideArray
				// compares against inside getAttach.
				if (startBox.x < endBox.x)
				{
					java.awt.Point startCorner = com.tormera.modules.nlayout.geometry.BoxInfo.getCorner(startBox, 13);
					java.awt.Point endCorner = com.tormera.modules.nlayout.geometry.BoxInfo.getCorner(endBox, 17);
					tg = getTG(startCorner, endCorner);
					attachCase = EdgeAttacher.RIGHT_ANGLING_ATTACH_CASE;
				}
				else
				{
					java.awt.Point startCorner = com.tormera.modules.nlayout.geometry.BoxInfo.getCorner(startBox, 11);
					java.awt.Point endCorner = com.tormera.modules.nlayout.geometry.BoxInfo.getCorner(endBox, 15);
					tg = getTG(startCorner, endCorner);
					attachCase = EdgeAttacher.LEFT_ANGLING_ATTACH_CASE;
				}
			}

			// Side segments are taken after any swap, so startSide always lies on the current
			// startBox.
			startSide = com.tormera.modules.nlayout.geometry.BoxInfo.getSideLine(startBox, startSideNumber);
			endSide = com.tormera.modules.nlayout.geometry.BoxInfo.getSideLine(endBox, endSideNumber);

			return true;
		}
        
		/// <summary>
		/// Swaps the boxes and sets reversed. It is called at most once per analysis, so reversed
		/// is true exactly when the boxes have been swapped.
		/// </summary>
		private static void reverseIncidentKnowledge()
		{
			java.awt.Rectangle temp = startBox;
			startBox = endBox;
			endBox = temp;
			reversed = true;
		}

		/// <summary> transforms a slope of une which goes through p1 and p2 intto : tangenus(slope / 90).
		/// 
		/// </summary>
		public static double getTG(java.awt.Point p1, java.awt.Point p2)
		{
			// Returns the absolute value of PlaneLine.ctgPHY for the line through p1 and p2, so
			// the sign is dropped and mirrored lines get equal values.
			com.tormera.modules.nlayout.geometry.PlaneLine line = new com.tormera.modules.nlayout.geometry.PlaneLine(p1, p2);
			return System.Math.Abs(line.ctgPHY());
		}        
        
        /// <summary> Creates specific filters next to the main vertex according to attach case.
        /// 
        /// </summary>
		private static void  createFilters()
		{
			java.util.ArrayList[] filters = new java.util.ArrayList[3];
			// startVertex() follows the reversed flag, so this vertex id always matches startBox,
			// even after a swap.
			applyFilter(startVertex().getId(), startBox, startSideNumber, startSide, graph, filters);
			startLeftIncident = filters[EdgeAttacher.LEFT_EDGE]; 
			startCenterIncident = filters[EdgeAttacher.CENTER_EDGE]; 
			startRightIncident = filters[EdgeAttacher.RIGHT_EDGE];
			
			// Each list is sorted by attach point. Later code relies on that order when it treats
			// the first element as the minimum and the last as the maximum.
			startLeftIncident = sortFilteredArray(startLeftIncident);
			startCenterIncident = sortFilteredArray(startCenterIncident);
			startRightIncident = sortFilteredArray(startRightIncident);

			filters[EdgeAttacher.LEFT_EDGE] = null; 
			filters[EdgeAttacher.CENTER_EDGE] = null; 
			filters[EdgeAttacher.RIGHT_EDGE] = null;

			applyFilter(endVertex().getId(), endBox, endSideNumber, endSide, graph, filters);
			endLeftIncident = filters[EdgeAttacher.LEFT_EDGE]; 
			endCenterIncident = filters[EdgeAttacher.CENTER_EDGE]; 
			endRightIncident = filters[EdgeAttacher.RIGHT_EDGE];
			
			endLeftIncident = sortFilteredArray(endLeftIncident);
			endCenterIncident = sortFilteredArray(endCenterIncident);
			endRightIncident = sortFilteredArray(endRightIncident);
			
			filters[EdgeAttacher.LEFT_EDGE] = null; 
			filters[EdgeAttacher.CENTER_EDGE] = null; 
			filters[EdgeAttacher.RIGHT_EDGE] = null;
		}

		/// <summary> sorts filter's array according to an attach points.
		/// 
		/// </summary>
		private static java.util.ArrayList sortFilteredArray(java.util.ArrayList i_arrayToSort)
		{
			// Collects every info's attach point and hands the points and the list to
			// SortCenter.sort, which returns the reordered list. For an empty list the points
			// array is null.
			int[] attachPoints = getAttachedIncidentEdgesPoints(i_arrayToSort);
			java.util.ArrayList sortedArray = com.tormera.modules.impl.nlayout.util.operation.SortCenter.sort(i_arrayToSort, attachPoints, true);
			return sortedArray;
		}

		/// <summary> Applyes filter according to a give box shape. requests connected edges  
		/// and applyes them to the filter.
		/// 
		/// </summary>
		private static void applyFilter(com.tormera.modules.nlayout.identification.GraphElementId mainVertexId, 
			java.awt.Rectangle mainVertexShape, 
			System.SByte mainAttachSide, 
			com.tormera.modules.nlayout.geometry.LineSegment mainAttachSideSegment, 
			com.tormera.modules.nlayout.graph.Graph i_graph, 
			java.util.ArrayList[] out_resultFilter)
		{
			
			// Simple and semi edges incident to the vertex are gathered into one list and
			// classified in the same way.
			java.util.ArrayList incidents = new java.util.ArrayList();
			
			com.tormera.modules.nlayout.geometry.ListUtil.addAll(incidents, (java.util.List) i_graph.getIncidentSimpleEdges(mainVertexId));
			com.tormera.modules.nlayout.geometry.ListUtil.addAll(incidents, (java.util.List) i_graph.getIncidentSemiEdges(mainVertexId));
			
			for (int i = 0; i < incidents.size(); i++)
			{
				com.tormera.modules.nlayout.graph.Edge incidentEdge = (com.tormera.modules.nlayout.graph.Edge) incidents.get(i);
				// Null means the edge has no usable body or touches the box off the chosen side;
				// such edges are left out of all three lists.
				IncidentEdgeInfo info = IncidentEdgeInfo.createInfoIfAttachIsValid(incidentEdge, mainVertexId, mainVertexShape, mainAttachSide, mainAttachSideSegment);
				if (info == null)
				{
					continue;
				}
				
				// The guide case is the slot index, so each accepted info lands in the left,
				// center or right list.
				System.SByte case_Renamed = info.getGuideCase();
				if (out_resultFilter[case_Renamed] == null)
				{
					out_resultFilter[case_Renamed] = new java.util.ArrayList();
				}
				
				// .. don't needed; sorts afterwards :
				out_resultFilter[case_Renamed].add(info);
			}
		}
        
        /// <summary> Calculates edge sceleton for both vertexes are intersected. 
        /// </summary>
		private static void  processCrossAttachCase1()
		{
			com.tormera.modules.nlayout.geometry.LineSegment xIntersection = com.tormera.modules.nlayout.geometry.BoxInfo.getBoxesXIntersection(startBox, endBox);
			com.tormera.modules.nlayout.geometry.LineSegment yIntersection = com.tormera.modules.nlayout.geometry.BoxInfo.getBoxesYIntersection(startBox, endBox);
			
			int distance;
			int commonY = com.ms.vjsharp.util.Utilities.floatToInt(xIntersection.getCenter());
			int y1 = commonY;
			int y2 = commonY;
			int x1 = startBox.y;
			int x2 = endBox.y;
			
			// Example: start box at y 0 with height 50 and end box at y 10 with height 60. Tops
			// differ by 10 and bottoms by |50-70| = 20, so the tops are kept unless the lefts or
			// rights differ by less than 10.
			distance = System.Math.Abs(x1 - x2);
			
			int aux = System.Math.Abs(startBox.y + startBox.height - (endBox.y + endBox.height));
			if (aux < distance)
			{
				distance = aux;
				x1 = startBox.y + startBox.height;
				x2 = endBox.y + endBox.height;
			}
			
			aux = System.Math.Abs(startBox.x - endBox.x);
			if (aux < distance)
			{
				distance = aux;
				x2 = com.ms.vjsharp.util.Utilities.floatToInt(yIntersection.getCenter());
				x1 = x2;
				y1 = startBox.x;
				y2 = endBox.x;
			}
			
			aux = System.Math.Abs(startBox.x + startBox.width - (endBox.x + endBox.width));
			if (aux < distance)
			{
				distance = aux;
				x2 = com.ms.vjsharp.util.Utilities.floatToInt(yIntersection.getCenter());
				x1 = x2;
				y1 = startBox.x + startBox.width;
				y2 = endBox.x + endBox.width;
			}
			
			// Point takes x then y, so the segment joins the two chosen box edges along one axis.
			edgeSceleton = new com.tormera.modules.nlayout.geometry.PlaneSegment(new java.awt.Point(y1, x1), new java.awt.Point(y2, x2));
		}

        /// <summary> Trims the given segments so that they lie after the last left incident attach point 
        /// and before the first right incident attach point.
        /// </summary>
		private static void  processHorizontalAngulattionCases(java.util.ArrayList io_segments, java.util.ArrayList i_leftIncident, java.util.ArrayList i_rightIncident)
		{
			// leftBound is the largest left-incident attach point. Segments lying wholly below it
			// are removed, and the first segment straddling it is clipped to start there. The loop
			// then stops, since the segments after it in the list lie above.
			if (!CollectionUtil.arrayIsEmpty(i_leftIncident))
			{
				int leftBound = ((IncidentEdgeInfo) i_leftIncident.get(i_leftIncident.size() - 1)).getAttachPoint();
				// Example: segments [0,20], [20,50], [50,80] with leftBound 30 become [30,50],
				// [50,80]. The index is stepped back after each removal so the shifted element is
				// still checked.
				for (int i = 0; i < io_segments.size(); i++)
				{
					com.tormera.modules.nlayout.geometry.LineSegment segment = (com.tormera.modules.nlayout.geometry.LineSegment) io_segments.get(i);
					if (segment.getMax() < leftBound)
					{
						io_segments.remove(i);
						i--;
					}
					else if (segment.getMin() < leftBound)
					{
						segment.setMin(leftBound);
						break;
					}
				}
			}
			
			if (!CollectionUtil.arrayIsEmpty(i_rightIncident))
			{
				// rightBound is the smallest right-incident attach point. Segments starting above
				// it are removed and segments crossing it are clipped to end there; the loop
				// continues after a clip. Example: [30,50], [50,80] with rightBound 60 become
				// [30,50], [50,60].
				int rightBound = ((IncidentEdgeInfo) i_rightIncident.get(0)).getAttachPoint();
				for (int i = 0; i < io_segments.size(); i++)
				{
					com.tormera.modules.nlayout.geometry.LineSegment segment = (com.tormera.modules.nlayout.geometry.LineSegment) io_segments.get(i);
					if (segment.getMin() > rightBound)
					{
						io_segments.remove(i);
						i--;
					}
					else if (segment.getMax() > rightBound)
					{
						segment.setMax(rightBound);
						continue;
					}
				}
			}
		}

        /// <summary> Processes tangens analysis for incident edges filters in the crossing angling cases  
        /// </summary>
		private static void  processCrossAttachCase2()
		{
			// Handles boxes that overlap on one axis only; intersection holds that overlap. The
			// method first looks for a straight edge. The overlap is cut at each side's
			// center-incident attach points, and the two piece lists are merged into one common
			// partition. If no piece survives the length filter, it builds a slanted edge from
			// one-way areas and checkAngling bounds instead.
			java.util.ArrayList attachSegments = separate(intersection, getAttachedIncidentEdgesPoints(startCenterIncident));
			java.util.ArrayList guideSegments = separate(intersection, getAttachedIncidentEdgesPoints(endCenterIncident));
			
			// Pieces are trimmed to the range between the left and right incident edges only when
			// the start side is horizontal.
			if (com.tormera.modules.nlayout.geometry.BoxInfo.sideIsHorizontal(startSideNumber))
			{
				processHorizontalAngulattionCases(attachSegments, startLeftIncident, startRightIncident);
				processHorizontalAngulattionCases(guideSegments, endLeftIncident, endRightIncident);
			}
			
			// Each resulting piece is free of attach points on both sides, so a straight edge
			// drawn through any of them clears the existing center edges.
			java.util.ArrayList metIntersection = intersectIntervalArrays(attachSegments.iterator(), guideSegments.iterator());
			Debug.logMe("\n@\ncommonStraightArea  = \n" + metIntersection, false);
			
			int minimalSideLength = 10;
			// delta is a tenth of the shorter of the two attach sides, but never below 7. For
			// sides of 200 and 150 it is max(7, min(20, 15)) = 15.
			int delta = System.Math.Max(minimalSideLength - 3, (int) System.Math.Min(com.tormera.modules.nlayout.geometry.BoxInfo.getSideLength(startBox, EdgeAttacher.startSideNumber) / 10.0, com.tormera.modules.nlayout.geometry.BoxInfo.getSideLength(endBox, EdgeAttacher.endSideNumber) / 10.0));
			// A single piece shorter than delta/3 (integer division, so 5 for a delta of 15) skips
			// filtering and is kept. Otherwise the pieces are filtered with a MinimalLengthFilter
			// of delta.
			if ((metIntersection.size() > 1) || ((metIntersection.size() == 1) && (((com.tormera.modules.nlayout.geometry.LineSegment) metIntersection.get(0)).getLength() >= delta / 3)))
			{
				com.tormera.modules.nlayout.geometry.LineSegmentFilter isLongEnough = new EdgeAttacher.MinimalLengthFilter(delta);
				com.tormera.modules.nlayout.geometry.LineSegment.filterSegments(metIntersection, isLongEnough);
			}
			
			if (metIntersection.size() != 0)
			{
				// The center of the longest remaining piece becomes the attach coordinate on both
				// sides, so both points share one coordinate along the sides.
				int averageAttach = com.ms.vjsharp.util.Utilities.floatToInt(com.tormera.modules.nlayout.geometry.LineSegment.getMaxLengthSegment(metIntersection).getCenter());
				edgeSceleton = new com.tormera.modules.nlayout.geometry.PlaneSegment(com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(startBox, startSideNumber, averageAttach), com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(endBox, endSideNumber, averageAttach));
				return ;
			}
			
			bool includeStart = true;
			bool includeEnd = true;
			
			// includeStart and includeEnd are cleared when the overlap reaches the start side's
			// own min or max.
			if (intersection.getMin() == startSide.getMin())
			{
				includeStart = false;
			}
			if (intersection.getMax() == startSide.getMax())
			{
				includeEnd = false;
			}
			
			
			// Each one-way area widens the overlap to take in the first right-incident and the
			// last left-incident attach point. When those lists are empty, the MaxValue and
			// MinValue sentinels from the helpers leave the area equal to the overlap.
			com.tormera.modules.nlayout.geometry.LineSegment startOneWayArea = new com.tormera.modules.nlayout.geometry.LineSegment(System.Math.Min(intersection.getMin(), (float) getMinIncidentAttachPoint(startRightIncident)), System.Math.Max(intersection.getMax(), (float) getMaxIncidentAttachPoint(startLeftIncident)));
			com.tormera.modules.nlayout.geometry.LineSegment endOneWayArea = new com.tormera.modules.nlayout.geometry.LineSegment(System.Math.Min(intersection.getMin(), (float) getMinIncidentAttachPoint(endRightIncident)), System.Math.Max(intersection.getMax(), (float) getMaxIncidentAttachPoint(endLeftIncident)));
			
			
			// Each flag is true when that one-way area bound moved away from the overlap, that is,
			// when an incident edge touches beyond that end of the overlap on that side.
			int isStartOutOfNormalInterval = intersection.getMin() == startOneWayArea.getMin() ? 0 : 1;
			bool isStartLeftOutOfNormalInterval = isStartOutOfNormalInterval != 0;
			int isEndOutOfNormalInterval = intersection.getMax() == startOneWayArea.getMax() ? 0 : 1;
			bool isStartRightOutOfNormalInterval = isEndOutOfNormalInterval != 0;
			int isStartOutOfReverseInterval = intersection.getMin() == endOneWayArea.getMin() ? 0 : 1;
			bool isEndLeftOutOfNormalInterval = isStartOutOfReverseInterval != 0;
			int isEndOutOfReverseInterval = intersection.getMax() == endOneWayArea.getMax() ? 0 : 1;
			bool isEndRightOutOfNormalInterval = isEndOutOfReverseInterval != 0;
			
			
			// On the start side, checkAngling supplies the bounds only when includeStart or
			// includeEnd is set; otherwise the start side's own ends are used. The end side uses
			// the negated flags. Each bound then widens its one-way area further.
			int includedMinInNormalInterval = includeStart ? checkAngling(com.ms.vjsharp.util.Utilities.floatToInt(intersection.getMin()), false, true) : com.ms.vjsharp.util.Utilities.floatToInt(startSide.getMin());
			startOneWayArea.setMax(System.Math.Max(includedMinInNormalInterval, startOneWayArea.getMax()));
			int includedMaxInNormalInterval = includeEnd ? checkAngling(com.ms.vjsharp.util.Utilities.floatToInt(intersection.getMax()), true, true) : com.ms.vjsharp.util.Utilities.floatToInt(startSide.getMax());
			startOneWayArea.setMin(System.Math.Min(includedMaxInNormalInterval, startOneWayArea.getMin()));
			
			int includedMinInReverseInterval = !includeStart ? checkAngling(com.ms.vjsharp.util.Utilities.floatToInt(intersection.getMin()), false, false) : com.ms.vjsharp.util.Utilities.floatToInt(endSide.getMin());
			endOneWayArea.setMax(System.Math.Max(includedMinInReverseInterval, endOneWayArea.getMax()));
			int includedMaxInReverseInterval = !includeEnd ? checkAngling(com.ms.vjsharp.util.Utilities.floatToInt(intersection.getMax()), true, false) : com.ms.vjsharp.util.Utilities.floatToInt(endSide.getMax());
			endOneWayArea.setMin(System.Math.Min(includedMaxInReverseInterval, endOneWayArea.getMin()));
			
			// size1 sums how far the one-way area minimums lie from the included minimums on both
			// sides, and size2 does the same for the maximums. They act as costs for placing the
			// edge at the low end or the high end.
			int size1 = com.ms.vjsharp.util.Utilities.floatToInt(System.Math.Abs(endOneWayArea.getMin() - includedMinInReverseInterval) + System.Math.Abs(startOneWayArea.getMin() - includedMinInNormalInterval));
			int size2 = com.ms.vjsharp.util.Utilities.floatToInt(System.Math.Abs(includedMaxInReverseInterval - endOneWayArea.getMax()) + System.Math.Abs(includedMaxInNormalInterval - startOneWayArea.getMax()));
			
			// When the start area was pushed at its max and the end area at its min, the edge runs
			// diagonally. It goes from 7 above the start area max to 7 below the end area min,
			// each clamped by its included bound. The next block handles the mirror case.
			if (isStartRightOutOfNormalInterval)
			{
				if (isEndLeftOutOfNormalInterval)
				{
					edgeSceleton = new com.tormera.modules.nlayout.geometry.PlaneSegment(com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(startBox, EdgeAttacher.startSideNumber, com.ms.vjsharp.util.Utilities.floatToInt(System.Math.Min(startOneWayArea.getMax() + 7, includedMaxInNormalInterval))), com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(endBox, EdgeAttacher.endSideNumber, com.ms.vjsharp.util.Utilities.floatToInt(System.Math.Max(endOneWayArea.getMin() - 7, includedMinInReverseInterval))));
					return ;
				}
			}
			if (isStartLeftOutOfNormalInterval)
			{
				if (isEndRightOutOfNormalInterval)
				{
					edgeSceleton = new com.tormera.modules.nlayout.geometry.PlaneSegment(com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(startBox, EdgeAttacher.startSideNumber, com.ms.vjsharp.util.Utilities.floatToInt(System.Math.Max(startOneWayArea.getMin() - 7, includedMinInNormalInterval))), com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(endBox, EdgeAttacher.endSideNumber, com.ms.vjsharp.util.Utilities.floatToInt(System.Math.Min(endOneWayArea.getMax() + 7, includedMaxInReverseInterval))));
					return ;
				}
			}
			
			// Mixed flag combinations set a cost to Int32.MaxValue, so that cost loses the
			// comparison below unless the other cost is set to Int32.MaxValue as well.
			if ((isStartLeftOutOfNormalInterval && !isEndRightOutOfNormalInterval) || (!isStartRightOutOfNormalInterval && isEndLeftOutOfNormalInterval))
			{
				size1 = System.Int32.MaxValue;
			}
			
			if ((isStartRightOutOfNormalInterval && !isEndLeftOutOfNormalInterval) || (!isStartLeftOutOfNormalInterval && isEndRightOutOfNormalInterval))
			{
				size2 = System.Int32.MaxValue;
			}
			
			// If size1 is larger, both ends go 7 below their area minimums, clamped by the
			// included minimums. Otherwise both ends go 7 above their maximums, so equal costs
			// take the high placement.
			if (size1 > size2)
			{
				edgeSceleton = new com.tormera.modules.nlayout.geometry.PlaneSegment(com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(startBox, EdgeAttacher.startSideNumber, com.ms.vjsharp.util.Utilities.floatToInt(System.Math.Max(startOneWayArea.getMin() - 7, includedMinInNormalInterval))), com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(endBox, EdgeAttacher.endSideNumber, com.ms.vjsharp.util.Utilities.floatToInt(System.Math.Max(endOneWayArea.getMin() - 7, includedMinInReverseInterval))));
			}
			else 
			{
				
				edgeSceleton = new com.tormera.modules.nlayout.geometry.PlaneSegment(com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(startBox, EdgeAttacher.startSideNumber, com.ms.vjsharp.util.Utilities.floatToInt(System.Math.Min(startOneWayArea.getMax() + 7, includedMaxInNormalInterval))), com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(endBox, EdgeAttacher.endSideNumber, com.ms.vjsharp.util.Utilities.floatToInt(System.Math.Min(endOneWayArea.getMax() + 7, includedMaxInReverseInterval))));
			}
		}

        /// <summary> Returns the incident attach point nearest to the given point in the given direction. 
        /// </summary>
		private static int checkAngling(int i, bool i_backward, bool isStart)
		{
			// Takes the vertex's center incidents, minus edges joining the same two vertices, and
			// splits them at i by guide point. Going to min it returns the attach point of the
			// last edge guided below i; going to max it returns that of the first edge guided at
			// or above i. Lacking such an edge, it falls back to the last left or last right
			// incident, then to the side's min or max. direction is always true, so comparing with
			// it equals testing i_backward.
			bool direction = true;
			java.util.ArrayList guideArrayForward = selectMatching(isStart ? startCenterIncident : endCenterIncident);
			com.tormera.modules.nlayout.geometry.LineSegment side = isStart ? startSide : endSide;
			java.util.ArrayList temp = new java.util.ArrayList();
			java.util.ArrayList guideArrayBackward = new java.util.ArrayList();
			// selectMatching yields null for an empty list, and selectOnCondition then leaves both
			// output lists empty.
			selectOnCondition(guideArrayForward, temp, guideArrayBackward, i);
			
			if (!i_backward)
			{
				if (temp.size() != 0)
					return ((IncidentEdgeInfo) temp.get(temp.size() - 1)).getAttachPoint();
			}
			else if ((i_backward == direction) && (guideArrayBackward.size() != 0))
			{
				return ((IncidentEdgeInfo) guideArrayBackward.get(0)).getAttachPoint();
			}
			
			
			if (!i_backward)
			{
				java.util.ArrayList leftIncident = isStart ? startLeftIncident : endLeftIncident;
				if (!CollectionUtil.arrayIsEmpty(leftIncident))
					return ((IncidentEdgeInfo) leftIncident.get(leftIncident.size() - 1)).getAttachPoint();
				return com.ms.vjsharp.util.Utilities.floatToInt(side.getMin());
			}
			
			java.util.ArrayList rightIncident = isStart ? startRightIncident : endRightIncident;
			if (!CollectionUtil.arrayIsEmpty(rightIncident))
				return ((IncidentEdgeInfo) rightIncident.get(rightIncident.size() - 1)).getAttachPoint();
			return com.ms.vjsharp.util.Utilities.floatToInt(side.getMax());
		}

		/// <summary> Returns an attach point bounded by the incident edges that meet the given condition. 
		/// </summary>
		private static int getAttachInfoOnCondition(int i, bool i_backward, bool isStart)
		{
			// Keeps the center incidents (minus same-endpoint edges) up to i in the requested
			// direction, then falls back to the left or right list, and finally to the side's end.
			// Going to min it returns the largest remaining attach point, and going to max the
			// smallest.
			java.util.ArrayList maxFilterArray = selectMatching(isStart ? startCenterIncident : endCenterIncident);
            
			// getInnerArray edits in place, but the list it edits is the new one built by
			// selectMatching, so the shared center list is untouched.
			getInnerArray(i, i_backward, maxFilterArray);
			
			if (CollectionUtil.arrayIsEmpty(maxFilterArray))
			{
				if (!i_backward)
				{
					maxFilterArray = isStart ? startLeftIncident : endLeftIncident;
				}
				else 
				{
					maxFilterArray = isStart ? startRightIncident : endRightIncident;
				}
			}
			
			if (CollectionUtil.arrayIsEmpty(maxFilterArray))
			{
				if (!i_backward)
				{
					return com.ms.vjsharp.util.Utilities.floatToInt(isStart ? startSide.getMin() : endSide.getMin());
				}
				return com.ms.vjsharp.util.Utilities.floatToInt(isStart ? startSide.getMax() : endSide.getMax());
			}
			
			if (!i_backward)
			{
				return getMaxIncidentAttachPoint(maxFilterArray);
			}
			return getMinIncidentAttachPoint(maxFilterArray);
		}

		/// <summary>
		/// Looks only at center incidents joining the same two vertices as this edge. With none, it
		/// returns the overlap end in the requested direction; otherwise it stretches that end to
		/// the outermost such attach point. Example: overlap [20,80] with such edges at 10 and 50
		/// gives 10 going to min and 80 going to max.
		/// </summary>
		private static int getAutomaticAttach(bool i_backward, bool isStart)
		{
			java.util.ArrayList filter = isStart ? selectEdges(startCenterIncident) : selectEdges(endCenterIncident);
			if (CollectionUtil.arrayIsEmpty(filter))
			{
				return com.ms.vjsharp.util.Utilities.floatToInt(i_backward ? intersection.getMax() : intersection.getMin());
			}
			
			if (!i_backward)
				return System.Math.Min(com.ms.vjsharp.util.Utilities.floatToInt(intersection.getMin()), getMinIncidentAttachPoint(filter));
			return System.Math.Max(com.ms.vjsharp.util.Utilities.floatToInt(intersection.getMax()), getMaxIncidentAttachPoint(filter));
		}

        /// <summary> Requests all edges that incident to the vertex but don't belongs to those to wich 
        /// the new attach edge is also attached to. 
        /// 
        /// </summary>
		private static java.util.ArrayList selectMatching(java.util.ArrayList i_arrayToSearch)
		{
			// Returns a new list without the infos whose edge joins the same two vertices as the
			// current edge, in either direction. This excludes the edge itself and any parallel
			// twin. An empty input gives null instead of an empty list.
			java.util.ArrayList result = new java.util.ArrayList();
			
			if (CollectionUtil.arrayIsEmpty(i_arrayToSearch))
			{
				return null;
			}
			
			for (int i = 0; i < i_arrayToSearch.size(); i++)
			{
				IncidentEdgeInfo anInfo = (IncidentEdgeInfo) i_arrayToSearch.get(i);
				if (!theSame(edge, anInfo.getEdge()))
				{
					result.add(anInfo);
				}
			}
			
			return result;
		}

		/// <summary>
		/// Complement of selectMatching: keeps only infos whose edge joins the same two vertices as
		/// the current edge, and also returns null for empty input.
		/// </summary>
		private static java.util.ArrayList selectEdges(java.util.ArrayList i_arrayToSearch)
		{
			java.util.ArrayList result = new java.util.ArrayList();
			
			if (CollectionUtil.arrayIsEmpty(i_arrayToSearch))
			{
				return null;
			}
			
			for (int i = 0; i < i_arrayToSearch.size(); i++)
			{
				IncidentEdgeInfo anInfo = (IncidentEdgeInfo) i_arrayToSearch.get(i);
				if (theSame(edge, anInfo.getEdge()))
				{
					result.add(anInfo);
				}
			}
			
			return result;
		}

		/// <summary>
		/// Compares end vertex ids with Equals in both orientations, so an edge and its reverse
		/// count as the same.
		/// </summary>
		private static bool theSame(com.tormera.modules.nlayout.graph.Edge edge1, com.tormera.modules.nlayout.graph.Edge edge2)
		{
			com.tormera.modules.nlayout.identification.GraphElementId id1Start = edge1.getStart().getId();
			com.tormera.modules.nlayout.identification.GraphElementId id1End = edge1.getEnd().getId();
			com.tormera.modules.nlayout.identification.GraphElementId id2Start = edge2.getStart().getId();
			com.tormera.modules.nlayout.identification.GraphElementId id2End = edge2.getEnd().getId();
			
			if ((id1Start.Equals(id2Start) && id1End.Equals(id2End)) || (id1Start.Equals(id2End) && id1End.Equals(id2Start)))
			{
				return true;
			}
			return false;
		}
        
        /// <summary> Removes filter elements which do not meet the conditions according to two given bounds
        /// of angling area. 
        /// </summary>
		private static void  getInnerArray(int i, bool i_backward, java.util.ArrayList i_arrayToSearch)
		{
			// Removes, in place, every entry whose attach point lies beyond i: above i going to
			// min, below i going to max. Entries equal to i stay. The index is stepped back after
			// each removal so the shifted element is still checked.
			bool direction = true;
			if (CollectionUtil.arrayIsEmpty(i_arrayToSearch))
			{
				return ;
			}
            
            for (int i_1 = 0; i_1 < i_arrayToSearch.size(); i_1++)
			{
				int currentPoint = ((IncidentEdgeInfo) i_arrayToSearch.get(i_1)).getAttachPoint();
				if (!i_backward && (currentPoint > i))
				{
					i_arrayToSearch.remove(i_1);
					i_1--;
				}
				else if ((i_backward == direction) && (currentPoint < i))
				{
					i_arrayToSearch.remove(i_1);
					i_1--;
				}
			}
		}

		/// <summary>
		/// The first entry is the smallest attach point in a sorted list. An empty list gives
		/// Int32.MaxValue, so Math.Min with it keeps the other operand.
		/// </summary>
		private static int getMinIncidentAttachPoint(java.util.ArrayList i_filteredArray)
		{
			if (CollectionUtil.arrayIsEmpty(i_filteredArray))
			{
				return System.Int32.MaxValue;
			}
			return ((IncidentEdgeInfo) i_filteredArray.get(0)).getAttachPoint();
		}
            
		/// <summary>
		/// The last entry is the largest attach point in a sorted list. An empty list gives
		/// Int32.MinValue, so Math.Max with it keeps the other operand.
		/// </summary>
		private static int getMaxIncidentAttachPoint(java.util.ArrayList i_filteredArray)
		{
			if (CollectionUtil.arrayIsEmpty(i_filteredArray))
			{
				return System.Int32.MinValue;
			}
			return ((IncidentEdgeInfo) i_filteredArray.get(i_filteredArray.size() - 1)).getAttachPoint();
		}

		/// <summary>
		/// Builds the edge for boxes that overlap on neither axis. If edges joining the same two
		/// vertices already touch the relevant start list (right for case 16, left for case 2), the
		/// new edge goes 7 units past them, bounded by obstacles. Otherwise getAttach picks
		/// midpoints on both sides, twice, so the second pass uses the tg of the first result.
		/// </summary>
		private static void  processAngleAttach()
		{
			java.util.ArrayList filteredArray = selectEdges(attachCase != 2 ? startRightIncident : startLeftIncident);
            
			if (!CollectionUtil.arrayIsEmpty(filteredArray))
			{
				java.util.ArrayList guideArray = selectEdges(attachCase != 16 ? endRightIncident : endLeftIncident);
				
				int[] attachPoints = getAttachedIncidentEdgesPoints(filteredArray);
				int[] guidePoints = getAttachedIncidentEdgesPoints(guideArray);
				
				int minimalIncidentPoint = attachPoints[0];
				int maximalIncidentPoint = attachPoints[attachPoints.Length - 1];
				// When the end side has no such edges, both guide bounds fall back to the end
				// side's center.
				int guideIncidentMin = guidePoints != null ? guidePoints[0] : com.ms.vjsharp.util.Utilities.floatToInt(endSide.getCenter());
				int guideIncidentMax = guidePoints != null ? guidePoints[guidePoints.Length - 1] : guideIncidentMin;
				
                
				int leftScellObstacle = EdgeAttacher.getObstacleForAnglingCase(minimalIncidentPoint, false, true);
				int rightScellObstacle = EdgeAttacher.getObstacleForAnglingCase(maximalIncidentPoint, true, true);
				int leftObstacle = EdgeAttacher.getObstacleForAnglingCase(guideIncidentMin, false, false);
				int rightObstacle = EdgeAttacher.getObstacleForAnglingCase(guideIncidentMax, true, false);
				
				// In case 16 the start goes 7 below the smallest existing attach point but not
				// below the left obstacle; in case 2 it goes 7 above the largest but not above the
				// right obstacle. Example: existing points 40 and 60 with a left obstacle of 35
				// give max(35, 33) = 35.
				int attachTo = attachCase != 2 ? System.Math.Max(leftScellObstacle, minimalIncidentPoint - 7) : System.Math.Min(rightScellObstacle, maximalIncidentPoint + 7);
				int guideTo = attachCase != 2 ? System.Math.Max(leftObstacle, guideIncidentMin - 7) : System.Math.Min(rightObstacle, guideIncidentMax + 7);
				edgeSceleton = new com.tormera.modules.nlayout.geometry.PlaneSegment(com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(startBox, EdgeAttacher.startSideNumber, attachTo), com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(endBox, EdgeAttacher.endSideNumber, guideTo));
			}
			else 
			{
				
				// The first pass uses the tg set in analyseEdgeCase from the box corners; the
				// getTG value of the provisional points then replaces it.
				int max = getAttach(true);
				int min = getAttach(false);
				
				java.awt.Point p1 = com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(startBox, startSideNumber, max);
				java.awt.Point p2 = com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(endBox, endSideNumber, min);
				tg = getTG(p1, p2);

				// Second pass: divideArray now splits incident edges by the updated tg, which can
				// move both midpoints.
				max = getAttach(true);
				min = getAttach(false);
				
				edgeSceleton = new com.tormera.modules.nlayout.geometry.PlaneSegment(com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(startBox, EdgeAttacher.startSideNumber, max), com.tormera.modules.nlayout.geometry.BoxInfo.getPointOnSide(endBox, EdgeAttacher.endSideNumber, min));
			}
		}
        
        /// <summary> Returns attach point according to a given side and analysed edge case.
        /// </summary>
		private static int getAttach(bool side)
		{
			// side true means the start vertex. For the start in case 2 or the end in case 16, the
			// range runs from the side min, raised past left incidents with tg below the current
			// tg, up to the side center, lowered to the first center incident and the first
			// remaining left incident. Otherwise it runs from the side center, raised past center
			// incidents and right incidents with tg at or above tg, up to the side max, lowered to
			// the first right incident with a smaller tg. The midpoint of the range is returned.
			java.util.ArrayList leftIncident = side ? startLeftIncident : endLeftIncident;
			java.util.ArrayList centerIncident = side ? startCenterIncident : endCenterIncident;
			java.util.ArrayList rightIncident = side ? startRightIncident : endRightIncident;
			com.tormera.modules.nlayout.geometry.LineSegment sideToSegment = side ? startSide : endSide;
			
			float min;
			float max;

			if ((side && (attachCase == 2)) || (!side && (attachCase == 16)))
			{
				java.util.ArrayList backwardArray = leftIncident;
				java.util.ArrayList klo = new java.util.ArrayList();
				java.util.ArrayList kro = new java.util.ArrayList();
				divideArray(backwardArray, klo, kro);
				
				min = sideToSegment.getMin();
				if (!CollectionUtil.arrayIsEmpty(klo))
				{
					min = System.Math.Max(min, (float) ((IncidentEdgeInfo) klo.get(klo.size() - 1)).getAttachPoint());
				}
				
				max = sideToSegment.getCenter();
				if (!CollectionUtil.arrayIsEmpty(centerIncident))
				{
					max = System.Math.Min(max, (float) ((IncidentEdgeInfo) centerIncident.get(0)).getAttachPoint());
				}
				if (!CollectionUtil.arrayIsEmpty(kro))
				{
					max = System.Math.Min(max, (float) ((IncidentEdgeInfo) kro.get(0)).getAttachPoint());
				}
			}
			else 
			{
				java.util.ArrayList forwardArray = rightIncident;
				java.util.ArrayList klo = new java.util.ArrayList();
				java.util.ArrayList kro = new java.util.ArrayList();
				divideArray(forwardArray, klo, kro);
				
				min = sideToSegment.getCenter();
				if (!CollectionUtil.arrayIsEmpty(centerIncident))
				{
					min = System.Math.Max(min, (float) ((IncidentEdgeInfo) centerIncident.get(centerIncident.size() - 1)).getAttachPoint());
				}
				
				if (!CollectionUtil.arrayIsEmpty(kro))
				{
					min = System.Math.Max(min, (float) ((IncidentEdgeInfo) kro.get(kro.size() - 1)).getAttachPoint());
				}
				
				max = sideToSegment.getMax();
				if (!CollectionUtil.arrayIsEmpty(klo))
				{
					max = System.Math.Min(max, (float) ((IncidentEdgeInfo) klo.get(0)).getAttachPoint());
				}
			}
			// Example: a side from 0 to 100 with no incident edges gives (0+50)/2 = 25 in the
			// first branch and (50+100)/2 = 75 in the second.
			return com.ms.vjsharp.util.Utilities.floatToInt((min + max) / 2);
		}

        /// <summary> Divides the given array into to ones: <b>left</b> and <b>right</b> subarrays according to an edge
        /// parameter: <b>tg</b>. 
        /// </summary>
		private static void  divideArray(java.util.ArrayList i_arrayToDivide, java.util.ArrayList out_klo, java.util.ArrayList out_kro)
		{
			// Entries with tg strictly below the static tg go to out_klo, and all others, equal
			// ones included, go to out_kro, keeping input order. Nothing is added for empty input
			// or a null output list.
			if (CollectionUtil.arrayIsEmpty(i_arrayToDivide) || out_klo == null || out_kro == null)
			{
				return ;
			}
			
			for (int i = 0; i < i_arrayToDivide.size(); i++)
			{
				IncidentEdgeInfo inc = (IncidentEdgeInfo) i_arrayToDivide.get(i);
				if (inc.getTG() < tg)
				{
					out_klo.add(inc);
				}
				else 
				{
					out_kro.add(inc);
				}
			}
		}

        /// <summary> Divides the given array into the infos whose guide point lies before the given bound 
        /// and the rest.
        /// </summary>
		private static void  selectOnCondition(java.util.ArrayList i_arrayToDivide, java.util.ArrayList out_before, java.util.ArrayList out_after, int i_bound)
		{
			// Strictly smaller guide points go to out_before and equal or larger ones to
			// out_after. Input order is kept, so attach-point order carries over into both
			// outputs.
			if (CollectionUtil.arrayIsEmpty(i_arrayToDivide) || out_before == null || out_after == null)
			{
				return ;
			}
			
			for (int incidentIndex = 0; incidentIndex < i_arrayToDivide.size(); incidentIndex++)
			{
				IncidentEdgeInfo inc = (IncidentEdgeInfo) i_arrayToDivide.get(incidentIndex);
				if (inc.getGuidePoint() < i_bound)
				{
					out_before.add(inc);
				}
				else 
				{
					out_after.add(inc);
				}
			}
		}

		/// <summary>
		/// true selects x and false selects y; IncidentEdgeInfo passes the side's variable
		/// coordinate as reported by BoxInfo.
		/// </summary>
		public static int getPointCoordinate(java.awt.Point point, bool coordinate)
		{
			bool isX = true;
			if (coordinate == isX)
			{
				return point.x;
			}
			return point.y;
		}

		/// <summary>
		/// Searches the three lists in the given order and returns the first hit, so an earlier
		/// list wins even when a later list holds a nearer point.
		/// </summary>
		private static IncidentEdgeInfo getFixingAttach(java.util.ArrayList i_firstArray, java.util.ArrayList i_secondArray, java.util.ArrayList i_thirdArray, int mainAttach, bool backSearch)
		{
			IncidentEdgeInfo result = getFixingAttach(i_firstArray, mainAttach, backSearch);
			if (result != null)
			{
				return result;
			}
			
			result = getFixingAttach(i_secondArray, mainAttach, backSearch);
			if (result != null)
			{
				return result;
			}
			
			result = getFixingAttach(i_thirdArray, mainAttach, backSearch);
			if (result != null)
			{
				return result;
			}
			return null;
		}

		/// <summary>
		/// Going to max (backSearch true), it scans from the front for the first attach point
		/// strictly above mainAttach. Going to min, it scans from the back for the first strictly
		/// below. With lists sorted by attach point, these are the nearest neighbours on each side.
		/// </summary>
		private static IncidentEdgeInfo getFixingAttach(java.util.ArrayList i_arrayToSearch, int mainAttach, bool backSearch)
		{
			bool direction = true;
			if (CollectionUtil.arrayIsEmpty(i_arrayToSearch))
			{
				return null;
			}
			
			if (backSearch == direction)
			{
				for (int i = 0; i < i_arrayToSearch.size(); i++)
				{
					IncidentEdgeInfo aux = (IncidentEdgeInfo) i_arrayToSearch.get(i);
					if (aux.getAttachPoint() > mainAttach)
					{
						return aux;
					}
				}
			}
			else 
			{
				for (int i = i_arrayToSearch.size() - 1; i > - 1; i--)
				{
					IncidentEdgeInfo aux = (IncidentEdgeInfo) i_arrayToSearch.get(i);
					if (aux.getAttachPoint() < mainAttach)
					{
						return aux;
					}
				}
			}
			return null;
		}

        /// <summary> Returns int value of an obstacle to edge's angling case.
        /// 
        /// @param      guidePoint a point of an incident edge attach
        /// @param      direction a direction : <b>true</b> forward; <b>false</b> backward 
        /// @param      caseIsStart indicates to which of a vertexes angling will be processed
        /// @return
        /// </summary>
		public static int getObstacleForAnglingCase(int guidePoint, bool direction, bool caseIsStart)
		{
			// Finds the nearest attach point past guidePoint, forward through the left, center and
			// right lists or backward through the right, center and left lists, then clamps it to
			// the side center. With no hit, forward gives the side max if guidePoint is past the
			// center, otherwise the center; backward mirrors this with the side min. Example: side
			// 0 to 100, forward from 30 with a hit at 70 gives min(70, 50) = 50.
			bool isForward = true;
			java.util.ArrayList firstArray = caseIsStart ? startRightIncident : endRightIncident;
			java.util.ArrayList secondArray = caseIsStart ? startCenterIncident : endCenterIncident;
			java.util.ArrayList thirdArray = caseIsStart ? startLeftIncident : endLeftIncident;
			com.tormera.modules.nlayout.geometry.LineSegment sideToSegment = caseIsStart ? startSide : endSide;
			
			IncidentEdgeInfo info;
			
			float center = sideToSegment.getCenter();
			
			if (direction == isForward)
			{
				info = getFixingAttach(thirdArray, secondArray, firstArray, guidePoint, direction);
				if (info == null)
				{
					return com.ms.vjsharp.util.Utilities.floatToInt(guidePoint > center ? sideToSegment.getMax() : sideToSegment.getCenter());
				}
				return System.Math.Min(info.getAttachPoint(), com.ms.vjsharp.util.Utilities.floatToInt(sideToSegment.getCenter()));                
			}
			
			info = getFixingAttach(firstArray, secondArray, thirdArray, guidePoint, direction);
			if (info == null)
			{
				return com.ms.vjsharp.util.Utilities.floatToInt(guidePoint < center ? sideToSegment.getMin() : sideToSegment.getCenter());
			}
			
			return System.Math.Max(info.getAttachPoint(), com.ms.vjsharp.util.Utilities.floatToInt(sideToSegment.getCenter()));
		}

		private static int[] getAttachedIncidentEdgesPoints(java.util.ArrayList incomingArray)
		{
			// Returns the attach points in list order, or null for an empty list;
			// processAngleAttach and separate both handle that null.
			if (CollectionUtil.arrayIsEmpty(incomingArray))
			{
				return null;
			}
			int arraySize = incomingArray.size();
			int[] forOutArray = new int[arraySize];
			for (int i = 0; i < incomingArray.size(); i++)
			{
				IncidentEdgeInfo info = (IncidentEdgeInfo) incomingArray.get(i);
				forOutArray[i] = info.getAttachPoint();
			}
			return forOutArray;
		}

        /// <summary> Cuts a given <code>LineSegment</code> according to a set of points. 
        /// @param      whats a line segment to be cutted
        /// @param      points a point which indicates cutting locations
        /// </summary>
		private static java.util.ArrayList separate(com.tormera.modules.nlayout.geometry.LineSegment i, int[] points)
		{
            
			// Cuts i at each point that pointBelongToSegment accepts, giving consecutive pieces
			// from i's min; points must arrive in ascending order, since each piece starts at the
			// previous cut. Example: [0,100] with points 30 and 70 gives [0,30], [30,70],
			// [70,100]. No trailing piece is added when the last cut equals the max.
			java.util.ArrayList result = new java.util.ArrayList();
			
			if (CollectionUtil.arrayIsEmpty(points))
			{
				result.add(new com.tormera.modules.nlayout.geometry.LineSegment(i));
				return result;
			}
			
			float last = i.getMin();
			for (int j = 0; j < points.Length; j++)
			{
				int point = points[j];
				if (i.pointBelongToSegment(point))
				{
					result.add(new com.tormera.modules.nlayout.geometry.LineSegment(last, point));
					last = point;
				}
			}
			
			if (last < i.getMax())
			{
				result.add(new com.tormera.modules.nlayout.geometry.LineSegment(last, i.getMax()));
			}
			
			return result;
		}

		/// <summary>
		/// Merges two partitions into their common refinement by sweeping segment ends. Each step
		/// emits [last, smaller end] if it is non-empty and advances the list whose segment ended;
		/// ties advance the second list. It stops when either list runs out, and only the first
		/// start segment's min serves as the starting point. Example: [0,30],[30,100] and
		/// [0,70],[70,100] give [0,30],[30,70],[70,100].
		/// </summary>
		private static java.util.ArrayList intersectIntervalArrays(java.util.Iterator start, java.util.Iterator end)
		{
            
			java.util.ArrayList result = new java.util.ArrayList();
			
			if (!start.hasNext() || !end.hasNext())
			{
				return result;
			}
			
			// ... the first elements of each list
			com.tormera.modules.nlayout.geometry.LineSegment s1 = (com.tormera.modules.nlayout.geometry.LineSegment) start.next();
			com.tormera.modules.nlayout.geometry.LineSegment s2 = (com.tormera.modules.nlayout.geometry.LineSegment) end.next();
			
			float last = s1.getMin();
			while ((s1 != null) && (s2 != null))
			{
				float s1End = s1.getMax();
				float s2End = s2.getMax();
				
				if (s1End < s2End)
				{
					if (last != s1End)
					{
						result.add(new com.tormera.modules.nlayout.geometry.LineSegment(last, s1End));
						last = s1End;
					}
					if (start.hasNext())
					{
						s1 = (com.tormera.modules.nlayout.geometry.LineSegment) start.next();
					}
					else 
					{
						s1 = null;
					}
				}
				else 
				{
					if (last != s2End)
					{
						result.add(new com.tormera.modules.nlayout.geometry.LineSegment(last, s2End));
						last = s2End;
					}
					if (end.hasNext())
					{
						s2 = (com.tormera.modules.nlayout.geometry.LineSegment) end.next();
					}
					else 
					{
						s2 = null;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Vertex whose bounds are in startBox: the edge's end vertex when the boxes were swapped,
		/// otherwise its start vertex.
		/// </summary>
		private static com.tormera.modules.nlayout.graph.Vertex startVertex()
		{
			if (reversed)
			{
				return edge.getEndVertex();
			}
			return edge.getStartVertex();
		}

		/// <summary>
		/// Mirror of startVertex: the vertex whose bounds are in endBox.
		/// </summary>
		private static com.tormera.modules.nlayout.graph.Vertex endVertex()
		{
			if (reversed)
			{
				return edge.getStartVertex();
			}
			return edge.getEndVertex();
		}

		/// <summary>
		/// Resets every static field. The side numbers go to 77, the case to BAD_ATTACH_CASE and tg
		/// to Double.MIN_VALUE, the smallest positive double.
		/// </summary>
		private static void  releaseObjects()
		{
			edge = null;
			graph = null;
			edgeSceleton = null;
			startBox = null;
			endBox = null;
			startSide = null;
			endSide = null;
			startSideNumber = 77;
			endSideNumber = 77;
			reversed = false;
			attachCase = EdgeAttacher.BAD_ATTACH_CASE;
			startLeftIncident = null;
			startCenterIncident = null;
			startRightIncident = null;
			endLeftIncident = null;
			endCenterIncident = null;
			endRightIncident = null;
			intersection = null;
			tg = java.lang.Double.MIN_VALUE;
		}

		/// <summary>
		/// Builds a multi-line dump of the static state for Debug.logMe. It only reads fields, so
		/// it shows whatever the current step has filled in.
		/// </summary>
		public static string stringState()
		{
			java.lang.StringBuffer state = new java.lang.StringBuffer("\n\n\t edge attacher state:\n");
			state.append("\n.\t main edge = \n");
			state.append(edge);
			state.append("\n.\t new body sceleton = ");
			state.append(edgeSceleton);
			state.append("\n.\t start box = ");
			state.append(startBox);
			state.append("\n.\t end box = ");
			state.append(endBox);
			state.append("\n.\t start attach segment = ");
			state.append(startSide);
			state.append("\n.\t end attach segment = ");
			state.append(endSide);
			state.append("\n.\t intersection = ");
			state.append(intersection);
			state.append("\n.\t start attach side = ");
			state.append(com.tormera.modules.nlayout.geometry.BoxInfo.getSideName(startSideNumber));
			state.append("\n.\t end attach side = ");
			state.append(com.tormera.modules.nlayout.geometry.BoxInfo.getSideName(endSideNumber));
			state.append("\n!\t edge is reversed = ");
			state.append(reversed);
			state.append("\n!\t case = ");
			state.append(getCaseName(attachCase));
			state.append("\n.\t start inc edges (left) = \n");
			state.append(startLeftIncident);
			state.append("\n.\t start inc edges (center) = \n");
			state.append(startCenterIncident);
			state.append("\n.\t start inc edges (right) = \n");
			state.append(startRightIncident);
			state.append("\n.\t end inc edges (left) = \n");
			state.append(endLeftIncident);
			state.append("\n.\t end inc edges (center) = \n");
			state.append(endCenterIncident);
			state.append("\n.\t end inc edges (right) = \n");
			state.append(endRightIncident);
			state.append("\n.\t tg(slope ratio)  = ");
			state.append(tg);
			state.append("\n--------------------------------------------------------------------\n");
			return state.ToString();
		}

		/// <summary>
		/// Values with no case here, NORMAL_ATTACH_CASE and BAD_ATTACH_CASE among them, give
		/// "unknown".
		/// </summary>
		public static string getCaseName(System.SByte aCase)
		{
			switch (aCase)
			{
				case Y_INTERSECTING_ATTACH_CASE: 
					return "y_intersectig";
				
				case X_INTERSECTING_ATTACH_CASE: 
					return "x_intersectig";
				
				case LEFT_ANGLING_ATTACH_CASE: 
					return "left angling";
				
				case RIGHT_ANGLING_ATTACH_CASE: 
					return "right angling";
				
				default: 
					return "unknown";
				
			}
		}
        
		/// <summary>
		/// Used by IncidentEdgeInfo.ToString to name the stored guide case.
		/// </summary>
		public static string getEdgeCaseName(System.SByte edgeCase)
		{
			switch (edgeCase)
			{
				case LEFT_EDGE: 
					return "left";
				
				case CENTER_EDGE: 
					return "center";
				
				case RIGHT_EDGE: 
					return "right";
				
				default: 
					return "unknown edge case";
				
			}
		}

		/// <summary>
		/// false reads as toward min and true as toward max, matching the direction flags of
		/// getObstacleForAnglingCase.
		/// </summary>
		public static string getDirectionName(bool direction)
		{
			if (!direction)
			{
				return "to min";
			}
			return "to max";
		}

        /// <summary>
        /// Snapshot of one incident edge as seen from one vertex. It holds the coordinate along the
        /// attach side where the edge touches the box, the same coordinate of its guide point, the
        /// getTG value of its touching segment, and its left, center or right guide case. Instances
        /// come only from createInfoIfAttachIsValid, since the constructor is private.
        /// </summary>
        public sealed class IncidentEdgeInfo
        {
            private IncidentEdgeInfo(com.tormera.modules.nlayout.graph.Edge i_edge, com.tormera.modules.nlayout.identification.GraphElementId i_mainVertexId)
            {
                edge = i_edge;
                mainVertexId = i_mainVertexId;
            }
            
            public static IncidentEdgeInfo createInfoIfAttachIsValid(com.tormera.modules.nlayout.graph.Edge edge, com.tormera.modules.nlayout.identification.GraphElementId mainVertexId, java.awt.Rectangle mainVertexShape, System.SByte mainAttachSide, com.tormera.modules.nlayout.geometry.LineSegment mainAttachSideSegment)
            {
                
                // Edges without a body or without core segments give no info.
                if ((edge == null) || edge.bodyIsEmpty())
                {
                    return null;
                }

                com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody incidentBody = edge.getBody();
                int segmentCount = incidentBody.getCoreSegmentsAmount();
                
                if (segmentCount < 1)
                {
                    return null;
                }
                
                IncidentEdgeInfo result = new IncidentEdgeInfo(edge, mainVertexId);

                java.awt.Point attach;
                java.awt.Point guide;
                                
                // An edge leaving the main vertex touches it at the out point of its first core
                // segment; an edge entering it touches at the in point of its last. The other end
                // of that segment is the guide.
                if (edge.startsWith(mainVertexId))
                {                    
                    com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine segment = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) incidentBody.getFirstCoreSegment();
                    if (!segment.isValid())
                        return null;
                    
                    attach = segment.getOutPoint();
                    guide = segment.getInPoint();
                }
                else 
                {
                    com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine segment = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) incidentBody.getLastCoreSegment();
                    if (!segment.isValid())
                        return null;

                    attach = segment.getInPoint();
                    guide = segment.getOutPoint();
                }
                
                // Only edges whose touch point lies on the chosen attach side count; all others
                // give null.
                if (!com.tormera.modules.nlayout.geometry.BoxInfo.pointBelongToSide(mainVertexShape, mainAttachSide, attach))
                {
                    return null;
                }
                
				// Attach and guide are stored as one coordinate along the side, so every
				// comparison in EdgeAttacher works on this single axis.
				result.setAttachPoint(com.tormera.modules.impl.nlayout.graph.edge.EdgeAttacher.getPointCoordinate(attach, com.tormera.modules.nlayout.geometry.BoxInfo.getSideVariableCoordinate(mainAttachSide)));
				result.setTG(com.tormera.modules.impl.nlayout.graph.edge.EdgeAttacher.getTG(attach, guide));
				result.setGuidePoint(com.tormera.modules.impl.nlayout.graph.edge.EdgeAttacher.getPointCoordinate(guide, com.tormera.modules.nlayout.geometry.BoxInfo.getSideVariableCoordinate(mainAttachSide)));
				
                // The sign of the distance from the side segment to the guide coordinate picks the
                // case: zero means center, negative means left and positive means right.
                float sideSegmentToPointDistance = mainAttachSideSegment.getDistance(EdgeAttacher.getPointCoordinate(guide, com.tormera.modules.nlayout.geometry.BoxInfo.getSideVariableCoordinate(mainAttachSide)));
                if (sideSegmentToPointDistance == 0)
                {
				    result.setGuideCase(com.tormera.modules.impl.nlayout.graph.edge.EdgeAttacher.CENTER_EDGE);
                }
                else if (sideSegmentToPointDistance < 0)
                {
				    result.setGuideCase(com.tormera.modules.impl.nlayout.graph.edge.EdgeAttacher.LEFT_EDGE);
                }
                else 
                {
				    result.setGuideCase(com.tormera.modules.impl.nlayout.graph.edge.EdgeAttacher.RIGHT_EDGE);
                }

                return result;
            }
            
            public com.tormera.modules.nlayout.graph.Edge getEdge()
            {
                return edge;
            }
            
            public com.tormera.modules.nlayout.identification.GraphElementId getMainVertexId()
            {
                return mainVertexId;
            }
            
            public int getAttachPoint()
            {
                return attachPoint;
            }
            
            public void  setAttachPoint(int attachPoint)
            {
                this.attachPoint = attachPoint;
            }
            
            public int getGuidePoint()
            {
                return guidePoint;
            }
            
            public void  setGuidePoint(int guidePoint)
            {
                this.guidePoint = guidePoint;
            }
            
            public System.SByte getGuideCase()
            {
                return guideCase;
            }
            
            public void  setGuideCase(System.SByte guideCase)
            {
                this.guideCase = guideCase;
            }
            
            public double getTG()
            {
                return tg;
            }
            
            public void  setTG(double tg)
            {
                this.tg = tg;
            }

            public override string ToString()
            {
                java.lang.StringBuffer text = new java.lang.StringBuffer("\nincidence info: \n edge = ");
                text.append(this.edge);
                text.append("\n\t inc vertex id = ");
                text.append(this.mainVertexId);
                text.append("\n\t attach point = ");
                text.append(this.attachPoint);
                text.append("\n\t guide point = ");
                text.append(this.guidePoint);
                text.append("\n\t tg (slope ration) = ");
                text.append(this.tg);
                text.append("\n\t edge case = ");
                text.append(com.tormera.modules.impl.nlayout.graph.edge.EdgeAttacher.getEdgeCaseName(this.guideCase));
                text.append("\n");
                return text.ToString();
            }
			
            /// <summary>
            /// edge and mainVertexId are set once in the constructor; the other four fields are
            /// filled by createInfoIfAttachIsValid before the info is returned.
            /// </summary>
            private com.tormera.modules.nlayout.graph.Edge edge;
            private com.tormera.modules.nlayout.identification.GraphElementId mainVertexId;
            private int attachPoint;
            private int guidePoint;
            private double tg;
            private System.SByte guideCase;
        }


        /// <summary>
        /// LineSegmentFilter whose checkCondition accepts segments at least minimalLength long;
        /// processCrossAttachCase2 uses it with delta.
        /// </summary>
        private sealed class MinimalLengthFilter : com.tormera.modules.nlayout.geometry.LineSegmentFilter
        {
            public readonly int minimalLength;
            public bool checkCondition(com.tormera.modules.nlayout.geometry.LineSegment segment)
            {
                return segment.getLength() >= this.minimalLength;
            }
            
            public MinimalLengthFilter(int i_minimalLength)
            {
                this.minimalLength = i_minimalLength;
            }
        }
    }
}
