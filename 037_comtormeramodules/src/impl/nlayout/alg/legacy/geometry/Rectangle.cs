/*
 * Keeps an axis-aligned rectangle as its top-left corner plus a width and a height, with an
 * optional attached object. Right and bottom are derived by adding the size to the corner, and
 * shift moves only the corner, so a move leaves the size unchanged. Transposition swaps both the
 * corner's coordinates and the two sizes, which mirrors the box across y = x and keeps it
 * axis-aligned.
 */
using System;
using com.ms.vjsharp.cor;
namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{

	/// <summary> This class represents a rectangle. It is assumed that rectangle has no rotation angle.
	/// However, the rotation is possible, and it will cause rectangle to reorient itself
	/// so as not to break above invariant.
	/// </summary>
	/// <seealso cref="Element">
	/// </seealso>
	public partial class Rectangle:Element
	{
		public int x;
		public int y;
		public int width;
		public int height;
		/// <summary>
		/// w and h are stored unchecked; a negative width makes getRight smaller than getLeft.
		/// </summary>
		public Rectangle(int left, int top, int w, int h):base(null)
		{
			x = left;
			y = top;
			width = w;
			height = h;
		}
		public Rectangle(int left, int top, int w, int h, System.Object obj):base(obj)
		{
			x = left;
			y = top;
			width = w;
			height = h;
		}
		/// <summary> The standard equals method.</summary>
		public override bool Equals(System.Object obj)
		{
			if (obj == null || !(obj is Rectangle))
			{
				return false;
			}
			Rectangle p = (Rectangle) obj;
			// Position, size and the attached object, compared with ==, must all match.
			return x == p.x && width == p.width && y == p.y && height == p.height && myObject == p.myObject;
		}
		[JavaFlags(0x00000011)]
		public virtual void  @set(int left, int top, int w, int h)
		{
			x = left;
			y = top;
			width = w;
			height = h;
		}
		[JavaFlags(0x00000011)]
		public virtual void  @set(int left, int top, int w, int h, System.Object obj)
		{
			x = left;
			y = top;
			width = w;
			height = h;
			setObject(obj);
		}
		[JavaFlags(0x00000011)]
		public virtual void  setX(int x)
		{
			this.x = x;
		}
		[JavaFlags(0x00000011)]
		public virtual void  setY(int y)
		{
			this.y = y;
		}
		[JavaFlags(0x00000011)]
		public virtual void  setWidth(int w)
		{
			width = w;
		}
		[JavaFlags(0x00000011)]
		public virtual void  setHeight(int h)
		{
			height = h;
		}
		[JavaFlags(0x00000011)]
		public sealed override int getLeft()
		{
			return x;
		}
		[JavaFlags(0x00000011)]
		public sealed override int getRight()
		{
			// Example: x = 5 and width = 10 give 15.
			return x + width;
		}
		[JavaFlags(0x00000011)]
		public sealed override int getTop()
		{
			return y;
		}
		[JavaFlags(0x00000011)]
		public sealed override int getBottom()
		{
			return y + height;
		}
		[JavaFlags(0x00000011)]
		public virtual int getX()
		{
			return x;
		}
		[JavaFlags(0x00000011)]
		public virtual int getY()
		{
			return y;
		}
		[JavaFlags(0x00000011)]
		public virtual int getWidth()
		{
			return width;
		}
		[JavaFlags(0x00000011)]
		public virtual int getHeight()
		{
			return height;
		}
		[JavaFlags(0x00000011)]
		public sealed override void  shift(int dx, int dy)
		{
			x += dx;
			y += dy;
		}
		public override void  transponate()
		{
			// Example: (1, 2, 3, 4) becomes (2, 1, 4, 3), and the old bottom-right corner (4, 6)
			// becomes the new one, (6, 4).
			int t = x;
			x = y;
			y = t;
			t = width;
			width = height;
			height = t;
		}
		public override System.String ToString()
		{
			// Produces Rectangle(x,y,width,height), with ",obj" before the closing parenthesis
			// when an object is attached.
			return new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append("Rectangle(").Append(x).ToString()).Append(",").ToString()).Append(y).ToString()).Append(",").ToString()).Append(width).ToString()).Append(",").ToString()).Append(height).ToString()).Append((getObject() == null)?")":new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(",").Append(getObject()).ToString()).Append(")").ToString()).ToString();
		}
	}
}
