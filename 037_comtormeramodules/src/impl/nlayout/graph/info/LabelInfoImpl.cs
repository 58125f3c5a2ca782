/*
 * Holds placement data for one label: position, size, an orientation flag, a rotation, and
 * affixment settings made of a group, an edge-relative positioning flag and an ordering number.
 * Position and size can be set from a Point or Dimension or from plain ints; the object overloads
 * ignore null and keep the previous values. getCos and getSin forward to the stored rotation.
 * setAffixment checks the group with LabelImpl.affixmentGroupIsValid but always stores the other
 * two values.
 */
using System;
using java.awt;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormera.modules.impl.nlayout.graph.edge;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph.info;

namespace com.tormera.modules.impl.nlayout.graph.info
{
	[JavaInterfaces("1;com/tormera/modules/nlayout/graph/info/LabelInfo;")]
	public class LabelInfoImpl : LabelInfo
	{
		private int myX;
		private int myY;
		private int myWidth;
		private int myHeight;
		private bool myIsOriented;
		private Rotation myRotation;
		private bool myCalculateRotation;
		private sbyte myAffixmentGroup;
		private bool myEdgeRelativePositioning;
		private int myOrderingNoInGroup;
		
		/// <summary>
		/// Position, size, affixment group and ordering number start at 0 because C# zeroes fields;
		/// only the rotation gets an explicit new instance.
		/// </summary>
		public LabelInfoImpl()
		{
			myIsOriented = false;
			myRotation = new Rotation();
			myCalculateRotation = false;
		}
		
		/// <summary>
		/// A null point leaves the current coordinates unchanged.
		/// </summary>
		public virtual void  setPosition(Point position)
		{
			if (position != null)
			{
				myX = position.x;
				myY = position.y;
			}
		}
		
		public virtual void  setPosition(int x, int y)
		{
			myX = x;
			myY = y;
		}
		
		public virtual int getX()
		{
			return myX;
		}
		
		public virtual int getY()
		{
			return myY;
		}
		
		/// <summary>
		/// A null dimension leaves the current width and height unchanged.
		/// </summary>
		public virtual void  setSize(Dimension size)
		{
			if (size != null)
			{
				myWidth = size.width;
				myHeight = size.height;
			}
		}
		
		public virtual void  setSize(int width, int height)
		{
			myWidth = width;
			myHeight = height;
		}
		
		public virtual int getWidth()
		{
			return myWidth;
		}
		
		public virtual int getHeight()
		{
			return myHeight;
		}
		
		public virtual bool isOriented()
		{
			return myIsOriented;
		}
		
		public virtual void  setOriented(bool orientation)
		{
			myIsOriented = orientation;
		}
		
		/// <summary>
		/// getCos and getSin dereference the stored rotation, so setRotation must not have stored
		/// null before these are called.
		/// </summary>
		public virtual double getCos()
		{
			return myRotation.getCos();
		}
		
		public virtual double getSin()
		{
			return myRotation.getSin();
		}
		
		public virtual void  setRotation(Rotation rotation)
		{
			myRotation = rotation;
		}
		
		public virtual void  setCalculateRotation(bool calculateRotation)
		{
			myCalculateRotation = calculateRotation;
		}
		
		public virtual bool getCalculateRotation()
		{
			return myCalculateRotation;
		}
		
		public virtual sbyte getAffixmentGroup()
		{
			return myAffixmentGroup;
		}
		
		public virtual bool getEdgeRelativePositioning()
		{
			return myEdgeRelativePositioning;
		}
		
		public virtual int getOrderingNoInGroup()
		{
			return myOrderingNoInGroup;
		}
		
		/// <summary>
		/// Only the group is validated. If the label holds group g and the call passes a group that
		/// fails validation, the group stays g, while the positioning flag and the ordering number
		/// are still replaced.
		/// </summary>
		public virtual void  setAffixment(sbyte affixmentGroup, bool edgeRelativePositioning, int orderingNo)
		{
			if (LabelImpl.affixmentGroupIsValid(affixmentGroup))
				myAffixmentGroup = affixmentGroup;
			myEdgeRelativePositioning = edgeRelativePositioning;
			myOrderingNoInGroup = orderingNo;
		}
		
		/// <summary>
		/// Group and positioning print as names looked up in LabelImpl; orientation and rotation
		/// are left out of this text.
		/// </summary>
		public override System.String ToString()
		{
			System.String pos = "(" + myX + "," + myY + ")";
			System.String size = "(" + myWidth + "," + myHeight + ")";
			return "LabelInfo = [" + "pos=" + pos + "; " + "size=" + size + "; " + "affGroup = " + LabelImpl.getAffixmentGroupName(myAffixmentGroup) + "; " + "affEdgeRelPositioning = " + LabelImpl.getEdgeRelativePositioningName(myEdgeRelativePositioning) + "; " + "affOrderingNo = " + myOrderingNoInGroup + "]\n";
		}
		
		public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
