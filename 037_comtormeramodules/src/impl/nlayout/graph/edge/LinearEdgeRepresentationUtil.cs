/*
 * Builds and edits edge bodies as chains of straight segments. The default body is a single guide
 * line, bend splits a segment at a new point, movePoint drags the joint between two segments, and
 * reduceBody trims the chain. After bend or movePoint, the body is merged by mergeOneLineSegments
 * and passed to the private a(Edge, bool), which runs reduceBody; when bend calls it, reduceBody
 * runs between separateSceleton and completeBody. reduceBody clips segments at the start and end
 * vertex boxes and cuts out the part between two crossing segments, restarting its scan after
 * every change because segment numbers shift.
 */
namespace com.tormera.modules.impl.nlayout.graph.edge {
    using System;
    using ArrayList = java.util.ArrayList;
    using Point = java.awt.Point;
    using Rectangle = java.awt.Rectangle;
    using com.tormera.modules.nlayout.geometry;
    using com.tormera.modules.nlayout.graph;
    using com.tormera.modules.nlayout.graph.edge;
    [com.ms.vjsharp.cor.JavaInterfaces(
         "1;com/tormera/modules/impl/nlayout/graph/edge/EdgeRepresentation;"
     )
    ]
    public class LinearEdgeRepresentationUtil : EdgeRepresentation {

        public virtual void validateSceleton(Edge edge) {
        }

        public virtual void calculateDefaultBody(SimpleEdge edge) {
            // A null edge gets no body.
            if (edge == null) {
                return;
            } //end if

            // The default body holds a single element, the guide line from
            // EdgeRepresentationAuxiliaryUtils.
            ArrayList bodyToSet = new ArrayList() ;
            bodyToSet.add(EdgeRepresentationAuxiliaryUtils.calculateGuideLine(
                edge));
            ((Edge)edge).setBody(bodyToSet);

        }

        /// <summary>
        /// Splits the first line segment (type 5) found at or after segmentNo at bendPoint. The old
        /// segment's out point moves to the bend, and a new segment from the old out point to the
        /// bend is inserted at the split segment's position.
        /// </summary>
        public virtual bool bend(Edge edge, Point bendPoint, int segmentNo) {
            LinearEdgeRepresentationUtil thisObj = this;
            // Null arguments, a negative segment number or an empty body make bend return false
            // without changing anything.
            if (edge == null||bendPoint == null||segmentNo < 0) {
                return false;
            } //end if

            SimpleEdgeBody edgeBody = edge.getBody();
            if (edgeBody == null||edgeBody.isEmpty()) {
                return false;
            } //end if

            EdgeSegment actionSegment = null;
            int actionSegmentNo = segmentNo;
            // Searches upward from segmentNo for the first segment of type 5. If none is found,
            // actionSegment is left at the last segment examined, or at null when segmentNo is
            // past the end, and the check below rejects it.
            for (int illegalSegmentNo = segmentNo; illegalSegmentNo < edgeBody.getSegmentsAmount(
                );
                    illegalSegmentNo ++) {
                actionSegment = edgeBody.getSegmentWithNo(illegalSegmentNo);
                if (actionSegment.getType() == 5) {
                    actionSegmentNo = illegalSegmentNo;
                    break;

                } //end if

            } //end for


            Debug.logMe("LinearEdgeRepresentationUtil(): \nedgeBody = \n" + edgeBody,
                false);
            Debug.logMe("\nsegmentNo = \n" + segmentNo, false);
            Debug.logMe("\nactionSegmentClaimant = \n" + actionSegment, false);
            if (actionSegment == null||actionSegment.getType() != 5) {
                return false;
            } //end if

            EdgeSegmentLine oldSegment = (EdgeSegmentLine)actionSegment;
            // Both segments get their own new Point instances, the new one from the old out point
            // to bendPoint and the old one with bendPoint as its out point, so the two meet at the
            // bend.
            EdgeSegmentLine newSegment = new EdgeSegmentLineImpl(new Point(oldSegment.
                 getOutPoint()), new Point(bendPoint));
            oldSegment.setOutPoint(new Point(bendPoint));
            // The new segment is inserted at actionSegmentNo, ahead of the old one, so the chain
            // runs old out point, bend, old in point.
            edgeBody.addSegment(actionSegmentNo, newSegment);

            // The edge's start or end is updated only if the inserted segment became the first
            // core segment or the shortened old one is still the last.
            EdgeSegment edgeStart = edgeBody.getFirstCoreSegment();
            EdgeSegment edgeEnd = edgeBody.getLastCoreSegment();
            if (edgeStart.Equals(newSegment)) {
                edge.updateStart();
            } //end if

            if (edgeEnd.Equals(oldSegment)) {
                edge.updateEnd();
            } //end if

            ((SimpleEdgeBodyImpl)edge.getBody()).mergeOneLineSegments();
            // Passing false makes a save the template, separate the skeleton, reduce, and then
            // complete the body from that template.
            thisObj.a(edge, false);

            Debug.logMe("LinearEdgeRepresentationUtil(): \nedgeBody (after) = \n" + edgeBody,
                false);

            return true;

        } //end bend()

