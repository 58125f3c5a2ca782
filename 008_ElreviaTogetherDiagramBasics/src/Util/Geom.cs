/*
 * Stateless integer geometry for shape layout and hit testing: anchor points on rectangles,
 * distance and on-segment tests, segment intersection, conversion between angles and points on a
 * rectangle's border or an ellipse, clamping, and bounding rectangles. Results that return Point
 * are truncated to int, and AngleToPoint clamps through Range.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Util
{

    public class Geom
    {
        public static Point RectangleCenter(Rectangle rect)
        {

            // Rounds half-sizes to even: for a 7×7 rectangle at the origin this gives (4,4), while
            // Center truncates to (3,3); width 5 rounds 2.5 down to 2.
            int centerX = rect.X + (int)Math.Round((float)(rect.Width / 2f));
            int centerY = rect.Y + (int)Math.Round((float)(rect.Height / 2f));
            return new Point(centerX, centerY);
        }

        /// <summary>
        /// Measures to the infinite line, not the segment. lpx + v is the line's x at p's height,
        /// and u times sin(angle) is the perpendicular distance. Example: line (0,0)-(2,2) and p
        /// (2,0) give v=0, u=2, and 2·sin45° ≈ 1.414.
        /// </summary>
        public static double DistanceToLine(Point lp1, Point lp2, Point p)
        {
            if (lp1.X == lp2.X)
                return Math.Abs(p.X - lp1.X);
            if (lp1.Y == lp2.Y)
                return Math.Abs(p.Y - lp1.Y);

            double lpy = Math.Min(lp1.Y, lp2.Y);
            double deltax = Math.Abs(lp2.X - lp1.X);
            double deltay = Math.Abs(lp2.Y - lp1.Y);
            double slope = deltay / deltax;
            double angle = Math.Atan(slope);
            double v = (p.Y - lpy) * (lp2.X - lp1.X) / (lp2.Y - lp1.Y);
            double lpx = (lp1.Y < lp2.Y) ? lp1.X : lp2.X;
            double u = Math.Abs(p.X - lpx - v);
            return u * Math.Sin(angle);
        }

        /// <summary>
        /// Tests p2 against the segment p1 to p3: t is p2's projection as a fraction of the
        /// segment, and the point matches when the projected point is within less than 2 on both
        /// axes. Example: (0,0)-(10,0) with p2 (5,1) gives t=0.5 and a diff of 1, so true.
        /// </summary>
        public static bool LineContainsPoint(Point p1, Point p3, Point p2)
        {
            double deltax1 = p3.X - p1.X;
            double deltay1 = p3.Y - p1.Y;
            double deltax2 = p2.X - p1.X;
            double deltay2 = p2.Y - p1.Y;

            double a = deltax1 * deltax1 + deltay1 * deltay1;
            double t = (deltax2 * deltax1 + deltay2 * deltay1) / a;
            if ((t < 0.0) || (t > 1.0))
                return false;

            double diffX = t * deltax1 - deltax2;
            double diffY = t * deltay1 - deltay2;

            double maxDiff = Math.Max(Math.Abs(diffX), Math.Abs(diffY));
            return (maxDiff < 2.0);
        }

        /// <summary>
        /// Side midpoints use integer division, so a width of 5 puts the midpoint 2 from the left
        /// edge.
        /// </summary>
        public static Point South(Rectangle r)
        {
            return new Point(r.X + r.Width / 2, r.Y + r.Height);
        }
        public static Point Center(Rectangle r)
        {
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }
        public static Point West(Rectangle r)
        {
            return new Point(r.X, r.Y + r.Height / 2);
        }
        public static Point East(Rectangle r)
        {
            return new Point(r.X + r.Width, r.Y + r.Height / 2);
        }
        public static Point North(Rectangle r)
        {
            return new Point(r.X + r.Width / 2, r.Y);
        }

        /// <summary>
        /// When min exceeds max the second test wins: Range(10,5,7) returns 5.
        /// </summary>
        public static int Range(int min, int max, int value)
        {
            if (value < min)
            {
                value = min;
            }
            if (value > max)
            {
                value = max;
            }
            return value;
        }

        /// <summary>
        /// Squared distance, for comparing lengths without a square root.
        /// </summary>
        public static long Length2(int x1, int y1, int x2, int y2)
        {
            // no root
            return (x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1);
        }

        /// <summary>
        /// The root is truncated toward zero: (0,0)-(1,1) gives 1.
        /// </summary>
        public static long Length(int x1, int y1, int x2, int y2)
        {
            return (long)Math.Sqrt(Geom.Length2(x1, y1, x2, y2));
        }

        /// <summary>
        /// Scaling each offset by the other dimension treats the rectangle as a square, so corners
        /// map to ±45° and ±135°. Example: a 200×100 rectangle at the origin with p (200,100) gives
        /// atan2(10000,10000) = π/4; Y grows downward.
        /// </summary>
        public static double PointToAngle(Rectangle r, Point p)
        {
            int pdx = p.X - (r.X + r.Width / 2);
            int pdy = p.Y - (r.Y + r.Height / 2);

            // calculate angle
            return Math.Atan2((double)(pdy * r.Width), (double)(pdx * r.Height));
        }


        /// <summary>
        /// Maps an angle to the rectangle's border by projecting the angle onto the border: one
        /// coordinate hits an edge and the other is scaled, then clamped. When sin or cos is near
        /// zero the angle is treated as axis-aligned, to avoid dividing by almost nothing. Example:
        /// angle 0 gives (r.X+Width, r.Y+Height/2).
        /// </summary>
        public static Point AngleToPoint(Rectangle r, double angle)
        {
            double sin = Math.Sin(angle);
            double cos = Math.Cos(angle);
            double sincosRange = 0.0001;

            int x = 0;
            int y = 0;

            if (Math.Abs(sin) > sincosRange)
            {
                x = (int)((1 + cos / Math.Abs(sin)) / 2 * r.Width);
                x = Range(0, r.Width, x);
            }
            else
            {
                if (cos >= 0)
                    x = r.Width;
            }
            if (Math.Abs(cos) > sincosRange)
            {
                y = (int)((1 + sin / Math.Abs(cos)) / 2 * r.Height);
                y = Range(0, r.Height, y);
            }
            else
            {
                if (sin >= 0)
                    y = r.Height;
            }

            return new Point(r.X + x, r.Y + y);
        }

        /// <summary>
        /// fx and fy are the horizontal and vertical radii; the offset from the origin is truncated
        /// toward zero.
        /// </summary>
        public static Point PolarToPoint(double angle, double fx, double fy)
        {
            double sin = Math.Sin(angle);
            double cos = Math.Cos(angle);
            return new Point((int)(fx * cos), (int)(fy * sin));
        }

        /// <summary>
        /// Example: rectangle (0,0,100,50) at angle 0 gives center (50,25) plus (50,0), that is
        /// (100,25).
        /// </summary>
        public static Point OvalAngleToPoint(Rectangle r, double angle)
        {
            Point p = Center(r);
            Point p2 = PolarToPoint(angle, r.Width / 2, r.Height / 2);
            return new Point(p.X + p2.X, p.Y + p2.Y);
        }

        /// <summary>
        /// u is the position along AB and v along CD; a crossing needs both within [0,1]. Example:
        /// (0,0)-(10,10) against (0,10)-(10,0) gives div=-200 and u=v=0.5, so (5,5).
        /// </summary>
        public static Point Intersect(int xa, int ya, int xb, int yb, int xc, int yc, int xd, int yd)
        {
            double div = (xb - xa) * (yd - yc) - (yb - ya) * (xd - xc);
            double s = ((ya - yc) * (xd - xc) - (xa - xc) * (yd - yc));
            if (div == 0)
            {
                if (s == 0)
                {
                    // lines are identical
                    if ((xa < xb && (xb < xc || xb < xd)) || (xa > xb && (xb > xc || xb > xd)))
                        return new Point(xb, yb);
                    // Reached for collinear segments unless C or D lies past B along X in the
                    // direction from A to B; vertical segments, where xa equals xb, always come
                    // here.
                    return new Point(xa, ya);
                }
                else
                {
                    // lines are parallel
                    return Point.Empty;
                }
            }
            double u = s / div;
            double t = (ya - yc) * (xb - xa) - (xa - xc) * (yb - ya);
            double v = t / div;

            if (0.0 <= u && u <= 1.0 && 0.0 <= v && v <= 1.0)
            {
                int x = (int)(xa + (xb - xa) * u);
                int y = (int)(ya + (yb - ya) * u);
                return new Point(x, y);
            }

            return Point.Empty;
        }
        /// <summary>
        /// Example: r (10,10,20,20) with the point (40,5) grows to (10,5,30,25).
        /// </summary>
        public static Rectangle Union(Rectangle r, int newx, int newy)
        {
            int vx = Math.Min(r.X, newx);
            int nx = Math.Max(r.X + r.Width, newx);

            int vy = Math.Min(r.Y, newy);
            int ny = Math.Max(r.Y + r.Height, newy);
            return new Rectangle(vx, vy, nx - vx, ny - vy);
        }

        public static Rectangle Union(Rectangle r, Point pt)
        {
            return Union(r, pt.X, pt.Y);
        }

        /// <summary>
        /// The array must be non-empty, since rects[0] is read first.
        /// </summary>
        public static Rectangle Union(Rectangle[] rects)
        {
            Rectangle result = rects[0];
            for (int i = 1; i < rects.Length; i++)
            {
                result = Rectangle.Union(result, rects[i]);
            }
            return result;
        }

        /// <summary>
        /// Items must be boxed Points. A single point gives a zero-size rectangle there; (2,3) and
        /// (8,1) give (2,1,6,2).
        /// </summary>
        public static Rectangle Bounds(IList pts)
        {
            if (pts.Count == 0)
            {
                return Rectangle.Empty;
            }
            Point pt = (Point)pts[0];
            int ymin = pt.Y;
            int xmin = pt.X;
            int ymax = pt.Y;
            int xmax = pt.X;

            for (int i = 1; i < pts.Count; i++)
            {
                pt = (Point)pts[i];
                if (pt.X < xmin)
                {
                    xmin = pt.X;
                }
                if (pt.X > xmax)
                {
                    xmax = pt.X;
                }
                if (pt.Y < ymin)
                {
                    ymin = pt.Y;
                }
                if (pt.Y > ymax)
                {
                    ymax = pt.Y;
                }
            }
            return Rectangle.FromLTRB(xmin, ymin, xmax, ymax);
        }

    }
}
