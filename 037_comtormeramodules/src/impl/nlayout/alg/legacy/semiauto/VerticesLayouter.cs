/*
 * Places the selected top-level vertices one at a time near the user focus point and steers them
 * around obstacles that linesManager tracks. doLayout orders the vertices greedily with isBetter.
 * For each vertex, tune searches square rings of growing size around the focus through tuneStep,
 * and tuneStep scores single spots with estimateCandidate. Each placed vertex is registered with
 * linesManager so later vertices avoid it, and the vertices it contains are shifted by the same
 * offset. The order is recomputed after every placement because isBetter counts neighbours not yet
 * processed.
 */
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.semiauto
{
    sealed public class VerticesLayouter
    {
        public VerticesLayouter(Optioner optioner, LinesManager linesManager)
        {
            myVertices = null;
            options = optioner;
            this.linesManager = linesManager;
        }
        
        /// <summary>
        /// Keeps the array in myVertices so the shift pass and the final pass can scan every
        /// vertex, including contained ones that are never placed directly.
        /// </summary>
        public void doLayout(Vertex[] vertices, Edge[] edges)
        {
            myVertices = vertices;
            // First pass only counts the candidates (selected and not inside another vertex) so
            // the array below can be sized exactly.
            int selectedVerticesAmount = 0;
            
            for (int j = 0; j < myVertices.Length; j++)
            {
                Vertex vertex = myVertices[j];
                if (vertex.isSelected() && vertex.getContainingNode() == null)
                    selectedVerticesAmount++;
            }
            
            // With no candidates nothing is moved and contained vertices are not registered
            // either.
            if (selectedVerticesAmount == 0) return;
            Vertex[] avertex1 = new Vertex[selectedVerticesAmount];
            int k = 0;
            
            for (int l = 0; l < myVertices.Length; l++)
            {
                Vertex vertex1 = myVertices[l];
                if (vertex1.isSelected() && vertex1.getContainingNode() == null)
                    avertex1[k++] = vertex1;
            }
            
            // A selection sort interleaved with placement: before vertex i1 is placed, the best of
            // the remaining vertices is swapped into slot i1. Sorting once up front would not
            // work, because processing a vertex changes the unprocessed-neighbour counts that
            // isBetter compares.
            for (int i1 = 0; i1 < avertex1.Length; i1++)
            {
                for (int j1 = i1 + 1; j1 < avertex1.Length; j1++)
                {
                    Vertex vertex2 = avertex1[i1];
                    Vertex vertex3 = avertex1[j1];
                    if (isBetter(vertex3, vertex2))
                    {
                        avertex1[i1] = vertex3;
                        avertex1[j1] = vertex2;
                    }
                }
                
                // The position is recorded before tune and process so the move can be measured as
                // a delta afterwards.
                Vertex vertex4 = avertex1[i1];
                int k1 = vertex4.getX();
                int l1 = vertex4.getY();
                tune(vertex4);
                vertex4.process();
                int i2 = vertex4.getX();
                int j2 = vertex4.getY();
                // Delta of the move. For example, a move from (40, 60) to (100, 90) gives (60,
                // 30), and every vertex whose containing node is this vertex is shifted by that
                // amount so it keeps its place inside it.
                int k2 = i2 - k1;
                int l2 = j2 - l1;
                
                for (int k3 = 0; k3 < myVertices.Length; k3++)
                {
                    Vertex vertex5 = myVertices[k3];
                    if (vertex5.getContainingNode() == vertex4)
                        vertex5.shift(k2, l2);
                }
            }
            
            // Contained vertices are not placed by the search, so they are registered as obstacles
            // and processed here, after their containers have moved.
            for (int l3 = 0; l3 < myVertices.Length; l3++)
            {
                Vertex vertex6 = myVertices[l3];
                if (vertex6.getContainingNode() != null)
                {
                    linesManager.add(vertex6);
                    vertex6.process();
                }
            }
        }
        
        /// <summary>
        /// Returns true when vertex should be placed before vertex1. A vertex without links never
        /// wins, and one with links beats one without.
        /// </summary>
        bool isBetter(Vertex vertex, Vertex vertex1)
        {
            int i = vertex.myLinks.Length;
            int j = vertex1.myLinks.Length;
            if (i == 0) return false;
            if (j == 0) return true;
            Link[] alink = vertex.myLinks;
            int k = 0;
            for (int l = 0; l < alink.Length; l++)
                if (!alink[l].myVertex.isProcessed()) k++;
            Link[] alink1 = vertex1.myLinks;
            int i1 = 0;
            for (int j1 = 0; j1 < alink1.Length; j1++)
                if (!alink1[j1].myVertex.isProcessed()) i1++;
            // More unprocessed neighbours wins. For example, vertex with 3 links and 2 unprocessed
            // beats vertex1 with 4 links and 1 unprocessed.
            if (k > i1)
                return true;
            // Reached only when k <= i1, so i1 <= k means a tie, which goes to the vertex with
            // more links in total. Equal counts on both give false.
            return i1 <= k && i > j;
        }
        
        /// <summary>
        /// Finds the lowest-cost spot for vertex around the focus point. Processed neighbours are
        /// temporarily added as obstacles grown by the minimum linked distance, so the vertex is
        /// kept at least that far from them.
        /// </summary>
        void tune(Vertex vertex)
        {
            int i = options.userFocusX;
            int j = options.userFocusY;
            int k = options.semiautoNodeLayoutStep;
            int l = options.semiautoNodeLayoutMinLinkedDistance;
            Link[] alink = vertex.myLinks;
            
            // Clearing the flags first lets the next loop add each neighbour only once, even if
            // several links lead to the same vertex.
            for (int i1 = 0; i1 < alink.Length; i1++)
                alink[i1].myVertex.tempFlag = false;
            
            for (int j1 = 0; j1 < alink.Length; j1++)
            {
                Vertex vertex3 = alink[j1].myVertex;
                if (vertex3.isProcessed() && !vertex3.tempFlag)
                {
                    // The neighbour's box is grown by l on every side. For example, l = 10 turns a
                    // 20 by 20 box at (50, 50) into a 40 by 40 box at (40, 40).
                    Rectangle rectangle = new Rectangle(vertex3.getLeft() - l, vertex3.getTop() - l, vertex3.getWidth() + 2 * l,
                            vertex3.getHeight() + 2 * l, vertex3 );
                    linesManager.add(rectangle);
                    vertex3.tempFlag = true;
                }
            }
            
            // k1 is the radius limit and l1 the best cost, both starting at int.MaxValue as "none
            // yet". i2 is the best radius and stays 0 if nothing better is found.
            int k1 = 0x7fffffff;
            int l1 = 0x7fffffff;
            int i2 = 0;
            
            // Radii grow by the layout step from 0. The first radius with a usable spot sets the
            // limit 10 steps further: with step 10 and the first hit at 30, k1 becomes 130, so
            // radii 30 to 120 are tried.
            for (int j2 = 0; j2 < k1; j2 += k)
            {
                int k2 = tuneStep(vertex, i, j, j2);
                if (k2 == 0x7fffffff) continue;
                if (k1 == 0x7fffffff) k1 = j2 + k * 10;
                if (k2 < l1)
                {
                    l1 = k2;
                    i2 = j2;
                }
            }
            
            // Each tuneStep call moves the vertex, so the search leaves it at the last radius
            // tried. This call puts it back at the best radius found.
            tuneStep(vertex, i, j, i2);
            linesManager.add(vertex);
            
            // Removes the temporary neighbour obstacles and resets their flags, so the next tune
            // starts from only the obstacles registered for good.
            for (int l2 = 0; l2 < alink.Length; l2++)
            {
                Vertex vertex4 = alink[l2].myVertex;
                if (vertex4.isProcessed() && vertex4.tempFlag)
                {
                    Rectangle rectangle1 = new Rectangle(vertex4.getLeft() - l,
                            vertex4.getTop() - l, vertex4.getWidth() + 2 * l, vertex4.getHeight() + 2 * l, vertex4);
                    linesManager.remove(rectangle1);
                    vertex4.tempFlag = false;
                }
            }
        }
        
        /// <summary>
        /// Scores the square ring with half-size k around (i, j), sampled at the layout step: first
        /// the top and bottom edges, then the left and right ones. Corners are visited twice, and
        /// at k = 0 all four passes test the single point (i, j).
        /// </summary>
        int tuneStep(Vertex vertex, int i, int j, int k)
        {
            int l = options.semiautoNodeLayoutStep;
            int byte0 = 0;
            int i1 = 0;
            int j1 = 0;
            int minCost = 0x7fffffff;
            int k1 = j - k;
            
            for (int l1 = i - k; l1 <= i + k; l1 += l)
            {
                byte0 = estimateCandidate(vertex, l1, k1);
                // A cost of 0 ends the search at once, and the vertex stays where
                // estimateCandidate put it.
                if (byte0 == 0)
                    return 0;
                if (minCost > byte0)
                {
                    minCost = byte0;
                    i1 = l1;
                    j1 = k1;
                }
            }
            
            // Bottom edge of the ring, at y = j + k.
            k1 = j + k;
            
            for (int l1 = i - k; l1 <= i + k; l1 += l)
            {
                byte0 = estimateCandidate(vertex, l1, k1);
                if (byte0 == 0)
                    return 0;
                if (minCost > byte0)
                {
                    minCost = byte0;
                    i1 = l1;
                    j1 = k1;
                }
            }
            
            // Left edge of the ring, at x = i - k, walking down through every y in the ring.
            int i2 = i - k;
            k1 = j - k;
            
            while (k1 <= j + k)
            {
                byte0 = estimateCandidate(vertex, i2, k1);
                if (byte0 == 0)
                    return 0;
                if (minCost > byte0)
                {
                    minCost = byte0;
                    i1 = i2;
                    j1 = k1;
                }
                k1 += l;
            }
            
            // Right edge of the ring, at x = i + k.
            i2 = i + k;
            k1 = j - k;
            
            while (k1 <= j + k)
            {
                byte0 = estimateCandidate(vertex, i2, k1);
                if (byte0 == 0)
                    return 0;
                if (minCost > byte0)
                {
                    minCost = byte0;
                    i1 = i2;
                    j1 = k1;
                }
                k1 += l;
            }
            // estimateCandidate moves the vertex each time, so the best candidate is applied
            // again. If every spot was rejected, the vertex stays at the last spot tried and
            // int.MaxValue is returned.
            if (minCost != 0x7fffffff)
                estimateCandidate(vertex, i1, j1);
            return minCost;
        }
        
        /// <summary>
        /// Treats (i, j) as the centre of vertex, moves the vertex there and returns its cost.
        /// int.MaxValue means rejected, 100 means it hits a line, 50 means it hits a GRectangle,
        /// and 0 means linesManager accepts the spot.
        /// </summary>
        int estimateCandidate(Vertex vertex, int i, int j)
        {
            int k = i - ((Rectangle)vertex).getWidth() / 2;
            
            // A spot whose left edge would be negative is rejected before the vertex is moved.
            if (k < 0)
                return 0x7fffffff;
            int l = j - vertex.getWidth() / 2;
            if (l < 0)
                return 0x7fffffff;
            vertex.setX(k);
            vertex.setY(l);
            
            // linesManager reports the blocking element through getReason. A Rectangle, such as
            // the grown neighbour boxes added in tune, rules the spot out. Any other kind of
            // element not listed here falls through to cost 0.
            if (!linesManager.isCorrect(vertex))
            {
                Element element = linesManager.getReason();
                if (element is Rectangle)
                    return 0x7fffffff;
                if (element is Line)
                    return 100;
                if (element is GRectangle)
                    return 50;
            }
            return 0;
        }
        
        Optioner options;
        LinesManager linesManager;
        /// <summary>
        /// Set on each doLayout call and kept after it.
        /// </summary>
        private Vertex[] myVertices;
    }
}
