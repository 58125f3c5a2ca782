// Runs the layout engine's jobs on a graph given in a small file: the layout service and a layout
// manager for the diagram type, incremental editing, a full layout with each algorithm, and the
// legacy engine's own API. Each result is printed with a check of what the algorithm promises.
using System;
using System.Collections.Generic;
using System.IO;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.@event;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.edge;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.uml;
using Legacy = com.tormera.modules.impl.nlayout.alg.legacy.service.layout;

static class Program
{
    static int Main(string[] args)
    {
        // Without an argument, graph.txt in the working directory is read.
        string file = args.Length > 0 ? args[0] : "graph.txt";
        DiagramType type = DiagramType.CLASS_DIAGRAM_TYPE;
        var vertices = new List<string[]>();
        var edges = new List<string[]>();
        foreach (string line in File.ReadAllLines(file))
        {
            // Lines are split into words on spaces and tabs. Blank lines and lines starting with
            // "#" are skipped. The accepted forms are "diagram NAME", "vertex NAME WIDTH HEIGHT"
            // and "edge NAME FROM TO [inherits]". A later diagram line replaces the class diagram
            // default.
            string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            if (w[0] == "diagram") type = DiagramType.getDiagramType(DiagramType.getTypeForName(w[1]));
            else if (w[0] == "vertex") vertices.Add(w);
            else if (w[0] == "edge") edges.Add(w);
        }

        // The layout service, as the host sets it up: a layout manager for the diagram type.
        LayoutFactoryManager factories = LayoutAccess.getLayoutFactoryManager();
        // The manager is made for the diagram type read from the file.
        LayoutManager manager = factories.getLayoutFactory().createLayoutManager(type, null);
        IdGenerator ids = factories.getIdentificationFactory().createIdGenerator();
        // The manager gets the same generator that supplies the element ids below.
        manager.setIdGenerator(ids);
        GraphElementFactory elements = factories.getGraphElementFactory();
        Console.WriteLine("diagram " + DiagramType.getName(type.getType()) + ", algorithms " + manager.getAlgorithmsNames());

        // Incremental editing: each box is given at the origin and placed clear of the others.
        var names = new Dictionary<GraphElementId, string>();
        // The names map holds both vertex and edge ids, vertexIds maps vertex names to ids, and
        // boxes holds the bounds used for the overlap checks.
        var vertexIds = new Dictionary<string, GraphElementId>();
        var boxes = new Dictionary<GraphElementId, java.awt.Rectangle>();
        foreach (string[] v in vertices)
        {
            VertexInfo info = elements.createVertexInfo(ids.getWhiteId(), new java.awt.Point(0, 0), new java.awt.Dimension(int.Parse(v[2]), int.Parse(v[3])));
            // When vertexCreated returns null, the box is recorded at the origin as given.
            VertexInfo placed = manager.vertexCreated(info, true) ?? info;
            // If a vertex name repeats, the later id replaces the earlier one here, but both ids
            // stay in names and boxes.
            vertexIds[v[1]] = info.getId();
            names[info.getId()] = v[1];
            boxes[info.getId()] = Bounds(placed);
            Console.WriteLine("created " + v[1] + " " + Bounds(placed));
        }
        // Only the bounds returned at each creation are checked, and they are not updated for
        // vertices placed later.
        Console.WriteLine("  no overlaps: " + NoOverlaps(boxes.Values));
        foreach (string[] e in edges)
        {
            // Endpoints are found by vertex name, so an edge naming an unknown vertex throws
            // KeyNotFoundException.
            EdgeInfo info = elements.createEdgeInfo(ids.getWhiteId(), vertexIds[e[2]], vertexIds[e[3]], null);
            info.setHierarchical(e.Length > 4 && e[4] == "inherits");
            names[info.getId()] = e[1];
            Console.WriteLine("created " + e[1] + " " + e[2] + "->" + e[3] + " " + Body(manager.edgeCreated(info, true)));
        }

        // A label on the first edge, placed beside it.
        var edgeIds = new List<GraphElementId>(names.Keys).FindAll(id => !vertexIds.ContainsValue(id));
        LabelInfo label = elements.createLabelInfo();
        label.setSize(40, 12);
        // The edge ids are the keys of names that are not vertex ids. With no edge lines,
        // edgeIds[0] throws.
        LabelsResetedRequest labels = factories.getEventFactory().createLabelsResetedRequest(edgeIds[0]);
        labels.addLabelInfo(label);
        LabelInfo placedLabel = (LabelInfo) manager.labelsReseted(labels).getLabelsInfos().get(0);
        Console.WriteLine("label on " + names[edgeIds[0]] + " at (" + placedLabel.getX() + "," + placedLabel.getY() + ")");

        // The first box grows to twice its width; the boxes in its way are moved.
        GraphElementId first = vertexIds[vertices[0][1]];
        // The position and height are kept and the width doubles. For example, 80x40 at (10,20)
        // becomes 160x40 at (10,20).
        java.awt.Rectangle grown = new java.awt.Rectangle(boxes[first].x, boxes[first].y, boxes[first].width * 2, boxes[first].height);
        InfoStore moved = manager.vertexReshaped(elements.createVertexInfo(first, grown.getLocation(), grown.getSize()), true);
        // The grown box is stored before the loop. If the returned store also lists the first
        // vertex, its returned bounds replace this one.
        boxes[first] = grown;
        for (java.util.Iterator it = moved.getVerticesInfos(); it.hasNext();)
        {
            VertexInfo v = (VertexInfo) it.next();
            boxes[v.getId()] = Bounds(v);
            Console.WriteLine("reshaped " + names[first] + ": " + names[v.getId()] + " now " + Bounds(v));
        }
        Console.WriteLine("  no overlaps: " + NoOverlaps(boxes.Values));

        // The other boxes aligned on their top sides.
        var toAlign = new java.util.ArrayList();
        // All vertices except the first are collected, in file order.
        for (int i = 1; i < vertices.Count; i++) toAlign.add(vertexIds[vertices[i][1]]);
        InfoStore aligned = manager.alignVertices(toAlign, BoxInfo.TOP);
        var tops = new List<string>();
        for (java.util.Iterator it = aligned.getVerticesInfos(); it.hasNext();)
        {
            VertexInfo v = (VertexInfo) it.next();
            tops.Add(names[v.getId()] + " y=" + v.getY());
        }
        Console.WriteLine("aligned tops: " + string.Join(", ", tops));

        // Full layout with each algorithm the service offers for this diagram type.
        java.util.List algorithms = manager.getAlgorithmsNames();
        // Each algorithm name the manager reports gets its own full layout.
        for (int i = 0; i < algorithms.size(); i++)
        {
            string name = (string) algorithms.get(i);
            LayoutRequest request = factories.getEventFactory().createLayoutRequest(name);
            request.setVisibleAreaProportion(1.0);
            LayoutResponse response = manager.doLayout(request);
            Console.WriteLine("layout " + name);
            // Clearing the boxes makes the overlap check cover only the vertices this layout
            // returned.
            boxes.Clear();
            for (java.util.Iterator it = response.getVerticesInfos(); it.hasNext();)
            {
                VertexInfo v = (VertexInfo) it.next();
                boxes[v.getId()] = Bounds(v);
                Console.WriteLine("  " + names[v.getId()] + " " + Bounds(v));
            }
            // With no edges the result stays true.
            bool orthogonal = true;
            for (java.util.Iterator it = response.getEdgesInfos(); it.hasNext();)
            {
                EdgeInfo e = (EdgeInfo) it.next();
                // The &= operator evaluates the right side every time, so every edge is still
                // checked and printed.
                orthogonal &= Orthogonal(e);
                Console.WriteLine("  " + names[e.getId()] + " " + Body(e));
            }
            Console.WriteLine("  no overlaps: " + NoOverlaps(boxes.Values) + ", all bends right-angled: " + orthogonal);
        }

        // The last box deleted: its edges go with it.
        GraphElementId last = vertexIds[vertices[vertices.Count - 1][1]];
        manager.vertexDeleted(last);
        // The layout after deletion uses the first algorithm name.
        LayoutResponse after = manager.doLayout(factories.getEventFactory().createLayoutRequest((string) algorithms.get(0)));
        int left = 0, edgesLeft = 0;
        // The iterators are advanced in the loop headers and used only for counting.
        for (java.util.Iterator it = after.getVerticesInfos(); it.hasNext(); it.next()) left++;
        for (java.util.Iterator it = after.getEdgesInfos(); it.hasNext(); it.next()) edgesLeft++;
        Console.WriteLine("deleted " + names[last] + ": " + left + " boxes and " + edgesLeft + " edges left");

        // The legacy engine's own API: factory, nodes, links, options and the layouter.
        if (Legacy.LayoutFactory.getInstance() == null) new com.tormera.modules.impl.nlayout.alg.legacy.LayoutFactoryImpl();
        Legacy.LayoutFactory factory = Legacy.LayoutFactory.getInstance();
        // Two passes are made, straight links then orthogonal links. Nodes and links are rebuilt
        // each pass, so the second layout does not start from the first one's positions.
        foreach (int linksType in new[] { Legacy.LayoutOptions.StraightLinks, Legacy.LayoutOptions.OrthogonalLinks })
        {
            var nodes = new java.util.Vector();
            var links = new java.util.Vector();
            var nodeByName = new Dictionary<string, Legacy.LayoutNode>();
            foreach (string[] v in vertices)
            {
                Legacy.LayoutNode node = factory.createNode();
                node.setWidth(int.Parse(v[2]));
                node.setHeight(int.Parse(v[3]));
                nodeByName[v[1]] = node;
                nodes.addElement(node);
            }
            foreach (string[] e in edges)
            {
                Legacy.LayoutLink link = factory.createLink();
                link.setFromNode(nodeByName[e[2]]);
                link.setToNode(nodeByName[e[3]]);
                // An "inherits" edge is made vertical, matching setHierarchical above.
                link.setVertical(e.Length > 4 && e[4] == "inherits");
                links.addElement(link);
            }
            Legacy.LayoutOptions options = factory.createOptions(Legacy.LayoutOptions.AutomaticLayout, linksType);
            options.setLayoutQuality(Legacy.LayoutOptions.MediumQuality);
            // Positions are read back from the node and link objects after doLayout.
            factory.createLayouter(options).doLayout(nodes, links);
            Console.WriteLine("legacy API, " + (linksType == Legacy.LayoutOptions.StraightLinks ? "straight" : "orthogonal") + " links");
            var legacyBoxes = new List<java.awt.Rectangle>();
            foreach (string[] v in vertices)
            {
                Legacy.LayoutNode n = nodeByName[v[1]];
                legacyBoxes.Add(new java.awt.Rectangle(n.getX(), n.getY(), n.getWidth(), n.getHeight()));
                Console.WriteLine("  " + v[1] + " " + legacyBoxes[legacyBoxes.Count - 1]);
            }
            // Links were added in the same order as the edge lines, so links[i] belongs to
            // edges[i].
            for (int i = 0; i < links.size(); i++)
            {
                Legacy.LayoutLink link = (Legacy.LayoutLink) links.elementAt(i);
                var points = new List<string>();
                for (int p = 0; p < link.getPointCount(); p++) points.Add("(" + link.getPoint(p).getX() + "," + link.getPoint(p).getY() + ")");
                Console.WriteLine("  " + edges[i][1] + " " + string.Join(" ", points));
            }
            Console.WriteLine("  no overlaps: " + NoOverlaps(legacyBoxes));
        }
        return 0;
    }

