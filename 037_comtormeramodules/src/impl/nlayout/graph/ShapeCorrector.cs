/*
 * Repositions rectangles (edge label shapes or vertex bounds) so that they stop overlapping
 * sibling vertex bounds and edge label bounds in a graph, with getIntersectedShapes as the shared
 * overlap test. Labels are tried at points stepped along halves of a guide segment, with two
 * placements per point, and fall back to the segment center. Vertices are moved around an obstacle
 * box that grows around whatever they intersect, walking its outline with a RectangleStepper for a
 * bounded number of rounds. The rectangle passed in is modified in place and returned;
 * correctVertexShape then writes the result back to the vertex.
 */
namespace com.tormera.modules.impl.nlayout.graph
{
    using System;
    using com.tormera.modules.impl.nlayout.graph.edge;
    using com.tormera.modules.impl.nlayout.util.operation;
    using com.tormera.modules.nlayout.geometry;
    using com.tormera.modules.nlayout.graph;
    using com.tormera.modules.nlayout.identification;
    using BoxInfo = com.tormera.modules.nlayout.geometry.BoxInfo;
    using Point = java.awt.Point;
    using Rectangle = java.awt.Rectangle;
    using ArrayList = java.util.ArrayList;
    using Iterator = java.util.Iterator;

    //--------------------------------------------------------------------------------
    /// <stereotype>  source-file  </stereotype>
    /// <summary>  Isn't extended from EdgeElement. Have no nested attributes </summary>
    //--------------------------------------------------------------------------------
    public abstract class ShapeCorrector
    {
        //-----------------------------------------------------------
        /// <summary>  Finds possible shape position for Label </summary>
        //-----------------------------------------------------------
        public static void  correctShape(Graph parentGraph, PlaneSegment guideSegment, Rectangle shape, com.tormera.modules.nlayout.graph.edge.Label edgeLabel)
        {
            // Nothing is moved for an invalid guide or a missing label or shape; parentGraph is
            // not checked here.
            if (guideSegment == null || !guideSegment.isValid() || edgeLabel == null || shape == null)
                return ;

            // Geat the two end points of the guiding segment
            Point startPoint = guideSegment.getStartPoint();
            Point endPoint = guideSegment.getEndPoint();

            // determines the type of the guide segment
            bool increasingEndCoords = (startPoint.x - endPoint.x) * (startPoint.y - endPoint.y) >= 0;
            Point guidingSegmentCenter = PlaneSegment.getSegmentCenter(startPoint, endPoint);
            // The candidate points are 8 units apart along the guide segment.
            int stepSize = 8;

            PlaneSegmentStepper pst = null;

            // 2d lets play with shape ; for each of the two ends
            if (edgeLabel.getAffixmentGroup() == 1)
                pst = new PlaneSegmentStepper(startPoint, guidingSegmentCenter, stepSize);

            if (edgeLabel.getAffixmentGroup() == 4)
                pst = new PlaneSegmentStepper(guidingSegmentCenter, startPoint, stepSize);

            // The obstacle vertices are the direct successors of the graph itself; a null list
            // becomes empty, so that only edge labels are checked.
            Hierarchy h = new Hierarchy(parentGraph.vertices());
            ArrayList list = h.getDirectSuccessors(parentGraph.getId());
            if (list == null)
                list = new ArrayList();

            Point candidatePoint;
            if (pst != null)
            {
                while (pst.hasNext())
                {
                    candidatePoint = (Point) pst.next();
                    // Each candidate point is tried first with incX true, then with false, and the
                    // first placement with no intersection ends the search with the shape left
                    // there.
                    put(shape, candidatePoint, increasingEndCoords, true);

                    if (getIntersectedShapes(parentGraph, shape, edgeLabel, list).size() == 0)
                        return ;

                    put(shape, candidatePoint, increasingEndCoords, false);

                    if (getIntersectedShapes(parentGraph, shape, edgeLabel, list).size() == 0)
                        return ;
                }
            }
            if (edgeLabel.getAffixmentGroup() == 2)
                pst = new PlaneSegmentStepper(endPoint, guidingSegmentCenter, stepSize);

            if (edgeLabel.getAffixmentGroup() == 4)
                pst = new PlaneSegmentStepper(guidingSegmentCenter, endPoint, stepSize);

            if (pst != null)
            {
                while (pst.hasNext())
                {
                    candidatePoint = (Point) pst.next();
                    put(shape, candidatePoint, increasingEndCoords, true);

                    if (getIntersectedShapes(parentGraph, shape, edgeLabel, list).size() == 0)
                        return ;

                    put(shape, candidatePoint, increasingEndCoords, false);

                    if (getIntersectedShapes(parentGraph, shape, edgeLabel, list).size() == 0)
                        return ;
                }
            }

            // damn it;
            put(shape, guidingSegmentCenter, increasingEndCoords, true);
        }

