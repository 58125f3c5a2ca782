/*
 * Splits each edge whose ends lie more than one level apart into a chain of one-level segments
 * joined by zero-size dummy vertices, and later merges those chains back into the original edges.
 * start stores the arrays. createDummyVertices builds longer copies that hold the dummies and the
 * extra segment edges, and keeps the originals in m_vertices and m_edges. removeDummyVertices
 * folds each chain's points, icons and group membership into the original edge, then restores
 * those arrays. Within a chain, each dummy keeps its forward link in myLinks[0] and its backward
 * link in myLinks[1]; removeDummyVertices and getOrigin walk the chain through these slots.
 */
using System;

using primitives = java.lang;
using system = java.lang.System;
using util = java.util;
using io = java.io;
using exceptions = java.lang;
using Math = java.lang.Math;

using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{

    public sealed partial class DummyVerticesManager
    {
        /// <summary>The vertices with the dummies, and the original ones without.</summary>
        private Vertex[] _vertices;
        /// <summary>
        /// The arrays given to start, saved by createDummyVertices and put back by
        /// removeDummyVertices; m_edges plays the same role for the edges.
        /// </summary>
        private Vertex[] m_vertices;
        private Edge[] _edges;

        private Edge[] m_edges;

        /// <summary>
        /// Number of dummies currently inserted; while it is zero removeDummyVertices does nothing,
        /// including after a createDummyVertices call that found nothing to split.
        /// </summary>
        private int _dummyCount;

        /// <summary>
        /// Stores the given arrays themselves, not copies, and clears the dummy count; it must come
        /// before createDummyVertices.
        /// </summary>
        public void start(Vertex[] vertices, Edge[] edges)
        {
            _vertices = vertices;
            _edges = edges;
            _dummyCount = 0;
        }

        public void createDummyVertices()
        {
            DummyVerticesManager dummyVerticesManager = this;

            // An edge spanning d levels needs d - 1 dummies and d - 1 extra segment edges, so this
            // one count sizes both grown arrays.
            int i = dummyVerticesManager.calculateDummyVerticeCount();

            // With nothing to split, the arrays stay as given and m_vertices and m_edges are left
            // untouched.
            if (i == 0)
            {
                return;
            }
            Vertex[] avertex = new Vertex[_vertices.Length + i];
            for (int j = 0; j < _vertices.Length; j++)
            {
                avertex[j] = _vertices[j];
            }
            m_vertices = _vertices;
            _vertices = avertex;

            Edge[] aedge = new Edge[_edges.Length + i];
            for (int k = 0; k < _edges.Length; k++)
            {
                aedge[k] = _edges[k];
            }
            m_edges = _edges;
            _edges = aedge;

            int l = 0;
            int i1 = 0;

            // Only the original edges are scanned; appended segment edges sit at index
            // _edges.Length - i and beyond.
            for (int j1 = 0; j1 < _edges.Length - i; j1++)
            {
                Edge edge = _edges[j1];

                Vertex vertex2 = edge.vertex1;

                Vertex vertex3 = edge.vertex2;

                int k1 = vertex2.level;

                int l1 = vertex3.level;

                if (k1 == -1 || l1 == -1)
                {
                    continue;
                }

                int i2 = Math.abs(k1 - l1);

                if (i2 > 1)
                {
                    // Step of +1 or -1 toward the target level; for an edge from level 1 to 4, d =
                    // 3, so dummies are made at levels 2 and 3 and the edge becomes the segments 1
                    // to 2, 2 to 3 and 3 to 4.
                    int j2 = l1 <= k1 ? -1 : 1;

                    for (int k2 = k1 + j2; k2 != l1; k2 += j2)
                    {
                        Vertex vertex = new Vertex();
                        vertex.setWidth(0);
                        vertex.setHeight(0);
                        vertex.isDummy = true;
                        vertex.level = k2;
                        vertex.myLinks = new Link[2];
                        vertex.setSelected(vertex2.isSelected() || vertex3.isSelected());
                        // Dummies fill the free tail of the array in creation order, so each
                        // edge's dummies are contiguous.
                        _vertices[_vertices.Length - i + i1++] = vertex;                        
                    }

                    // l2 is the start level of the segment that takes icons at horizontal position
                    // 3. For a non-groupable edge it is the middle segment: a span from 1 to 6
                    // gives 1 + (5 - 1) / 2 = 3. Otherwise it is the last segment, which i3 always
                    // names and which takes position-2 icons.
                    int l2 = !edge.isGroupable() ? k1 + j2 * ((i2 - 1) / 2) : l1 - j2;

                    int i3 = l1 - j2;

                    // Index one before this edge's first dummy; in the loop, _vertices[j3] is the
                    // current segment's start dummy and _vertices[j3 + 1] its end dummy.
                    int j3 = _vertices.Length - i + i1 - i2;

                    for (int k3 = k1; k3 != l1; k3 += j2)
                    {
                        Vertex vertex1 = k3 != k1 ? _vertices[j3] : vertex2;

                        Vertex vertex4 = k3 != l1 - j2 ? _vertices[j3 + 1] : vertex3;

                        Edge edge1;

                        // The first segment reuses the original edge object, which lets
                        // removeDummyVertices and getOrigin recover it; later segments are new
                        // edges that copy its vertical flag and group id.
                        if (k3 == k1)
                        {
                            edge1 = edge;
                        }
                        else
                        {
                            edge1 = new Edge();

                            edge1.setVertical(_edges[j1].isVertical());

                            edge1.setGroupId(_edges[j1].getGroupId());

                            _edges[_edges.Length - i + l++] = edge1;
                        }

                        edge1.vertex1 = vertex1;

                        edge1.vertex2 = vertex4;

                        Link link = null;

                        // At the original source, the vertex's existing link for the edge is
                        // reused, so its link array keeps its size; a dummy stores this forward
                        // link in slot 0.
                        if (vertex1 == vertex2)
                        {
                            link = getLinkForEdge(vertex2, edge);
                        }
                        else
                        {
                            link = new Link();

                            vertex1.myLinks[0] = link;
                        }

                        link.myVertex = vertex4;
                        link.myEdge = edge1;

                        link.iDirected = 1;

                        // The target's link is likewise reused, and a dummy stores the backward
                        // link, with iDirected -1, in slot 1.
                        if (vertex4 == vertex3)
                        {
                            link = getLinkForEdge(vertex3, edge);
                        }
                        else
                        {
                            link = new Link();

                            vertex4.myLinks[1] = link;
                        }

                        link.myVertex = vertex1;
                        link.myEdge = edge1;

                        link.iDirected = -1;

                        // Icons move only onto new segments; when l2 equals k1 (a span of 2, where
                        // (2 - 1) / 2 is 0), the position-3 icons stay on the first segment.
                        if (edge != edge1 && (k3 == l2 || k3 == i3))
                        {

                            for (int l3 = 0; l3 < edge.getIconCount(); l3++)
                            {
                                Icon layouticon = edge.getIconAt(l3);

                                int j4 = layouticon.getHorPos();

                                if (j4 == 3 && k3 == l2 || j4 == 2 && k3 == i3)
                                {
                                    // The post-decrement makes the loop revisit this index, into
                                    // which the next icon has shifted.
                                    edge.deleteIconAt(l3--);

                                    edge1.addIcon((LayoutIcon)layouticon);
                                }
                            }

                        }

                        j3++;
                    }

                }
            }

            // If either count differs from the precomputed total, some tail slots of the grown
            // arrays were left empty.
            if (i1 != i || l != i)
            {
                throw new exceptions::RuntimeException("DVM001");
            }

            _dummyCount += i1;
        }

        public void removeDummyVertices()
        {
            if (_dummyCount == 0)
            {
                return;
            }

            // Only the first segment of each chain passes this test, since its source is an
            // original vertex and its target a dummy; that segment is the original edge object.
            for (int i = 0; i < _edges.Length; i++)
            {
                if (!_edges[i].vertex2.isDummy || _edges[i].vertex1.isDummy)
                {
                    continue;
                }

                Edge edge = _edges[i];

                Vertex vertex = edge.vertex1;

                Vertex vertex2 = edge.vertex2;

                Vertex vertex3 = null;

                Vertex vertex1 = null;

                vertex3 = vertex2;

                // Follows forward links until the original target; vertex1 ends as the chain's
                // last dummy.
                while (vertex3.isDummy)
                {
                    Edge edge1 = vertex3.myLinks[0].myEdge;

                    Point point = edge1.getPointAt(0);

                    Point point1 = edge.getPointAt(edge.getPointCount() - 1);

                    // The joint point is added only when it differs from edge's last point, so
                    // shared corners are not duplicated.
                    if (point.x != point1.x || point.y != point1.y)
                    {
                        edge.addPoint((LayoutPoint)point);
                    }

                    for (int j = 1; j < edge1.getPointCount(); j++)
                    {
                        edge.addPoint((LayoutPoint)edge1.getPointAt(j));
                    }

                    for (int k = 0; k < edge1.getIconCount(); k++)
                    {
                        Icon layouticon = edge1.getIconAt(k);

                        edge.addIcon((LayoutIcon)layouticon);

                        if (layouticon.getSegment() != -1)
                        {
                            // Shifts icon segment indices into edge's numbering: if edge had 3
                            // points and edge1 has 4, starting at that shared point, edge ends
                            // with 6 points and edge1's segment 1 becomes 6 - 4 + 1 = 3.
                            layouticon.setSegment(edge.getPointCount() - edge1.getPointCount() + layouticon.getSegment());
                        }
                    }

                    EdgesGroup edgesgroup = edge1.myGroup;

                    if (edgesgroup != null)
                    {
                        // At most one segment per chain may belong to a group, and the group takes
                        // the original edge in place of that segment.
                        if (edge.myGroup != null)
                        {
                            throw new exceptions::RuntimeException("DVM002");
                        }
                        edge.myGroup = edgesgroup;

                        Edge[] aedge = edgesgroup.myEdges;

                        int l;

                        for (l = 0; l < aedge.Length; l++)
                        {
                            if (aedge[l] == edge1)
                            {
                                aedge[l] = edge;
                                break;
                            }
                        }

                        if (l == aedge.Length)
                        {
                            throw new exceptions::RuntimeException("DVM003");
                        }
                    }

                    vertex1 = vertex3;

                    vertex3 = vertex3.myLinks[0].myVertex;

                }

                // Reconnects the original edge to the real target and points both end links at it;
                // the target's link is found through the last segment, vertex1.myLinks[0].myEdge,
                // which still owns it.
                edge.vertex2 = vertex3;

                Link link = getLinkForEdge(vertex, edge);

                link.myVertex = vertex3;
                link.myEdge = edge;

                link = getLinkForEdge(vertex3, vertex1.myLinks[0].myEdge);

                link.myVertex = vertex;
                link.myEdge = edge;
            }

            // Restoring the saved arrays drops all dummies and segment edges.
            _vertices = m_vertices;
            _edges = m_edges;
            _dummyCount = 0;
        }

        public Vertex[] getVertices()
        {
            return _vertices;
        }

        public Edge[] getEdges()
        {
            return _edges;
        }

        public int getDummyVerticeCount()
        {
            return _dummyCount;
        }

        /// <summary>
        /// Walks backward links from a dummy until it reaches a non-dummy vertex; the last link
        /// taken belongs to the chain's first segment, which is the original edge.
        /// </summary>
        public static Edge getOrigin(Vertex vertex)
        {
            if (!vertex.isDummy)
            {
                throw new exceptions::RuntimeException("DVM004");
            }

            Link link = null;

            Vertex vertex1;

            for (vertex1 = vertex; vertex1.isDummy; vertex1 = link.myVertex)
            {
                link = vertex1.myLinks[1];
            }

            return link.myEdge;
        }

        /// <summary>
        /// Edges with an end at level -1 are skipped both here and in createDummyVertices, which
        /// keeps the two counts in step.
        /// </summary>
        private int calculateDummyVerticeCount()
        {
            int i = 0;

            for (int j = 0; j < _edges.Length; j++)
            {
                Vertex vertex = _edges[j].vertex1;

                Vertex vertex1 = _edges[j].vertex2;

                int k = vertex.level;

                int l = vertex1.level;

                if (k == -1 || l == -1)
                {
                    continue;
                }

                int i1 = Math.abs(k - l);

                if (i1 > 1)
                {
                    i += i1 - 1;
                }
            }

            return i;
        }

        /// <summary>
        /// Linear search by edge identity; the edge must be among the vertex's links, because after
        /// a miss the index equals the length and the access throws.
        /// </summary>
        private static Link getLinkForEdge(Vertex vertex, Edge edge)
        {
            Link[] alink = vertex.myLinks;

            int i;
            for (i = 0; i < alink.Length; i++)
            {
                if (alink[i].myEdge == edge)
                {
                    break;
                }
            }

            return alink[i];
        }

        public DummyVerticesManager()
        {
            _vertices = null;
            _edges = null;
            m_vertices = null;
            m_edges = null;
            _dummyCount = 0;
        }
    }

}
