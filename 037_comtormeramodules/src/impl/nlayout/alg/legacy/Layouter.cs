/*
 * Picks one of three layout engines by layout type and prepares the graph before handing it over.
 * doLayout copies the nodes and links into lists and reshapes them so the engine sees only
 * top-level nodes and the links between them. Afterwards it undoes the nesting step and then the
 * reversal. The saved, inner and cross lists and the two endpoint maps exist only between
 * extractContainedVertices and restoreContainedVertices, and are nulled again at the end.
 */
using System;
using System.Collections.Generic;

namespace com.tormera.modules.impl.nlayout.alg.legacy
{
    using com.tormera.modules.impl.nlayout.alg.legacy;
    using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
    using com.tormera.modules.impl.nlayout.alg.legacy.gate;
    using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;

    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/impl/nlayout/alg/legacy/AbstractLayouter;")]
    public sealed class Layouter : AbstractLayouter
    {
        /// <summary>
        /// Engine chosen in the constructor; all actual placement is delegated to it.
        /// </summary>
        private AbstractLayouter layouter;
        private Optioner options;
        private List<Vertex> vertices;
        private List<Edge> edges;
        /// <summary>
        /// Full lists kept while vertices and edges hold only the top-level part; savedVertices is
        /// non-null only while nesting is in effect.
        /// </summary>
        private List<Vertex> savedVertices;
        private List<Edge> savedEdges;
        /// <summary>
        /// Nodes inside a container, and links whose ends share one outermost container; their
        /// coordinates are relative to that container during layout.
        /// </summary>
        private List<Vertex> innerVertices;
        private List<Edge> innerEdges;
        /// <summary>
        /// Links between different outermost containers, or between a container and the outside,
        /// whose contained endpoints were redirected to the container.
        /// </summary>
        private List<Edge> crossEdges;
        /// <summary>
        /// Original endpoints replaced on cross links, used to put them back.
        /// </summary>
        private Dictionary<Edge, Vertex> originalSources;
        private Dictionary<Edge, Vertex> originalTargets;

        public Layouter(Optioner optioner)
        {
            vertices = null;
            edges = null;
            savedVertices = null;
            savedEdges = null;
            innerVertices = null;
            innerEdges = null;
            crossEdges = null;
            originalSources = null;
            originalTargets = null;
            options = optioner;
            // Types 1, 2 and 3 select auto.Layouter, increment.Layouter and semiauto.Layouter; any
            // other value throws RuntimeException.
            switch (optioner.layoutType)
            {
                case 1:
                    layouter = new auto.Layouter(optioner);
                    return;
                case 2:
                    layouter = new increment.Layouter(optioner);
                    return;
                case 3:
                    layouter = new semiauto.Layouter(optioner);
                    return;
            }
            throw new java.lang.RuntimeException();
        }

        /// <summary>
        /// Lays out the nodes and links made by LayoutFactoryImpl with the layouter of the layout
        /// type. Links drawn backwards are turned round first and back afterwards; nested nodes are
        /// taken out, so only the outermost ones are laid out, and then follow their containers.
        /// Sync bars are turned along the flow in an automatic layout.
        /// </summary>
        public void doLayout(java.util.Vector nodesArray, java.util.Vector linksArray)
        {
            // Each element is cast, so the vectors must hold only Vertex and Edge objects.
            vertices = new List<Vertex>();
            edges = new List<Edge>();
            for (int i = 0; i < nodesArray.size(); i++)
            {
                vertices.Add((Vertex)nodesArray.elementAt(i));
            }
            for (int i = 0; i < linksArray.size(); i++)
            {
                edges.Add((Edge)linksArray.elementAt(i));
            }
            // Reversal runs before extraction, so the endpoints recorded for cross links are the
            // reversed ones; reverseEdges is its own inverse, so the second call undoes it.
            reverseEdges();
            extractContainedVertices();
            // After extraction the list holds only top-level nodes when any nesting exists, so
            // sync bars inside containers are not adjusted; rotation happens only for layout type
            // 1.
            adjustSyncBars(vertices, options.orientation == 1 || options.orientation == 2, options.layoutType == 1);
            java.util.Vector laidOutNodes = new java.util.Vector();
            java.util.Vector laidOutLinks = new java.util.Vector();
            vertices.ForEach(vertex => laidOutNodes.addElement(vertex));
            edges.ForEach(edge => laidOutLinks.addElement(edge));
            // The engine receives fresh vectors built from the reduced lists, not the caller's
            // vectors.
            layouter.doLayout(laidOutNodes, laidOutLinks);
            // Restoring before the second reversal matters: it puts back the full link list, so
            // inner links are turned back too.
            restoreContainedVertices();
            reverseEdges();
        }

