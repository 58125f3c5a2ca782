/*
 * Maps between layout axes and drawing axes according to the static flag
 * SugiyamaAlgorithm.outHierarchyDirection. When the flag is true, coordinates pass through
 * unchanged. When it is false, x and y swap roles, so layer distance runs along the other screen
 * axis. Every method reads the flag at call time, so results computed before and after a change to
 * the flag use different orientations.
 */
namespace com.tormera.modules.impl.nlayout.alg.sugiyama.structure
{
    public class CoordinateManager
    {
        public static int getX(java.awt.Point p)
        {
            if (SugiyamaAlgorithm.outHierarchyDirection)
                return p.x;
            return p.y;
        }

        public static int getY(java.awt.Point p)
        {
            if (SugiyamaAlgorithm.outHierarchyDirection)
                return p.y;
            return p.x;
        }

        /// <summary>
        /// The same mapping applied to loose coordinates: with the flag false, getX(3, 7) returns 7
        /// and getY(3, 7) returns 3.
        /// </summary>
        public static int getX(int px, int py)
        {
            if (SugiyamaAlgorithm.outHierarchyDirection)
                return px;
            return py;
        }

        public static int getY(int px, int py)
        {
            if (SugiyamaAlgorithm.outHierarchyDirection)
                return py;
            return px;
        }

        public static void setX(java.awt.Point p, int x)
        {
            if (SugiyamaAlgorithm.outHierarchyDirection)
                p.x = x;
            else
                p.y = x;
        }

        public static void setY(java.awt.Point p, int y)
        {
            if (SugiyamaAlgorithm.outHierarchyDirection)
                p.y = y;
            else
                p.x = y;
        }

        /// <summary>
        /// The move vector is in layout axes. With the flag false, its x is added to p.y and its y
        /// to p.x, so moving (10,20) by (5,0) gives (10,25).
        /// </summary>
        public static void move(java.awt.Point p, java.awt.Point moveVector)
        {
            if (SugiyamaAlgorithm.outHierarchyDirection)
            {
                p.x = p.x + moveVector.x;
                p.y = p.y + moveVector.y;
            }
            else
            {
                p.x = p.x + moveVector.y;
                p.y = p.y + moveVector.x;
            }
        }

        /// <summary>
        /// Converts in place by swapping x and y when the flag is false. Two calls with the same
        /// flag restore the original point.
        /// </summary>
        public static void checkPosition(java.awt.Point p)
        {
            if (SugiyamaAlgorithm.outHierarchyDirection == false)
            {
                int temp = p.x;
                p.x = p.y;
                p.y = temp;
            }
        }

        /// <summary>
        /// Only the origin is swapped; width and height are left as they are.
        /// </summary>
        public static void checkPosition(java.awt.Rectangle rect)
        {
            if (SugiyamaAlgorithm.outHierarchyDirection == false)
            {
                int temp = rect.x;
                rect.x = rect.y;
                rect.y = temp;
            }
        }
    }
}