    static java.awt.Rectangle Bounds(VertexInfo v)
    {
        // The vertex's position and size are copied into a Rectangle for printing and for the
        // intersection tests.
        return new java.awt.Rectangle(v.getX(), v.getY(), v.getWidth(), v.getHeight());
    }

    static string Body(EdgeInfo e)
    {
        // A null edge or an edge with no body prints as "not routed".
        if (e == null || e.getBody() == null) return "not routed";
        var points = new List<string>();
        java.util.ArrayList body = e.getBody();
        for (int i = 0; i < body.size(); i++)
        {
            // Only EdgeSegmentLine parts are printed. The first line contributes its out point and
            // each line its in point. For example, (0,0)->(0,50) followed by (0,50)->(80,50)
            // prints "(0,0) (0,50) (80,50)".
            if (!(body.get(i) is EdgeSegmentLine line)) continue;
            if (points.Count == 0) points.Add("(" + line.getOutPoint().x + "," + line.getOutPoint().y + ")");
            points.Add("(" + line.getInPoint().x + "," + line.getInPoint().y + ")");
        }
        return string.Join(" ", points);
    }

    static bool Orthogonal(EdgeInfo e)
    {
        java.util.ArrayList body = e.getBody();
        // A null body counts as orthogonal. A line fails only when both x and y change, so
        // (0,0)->(0,40) passes and (0,0)->(30,40) fails.
        for (int i = 0; body != null && i < body.size(); i++)
            if (body.get(i) is EdgeSegmentLine line && line.getOutPoint().x != line.getInPoint().x && line.getOutPoint().y != line.getInPoint().y)
                return false;
        return true;
    }

    static bool NoOverlaps(ICollection<java.awt.Rectangle> boxes)
    {
        var list = new List<java.awt.Rectangle>(boxes);
        // Each pair is tested once with BoxInfo.boxesIntersect. An empty list or a single box
        // returns true.
        for (int i = 0; i < list.Count; i++)
            for (int j = i + 1; j < list.Count; j++)
                if (BoxInfo.boxesIntersect(list[i], list[j])) return false;
        return true;
    }
}
