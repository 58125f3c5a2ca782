/*
 * Drives the layout engine through LayoutAccess the way a host would, checking which algorithms
 * each diagram type offers, the results of full layouts, incremental edits and the older layouter
 * API. The Diagram helper owns one LayoutManager and id generator, records every box and edge it
 * tells the manager about, and converts the manager's answers into rectangles the assertions
 * compare. Full-layout tests build the same five-box hierarchy, run a named algorithm and check
 * for overlaps, level order or right-angled segments. Legacy tests build their own nodes and
 * links, or the engine's internal vertex, edge and queue objects, and check placement and
 * ordering.
 */
using System.Collections.Generic;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.@event;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.edge;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.uml;
using Xunit;

// The engine keeps its working state in static fields, as the host calls it from one thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Elrevia.Layout.Tests
{
    /// <summary>A diagram as the host keeps it: a layout manager and the boxes and edges it was told of.</summary>
    internal sealed class Diagram
    {
        /// <summary>
        /// Factories is the engine's factory manager; Manager and Ids are built from it in the
        /// constructor.
        /// </summary>
        internal readonly LayoutFactoryManager Factories = LayoutAccess.getLayoutFactoryManager();
        internal readonly LayoutManager Manager;
        internal readonly IdGenerator Ids;
        /// <summary>
        /// Boxes maps each id to the rectangle the manager last gave it; Edges holds [from, to]
        /// pairs in creation order, which ChildrenBelowParents reads as child and parent.
        /// </summary>
        internal readonly Dictionary<GraphElementId, java.awt.Rectangle> Boxes = new Dictionary<GraphElementId, java.awt.Rectangle>();
        internal readonly List<GraphElementId[]> Edges = new List<GraphElementId[]>();

        internal Diagram(DiagramType type)
        {
            Manager = Factories.getLayoutFactory().createLayoutManager(type, null);
            Ids = Factories.getIdentificationFactory().createIdGenerator();
            // The manager gets the same generator that Box and Edge draw their ids from.
            Manager.setIdGenerator(Ids);
        }

        internal GraphElementId Box(int x, int y, int width, int height, bool avoidOverlapping = true)
        {
            VertexInfo info = Factories.getGraphElementFactory().createVertexInfo(Ids.getWhiteId(), new java.awt.Point(x, y), new java.awt.Dimension(width, height));
            // When vertexCreated returns null the box keeps the position it was given; otherwise
            // the returned placement is stored under the id of the requested info.
            VertexInfo placed = Manager.vertexCreated(info, avoidOverlapping) ?? info;
            Boxes[info.getId()] = Bounds(placed);
            return info.getId();
        }

        /// <summary>
        /// The pair is recorded before the manager is told of the edge; the returned EdgeInfo is
        /// the manager's answer, whose body Lines reads.
        /// </summary>
        internal EdgeInfo Edge(GraphElementId from, GraphElementId to, sbyte representation = EdgeInfo.EDGE_REPRESENTATION_LINEAR, bool hierarchical = false)
        {
            EdgeInfo info = Factories.getGraphElementFactory().createEdgeInfo(Ids.getWhiteId(), from, to, null);
            info.setEdgeRepresentation(representation);
            info.setHierarchical(hierarchical);
            Edges.Add(new[] { from, to });
            return Manager.edgeCreated(info, true);
        }

        /// <summary>A class hierarchy: a root with three children and one grandchild, given at the origin.</summary>
        internal static Diagram Hierarchy(DiagramType type)
        {
            var d = new Diagram(type);
            // All five boxes start at the origin with overlap avoidance off, so they overlap until
            // a layout runs; the edges a, b and c to root and e to c each go from child to parent
            // and are hierarchical.
            GraphElementId root = d.Box(0, 0, 120, 60, false), a = d.Box(0, 0, 100, 50, false), b = d.Box(0, 0, 100, 50, false);
            GraphElementId c = d.Box(0, 0, 140, 70, false), e = d.Box(0, 0, 110, 60, false);
            const sbyte line = EdgeInfo.EDGE_REPRESENTATION_LINEAR;
            d.Edge(a, root, line, true); d.Edge(b, root, line, true); d.Edge(c, root, line, true); d.Edge(e, c, line, true);
            return d;
        }

        /// <summary>
        /// For each recorded edge the child's top must be at or below the parent's bottom: a parent
        /// at y 0 with height 60 needs its child at y 60 or more.
        /// </summary>
        internal void ChildrenBelowParents(Dictionary<GraphElementId, java.awt.Rectangle> boxes)
        {
            foreach (GraphElementId[] e in Edges)
                Assert.True(boxes[e[0]].y >= boxes[e[1]].y + boxes[e[1]].height, "child " + boxes[e[0]] + " is not below parent " + boxes[e[1]]);
        }

        /// <summary>
        /// Every vertex info in the response is converted to a rectangle keyed by id; edge infos
        /// are collected only when the caller passes a list.
        /// </summary>
        internal Dictionary<GraphElementId, java.awt.Rectangle> Layout(string algorithm, List<EdgeInfo> edges = null)
        {
            LayoutRequest request = Factories.getEventFactory().createLayoutRequest(algorithm);
            request.setVisibleAreaProportion(1.0);
            LayoutResponse response = Manager.doLayout(request);
            var result = new Dictionary<GraphElementId, java.awt.Rectangle>();
            for (java.util.Iterator it = response.getVerticesInfos(); it.hasNext();)
            {
                VertexInfo v = (VertexInfo) it.next();
                result[v.getId()] = Bounds(v);
            }
            // The null check sits in the loop condition, so with no list the loop ends before
            // reading any edge info.
            for (java.util.Iterator it = response.getEdgesInfos(); edges != null && it.hasNext();) edges.Add((EdgeInfo) it.next());
            return result;
        }

        internal static java.awt.Rectangle Bounds(VertexInfo v)
        {
            return new java.awt.Rectangle(v.getX(), v.getY(), v.getWidth(), v.getHeight());
        }

        /// <summary>
        /// Each pair is compared once (j starts after i), and BoxInfo.boxesIntersect decides what
        /// counts as an overlap.
        /// </summary>
        internal static void NoOverlaps(ICollection<java.awt.Rectangle> boxes)
        {
            var list = new List<java.awt.Rectangle>(boxes);
            for (int i = 0; i < list.Count; i++)
                for (int j = i + 1; j < list.Count; j++)
                    Assert.False(BoxInfo.boxesIntersect(list[i], list[j]), list[i] + " overlaps " + list[j]);
        }

        /// <summary>
        /// Only line segments are kept, so boxes in the body are skipped; an edge with no body
        /// gives an empty list.
        /// </summary>
        internal static List<EdgeSegmentLine> Lines(EdgeInfo edge)
        {
            var lines = new List<EdgeSegmentLine>();
            java.util.ArrayList body = edge.getBody();
            for (int i = 0; body != null && i < body.size(); i++)
                if (body.get(i) is EdgeSegmentLine line) lines.Add(line);
            return lines;
        }
    }

    public class LayoutServiceTests
    {
        [Fact]
        public void ServiceGivesEachDiagramTypeItsAlgorithms()
        {
            java.util.List forClasses = new Diagram(DiagramType.CLASS_DIAGRAM_TYPE).Manager.getAlgorithmsNames();

            // The Java list is compared through its string form, so both the names and their order
            // matter.
            Assert.Equal("[sugiyama, spring embedder, simple orth smart, simple orth tree based, simple orth balanced, kipatkoff]", forClasses.ToString());
        }

        [Fact]
        public void UseCaseDiagramAfterAClassDiagramGetsItsOwnAlgorithms()
        {
            // A class-diagram manager is created and queried first so the next assertion shows its
            // list does not carry over to a use-case manager.
            new Diagram(DiagramType.CLASS_DIAGRAM_TYPE).Manager.getAlgorithmsNames();

            java.util.List forUseCases = new Diagram(DiagramType.USECASE_DIAGRAM_TYPE).Manager.getAlgorithmsNames();

            Assert.Equal("[sugiyama for UC]", forUseCases.ToString());
        }
    }

    public class FullLayoutTests
    {
        [Fact]
        public void SugiyamaPutsEachClassBelowItsParentWithoutOverlaps()
        {
            Diagram d = Diagram.Hierarchy(DiagramType.CLASS_DIAGRAM_TYPE);
            var boxes = d.Layout("sugiyama");

            Diagram.NoOverlaps(boxes.Values);
            d.ChildrenBelowParents(boxes);
        }

        [Fact]
        public void LegacyEngineLaysOutTheClassHierarchyInLevels()
        {
            Diagram d = Diagram.Hierarchy(DiagramType.CLASS_DIAGRAM_TYPE);
            var boxes = d.Layout("kipatkoff");

            Diagram.NoOverlaps(boxes.Values);
            d.ChildrenBelowParents(boxes);
        }

        [Fact]
        public void SpringEmbedderSeparatesTheBoxes()
        {
            Diagram d = Diagram.Hierarchy(DiagramType.CLASS_DIAGRAM_TYPE);
            var boxes = d.Layout("spring embedder");

            Diagram.NoOverlaps(boxes.Values);
            // Besides having no overlaps, all five boxes of the hierarchy must come back from the
            // layout.
            Assert.Equal(5, boxes.Count);
        }

        [Theory]
        [InlineData("simple orth smart")]
        [InlineData("simple orth tree based")]
        [InlineData("simple orth balanced")]
        public void OrthogonalLayoutsBendEdgesAtRightAngles(string algorithm)
        {
            Diagram d = Diagram.Hierarchy(DiagramType.CLASS_DIAGRAM_TYPE);
            var edges = new List<EdgeInfo>();
            // Passing a list makes Layout collect the edge infos; the four hierarchy edges must
            // come back, and every line in their bodies must be vertical or horizontal.
            var boxes = d.Layout(algorithm, edges);

            Diagram.NoOverlaps(boxes.Values);
            Assert.Equal(4, edges.Count);
            foreach (EdgeInfo edge in edges)
                foreach (EdgeSegmentLine line in Diagram.Lines(edge))
                    Assert.True(line.getOutPoint().x == line.getInPoint().x || line.getOutPoint().y == line.getInPoint().y, "slanted segment in edge " + edge.getId());
        }

        [Fact]
        public void UseCaseSugiyamaLaysOutAUseCaseDiagram()
        {
            Diagram d = Diagram.Hierarchy(DiagramType.USECASE_DIAGRAM_TYPE);
            var boxes = d.Layout("sugiyama for UC");

            Assert.Equal(5, boxes.Count);
            Diagram.NoOverlaps(boxes.Values);
        }

        /// <summary>Two actors each with a use case, as a graph the algorithm is handed; the boxes after its layout.</summary>
        private static List<java.awt.Rectangle> LayOutUseCases(com.tormera.modules.impl.nlayout.alg.sugiyama.uc.UCLayoutAlgorithm algorithm)
        {
            // The graph is built and handed straight to the algorithm, without a LayoutManager,
            // and given its own id generator.
            GraphElementFactory factory = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory();
            IdGenerator ids = LayoutAccess.getLayoutFactoryManager().getIdentificationFactory().createIdGenerator();
            Graph graph = factory.createGraph(ids.getWhiteId());
            graph.setIdGenerator(ids);
            var vertices = new List<Vertex>();
            for (int i = 0; i < 4; i++)
            {
                // Even indices get 40x80 boxes and odd ones 120x50, all at the origin; edges join
                // 0 to 1 and 2 to 3.
                vertices.Add(factory.createVertex(ids.getWhiteId(), new java.awt.Point(0, 0), new java.awt.Dimension(i % 2 == 0 ? 40 : 120, i % 2 == 0 ? 80 : 50)));
                graph.addVertex(vertices[i]);
            }
            graph.addSimpleEdge(factory.createSimpleEdge(ids.getWhiteId(), vertices[0], vertices[1]));
            graph.addSimpleEdge(factory.createSimpleEdge(ids.getWhiteId(), vertices[2], vertices[3]));
            // doLayout must report true; positions are then read back from the vertex objects
            // themselves, so the algorithm writes its result into them.
            Assert.True(algorithm.doLayout(new com.tormera.modules.impl.nlayout.algorithm.ManagerRequestImpl(graph), LayoutAccess.getLayoutFactoryManager().getEventFactory().createManagerResponse()));
            return vertices.ConvertAll(v => new java.awt.Rectangle(v.getX(), v.getY(), v.getWidth(), v.getHeight()));
        }

        [Fact]
        public void UseCaseSugiyamaLaysOutASecondGraphAsAFreshInstanceDoes()
        {
            var algorithm = new com.tormera.modules.impl.nlayout.alg.sugiyama.uc.UCLayoutAlgorithm();
            // The first run leaves whatever state the instance keeps; the assertion requires a
            // second run on it to match a fresh instance's result on an equal graph.
            LayOutUseCases(algorithm);

            Assert.Equal(LayOutUseCases(new com.tormera.modules.impl.nlayout.alg.sugiyama.uc.UCLayoutAlgorithm()), LayOutUseCases(algorithm));
        }
    }

    public class IncrementalEditingTests
    {
        [Fact]
        public void CreatedBoxIsMovedOffTheOthers()
        {
            var d = new Diagram(DiagramType.CLASS_DIAGRAM_TYPE);
            // Each box is placed over the one before, with overlap avoidance on, and Boxes records
            // where the manager put each one.
            d.Box(0, 0, 120, 60);
            d.Box(10, 10, 100, 50);
            d.Box(20, 20, 100, 50);

            Diagram.NoOverlaps(d.Boxes.Values);
        }

        [Fact]
        public void ReshapedBoxEndsClearOfTheOthers()
        {
            var d = new Diagram(DiagramType.CLASS_DIAGRAM_TYPE);
            GraphElementId grown = d.Box(0, 0, 100, 50);
            d.Box(150, 0, 100, 50);
            // The new info reuses grown's id at 200x80, so it now spans x 0 to 200 and reaches
            // into the box at x 150 to 250.
            VertexInfo info = d.Factories.getGraphElementFactory().createVertexInfo(grown, new java.awt.Point(0, 0), new java.awt.Dimension(200, 80));

            InfoStore moved = d.Manager.vertexReshaped(info, true);

            // The grown size is stored first, then every vertex the manager reports moved; the
            // store must not be empty and the grown box must keep its width of 200.
            d.Boxes[grown] = new java.awt.Rectangle(0, 0, 200, 80);
            for (java.util.Iterator it = moved.getVerticesInfos(); it.hasNext();)
            {
                VertexInfo v = (VertexInfo) it.next();
                d.Boxes[v.getId()] = Diagram.Bounds(v);
            }
            Assert.False(moved.thereIsNoVertexInfo());
            Assert.Equal(200, d.Boxes[grown].width);
            Diagram.NoOverlaps(d.Boxes.Values);
        }

        [Fact]
        public void DeletedBoxTakesItsEdgesWithIt()
        {
            var d = new Diagram(DiagramType.CLASS_DIAGRAM_TYPE);
            GraphElementId a = d.Box(0, 0, 100, 50), b = d.Box(0, 200, 100, 50);
            d.Edge(b, a);

            // b is deleted with its edge to a, so the layout that follows returns a alone.
            d.Manager.vertexDeleted(b);
            var boxes = d.Layout("sugiyama");

            Assert.Single(boxes);
            Assert.True(boxes.ContainsKey(a));
        }

        [Fact]
        public void EdgesAreRoutedStraightOrOrthogonally()
        {
            var d = new Diagram(DiagramType.CLASS_DIAGRAM_TYPE);
            GraphElementId a = d.Box(0, 0, 100, 50), b = d.Box(300, 200, 100, 50);

            EdgeInfo straight = d.Edge(b, a);
            // Both edges join the same pair: the linear one must be a single line, the rectangular
            // one more than one, each vertical or horizontal.
            EdgeInfo orthogonal = d.Edge(b, a, EdgeInfo.EDGE_REPRESENTATION_RECTANGULAR);

            Assert.Single(Diagram.Lines(straight));
            List<EdgeSegmentLine> bent = Diagram.Lines(orthogonal);
            Assert.True(bent.Count > 1);
            foreach (EdgeSegmentLine line in bent)
                Assert.True(line.getOutPoint().x == line.getInPoint().x || line.getOutPoint().y == line.getInPoint().y);
        }

        [Fact]
        public void LabelIsPlacedBesideItsEdge()
        {
            var d = new Diagram(DiagramType.CLASS_DIAGRAM_TYPE);
            GraphElementId a = d.Box(0, 0, 100, 50), b = d.Box(0, 300, 100, 50);
            LabelInfo label = d.Factories.getGraphElementFactory().createLabelInfo();
            label.setSize(40, 12);
            EdgeInfo edge = d.Edge(b, a);
            LabelsResetedRequest request = d.Factories.getEventFactory().createLabelsResetedRequest(edge.getId());
            request.addLabelInfo(label);

            EdgeInfo reset = d.Manager.labelsReseted(request);

            LabelInfo placed = (LabelInfo) reset.getLabelsInfos().get(0);
            // Box a spans y 0 to 50 and b 300 to 350, so a 12-high label between them has its top
            // from 50 - 12 = 38 to 300; x may range 60 either side of the boxes' 0 to 100.
            Assert.InRange(placed.getY(), 50 - 12, 300);
            Assert.InRange(placed.getX(), -60, 160);
        }

        [Fact]
        public void AlignedBoxesShareTheirTopSide()
        {
            var d = new Diagram(DiagramType.CLASS_DIAGRAM_TYPE);
            GraphElementId a = d.Box(0, 0, 100, 50), b = d.Box(200, 90, 100, 70), c = d.Box(400, 40, 80, 30);
            var ids = new java.util.ArrayList();
            ids.add(a); ids.add(b); ids.add(c);

            // NotEmpty keeps the All check from passing on an empty store; every returned vertex
            // must then share the first one's y.
            InfoStore aligned = d.Manager.alignVertices(ids, BoxInfo.TOP);

            var tops = new List<int>();
            for (java.util.Iterator it = aligned.getVerticesInfos(); it.hasNext();) tops.Add(((VertexInfo) it.next()).getY());
            Assert.NotEmpty(tops);
            Assert.All(tops, y => Assert.Equal(tops[0], y));
        }
    }
}

