/*
 * Groups any number of Element objects, nested groups included, so they can be moved, transposed
 * and measured as one. Shift and transponate pass straight through to every child, and the four
 * edge getters fold the children's edges into one bounding box with Min or Max. Children keep
 * their insertion order in a Vector, and resetElements empties it so the group can be refilled.
 */
using System;
using com.ms.vjsharp.cor;
namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{

	/// <summary> This class represents a group of the elements. It can contain any number of elements,
	/// including other group elements.
	/// </summary>
	/// <seealso cref="Element">
	/// </seealso>
	public partial class ElementGroup:Element
	{
		private java.util.Vector elements;
		/// <summary>
		/// Passes null to the base constructor, so a group starts with no attached object.
		/// </summary>
		public ElementGroup():base(null)
		{
			elements = new java.util.Vector();
		}
		[JavaFlags(0x00000011)]
		public virtual void  resetElements()
		{
			elements.removeAllElements();
		}
		[JavaFlags(0x00000011)]
		public virtual void  addElement(Element elem)
		{
			elements.addElement(elem);
		}
		[JavaFlags(0x00000011)]
		public virtual int getElementCount()
		{
			return elements.size();
		}
		[JavaFlags(0x00000011)]
		public virtual Element getElement(int i)
		{
			return (Element) elements.elementAt(i);
		}
		[JavaFlags(0x00000011)]
		public sealed override void  shift(int dx, int dy)
		{
			// A nested group recurses through its own override, so the move reaches every leaf
			// element.
			for (int i = 0; i < getElementCount(); i++)
			{
				getElement(i).shift(dx, dy);
			}
		}
		[JavaFlags(0x00000011)]
		public sealed override void  transponate()
		{
			for (int i = 0; i < getElementCount(); i++)
			{
				getElement(i).transponate();
			}
		}
		[JavaFlags(0x00000011)]
		public sealed override int getLeft()
		{
			// An empty group returns Int32.MaxValue here and Int32.MinValue from getRight, so the
			// bounds only mean something once getElementCount is above zero.
			int left = System.Int32.MaxValue;
			for (int i = 0; i < getElementCount(); i++)
			{
				left = System.Math.Min(left, getElement(i).getLeft());
			}
			return left;
		}
		[JavaFlags(0x00000011)]
		public sealed override int getRight()
		{
			int right = System.Int32.MinValue;
			for (int i = 0; i < getElementCount(); i++)
			{
				right = System.Math.Max(right, getElement(i).getRight());
			}
			return right;
		}
		[JavaFlags(0x00000011)]
		public sealed override int getTop()
		{
			int top = System.Int32.MaxValue;
			for (int i = 0; i < getElementCount(); i++)
			{
				top = System.Math.Min(top, getElement(i).getTop());
			}
			return top;
		}
		[JavaFlags(0x00000011)]
		public sealed override int getBottom()
		{
			int bottom = System.Int32.MinValue;
			for (int i = 0; i < getElementCount(); i++)
			{
				bottom = System.Math.Max(bottom, getElement(i).getBottom());
			}
			return bottom;
		}
		public override System.String ToString()
		{
			System.String retValue = "ElementGroup(";
			for (int i = 0; i < getElementCount(); i++)
			{
				// Children are appended with no separator, so two points give
				// ElementGroup(Point(1,2)Point(3,4)).
				retValue = new System.Text.StringBuilder().Append(retValue).Append(getElement(i)).ToString();
			}
			return new System.Text.StringBuilder().Append(retValue).Append(")").ToString();
		}
	}
}
