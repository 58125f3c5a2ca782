/*
 * Breaks cycles among vertical edges by ordering the vertices and making each vertical edge whose
 * vertex1 comes after its vertex2 non-vertical. Those edges are remembered so
 * restoreVerticalCycles can make them vertical again. Repeated sweeps send vertices with no
 * incoming vertical links from unplaced neighbours to the front, and those with no outgoing ones
 * to the back. The rest are inserted into the middle one at a time, each at the slot that reverses
 * the fewest of its links. tempFlag and tempInt serve as scratch, and restore clears the list, so
 * a second restore does nothing.
 */
using System;
using System.Collections;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy
{
    public partial class VerticalCyclesManager
    {
        /// <summary>The vertices being ordered.</summary>
        private Vertex[] vertices;
        private Edge[] edgeArray = null;
        /// <summary>
        /// Edges made non-vertical by the last removeVerticalCycles; null once they have been
        /// restored.
        /// </summary>
        private System.Collections.ArrayList reversedEdges = null;

        public virtual void removeVerticalCycles(Vertex[] vertices, Edge[] edges)
        {
            this.vertices = vertices;
            this.edgeArray = edges;
            Vertex[] order = new Vertex[this.vertices.Length];
            // order fills from both ends: sources from front upward, sinks from back downward;
            // tempInt holds each vertex's final slot.
            int front = 0;
            int back = order.Length;

            for (int i = 0; i < this.vertices.Length; i++)
            {
                // tempFlag marks placed vertices; clearing it first stops flags from earlier uses
                // from counting as placed.
                this.vertices[i].tempFlag = false;
            }

            // Placing vertices can turn their neighbours into new sources or sinks, so sweeps
            // repeat until one places nothing.
            bool changed = true;

            while (changed)
            {
                changed = false;

                for (int j = 0; j < this.vertices.Length; j++)
                {
                    // Every slot is filled, so no cycle remains and the method returns without
                    // marking any edge.
                    if (front == back)
                    {
                        return ;
                    }

                    Vertex vertex = this.vertices[j];

                    if (!vertex.tempFlag)
                    {
                        bool hasIncoming = false;
                        bool hasOutgoing = false;

                        for (int k = 0; k < vertex.myLinks.Length; k++)
                        {
                            Link link = vertex.myLinks[k];

                            // Only vertical links to other, still unplaced vertices count;
                            // self-loops are skipped by the check below.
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

                            // iDirected above 0 counts as outgoing and anything else as incoming;
                            // a vertex with no counted links has no incoming link, so it goes to
                            // the front.
                            if (link.iDirected > 0)
                            {
                                hasOutgoing = true;
                            }
                            else
                            {
                                hasIncoming = true;
                            }

                            if (hasIncoming && hasOutgoing)
                            {
                                break;
                            }
                        }

                        if (!hasIncoming)
                        {
                            order[front] = vertex;
                            vertex.tempFlag = true;
                            vertex.tempInt = front;
                            front++;
                            changed = true;
                        }
                        else if (!hasOutgoing)
                        {
                            order[back = back - 1] = vertex;
                            vertex.tempFlag = true;
                            vertex.tempInt = back;
                            changed = true;
                        }
                    }
                }
            }

            if (front == back)
            {
                return ;
            }

            // Number of vertices already inserted, occupying order[front] up to order[front +
            // middleCount - 1].
            int middleCount = 0;

            for (int m = 0; m < this.vertices.Length; m++)
            {
                Vertex vertex2 = this.vertices[m];

                if (vertex2.tempFlag)
                {
                    continue;
                }

                if (middleCount == 0)
                {
                    order[front] = vertex2;
                    vertex2.tempFlag = true;
                    vertex2.tempInt = front;
                    middleCount++;
                    continue;
                }

                int fewestReversed = int.MaxValue;
                int bestSlot =  - 1;

                // Tries each of the middleCount + 1 gaps. A strictly smaller count is needed to
                // win, so ties keep the earliest slot, and a count that reaches the current best
                // stops early.
                for (int n = front; n <= front + middleCount; n++)
                {
                    int reversed = 0;

                    for (int k = 0; k < vertex2.myLinks.Length; k++)
                    {
                        Link link2 = vertex2.myLinks[k];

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
                        // out-of-range tempInt, and those outside front..back are ignored.
                        if (front <= tempInt && tempInt < back && ((link2.iDirected > 0) ? 1 : 0) == ((tempInt < n) ? 1 : 0))
                        {
                            reversed++;

                            if (reversed >= fewestReversed)
                            {
                                break;
                            }
                        }
                    }

                    if (reversed < fewestReversed)
                    {
                        fewestReversed = reversed;
                        bestSlot = n;
                    }
                }

                // Shifts the block right by one from slot bestSlot, keeping tempInt equal to each
                // vertex's slot.
                for (int slot = front + middleCount - 1; slot >= bestSlot; slot +=  - 1)
                {
                    order[slot + 1] = order[slot];
                    order[slot + 1].tempInt = slot + 1;
                }

                order[bestSlot] = vertex2;
                vertex2.tempFlag = true;
                vertex2.tempInt = bestSlot;
                middleCount++;
            }

            // Every vertex not placed by the sweeps must have gone into the middle, filling
            // exactly the slots from front up to back.
            if (middleCount != back - front)
            {
                throw new Exception("VCMG001");
            }

            this.reversedEdges = new System.Collections.ArrayList();

            for (int i = 0; i < this.edgeArray.Length; i++)
            {
                Edge edge = this.edgeArray[i];

                if (!edge.isVertical())
                {
                    continue;
                }

                if (edge.vertex1 == edge.vertex2)
                {
                    continue;
                }

                // vertex1 placed after vertex2 means this edge runs against the order, so it stops
                // being vertical, which removes it from every vertical cycle.
                if (edge.vertex1.tempInt > edge.vertex2.tempInt)
                {
                    edge.setVertical(false);
                    this.reversedEdges.Add(edge);
                }
            }
        }

        /// <summary>
        /// Makes the recorded edges vertical again and drops the list; nothing happens when no list
        /// is pending.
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
            this.vertices = null;
            this.edgeArray = null;
        }
    }
}