namespace Elrevia.Layout.Tests
{
    using com.tormera.modules.impl.nlayout.alg.legacy;
    using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;

    public class LegacyApiTests
    {
        /// <summary>Nodes of 60x30 and a link from each child to its parent, laid out as the legacy API's callers do.</summary>
        private static LayoutNode[] Layout(int linksType, int[][] childToParent, out java.util.Vector links)
        {
            // The next line reads the instance back, so the test relies on constructing the
            // implementation to make getInstance non-null.
            if (LayoutFactory.getInstance() == null) new LayoutFactoryImpl();
            LayoutFactory factory = LayoutFactory.getInstance();
            var nodes = new java.util.Vector();
            links = new java.util.Vector();
            // Six nodes of 60x30; each pair in childToParent indexes them and becomes a vertical,
            // directed link from child to parent.
            var result = new LayoutNode[6];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = factory.createNode();
                result[i].setWidth(60);
                result[i].setHeight(30);
                nodes.addElement(result[i]);
            }
            foreach (int[] pair in childToParent)
            {
                LayoutLink link = factory.createLink();
                link.setFromNode(result[pair[0]]);
                link.setToNode(result[pair[1]]);
                link.setVertical(true);
                link.setDirected(LayoutLink.DIRECTED);
                links.addElement(link);
            }
            LayoutOptions options = factory.createOptions(LayoutOptions.AutomaticLayout, linksType);
            options.setLayoutQuality(LayoutOptions.MediumQuality);
            factory.createLayouter(options).doLayout(nodes, links);
            return result;
        }

