using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{
	/// <summary>
	/// A shape of the layout plane (point, line, rectangle, rotated rectangle or a group of them),
	/// tied to the object it stands for, such as the vertex, edge or icon it was made from.
	/// </summary>
	public abstract class Element : java.lang.Cloneable
	{
		/// <summary>Stamp of the last check pass that accepted this element (see CheckAction).</summary>
		public int mark;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public System.Object myObject;

		public Element(System.Object obj)
		{
			myObject = obj;
		}

		public virtual void setObject(System.Object obj)
		{
			myObject = obj;
		}

		public virtual System.Object getObject()
		{
			return myObject;
		}

		public abstract int getLeft();
		public abstract int getRight();
		public abstract int getTop();
		public abstract int getBottom();

		/// <summary>Moves the shape by dx, dy.</summary>
		public abstract void shift(int dx, int dy);

		/// <summary>Mirrors the shape in the main diagonal, swapping x and y.</summary>
		public abstract void transponate();

		/// <summary>A shallow copy, as Object.clone gives it.</summary>
		public new virtual System.Object MemberwiseClone()
		{
			return base.MemberwiseClone();
		}
	}
}
