/*
 * Works out where each edge attaches along the sides of its vertices. assignInjectionsSides must
 * run first: for every edge it sets way through orientationOfEdge, picks the source and target
 * sides, and resets both offsets to -1, meaning not yet placed. assignInjections then makes
 * nInjectionsAssignerPasses passes over all vertices. For each vertex and side, it loads one
 * MyInjection per attaching edge or edge group into the shared InjectionsSolver, solves, and
 * applyOffsets writes the offsets back to the edges. Offsets written for one vertex become targets
 * when the far end is placed, so vertex order and later passes build on earlier results.
 */
using System;

using primitives = java.lang;
using system = java.lang.System;
using util = java.util;
using io = java.io;
using exceptions = java.lang;
using Math = java.lang.Math;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
    public sealed partial class InjectionsAssigner
    {
        private Vertex[] _vertices;
        /// <summary>
        /// _levels[level][absPos] must return the vertex at that position, because
        /// calculateMaxOffset and orientationOfEdge index it that way.
        /// </summary>
        private Vertex[][] _levels;
        public InjectionsAssigner(Optioner optioner)
        {
            _vertices = null;
            m_edges = null;
            _levels = null;
            m_pass = 0;
            nAttractorsCount = 0;
            
            m_optioner = optioner;

            m_injectionsSolver = new InjectionsSolver(m_optioner);
        }

        public void assignInjectionsSides(Vertex[] vertices, Edge[] edges, Vertex[][] levels)
        {
            _vertices = vertices;

            m_edges = edges;

            _levels = levels;

            for (int i = 0; i < m_edges.Length; i++)
            {
                Edge edge = m_edges[i];

                // way must be set before assignInjections(edge) reads it; orientationOfEdge also
                // reads the ways of other same-level edges as they stand, so edge order matters.
                edge.way = orientationOfEdge(edge);

                assignInjections(edge);

                // -1 marks an offset as unassigned, and the register methods use an offset only
                // when it differs from -1.
                edge.srcOffset = edge.dstOffset = -1;
            }

        }

        public void assignInjections(Vertex[] vertices, Edge[] edges, Vertex[][] levels)
        {
            _vertices = vertices;

            m_edges = edges;

            _levels = levels;

            m_pass = 1;

            // m_pass counts from 1, and only the first pass takes bounds from vertex overlap in
            // registerEdge and registerEdge2.
            while (m_pass <= m_optioner.nInjectionsAssignerPasses)
            {

                for (int i = 0; i < _vertices.Length; i++)
                {
                    Vertex vertex = _vertices[i];

                    // Sides 3 and 4 are laid out along the width, sides 1 and 2 along the height.
                    applyEdges(vertex, 3);

                    applyEdges(vertex, 4);

                    applyEdges2(vertex, 1);

                    applyEdges2(vertex, 2);
                }
                m_pass++;
            }
        }

        private void applyEdges(Vertex vertex, int injectionType)
        {
            m_injectionsSolver.setSize(vertex.getWidth());

            // Example: an 80 by 40 vertex with nOutermostSpacePercents 25 gets 40 * 25 / 100 = 10,
            // with integer division truncating.
            int maxOutermostSpace = Math.min(vertex.getWidth(), vertex.getHeight()) * m_optioner.nOutermostSpacePercents / 100;
            m_injectionsSolver.setMaxOutermostSpace(maxOutermostSpace);

            m_injectionsSolver.resetInjections();

            // The attractor counter restarts for each side, so self-loops on one side get distinct
            // extreme targets in link order.
            nAttractorsCount = 0;

            Link[] links = vertex.myLinks;

            for (int j = 0; j < links.Length; j++)
            {
                Edge edge = links[j].myEdge;

                if (edge.vertex1 == vertex && edge.srcInject == injectionType)
                {
                    registerEdge(edge, leftInjection: true);
                }

                if (edge.vertex2 == vertex && edge.dstInject == injectionType)
                {
                    EdgesGroup edgesgroup = edge.myGroup;

                    if (edgesgroup == null)
                    {
                        registerEdge(edge, leftInjection: false);
                    }
                    else
                    {
                        // A grouped target end registers its group once, at the first link whose
                        // edge is in that group; later members find an earlier match and are
                        // skipped.
                        int k;

                        for (k = 0; k < j; k++)
                        {
                            if (links[k].myEdge.myGroup == edgesgroup)
                            {
                                break;
                            }
                        }

                        if (k == j)
                        {
                            registerEdgesGroup(edgesgroup);
                        }
                    }
                }
            }

            m_injectionsSolver.solve();

            // Offsets must be written back before the solver is reset for the next side.
            applyOffsets();
        }


        private void applyEdges2(Vertex vertex, int injectionType)
        {
            // Dummies, which are created with zero size, get no height-side injections.
            if (vertex.isDummy)
            {
                return;
            }

            m_injectionsSolver.setSize(vertex.getHeight());

            int maxOutermostSpace = Math.min(vertex.getWidth(), vertex.getHeight()) * m_optioner.nOutermostSpacePercents / 100;

            m_injectionsSolver.setMaxOutermostSpace(maxOutermostSpace);

            m_injectionsSolver.resetInjections();

            nAttractorsCount = 0;

            Link[] links = vertex.myLinks;

            for (int k = 0; k < links.Length; k++)
            {
                Edge edge = links[k].myEdge;

                if (edge.vertex1 == vertex && edge.srcInject == injectionType)
                {
                    registerEdge2(edge, leftInjection: true);
                }

                if (edge.vertex2 == vertex && edge.dstInject == injectionType)
                {
                    registerEdge2(edge, leftInjection: false);
                }
            }

            m_injectionsSolver.solve();

            applyOffsets();
        }

        private void registerEdge(Edge edge, bool leftInjection)
        {
            // vertex is the end being placed and vertex1 the far end; positions are relative to
            // vertex.getLeft().
            Vertex vertex = !leftInjection ? edge.vertex2 : edge.vertex1;

            Vertex vertex1 = !leftInjection ? edge.vertex1 : edge.vertex2;

            MyInjection injection = new MyInjection(edge, leftInjection);

            if (vertex1 != vertex)
            {
                int i = vertex.getLeft();

                int j = vertex.getRight();

                int k = vertex1.getLeft();

                int l = vertex1.getRight();

                // On the first pass, an ungrouped edge is bounded to the overlap of both vertices'
                // horizontal ranges, clipped to this vertex. This vertex at 100 to 200 and the far
                // one at 150 to 300 give [50, 100]. A far vertex at 250 to 300 gives the empty
                // [150, 100], which is replaced by no bound.
                if (m_pass == 1 && edge.myGroup == null)
                {
                    injection.minBound = Math.max(k - i, 0);

                    injection.maxBound = Math.min(l - i, j - i);       

                    if (injection.maxBound < injection.minBound)
                    {
                        injection.minBound = int.MinValue;

                        injection.maxBound = int.MaxValue;
                    }

                }

                // The target is the far vertex's left relative to this left, plus the far end's
                // offset once known, e.g. 150 - 100 + 20 = 70; an ungrouped edge also takes that
                // value as bestOffset.
                injection.bary1 = k - i;

                if (leftInjection)
                {

                    if (edge.dstOffset != -1)
                    {
                        injection.bary1 += edge.dstOffset;

                        if (edge.myGroup == null)
                        {
                            injection.bestOffset = injection.bary1;
                        }

                    }

                }
                else if (edge.srcOffset != -1)
                {
                    injection.bary1 += edge.srcOffset;

                    if (edge.myGroup == null)
                    {
                        injection.bestOffset = injection.bary1;
                    }
                }
            }
            else
            {
                // A self-loop becomes an attractor near int.MinValue for way 3 or 5 and near
                // int.MaxValue otherwise, shifted by the counter so that several loops keep
                // distinct values.
                injection.attractorFlag = true;

                if (edge.way == 3 || edge.way == 5)
                {
                    injection.bary1 = injection.attractorOffset = int.MinValue + nAttractorsCount;
                    
                }
                else
                {
                    injection.bary1 = injection.attractorOffset = int.MaxValue - nAttractorsCount;
                }

                nAttractorsCount++;
            }

            injection.leftIconSpace = IconSpacing.calculateInjectionIconsSpace(edge, leftInjection, 3);
            injection.rightIconSpace = IconSpacing.calculateInjectionIconsSpace(edge, leftInjection, 4);

            m_injectionsSolver.addInjection(injection);

        }

        /// <summary>
        /// Places the group on its target vertex2 at the truncated average of the members' source
        /// positions (left plus any known srcOffset), bounded by their extremes. Sources at 120 and
        /// 160 on a vertex from 100 to 200 give bary1 40 and bounds [20, 60].
        /// </summary>
        private void registerEdgesGroup(EdgesGroup edgesGroup)
        {
            Vertex vertex = edgesGroup.vertex2;

            MyInjection injection = new MyInjection(edgesGroup);

            int top = vertex.getLeft();

            int bottom = vertex.getRight();

            Edge[] groupEdges = edgesGroup.myEdges;

            int i1 = 0;

            int minY = int.MaxValue;

            int maxY = int.MinValue;

            for (int k = 0; k < groupEdges.Length; k++)
            {
                Edge edge = groupEdges[k];

                Vertex vertex1 = edge.vertex1;

                int k1 = vertex1.getLeft();

                if (edge.srcOffset != -1)
                {
                    k1 += edge.srcOffset;
                }

                i1 += k1;

                minY = Math.min(minY, k1);

                maxY = Math.max(maxY, k1);
            }

            i1 /= groupEdges.Length;

            injection.bary1 = i1 - top;

            injection.minBound = Math.max(minY - top, 0);

            injection.maxBound = Math.min(maxY - top, bottom - top);

            if (injection.maxBound < injection.minBound)
            {
                injection.minBound = int.MinValue;

                injection.maxBound = int.MaxValue;
            }

            injection.leftIconSpace = IconSpacing.calculateInjectionIconsSpace(edgesGroup, 3);

            injection.rightIconSpace = IconSpacing.calculateInjectionIconsSpace(edgesGroup, 4);

            m_injectionsSolver.addInjection(injection);
        }


        /// <summary>
        /// Places same-level edges on the height sides. bary1 holds the absPos gap, negated for way
        /// 1, and bary2 holds the far vertex's top relative to this top, plus the far end's offset
        /// when known.
        /// </summary>
        private void registerEdge2(Edge edge, bool leftInjection)
        {
            Vertex vertex = !leftInjection ? edge.vertex2 : edge.vertex1;

            Vertex vertex1 = !leftInjection ? edge.vertex1 : edge.vertex2;

            MyInjection injection = new MyInjection(edge, leftInjection);

            int way = edge.way;

            int i = vertex.getTop();

            if (vertex != vertex1)
            {
                injection.bary1 = Math.abs(vertex1.absPos - vertex.absPos);

                if (way == 1)
                {
                    injection.bary1 = -injection.bary1;
                }

                injection.bary2 = vertex1.getTop() - i;

                bool flag = false;

                if (leftInjection)
                {

                    if (edge.dstOffset != -1)
                    {
                        injection.bary2 += edge.dstOffset;

                        flag = true;
                    }
                }
                else if (edge.srcOffset != -1)
                {
                    injection.bary2 += edge.srcOffset;

                    flag = true;
                }

                // j is the furthest extent of the non-dummy vertices between the two ends. If it
                // covers this whole side (at least the height for way 2, at most 0 for way 1), no
                // band remains, and the injection is pinned at j as an attractor.
                int j = calculateMaxOffset(vertex, vertex1, way);

                if (way == 2 && j >= vertex.getHeight() || way == 1 && j <= 0)
                {
                    injection.attractorFlag = true;

                    injection.attractorOffset = j;
                }
                else
                {
                    // Otherwise the band is [j, height] for way 2 or [0, j] for way 1; with
                    // nothing in between, j stays at int.MinValue or int.MaxValue, so the band is
                    // limited on only one side.
                    if (way == 2)
                    {
                        injection.minBound = j;

                        injection.maxBound = vertex.getHeight();
                    }
                    else
                    {
                        injection.minBound = 0;

                        injection.maxBound = j;
                    }

                    // A known far-end offset pins the injection there, and becomes bestOffset when
                    // it falls inside the band.
                    if (flag)
                    {
                        injection.attractorFlag = true;

                        injection.attractorOffset = injection.bary2;

                        if (injection.minBound <= injection.bary2 && injection.bary2 <= injection.maxBound)
                        {
                            injection.bestOffset = injection.bary2;
                        }


                    }
                    else if (m_pass == 1)
                    {
                        // On the first pass with no far-end offset, the band shrinks to its
                        // overlap with the far vertex's vertical range if that overlap is
                        // non-empty; otherwise it is kept.
                        int k = Math.max(injection.minBound, vertex1.getTop() - i);

                        int i1 = Math.min(injection.maxBound, vertex1.getBottom() - i);

                        if (k <= i1)
                        {
                            injection.minBound = k;

                            injection.maxBound = i1;
                        }

                    }

                }

            }
            else
            {
                injection.attractorFlag = true;

                // Self-loops get an extreme attractor, near int.MinValue here for way 3 or 4,
                // unlike way 3 or 5 in registerEdge.
                if (way == 3 || way == 4)
                {
                    injection.bary1 = injection.attractorOffset = int.MinValue + nAttractorsCount;
                    
                }
                else
                {
                    injection.bary1 = injection.attractorOffset = int.MaxValue - nAttractorsCount;
                }

                nAttractorsCount++;
            }

            injection.leftIconSpace = IconSpacing.calculateInjectionIconsSpace(edge, leftInjection, 1);

            injection.rightIconSpace = IconSpacing.calculateInjectionIconsSpace(edge, leftInjection, 2);

            m_injectionsSolver.addInjection(injection);
        }

        /// <summary>
        /// A group's offset goes to the group and to every member's target offset, since groups are
        /// registered only on target ends.
        /// </summary>
        private void applyOffsets()
        {
            for (int i = 0; i < m_injectionsSolver.getInjectionCount(); i++)
            {
                MyInjection injection = (MyInjection)m_injectionsSolver.getInjection(i);

                if (injection.edgeBase is Edge)
                {
                    Edge edge = (Edge)injection.edgeBase;

                    if (injection.srcFlag)
                    {
                        edge.srcOffset = injection.offset;
                    }
                    else
                    {
                        edge.dstOffset = injection.offset;
                    }
                }
                else if (injection.edgeBase is EdgesGroup)
                {
                    EdgesGroup edgesgroup = (EdgesGroup)injection.edgeBase;
                    edgesgroup.dstOffset = injection.offset;

                    foreach (Edge edge1 in edgesgroup.myEdges)
                    {
                        edge1.dstOffset = injection.offset;
                    }

                }
                else
                {
                    throw new exceptions::RuntimeException("IJA001(unknown edge instance)");
                }

            }

        }

        /// <summary>
        /// Scans the non-dummy vertices strictly between the two ends on this level, relative to
        /// this vertex's top. Way 2 keeps the largest bottom plus bottomExt plus nRectanglesSpace;
        /// way 1 keeps the smallest top minus topExt minus nRectanglesSpace. It returns early once
        /// the side is fully blocked. Example: top 100, height 50, and a blocker with bottom 130,
        /// bottomExt 5 and spacing 10 give 45.
        /// </summary>
        private int calculateMaxOffset(Vertex vertex, Vertex vertex1, int way)
        {
            if (way != 1 && way != 2)
            {
                throw new exceptions::RuntimeException("IJA002(bad way)");
            }

            int i = vertex.level;

            int pos1 = vertex.absPos;

            int pos2 = vertex1.absPos;

            int minPos = Math.min(pos1, pos2);

            int maxPos = Math.max(pos1, pos2);

            int j = vertex.getTop();

            int height = vertex.getHeight();

            int l = way != 2 ? int.MaxValue : int.MinValue;

            Vertex[] verticesOfLevel = _levels[i];

            for (int i1 = minPos + 1; i1 < maxPos; i1++)
            {
                Vertex vertex2 = verticesOfLevel[i1];
                
                if (vertex2.isDummy)
                {
                    continue;
                }

                if (way == 2)
                {
                    l = Math.max(l, vertex2.getBottom() + vertex2.bottomExt + m_optioner.nRectanglesSpace - j);

                    if (l >= height)
                    {
                        return l;
                    }

                }
                else
                {
                    l = Math.min(l, vertex2.getTop() - vertex2.topExt - m_optioner.nRectanglesSpace - j);

                    if (l <= 0)
                    {
                        return l;
                    }
                }

            }

            return l;
        }

        /// <summary>
        /// Returns -1 for edges between levels and 6 for self-loops. Otherwise it tallies the links
        /// of the vertices strictly between the ends. j counts links to lower levels and same-level
        /// way-1 edges leaving the span; k counts links to higher levels and way-2 ones. Way 1
        /// results only when j &lt; k, so ties give 2; one link down and three up give way 1.
        /// </summary>
        private int orientationOfEdge(Edge edge)
        {
            Vertex vertex = edge.vertex1;

            Vertex vertex1 = edge.vertex2;

            if (vertex.level != vertex1.level)
            {
                return -1;
            }

            if (vertex == vertex1)
            {
                return 6;
            }

            int i = vertex.level;

            Vertex[] aVertex = _levels[i];

            int pos1 = vertex.absPos;

            int pos2 =vertex1.absPos;

            int minPos = Math.min(pos1, pos2);

            int maxPos = Math.max(pos1, pos2);

            int j = 0;

            int k = 0;

            for (int l = minPos + 1; l < maxPos; l++)
            {
                Vertex vertex2 = aVertex[l];

                Link[] alink = vertex2.myLinks;

                for (int i1 = 0; i1 < alink.Length; i1++)
                {
                    Vertex vertex3 = alink[i1].myVertex;

                    if (vertex3.level == i)
                    {
                        int j1 = vertex3.absPos;

                        if (j1 < minPos || j1 > maxPos)
                        {
                            int i2 = alink[i1].myEdge.way;

                            if (i2 == 1)
                            {
                                j++;
                            }
                            else if (i2 == 2)
                            {
                                k++;
                            }
                        }
                        continue;
                    }

                    if (vertex3.level > i)
                    {
                        k++;
                    }
                    else
                    {
                        j++;
                    }
                }
            }

            if (j < k)
            {
                return 1;
            }

            if (k < j)
            {
                return 2;
            }

            return 2;
        }

        /// <summary>
        /// A source on a lower level leaves from side 4 and arrives at 3, and a higher source does
        /// the reverse. On one level, the end with the smaller absPos uses 2 and the other end uses
        /// 1. Ends at the same position choose by way: 3 gives (3, 1), 5 gives (4, 1), 4 gives (3,
        /// 2), 6 gives (4, 2); any other way throws.
        /// </summary>
        private void assignInjections(Edge edge)
        {
            Vertex vertex = edge.vertex1;

            Vertex vertex1 = edge.vertex2;

            int level1 = vertex.level;

            int level2 = vertex1.level;

            if (level1 < level2)
            {
                edge.srcInject = 4;

                edge.dstInject = 3;
                
            }
            else if (level2 < level1)
            {
                edge.srcInject = 3;

                edge.dstInject = 4;
                
            }
            else
            {
                int pos1 = vertex.absPos;
                
                int pos2 = vertex1.absPos;

                if (pos1 < pos2)
                {
                    edge.srcInject = 2;

                    edge.dstInject = 1;

                }
                else if (pos2 < pos1)
                {
                    edge.srcInject = 1;

                    edge.dstInject = 2;
                    
                }
                else
                {
                    int way = edge.way;

                    switch (way)
                    {
                        case 3:
                            edge.srcInject = 3;

                            edge.dstInject = 1;
                            break;

                        case 5:
                            edge.srcInject = 4;

                            edge.dstInject = 1;
                            break;

                        default:

                            switch (way)
                            {
                                case 4:
                                    edge.srcInject = 3;
                                    edge.dstInject = 2;
                                    break;

                                case 6:
                                    edge.srcInject = 4;
                                    edge.dstInject = 2;
                                    break;

                                default:
                                    throw new exceptions::RuntimeException("IJA003(undefined way)");
                            }
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// Ties a solver injection back to its edge or group; srcFlag true means the edge's source
        /// end, and a group injection always stands for the target end.
        /// </summary>
        private sealed class MyInjection : Injection
        {
            
            public EdgeBase edgeBase;

            public bool srcFlag;
            
            public MyInjection(Edge edge, bool srcFlag)
            {
                edgeBase = edge;               
                this.srcFlag = srcFlag;
            }

            public MyInjection(EdgesGroup edgesGroup)
            {
                edgeBase = edgesGroup;
                srcFlag = false;
            }

        }
        #region variables
        private Optioner m_optioner;

        private InjectionsSolver m_injectionsSolver;        

        private Edge[] m_edges;

        private int m_pass;

        /// <summary>
        /// Number of self-loop attractors registered on the current side; applyEdges and
        /// applyEdges2 reset it.
        /// </summary>
        private int nAttractorsCount;
        #endregion
    }
}
