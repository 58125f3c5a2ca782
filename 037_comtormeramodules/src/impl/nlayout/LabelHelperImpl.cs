/*
 * Places the labels of one edge along its body so they avoid vertices, other edges' labels and
 * labels already placed for the same edge. positionLabels sorts the edge's labels into six static
 * lists by affixment group and edge-relative flag. It then runs placeLabels several times: from
 * the source end, from the target end, and outward both ways from the center of the longest line
 * segment. Each run reads the static segmentStart and segmentEnd set just before it, and writes
 * through the shared labelBox and placedLabels. All state is static and shared across instances,
 * and resetState empties it at the end of positionLabels.
 */
using System;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.edge;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.impl.nlayout.util.operation;

namespace com.tormera.modules.impl.nlayout
{
	public class LabelHelperImpl : LabelHelper
	{
		public LabelHelperImpl()
		{
		}
		/// <summary>
		/// The six lists split labels by affixment group (1 source, 2 target, anything else middle)
		/// and by edge-relative flag (true goes to an Up list, false to a Down list); each stays
		/// sorted by ordering number in group.
		/// </summary>
		private static java.util.ArrayList sourceUpLabels = new java.util.ArrayList();
		private static java.util.ArrayList middleUpLabels = new java.util.ArrayList();
		private static java.util.ArrayList targetUpLabels = new java.util.ArrayList();
		private static java.util.ArrayList sourceDownLabels = new java.util.ArrayList();
		private static java.util.ArrayList middleDownLabels = new java.util.ArrayList();
		private static java.util.ArrayList targetDownLabels = new java.util.ArrayList();
		/// <summary>
		/// Labels of the current edge that are already positioned; later candidates, including
		/// those of later runs for the same edge, are tested against them.
		/// </summary>
		private static java.util.ArrayList placedLabels = new java.util.ArrayList();
		/// <summary>
		/// Endpoints of the stretch the current placeLabels run walks along, set by positionLabels
		/// before each run.
		/// </summary>
		private static java.awt.Point segmentStart;
		private static java.awt.Point segmentEnd;
		private static double lineCotangent;
		/// <summary>
		/// True when the absolute value of lineCotangent is below 1; it picks whether labels are
		/// stacked along y or along x.
		/// </summary>
		private static bool mostlyVertical;
		/// <summary>
		/// Scratch rectangle holding the candidate box of the label being tried, reused for every
		/// attempt.
		/// </summary>
		private static java.awt.Rectangle labelBox = new java.awt.Rectangle();
		public virtual void positionLabels(Edge edge)
		{
			// Each early return comes before any static list is filled, so these paths need no
			// reset.
			if (edge == null)
			{
				return;
			}
			java.util.ArrayList labelsList = edge.getLabels();
			if (edge.bodyIsEmpty() || CollectionUtil.arrayIsEmpty(labelsList))
			{
				return;
			}
			Graph graph = ((GraphElement)edge).getParentGraph();
			if (graph == null)
			{
				return;
			}
			SimpleEdgeBody body = edge.getBody();
			java.util.List segments = CollectionUtil.getList(body.coreSegments());
			if (CollectionUtil.arrayIsEmpty(segments))
			{
				return;
			}
			for (int i = 0; i < labelsList.size(); i++)
			{
				Label label = (Label)labelsList.get(i);
				if (label == null)
				{
					continue;
				}
				// Edge-relative labels go to the Up lists and the rest to the Down lists, which
				// placeLabels walks as its first and second iterator.
				bool edgeRelative = label.getEdgeRelativePositioning();
				if (label.getAffixmentGroup() == 1)
				{
					LabelHelperImpl.insertIntoOrderedList(!edgeRelative ? 
						LabelHelperImpl.sourceDownLabels : LabelHelperImpl.sourceUpLabels, label);
				}
				else if (label.getAffixmentGroup() == 2)
				{
					LabelHelperImpl.insertIntoOrderedList(!edgeRelative ? 
						LabelHelperImpl.targetDownLabels : LabelHelperImpl.targetUpLabels, label);
				}
				else
				{
					LabelHelperImpl.insertIntoOrderedList(!edgeRelative ? 
						LabelHelperImpl.middleDownLabels : LabelHelperImpl.middleUpLabels, label);
				}
			}
			// Source labels run from the first segment's out point toward its in point; with a
			// single segment the run stops at the center, leaving the other half to the target
			// run.
			EdgeSegmentLine firstSegment = (EdgeSegmentLine)segments.get(0);
			LabelHelperImpl.segmentStart = firstSegment.getOutPoint();
			LabelHelperImpl.segmentEnd = firstSegment.getInPoint();
			if (segments.size() == 1)
			{
				LabelHelperImpl.segmentEnd = GraphicalUtil.center(LabelHelperImpl.segmentStart, LabelHelperImpl.segmentEnd);
			}
			LabelHelperImpl.placeLabels(edge, LabelHelperImpl.sourceUpLabels.iterator(), LabelHelperImpl.sourceDownLabels.iterator());
			EdgeSegmentLine lastSegment = (EdgeSegmentLine)segments.get(segments.size() - 1);
			LabelHelperImpl.segmentStart = lastSegment.getInPoint();
			LabelHelperImpl.segmentEnd = lastSegment.getOutPoint();
			if (segments.size() == 1)
			{
				LabelHelperImpl.segmentEnd = GraphicalUtil.center(LabelHelperImpl.segmentStart, LabelHelperImpl.segmentEnd);
			}
			// Target labels start at the last segment's in point and are taken back to front, so
			// the last-ordered label is tried nearest that end.
			LabelHelperImpl.placeLabels(edge, CollectionUtil.getBackIterator(LabelHelperImpl.targetUpLabels), CollectionUtil.getBackIterator(LabelHelperImpl.targetDownLabels));
			EdgeSegmentLine longestLineSegment = body.getLongestLineSegment();
			// Middle labels start at the center of the longest line segment: the second half of
			// each middle list walks toward its in point, the first half, reversed, toward its out
			// point. With five Up labels upHalf is 2, so indices 2 to 4 go one way and 1 down to 0
			// the other.
			LabelHelperImpl.segmentStart = GraphicalUtil.center(longestLineSegment.getOutPoint(), longestLineSegment.getInPoint());
			LabelHelperImpl.segmentEnd = longestLineSegment.getInPoint();
			// With one segment the run is cut back through GraphicalUtil.inPoint with factor 0.8
			// instead of reaching the segment end.
			if (segments.size() == 1)
			{
				LabelHelperImpl.segmentEnd = GraphicalUtil.inPoint(LabelHelperImpl.segmentStart, 
					LabelHelperImpl.segmentEnd, 0.8);
			}
			int upHalf = LabelHelperImpl.middleUpLabels.size() / 2;
			int downHalf = LabelHelperImpl.middleDownLabels.size() / 2;
			LabelHelperImpl.placeLabels(edge, CollectionUtil.getPartialIterator(LabelHelperImpl.middleUpLabels, 
				upHalf, LabelHelperImpl.middleUpLabels.size() - 1), 
				CollectionUtil.getPartialIterator(LabelHelperImpl.middleDownLabels, downHalf, LabelHelperImpl.middleDownLabels.size() - 1
				));
			LabelHelperImpl.segmentEnd = longestLineSegment.getOutPoint();
			if (segments.size() == 1)
			{
				LabelHelperImpl.segmentEnd = GraphicalUtil.inPoint(LabelHelperImpl.segmentStart, 
					LabelHelperImpl.segmentEnd, 0.8);
			}
			LabelHelperImpl.placeLabels(edge, CollectionUtil.getPartialIterator(LabelHelperImpl.middleUpLabels, upHalf - 1, 0), 
				CollectionUtil.getPartialIterator(LabelHelperImpl.middleDownLabels, downHalf - 1, 
				0));
			// Clears all static lists and fields so the next edge starts with empty lists and no
			// placed labels.
			LabelHelperImpl.resetState();
		}
		/// <summary>
		/// Tries each label at points from a PlaneSegmentStepper with step argument 8 between
		/// segmentStart and segmentEnd, first all up labels, then all down labels, until both
		/// iterators run out.
		/// </summary>
		private static void placeLabels(Edge edge, java.util.Iterator labelsUpIterator, java.util.Iterator labelsDownIterator)
		{
			java.awt.Rectangle wholeArea = new java.awt.Rectangle(0, 0, int.MaxValue, int.MaxValue);
			// Obstacles are the parent graph's vertices and the labels of other edges, filtered
			// against a rectangle from (0,0) spanning int.MaxValue each way.
			java.util.ArrayList restrictedBoxes = LabelHelperImpl.collectRestrictedBoxes(((GraphElement)edge).getParentGraph(), ((GraphElement)edge).getId(), wholeArea);
			LabelHelperImpl.lineCotangent = new PlaneLine(LabelHelperImpl.segmentStart, LabelHelperImpl.segmentEnd).ctgPHY();
			LabelHelperImpl.mostlyVertical = Math.Abs(LabelHelperImpl.lineCotangent) >= 1 == false;
			PlaneSegmentStepper stepper = new PlaneSegmentStepper(
				LabelHelperImpl.segmentStart, LabelHelperImpl.segmentEnd, 8);
			java.util.ArrayList upPoints = new java.util.ArrayList();
			java.util.ArrayList downPoints = new java.util.ArrayList();
			while (stepper.hasNext())
			{
				java.awt.Point stepPoint = (java.awt.Point)stepper.next();
				upPoints.add(stepPoint);
				// Down points are separate copies because both loops move their points in place.
				downPoints.add(new java.awt.Point(stepPoint));
			}
			int upIndex = 0;
			int downIndex = 0;
			Label upLabel = LabelHelperImpl.nextLabel(labelsUpIterator);
			Label downLabel = LabelHelperImpl.nextLabel(labelsDownIterator);
			java.util.ArrayList intersections = new java.util.ArrayList();
			for (int i = 1; upLabel != null; i++)
			{
				intersections.clear();
				java.awt.Point upPoint = (java.awt.Point)upPoints.get(upIndex);
				LabelHelperImpl.computeLabelBox(upPoint, upLabel);
				LabelHelperImpl.collectIntersectingBoxes(restrictedBoxes, intersections);
				// Once the attempt count passes 150 times the number of step points, intersections
				// are ignored and the label is placed where it stands; with 10 points, every
				// attempt after the 1500th places its label at once.
				if (i > upPoints.size() * 150)
				{
					intersections.clear();
				}
				if (intersections.size() == 0)
				{
					LabelHelperImpl.placedLabels.add(upLabel);
					upLabel.setPosition(LabelHelperImpl.labelBox.x, LabelHelperImpl.labelBox.y);
					upLabel.calculateRotation(LabelHelperImpl.segmentStart, LabelHelperImpl.segmentEnd);
				}
				// Placed or not, the tried point is pushed away by the label's size plus 3, so
				// when the index cycles back to it the next candidate lies further out; up labels
				// move toward smaller y, down labels toward larger y.
				if (LabelHelperImpl.mostlyVertical)
				{
					upPoint.y = upPoint.y - (upLabel.getHeight() + 3);
				}
				else
				{
					// Horizontally the push goes toward the side of the point where the label's
					// current X lies.
					upPoint.x = upPoint.x + (
						upLabel.getX() >= upPoint.x ? 1 : -1) * (upLabel.getWidth() + 3);
				}
				if (intersections.size() == 0)
				{
					// A label advances only after a successful placement; a blocked label is
					// retried at the next point.
					upLabel = LabelHelperImpl.nextLabel(labelsUpIterator);
				}
				// The index wraps around, so points are reused with their pushed positions.
				upIndex = (upIndex + 1) % upPoints.size();
			}
			for (int i = 1; downLabel != null; i++)
			{
				intersections.clear();
				java.awt.Point downPoint = (java.awt.Point)downPoints.get(downIndex);
				LabelHelperImpl.computeLabelBox(downPoint, downLabel);
				LabelHelperImpl.collectIntersectingBoxes(restrictedBoxes, intersections);
				if (i > downPoints.size() * 150)
				{
					intersections.clear();
				}
				if (intersections.size() == 0)
				{
					LabelHelperImpl.placedLabels.add(downLabel);
					downLabel.setPosition(LabelHelperImpl.labelBox.x, LabelHelperImpl.labelBox.y);
					downLabel.calculateRotation(LabelHelperImpl.segmentStart, LabelHelperImpl.segmentEnd);
				}
				if (LabelHelperImpl.mostlyVertical)
				{
					downPoint.y = downPoint.y + (downLabel.getHeight() + 3);
				}
				else
				{
					downPoint.x = downPoint.x + (
						downLabel.getX() >= downPoint.x ? 1 : -1) * (downLabel.getWidth() + 3);
				}
				if (intersections.size() == 0)
				{
					downLabel = LabelHelperImpl.nextLabel(labelsDownIterator);
				}
				downIndex = (downIndex + 1) % downPoints.size();
			}
		}
		/// <summary>
		/// Sets labelBox for a label at point, leaving a gap of 3 from the line. mainCoordinate and
		/// crossCoordinate are the point's two coordinates chosen by mostlyVertical; the cross
		/// position ends up as y for mostly vertical lines and as x otherwise.
		/// </summary>
		private static void computeLabelBox(java.awt.Point point, Label label)
		{
			int mainCoordinate = BoxInfo.getPointCoordinate(point, LabelHelperImpl.mostlyVertical);
			int crossCoordinate = BoxInfo.getPointCoordinate(point, !LabelHelperImpl.mostlyVertical);
			int dx = LabelHelperImpl.segmentEnd.x - LabelHelperImpl.segmentStart.x;
			int dy = LabelHelperImpl.segmentEnd.y - LabelHelperImpl.segmentStart.y;
			int mainPosition = 0;
			int crossPosition = 0;
			// Lines whose dx and dy have opposite signs, and horizontal lines: edge-relative
			// labels sit back from the point by their full size on both axes, others start at the
			// point past the gap.
			if (GraphicalUtil.sign(dx) * GraphicalUtil.sign(dy) < 0 || 
				dy == 0)
			{
				if (label.getEdgeRelativePositioning())
				{
					mainPosition = mainCoordinate - BoxInfo.getPointCoordinate(label.getWidth(), 
						label.getHeight(), LabelHelperImpl.mostlyVertical);
					crossPosition = crossCoordinate - 3 - BoxInfo.getPointCoordinate(label.getWidth(), 
						label.getHeight(), !LabelHelperImpl.mostlyVertical);
				}
				else
				{
					mainPosition = mainCoordinate;
					crossPosition = crossCoordinate + 3;
				}
			}
			else
			{
				// Otherwise shift and direction pick the offsets. For a mostly vertical line shift
				// is 0 and direction -1, so an edge-relative label keeps main at the point and
				// gets cross = crossCoordinate - 3 minus its cross size, while other labels move
				// back by their main size and get cross = crossCoordinate + 3.
				int shift = LabelHelperImpl.mostlyVertical ? 0 : 1;
				int direction = LabelHelperImpl.mostlyVertical ? -1 : 1;
				if (label.getEdgeRelativePositioning())
				{
					mainPosition = mainCoordinate - shift * BoxInfo.getPointCoordinate(label.getWidth(), 
						label.getHeight(), LabelHelperImpl.mostlyVertical);
					crossPosition = crossCoordinate + 3 * direction - (1 - shift) * 
						BoxInfo.getPointCoordinate(label.getWidth(), label.getHeight(), 
						!LabelHelperImpl.mostlyVertical);
				}
				else
				{
					mainPosition = mainCoordinate - (1 - shift) * BoxInfo.getPointCoordinate(
						label.getWidth(), label.getHeight(), LabelHelperImpl.mostlyVertical);
					crossPosition = crossCoordinate - 3 * direction - shift * BoxInfo.getPointCoordinate(
						label.getWidth(), label.getHeight(), !LabelHelperImpl.mostlyVertical);
				}
			}
			LabelHelperImpl.labelBox.x = !LabelHelperImpl.mostlyVertical ? crossPosition : mainPosition;
			LabelHelperImpl.labelBox.y = LabelHelperImpl.mostlyVertical ? crossPosition : mainPosition;
			LabelHelperImpl.labelBox.width = label.getWidth();
			LabelHelperImpl.labelBox.height = label.getHeight();
		}
		/// <summary>
		/// Appends to the second list every obstacle box and every placed label's bounds that
		/// intersect labelBox; an empty result means the candidate spot is free.
		/// </summary>
		private static void collectIntersectingBoxes(java.util.ArrayList restrictedAreaBoxes, java.util.ArrayList restrictedAreaBoxes4VirtualLabels)
		{
			for (int i = 0; i < restrictedAreaBoxes.size(); i++)
			{
				java.awt.Rectangle restrictedBox = (java.awt.Rectangle)restrictedAreaBoxes.get(i);
				if (BoxInfo.boxesIntersect(LabelHelperImpl.labelBox, restrictedBox))
				{
					restrictedAreaBoxes4VirtualLabels.add(restrictedBox);
				}
			}
			for (int i = 0; i < LabelHelperImpl.placedLabels.size(); i++)
			{
				java.awt.Rectangle placedBox = ((Label)LabelHelperImpl.placedLabels.get(i)).getBounds();
				if (BoxInfo.boxesIntersect(LabelHelperImpl.labelBox, placedBox))
				{
					restrictedAreaBoxes4VirtualLabels.add(placedBox);
				}
			}
		}
		/// <summary>
		/// Null marks an exhausted iterator and ends the matching loop in placeLabels.
		/// </summary>
		private static Label nextLabel(java.util.Iterator iterator)
		{
			if (iterator.hasNext())
			{
				return (Label)iterator.next();
			}
			return null;
		}
		/// <summary>
		/// Gathers the bounds of the graph's child vertices and of the labels on every simple and
		/// semi edge except the one with edgeId, keeping those that intersect the third argument.
		/// The current edge's own labels are left out here and are checked through placedLabels
		/// instead.
		/// </summary>
		private static java.util.ArrayList collectRestrictedBoxes(Graph graph, GraphElementId edgeId, java.awt.Rectangle portionRestrictedOffered
			)
		{
			java.util.ArrayList boxes = new java.util.ArrayList();
			java.util.ArrayList vertices = graph.getChildren(((GraphElement)graph).getId());
			for (int i = 0; i < vertices.size(); i++)
			{
				java.awt.Rectangle vertexBox = ((GraphElement)(Vertex)vertices.get(i)).getBounds();
				if (BoxInfo.boxesIntersect(vertexBox, portionRestrictedOffered))
				{
					boxes.add(vertexBox);
				}
			}
			java.util.Iterator edgesAndLabelsOffered = new Iterators(graph.simpleEdges(), 
				graph.semiEdges());
			while (edgesAndLabelsOffered.hasNext())
			{
				Edge edge = (Edge)edgesAndLabelsOffered.next();
				if (edgeId.Equals(((GraphElement)edge).getId()))
				{
					continue;
				}
				java.util.ArrayList edgeLabels = edge.getLabels();
				if (CollectionUtil.arrayIsEmpty(edgeLabels))
				{
					continue;
				}
				for (int i = 0; i < edgeLabels.size(); i++)
				{
					java.awt.Rectangle labelBounds = ((Label)edgeLabels.get(i)).getBounds();
					if (BoxInfo.boxesIntersect(labelBounds, portionRestrictedOffered))
					{
						boxes.add(labelBounds);
					}
				}
			}
			return boxes;
		}
		/// <summary>
		/// Inserts before the first label whose ordering number is equal or greater, so among
		/// equals the newest comes first: inserting 3 into [1, 3, 5] gives [1, 3 new, 3, 5]; with
		/// no such label it is appended.
		/// </summary>
		private static void insertIntoOrderedList(java.util.ArrayList labels, Label newLabel)
		{
			int orderingNo = newLabel.getOrderingNoInGroup();
			int i;
			for (i = 0; i < labels.size(); i++)
			{
				Label existingLabel = (Label)labels.get(i);
				if (existingLabel.getOrderingNoInGroup() >= orderingNo)
				{
					break;
				}
			}
			if (i == labels.size())
			{
				labels.add(newLabel);
				return;
			}
			labels.add(i, newLabel);
		}
		private static void resetState()
		{
			LabelHelperImpl.sourceUpLabels.clear();
			LabelHelperImpl.middleUpLabels.clear();
			LabelHelperImpl.targetUpLabels.clear();
			LabelHelperImpl.sourceDownLabels.clear();
			LabelHelperImpl.middleDownLabels.clear();
			LabelHelperImpl.targetDownLabels.clear();
			LabelHelperImpl.placedLabels.clear();
			LabelHelperImpl.segmentStart = null;
			LabelHelperImpl.segmentEnd = null;
			LabelHelperImpl.lineCotangent = 0;
			LabelHelperImpl.mostlyVertical = false;
			LabelHelperImpl.labelBox.setLocation(0, 0);
			LabelHelperImpl.labelBox.setSize(0, 0);
		}
	}
}
