/*
 * Tests the graph parts the layout algorithms work on: deleting an edge from a graph, the
 * topological walk over a graph with a cycle, removing a subtree from a tree, merging and
 * completing the segments of an edge body, placing a rotated label box on a line, and stepping
 * along a plane segment. Every test draws its elements from one shared element factory and gives
 * each a fresh id from one shared generator, so no test depends on another's state beyond those
 * two.
 */
using System.Collections.Generic;
using com.tormera.modules.impl.nlayout.graph.edge;
using com.tormera.modules.impl.nlayout.util.operation;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.edge;
using com.tormera.modules.nlayout.identification;
using Xunit;

namespace Elrevia.Layout.Tests
{
    /// <summary>The graph, tree, edge body and stepper the layout algorithms work on.</summary>
    public class GraphPartsTests
    {
        /// <summary>
        /// Both fields are shared by every test here; each created element, edge and graph takes a
        /// new white id from Ids.
        /// </summary>
        private static readonly GraphElementFactory Elements = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory();
        private static readonly IdGenerator Ids = LayoutAccess.getLayoutFactoryManager().getIdentificationFactory().createIdGenerator();

        /// <summary>
        /// Vertices are all 50x30 on y 0; x only keeps them apart, and no test checks positions.
        /// </summary>
        private static Vertex NewVertex(int x)
        {
            return Elements.createVertex(Ids.getWhiteId(), new java.awt.Point(x, 0), new java.awt.Dimension(50, 30));
        }

        [Fact]
        public void DeletedEdgeNoLongerJoinsItsVertices()
        {
            Graph graph = Elements.createGraph(Ids.getWhiteId());
            Vertex a = NewVertex(0), b = NewVertex(100), c = NewVertex(200);
            graph.addVertex(a); graph.addVertex(b); graph.addVertex(c);
            SimpleEdge ab = Elements.createSimpleEdge(Ids.getWhiteId(), a, b), bc = Elements.createSimpleEdge(Ids.getWhiteId(), b, c);
            graph.addSimpleEdge(ab); graph.addSimpleEdge(bc);

            // deleteEdge takes an id, so the edge is cast to GraphElement to read it. With bc
            // gone, c has no neighbour and b keeps only a, which leaves two components: {a, b} and
            // {c}.
            graph.deleteEdge(((GraphElement) bc).getId());

            Assert.Equal(0, graph.getIncidentVertices(c.getId()).size());
            Assert.Equal(1, graph.getIncidentVertices(b.getId()).size());
            Assert.Equal(2, Elements.getTopolotyManager().getConnectedComponents(graph).size());
        }

        [Fact]
        public void TopologicalWalkEndsAtACycleBelowItsRoot()
        {
            // a leads into the cycle b -> c -> b; each vertex is handed on once, after those it leads to.
            Graph graph = Elements.createGraph(Ids.getWhiteId());
            Vertex a = NewVertex(0), b = NewVertex(100), c = NewVertex(200);
            graph.addVertex(a); graph.addVertex(b); graph.addVertex(c);
            graph.addSimpleEdge(Elements.createSimpleEdge(Ids.getWhiteId(), a, b));
            graph.addSimpleEdge(Elements.createSimpleEdge(Ids.getWhiteId(), b, c));
            graph.addSimpleEdge(Elements.createSimpleEdge(Ids.getWhiteId(), c, b));

            var walked = new List<object>();
            // The iterator yields objects, so each is cast to TraversedGraphElement to read its
            // id; the expected order c, b, a shows the cycle's vertices come out before a, which
            // leads into them.
            for (java.util.Iterator it = LayoutAccess.getLayoutFactoryManager().getTraversalFactory().getTraversalCenter().getTopologicalTraversal(graph).iterator(); it.hasNext();)
                walked.Add(((com.tormera.modules.nlayout.graph.structure.TraversedGraphElement) it.next()).getId());
            Assert.Equal(new object[] { c.getId(), b.getId(), a.getId() }, walked);
        }

        [Fact]
        public void NodeWhoseSubtreeIsRemovedBecomesALeaf()
        {
            Tree tree = Elements.createTree(Ids.getWhiteId());
            Vertex root = NewVertex(0), child = NewVertex(100), grandchild = NewVertex(200);
            tree.addNode(root, null, null);
            // The edge is given child first and parent second, while addNode takes the parent as
            // its second argument.
            tree.addNode(child, root, Elements.createSimpleEdge(Ids.getWhiteId(), child, root));
            tree.addNode(grandchild, child, Elements.createSimpleEdge(Ids.getWhiteId(), grandchild, child));

            // The expectations show child is still in the tree afterwards, now a leaf; only the
            // nodes below it go, and root keeps child as its child.
            tree.removeSubtree(child.getId());

            Assert.True(tree.isLeaf(child.getId()));
            Assert.False(tree.getChildrenIds(child.getId()).hasNext());
            Assert.False(tree.isLeaf(root.getId()));
        }

