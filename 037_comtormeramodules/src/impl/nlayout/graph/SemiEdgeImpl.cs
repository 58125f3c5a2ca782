/*
 * Models an edge whose two ends may each be a vertex or another edge, where an edge end is cast to
 * SimpleEdge. The constructor records which ends are vertices, and those flags select every later
 * routing path. When one end is a vertex, the body is built by adding a temporary dummy vertex and
 * a temporary SimpleEdgeImpl to the parent graph, letting that edge compute its own default body,
 * copying the result, and deleting the dummy's star again. Edge ends are located with an
 * EdgeSegmentActor walked over the other edge's segments to find the nearest point. Both body
 * rebuilding and end updating bracket their work with getTemplate/separateSceleton before and
 * completeBody after.
 */
namespace com.tormera.modules.impl.nlayout.graph
{
    using System;
    using com.tormera.modules.nlayout.geometry;
    using com.tormera.modules.nlayout.graph;
    using com.tormera.modules.nlayout.graph.edge;
    using com.tormera.modules.nlayout.identification;
    using Point = java.awt.Point;
    using Rectangle = java.awt.Rectangle;
    using Dimension = java.awt.Dimension;
    using ArrayList = java.util.ArrayList;
    using Iterator = java.util.Iterator;

    //--------------------------------------------------------------------------------
    /// <stereotype>  source-file  </stereotype>
    /// <summary>  SemiEdgeImpl is a class, which implements interface SemiEdge </summary>
    //--------------------------------------------------------------------------------
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/SemiEdge;")]
    public class SemiEdgeImpl : EdgeImpl, SemiEdge
    {
        /// <summary>
        /// Both flags are computed once, in the constructor, from GraphUtil.isVertex, and are never
        /// reassigned afterwards; they decide between the fake-edge routing path and the
        /// projection-onto-an-edge path.
        /// </summary>
        private bool _myStartIsVertex; // = false;
        private bool _myEndIsVertex; // = false;

        //----------------------------------------
        /// <summary>  Constructor </summary>
        //----------------------------------------
        public SemiEdgeImpl(GraphElementId id, GraphElement incidentStart, GraphElement incidentEnd) : this(id, incidentStart, incidentEnd, (ArrayList) null)
        {
        }

        //------------------------------------
        /// <summary>  Constructor </summary>
        //------------------------------------
        public SemiEdgeImpl(GraphElementId id, GraphElement incidentStart, GraphElement incidentEnd, ArrayList body)
            : base(id, incidentStart, incidentEnd, body)
        {
            _myStartIsVertex = false;
            _myEndIsVertex = false;
            // These are evaluated after the base constructor has run, so they read the inherited
            // myStart and myEnd.
            _myStartIsVertex = GraphUtil.isVertex(myStart);
            _myEndIsVertex = GraphUtil.isVertex(myEnd);
        }

        //---------------------------------------------------------------------
        /// <summary>  Semi edge is valid and not connected to vertices by both ends. </summary>
        //---------------------------------------------------------------------
        public override bool isSemi()
        {
            // Example: valid with both ends vertices gives false; valid with one vertex end and
            // one edge end gives true; valid with neither end a vertex also gives true; invalid
            // always gives false.
            bool isValid = base.isValid();
            return isValid && !(_myStartIsVertex && _myEndIsVertex);
        }


        //================================================
        /// <summary>  start is vertex or not </summary>
        //================================================
        public virtual bool startIsVertex()
        {
            return _myStartIsVertex;
        }


        //================================================
        /// <summary>  end is vertex or not </summary>
        //================================================
        public virtual bool endIsVertex()
        {
            return _myEndIsVertex;
        }


        // Coping

        //-------------------------------------------------------
        /// <summary>  Returns copy of element </summary>
        /// <returns>   GraphElement
        /// </returns>
        //-------------------------------------------------------
        public override GraphElement getCopy()
        {
            // The copy keeps the same incident start and end elements as this edge.
            return getCopyWithObjects(myStart, myEnd);
        }


