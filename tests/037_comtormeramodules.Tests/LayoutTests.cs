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
        internal readonly LayoutFactoryManager Factories = LayoutAccess.getLayoutFactoryManager();
        internal readonly LayoutManager Manager;
        internal readonly IdGenerator Ids;
        internal readonly Dictionary<GraphElementId, java.awt.Rectangle> Boxes = new Dictionary<GraphElementId, java.awt.Rectangle>();
        internal readonly List<GraphElementId[]> Edges = new List<GraphElementId[]>();

        internal Diagram(DiagramType type)
        {
            Manager = Factories.getLayoutFactory().createLayoutManager(type, null);
            Ids = Factories.getIdentificationFactory().createIdGenerator();
            Manager.setIdGenerator(Ids);
        }

        internal GraphElementId Box(int x, int y, int width, int height, bool avoidOverlapping = true)
        {
            VertexInfo info = Factories.getGraphElementFactory().createVertexInfo(Ids.getWhiteId(), new java.awt.Point(x, y), new java.awt.Dimension(width, height));
            VertexInfo placed = Manager.vertexCreated(info, avoidOverlapping) ?? info;
            Boxes[info.getId()] = Bounds(placed);
            return info.getId();
        }

        internal EdgeInfo Edge(GraphElementId from, GraphElementId to, sbyte representation = EdgeInfo.EDGE_REPRESENTATION_LINEAR)
        {
            EdgeInfo info = Factories.getGraphElementFactory().createEdgeInfo(Ids.getWhiteId(), from, to, null);
            info.setEdgeRepresentation(representation);
            Edges.Add(new[] { from, to });
            return Manager.edgeCreated(info, true);
        }

        /// <summary>A class hierarchy: a root with three children and one grandchild, given at the origin.</summary>
        internal static Diagram Hierarchy(DiagramType type)
        {
            var d = new Diagram(type);
            GraphElementId root = d.Box(0, 0, 120, 60, false), a = d.Box(0, 0, 100, 50, false), b = d.Box(0, 0, 100, 50, false);
            GraphElementId c = d.Box(0, 0, 140, 70, false), e = d.Box(0, 0, 110, 60, false);
            d.Edge(a, root); d.Edge(b, root); d.Edge(c, root); d.Edge(e, c);
            return d;
        }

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
            for (java.util.Iterator it = response.getEdgesInfos(); edges != null && it.hasNext();) edges.Add((EdgeInfo) it.next());
            return result;
        }

        internal static java.awt.Rectangle Bounds(VertexInfo v)
        {
            return new java.awt.Rectangle(v.getX(), v.getY(), v.getWidth(), v.getHeight());
        }

        internal static void NoOverlaps(ICollection<java.awt.Rectangle> boxes)
        {
            var list = new List<java.awt.Rectangle>(boxes);
            for (int i = 0; i < list.Count; i++)
                for (int j = i + 1; j < list.Count; j++)
                    Assert.False(BoxInfo.boxesIntersect(list[i], list[j]), list[i] + " overlaps " + list[j]);
        }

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

            Assert.Equal("[sugiyama, spring embedder, simple orth smart, simple orth tree based, simple orth balanced, kipatkoff]", forClasses.ToString());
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
            foreach (GraphElementId[] e in d.Edges)
                Assert.True(boxes[e[0]].y >= boxes[e[1]].y + boxes[e[1]].height, "child " + boxes[e[0]] + " is not below parent " + boxes[e[1]]);
        }

        [Fact]
        public void SpringEmbedderSeparatesTheBoxes()
        {
            Diagram d = Diagram.Hierarchy(DiagramType.CLASS_DIAGRAM_TYPE);
            var boxes = d.Layout("spring embedder");

            Diagram.NoOverlaps(boxes.Values);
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
    }

    public class IncrementalEditingTests
    {
        [Fact]
        public void CreatedBoxIsMovedOffTheOthers()
        {
            var d = new Diagram(DiagramType.CLASS_DIAGRAM_TYPE);
            d.Box(0, 0, 120, 60);
            d.Box(10, 10, 100, 50);
            d.Box(20, 20, 100, 50);

            Diagram.NoOverlaps(d.Boxes.Values);
        }

        [Fact]
        public void ReshapedBoxPushesItsNeighbourAway()
        {
            var d = new Diagram(DiagramType.CLASS_DIAGRAM_TYPE);
            GraphElementId grown = d.Box(0, 0, 100, 50);
            GraphElementId neighbour = d.Box(150, 0, 100, 50);
            VertexInfo info = d.Factories.getGraphElementFactory().createVertexInfo(grown, new java.awt.Point(0, 0), new java.awt.Dimension(200, 80));

            InfoStore moved = d.Manager.vertexReshaped(info, true);

            d.Boxes[grown] = new java.awt.Rectangle(0, 0, 200, 80);
            for (java.util.Iterator it = moved.getVerticesInfos(); it.hasNext();)
            {
                VertexInfo v = (VertexInfo) it.next();
                d.Boxes[v.getId()] = Diagram.Bounds(v);
            }
            Diagram.NoOverlaps(d.Boxes.Values);
        }

        [Fact]
        public void DeletedBoxTakesItsEdgesWithIt()
        {
            var d = new Diagram(DiagramType.CLASS_DIAGRAM_TYPE);
            GraphElementId a = d.Box(0, 0, 100, 50), b = d.Box(0, 200, 100, 50);
            d.Edge(b, a);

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

            InfoStore aligned = d.Manager.alignVertices(ids, BoxInfo.TOP);

            var tops = new List<int>();
            for (java.util.Iterator it = aligned.getVerticesInfos(); it.hasNext();) tops.Add(((VertexInfo) it.next()).getY());
            Assert.NotEmpty(tops);
            Assert.All(tops, y => Assert.Equal(tops[0], y));
        }
    }
}