        /// <summary>
        /// Nodes 1 and 2 sit under 0, 3 and 4 under 1, and 5 under 2.
        /// </summary>
        private static readonly int[][] Tree = { new[] { 1, 0 }, new[] { 2, 0 }, new[] { 3, 1 }, new[] { 4, 1 }, new[] { 5, 2 } };

        private static java.awt.Rectangle Box(LayoutNode n)
        {
            return new java.awt.Rectangle(n.getX(), n.getY(), n.getWidth(), n.getHeight());
        }

        [Fact]
        public void LayouterPutsLinkedNodesOnLevelsWithoutOverlaps()
        {
            java.util.Vector links;
            LayoutNode[] nodes = Layout(LayoutOptions.StraightLinks, Tree, out links);

            var boxes = new List<java.awt.Rectangle>();
            foreach (LayoutNode n in nodes) boxes.Add(Box(n));
            Diagram.NoOverlaps(boxes);
            // The sign of node 1's y minus node 0's y fixes the direction levels grow; it must not
            // be zero, and every child must then lie on that same side of its parent, whichever
            // way the layouter builds levels.
            int direction = System.Math.Sign(nodes[1].getY() - nodes[0].getY());
            Assert.NotEqual(0, direction);
            foreach (int[] pair in Tree)
                Assert.Equal(direction, System.Math.Sign(nodes[pair[0]].getY() - nodes[pair[1]].getY()));
            for (int i = 0; i < links.size(); i++)
                Assert.True(((LayoutLink) links.elementAt(i)).getPointCount() >= 2);
        }