        //===============================================================
        /// <summary>  Returns copy of element with specified objects </summary>
        /// <returns>   a copy
        /// </returns>
        //===============================================================
        public virtual SemiEdge getCopyWithObjects(GraphElement incidentStart, GraphElement incidentEnd)
        {
            // The copy gets the same id, and the body is passed through getStructureCopy only when
            // it is non-null. The new constructor recomputes the vertex flags from the given
            // elements, so passing elements of a different kind changes which ends count as
            // vertices.
            SemiEdge copy = new SemiEdgeImpl(getId(), incidentStart, incidentEnd, myBody != null?myBody.getStructureCopy():null);

            // in addition to constructor

            copy.setDirection(getDirection());
            copy.setDirected(isDirected());
            // Attach permissions go through getCopy when present, while representation and data
            // are handed over as the same references.
            copy.setStartAttachPermission(myStartAttachPermission != null?myStartAttachPermission.getCopy():null);
            copy.setEndAttachPermission(myEndAttachPermission != null?myEndAttachPermission.getCopy():null);
            copy.setRepresentation(myRepresentation);
            copy.setData(getData());

            // Labels are rebuilt on the copy from this edge's label infos rather than assigned
            // directly.
            copy.scanLabels(getLabelsInfos());

            return copy;
        }


        //------------------------------
        /// <summary>  Updates body </summary>
        //------------------------------
        public override void  calculateDefaultBody()
        {
            // get me into the structe
            SemiEdgeImpl semi = this;

            // selfish edge assumption

            if (!isSemi())
                return ;

            // the belongin graph
            Graph fromGraph = getParentGraph();

            // get template
            ArrayList template = null;

            // The template is read before separateSceleton is called and is reapplied by
            // completeBody once the new body is set at the end.
            if (myBody != null)
            {
                template = myBody.getTemplate();
                myBody.separateSceleton();
            }

            // proect start and end

            ArrayList newBody;

            // The start is tested first. Both ends being vertices cannot reach this point, because
            // isSemi returned false above, so at most one branch has a vertex end.
            if (_myStartIsVertex)
            {
                newBody = semi.projectAttachment(fromGraph, true);
            }
            else if (_myEndIsVertex)
            {
                newBody = semi.projectAttachment(fromGraph, false);
            }
            else
            {
                // Reached when neither end is a vertex; projectNonsemiAttachments returns null,
                // and that null becomes the new body.
                newBody = semi.projectNonsemiAttachments();
            }

            setBody(newBody);
            if (template != null)
                myBody.completeBody(template);
        }

        //============================================================
        /// <summary>  Performs the projection </summary>
        //============================================================
        private ArrayList projectAttachment(Graph fromGraph, bool startIsVertex)
        {
            // get me into the structe
            SemiEdgeImpl semi = this;

            // newBody is a result of the projection
            ArrayList newBody;

            // obtain "connection" point -- either Point or small Rectangle
            Vertex savedVertexPos = semi.obtainRepresentativeVertex();

            // temporally save this position
            fromGraph.addDummyVertex(savedVertexPos);

            // create an internal simple edge

            SimpleEdge fake;

            // The fake edge always runs from the vertex end toward the dummy vertex, which keeps
            // the edge's own start-to-end direction.
            if (startIsVertex)
                fake = new SimpleEdgeImpl(null, (Vertex) myStart, savedVertexPos);
            else
                fake = new SimpleEdgeImpl(null, savedVertexPos, (Vertex) myEnd);

            // The dummy edge is registered in the graph before its default body is computed, and
            // the structure copy of that body is taken before deleteStar removes the dummy vertex
            // by its id.
            fromGraph.addDummyEdge(fake);
            fake.calculateDefaultBody();

            // the answer
            newBody = fake.getBody().getStructureCopy();

            // destroy internal structures
            fromGraph.deleteStar(savedVertexPos.getId());
            // The returned list is the copy of the fake edge's body, and becomes this edge's body
            // through setBody in calculateDefaultBody.
            return newBody;
        }