        /// <summary>
        /// Links with getDirected() == 2 get their endpoints swapped, their points re-added in
        /// reverse order, and icon horizontal positions 1 and 2 exchanged; other positions stay as
        /// they are.
        /// </summary>
        private void reverseEdges()
        {
            for (int i = 0; i < edges.Count; i++)
            {
                Edge edge = edges[i];
                if (edge.getDirected() == 2)
                {
                    Vertex vertex = edge.vertex1;
                    edge.vertex1 = edge.vertex2;
                    edge.vertex2 = vertex;
                    int pointCount = edge.getPointCount();
                    com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point[] points = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point[pointCount];
                    for (int j = 0; j < points.Length; j++)
                    {
                        points[j] = edge.getPointAt(j);
                    }
                    edge.resetPoints();
                    for (int j = points.Length - 1; j >= 0; j += -1)
                    {
                        edge.addPoint(points[j]);
                    }
                    for (int j = 0; j < edge.getIconCount(); j++)
                    {
                        Icon icon = edge.getIconAt(j);
                        if (icon.getHorPos() == 1)
                        {
                            icon.setHorPos(2);
                        }
                        else if (icon.getHorPos() == 2)
                        {
                            icon.setHorPos(1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The first loop only checks whether any node has a container; when none does, nothing is
        /// saved and restoreContainedVertices finds savedVertices null and does nothing.
        /// </summary>
        private void extractContainedVertices()
        {
            List<Vertex> outerVertices = null;
            List<Edge> outerEdges = null;
            for (int i = 0; i < vertices.Count; i++)
            {
                Vertex vertex = vertices[i];
                if (vertex.myContainingVertex != null)
                {
                    outerVertices = new List<Vertex>();
                    outerEdges = new List<Edge>();
                    this.innerVertices = new List<Vertex>();
                    this.innerEdges = new List<Edge>();
                    this.crossEdges = new List<Edge>();
                    originalSources = new Dictionary<Edge, Vertex>();
                    originalTargets = new Dictionary<Edge, Vertex>();
                    break;
                }
            }
            if (outerVertices == null)
            {
                return;
            }
            for (int i = 0; i < vertices.Count; i++)
            {
                Vertex node = vertices[i];
                // Nesting is flattened to the outermost container, so a node two levels deep is
                // positioned relative to the top-level container.
                Vertex container = Layouter.getOutermostContainer(node);
                if (container != null)
                {
                    this.innerVertices.Add(node);
                    node.setX(node.getX() - container.getX());
                    node.setY(node.getY() - container.getY());
                }
                else
                {
                    outerVertices.Add(node);
                }
            }
            for (int i = 0; i < edges.Count; i++)
            {
                Edge edge = edges[i];
                Vertex source = edge.vertex1;
                Vertex target = edge.vertex2;
                Vertex sourceContainer = Layouter.getOutermostContainer(source);
                Vertex targetContainer = Layouter.getOutermostContainer(target);
                // Example: a link from a node in container A to a node outside becomes A to
                // outside, with the inner node kept in originalSources; a link from a top-level
                // container A to a node inside it becomes A to A.
                if (sourceContainer == null && targetContainer == null)
                {
                    outerEdges.Add(edge);
                }
                else if (sourceContainer != targetContainer)
                {
                    this.crossEdges.Add(edge);
                    if (sourceContainer != null)
                    {
                        originalSources[edge] = source;
                        edge.vertex1 = sourceContainer;
                    }
                    if (targetContainer != null)
                    {
                        originalTargets[edge] = target;
                        edge.vertex2 = targetContainer;
                    }
                    outerEdges.Add(edge);
                }
                else
                {
                    // Both ends share one outermost container, so the points and icons are shifted
                    // by that container's position just like its nodes.
                    this.innerEdges.Add(edge);
                    for (int j = 0; j < edge.getPointCount(); j++)
                    {
                        com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point point = edge.getPointAt(j);
                        point.setX(point.getX() - sourceContainer.getX());
                        point.setY(point.getY() - sourceContainer.getY());
                    }
                    for (int j = 0; j < edge.getIconCount(); j++)
                    {
                        Icon icon = edge.getIconAt(j);
                        icon.setX(icon.getX() - sourceContainer.getX());
                        icon.setY(icon.getY() - sourceContainer.getY());
                    }
                }
            }
            // From here on vertices and edges hold only the outer graph, until
            // restoreContainedVertices swaps the saved lists back.
            savedVertices = vertices;
            this.savedEdges = edges;
            vertices = outerVertices;
            edges = outerEdges;
        }

        /// <summary>
        /// Cross links get their original endpoints back first; then inner nodes, points and icons
        /// are shifted by their container's position after layout, so they move with it. Returns
        /// false when nothing was extracted, and doLayout ignores the result.
        /// </summary>
        private bool restoreContainedVertices()
        {
            if (savedVertices == null)
            {
                return false;
            }
            for (int i = 0; i < crossEdges.Count; i++)
            {
                Edge edge = crossEdges[i];
                Vertex source;
                if (originalSources.TryGetValue(edge, out source) && source != null)
                {
                    edge.vertex1 = source;
                }
                Vertex target;
                if (originalTargets.TryGetValue(edge, out target) && target != null)
                {
                    edge.vertex2 = target;
                }
            }
            for (int i = 0; i < this.innerVertices.Count; i++)
            {
                Vertex node = this.innerVertices[i];
                Vertex container = Layouter.getOutermostContainer(node);
                node.setX(node.getX() + container.getX());
                node.setY(node.getY() + container.getY());
            }
            for (int i = 0; i < this.innerEdges.Count; i++)
            {
                Edge edge = this.innerEdges[i];
                // vertex1 is still the original source, since inner links were never redirected.
                Vertex container = Layouter.getOutermostContainer(edge.vertex1);
                for (int j = 0; j < edge.getPointCount(); j++)
                {
                    com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point point = edge.getPointAt(j);
                    point.setX(point.getX() + container.getX());
                    point.setY(point.getY() + container.getY());
                }
                for (int j = 0; j < edge.getIconCount(); j++)
                {
                    Icon icon = edge.getIconAt(j);
                    icon.setX(icon.getX() + container.getX());
                    icon.setY(icon.getY() + container.getY());
                }
            }
            vertices = savedVertices;
            edges = this.savedEdges;
            savedVertices = null;
            this.savedEdges = null;
            this.innerVertices = null;
            this.innerEdges = null;
            this.crossEdges = null;
            originalSources = null;
            originalTargets = null;
            return true;
        }

        /// <summary>
        /// Returns null for a node with no container, not the node itself; otherwise follows
        /// myContainingVertex to the top.
        /// </summary>
        private static Vertex getOutermostContainer(Vertex vertex)
        {
            if (vertex.myContainingVertex == null)
            {
                return null;
            }
            do
            {
                vertex = vertex.myContainingVertex;
            } while (vertex.myContainingVertex != null);
            return vertex;
        }

        /// <summary>
        /// Every node's user object is cast to Item before the sync-bar test, so a node carrying
        /// another type throws. Each sync bar is marked myLongSideOnly. When rotate is set, its
        /// width and height are swapped if its flatness (height &lt; width) differs from vertical.
        /// Example: vertical, 10 wide and 40 tall: false differs from true, so it becomes 40 wide
        /// and 10 tall.
        /// </summary>
        private void adjustSyncBars(List<Vertex> list, bool vertical, bool rotate)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Vertex vertex = list[i];
                LayoutNode layoutNode = vertex;
                Item item = (Item)layoutNode.getUserObject();
                if (isSyncBar(layoutNode))
                {
                    if (rotate)
                    {
                        int width = item.w();
                        int height = item.h();
                        if ((height < width) != vertical)
                        {
                            item.justResize(height, width);
                            item.setToAdjust(false);
                            layoutNode.setWidth(height);
                            layoutNode.setHeight(width);
                        }
                    }
                    vertex.myLongSideOnly = true;
                }
            }
        }

        /// <summary>
        /// True only when the node's user object is an Item whose main property is a DiagramNode
        /// wrapping an RwiDesignNodeImpl of shape SYNC_BAR; a null node or user object gives false.
        /// </summary>
        public static bool isSyncBar(LayoutNode lNode)
        {
            if (lNode == null)
            {
                return false;
            }
            bool result = false;
            Item item = (Item)lNode.getUserObject();
            if (item != null)
            {
                object mainProperty = item.getMainProperty();
                if (mainProperty is DiagramNode)
                {
                    object designObject = ((DiagramNode)mainProperty).getObject();
                    int isBar;
                    if (!(designObject is RwiDesignNodeImpl) || !((RwiDesignNodeImpl)designObject).getShapeType().Equals(RwiShapeType.SYNC_BAR))
                    {
                        isBar = 0;
                    }
                    else
                    {
                        isBar = 1;
                    }
                    result = (isBar != 0);
                }
            }
            return result;
        }
    }
}
