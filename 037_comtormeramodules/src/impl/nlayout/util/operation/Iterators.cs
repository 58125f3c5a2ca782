using System;

namespace com.tormera.modules.impl.nlayout.util.operation {

/// <summary> Composition of iterators. The iterator moves of next Iterators recursively,
/// and determines, when enter one level and when go out.
/// <p>
/// Let it the collection of collections <b>a, b, c</b>
/// then iterator <b>it</b> inside a way along <b>a, b, c</b> or <b>c, b, a</b>, depending how the iterators were passed it.
/// </p>
/// </summary>
public class Iterators : java.util.Iterator
{
	/// <summary> Iterator over internal list.</summary>
	private java.util.Iterator myIterators;

	/// <summary> Current iterator, which working at the moment.</summary>
	private java.util.Iterator myCurrent;

	/// <summary>
	/// Iterates over each given iterator in order, moving on when one is exhausted. The list should
	/// hold only Iterator objects or nulls.
	/// </summary>
	public Iterators(java.util.ArrayList iterators)
	{
		myIterators = null;
		myCurrent = null;
		if (iterators != null)
		{
			myIterators = iterators.iterator();
		}
	}

	public Iterators(java.util.Iterator first, java.util.Iterator second)
	{
		Iterators enclosingInstance = this;
		myIterators = null;
		myCurrent = null;
		java.util.ArrayList list = new java.util.ArrayList();
		// Null iterators are left out.
		enclosingInstance.addIterator(list, first);
		enclosingInstance.addIterator(list, second);
		myIterators = list.iterator();
	}

	private void  addIterator(java.util.ArrayList ar, java.util.Iterator i)
	{
		if (i != null)
		{
			ar.add(i);
		}
	}

	public virtual bool hasNext()
	{
		Iterators enclosingInstance = this;
		// Must move to the next non-empty iterator before checking, since the current one may be
		// used up.
		enclosingInstance.provideCurrent();
		int returnVal;
		if ((myCurrent == null) || (!myCurrent.hasNext()))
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
		// Relies on hasNext having been called first; without it, the iterator may not have moved
		// on and may be exhausted or null.
		return (myCurrent == null?null:myCurrent.next());
	}

	public virtual void  remove()
	{
		if (myCurrent != null)
		{
			myCurrent.remove();
		}
	}

	/// <summary> Provide myCurrent and myIterators. if myCurrent.hasNext()==false, takes next iterator from myIterators to myCurrent.</summary>
	private void  provideCurrent()
	{
		if (myIterators == null)
		{
			return ;
		}

		if ((myCurrent != null) && (!(myCurrent.hasNext())))
		{
			myCurrent = null;
		}
		// Skips null and empty iterators until it finds one with elements or the list runs out.
		while ((myCurrent == null) && (myIterators.hasNext()))
		{
			myCurrent = (java.util.Iterator) myIterators.next();
			if ((myCurrent != null) && (!(myCurrent.hasNext())))
			{
				myCurrent = null;
			}
		}
	}
} // Iterators
}