        //==================================================
        /// <summary>  Returns an empty structure </summary>
        //==================================================
        private ArrayList projectNonsemiAttachments()
        {
            return null;
        }

        //----------------------------------------
        /// <summary>  Update body </summary>
        //----------------------------------------
        public override void  updateBody(ArrayList newBody)
        {
            // Labels and adornments are repositioned after every body replacement, so they follow
            // the new geometry.
            setBody(newBody);
            positionLabels();
            positionAdornments();
        }


        //-------------------------------------
        /// <summary>  Updates Points </summary>
        //-------------------------------------
        public override void  updateEnds()
        {
            // Both ends are updated. updateStart and updateEnd below select a single end through
            // the same method.
            updateSomeEnds(true, true);
        }


        public override void  updateStart()
        {
            updateSomeEnds(true, false);
        }


        public override void  updateEnd()
        {
            updateSomeEnds(false, true);
        }


        public virtual void  updateSomeEnds(bool updateStart, bool updateEnd)
        {
            // get me into the structe
            SemiEdgeImpl semi = this;

            // Invalid edges are left untouched.
            if (!isValid())
                return ;

            // Example: a null body or a body with 0 or 1 core segments cannot be adjusted end by
            // end, so the whole body is rebuilt; calculateDefaultBody then returns early for
            // non-semi edges.
            if (myBody == null || myBody.getCoreSegmentsAmount() <= 1)
            {
                calculateDefaultBody();
                return ;
            }

            // The template is captured first, the skeleton is separated, the chosen ends are
            // moved, and then completeBody restores the template.
            ArrayList template = myBody.getTemplate();
            myBody.separateSceleton();
            if (updateStart)
                semi.updateEndInternal(true, _myStartIsVertex);
            if (updateEnd)
                semi.updateEndInternal(false, _myEndIsVertex);

            myBody.completeBody(template);
            positionLabels();
        }

        //================================================================================
        /// <summary>  Updates one end </summary>
        /// <param name="start">start
        /// </param>
        //================================================================================
        private void  updateEndInternal(bool start, bool updateOnlyTheEnd)
        {
            // get me into the structe
            SemiEdgeImpl semi = this;

            // obtain "connection" point -- either Point or small Rectangle
            Vertex savedVertexPos = semi.obtainRepresentativeVertex(start);
            // A null here means the body has no first or last core segment, and in that case
            // nothing changes.
            if (savedVertexPos == null)
                return ;

            // the belonging graph
            Graph belongingGraph = getParentGraph();

            // temporally save this position
            belongingGraph.addDummyVertex(savedVertexPos);

            // get needed segment (either first or last ;
            EdgeSegmentLine seg;
            // The start end works on the first core segment and the end end on the last; the cast
            // requires an EdgeSegmentLine.
            if (start)
                seg = (EdgeSegmentLine) myBody.getFirstCoreSegment();
            else
                seg = (EdgeSegmentLine) myBody.getLastCoreSegment();


            // Vertex end: a fake SimpleEdgeImpl between the vertex and the dummy point computes a
            // default route, and only its attachment point is copied.
            if (updateOnlyTheEnd)
            {
                // create an internal simple edge

                SimpleEdgeImpl fake;

                if (start)
                    fake = new SimpleEdgeImpl(null, (Vertex) myStart, savedVertexPos, (ArrayList) null);
                else
                    fake = new SimpleEdgeImpl(null, savedVertexPos, (Vertex) myEnd, (ArrayList) null);

                belongingGraph.addDummyEdge(fake);
                fake.calculateDefaultBody();

                EdgeSegmentLine fakeSeg = null;

                // For the start, the fake edge's first-segment out point becomes this edge's
                // first-segment out point; for the end, its last-segment in point becomes this
                // edge's last-segment in point.
                if (start)
                {
                    fakeSeg = (EdgeSegmentLine) fake.getBody().getFirstCoreSegment();
                    seg.setOutPoint(fakeSeg.getOutPoint());
                }
                else
                {
                    fakeSeg = (EdgeSegmentLine) fake.getBody().getLastCoreSegment();
                    seg.setInPoint(fakeSeg.getInPoint());
                }
            }
            else
            {
                // Edge end: the far point of the end segment is projected onto the incident edge.
                // Example: for the start, the first segment's in point is projected onto myStart
                // and the result becomes its out point. A null projection leaves the segment
                // unchanged.
                Point p = null;

                if (start)
                {
                    // Casting myStart to SimpleEdge requires a non-vertex end to be a SimpleEdge;
                    // any other type throws InvalidCastException here.
                    p = semi.PreciseProjectPoint((SimpleEdge) myStart, savedVertexPos.getPositionTo(null));
                    if (p != null)
                        seg.setOutPoint(p);
                }
                else
                {
                    p = semi.PreciseProjectPoint((SimpleEdge) myEnd, savedVertexPos.getPositionTo(null));
                    if (p != null)
                        seg.setInPoint(p);
                }
            }

            // destroy internal structures
            belongingGraph.deleteStar(savedVertexPos.getId());
        }