        /// <summary>
        /// Segment movedElementNo - 1 gets actionPoint as its in point and segment movedElementNo
        /// gets it as its out point, so the two ends that met at that element follow it. Returns
        /// true if at least one of these segments was present and valid.
        /// </summary>
        public virtual bool movePoint(Edge edge, Point actionPoint, int movedElementNo) {
            LinearEdgeRepresentationUtil thisObj = this;
            if (edge == null||actionPoint == null||movedElementNo < 0) {
                return false;
            } //end if

            SimpleEdgeBody edgeBody = edge.getBody();
            if (edgeBody == null||edgeBody.isEmpty()) {
                return false;
            } //end if

            EdgeSegmentLine inSegment = (EdgeSegmentLine)edgeBody.getSegmentWithNo(movedElementNo - 1);

            EdgeSegmentLine outSegment = (EdgeSegmentLine)edgeBody.getSegmentWithNo(movedElementNo );

            bool wasUpdated = false;
            if (inSegment != null&&inSegment.isValid()) {
                inSegment.setInPoint(new Point(actionPoint));
                wasUpdated = true;

            } //end if

            if (outSegment != null&&outSegment.isValid()) {
                outSegment.setOutPoint(new Point(actionPoint));
                wasUpdated = true;

            } //end if


            EdgeSegment edgeStart = edgeBody.getFirstCoreSegment();
            EdgeSegment edgeEnd = edgeBody.getLastCoreSegment();
            // updateStart and updateEnd are called only when a moved segment is the first or last
            // core segment.
            if (edgeStart.Equals(inSegment)) {
                edge.updateStart();
            } //end if

            if (edgeEnd.Equals(outSegment)) {
                edge.updateEnd();
            } //end if

            ((SimpleEdgeBodyImpl)edge.getBody()).mergeOneLineSegments();
            // Passing true makes a run reduceBody on the body as it is, without separating the
            // skeleton.
            thisObj.a(edge, true);

            return wasUpdated;

        } //end movePoint()

        /// <summary>
        /// Passes repeat until one finds nothing to change; each change breaks out of both for
        /// loops, so the next pass restarts at segment 0 with fresh numbering.
        /// </summary>
        public virtual void reduceBody(Edge edge) {
            LinearEdgeRepresentationUtil thisObj = this;
            if (edge == null||edge.bodyIsEmpty()) {
                return;
            } //end if

            SimpleEdgeBody edgeBody = edge.getBody();

            // A null vertex box makes the private a(Rectangle, ...) return null, so that clip is
            // skipped.
            Rectangle startBorder = EdgeRepresentationAuxiliaryUtils.getVertexBox(edge.
                 getStart());
            Rectangle endBorder = EdgeRepresentationAuxiliaryUtils.getVertexBox(edge.
                 getEnd());
            bool reductionInterrupted = true;
            while (reductionInterrupted) {
                reductionInterrupted = false;

                for (int secondNo = 0; secondNo < edgeBody.getSegmentsAmount(); secondNo++) 
                        {
                    EdgeSegment actionSegment = edgeBody.getSegmentWithNo(secondNo);
                    // Only valid segments of type 5 are handled, here and in the inner loop.
                    if (actionSegment == null||!actionSegment.isValid()||actionSegment.
                             getType() != 5) {
                        continue;

                    } //end if

                    EdgeSegmentLineImpl secondSegment = (EdgeSegmentLineImpl)actionSegment;

                    // If this segment crosses the end vertex box away from its own ends, its in
                    // point moves to that crossing and removeSegments gets the range from secondNo
                    // + 1 to the last index.
                    Point testPoint = thisObj.a(endBorder, secondSegment,
                         true);
                    if (testPoint != null) {
                        secondSegment.setInPoint(new Point(testPoint ));
                        edgeBody.removeSegments(new LineSegment(secondNo + 1,
                            edgeBody.getSegmentsAmount() - 1));
                        reductionInterrupted = true;
                        break;
                    } //end if

                    // Likewise, a crossing of the start vertex box becomes the out point, and
                    // removeSegments gets the range from secondNo - 1 down to 0.
                    testPoint = thisObj.a(startBorder, secondSegment,
                         false);
                    if (testPoint != null) {
                        secondSegment.setOutPoint(new Point(testPoint ));
                        edgeBody.removeSegments(new LineSegment(secondNo - 1, 0));
                        reductionInterrupted = true;
                        break;
                    } //end if

                    // Later segments are tried from the last one back towards secondNo, so the
                    // crossing segment farthest along the chain is found first.
                    for (int firstNo = edgeBody.getSegmentsAmount() - 1; firstNo > secondNo;
                            firstNo--) {
                        actionSegment = edgeBody.getSegmentWithNo(firstNo);
                        if (actionSegment == null||!actionSegment.isValid()
                                ||actionSegment.getType() != 5)
                                {
                            continue;

                        } //end if

                        EdgeSegmentLineImpl firstSegment = (EdgeSegmentLineImpl)actionSegment;
                        Point intersectionPoint = EdgeRepresentationAuxiliaryUtils.getEdgeSegmentIntersectionUtil(
                             secondSegment, firstSegment, secondNo, firstNo);
                        if (intersectionPoint == null) {
                            continue;

                        } //end if

                        // The two crossing segments are joined at the intersection, and
                        // removeSegments gets the range between them, firstNo - 1 down to secondNo
                        // + 1.
                        secondSegment.setInPoint(new Point(intersectionPoint));
                        firstSegment.setOutPoint(new Point(intersectionPoint));
                        edgeBody.removeSegments(new LineSegment(firstNo - 1, secondNo
                             + 1));
                        reductionInterrupted = true;
                        break;

                    } //end for

                    if (reductionInterrupted) {
                        break;

                    } //end if

                } //end for
            } //end while


        } //end reduceBody()

