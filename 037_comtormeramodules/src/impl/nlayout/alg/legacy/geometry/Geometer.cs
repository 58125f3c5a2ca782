/*
 * Checks whether two layout elements (points, line segments, axis-aligned rectangles and
 * GRectangles carrying a sine and cosine) keep the configured clearances, and moves points or
 * segments just far enough in one of four directions to restore them. mayCombine is the entry for
 * the checks: it asks the optional before-ignorer, dispatches on both runtime types to a
 * canCoexist overload, and asks the after-ignorer only when that finds a conflict. Every shift
 * method maps coordinates into a frame where the move is a decrease of y, computes a bound there,
 * usually subtracts one, and maps the new coordinate back. The scratch shapes p0, l0, r0 and gr0
 * are shared across calls, and the GRectangle checks temporarily overwrite nRectanglesSpace, so
 * calls on one instance should not run concurrently.
 */
using System;
using com.tormera.modules.impl.nlayout.alg.legacy;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{
	public sealed partial class Geometer
	{
		/// <summary>Shapes reused for the checks, so no new ones are made on every test.</summary>
		private Point p0;
		private Line l0;
		private Rectangle r0;
		private GRectangle gr0;
		/// <summary>
		/// Each shift method maps Up to the plain frame, Down to negated y, Left to swapped axes,
		/// and Right to swapped axes with the new y negated. Every move therefore becomes a
		/// decrease of the frame's y, and any other direction value throws.
		/// </summary>
		public const int UnknownDirection = 0;
		public const int UpDirection = 1;
		public const int DownDirection = 2;
		public const int LeftDirection = 3;
		public const int RightDirection = 4;
		/// <summary>
		/// Clearances: nLinesSpace between points and between a point and a line, nRectanglesSpace
		/// around plain rectangles, nIconsSpace around GRectangles.
		/// </summary>
		private int nLinesSpace;
		private int nRectanglesSpace;
		private int nIconsSpace;
		/// <summary>
		/// When null, two lines never conflict, even if they cross.
		/// </summary>
		private CrossPermitter crossPermitter;
		/// <summary>
		/// The before-ignorer can accept a pair without any geometric test, and the after-ignorer
		/// is asked only after a test fails; either may be null.
		/// </summary>
		private ConflictIgnorer conflictIgnorerBefore;
		private ConflictIgnorer conflictIgnorerAfter;

		/// <summary>
		/// Copies the three spacings from optioner once; the scratch shapes are made here and are
		/// later only reset through set.
		/// </summary>
		public Geometer(Optioner optioner)
		{
			crossPermitter = null;
			conflictIgnorerBefore = null;
			conflictIgnorerAfter = null;
			p0 = new Point(0, 0, null);
			l0 = new Line(0, 0, 0, 0, null);
			r0 = new Rectangle(0, 0, 0, 0, null);
			gr0 = new GRectangle(0, 0, 0, 0, 0.0f, 0.0f, null);
			nLinesSpace = optioner.nLinesSpace;
			nRectanglesSpace = optioner.nRectanglesSpace;
			nIconsSpace = optioner.nIconsSpace;
		}

		public void setCrossPermitter(CrossPermitter crossPermitter)
		{
			this.crossPermitter = crossPermitter;
		}

		public CrossPermitter getCrossPermitter()
		{
			return crossPermitter;
		}

		public void setConflictIgnorerBefore(ConflictIgnorer conflictIgnorer)
		{
			this.conflictIgnorerBefore = conflictIgnorer;
		}

		public ConflictIgnorer getConflictIgnorerBefore()
		{
			return conflictIgnorerBefore;
		}

		public void setConflictIgnorerAfter(ConflictIgnorer conflictIgnorer)
		{
			this.conflictIgnorerAfter = conflictIgnorer;
		}

		public ConflictIgnorer getConflictIgnorerAfter()
		{
			return conflictIgnorerAfter;
		}

		/// <summary>
		/// Moves p1 in direction until the segment from p1 to the fixed p2 clears rect enlarged by
		/// nRectanglesSpace. In the frame, e is the enlarged near edge and x and rx are the
		/// enlarged side edges. Example: Up, rect left 10, top 20, right 30, bottom 40, spacing 2
		/// gives e 18, x 8, rx 32; p1 (20, 25) and p2 (20, 0) take the middle branch, so
		/// intersectionY is 18, then 17, and p1.y becomes 17.
		/// </summary>
		public void shiftOnePointForOK(Point p1, Point p2, Rectangle rect, int direction)
		{
			int x1;
			int y1;
			int x2;
			int y2;
			int e;
			int x;
			int rx;
			switch (direction)
			{
				case UpDirection:
					x1 = p1.x;
					y1 = p1.y;
					x2 = p2.x;
					y2 = p2.y;
					e = rect.getTop() - nRectanglesSpace;
					x = rect.getLeft() - nRectanglesSpace;
					rx = rect.getRight() + nRectanglesSpace;
					break;
				case DownDirection:
					x1 = p1.x;
					y1 = -p1.y;
					x2 = p2.x;
					y2 = -p2.y;
					e = -rect.getBottom() - nRectanglesSpace;
					x = rect.getLeft() - nRectanglesSpace;
					rx = rect.getRight() + nRectanglesSpace;
					break;
				case LeftDirection:
					x1 = p1.y;
					y1 = p1.x;
					x2 = p2.y;
					y2 = p2.x;
					e = rect.getLeft() - nRectanglesSpace;
					x = rect.getTop() - nRectanglesSpace;
					rx = rect.getBottom() + nRectanglesSpace;
					break;
				case RightDirection:
					x1 = p1.y;
					y1 = -p1.x;
					x2 = p2.y;
					y2 = -p2.x;
					e = -rect.getRight() - nRectanglesSpace;
					x = rect.getTop() - nRectanglesSpace;
					rx = rect.getBottom() + nRectanglesSpace;
					break;
				default:
					throw new InvalidOperationException("GEOM001");
			}

			// When p1 is beside the box, the ray from p2 through a box corner is extended to p1's
			// column, and the corner depends on whether p2 is at or beyond e (y2 <= e). When p1 is
			// within the box's span, a corner is used only if p2 lies past e on the far side and
			// outside the span; otherwise clearing e is enough.
			int intersectionY;
			if (x1 <= x)
			{
				if (y2 <= e)
					intersectionY = calculateIntersectionWithVertical(x2, y2, x, e, x1);
				else
					intersectionY = calculateIntersectionWithVertical(x2, y2, rx, e, x1);
			}
			else if (x1 >= rx)
			{
				if (y2 <= e)
					intersectionY = calculateIntersectionWithVertical(x2, y2, rx, e, x1);
				else
					intersectionY = calculateIntersectionWithVertical(x2, y2, x, e, x1);
			}
			else
			{
				if (y2 > e)
				{
					if (x2 <= x)
						intersectionY = calculateIntersectionWithVertical(x2, y2, x, e, x1);
					else if (x2 >= rx)
						intersectionY = calculateIntersectionWithVertical(x2, y2, rx, e, x1);
					else
						intersectionY = e;
				}
				else
				{
					intersectionY = e;
				}
			}

			// The extra unit keeps p1 strictly past the bound; a result that does not move p1
			// forward throws CannotShiftException instead of moving it back or leaving it.
			intersectionY -= 1;
			if (intersectionY >= y1)
				throw new CannotShiftException();

			// Undoes the first switch's negation and axis swap for p1 only.
			switch (direction)
			{
				case UpDirection:
					p1.y = intersectionY;
					break;
				case DownDirection:
					p1.y = -intersectionY;
					break;
				case LeftDirection:
					p1.x = intersectionY;
					break;
				case RightDirection:
					p1.x = -intersectionY;
					break;
			}
		}

		/// <summary>
		/// Builds r0 from grect's left, top, max width and max height, enlarged by nIconsSpace -
		/// nRectanglesSpace per side, so the rectangle overload's own margin brings the total to
		/// nIconsSpace. r0 is scratch and gets overwritten.
		/// </summary>
		public void shiftOnePointForOK(Point p1, Point p2, GRectangle grect, int direction)
		{
			int totalSpace = nIconsSpace - nRectanglesSpace;
			r0.set(grect.getLeft() - totalSpace, grect.getTop() - totalSpace,
				grect.calculateMaxWidth() + 2 * totalSpace, grect.calculateMaxHeight() + 2 * totalSpace, null);
			shiftOnePointForOK(p1, p2, r0, direction);
		}

		/// <summary>
		/// Treats p3 as a square with half-side nLinesSpace - nRectanglesSpace. Example: spacings 6
		/// and 2 give an 8 by 8 square at (p3.x - 4, p3.y - 4), which reaches 6 from p3 on each
		/// side once the rectangle overload adds its margin of 2.
		/// </summary>
		public void shiftOnePointForOK(Point p1, Point p2, Point p3, int direction)
		{
			int totalSpace = nLinesSpace - nRectanglesSpace;
			r0.set(p3.x - totalSpace, p3.y - totalSpace, 2 * totalSpace, 2 * totalSpace, null);
			shiftOnePointForOK(p1, p2, r0, direction);
		}

		/// <summary>
		/// Puts p1 on the circle of radius nLinesSpace around p2: the frame y becomes y2 minus the
		/// rounded-up half chord at p1's column. Example: nLinesSpace 5 and a column offset of 3
		/// give sqrt(25 - 9) = 4, so the frame y becomes y2 - 4. No extra unit is subtracted here,
		/// and a result not ahead of p1 throws GEOM003.
		/// </summary>
		public void shiftPointForOK(Point p1, Point p2, int direction)
		{
			int x1;
			int y1;
			int x2;
			int y2;
			switch (direction)
			{
				case UpDirection:
					x1 = p1.x;
					y1 = p1.y;
					x2 = p2.x;
					y2 = p2.y;
					break;
				case DownDirection:
					x1 = p1.x;
					y1 = -p1.y;
					x2 = p2.x;
					y2 = -p2.y;
					break;
				case LeftDirection:
					x1 = p1.y;
					y1 = p1.x;
					x2 = p2.y;
					y2 = p2.x;
					break;
				case RightDirection:
					x1 = p1.y;
					y1 = -p1.x;
					x2 = p2.y;
					y2 = -p2.x;
					break;
				default:
					throw new InvalidOperationException("GEM002");
			}

			int intersectionY = y2 - (int) Math.Ceiling(Math.Sqrt((double) (nLinesSpace * nLinesSpace - (x1 - x2) * (x1 - x2))));
			if (intersectionY >= y1)
				throw new InvalidOperationException("GEOM003");

			switch (direction)
			{
				case UpDirection:
					p1.y = intersectionY;
					break;
				case DownDirection:
					p1.y = -intersectionY;
					break;
				case LeftDirection:
					p1.x = intersectionY;
					break;
				case RightDirection:
					p1.x = -intersectionY;
					break;
			}
		}

		/// <summary>
		/// Moves p until it is at least nLinesSpace from the segment line, passing on its smaller-y
		/// side in the frame. For a vertical segment the bound is the circle around its upper end.
		/// Otherwise the segment is offset by nLinesSpace along its normal; p's column either hits
		/// that offset segment or, beyond its ends, the circle around the nearer endpoint.
		/// </summary>
		public void shiftPointForOK(Point p, Line line, int direction)
		{
			int x1;
			int y1;
			int x2;
			int y2;
			int x3;
			int y3;
			switch (direction)
			{
				case UpDirection:
					x1 = p.x;
					y1 = p.y;
					x2 = line.x1;
					y2 = line.y1;
					x3 = line.x2;
					y3 = line.y2;
					break;
				case DownDirection:
					x1 = p.x;
					y1 = -p.y;
					x2 = line.x1;
					y2 = -line.y1;
					x3 = line.x2;
					y3 = -line.y2;
					break;
				case LeftDirection:
					x1 = p.y;
					y1 = p.x;
					x2 = line.y1;
					y2 = line.x1;
					x3 = line.y2;
					y3 = line.x2;
					break;
				case RightDirection:
					x1 = p.y;
					y1 = -p.x;
					x2 = line.y1;
					y2 = -line.x1;
					x3 = line.y2;
					y3 = -line.x2;
					break;
				default:
					throw new InvalidOperationException("GEOM004");
			}

			int intersectionY;
			if (x2 == x3)
			{
				intersectionY = Math.Min(y2, y3) - (int) Math.Ceiling(Math.Sqrt((double) (nLinesSpace * nLinesSpace - (x1 - x2) * (x1 - x2))));
			}
			else
			{
				int minX, minY, maxX, maxY;
				if (x2 < x3)
				{
					minX = x2;
					minY = y2;
					maxX = x3;
					maxY = y3;
				}
				else
				{
					minX = x3;
					minY = y3;
					maxX = x2;
					maxY = y2;
				}

				// dx is negative here, so addX is negative and the offset (add, addX),
				// perpendicular to (dx, dy) with length close to nLinesSpace, points to smaller y.
				// Example: segment (0, 10)–(20, 10) with nLinesSpace 5 gives koeff 0.25, add 0 and
				// addX -5; the offset segment runs (0, 5)–(20, 5), and a p at column 10 ends at 5
				// - 1 - 1 = 3.
				int dx = minX - maxX;
				int dy = minY - maxY;
				double koeff = nLinesSpace / Math.Sqrt((double) (dx * dx + dy * dy));
				int add = -(int) Math.Floor(koeff * dy + 0.5d);
				int addX = (int) Math.Floor(koeff * dx);
				int sAll_1x = minX + add;
				int sAll_1y = minY + addX;
				int sAll_2x = maxX + add;
				int sAll_2y = maxY + addX;
				if (x1 < sAll_1x)
				{
					intersectionY = minY - (int) Math.Ceiling(Math.Sqrt((double) (nLinesSpace * nLinesSpace - (x1 - minX) * (x1 - minX))));
				}
				else if (x1 > sAll_2x)
				{
					intersectionY = maxY - (int) Math.Ceiling(Math.Sqrt((double) (nLinesSpace * nLinesSpace - (x1 - maxX) * (x1 - maxX))));
				}
				else
				{
					intersectionY = calculateIntersectionWithVertical(sAll_1x, sAll_1y, sAll_2x, sAll_2y, x1) - 1;
				}
			}

			// Unlike the other shifts, an unreachable bound does not throw; after a message on
			// standard output, p moves just one unit forward.
			intersectionY -= 1;
			if (intersectionY >= y1)
			{
				Console.Out.WriteLine("Cannot resolve shift: " + intersectionY + " " + y1);
				intersectionY = y1 - 1;
			}

			switch (direction)
			{
				case UpDirection:
					p.y = intersectionY;
					break;
				case DownDirection:
					p.y = -intersectionY;
					break;
				case LeftDirection:
					p.x = intersectionY;
					break;
				case RightDirection:
					p.x = -intersectionY;
					break;
			}
		}

		/// <summary>
		/// Snaps p's coordinate on the move axis to grect's near edge plus nIconsSpace and leaves
		/// the other coordinate alone; a point already on or past that line throws. Example: Up,
		/// top 50, nIconsSpace 4 sets p.y to 46 whenever p.y is above 46.
		/// </summary>
		public void shiftPointForOK(Point p, GRectangle grect, int direction)
		{
			switch (direction)
			{
				case UpDirection:
					int top = grect.getTop() - nIconsSpace;
					if (p.y <= top)
						throw new InvalidOperationException("GEOM005");
					p.y = top;
					break;
				case DownDirection:
					int bottom = grect.getBottom() + nIconsSpace;
					if (p.y >= bottom)
						throw new InvalidOperationException("GEOM006");
					p.y = bottom;
					break;
				case LeftDirection:
					int left = grect.getLeft() - nIconsSpace;
					if (p.x <= left)
						throw new InvalidOperationException("GEOM007");
					p.x = left;
					break;
				case RightDirection:
					int right = grect.getRight() + nIconsSpace;
					if (p.x >= right)
						throw new InvalidOperationException("GEOM008");
					p.x = right;
					break;
				default:
					throw new InvalidOperationException("GEOM009");
			}
		}

		/// <summary>
		/// Moves p1 so the segment from p1 to the fixed p2 passes over line on its smaller-y side
		/// in the frame instead of crossing it.
		/// </summary>
		public void shiftOnePointForNotCross(Point p1, Point p2, Line line, int direction)
		{
			int x1;
			int y1;
			int x2;
			int y2;
			int x3;
			int y3;
			int x4;
			int y4;
			switch (direction)
			{
				case UpDirection:
					x1 = p1.x;
					y1 = p1.y;
					x2 = p2.x;
					y2 = p2.y;
					x3 = line.x1;
					y3 = line.y1;
					x4 = line.x2;
					y4 = line.y2;
					break;
				case DownDirection:
					x1 = p1.x;
					y1 = -p1.y;
					x2 = p2.x;
					y2 = -p2.y;
					x3 = line.x1;
					y3 = -line.y1;
					x4 = line.x2;
					y4 = -line.y2;
					break;
				case LeftDirection:
					x1 = p1.y;
					y1 = p1.x;
					x2 = p2.y;
					y2 = p2.x;
					x3 = line.y1;
					y3 = line.x1;
					x4 = line.y2;
					y4 = line.x2;
					break;
				case RightDirection:
					x1 = p1.y;
					y1 = -p1.x;
					x2 = p2.y;
					y2 = -p2.x;
					x3 = line.y1;
					y3 = -line.x1;
					x4 = line.y2;
					y4 = -line.x2;
					break;
				default:
					throw new InvalidOperationException("GEOM010");
			}

			int intersectionY;
			// A vertical line is cleared past its upper end: directly when p1 and p2 share a
			// column, otherwise by extending the ray from p2 through that end to p1's column.
			if (x3 == x4)
			{
				int lineY = Math.Min(y3, y4);
				if (x1 == x2)
				{
					intersectionY = lineY;
				}
				else
				{
					intersectionY = calculateIntersectionWithVertical(x2, y2, x3, lineY, x1);
				}
			}
			else
			{
				int minX, minY, maxX, maxY;
				if (x3 < x4)
				{
					minX = x3;
					minY = y3;
					maxX = x4;
					maxY = y4;
				}
				else
				{
					minX = x4;
					minY = y4;
					maxX = x3;
					maxY = y3;
				}

				// If the line covers p2's column at or ahead of p2, p2 itself lies beyond the
				// line, and moving p1 alone cannot help.
				if (minX <= x2 && x2 <= maxX)
				{
					int iy = calculateIntersectionWithVertical(x3, y3, x4, y4, x2);
					if (iy <= y2)
						throw new CannotShiftException();
				}

				// MaxValue marks p1's column as outside the line's span, which sends control into
				// the endpoint cases below.
				intersectionY = Int32.MaxValue;
				if (minX <= x1 && x1 <= maxX)
				{
					intersectionY = calculateIntersectionWithVertical(x3, y3, x4, y4, x1);
				}

				// Here p1 is outside the span or already ahead of the line in its column, so the
				// segment is aimed from p2 past an endpoint. The minX or maxX end is chosen by
				// which side the columns of p1 and p2 reach past. When neither applies, the end is
				// chosen by comparing the segment's height at x3 with y3.
				if (intersectionY > y1)
				{
					if (x1 < minX && x2 <= maxX || x2 < minX && x1 <= maxX)
					{
						intersectionY = calculateIntersectionWithVertical(x2, y2, minX, minY, x1);
					}
					else if (x1 > maxX && x2 >= minX || x2 > maxX && x1 >= minX)
					{
						intersectionY = calculateIntersectionWithVertical(x2, y2, maxX, maxY, x1);
					}
					else
					{
						int iy = calculateIntersectionWithVertical(x1, y1, x2, y2, x3);
						if (iy >= y3)
						{
							intersectionY = calculateIntersectionWithVertical(x2, y2, x3, y3, x1);
						}
						else
						{
							intersectionY = calculateIntersectionWithVertical(x2, y2, x4, y4, x1);
						}
					}
				}
			}

			intersectionY -= 1;
			if (intersectionY >= y1)
				throw new CannotShiftException();

			switch (direction)
			{
				case UpDirection:
					p1.y = intersectionY;
					break;
				case DownDirection:
					p1.y = -intersectionY;
					break;
				case LeftDirection:
					p1.x = intersectionY;
					break;
				case RightDirection:
					p1.x = -intersectionY;
					break;
			}
		}

		/// <summary>
		/// A copy of p in scratch p0 is shifted against the line in the reversed direction. The
		/// line then moves by the negated displacement, so it keeps the same distance from p that p
		/// would have needed.
		/// </summary>
		public void shiftLineForOK(Line line, Point p, int direction)
		{
			int d;
			switch (direction)
			{
				case UpDirection:
					d = DownDirection;
					break;
				case DownDirection:
					d = UpDirection;
					break;
				case LeftDirection:
					d = RightDirection;
					break;
				case RightDirection:
					d = LeftDirection;
					break;
				default:
					throw new InvalidOperationException("GEOM011");
			}

			p0.set(p.x, p.y, null);
			shiftPointForOK(p0, line, d);
			int dlx = p0.x - p.x;
			int dly = p0.y - p.y;
			line.shift(-dlx, -dly);
		}

		/// <summary>
		/// Finds a negative frame shift that moves l1 toward smaller y, past l2, and applies it
		/// along direction. When both lines are vertical, the shift is l2's larger y minus l1's
		/// smaller y, minus one.
		/// </summary>
		public void shiftLineForNotCross(Line l1, Line l2, int direction)
		{
			int x1;
			int y1;
			int x2;
			int y2;
			int xx1;
			int yy1;
			int xx2;
			int yy2;
			switch (direction)
			{
				case UpDirection:
					x1 = l1.x1;
					y1 = l1.y1;
					x2 = l1.x2;
					y2 = l1.y2;
					xx1 = l2.x1;
					yy1 = l2.y1;
					xx2 = l2.x2;
					yy2 = l2.y2;
					break;
				case DownDirection:
					x1 = l1.x1;
					y1 = -l1.y1;
					x2 = l1.x2;
					y2 = -l1.y2;
					xx1 = l2.x1;
					yy1 = -l2.y1;
					xx2 = l2.x2;
					yy2 = -l2.y2;
					break;
				case LeftDirection:
					x1 = l1.y1;
					y1 = l1.x1;
					x2 = l1.y2;
					y2 = l1.x2;
					xx1 = l2.y1;
					yy1 = l2.x1;
					xx2 = l2.y2;
					yy2 = l2.x2;
					break;
				case RightDirection:
					x1 = l1.y1;
					y1 = -l1.x1;
					x2 = l1.y2;
					y2 = -l1.x2;
					xx1 = l2.y1;
					yy1 = -l2.x1;
					xx2 = l2.y2;
					yy2 = -l2.x2;
					break;
				default:
					throw new InvalidOperationException("GEOM012");
			}

			int intersectionY;
			if (x1 == x2)
			{
				if (xx1 == xx2)
				{
					intersectionY = Math.Max(yy1, yy2) - Math.Min(y1, y2);
				}
				else
				{
					int intersectionLevel = calculateIntersectionWithVertical(xx1, yy1, xx2, yy2, x1);
					intersectionY = intersectionLevel - Math.Max(y1, y2);
				}
			}
			else
			{
				// (dv_x, dv_y) is a normal of l1, flipped so that dv_y is negative (x1 differs
				// from x2 here). Its dot product with l2's direction picks the l2 endpoint farther
				// toward smaller y; a zero product, from an l2 parallel to l1 or of zero length,
				// throws GEOM013.
				int dv_x = y2 - y1;
				int dv_y = x1 - x2;
				if (dv_y > 0)
				{
					dv_x = -dv_x;
					dv_y = -dv_y;
				}

				int dl = dv_x * (xx2 - xx1) + dv_y * (yy2 - yy1);

				int pointOutsideX;
				int pointOutsideY;
				if (dl > 0)
				{
					pointOutsideX = xx2;
					pointOutsideY = yy2;
				}
				else if (dl < 0)
				{
					pointOutsideX = xx1;
					pointOutsideY = yy1;
				}
				else
				{
					throw new InvalidOperationException("GEOM013");
				}

				int blockX_1, blockY_1, blockX_2, blockY_2;
				if (x1 < x2)
				{
					blockX_1 = x1;
					blockY_1 = y1;
					blockX_2 = x2;
					blockY_2 = y2;
				}
				else
				{
					blockX_1 = x2;
					blockY_1 = y2;
					blockX_2 = x1;
					blockY_2 = y1;
				}

				// If that endpoint lies in l1's column span, the shift lifts l1 above it at that
				// column; otherwise it uses the height of l2's line at l1's nearer end.
				if (blockX_1 <= pointOutsideX)
				{
					if (pointOutsideX <= blockX_2)
					{
						int intersectionLevel = calculateIntersectionWithVertical(x1, y1, x2, y2, pointOutsideX);
						intersectionY = pointOutsideY - intersectionLevel;
					}
					else
					{
						int intersectionLevel = calculateIntersectionWithVertical(xx1, yy1, xx2, yy2, blockX_2);
						intersectionY = intersectionLevel - blockY_2;
					}
				}
				else
				{
					int intersectionLevel = calculateIntersectionWithVertical(xx1, yy1, xx2, yy2, blockX_1);
					intersectionY = intersectionLevel - blockY_1;
				}
			}

			// The total shift must be negative in the frame so that l1 moves forward; otherwise
			// GEOM014 is thrown.
			intersectionY -= 1;
			if (intersectionY >= 0)
				throw new InvalidOperationException("GEOM014");

			switch (direction)
			{
				case UpDirection:
					l1.shift(0, intersectionY);
					break;
				case DownDirection:
					l1.shift(0, -intersectionY);
					break;
				case LeftDirection:
					l1.shift(intersectionY, 0);
					break;
				case RightDirection:
					l1.shift(-intersectionY, 0);
					break;
			}
		}

		/// <summary>
		/// Returns the y at column x of the infinite line through the two points, and integer
		/// division truncates toward zero. Example: through (0, 0) and (10, 20) at x 5 gives 0 + 5
		/// * (-20) / (-10) = 10; through (0, 0) and (3, 1) at x 1 gives 0. Equal x values return y1
		/// + 2 instead of dividing.
		/// </summary>
		public static int calculateIntersectionWithVertical(int x1, int y1, int x2, int y2, int x)
		{
			int dx = x1 - x2;
			if (dx == 0) return y1 + 2;
			return y1 + (x - x1) * (y1 - y2) / dx;
		}

		/// <summary>
		/// The same computation with the axes swapped gives the x at row y; a horizontal line
		/// returns x1 + 2.
		/// </summary>
		public static int calculateIntersectionWithHorizontal(int x1, int y1, int x2, int y2, int y)
		{
			int dy = y1 - y2;
			if (dy == 0) return x1 + 2;
			return x1 + (y - y1) * (x1 - x2) / dy;
		}

		/// <summary>
		/// Float forms of the two helpers, with the same special cases and no truncation.
		/// </summary>
		public static float calculateIntersectionWithVertical(float x1, float y1, float x2, float y2, float x)
		{
			float dx = x1 - x2;
			if (dx == 0) return y1 + 2f;
			return y1 + (x - x1) * (y1 - y2) / dx;
		}

		public static float calculateIntersectionWithHorizontal(float x1, float y1, float x2, float y2, float y)
		{
			float dy = y1 - y2;
			if (dy == 0) return x1 + 2f;
			return x1 + (y - y1) * (x1 - x2) / dy;
		}

		/// <summary>
		/// Solves for k, the weight of (x1, y1) against (x2, y2), and l for the other segment.
		/// Bounds are inclusive, so touching at an endpoint counts as a crossing, while a zero
		/// denominator (parallel or collinear) never does. Example: (0, 0)–(10, 10) against (0,
		/// 10)–(10, 0) gives denominator 200 and k = l = 0.5.
		/// </summary>
		public static bool lineCrossLine(int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4)
		{
			int xx1 = x1 - x2;
			int xx2 = x4 - x3;
			int xx3 = x4 - x2;

			int yy1 = y1 - y2;
			int yy2 = y4 - y3;
			int yy3 = y4 - y2;

			int denominator = xx1 * yy2 - yy1 * xx2;
			if (denominator == 0)
				return false;
			
			double k = (double) (yy2 * xx3 - xx2 * yy3) / (double) denominator;
			if (k < 0d || 1d < k)
				return false;

			double l = (double) (xx1 * yy3 - yy1 * xx3) / (double) denominator;
			if (l < 0d || 1d < l)
				return false;

			return true;
		}

		/// <summary>
		/// Same test; on a crossing it returns k·P1 + (1 − k)·P2 rounded half up, otherwise null.
		/// </summary>
		public static Point calculateCrossPoint(int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4)
		{
			int xx1 = x1 - x2;
			int xx2 = x4 - x3;
			int xx3 = x4 - x2;

			int yy1 = y1 - y2;
			int yy2 = y4 - y3;
			int yy3 = y4 - y2;

			int denominator = xx1 * yy2 - yy1 * xx2;
			if (denominator == 0)
				return null;

			double k = (double) (yy2 * xx3 - xx2 * yy3) / (double) denominator;
			if (k < 0d || 1d < k)
				return null;

			double l = (double) (xx1 * yy3 - yy1 * xx3) / (double) denominator;
			if (l < 0d || 1d < l)
				return null;

			return new Point((int) Math.Floor(x1 * k + x2 * (1d - k) + 0.5d), (int) Math.Floor(y1 * k + y2 * (1d - k) + 0.5d));
		}

		public static bool lineCrossRectangle(Line l, Rectangle r)
		{
			return lineCrossRectangle(l.getX1(), l.getY1(), l.getX2(), l.getY2(), r.getLeft(), r.getTop(), r.getRight(), r.getBottom());
		}

		/// <summary>
		/// Classifies each endpoint per axis as -1 (at or before top or left), 0 (strictly inside)
		/// or 1 (at or beyond bottom or right), so border points count as outside. Exactly one
		/// endpoint inside gives true. Sharing the middle band on one axis means the segment passes
		/// straight through, and sharing an outer band keeps it on one side. Only when both bands
		/// differ are the edges on the endpoints' sides intersected, with strict bounds.
		/// </summary>
		public static bool lineCrossRectangle(int x1, int y1, int x2, int y2, int left, int top, int right, int bottom)
		{
			int c1_y = (y1 <= top) ? -1 : (y1 < bottom ? 0 : 1);
			int c1_x = (x1 <= left) ? -1 : (x1 < right ? 0 : 1);
			int c2_y = (y2 <= top) ? -1 : (y2 < bottom ? 0 : 1);
			int c2_x = (x2 <= left) ? -1 : (x2 < right ? 0 : 1);

			if (c1_y == 0 && c1_x == 0)
				return (c2_y == 0 && c2_x == 0) ? false : true;
			if (c2_y == 0 && c2_x == 0)
				return true;

			if (c1_y == c2_y)
			{
				if (c1_y == 0 && c1_x != c2_x)
					return true;
			}
			else if (c1_x == c2_x)
			{
				if (c1_x == 0)
					return true;
			}
			else
			{
				if (c1_x < 0 || c2_x < 0)
				{
					int yyy = calculateIntersectionWithVertical(x1, y1, x2, y2, left);
					if (top < yyy && yyy < bottom)
						return true;
				}

				if (c1_x > 0 || c2_x > 0)
				{
					int yyy = calculateIntersectionWithVertical(x1, y1, x2, y2, right);
					if (top < yyy && yyy < bottom)
						return true;
				}

				if (c1_y < 0 || c2_y < 0)
				{
					int xxx = calculateIntersectionWithHorizontal(x1, y1, x2, y2, top);
					if (left < xxx && xxx < right)
						return true;
				}

				if (c1_y > 0 || c2_y > 0)
				{
					int xxx = calculateIntersectionWithHorizontal(x1, y1, x2, y2, bottom);
					if (left < xxx && xxx < right)
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns the first hit found by testing the left, right, top and bottom edges in that
		/// order, with inclusive bounds. An edge is tried when p1 is outside it and p2 reaches it,
		/// or when p1 is inside and p2 lies beyond it; null means no edge qualified.
		/// </summary>
		public static Point calculateCrossPoint(Point p1, Point p2, Rectangle rect)
		{
			int x1 = p1.x;
			int y1 = p1.y;
			int x2 = p2.x;
			int y2 = p2.y;
			int left = rect.getLeft();
			int right = rect.getRight();
			int top = rect.getTop();
			int bottom = rect.getBottom();
			bool inside = (left <= x1) && (x1 <= right) && (top <= y1) && (y1 <= bottom);

			int xxx;
			int yyy;
			if ((x1 < left && (x2 >= left)) || (inside && x2 < left))
			{
				xxx = left;
				yyy = calculateIntersectionWithVertical(x1, y1, x2, y2, xxx);
				if (top <= yyy && yyy <= bottom)
					return new Point(xxx, yyy);
			}

			if ((x1 > right && x2 <= right) || (inside && x2 > right))
			{
				xxx = right;
				yyy = calculateIntersectionWithVertical(x1, y1, x2, y2, xxx);
				if (top <= yyy && yyy <= bottom)
					return new Point(xxx, yyy);
			}

			if (y1 < top && y2 >= top || inside && y2 < top)
			{
				yyy = top;
				xxx = calculateIntersectionWithHorizontal(x1, y1, x2, y2, yyy);
				if (left <= xxx && xxx <= right)
					return new Point(xxx, yyy);
			}

			if (y1 > bottom && y2 <= bottom || inside && y2 > bottom)
			{
				yyy = bottom;
				xxx = calculateIntersectionWithHorizontal(x1, y1, x2, y2, yyy);
				if (left <= xxx && xxx <= right)
					return new Point(xxx, yyy);
			}

			return null;
		}

		/// <summary>
		/// A nonzero sine or a cosine other than 1 maps both endpoints, rounded, through the
		/// rotation built from grect.sin and grect.cos about (x, y). They are then tested against
		/// the axis-aligned box at (x, y) of size w by h.
		/// </summary>
		public static bool lineCrossGRectangle(Line l, GRectangle grect)
		{
			int gx = grect.x;
			int gy = grect.y;
			float gs = grect.sin;
			float gc = grect.cos;
			int x1, y1, x2, y2;
			if (gs != 0f || gc != 1f)
			{
				int xx1 = l.x1 - gx;
				int yy1 = l.y1 - gy;
				int xx2 = l.x2 - gx;
				int yy2 = l.y2 - gy;
				x1 = (int) Math.Floor(gx + xx1 * gc + yy1 * gs + 0.5f);
				y1 = (int) Math.Floor(gy - xx1 * gs + yy1 * gc + 0.5f);
				x2 = (int) Math.Floor(gx + xx2 * gc + yy2 * gs + 0.5f);
				y2 = (int) Math.Floor(gy - xx2 * gs + yy2 * gc + 0.5f);
			}
			else
			{
				x1 = l.getX1();
				y1 = l.getY1();
				x2 = l.getX2();
				y2 = l.getY2();
			}

			return lineCrossRectangle(x1, y1, x2, y2, gx, gy, gx + grect.w, gy + grect.h);
		}

		/// <summary>
		/// An elem2 of any other type leaves b true, so such a pair never conflicts, while an elem1
		/// of any other type throws GEOM015.
		/// </summary>
		public bool mayCombine(Element elem1, Element elem2)
		{
			if (conflictIgnorerBefore != null && conflictIgnorerBefore.ignoreConflict(elem1, elem2))
				return true;

			bool b = true;
			if (elem1 is Line)
			{
				if (elem2 is Line)
					b = canCoexist((Line) elem1, (Line) elem2);
				else if (elem2 is Point)
					b = canCoexist((Line) elem1, (Point) elem2);
				else if (elem2 is Rectangle)
					b = canCoexist((Line) elem1, (Rectangle) elem2);
				else if (elem2 is GRectangle)
					b = canCoexist((Line) elem1, (GRectangle) elem2);
			}
			else if (elem1 is Point)
			{
				if (elem2 is Line)
					b = canCoexist((Point) elem1, (Line) elem2);
				else if (elem2 is Point)
					b = canCoexist((Point) elem1, (Point) elem2);
				else if (elem2 is Rectangle)
					b = canCoexist((Point) elem1, (Rectangle) elem2);
				else if (elem2 is GRectangle)
					b = canCoexist((Point) elem1, (GRectangle) elem2);
			}
			else if (elem1 is Rectangle)
			{
				if (elem2 is Line)
					b = canCoexist((Rectangle) elem1, (Line) elem2);
				else if (elem2 is Point)
					b = canCoexist((Rectangle) elem1, (Point) elem2);
				else if (elem2 is Rectangle)
					b = canCoexist((Rectangle) elem1, (Rectangle) elem2);
				else if (elem2 is GRectangle)
					b = canCoexist((Rectangle) elem1, (GRectangle) elem2);
			}
			else if (elem1 is GRectangle)
			{
				if (elem2 is Line)
					b = canCoexist((GRectangle) elem1, (Line) elem2);
				else if (elem2 is Point)
					b = canCoexist((GRectangle) elem1, (Point) elem2);
				else if (elem2 is Rectangle)
					b = canCoexist((GRectangle) elem1, (Rectangle) elem2);
				else if (elem2 is GRectangle)
					b = canCoexist((GRectangle) elem1, (GRectangle) elem2);
			}
			else
			{
				throw new InvalidOperationException("GEOM015");
			}

			if (!b && conflictIgnorerAfter != null && conflictIgnorerAfter.ignoreConflict(elem1, elem2))
				return true;
			return b;
		}

		/// <summary>
		/// Points coexist when their distance is at least nLinesSpace, and the single-axis tests
		/// return before squaring. Example with nLinesSpace 5: offsets (3, 4) give 25, not less
		/// than 25, so true; (3, 3) give 18, so false.
		/// </summary>
		private bool canCoexist(Point p1, Point p2)
		{
			int x1 = p1.x - p2.x;
			if (Math.Abs(x1) >= nLinesSpace)
				return true;
			int y = p1.y - p2.y;
			if (Math.Abs(y) >= nLinesSpace)
				return true;
			if (x1 * x1 + y * y < nLinesSpace * nLinesSpace)
				return false;
			return true;
		}

		/// <summary>
		/// Projects p onto the segment: k weights (l.x1, l.y1) and is clamped to [0, 1] so the
		/// nearest point stays on the segment. Example: segment (0, 0)–(10, 0) and p (4, 3) give k
		/// 0.6 and nearest point (4, 0) at distance 3, which conflicts when nLinesSpace is 5.
		/// </summary>
		private bool canCoexist(Point p, Line l)
		{
			int x1 = p.x;
			int y1 = p.y;
			int x2 = l.x1;
			int y2 = l.y1;
			int x3 = l.x2;
			int y3 = l.y2;
			int xx = x3 - x2;
			int yy = y3 - y2;
			double k = (double) ((x3 - x1) * xx + (y3 - y1) * yy) / (double) (xx * xx + yy * yy);

			if (k < 0d)
				k = 0d;
			if (k > 1d)
				k = 1d;

			int xx1 = (int) Math.Floor(x2 * k + x3 * (1d - k) + 0.5d);
			xx = xx1 - x1;
			if (Math.Abs(xx) >= nLinesSpace)
				return true;
			int yy1 = (int) Math.Floor(y2 * k + y3 * (1d - k) + 0.5d);
			yy = yy1 - y1;
			if (Math.Abs(yy) >= nLinesSpace)
				return true;
			if (xx * xx + yy * yy < nLinesSpace * nLinesSpace)
				return false;
			return true;
		}

		/// <summary>
		/// This and the other argument-swapped overloads forward to the mirrored check.
		/// </summary>
		private bool canCoexist(Line l, Point p)
		{
			Geometer geometer = this;
			return geometer.canCoexist(p, l);
		}

		private bool canCoexist(Line l1, Line l2)
		{
			if (crossPermitter == null)
				return true;
			if (!lineCrossLine(l1.x1, l1.y1, l1.x2, l1.y2, l2.x1, l2.y1, l2.x2, l2.y2))
				return true;
			return crossPermitter.permitCrossing(l1, l2);
		}

		/// <summary>
		/// Strict comparisons let a point exactly nRectanglesSpace outside an edge coexist. The
		/// GRectangle checks reuse this with other margins by swapping nRectanglesSpace around the
		/// call.
		/// </summary>
		private bool canCoexist(Point p, Rectangle r)
		{
			int x = p.x;
			int y = p.y;
			if (r.getLeft() - nRectanglesSpace < x && x < r.getRight() + nRectanglesSpace
				&& r.getTop() - nRectanglesSpace < y && y < r.getBottom() + nRectanglesSpace)
				return false;
			return true;
		}

		private bool canCoexist(Rectangle r, Point p)
		{
			Geometer geometer = this;
			return geometer.canCoexist(p, r);
		}

		/// <summary>
		/// XOR with true negates the crossing test against the box enlarged by nRectanglesSpace.
		/// </summary>
		private bool canCoexist(Line l, Rectangle r)
		{
			bool b = true;
			return lineCrossRectangle(l.getX1(), l.getY1(), l.getX2(), l.getY2(), 
				r.getLeft() - nRectanglesSpace, r.getTop() - nRectanglesSpace,
				r.getRight() + nRectanglesSpace, r.getBottom() + nRectanglesSpace) ^ b;
		}

		private bool canCoexist(Rectangle r, Line l)
		{
			Geometer geometer = this;
			return geometer.canCoexist(l, r);
		}

		/// <summary>
		/// Rectangles coexist when the gap on any one side is at least nRectanglesSpace. Example
		/// with spacing 3: a right edge at 10 and the other's left edge at 13 give a gap of 3, so
		/// true.
		/// </summary>
		private bool canCoexist(Rectangle r2_1, Rectangle r2_2)
		{
			if (r2_1.getLeft() - r2_2.getRight() >= nRectanglesSpace)
				return true;
			if (r2_2.getLeft() - r2_1.getRight() >= nRectanglesSpace)
				return true;
			if (r2_1.getTop() - r2_2.getBottom() >= nRectanglesSpace)
				return true;
			if (r2_2.getTop() - r2_1.getBottom() >= nRectanglesSpace)
				return true;
			return false;
		}

		/// <summary>
		/// Maps p into gr's frame with the same rotation as lineCrossGRectangle and keeps it in
		/// scratch p0. It is then checked against the plain w by h box in r0, with nIconsSpace
		/// swapped in as the margin and restored afterward.
		/// </summary>
		private bool canCoexist(Point p, GRectangle gr)
		{
			Geometer geometer = this;
			int gx = gr.x;
			int gy = gr.y;
			float gs = gr.sin;
			float gc = gr.cos;
			if (gs != 0f || gc != 1f)
			{
				int xx = p.x - gx;
				int yy = p.y - gy;
				int x1 = (int) Math.Floor(gx + xx * gc + yy * gs + 0.5f);
				int y1 = (int) Math.Floor(gy - xx * gs + yy * gc + 0.5f);
				p0.set(x1, y1, p.getObject());
				p = p0;
			}

			int tl = nRectanglesSpace;
			nRectanglesSpace = nIconsSpace;
			r0.set(gx, gy, gr.w, gr.h, null);
			bool b = geometer.canCoexist(p, r0);
			nRectanglesSpace = tl;
			return b;
		}

		private bool canCoexist(GRectangle gr, Point p)
		{
			Geometer geometer = this;
			return geometer.canCoexist(p, gr);
		}

		/// <summary>
		/// Enlarges gr by nIconsSpace per side into scratch gr0, keeping its sine and cosine, and
		/// negates the crossing test.
		/// </summary>
		private bool canCoexist(Line l, GRectangle gr)
		{
			bool b = true;
			gr0.set(gr.getLeft() - nIconsSpace, gr.getTop() - nIconsSpace, gr.getWidth() + 2 * nIconsSpace,
				gr.getHeight() + 2 * nIconsSpace, gr.getSin(), gr.getCos(), gr.getObject());
			return lineCrossGRectangle(l, gr0) ^ b;
		}

		private bool canCoexist(GRectangle gr, Line l)
		{
			Geometer geometer = this;
			return geometer.canCoexist(l, gr);
		}

		/// <summary>
		/// Uses the larger of the two spacings. First it tries quick separation on the bounds,
		/// which is enough for unrotated icons. For rotated ones, each corner and edge of the icon
		/// is tested against r. nRectanglesSpace is restored on every exit path.
		/// </summary>
		private bool canCoexist(Rectangle r, GRectangle gr)
		{
			Geometer geometer = this;
			int minSpace = Math.Max(nRectanglesSpace, nIconsSpace);
			if (gr.getLeft() - r.getRight() >= minSpace)
				return true;
			if (r.getLeft() - gr.getRight() >= minSpace)
				return true;
			if (gr.getTop() - r.getBottom() >= minSpace)
				return true;
			if (r.getTop() - gr.getBottom() >= minSpace)
				return true;

			if (gr.sin == 0f && gr.cos == 1f)
				return false;

			// The swap matters because the Point and Line checks against r read nRectanglesSpace.
			int tls = nRectanglesSpace;
			nRectanglesSpace = minSpace;

			int dx1 = gr.calculateX1();
			int dy1 = gr.calculateY1();
			p0.set(dx1, dy1, null);
			if (!geometer.canCoexist(p0, r))
			{
				nRectanglesSpace = tls;
				return false;
			}

			int dx2 = gr.calculateX2();
			int dy2 = gr.calculateY2();
			p0.set(dx2, dy2, null);
			if (!geometer.canCoexist(p0, r))
			{
				nRectanglesSpace = tls;
				return false;
			}

			int dx3 = gr.calculateX3();
			int dy3 = gr.calculateY3();
			p0.set(dx3, dy3, null);
			if (!geometer.canCoexist(p0, r))
			{
				nRectanglesSpace = tls;
				return false;
			}

			int dx4 = gr.calculateX4();
			int dy4 = gr.calculateY4();
			p0.set(dx4, dy4, null);
			if (!geometer.canCoexist(p0, r))
			{
				nRectanglesSpace = tls;
				return false;
			}

			// The four calculated points are joined in order 1-2-3-4-1, so each side of the
			// outline is checked as a segment.
			l0.set(dx1, dy1, dx2, dy2, null);
			if (!geometer.canCoexist(l0, r))
			{
				nRectanglesSpace = tls;
				return false;
			}

			l0.set(dx2, dy2, dx3, dy3, null);
			if (!geometer.canCoexist(l0, r))
			{
				nRectanglesSpace = tls;
				return false;
			}

			l0.set(dx3, dy3, dx4, dy4, null);
			if (!geometer.canCoexist(l0, r))
			{
				nRectanglesSpace = tls;
				return false;
			}

			l0.set(dx4, dy4, dx1, dy1, null);
			if (!geometer.canCoexist(l0, r))
			{
				nRectanglesSpace = tls;
				return false;
			}

			nRectanglesSpace = tls;
			return true;
		}

		private bool canCoexist(GRectangle gr, Rectangle r)
		{
			Geometer geometer = this;
			return geometer.canCoexist(r, gr);
		}

		/// <summary>
		/// Works in gr1's frame: gr2's origin is rotated about gr1's origin, gr1 becomes the
		/// axis-aligned r0, and gr2 becomes gr0 with the relative sine s2·c1 − s1·c2 and cosine
		/// c1·c2 + s1·s2 from the angle-difference identities. With nRectanglesSpace set to
		/// nIconsSpace, the larger-of-two margin in the Rectangle–GRectangle check is nIconsSpace.
		/// </summary>
		private bool canCoexist(GRectangle gr1, GRectangle gr2)
		{
			Geometer geometer = this;
			float gs1 = gr1.sin;
			float gc1 = gr1.cos;
			float gs2 = gr2.sin;
			float gc2 = gr2.cos;
			int gx1 = gr1.x;
			int gy1 = gr1.y;
			int xx = gr2.x - gx1;
			int yy = gr2.y - gy1;
			int x2 = (int) Math.Floor(gx1 + xx * gc1 + yy * gs1 + 0.5f);
			int y2 = (int) Math.Floor(gy1 - xx * gs1 + yy * gc1 + 0.5f);

			int tls = nRectanglesSpace;
			nRectanglesSpace = nIconsSpace;
			r0.set(gx1, gy1, gr1.w, gr1.h, null);
			gr0.set(x2, y2, gr2.w, gr2.h, gs2 * gc1 - gs1 * gc2, gc1 * gc2 + gs1 * gs2);
			bool b = geometer.canCoexist(r0, gr0);
			nRectanglesSpace = tls;
			return b;
		}
	}
}
