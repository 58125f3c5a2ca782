/*
 * Stores one integer point that serves both as an Element for layout geometry and as a
 * LayoutPoint. Its left and right are both x and its top and bottom both y, so its bounds have
 * zero size. Shift and transponate edit the coordinates in place.
 */
using System;
using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;
using com.ms.vjsharp.cor;
namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{

	/// <summary> This class represents a single point. 
	/// </summary>
	/// <seealso cref="Element">
	/// </seealso>
	[JavaInterfaces("1;com/tormera/modules/impl/nlayout/alg/legacy/service/layout/LayoutPoint;")]
	public sealed partial class Point:Element, LayoutPoint
	{
		public int x;
		public int y;
		/// <summary>
		/// Leaves x and y at the int default of 0 and attaches no object.
		/// </summary>
		public Point():base(null)
		{
		}
		public Point(int x, int y):base(null)
		{
			this.x = x;
			this.y = y;
		}
		public Point(int x, int y, System.Object obj):base(obj)
		{
			this.x = x;
			this.y = y;
		}
		public void  @set(int x, int y)
		{
			this.x = x;
			this.y = y;
		}
		public void  @set(int x, int y, System.Object obj)
		{
			this.x = x;
			this.y = y;
			setObject(obj);
		}
		/// <summary> The standard equals method. Overrides default Object version</summary>
		public override bool Equals(System.Object obj)
		{
			if (obj == null || !(obj is Point))
			{
				return false;
			}
			Point p = (Point) obj;
			// Points with equal coordinates but different attached objects, compared with ==, are
			// not equal.
			return x == p.x && y == p.y && myObject == p.myObject;
		}
		public override void  shift(int dx, int dy)
		{
			x += dx;
			y += dy;
		}
		public override void  transponate()
		{
			// Mirrors the point across y = x, so (3, 7) becomes (7, 3).
			int t = x;
			x = y;
			y = t;
		}
		public override int getLeft()
		{
			return x;
		}
		public override int getRight()
		{
			return x;
		}
		public override int getTop()
		{
			return y;
		}
		public override int getBottom()
		{
			return y;
		}
		public override System.String ToString()
		{
			// Produces Point(x,y), or Point(x,y,obj) when an object is attached.
			return new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append("Point(").Append(x).ToString()).Append(",").ToString()).Append(y).ToString()).Append((getObject() == null)?")":new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(",").Append(getObject()).ToString()).Append(")").ToString()).ToString();
		}
        public int getX()
		{
			return x;
		}
        public int getY()
		{
			return y;
		}

        public void  setX(int x)
		{
			this.x = x;
		}
		
		public void  setY(int y)
		{
			this.y = y;
		}
	}
}
