/*
 * Wraps a long as a graph element id with value equality, ordering and a hash. Increment,
 * decrement and copy each return a new instance and leave this one unchanged.
 */
using System;

namespace com.tormera.modules.impl.nlayout.identification {

public class LongId : com.tormera.modules.nlayout.identification.GraphElementId
{
	private long myValue;

	public LongId(long value)
	{
		myValue = value;
	}

	public virtual com.tormera.modules.nlayout.identification.GraphElementId getIncremented()
	{
		return new LongId(myValue + 1L);
	}

	public virtual com.tormera.modules.nlayout.identification.GraphElementId getDecremented()
	{
		return new LongId(myValue - 1L);
	}

	public virtual com.tormera.modules.nlayout.identification.GraphElementId copy()
	{
		return new LongId(myValue);
	}

	public virtual long getValue()
	{
		return myValue;
	}

	public virtual int compareTo(Object @object)
	{
		if (@object is LongId)
		{
			long thatVal = ((LongId)@object).getValue();
			if (myValue > thatVal)
			{
				return 1;
			}

			else if (myValue == thatVal)
			{
				return 0;
			}

			else
			{
				return -1;
			}
		}
		// Anything that is not a LongId, including null, sorts before this id.
		return -1;
	}

	public override string ToString()
	{
		return java.lang.Long.toString(myValue);
	}

	public override int GetHashCode()
	{
		// The cast keeps only the low 32 bits, so 4294967297 and 1 both hash to 1. Equal values
		// still get equal hashes.
		return (int)myValue;
	}

	public override bool Equals(Object @object)
	{
		if (!(@object is LongId))
		{
			return false;
		}
		long thatVal = ((LongId)@object).getValue();
		if (myValue == thatVal)
		{
			return true;
		}

		return false;
	}
} // LongId
}