        [Fact]
        public void OrthogonalLinksBendAtRightAngles()
        {
            java.util.Vector links;
            Layout(LayoutOptions.OrthogonalLinks, Tree, out links);

            for (int i = 0; i < links.size(); i++)
            {
                LayoutLink link = (LayoutLink) links.elementAt(i);
                Assert.True(link.getPointCount() >= 2);
                // Each pair of consecutive points must share x or y, so no part of the link is
                // slanted.
                for (int p = 1; p < link.getPointCount(); p++)
                {
                    LayoutPoint a = link.getPoint(p - 1), b = link.getPoint(p);
                    Assert.True(a.getX() == b.getX() || a.getY() == b.getY(), "slanted segment in link " + i);
                }
            }
        }

        /// <summary>
        /// Builds an engine vertex of 60x30 with its x, level and selected flag, plus one Link to
        /// each given vertex.
        /// </summary>
        private static Vertex Node(int x, int level, bool selected, params Vertex[] linked)
        {
            var v = new Vertex();
            v.setX(x); v.setWidth(60); v.setHeight(30);
            v.level = level;
            v.setSelected(selected);
            v.myLinks = new Link[linked.Length];
            for (int i = 0; i < linked.Length; i++) v.myLinks[i] = new Link { myVertex = linked[i] };
            return v;
        }

