using System;
using System.Collections;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy
{
    public partial class VerticalCyclesManager
    {
        /// <summary>The vertices being ordered.</summary>
        private Vertex[] a;
        private Edge[] edgeArray = null;
        private System.Collections.ArrayList reversedEdges = null;

        /// <summary>
        /// Orders the vertices so that as few vertical edges as possible point upward, then marks
        /// those as non-vertical so layering sees no cycles; restoreVerticalCycles undoes this.
        /// </summary>
        public virtual void removeVerticalCycles(Vertex[] vertices, Edge[] edges)
        {
            this.a = vertices;
            this.edgeArray = edges;
            Vertex[] array = new Vertex[this.a.Length];
            // array fills from both ends: sources from num upward, sinks from num2 downward;
            // tempInt holds each vertex's final slot.
            int num = 0;
            int num2 = array.Length;

            for (int i = 0; i < this.a.Length; i++)
            {
                this.a[i].tempFlag = false;
            }

            bool flag = true;

            while (flag)
            {
                flag = false;

                for (int j = 0; j < this.a.Length; j++)
                {
                    if (num == num2)
                    {
                        return ;
                    }

                    Vertex vertex = this.a[j];

                    // A vertex with no unplaced incoming vertical neighbour goes to the front; one
                    // with no unplaced outgoing neighbour goes to the back. Placing one can free
                    // others, so the sweep repeats until nothing changes.
                    if (!vertex.tempFlag)
                    {
                        bool flag2 = false;
                        bool flag3 = false;

                        for (int k = 0; k < vertex.myLinks.Length; k++)
                        {
                            Link link = vertex.myLinks[k];

                            if (!link.myEdge.isVertical())
                            {
                                continue;
                            }

                            if (link.myVertex.tempFlag)
                            {
                                continue;
                            }

                            if (link.myVertex == vertex)
                            {
                                continue;
                            }

                            if (link.iDirected > 0)
                            {
                                flag3 = true;
                            }
                            else
                            {
                                flag2 = true;
                            }

                            // Both kinds seen: the vertex can be neither source nor sink now.
                            if (flag2 && flag3 != false)
                            {
                                break;
                            }
                        }

                        if (!flag2)
                        {
                            array[num] = vertex;
                            vertex.tempFlag = true;
                            vertex.tempInt = num;
                            num++;
                            flag = true;
                        }
                        else if (!flag3)
                        {
                            array[num2 = num2 - 1] = vertex;
                            vertex.tempFlag = true;
                            vertex.tempInt = num2;
                            flag = true;
                        }
                    }
                }
            }

            if (num == num2)
            {
                return ;
            }

            // Remaining vertices lie on cycles; each is inserted into the middle block at the
            // position that makes the fewest vertical edges to already placed vertices point the
            // wrong way.
            int num3 = 0;

            for (int m = 0; m < this.a.Length; m++)
            {
                Vertex vertex2 = this.a[m];

                if (vertex2.tempFlag)
                {
                    continue;
                }

                if (num3 == 0)
                {
                    array[num] = vertex2;
                    vertex2.tempFlag = true;
                    vertex2.tempInt = num;
                    num3++;
                    continue;
                }

                int num4 = int.MaxValue;
                int num5 =  - 1;

                for (int n = num; n <= num + num3; n++)
                {
                    int num6 = 0;

                    for (int num7 = 0; num7 < vertex2.myLinks.Length; num7++)
                    {
                        Link link2 = vertex2.myLinks[num7];

                        if (!link2.myEdge.isVertical())
                        {
                            continue;
                        }

                        if (link2.myVertex == vertex2)
                        {
                            continue;
                        }

                        int tempInt = link2.myVertex.tempInt;

                        // Counts a link as reversed when its direction disagrees with which side
                        // of slot n the neighbour lies; unplaced neighbours still hold stale or
                        // out-of-range tempInt, and those outside num..num2 are ignored.
                        if (num <= tempInt && tempInt < num2 && ((link2.iDirected > 0) ? 1 : 0) == ((tempInt < n) ? 1 : 0))
                        {
                            num6++;

                            if (num6 >= num4)
                            {
                                break;
                            }
                        }
                    }

                    if (num6 < num4)
                    {
                        num4 = num6;
                        num5 = n;
                    }
                }

                // Shifts the block right by one from slot num5, keeping tempInt equal to each
                // vertex's slot.
                for (int num8 = num + num3 - 1; num8 >= num5; num8 +=  - 1)
                {
                    array[num8 + 1] = array[num8];
                    array[num8 + 1].tempInt = num8 + 1;
                }

                array[num5] = vertex2;
                vertex2.tempFlag = true;
                vertex2.tempInt = num5;
                num3++;
            }

            // The middle block must exactly fill the gap between the two ends.
            if (num3 != num2 - num)
            {
                throw new Exception("VCMG001");
            }

            this.reversedEdges = new System.Collections.ArrayList();

            for (int num9 = 0; num9 < this.edgeArray.Length; num9++)
            {
                Edge edge = this.edgeArray[num9];

                if (!edge.isVertical())
                {
                    continue;
                }

                if (edge.vertex1 == edge.vertex2)
                {
                    continue;
                }

                // An edge running against the computed order is flagged non-vertical and
                // remembered for restoring; self-loops are skipped.
                if (edge.vertex1.tempInt > edge.vertex2.tempInt)
                {
                    edge.setVertical(false);
                    this.reversedEdges.Add(edge);
                }
            }
        }

        /// <summary>
        /// Calling again, or before removeVerticalCycles, has no effect.
        /// </summary>
        public virtual void restoreVerticalCycles()
        {
            if (this.reversedEdges == null)
            {
                return ;
            }

            for (int i = 0; i < this.reversedEdges.Count; i++)
            {
                ((Edge)this.reversedEdges[i]).setVertical(true);
            }

            this.reversedEdges = null;
        }

        public VerticalCyclesManager()
        {
            this.a = null;
            this.edgeArray = null;
        }
    }
}