        /// <summary>A vertical line from y1 down to y2.</summary>
        private static EdgeSegmentLine Line(int y1, int y2)
        {
            return Elements.createEdgeSegmentLine(new java.awt.Point(0, y1), new java.awt.Point(0, y2));
        }

        /// <summary>
        /// Each segment becomes "line out-in", using the y of its out and in points, or "box" for
        /// any other kind, so a test can compare the order and extent of a body's segments as plain
        /// strings.
        /// </summary>
        private static List<string> Kinds(SimpleEdgeBodyImpl body)
        {
            var kinds = new List<string>();
            for (int i = 0; i < body.getSegmentsAmount(); i++)
            {
                EdgeSegment seg = body.getSegmentWithNo(i);
                kinds.Add(seg is EdgeSegmentLine line ? "line " + line.getOutPoint().y + "-" + line.getInPoint().y : "box");
            }
            return kinds;
        }

        [Fact]
        public void CollinearLinesOfABodyMergeIntoOne()
        {
            var body = new SimpleEdgeBodyImpl(new java.util.ArrayList());
            body.addSegment(Line(0, 10)); body.addSegment(Line(10, 20)); body.addSegment(Line(20, 30));
            body.mergeOneLineSegments();
            Assert.Equal(new[] { "line 0-30" }, Kinds(body));

            // A label box between two collinear lines keeps them apart; the lines after it still merge.
            body = new SimpleEdgeBodyImpl(new java.util.ArrayList());
            body.addSegment(Line(0, 10)); body.addSegment(Elements.createEdgeSegmentRotatedBox(new java.awt.Point(0, 10), new java.awt.Dimension(20, 10)));
            body.addSegment(Line(10, 20)); body.addSegment(Line(20, 30)); body.addSegment(Line(30, 40));
            // The box stops 0-10 from merging with what follows, while 10-20, 20-30 and 30-40
            // still merge into 10-40.
            body.mergeOneLineSegments();
            Assert.Equal(new[] { "line 0-10", "box", "line 10-40" }, Kinds(body));
        }

        [Fact]
        public void BoxesAfterTheLastLineStayAtTheEdgeEnd()
        {
            var template = new java.util.ArrayList();
            template.add(Line(0, 100));
            template.add(Elements.createEdgeSegmentRotatedBox(null, new java.awt.Dimension(20, 10)));
            template.add(Elements.createEdgeSegmentRotatedBox(null, new java.awt.Dimension(30, 10)));
            var body = new SimpleEdgeBodyImpl(new java.util.ArrayList());
            body.addSegment(Line(0, 50)); body.addSegment(Line(50, 100));

            // The expected result keeps the body's two lines rather than the template's single
            // line and appends the template's two boxes after them.
            body.completeBody(template);

            Assert.Equal(new[] { "line 0-50", "line 50-100", "box", "box" }, Kinds(body));
        }

        [Fact]
        public void RotatedBoxTakesTheEdgeInOnOneSideAndOutOnTheOther()
        {
            // A box 40 wide on a line running down from y 0 to y 100 turns with the line and sits
            // at its in end: its in side faces the line's start, its out side the line's end.
            EdgeSegmentRotatedBox box = Elements.createEdgeSegmentRotatedBox(null, new java.awt.Dimension(40, 10));
            // Traced with the test's numbers: the line ends at y 100 and the box is 40 wide, so
            // its in side lies at 100 - 40 = 60 and its out side at 100, across the line.
            box.attachToLineSegment(Line(0, 100));

            com.tormera.modules.nlayout.geometry.PlaneSegment inSide = box.getInSegments()[0], outSide = box.getOutSegments()[0];
            Assert.Equal(new[] { 60, 60 }, new[] { inSide.getStartPoint().y, inSide.getEndPoint().y });
            Assert.Equal(new[] { 100, 100 }, new[] { outSide.getStartPoint().y, outSide.getEndPoint().y });
        }

        [Fact]
        public void StepperReachesTheEndOfASegmentInWholeSteps()
        {
            var xs = new List<int>();
            // A step of 10 from x 0 to x 100 gives 11 points, both ends included; next returns an
            // object, so each is cast to Point.
            for (var stepper = new PlaneSegmentStepper(new java.awt.Point(0, 5), new java.awt.Point(100, 5), 10); stepper.hasNext();)
                xs.Add(((java.awt.Point) stepper.next()).x);
            Assert.Equal(new[] { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 }, xs);

            // A segment of no length gives its one point.
            var single = new PlaneSegmentStepper(new java.awt.Point(7, 9), new java.awt.Point(7, 9), 8);
            Assert.Equal(new java.awt.Point(7, 9), single.next());
            Assert.False(single.hasNext());
        }
    }
}
