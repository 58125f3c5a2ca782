/*
 * Decides whether two edges, reached through the Line objects passed to a crossing check, may
 * cross, using their levels and injection coordinates. The static permitCrossing sorts each pair
 * by shape. A self-loop goes to comparator1, and two edges that each stay on one level go to
 * comparator2, which chooses among comparator8, comparator9 and comparator7 by which end X values
 * coincide. A one-level edge paired with an edge touching that level goes to comparator6, and two
 * edges spanning the same two levels go to comparator3. Every other pairing returns false.
 */
using System;

using primitives = java.lang;
using system = java.lang.System;
using util = java.util;
using io = java.io;
using exceptions = java.lang;
using Math = java.lang.Math;

using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
    public sealed class EdgesCrossPermitter : CrossPermitter
    {

        public bool permitCrossing(Line l1, Line l2)
        {
            // Each Line's object must be an Edge, or the cast throws.
            Edge edge = (Edge)l1.getObject();
            Edge edge1 = (Edge)l2.getObject();

            return permitCrossing(edge, edge1);
        }

        public static bool permitCrossing(Edge edge1, Edge edge2)
        {
            Vertex vertex = edge1.vertex1;

            Vertex vertex1 = edge1.vertex2;

            Vertex vertex2 = edge2.vertex1;

            Vertex vertex3 = edge2.vertex2;

            int i = vertex.level;

            int j = vertex1.level;

            int k = vertex2.level;

            int l = vertex3.level;

            // Self-loops are checked first, and the loop is always passed as comparator1's first
            // argument.
            if (vertex == vertex1)
            {
                return comparator1(edge1, edge2);
            }

            if (vertex2 == vertex3)
            {
                return comparator1(edge2, edge1);
            }

            // i == j means edge1 stays on one level; it is then compared only with an edge that
            // has an end on that same level.
            if (i == j)
            {
                if (k == l)
                {
                    return i == k && comparator2(edge1, edge2);
                }

                if (k == i)
                {
                    return comparator6(edge1, edge2, leftInjection: true);
                }

                return l == i && comparator6(edge1, edge2, leftInjection: false);
            }

            if (k == l)
            {
                if (i == k)
                {
                    return comparator6(edge2, edge1, leftInjection: true);
                }

                return j == k && comparator6(edge2, edge1, leftInjection: false);
            }

            // Both edges span the same two levels, in the same direction (true) or in opposite
            // directions (false), so comparator3 reads edge2's ends in edge1's order.
            if (i == k && j == l)
            {
                return comparator3(edge1, edge2, leftToRight: true);
            }

            return i == l && j == k && comparator3(edge1, edge2, leftToRight: false);
            
        }

        /// <summary>
        /// Returns true when exactly one of edge2's injection points lies in the box spanned by
        /// edge1's; flag is always true, so the result is flag1 XOR flag2.
        /// </summary>
        private static bool comparator1(Edge edge1, Edge edge2)
        {
            bool flag = true;
            
            int x0 = edge1.getSrcInjectionX();

            int y0 = edge1.getSrcInjectionY();

            int x1 = edge1.getDstInjectionX();

            int y1 = edge1.getDstInjectionY();

            int x2 = edge2.getSrcInjectionX();

            int y2 = edge2.getSrcInjectionY();

            int x3 = edge2.getDstInjectionX();

            int y3 = edge2.getDstInjectionY();

            bool flag1 = isInside(x2, y2, x0, y0, x1, y1);

            bool flag2 = isInside(x3, y3, x0, y0, x1, y1);

            return !flag1 ? flag2 : flag2 ^ flag;
        }

        /// <summary>
        /// Inclusive bounding-box test, so points on the border count as inside.
        /// </summary>
        private static bool isInside(int x2, int y2, int x0, int y0, int x1, int y1)
        {
            return (Math.min(x0, x1) <= x2 && x2 <= Math.max(x0, x1) && Math.min(y0, y1) <= y2 && y2 <= Math.max(y0, y1)) ? true : false;

            
        }

        /// <summary>
        /// When end X values coincide, the matching ends are passed on, with true selecting the
        /// source end, as the pairing with getSrcInjectionX shows.
        /// </summary>
        private static bool comparator2(Edge edge1, Edge edge2)
        {
            int i = edge1.getSrcInjectionX();
            
            int j = edge1.getDstInjectionX();

            int k = edge2.getSrcInjectionX();

            int l = edge2.getDstInjectionX();

            if (i == k)
            {
                if (j == l)
                {
                    return comparator8(edge1, edge2, leftToRight: true);
                }

                return comparator9(edge1, true, edge2, true);
            }

            if (i == l)
            {
                if (j == k)
                {
                    return comparator8(edge1, edge2, leftToRight: false);
                }

                return comparator9(edge1, true, edge2, false);
            }
            if (j == k)
            {
                return comparator9(edge1, false, edge2, true);
            }

            if (j == l)
            {
                return comparator9(edge1, false, edge2, false);
            }
            else
            {
                return comparator7(edge1, edge2);
            }
        }

        /// <summary>
        /// x0 and y0 are both X values, of edge1's source and target. The result is false when
        /// edge1 keeps the same side at both levels. With x0 = 10, j = 20, y0 = 30 and k = 25 the
        /// order flips, giving true; with k = 35 it gives false. A tie at the source counts as
        /// edge1 being on the right.
        /// </summary>
        private static bool comparator3(Edge edge1, Edge edge2, bool leftToRight)
        {
            int x0 = edge1.getSrcInjectionX();

            int y0 = edge1.getDstInjectionX();

            int j = edge2.getInjectionX(leftToRight);

            int k = edge2.getInjectionX(leftToRight ^ true);

            if (x0 < j)
            {
                return y0 < k ? false : true;
            }

            return y0 > k ? false : true;
        }

        /// <summary>
        /// Returns true only when edge2 leaves edge1's level on the side given by edge1.way (a
        /// larger Y for way 2, a smaller one for way 1) and its end X lies strictly between edge1's
        /// end X values. For example: way 2, edge1 from X 10 to 50, edge2 at X 30 going from Y 100
        /// to 200.
        /// </summary>
        private static bool comparator6(Edge edge1, Edge edge2, bool leftInjection)
        {
            int k = edge2.getInjectionY(leftInjection); // aboutY

            int l = edge2.getInjectionY(leftInjection ^ true); // otherY

            if (l > k && edge1.way == 2 || l < k && edge1.way == 1)
            {
                int i = edge1.getSrcInjectionX();

                int j = edge1.getDstInjectionX();

                int i1 = Math.min(i, j);

                int j1 = Math.max(i, j);

                int k1 = edge2.getInjectionX(leftInjection);

                if (i1 < k1 && k1 < j1)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Same test as comparator3 but on Y values, for edges whose end X values match pairwise.
        /// </summary>
        private static bool comparator8(Edge edge1, Edge edge2, bool leftToRight)
        {
            int y0 = edge1.getSrcInjectionY();

            int y1 = edge1.getDstInjectionY();

            int i = edge2.getInjectionY(leftToRight);

            int j = edge2.getInjectionY(leftToRight ^ true);

            if (y0 < i)
            {
                return y1 < j ? false : true;
            }

            return y1 > j ? false : true;
        }


        /// <summary>
        /// Different ways give false. Otherwise the result is true when edge1's horizontal span is
        /// the shorter and its shared end lies on the way's side (smaller Y for way 1, larger for
        /// way 2), or when its span is the longer and the end lies on the other side. Equal spans
        /// give false. Example: way 2, Y 40 against 30, spans 20 and 50 give true.
        /// </summary>
        private static bool comparator9(Edge edge1, bool leftInjection, Edge edge2, bool rightInjection)
        {
            
            int i = edge1.way;
            
            int j = edge2.way;
            if (i != j)
            {
                return false;
            }

            int thisY = edge1.getInjectionY(leftInjection);

            int otherY = edge2.getInjectionY(rightInjection);

            int thisLeft = edge1.getInjectionX(leftInjection);

            int thisRight = edge1.getInjectionX(leftInjection ^ true);

            int thatLeft = edge2.getInjectionX(rightInjection);

            int thatRight = edge2.getInjectionX(rightInjection ^ true);

            if (i == 1 && thisY < otherY || i == 2 && thisY > otherY)
            {
                return Math.abs(thisLeft - thisRight) < Math.abs(thatLeft - thatRight) ? true : false;
            }

            return Math.abs(thisLeft - thisRight) > Math.abs(thatLeft - thatRight) ? true : false;
        }

        /// <summary>
        /// With equal ways, returns true only when the X spans partly overlap. edge1 over [10, 50]
        /// and edge2 over [30, 70] give true; a nested, disjoint or end-sharing edge2, such as [20,
        /// 40] or [50, 70], gives false.
        /// </summary>
        private static bool comparator7(Edge edge1, Edge edge2)
        {
            if (edge1.way != edge2.way)
            {
                return false;
            }

             
            int i = edge1.getSrcInjectionX();

            int j = edge1.getDstInjectionX();

            int k = edge2.getSrcInjectionX();

            int l = edge2.getDstInjectionX();

            int i1 = Math.min(i, j);

            int j1 = Math.max(i, j);

            int k1 = Math.min(k, l);

            int l1 = Math.max(k, l);

            if (i1 < k1 && k1 < j1)
            {
                return l1 > j1 ? true : false;
            }

            if (i1 < l1 && l1 < j1)
            {
                return k1 < i1 ? true : false;
            }

            return false;
        }
    }
}
