/*
 * Static helpers for the legacy layout code: moving or transposing a whole drawing, grouping a
 * vertex's edges by group id, loading geometry into a LinesManager, a paired bubble sort, squared
 * distance, and a text dump through a Reporter. Moving and transposing touch every vertex, every
 * edge point and every edge icon. The methods keep no state of their own. outputDump writes each
 * dumped vertex's index into its tempInt and reads it back when printing edges, overwriting any
 * earlier tempInt value.
 */
using System;
using System.Collections;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy
{
    public class Service
    {
        /// <summary>
        /// Bit flags for outputDump.
        /// </summary>
        public const int OutputCoords = 1;
        /// <summary>
        /// The flags are distinct bits and can be combined with |; for example, OutputCoords |
        /// OutputReshaped is 5.
        /// </summary>
        public const int OutputSelected = 2;
        public const int OutputReshaped = 4;
        public const int SkipIcons = 8;

        /// <summary>
        /// Applies one offset to every vertex, to every point of every edge and to every icon on
        /// each edge, so relative positions are kept.
        /// </summary>
        public static void shift(Vertex[] vertices, Edge[] edges, int shiftx, int shifty)
        {
            for (int i = 0; i < vertices.Length; i++)
            {
                vertices[i].shift(shiftx, shifty);
            }

            for (int j = 0; j < edges.Length; j++)
            {
                Edge edge = edges[j];

                for (int k = 0; k < edge.getPointCount(); k++)
                {
                    edge.getPointAt(k).shift(shiftx, shifty);
                }

                for (int l = 0; l < edge.getIconCount(); l++)
                {
                    edge.getIconAt(l).shift(shiftx, shifty);
                }
            }
        }

        /// <summary>
        /// Same traversal as shift, calling transponate on each part instead.
        /// </summary>
        public static void transponate(Vertex[] vertices, Edge[] edges)
        {
            for (int i = 0; i < vertices.Length; i++)
            {
                vertices[i].transponate();
            }

            for (int j = 0; j < edges.Length; j++)
            {
                Edge edge = edges[j];

                for (int k = 0; k < edge.getPointCount(); k++)
                {
                    edge.getPointAt(k).transponate();
                }

                for (int l = 0; l < edge.getIconCount(); l++)
                {
                    edge.getIconAt(l).transponate();
                }
            }
        }

        /// <summary>
        /// Each pass considers only v's links after the edge taken by the previous pass. An
        /// eligible link has iDirected below 0, and its edge is groupable, not yet grouped and,
        /// unless inject is -1, has dstInject equal to inject. The first eligible edge fixes the
        /// group id and start, and later eligible edges with that id join it. firstTaken grows each
        /// pass, and the loop ends after a pass finds nothing.
        /// </summary>
        public static void createEdgesGroups(Vertex v, int inject)
        {
            int firstTaken = - 1;
            ArrayList groupEdges = null;
            do
            {
                int groupId = 0;
                groupEdges = null;
                Link[] myLinks = v.myLinks;
                for (int i = firstTaken + 1; i < myLinks.Length; i++)
                {
                    Link link = myLinks[i];
                    if (link.iDirected >= 0)
                    {
                        continue;
                    }
                    Edge edge = link.myEdge;
                    if (!edge.isGroupable() || edge.myGroup != null)
                    {
                        continue;
                    }
                    if (edge.dstInject != inject && inject != - 1)
                    {
                        continue;
                    }
                    if (groupId == 0)
                    {
                        groupId = edge.getGroupId();
                        firstTaken = i;
                        groupEdges = new ArrayList();
                    }
                    if (edge.getGroupId() == groupId)
                    {
                        groupEdges.Add(edge);
                    }
                }
                // A lone match is left without a group, but firstTaken has already moved past it,
                // so the next pass does not retry it.
                if (groupEdges != null && groupEdges.Count > 1)
                {
                    EdgesGroup edgesGroup = new EdgesGroup();
                    Edge[] edges = new Edge[groupEdges.Count];
                    for (int j = 0; j < groupEdges.Count; j++)
                    {
                        Edge edge2 = (Edge) groupEdges[j];
                        edges[j] = edge2;
                        edge2.myGroup = edgesGroup;
                    }
                    edgesGroup.dstInject = inject;
                    edgesGroup.myEdges = edges;
                    edgesGroup.id = groupId;
                    // vertex2 is taken from the first edge; the code does not check that the other
                    // edges share it.
                    edgesGroup.vertex2 = edges[0].vertex2;
                }
            }
            while (groupEdges != null);
        }

        /// <summary>
        /// Adds each vertex, then one Line per consecutive point pair tagged with its edge, plus
        /// only the interior bend points. The first point is skipped by k != 0, and the last never
        /// starts a segment. For example, points A, B, C, D give lines AB, BC, CD and points B, C.
        /// Null arrays are skipped, and icons are added only when addIcons is true.
        /// </summary>
        public static void addToLinesManager(LinesManager linesManager, Vertex[] vertices, Edge[] edges, bool addIcons)
        {
            if (vertices != null)
            {
                for (int i = 0; i < vertices.Length; i++)
                {
                    Vertex r = vertices[i];
                    linesManager.add(r);
                }
            }

            if (edges != null)
            {
                for (int j = 0; j < edges.Length; j++)
                {
                    Edge edge = edges[j];
                    int pointCount = edge.getPointCount();
                    for (int k = 0; k < pointCount - 1; k++)
                    {
                        Point pointAt = edge.getPointAt(k);
                        Point pointAt2 = edge.getPointAt(k + 1);
                        if (k != 0)
                        {
                            linesManager.add(pointAt);
                        }

                        Line l = new Line(pointAt.x, pointAt.y, pointAt2.x, pointAt2.y, edge);
                        linesManager.add(l);
                    }

                    if (!addIcons)
                    {
                        continue;
                    }
                    for (int l2 = 0; l2 < edge.getIconCount(); l2++)
                    {
                        Icon l3 = edge.getIconAt(l2);
                        linesManager.add(l3);
                    }
                }
            }
        }

        /// <summary>
        /// Bubble sort ascending on keyArray that repeats each swap in followArray, so pairs stay
        /// aligned. Equal keys keep their order, since only a strict &gt; swaps. Example: keys
        /// [3,1,2] with follow [7,8,9] end as [1,2,3] and [8,9,7]. followArray needs at least
        /// keyArray.Length entries.
        /// </summary>
        public static void sortBiIntArray(int[] keyArray, int[] followArray)
        {
            for (int i = keyArray.Length - 1; i >= 1; i += - 1)
            {
                for (int j = 0; j < i; j++)
                {
                    if (keyArray[j] > keyArray[j + 1])
                    {
                        int swap = keyArray[j];
                        keyArray[j] = keyArray[j + 1];
                        keyArray[j + 1] = swap;
                        swap = followArray[j];
                        followArray[j] = followArray[j + 1];
                        followArray[j + 1] = swap;
                    }
                }
            }
        }

        /// <summary>
        /// Squared Euclidean distance, which lets callers compare distances without a square root;
        /// for example, (0,0) to (3,4) gives 25, computed in int arithmetic.
        /// </summary>
        public static int dist2(int x1, int y1, int x2, int y2)
        {
            return (x1 - x2)*(x1 - x2) + (y1 - y2)*(y1 - y2);
        }

        /// <summary>
        /// Writes one line per vertex, then for each edge one line plus, unless SkipIcons is set,
        /// one indented line per icon; it returns without writing anything when the reporter cannot
        /// open fileName.
        /// </summary>
        public static void outputDump(ArrayList verticesArray, ArrayList edgesArray, string fileName, int flags)
        {
            Reporter reporter = new Reporter();

            if (!(reporter.open(fileName)))
            {
                return;
            }

            if (verticesArray != null)
            {
                for (int i = 0; i < verticesArray.Count; i++)
                {
                    Vertex vertex = (Vertex) verticesArray[i];
                    string msg = "node " + i + " : w = " + vertex.getWidth() + " h = " + vertex.getHeight();

                    if ((flags & OutputSelected) != 0)
                    {
                        msg = msg + " selected = " + (vertex.isSelected() ? "true" : "false");
                    }

                    if ((flags & OutputReshaped) != 0)
                    {
                        msg = msg + " reshaped = " + (vertex.isReshaped() ? "true" : "false");
                    }

                    if ((flags & OutputCoords) != 0)
                    {
                        msg = msg + " x = " + vertex.getLeft() + " y = " + vertex.getTop();
                    }

                    if (vertex.getContainingNode() != null)
                    {
                        msg = msg + " (inner)";
                    }

                    reporter.outputString(msg);
                    // The edge lines below print their endpoints as these indices; if
                    // verticesArray is null, they print whatever tempInt held before.
                    vertex.tempInt = i;
                }
            }

            if (edgesArray != null)
            {
                for (int j = 0; j < edgesArray.Count; j++)
                {
                    Edge edge = (Edge) edgesArray[j];
                    int tempInt = edge.vertex1.tempInt;
                    int tempInt2 = edge.vertex2.tempInt;
                    string msg2 = "link " + j + " : from " + tempInt + " to " + tempInt2 + " vertical = " + (edge.isVertical() ? "true" : "false");

                    if ((flags & OutputSelected) != 0)
                    {
                        msg2 = msg2 + " selected = " + (edge.isSelected() ? "true" : "false");
                    }

                    if ((flags & OutputCoords) != 0)
                    {
                        for (int k = 0; k < edge.getPointCount(); k++)
                        {
                            Point pointAt = edge.getPointAt(k);
                            msg2 = msg2 + " " + pointAt.x + " " + pointAt.y;
                        }
                    }

                    reporter.outputString(msg2);

                    if ((flags & SkipIcons) == 0)
                    {
                        for (int l = 0; l < edge.getIconCount(); l++)
                        {
                            Icon icon = edge.getIconAt(l);
                            string horPos;
                            string vertPos;
                            // Any horPos or vertPos code outside the listed cases throws, which
                            // ends the dump at that icon.
                            switch (icon.getHorPos())
                            {
                                case 1:
                                    horPos = "NearSrcPos";
                                    break;
                                case 2:
                                    horPos = "NearDstPos";
                                    break;
                                case 3:
                                    horPos = "MediumPos";
                                    break;
                                default:
                                    throw new Exception("SERV001");
                            }

                            switch (icon.getVertPos())
                            {
                                case 10:
                                    vertPos = "AboveLeftPos";
                                    break;
                                case 12:
                                    vertPos = "AboveRightPos";
                                    break;
                                case 11:
                                    vertPos = "UnderLeftPos";
                                    break;
                                case 13:
                                    vertPos = "UnderRightPos";
                                    break;
                                case 14:
                                    vertPos = "Aside";
                                    break;
                                case 15:
                                    vertPos = "OnPos";
                                    break;
                                default:
                                    throw new Exception("SERV002");
                            }

                            msg2 = "         icon " + l + " : w = " + icon.getWidth() + " h = " + icon.getHeight() + " directed = " + (icon.isDirected() ? "true" : "false") + " horPos = " + horPos + " vertPos = " + vertPos;

                            if ((flags & OutputSelected) != 0)
                            {
                                msg2 = msg2 + " selected = " + (icon.isSelected() ? "true" : "false");
                            }

                            if ((flags & OutputCoords) != 0)
                            {
                                msg2 = msg2 + " x = " + icon.getX() + " y = " + icon.getY() + " sin = " + icon.getSin() + " cos = " + icon.getCos();
                            }

                            reporter.outputString(msg2);
                        }
                    }
                }
            }

            reporter.close();
        }
    }
}