        //============================================================
        /// <summary>  Puts the box in the appropritae place </summary>
        /// <param name="possition">        </param>
        /// <param name="incEndCoords">         </param>
        //============================================================
        private static void  put(Rectangle b, Point possition, bool incEndCoords, bool incX)
        {
            // The gap is 3. Example: at position (100,50) with a 20x10 shape, incEndCoords/incX
            // true gives (103,37), false gives (77,53). With incEndCoords false, incX true gives
            // (77,37) and false gives (103,53).
            int ch = 3;
            if (incEndCoords)
            {
                if (incX)
                {
                    b.x = possition.x + ch;
                    b.y = possition.y - b.height - ch;
                }
                else
                {
                    b.x = possition.x - b.width - ch;
                    b.y = possition.y + ch;
                }
            }
            else
            {
                if (incX)
                {
                    b.x = possition.x - b.width - ch;
                    b.y = possition.y - b.height - ch;
                }
                else
                {
                    b.x = possition.x + ch;
                    b.y = possition.y + ch;
                }
            }
        }
        //----------------------------------------------------------
        /// <summary>  Finds possible shape position for Vertex </summary>
        /// <param name="vertexToCorrect">
        /// </param>
        /// <param name="parentShapeId">
        /// </param>
        //----------------------------------------------------------
        public static Rectangle correctShape(Graph parentGraph, Vertex vertexToCorrect, GraphElementId parentShapeId)
        {
            if (vertexToCorrect == null)
                return null;
            Rectangle initialShape = vertexToCorrect.getBounds();
            // ignorParentSize is true, so this overload never clamps to the parent's bounds.
            return correctRectShape(parentGraph, initialShape, vertexToCorrect, parentShapeId, true);
        }

        //----------------------------------------------------------
        /// <summary>  Finds possible shape position for Vertex without using parent </summary>
        /// <param name="correctedVertex">
        /// </param>
        /// <param name="containerIsResizable">
        /// </param>
        //----------------------------------------------------------
        public static Rectangle correctShape(Graph parentGraph, Vertex correctedVertex, bool containerIsResizable)
        {
            if (correctedVertex == null)
                return null;
            // The parent id is taken from the vertex's own parent, and the caller decides whether
            // the parent's size is ignored.
            return correctRectShape(parentGraph, correctedVertex.getBounds(), correctedVertex, GraphUtil.getElementId((GraphElement) ((GraphElement) correctedVertex).getParent()), containerIsResizable);
        }

