using System;

namespace com.tormera.modules.impl.nlayout.util.operation {

/// <summary> Iterator over {@link java.util.Iterator}, returning the values of the inner iterator.
/// </summary>
public class KindIterator : java.util.Iterator
{
	/// <summary> inner-iterator</summary>
	private java.util.Iterator myInternalIterator;

	/// <summary>
	/// A null inner iterator behaves as an empty one.
	/// </summary>
	public KindIterator(java.util.Iterator internalIterator)
	{
		myInternalIterator = internalIterator;
	}

	/// <summary> Iterator's interface
	/// return true if has elements in collection
	/// </summary>
	public virtual bool hasNext()
	{
		int returnVal;
		if ((myInternalIterator == null) || (!myInternalIterator.hasNext()))
		{
			returnVal = 0;
		}
		else
		{
			returnVal = 1;
		}
		return returnVal != 0;
	}

	public virtual Object next()
	{
		return (myInternalIterator != null?myInternalIterator.next():null);
	}

	/// <summary>
	/// Removal is ignored and never reaches the inner iterator.
	/// </summary>
	public virtual void  remove()
	{
	}
} // KindIterator
}