        [Fact]
        public void IncrementalPlacementPutsEachSelectedNodeBesideItsNeighbour()
        {
            Vertex left = Node(0, 0, false), right = Node(100, 0, false), below = Node(0, 1, false);
            Vertex first = Node(0, 0, true, left), second = Node(0, 0, true, right, below);

            // The vertices are passed in mixed order; first links to left, second to right and to
            // below, and after assignment each selected vertex's absPos must differ by exactly 1
            // from that of its level-0 neighbour.
            new com.tormera.modules.impl.nlayout.alg.legacy.increment.AbsPosAssigner().assignAbsPos(new[] { right, first, second, left, below }, new Edge[0], 2);

            Assert.Equal(1, System.Math.Abs(first.absPos - left.absPos));
            Assert.Equal(1, System.Math.Abs(second.absPos - right.absPos));
        }

        [Fact]
        public void RoutingQueueKeepsTheOrdersSetAndRefusesCycles()
        {
            var queue = new com.tormera.modules.impl.nlayout.alg.legacy.auto.LayoutingQueue();
            Edge a = new Edge(), b = new Edge(), c = new Edge();
            queue.add(a); queue.add(b); queue.add(c);

            // c before a and a before b already put c before b, so ordering b before c would close
            // a cycle and is refused; getOrder(c, b) gives 1 for that order.
            Assert.True(queue.setOrder(c, a));
            Assert.True(queue.setOrder(a, b));
            Assert.False(queue.setOrder(b, c));
            Assert.Equal(1, queue.getOrder(c, b));
            var processed = new List<object>();
            // current gives the next object in order and process moves on, until current returns
            // null.
            for (object next = queue.current(); next != null; next = queue.current())
            {
                processed.Add(next);
                queue.process();
            }
            Assert.Equal(new object[] { c, a, b }, processed);
        }

        [Fact]
        public void RoutingQueuePutsTheSuccessorsOfANewlyOrderedObjectAfterIt()
        {
            var queue = new com.tormera.modules.impl.nlayout.alg.legacy.auto.LayoutingQueue();
            Edge first = new Edge(), before = new Edge(), second = new Edge(), after = new Edge();
            queue.add(first); queue.add(before);
            // before is ordered ahead of first, and later second ahead of after, giving two
            // separate chains.
            queue.setOrder(before, first);
            queue.add(after); queue.add(second);
            queue.setOrder(second, after);

            // Linking first to second joins the chains, so after, which follows second, moves
            // after it too, giving before, first, second, after.
            Assert.True(queue.setOrder(first, second));

            var processed = new List<object>();
            for (object next = queue.current(); next != null; next = queue.current())
            {
                processed.Add(next);
                queue.process();
            }
            Assert.Equal(new object[] { before, first, second, after }, processed);
        }
    }
}