        //============================================================
        /// <summary>  Obtains representative vertex(vertex or point) </summary>
        //============================================================
        private Vertex obtainRepresentativeVertex()
        {
            // get me into the structe
            SemiEdgeImpl semi = this;

            // r is the vertex end (start when the start is a vertex, otherwise end), and nonsemi
            // is the opposite end treated as a SimpleEdge.
            Vertex r = (!_myStartIsVertex)?(Vertex) myEnd:(Vertex) myStart;
            SimpleEdge nonsemi = (!_myStartIsVertex)?(SimpleEdge) myStart:(SimpleEdge) myEnd;
            Rectangle bounds = (r != null)?r.getBounds():null;
            // Example: vertex bounds (10, 20, 40, 30) give the center (30, 35), which is projected
            // onto the other edge. A missing bounds or a null projection falls back to (0, 0).
            Point zeroPoint = new Point(0, 0);
            Point p = zeroPoint;
            if (bounds != null)
            {
                // Integer division rounds the center down, so a width of 41 yields a half-width of
                // 20.
                p = semi.PreciseProjectPoint(nonsemi, new Point(bounds.x + bounds.width / 2, bounds.y + bounds.height / 2));
                if (p == null)
                    p = zeroPoint;
            }

            // no designated representation exist -- will have to "manually" cretae a new one, but not return null
            return new VertexImpl(null, new Point(p), new Dimension(0, 0));
        }

        //============================================================
        /// <summary>  Obtains "connection" point(single point because of non being vertices) </summary>
        //============================================================
        private Vertex obtainRepresentativeVertex(bool start)
        {
            Point p = null;

            if (start)
            {
                // Start uses the in point of the first core segment, which is the segment's far
                // point from this edge's start.
                EdgeSegmentLine seg = (EdgeSegmentLine) myBody.getFirstCoreSegment();
                if (seg != null)
                    p = seg.getInPoint();
            }
            else
            {
                // End uses the out point of the last core segment, the point farthest from this
                // edge's end within that segment.
                EdgeSegmentLine seg = (EdgeSegmentLine) myBody.getLastCoreSegment();
                if (seg != null)
                    p = seg.getOutPoint();
            }

            // The point is wrapped in a 1x1 vertex with a null id, so it can be added to the graph
            // as a dummy.
            return (p != null)?new VertexImpl(null, p, new Dimension(1, 1)):null;
        }

        //=========================================================
        /// <summary>  Finds ClosestPoint to the source vertex </summary>
        //=========================================================
        private Point PreciseProjectPoint(SimpleEdge edge, Point start)
        {
            // A null edge yields null, which callers treat as "leave unchanged" or as the (0, 0)
            // fallback.
            if (edge == null)
                return null;

            // An empty body is computed once, and if it is still empty the method gives up with
            // null.
            if (edge.bodyIsEmpty())
                edge.calculateDefaultBody();

            if (edge.bodyIsEmpty())
                return null;

            // create an actor

            EdgeSegmentActor actor = new SemiEdgeImplAnonymousInnerClassHelper(this, edge, start);

            // let him walks through the structure

            edge.getBody().processSegments(actor);
            // The result is the actor's running best point. It stays null if no segment passed
            // checkCondition and isValid.
            return (Point) actor.getResult();
        }

