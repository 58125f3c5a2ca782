/*
 * Represents an unordered pair of clashing layout elements, keyed by the objects they stand for
 * plus a type code for each. The hash is a sum, so swapping the two elements keeps it, and Equals
 * accepts either order, so two Conflict objects built from the same pair compare equal and hash
 * alike.
 */
using System;
using com.ms.vjsharp.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

//fix reference to ambigious Rectangle class
using Rectangle = com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle;
using Point = com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point;

namespace com.tormera.modules.impl.nlayout.alg.legacy
{
public sealed class Conflict
{
	private Object o1;
	private Object o2;
	private int t1 = 0;
	private int t2 = 0;
	private int myHashCode = 0;

	public Conflict() 
	{
		o1 = null;
		o2 = null;
		t1 = t2 = 0;
		myHashCode = 0;
	}
	public Conflict(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element e1, com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element e2)
	{
		o1 = e1.getObject();
		o2 = e2.getObject();
		t1 = type(e1);
		t2 = type(e2);
		myHashCode = ((o1 is String) ? StringImpl.hashCode((String) o1) : o1.GetHashCode()) + 
			((o2 is String) ? StringImpl.hashCode((String) o2) : o2.GetHashCode()) + 
			t1 + t2;
	}
	/// <summary>
	/// Refills an existing instance in place with the same fields the two-element constructor
	/// computes.
	/// </summary>
	public void set(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element e1, com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element e2)
	{
		o1 = e1.getObject();
		o2 = e2.getObject();
		t1 = type(e1);
		t2 = type(e2);
		myHashCode = ((o1 is String) ? StringImpl.hashCode((String) o1) :
			o1.GetHashCode()) + ((o2 is String) ? StringImpl.hashCode((String) o2)
			: o2.GetHashCode()) + t1 + t2;
	}

	public override bool Equals(Object obj)
	{
		if (obj is Conflict)
		{
			Conflict c = (Conflict) obj;
			if (myHashCode == c.myHashCode)
			{
				// Objects are compared by reference here; the hash check before it only rejects
				// early.
				if (o1 == c.o1 && o2 == c.o2 && t1 == c.t1 && t2 == c.t2)
				{
					return true;
				}
				else if (o2 == c.o1 && o1 == c.o2 && t2 == c.t1 && t1 == c.t2)
				{
					return true;
				}
			}
		}
		return false;
	}

	public override int GetHashCode()
	{
		return myHashCode; 
	}

	/// <summary>
	/// Codes: 1 point, 2 vertical line, 3 horizontal line, 4 any other line, 5 Rectangle, 6
	/// GRectangle. A zero-length line gets 2, a Rectangle gets 5 even if it is also a GRectangle,
	/// and any other element throws.
	/// </summary>
	private static int type(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element e)
	{
		if (e is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)
		{
			return 1;
		}
		else if (e is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line)
		{
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line line = 
				(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line) e;
			if (line.getX1() == line.getX2())
				return 2;
			if (line.getY1() == line.getY2())
				return 3;
			return 4;
		}
		else if (e is Rectangle)
		{
			return 5;
		}
		else if (e is com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle)
		{
			return 6;
		}
		else 
		{
			throw new java.lang.RuntimeException("CFLT001");
		}
	}
}
}
