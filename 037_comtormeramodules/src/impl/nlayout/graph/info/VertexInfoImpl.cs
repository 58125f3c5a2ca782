/*
 * Holds layout data for one vertex: integer position, size and a child number, on top of the
 * shared id, parent and flags. Constructors replace a null position or size with
 * VertexImpl.DEFAULT_POSITION or DEFAULT_SIZE and copy the coordinates into int fields.
 * positionIsInvalid and sizeIsInvalid test these fields against fixed rules, so a position or size
 * is marked unknown by storing the matching value.
 */
using System;
using java.awt;
using com.ms.vjsharp.cor;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.impl.nlayout.graph.info
{
	[JavaInterfaces("1;com/tormera/modules/nlayout/graph/info/VertexInfo;")]
	public class VertexInfoImpl : GraphElementInfoImpl, VertexInfo
	{
		private int myX;
		private int myY;
		private int myWidth;
		private int myHeight;
		private int myChildNo;
		
		public VertexInfoImpl(GraphElementId vertexId):this(vertexId, (Point) null, (Dimension) null, false)
		{
		}
		
		public VertexInfoImpl(GraphElementId vertexId, Point position, Dimension size):this(vertexId, position, size, false)
		{
		}
		
		/// <summary>
		/// The point and dimension are copied field by field, so later changes to the caller's
		/// objects do not reach this info.
		/// </summary>
		public VertexInfoImpl(GraphElementId vertexId, Point position, Dimension size, bool isSynchronized):base(vertexId)
		{
			myChildNo = 0;
			myIsSynchronized = isSynchronized;
			if (position == null)
				position = VertexImpl.DEFAULT_POSITION;
			if (size == null)
				size = VertexImpl.DEFAULT_SIZE;
			setPosition(position.x, position.y);
			setSize(size.width, size.height);
		}
		
		public virtual int getX()
		{
			return myX;
		}
		
		public virtual void  setX(int x)
		{
			myX = x;
		}
		
		public virtual int getY()
		{
			return myY;
		}
		
		public virtual void  setY(int y)
		{
			myY = y;
		}
		
		/// <summary>
		/// Int32.MinValue in either coordinate marks the position as unset: (Int32.MinValue, 5) is
		/// invalid, while (0, 0) is valid.
		/// </summary>
		public virtual bool positionIsInvalid()
		{
			return !(myX != System.Int32.MinValue && myY != System.Int32.MinValue);
		}
		
		public virtual void  setPosition(int x, int y)
		{
			myX = x;
			myY = y;
		}
		public virtual int getHeight()
		{
			return myHeight;
		}
		public virtual void  setHeight(int height)
		{
			myHeight = height;
		}
		/// <summary>
		/// Only negative values count as invalid, so a width of 0 passes, while (-1, 10) fails.
		/// </summary>
		public virtual bool sizeIsInvalid()
		{
			return !(myWidth >= 0 && myHeight >= 0);
		}
		public virtual int getWidth()
		{
			return myWidth;
		}
		public virtual void  setWidth(int width)
		{
			myWidth = width;
		}
		public virtual void  setSize(int width, int height)
		{
			myWidth = width;
			myHeight = height;
		}
		public virtual int getChildNo()
		{
			return myChildNo;
		}
		public virtual void  setChildNo(int childNo)
		{
			myChildNo = childNo;
		}
		/// <summary>
		/// The child number and both flags are left out of this text.
		/// </summary>
		public override System.String ToString()
		{
			return "VertexInfo:[" + "id=" + valueOf(myId) + "; " + "parentId = " + valueOf(myParentId) + "; " + "position=(" + myX + "," + myY + ")" + "; size=(" + myWidth + "," + myHeight + ")" + "]\n";
		}
		
		private static System.String valueOf(System.Object value)
		{
			return (value != null) ? value.ToString() : "null";
		}
	}
}