        //==================================================================
        /// <summary>  Calculates the closest point on edgeSegment
        /// to "sourcePoint" </summary>
        //==================================================================
        private double CalculateClosestPoint(Point sourcePoint, EdgeSegmentLine edgeSegment, Point closestPoint)
        {
            // The segment runs from the out point to the in point. calculateClosestPointOnSegment
            // fills closestPoint and returns the distance, which the actor compares.
            PlaneSegment pl = new PlaneSegment(edgeSegment.getOutPoint(), edgeSegment.getInPoint());
            return pl.calculateClosestPointOnSegment(sourcePoint, closestPoint);
        }

        //-----------------------------------------------
        /// <summary>  Internal edge segment actor </summary>
        //-----------------------------------------------
        [com.ms.vjsharp.cor.InnerAttribute, com.ms.vjsharp.cor.JavaFlags(32), com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/edge/EdgeSegmentActor;")]
        public class SemiEdgeImplAnonymousInnerClassHelper : EdgeSegmentActor
        {
            /// <summary>
            /// Keeps the point to project and the target edge, and starts with no best point.
            /// </summary>
            public SemiEdgeImplAnonymousInnerClassHelper(SemiEdgeImpl enclosingInstance, SimpleEdge edge, Point start)
            {
                this.enclosingInstance = enclosingInstance;
                this.actStart = start;
                this.edge = edge;
                this.myInternalCurClosestPoint = null;
                // The minimum starts at Int32.MaxValue, so the first valid segment always becomes
                // the best.
                this.myInternalCurMinDistance = System.Int32.MaxValue;
                // The first and last core segments are captured once here, so that
                // filterResultPoint can recognise the end segments by Equals.
                this.firstLine = (this.edge.getBody() != null)?(EdgeSegmentLine) this.edge.getBody().getFirstCoreSegment():null;
                this.lastLine = (this.edge.getBody() != null)?(EdgeSegmentLine) this.edge.getBody().getLastCoreSegment():null;
            }

            private Point myInternalCurClosestPoint;
            private Double myInternalCurMinDistance;
            private EdgeSegmentLine firstLine;
            private EdgeSegmentLine lastLine;



            //---------------------------------------
            /// <summary>  "antilazy" method </summary>
            //---------------------------------------
            public virtual bool checkCondition(EdgeSegment edgeSegment)
            {
                // Only non-null segments of type code 5 are handed to doAction.
                return edgeSegment != null && edgeSegment.getType() == 5;
            } //class EdgeSegmentLine


            //---------------------------------------
            /// <summary>  "workhorse" method </summary>
            //---------------------------------------
            public virtual void  doAction(Iterator segs, EdgeSegment edgeSegment)
            {
                // Invalid segments are skipped and cannot change the running best.
                if (!edgeSegment.isValid())
                    return ;

                Debug.logMe("\n edge segment under  prcession = \n" + edgeSegment, false);

                Point localPoint = new Point(0, 0);
                // localPoint is new for each segment, so the stored best point is never
                // overwritten by a later segment's calculation.
                double localDistance = enclosingInstance.CalculateClosestPoint(this.actStart, (EdgeSegmentLine) edgeSegment, localPoint);

                // The comparison is strict, so on equal distances the earlier segment is kept.
                if (localDistance < this.myInternalCurMinDistance)
                {
                    myInternalCurMinDistance = localDistance;
                    myInternalCurClosestPoint = localPoint;
                }

                Debug.logMe("myInternalCurClosestPoint before filering is = " + myInternalCurClosestPoint, false);

                Debug.logMe("myInternalCurMinDistance before filering is = " + myInternalCurMinDistance, false);

                // The filter runs after every segment and acts on the running best point,
                // whichever segment produced it.
                filterResultPoint(edgeSegment);

                Debug.logMe("\nmyInternalCurClosestPoint after filering is = " + myInternalCurClosestPoint, false);

                Debug.logMe("myInternalCurMinDistance after filering is = " + myInternalCurMinDistance + "\n\n", false);
            }


            //--------------------------------
            /// <summary>  Getter for result </summary>
            //--------------------------------
            public virtual object getResult()
            {
                return myInternalCurClosestPoint;
            }


            /// <summary>
            /// Keeps the result away from the outer ends of the target edge: a best point within
            /// 25% of the first line's length from its out point, or within 25% of the last line's
            /// length from its in point, is moved inward.
            /// </summary>
            private void  filterResultPoint(EdgeSegment segmentUnderConsideration)
            {
                Debug.logMe("\n\t filtering ..... ", false);
                Debug.logMe("\n\t incimoing segment = " + segmentUnderConsideration, false);
                Debug.logMe("\n\t first segment = " + this.firstLine, false);
                Debug.logMe("\n\t lastsegment = " + this.lastLine, false);


                // Example: a first line of length 100 with the best point 10 from its out point
                // gives 10 < 25, so the point is replaced by PlaneSegment.getPointOnSegment at
                // 0.25 and the distance is recomputed from actStart.
                float percentage = (float)0.25;

                if (segmentUnderConsideration.Equals(this.firstLine))
                {
                    Debug.logMe("\n\t segment is detected to be the first line segment", false);
                    double realDist = GraphicalUtil.distance(this.firstLine.getOutPoint(), myInternalCurClosestPoint);
                    double optDist = (this.firstLine).getLength() * percentage;

                    Debug.logMe("\n\t realDist = " + realDist, false);
                    Debug.logMe("\n\t optDist = " + optDist, false);

                    if (realDist < optDist)
                    {
                        // make it precise ; reset in onto the optdist from tyhe start
                        myInternalCurClosestPoint = PlaneSegment.getPointOnSegment(this.firstLine.getOutPoint(), this.firstLine.getInPoint(), percentage);
                        myInternalCurMinDistance = GraphicalUtil.distance(actStart, myInternalCurClosestPoint);
                    }
                    ;
                }
                ;  // end first segment condition


                // This is tested independently of the first-line case, so a single-segment edge
                // can be adjusted by both checks, and the last-line check runs second.
                if (segmentUnderConsideration.Equals(this.lastLine))
                {
                    Debug.logMe("\n\t segment is detected to be the last line segment", false);
                    double realDist = GraphicalUtil.distance(this.lastLine.getInPoint(), myInternalCurClosestPoint);
                    double optDist = (this.lastLine).getLength() * percentage;


                    Debug.logMe("\n\t realDist = " + realDist, false);
                    Debug.logMe("\n\t optDist = " + optDist, false);

                    if (realDist < optDist)
                    {
                        // make it precise ; reset in onto the optdist from tyhe start
                        myInternalCurClosestPoint = PlaneSegment.getPointOnSegment(this.lastLine.getOutPoint(), this.lastLine.getInPoint(), (1 - percentage));
                        myInternalCurMinDistance = GraphicalUtil.distance(actStart, myInternalCurClosestPoint);
                    }
                    ;
                }
                ; // emd last segment condition
            }
            /// <summary>
            /// The enclosing instance is used only to call CalculateClosestPoint.
            /// </summary>
            private SemiEdgeImpl enclosingInstance;

            //---------------------------------------
            /// <summary>  External  state </summary>
            //---------------------------------------
            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly Point actStart;
            /// <summary>
            /// actStart is the point being projected, and edge is the edge whose segments are
            /// walked.
            /// </summary>
            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly SimpleEdge edge;
        }
        //***************************************************************************
        //***************************************************************************
    }
}
