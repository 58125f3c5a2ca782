using System;
using System.Runtime.CompilerServices;
using com.tormera.modules.impl.nlayout.alg.legacy;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;
using com.ms.vjsharp.cor;

namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	/// <summary>
	/// <p>Icon is used to keep different icons on edges.</p>
	/// <p>It can be both directed and undirected, attached to some edge
	/// at specified place and may keep state (selected or not).
	/// It is also shapable (can be an arbitrary shape) but currently this
	/// feature is not used, instead Icon uses GRectangle as an icon's shape.
	/// Icon can also be grouped to other icons of the same parent edge.
	/// All operations are in Screen coordinates.
	/// </p>
	/// @see com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle
	/// 
	/// </summary>
	[JavaInterfaces("2;com/tormera/modules/impl/nlayout/alg/legacy/service/layout/LayoutIcon;com/tormera/modules/impl/nlayout/alg/legacy/Processible;")]
	public class Icon : com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle, com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutIcon, Processible
	{
		/// <summary>
		/// The shape is registered as its own object, so code that fetches the attached object from
		/// the shape gets this icon back.
		/// </summary>
		public Icon() : base(0, 0, 0, 0, 0f, 0f, null)
		{
			myDirected = false;
			myIconsDistCorrection = 0;
			myGrouped = false;
			mySelected = false;
			myBasePoint = null;
			myInnerVector = null;
			myDebugName = "";
			base.setObject(this);
		}

		/// <summary> Makes icon directed or undirected.<p>
		/// Note that directed icon is still drawn as undirected if needed.
		/// </p>
		/// </summary>
		/// <param name="f">
		/// </param>
		[JavaFlags(17)]
		public virtual void setDirected(bool f)
		{
			myDirected = f;
		}


		/// <summary>
		/// Marks an icon as being in some group of icons.
		/// </summary>
		[JavaFlags(17)]
		public virtual void setGrouped(bool f)
		{
			myGrouped = f;
		}

		/// <summary> Defines a position of the icon horizontally at it's edge.
		/// </summary>
		/// <param name="pos">
		/// </param>
		[JavaFlags(17)]
		public virtual void setHorPos(int pos)
		{
			myHorPos = pos;
		}

		/// <summary> Defines a position of the icon vertically at it's edge.
		/// </summary>
		/// <param name="pos">
		/// </param>
		[JavaFlags(17)]
		public virtual void setVertPos(int pos)
		{
			myVertPos = pos;
		}

		/// <summary> Defines a previous calculated correction of distance
		/// between icons.
		/// </summary>
		/// <param name="correction">
		/// </param>
		[JavaFlags(17)]
		public virtual void setIconsDistCorrection(int correction)
		{
			myIconsDistCorrection = correction;
		}

		[JavaFlags(17)]
		public virtual bool isDirected()
		{
			return myDirected;
		}

		[JavaFlags(17)]
		public virtual bool isGrouped()
		{
			return myGrouped;
		}

		[JavaFlags(17)]
		public virtual int getHorPos()
		{
			return myHorPos;
		}

		[JavaFlags(17)]
		public virtual int getVertPos()
		{
			return myVertPos;
		}

		[JavaFlags(17)]
		public virtual int getIconsDistCorrection()
		{
			return myIconsDistCorrection;
		}

		[JavaFlags(17)]
		public virtual void setSelected(bool f)
		{
			mySelected = f;
		}

		[JavaFlags(17)]
		public virtual bool isSelected()
		{
			return mySelected;
		}

		[JavaFlags(17)]
		public virtual LayoutPoint getBasePoint()
		{
			return myBasePoint;
		}

		[JavaFlags(17)]
		public virtual LayoutPoint getInnerVector()
		{
			return myInnerVector;
		}

		[JavaFlags(17)]
		public virtual float getDirectedSin()
		{
			// Direction runs from point mySegment+1 back to point mySegment, so the sign is
			// opposite to walking the edge forward; mySegment+1 must be a valid point index of the
			// parent edge.
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p = this.myParent.getPointAt(this.mySegment + 1);
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p2 = this.myParent.getPointAt(this.mySegment);

			int dx = p2.x - p.x;
			int dy = p2.y - p.y;
			// A zero-length segment has no direction; sine 0 with cosine 1 (from getDirectedCos)
			// stands for the horizontal orientation.
			if (dx == 0 && dy == 0)
				return 0;
			// Example: dx=3, dy=4 gives length 5, so sine 0.8 and cosine 0.6.
			float length = (float) java.lang.Math.sqrt((double) (dx * dx + dy * dy));
			return  dy / length;
		}

		[JavaFlags(17)]
		public virtual float getDirectedCos()
		{
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p = this.myParent.getPointAt(this.mySegment + 1);
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p2 = this.myParent.getPointAt(this.mySegment);

			int dx = p2.x - p.x;
			int dy = p2.y - p.y;
			if (dx == 0 && dy == 0)
				return 1;
			float length = (float) java.lang.Math.sqrt((double) (dx * dx + dy * dy));
			return  dx / length;
		}

		public virtual void setUserObject(System.Object obj)
		{
			myUserObject = obj;
		}

		public virtual System.Object getUserObject()
		{
			return myUserObject;
		}

		[JavaFlags(17)]
		public virtual void process()
		{
			myProcessed = true;
		}

		[JavaFlags(17)]
		public virtual void unprocess()
		{
			myProcessed = false;
		}

		[JavaFlags(17)]
		public virtual bool isProcessed()
		{
			return myProcessed;
		}

		[JavaFlags(17)]
		public virtual Edge getParent()
		{
			return myParent;
		}

		[JavaFlags(17)]
		public virtual void setParent(Edge edge)
		{
			myParent = edge;
		}

		[JavaFlags(17)]
		public virtual int getSegment()
		{
			return mySegment;
		}

		[JavaFlags(17)]
		public virtual void setSegment(int segment)
		{
			mySegment = segment;
		}

		/// <summary>
		/// Identity equality: two icons with equal geometry are still distinct.
		/// </summary>
		[JavaFlags(17)]
		public sealed override bool Equals(System.Object obj)
		{
			return ((obj == (System.Object) this)?true:false);
		}


		[JavaFlags(17)]
		public virtual void setBasePoint(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p)
		{
			myBasePoint = p;
		}

		[JavaFlags(17)]
		public virtual void setInnerVector(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point v)
		{
			myInnerVector = v;
		}

		[JavaFlags(17)]
		public virtual void setInnerVector(int x, int y)
		{
			myInnerVector = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(x, y);
		}

		[JavaFlags(17)]
		public virtual void setSinCosForLine(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p1, com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p2)
		{
			// Undirected icons always get sine 0 and cosine 1, so they stay axis-aligned whatever
			// the line direction.
			if (isDirected())
			{
				int dx = p2.x - p1.x;
				int dy = p2.y - p1.y;
				// Coincident points would divide by zero; they fall back to the horizontal
				// orientation.
				if (dx == 0 && dy == 0)
				{
					setSin(0f);
					setCos(1f);
					return ;
				}
				float length = (float) java.lang.Math.sqrt((double) (dx * dx + dy * dy));
				setSin(dy / length);
				setCos(dx / length);
			}
			else
			{
				setSin(0f);
				setCos(1f);
			}        
		}

		[JavaFlags(17)]
		public sealed override void shift(int dx, int dy)
		{
			// The base point moves with the icon so the two stay consistent; the inner vector is a
			// direction and is not shifted.
			base.shift(dx, dy);
			if (myBasePoint != null)
			{
				myBasePoint.shift(dx, dy);
			}
		}

		/// <summary>
		/// Mirrors the icon across the diagonal by swapping x and y, for use when a layout is
		/// computed with axes exchanged.
		/// </summary>
		[JavaFlags(17)]
		public sealed override void transponate()
		{
			int x_ = getX();
			int y_ = getY();
			int w_ = getWidth();
			int h_ = getHeight();
			if (!isDirected())
			{
				setX(y_);
				setY(x_);
				setWidth(h_);
				setHeight(w_);
			}
			else
			{
				// A directed icon keeps its size; its origin is moved by the height along the
				// rotated axes and sine and cosine are swapped, which mirrors the angle. Example:
				// x=10, y=20, h=4, sin=0, cos=1 gives x=24, y=10, sin=1, cos=0.
				float s_ = getSin();
				float c_ = getCos();
				setX(java.lang.Math.round(y_ + h_ * c_));
				setY(java.lang.Math.round(x_ - h_ * s_));
				setSin(c_);
				setCos(s_);
			}
			// Attached points are swapped too, so they stay in the same coordinate frame as the
			// box.
			if (myBasePoint != null)
				myBasePoint.transponate();
			if (myInnerVector != null)
				myInnerVector.transponate();
		}
		public override System.String ToString()
		{
			return "icon " + myDebugName;
		}

		private System.Object myUserObject;
		private bool myDirected;
		private int myIconsDistCorrection;
		private bool mySelected;
		private bool myProcessed;
		private int myHorPos;
		private int myVertPos;
		private bool myGrouped;
		private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point myBasePoint;
		private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point myInnerVector;
		private Edge myParent;
		private int mySegment;
		public System.String myDebugName;
	}
}
