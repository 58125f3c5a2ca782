/*
 * Models a rectangle rotated about its anchor corner (x, y): the width runs along (cos, sin) and
 * the height along (-sin, cos), so corners 1 to 4 are the anchor, the anchor plus the width
 * vector, the anchor plus both, and the anchor plus the height vector. The other calculations are
 * built from these offsets and rounded to int with java.lang.Math.round. The edge getters pick
 * whichever offsets reach furthest out. The set...At methods solve for the anchor from a named
 * point on the rectangle, and setLeftAt and its siblings slide the rectangle against a line given
 * by two points, using Geometer.
 */
using System;
using com.ms.vjsharp.cor;
namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{

	/// <summary> This class represents a rotated rectangle.
	/// </summary>
	/// <seealso cref="Element">
	/// </seealso>
	public partial class GRectangle:Element
	{
		/// <summary>Top left corner, size, and the sine and cosine of the rotation angle.</summary>
		public int x;
		public int y;
		public int w;
		public int h;
		/// <summary>
		/// Rotation is given as a sine and cosine pair, not an angle; sin = 0 and cos = 1 put the
		/// corners at (x, y), (x+w, y), (x+w, y+h) and (x, y+h).
		/// </summary>
		public float sin;
		public float cos;
		/// <summary>
		/// Passes null to the base constructor, so no object is attached; the seven-argument
		/// overload attaches one.
		/// </summary>
		public GRectangle(int x, int y, int w, int h, float sin, float cos):base(null)
		{
			this.x = x;
			this.y = y;
			this.w = w;
			this.h = h;
			this.sin = sin;
			this.cos = cos;
		}
		public GRectangle(int x, int y, int w, int h, float sin, float cos, System.Object obj):base(obj)
		{
			this.x = x;
			this.y = y;
			this.w = w;
			this.h = h;
			this.sin = sin;
			this.cos = cos;
		}
		[JavaFlags(0x00000011)]
		public virtual void  @set(int x, int y, int w, int h, float sin, float cos)
		{
			this.x = x;
			this.y = y;
			this.w = w;
			this.h = h;
			this.sin = sin;
			this.cos = cos;
		}
		[JavaFlags(0x00000011)]
		public virtual void  @set(int x, int y, int w, int h, float sin, float cos, System.Object obj)
		{
			// Unlike the six-argument form, this one also replaces the attached object through
			// setObject.
			this.x = x;
			this.y = y;
			this.w = w;
			this.h = h;
			this.sin = sin;
			this.cos = cos;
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
			this.w = w;
		}
		[JavaFlags(0x00000011)]
		public virtual void  setHeight(int h)
		{
			this.h = h;
		}
		[JavaFlags(0x00000011)]
		public virtual void  setSin(float sin)
		{
			this.sin = sin;
		}
		[JavaFlags(0x00000011)]
		public virtual void  setCos(float cos)
		{
			this.cos = cos;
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
			return w;
		}
		[JavaFlags(0x00000011)]
		public virtual int getHeight()
		{
			return h;
		}
		[JavaFlags(0x00000011)]
		public virtual float getSin()
		{
			return sin;
		}
		[JavaFlags(0x00000011)]
		public virtual float getCos()
		{
			return cos;
		}
		public override void  shift(int dx, int dy)
		{
			// Only the anchor moves, with size and rotation untouched, so all four corners move by
			// the same (dx, dy).
			x += dx;
			y += dy;
		}
		public override void  transponate()
		{
			// Mirrors the rectangle across the line y = x. The new anchor is the old corner 4 with
			// its coordinates swapped, and swapping sin and cos turns both direction vectors so
			// the other corners land on the mirrored old ones. Example: x=10, y=20, w=4, h=2,
			// sin=0, cos=1 becomes x=22, y=10, sin=1, cos=0, whose corners (22,10), (22,14),
			// (20,14), (20,10) are exactly the old corners (10,20), (14,20), (14,22), (10,22) with
			// x and y swapped.
			int t = x;
			// t holds the old x because x is overwritten before the new y is computed from it.
			x = java.lang.Math.round(y + h * cos);
			y = java.lang.Math.round(t - h * sin);
			float s = sin;
			sin = cos;
			cos = s;
		}
		/// <summary> The standard equals method.</summary>
		public override bool Equals(System.Object obj)
		{
			if (obj == null || !(obj is GRectangle))
			{
				return false;
			}
			GRectangle p = (GRectangle) obj;
			// sin and cos are compared exactly as floats, and the attached objects with == rather
			// than Equals.
			return x == p.x && y == p.y && w == p.w && h == p.h && sin == p.sin && cos == p.cos && myObject == p.myObject;
		}
		/// <summary> Sets left-top corner of rectangle to given coordinates.</summary>
		/// <seealso cref="setX">
		/// </seealso>
		/// <seealso cref="setY">
		/// </seealso>
		[JavaFlags(0x00000011)]
		public virtual void  setLeftTopAt(int x, int y)
		{
			this.x = x;
			this.y = y;
		}
		/// <summary> Sets left-bottom corner of rectangle to given coordinates.</summary>
		/// <seealso cref="setX">
		/// </seealso>
		/// <seealso cref="setY">
		/// </seealso>
		[JavaFlags(0x00000011)]
		public virtual void  setLeftBottomAt(int x, int y)
		{
			// The given point is corner 4, so the anchor is found by subtracting the height vector
			// (-h·sin, h·cos). Example: h=10, sin=0, cos=1 and the point (5,50) give x=5, y=40.
			this.x = x + java.lang.Math.round(h * sin);
			this.y = y - java.lang.Math.round(h * cos);
		}
		/// <summary> Sets left-center point of rectangle to given coordinates.</summary>
		/// <seealso cref="setX">
		/// </seealso>
		/// <seealso cref="setY">
		/// </seealso>
		[JavaFlags(0x00000011)]
		public virtual void  setLeftCenterAt(int x, int y)
		{
			// Subtracts half the height vector, so the given point ends up midway along the edge
			// from the anchor to corner 4.
			this.x = x + java.lang.Math.round(h * sin / 2f);
			this.y = y - java.lang.Math.round(h * cos / 2f);
		}
		/// <summary> Sets right-top corner of rectangle to given coordinates.</summary>
		/// <seealso cref="setX">
		/// </seealso>
		/// <seealso cref="setY">
		/// </seealso>
		[JavaFlags(0x00000011)]
		public virtual void  setRightTopAt(int x, int y)
		{
			// The given point is corner 2, so the full width vector (w·cos, w·sin) is subtracted.
			this.x = x - java.lang.Math.round(w * cos);
			this.y = y - java.lang.Math.round(w * sin);
		}
		/// <summary> Sets center-top point of rectangle to given coordinates.</summary>
		/// <seealso cref="setX">
		/// </seealso>
		/// <seealso cref="setY">
		/// </seealso>
		[JavaFlags(0x00000011)]
		public virtual void  setCenterTopAt(int x, int y)
		{
			this.x = x - java.lang.Math.round(w * cos / 2f);
			this.y = y - java.lang.Math.round(w * sin / 2f);
		}
		/// <summary> Sets right-bottom corner of rectangle to given coordinates.</summary>
		/// <seealso cref="setX">
		/// </seealso>
		/// <seealso cref="setY">
		/// </seealso>
		[JavaFlags(0x00000011)]
		public virtual void  setRightBottomAt(int x, int y)
		{
			// The given point is corner 3, so both vectors are subtracted, with each sum rounded
			// once. Example: w=4, h=2, sin=0, cos=1 and the point (14,22) give x=10, y=20.
			this.x = x + java.lang.Math.round(h * sin - w * cos);
			this.y = y - java.lang.Math.round(h * cos + w * sin);
		}
		/// <summary> Sets center point of rectangle to given coordinates.</summary>
		/// <seealso cref="setX">
		/// </seealso>
		/// <seealso cref="setY">
		/// </seealso>
		[JavaFlags(0x00000011)]
		public virtual void  setCenterAt(int x, int y)
		{
			// Subtracts half of the corner 3 offset, which puts the given point where the
			// diagonals cross.
			this.x = x + java.lang.Math.round((h * sin - w * cos) / 2f);
			this.y = y - java.lang.Math.round((h * cos + w * sin) / 2f);
		}
		/// <summary> Sets right-center point of rectangle to given coordinates.</summary>
		/// <seealso cref="setX">
		/// </seealso>
		/// <seealso cref="setY">
		/// </seealso>
		[JavaFlags(0x00000011)]
		public virtual void  setRightCenterAt(int x, int y)
		{
			// Subtracts the full width vector and half the height vector, so the given point is
			// the middle of the edge from corner 2 to corner 3.
			this.x = x + java.lang.Math.round(h * sin / 2f - w * cos);
			this.y = y - java.lang.Math.round(h * cos / 2f + w * sin);
		}
		/// <summary> Sets bottom-center point of rectangle to given coordinates.</summary>
		/// <seealso cref="setX">
		/// </seealso>
		/// <seealso cref="setY">
		/// </seealso>
		[JavaFlags(0x00000011)]
		public virtual void  setCenterBottomAt(int x, int y)
		{
			// Subtracts half the width vector and the full height vector, so the given point is
			// the middle of the edge from corner 4 to corner 3.
			this.x = x + java.lang.Math.round(h * sin - w * cos / 2f);
			this.y = y - java.lang.Math.round(h * cos + w * sin / 2f);
		}
		/// <summary> Shifts this rectangle so that it lays on the left side of given line.</summary>
		[JavaFlags(0x00000011)]
		public virtual void  setLeftAt(int x1, int y1, int x2, int y2)
		{
			// Each l is one corner's x minus the x that Geometer returns for the line at that
			// corner's y.
			int l1 = calculateX1() - Geometer.calculateIntersectionWithHorizontal(x1, y1, x2, y2, calculateY1());
			int l2 = calculateX2() - Geometer.calculateIntersectionWithHorizontal(x1, y1, x2, y2, calculateY2());
			int l3 = calculateX3() - Geometer.calculateIntersectionWithHorizontal(x1, y1, x2, y2, calculateY3());
			int l4 = calculateX4() - Geometer.calculateIntersectionWithHorizontal(x1, y1, x2, y2, calculateY4());
			int l = System.Math.Min(l1, System.Math.Min(l2, System.Math.Min(l3, l4)));
			// Only x changes and the corners' y values stay put, so subtracting the smallest gap
			// leaves that gap at exactly zero and every other gap at zero or more. Example: gaps
			// 7, 3, 9 and 5 move x left by 3.
			x -= l;
		}
		/// <summary> Shifts this rectangle so that it lays on the right side of given line.</summary>
		[JavaFlags(0x00000011)]
		public virtual void  setRightAt(int x1, int y1, int x2, int y2)
		{
			int l1 = Geometer.calculateIntersectionWithHorizontal(x1, y1, x2, y2, calculateY1()) - calculateX1();
			int l2 = Geometer.calculateIntersectionWithHorizontal(x1, y1, x2, y2, calculateY2()) - calculateX2();
			int l3 = Geometer.calculateIntersectionWithHorizontal(x1, y1, x2, y2, calculateY3()) - calculateX3();
			int l4 = Geometer.calculateIntersectionWithHorizontal(x1, y1, x2, y2, calculateY4()) - calculateX4();
			// Gaps here are line minus corner, so after x += l every corner's x is at most the
			// line's x at its y, and the nearest corner touches the line.
			int l = System.Math.Min(l1, System.Math.Min(l2, System.Math.Min(l3, l4)));
			x += l;
		}
		/// <summary> Shifts this rectangle so that it lays upon the given line.</summary>
		[JavaFlags(0x00000011)]
		public virtual void  setTopAt(int x1, int y1, int x2, int y2)
		{
			// Works like setLeftAt with x and y swapped: gaps are measured vertically at each
			// corner's x, and only y moves, so the smallest gap becomes zero.
			int l1 = calculateY1() - Geometer.calculateIntersectionWithVertical(x1, y1, x2, y2, calculateX1());
			int l2 = calculateY2() - Geometer.calculateIntersectionWithVertical(x1, y1, x2, y2, calculateX2());
			int l3 = calculateY3() - Geometer.calculateIntersectionWithVertical(x1, y1, x2, y2, calculateX3());
			int l4 = calculateY4() - Geometer.calculateIntersectionWithVertical(x1, y1, x2, y2, calculateX4());
			int l = System.Math.Min(l1, System.Math.Min(l2, System.Math.Min(l3, l4)));
			y -= l;
		}
		/// <summary> Shifts this rectangle so that it lays under the given line.</summary>
		[JavaFlags(0x00000011)]
		public virtual void  setBottomAt(int x1, int y1, int x2, int y2)
		{
			int l1 = Geometer.calculateIntersectionWithVertical(x1, y1, x2, y2, calculateX1()) - calculateY1();
			int l2 = Geometer.calculateIntersectionWithVertical(x1, y1, x2, y2, calculateX2()) - calculateY2();
			int l3 = Geometer.calculateIntersectionWithVertical(x1, y1, x2, y2, calculateX3()) - calculateY3();
			int l4 = Geometer.calculateIntersectionWithVertical(x1, y1, x2, y2, calculateX4()) - calculateY4();
			int l = System.Math.Min(l1, System.Math.Min(l2, System.Math.Min(l3, l4)));
			// Gaps are line minus corner, so afterwards every corner's y is at most the line's y
			// at its x, with the nearest corner exactly on it.
			y += l;
		}
		[JavaFlags(0x00000011)]
		public sealed override int getLeft()
		{
			// The leftmost corner is the anchor pushed left by corner 4's offset when sin > 0 and
			// by corner 2's offset when cos < 0; both apply when corner 3 is leftmost. Example:
			// w=4, h=2, sin=1, cos=0 gives x - 2.
			int res = x;
			if (sin > 0)
				res -= java.lang.Math.round(h * sin);
			if (cos < 0)
				res += java.lang.Math.round(w * cos);
			return res;
		}
		[JavaFlags(0x00000011)]
		public sealed override int getRight()
		{
			// Mirrors getLeft: a negative sin puts corner 4 to the right of the anchor, and a
			// positive cos puts corner 2 there.
			int res = x;
			if (sin < 0)
				res -= java.lang.Math.round(h * sin);
			if (cos > 0)
				res += java.lang.Math.round(w * cos);
			return res;
		}
		[JavaFlags(0x00000011)]
		public sealed override int getTop()
		{
			// The top comes from corner 2 when sin < 0 and from corner 4 when cos < 0, each adding
			// its negative offset to y.
			int res = y;
			if (sin < 0)
				res += java.lang.Math.round(w * sin);
			if (cos < 0)
				res += java.lang.Math.round(h * cos);
			return res;
		}
		[JavaFlags(0x00000011)]
		public sealed override int getBottom()
		{
			int res = y;
			if (sin > 0)
				res += java.lang.Math.round(w * sin);
			if (cos > 0)
				res += java.lang.Math.round(h * cos);
			return res;
		}
		[JavaFlags(0x00000011)]
		public virtual int calculateMaxWidth()
		{
			// Width of the axis-aligned box around the rotated shape, the horizontal reach of the
			// height plus that of the width. Example: w=4, h=2, sin=1, cos=0 gives 2 + 0 = 2.
			return System.Math.Abs(java.lang.Math.round(h * sin)) + System.Math.Abs(java.lang.Math.round(w * cos));
		}
		[JavaFlags(0x00000011)]
		public virtual int calculateMaxHeight()
		{
			return System.Math.Abs(java.lang.Math.round(w * sin)) + System.Math.Abs(java.lang.Math.round(h * cos));
		}
		[JavaFlags(0x00000011)]
		public virtual Rectangle calculateBoundingRectangle()
		{
			// The box starts at the leftmost and topmost corner values and takes its size from the
			// two calculateMax methods.
			return new Rectangle(getLeft(), getTop(), calculateMaxWidth(), calculateMaxHeight());
		}
		[JavaFlags(0x00000011)]
		public virtual int calculateX1()
		{
			return x;
		}
		[JavaFlags(0x00000011)]
		public virtual int calculateY1()
		{
			return y;
		}
		[JavaFlags(0x00000011)]
		public virtual int calculateX2()
		{
			return x + java.lang.Math.round(w * cos);
		}
		[JavaFlags(0x00000011)]
		public virtual int calculateY2()
		{
			return y + java.lang.Math.round(w * sin);
		}
		[JavaFlags(0x00000011)]
		public virtual int calculateX3()
		{
			// The sum is rounded once, so corner 3 can differ by one from adding the rounded
			// offsets of corners 2 and 4; for example, offsets of 0.4 and 0.4 round to 1 together
			// but to 0 and 0 apart.
			return x + java.lang.Math.round(w * cos - h * sin);
		}
		[JavaFlags(0x00000011)]
		public virtual int calculateY3()
		{
			return y + java.lang.Math.round(w * sin + h * cos);
		}
		[JavaFlags(0x00000011)]
		public virtual int calculateX4()
		{
			return x - java.lang.Math.round(h * sin);
		}
		[JavaFlags(0x00000011)]
		public virtual int calculateY4()
		{
			return y + java.lang.Math.round(h * cos);
		}
		public override System.String ToString()
		{
			// Produces for example GRectangle(0,0,4,2,0.0,1.0), with ",obj" before the closing
			// parenthesis when an object is attached; java.lang.Float.toString formats sin and
			// cos.
			return new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append("GRectangle(").Append(x).ToString()).Append(",").ToString()).Append(y).ToString()).Append(",").ToString()).Append(w).ToString()).Append(",").ToString()).Append(h).ToString()).Append(",").ToString()).Append(java.lang.Float.toString(sin)).ToString()).Append(",").ToString()).Append(java.lang.Float.toString(cos)).ToString()).Append((getObject() == null)?")":new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append(",").Append(getObject()).ToString()).Append(")").ToString()).ToString();
		}
	}
}