        //==========================================================
        /// <summary>  generalized  to work  with verticies  and  labels </summary>
        //==========================================================
        private static Rectangle correctRectShape(Graph parentGraph, Rectangle initialShape, Vertex owner, GraphElementId parentShapeId, bool ignorParentSize)
        {
            Debug.logMe("ShapeCorrector:: correctRectShape() - called for owner " + owner, false);

            // how far to retract from others
            int retractPortion = 15;

            // Find bounds of parent
            Rectangle parentContainer = null;
            // No clamp is used when there is no parent, when the parent is the graph itself, or
            // when sizes are ignored. An unknown parent id also leaves the clamp null.
            if (parentShapeId == null || parentShapeId.Equals(parentGraph.getId()) || ignorParentSize)
            {
                parentContainer = null;
            }
            else
            {
                Vertex parentVertex = parentGraph.getVertex(parentShapeId);
                if (parentVertex != null)
                    parentContainer = parentVertex.getBounds();
            }

            // Find bounds of all other elements in the parent
            if (parentShapeId == null)
            {
                // A null parent id means siblings are looked up directly under the graph.
                parentShapeId = parentGraph.getId();
            }

            Hierarchy h = new Hierarchy(parentGraph.vertices());
            ArrayList otherElements = h.getDirectSuccessors(parentShapeId); // can be null if Bounds has been called on root

            if (otherElements == null)
            {
                // Without a successor list, the shape is returned unchanged.
                return initialShape;
            }
            // The owner is removed so it is not counted as its own obstacle.
            com.tormera.modules.nlayout.geometry.ListUtil.remove(otherElements, owner);

            // If no intersection then return
            ArrayList intersectedShapes = getIntersectedShapes(parentGraph, initialShape, owner, otherElements);
            if (intersectedShapes.size() == 0)
            {
                return initialShape;
            }

            // We found an intersection - construct a bounds that surrounds all intersected bounds
            Rectangle candidateBox = BoxInfo.joinBoxes(intersectedShapes);
            // Example: a union of (50,50,40,20) grows by 15 on every side to (35,35,70,50).
            retract(candidateBox, retractPortion);

            // Find the best location for bounds
            sbyte dirToMove = 13;
            // The direction codes passed to RectangleStepper start at 13 and 13; only dirToCheck
            // ever changes, to 17.
            sbyte dirToCheck = 13;

            // The search is limited to 100 rounds, each of which walks the outline of a larger
            // candidate box.
            for (int i = 0; i < 100; i++)
            {
                if (candidateBox.x < 0)
                {
                    // pull up the "left" 
                    candidateBox.width = candidateBox.width + candidateBox.x;
                    // The box is clipped at the left and top edges at 0 by shrinking its size.
                    // Example: x = -10, width 70 becomes x = 0, width 60.
                    candidateBox.x = 0;
                    dirToCheck = 17;
                }

                if (candidateBox.y < 0)
                {
                    // pull up the "left" 
                    candidateBox.height = candidateBox.height + candidateBox.y;
                    candidateBox.y = 0;
                    dirToCheck = 17;
                }
                // The outline is walked in steps of 10.
                RectangleStepper outermostLine = new RectangleStepper(candidateBox, 10, dirToMove, dirToCheck, true);

                // for somehow we have the coords for aproximate positions; frogive us a heuristics
                Point outerPossition;

                // Candidates  -- mark all of them  but the best one;  should be joined
                ArrayList possibleCanidates = new ArrayList();

                int j = 0;
                // There are at most 101 positions per round, since j runs from 0 to 100.
                while ((outermostLine.hasNext()) && (j <= 100))
                {
                    outerPossition = (Point) outermostLine.next();
                    // initialShape is moved relative to the stepped point according to the current
                    // side, and moved back if it leaves the parent clamp.
                    put(outermostLine.getCurSide(), initialShape, outerPossition, parentContainer); // modifies initialShape

                    // Check for intersections again
                    ArrayList intersectedShapesCheck = getIntersectedShapes(parentGraph, initialShape, owner, otherElements);
                    if (intersectedShapesCheck.size() == 0)
                    {
                        Debug.logMe("ShapeCorrector:: correctShape() - finishing: vertex " + owner, false);
                        // The first position with no intersection is accepted immediately.
                        return initialShape;
                    }
                    // "push away the  candidate";
                    Rectangle candidateBoxCheck = BoxInfo.joinBoxes(intersectedShapesCheck);
                    retract(candidateBoxCheck, retractPortion);
                    // The new obstacles, joined and enlarged by 15, make the stepper skip past
                    // them, and they are collected for growing the box.
                    outermostLine.avoidObstacle(initialShape.getSize(), candidateBoxCheck);
                    possibleCanidates.add(candidateBoxCheck);

                    j++;
                } // while outermost line

                Rectangle newCandidateBox = BoxInfo.joinBoxes(possibleCanidates);
                retract(newCandidateBox, retractPortion);
                // After each round, candidateBox is widened to include the enlarged union of all
                // obstacles met in that round.
                BoxInfo.joinBoxes(candidateBox, newCandidateBox, candidateBox);
            }
            // may be dead-locked

            Debug.logMe("ShapeCorrector:: correctRectShape() - strange finishing : owner " + owner, false);

            // After 100 rounds the shape stays at its last tried position, which may still
            // overlap.
            return initialShape;
        }

        //==============================================
        /// <summary>  Puts the box in the appropritae place </summary>
        /// <param name="randomPossition">    </param>
        //==============================================
        private static void  put(sbyte sideToSave, Rectangle b, Point randomPossition, Rectangle possitionClamp)
        {
            // The original corner is saved so that a clamped placement can be undone.
            Point saved = new Point(b.x, b.y);

            // Sides 14 and 16 put the top-left corner at the point; sides 18 and 12 put the
            // bottom-right corner there, clamped to non-negative coordinates; any other side
            // leaves the box unchanged.
            if (sideToSave == 14 || sideToSave == 16)
            {
                b.x = randomPossition.x;
                b.y = randomPossition.y;
            }
            else if (sideToSave == 18 || sideToSave == 12)
            {
                b.x = System.Math.Max(0, randomPossition.x - b.width);
                b.y = System.Math.Max(0, randomPossition.y - b.height);
            }

            // save if outside or not what this parent wants
            if (possitionClamp != null && !BoxInfo.boxLiesInBox(possitionClamp, b))
            {
                // When a clamp is given and the box no longer lies inside it, the move is undone.
                b.x = saved.x;
                b.y = saved.y;
            }
        }

