/*
 * Holds a straight segment between two integer endpoints, with an optional attached object from
 * the base class. Moves, transposition and bounds work directly on the endpoints. Two helpers give
 * the line's y at a given x or its x at a given y in integer arithmetic.
 */
using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{

	/// <summary> This class represents a segment of the line. 
	/// </summary>
	/// <seealso cref="Element">
	/// </seealso>
	public sealed partial class Line:Element
	{
		public int x1;
		public int y1;
		public int x2;
		public int y2;
		public Line(int x1, int y1, int x2, int y2):base(null)
		{
			this.x1 = x1;
			this.y1 = y1;
			this.x2 = x2;
			this.y2 = y2;
		}
		public Line(int x1, int y1, int x2, int y2, System.Object obj):base(obj)
		{
			this.x1 = x1;
			this.y1 = y1;
			this.x2 = x2;
			this.y2 = y2;
		}
		public void  @set(int x1, int y1, int x2, int y2)
		{
			this.x1 = x1;
			this.y1 = y1;
			this.x2 = x2;
			this.y2 = y2;
		}
		public void  @set(int x1, int y1, int x2, int y2, System.Object obj)
		{
			this.x1 = x1;
			this.y1 = y1;
			this.x2 = x2;
			this.y2 = y2;
			setObject(obj);
		}
		/// <summary> The standard equals method.</summary>
		public override bool Equals(System.Object obj)
		{
			if (obj == null || !(obj is Line))
			{
				return false;
			}
			Line p = (Line) obj;
			// Endpoints may come in either order, so (0,0)-(5,5) equals (5,5)-(0,0); the attached
			// objects must also match with ==.
			return (x1 == p.x1 && x2 == p.x2 && y1 == p.y1 && y2 == p.y2 || x1 == p.x2 && x2 == p.x1 && y1 == p.y2 && y2 == p.y1) && myObject == p.myObject;
		}
		public override void  shift(int dx, int dy)
		{
			x1 += dx;
			x2 += dx;
			y1 += dy;
			y2 += dy;
		}
		public override void  transponate()
		{
			// Swapping each endpoint's x and y mirrors the segment across y = x.
			int t = x1;
			x1 = y1;
			y1 = t;
			t = x2;
			x2 = y2;
			y2 = t;
		}
		// get methods

        public int getX1()
		{
			return x1;
		}
        public int getY1()
		{
			return y1;
		}
        public int getX2()
		{
			return x2;
		}
        public int getY2()
		{
			return y2;
		}

        public override int getLeft()
		{
			return System.Math.Min(x1, x2);
		}

        public override int getRight()
		{
			return System.Math.Max(x1, x2);
		}

        public override int getTop()
		{
			return System.Math.Min(y1, y2);
		}

        public override int getBottom()
		{
			return System.Math.Max(y1, y2);
		}

        public int calculateIntersectionWithVertical(int x)
		{
			// Integer division truncates toward zero: for (0,0)-(10,5) and x = 3 this is 0 +
			// 3·(-5)/(-10) = 1, not 1.5. An x outside the segment extrapolates along the line. A
			// vertical segment (x1 == x2) makes the divisor zero and throws DivideByZeroException.
			return y1 + (x - x1) * (y1 - y2) / (x1 - x2);
		}
		
		public int calculateIntersectionWithHorizontal(int y)
		{
			// Same formula with the axes swapped; here a horizontal segment (y1 == y2) makes the
			// divisor zero and throws.
			return x1 + (y - y1) * (x1 - x2) / (y1 - y2);
		}
		
		public override System.String ToString()
		{
			return new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append("Line(").Append(x1).ToString()).Append(",").ToString()).Append(y1).ToString()).Append(",").ToString()).Append(x2).ToString()).Append(",").ToString()).Append(y2).ToString()).Append((getObject() == null)?")":new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(",").Append(getObject()).ToString()).Append(")").ToString()).ToString();
		}
	}
}
