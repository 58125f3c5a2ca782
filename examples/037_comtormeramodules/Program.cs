// Runs the layout engine's jobs on a graph given in a small file: the layout service and a layout
// manager for the diagram type, the incremental edits, and a full layout with each algorithm.
using System;
using System.Collections.Generic;
using System.IO;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.@event;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.uml;

static class Program
{
    static int Main(string[] args)
    {
        string file = args.Length > 0 ? args[0] : "graph.txt";
        DiagramType type = DiagramType.CLASS_DIAGRAM_TYPE;
        var vertices = new List<string[]>();
        var edges = new List<string[]>();
        foreach (string line in File.ReadAllLines(file))
        {
            string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            if (w[0] == "diagram") type = DiagramType.getDiagramType(DiagramType.getTypeForName(w[1]));
            else if (w[0] == "vertex") vertices.Add(w);
            else if (w[0] == "edge") edges.Add(w);
        }

        // The layout service, as the host sets it up: a layout manager for the diagram type.
        LayoutFactoryManager factories = LayoutAccess.getLayoutFactoryManager();
        LayoutManager manager = factories.getLayoutFactory().createLayoutManager(type, null);
        IdGenerator ids = factories.getIdentificationFactory().createIdGenerator();
        manager.setIdGenerator(ids);
        GraphElementFactory elements = factories.getGraphElementFactory();
        Console.WriteLine("diagram " + DiagramType.getName(type.getType()) + ", algorithms: " + manager.getAlgorithmsNames());

        // Incremental editing: each box is created at the origin and placed clear of the others.
        var vertexIds = new Dictionary<string, GraphElementId>();
        foreach (string[] v in vertices)
        {
            VertexInfo info = elements.createVertexInfo(ids.getWhiteId(), new java.awt.Point(0, 0), new java.awt.Dimension(int.Parse(v[2]), int.Parse(v[3])));
            VertexInfo placed = manager.vertexCreated(info, true);
            vertexIds[v[1]] = info.getId();
            Console.WriteLine("created " + v[1] + " at " + Box(placed ?? info));
        }
        foreach (string[] e in edges)
        {
            EdgeInfo info = elements.createEdgeInfo(ids.getWhiteId(), vertexIds[e[2]], vertexIds[e[3]], null);
            EdgeInfo routed = manager.edgeCreated(info, true);
            Console.WriteLine("created " + e[1] + " " + e[2] + "->" + e[3] + " " + Bends(routed));
        }

        // Full layout with each algorithm the service offers for this diagram type.
        java.util.List names = manager.getAlgorithmsNames();
        for (int i = 0; i < names.size(); i++)
        {
            string name = (string) names.get(i);
            LayoutRequest request = factories.getEventFactory().createLayoutRequest(name);
            request.setVisibleAreaProportion(1.0);
            LayoutResponse response = manager.doLayout(request);
            Console.WriteLine("layout " + name + ": " + (response != null && response.getResult()));
            if (response == null) continue;
            for (java.util.Iterator it = response.getVerticesInfos(); it != null && it.hasNext();)
                Console.WriteLine("  " + Box((VertexInfo) it.next()));
            for (java.util.Iterator it = response.getEdgesInfos(); it != null && it.hasNext();)
                Console.WriteLine("  " + Bends((EdgeInfo) it.next()));
        }
        return 0;
    }

    static string Box(VertexInfo v)
    {
        return v.getId() + " (" + v.getX() + "," + v.getY() + " " + v.getWidth() + "x" + v.getHeight() + ")";
    }

    static string Bends(EdgeInfo e)
    {
        if (e == null) return "not routed";
        return e.getId() + " body " + e.getBody();
    }
}