        //---------------------------------------
        // private  stuff for shape correctors
        //---------------------------------------


        //-------------------------------------------------
        /// <summary>  retacts the rectangle on the parametrized portion </summary>
        //-------------------------------------------------
        private static void  retract(Rectangle r, int retractPortion)
        {
            // The rectangle grows outward by the portion on every side. Example: (10,10,20,20)
            // with 15 becomes (-5,-5,50,50).
            r.x = r.x - retractPortion;
            r.y = r.y - retractPortion;
            r.width = r.width + (retractPortion * 2);
            r.height = r.height + (retractPortion * 2);
        }

        //-------------------------------------------------------
        /// <summary>  Checks bounds intersection with any other edges or vertices </summary>
        /// <param name="bounds">   </param>
        /// <param name="boundsOwner">
        /// </param>
        /// <param name="shouldNotBeOverlapped">  items we do not wish to intersect </param>
        //-------------------------------------------------------
        public static ArrayList getIntersectedShapes(Graph parentGraph, Rectangle bounds, object boundsOwner, ArrayList shouldNotBeOverlapped)
        {
            // The list collects the obstacle rectangles themselves rather than their owners; an
            // empty list means no overlap.
            ArrayList intersectedHandlers = new ArrayList();

            Rectangle tmpBounds;
            Vertex checkedNode;
            int i;

            // Check all notOverlaps elements
            for (i = 0; i < shouldNotBeOverlapped.size(); i ++)
            {
                // Entries must be Vertex or null, because any other type fails this cast.
                checkedNode = (Vertex) shouldNotBeOverlapped.get(i);

                if (checkedNode == null)
                    continue;

                // skip this bound
                if (boundsOwner != null && (checkedNode.Equals(boundsOwner) || (boundsOwner is Vertex && ((Vertex) boundsOwner).isElementVerticalRelative(checkedNode.getId()))))
                    continue;

                tmpBounds = checkedNode.getBounds();
                if (tmpBounds == null)
                    continue;

                // this is the precice-optimal
                if (BoxInfo.boxesIntersect(bounds, tmpBounds))
                    intersectedHandlers.add(tmpBounds);
            }

            // Check labels bounds of all edges
            Iterator graphElements = new Iterators(parentGraph.semiEdges(), parentGraph.simpleEdges());
            while (graphElements.hasNext())
            {
                Iterator labelsIt = ((EdgeImpl) graphElements.next()).getLabelsIterator();

                if (labelsIt == null)
                    continue;

                while (labelsIt.hasNext())
                {
                    com.tormera.modules.nlayout.graph.edge.Label ev = (com.tormera.modules.nlayout.graph.edge.Label) labelsIt.next();

                    if (ev == null || ev.Equals(boundsOwner))
                        continue;

                    // The label must be a LabelImpl, because its native bounds are used for the
                    // overlap test.
                    tmpBounds = ((LabelImpl) ev).getNativeBounds();
                    if (tmpBounds == null)
                        continue;
                    else //this is the precice-optimal
                        if (BoxInfo.boxesIntersect(bounds, tmpBounds))
                        intersectedHandlers.add(tmpBounds);
                }
            }
            return intersectedHandlers;
        }

        //==============================================================
        /// <summary>  change vertex bound   </summary>
        //==============================================================
        public static bool correctVertexShape(Graph parentGraph, Vertex vertex, bool ignoreParentSize)
        {
            // A null vertex reports no repair.
            if (vertex == null)
                return false;

            // to be changed if something happens
            bool wasRepaired = false;

            // calculate new bounds
            Rectangle correctedBounds = correctShape(parentGraph, vertex, ignoreParentSize);

            // location
            if (!correctedBounds.getLocation().Equals(vertex.getPositionTo(null)))
            {
                // The position is written only when the corrected corner differs from the vertex's
                // current position.
                vertex.setPosition(correctedBounds.x, correctedBounds.y);
                wasRepaired = true;
            }
            // seize
            if (correctedBounds.width != vertex.getWidth() && correctedBounds.height != vertex.getHeight())
            {
                // Size is written only when both the width and the height differ from the vertex's
                // current values.
                vertex.setSize(correctedBounds.width, correctedBounds.height);
                wasRepaired = true;
            }
            return wasRepaired;
        }
    }
}