        public virtual int getDefaultCoreSegmentsAmount() {
            return 1;

        } //end getDefaultCoreSegmentsAmount()

        /// <summary>
        /// When restrictMinLength is false, the template is saved and the skeleton separated before
        /// reduceBody, and the body is completed from that template afterwards.
        /// </summary>
        private void a(Edge edge, bool restrictMinLength) {
            ArrayList edgeTemplate = null;
            if (!restrictMinLength) {
                edgeTemplate = edge.getBody().getTemplate();
                edge.getBody().separateSceleton();

            } //end if

            reduceBody(edge);
            if (!restrictMinLength) {
                edge.getBody().completeBody(edgeTemplate);

            } //end if

        } //end a()

        /// <summary>
        /// Returns the point where segment crosses rect's border, or null. Intersections of its
        /// line with rect are kept only if they lie on the segment within a tolerance of 2 and
        /// pointDealsWithEnds rejects them. If one is left it is returned; with two or more, only
        /// the first two are used. The reference end is the out point when inPointTesting is true
        /// and the in point otherwise. If that end lies between the two crossings the second one is
        /// returned, otherwise the first.
        /// </summary>
        private Point a(Rectangle rect, EdgeSegmentLineImpl segment, bool inPointTesting)
                   {
            if (rect == null) {
                return null;

            } //end if

            PlaneLine segLine = new PlaneLine(segment.getOutPoint(), segment.getInPoint())
                ;
            ArrayList intersectionList = segLine.getIntersectionsWithRect(rect);
            if (intersectionList == null||intersectionList.size() == 0) {
                return null;

            } //end if


            int fault = 2;
            PlaneSegment segPlace = new PlaneSegment(segment.getOutPoint(), segment.getInPoint(
                ));


            int i;
            for (i = 0; i < intersectionList.size(); i++) {
                Point intersection = (Point)intersectionList.get(i);
                if (!segPlace.pointBelongToSegment(intersection, fault)||segment.
                         pointDealsWithEnds(intersection)) {
                    // remove(i --) removes the element and steps i back, so the element that moves
                    // into index i is not skipped.
                    intersectionList.remove(i --);

                } //end if

            } //end for

            if (intersectionList.size() == 0) {
                return null;

            } //end if


            bool onePoint = (intersectionList.size() == 1);
            Point firstIntersection = (Point)intersectionList.get(0);
            if (onePoint) {
                return firstIntersection;

            } //end if


            Point secondIntersection = (Point)intersectionList.get(1);
            Point actionPoint = (!inPointTesting) ? segment.getInPoint() : segment.getOutPoint(
                );
            if (PlaneSegment.pointBelongToSegment(actionPoint, firstIntersection,
                    secondIntersection, fault)) {
                return segment.pointDealsWithEnds(secondIntersection) ? null : secondIntersection;

            } //end if

            return segment.pointDealsWithEnds(firstIntersection) ? null : firstIntersection;

        } //end a()


        public override String ToString() {
            return "Linear";

        } //end toString()

        public LinearEdgeRepresentationUtil() {
        }


        [com.ms.vjsharp.cor.JavaThrownExceptions(
             "1;java/lang/CloneNotSupportedException;")
        ]
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        public virtual object MemberwiseClone() {
            // Returns the shallow copy from base.MemberwiseClone; the result of ObjectImpl.clone
            // is not kept.
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
    }
} //end namespace
