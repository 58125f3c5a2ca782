/*
 * Hands out ids from two counters: white ids count up from the white start, and gray ids count
 * down from the gray start. With the defaults, white runs 0, 1, 2 and gray runs -1, -2, -3. Each
 * get call returns a copy of the current free id and then shifts that counter by one. The start
 * ids stay fixed and set the ranges tested by isIdWhite and isIdGray. Every id argument must be a
 * LongId, because the constructors cast their copies to LongId.
 */
namespace com.tormera.modules.impl.nlayout.identification {

public class LongIdGenerator : com.tormera.modules.nlayout.identification.IdGenerator
{
	public LongId myStartWhiteId;

	public LongId myStartGrayId;

	public LongId myCurrentlyFreeWhiteId;

	public LongId myCurrentlyFreeGrayId;

	public static readonly com.tormera.modules.nlayout.identification.GraphElementId BAD_ID;

	public LongIdGenerator() : this((com.tormera.modules.nlayout.identification.GraphElementId)new LongId(0L), (com.tormera.modules.nlayout.identification.GraphElementId)new LongId(-1L))
	{
	}

	/// <summary>
	/// Gray starts just below the white start: startId 10 gives white 10, 11 and gray 9, 8.
	/// </summary>
	public LongIdGenerator(com.tormera.modules.nlayout.identification.GraphElementId startId) : this(startId, startId.getDecremented())
	{
	}

	public LongIdGenerator(com.tormera.modules.nlayout.identification.GraphElementId startWhiteId, com.tormera.modules.nlayout.identification.GraphElementId startGrayId)
	{
		// Copying keeps the generator's state separate from the caller's id objects.
		myStartWhiteId = (LongId)startWhiteId.copy();
		myStartGrayId = (LongId)startGrayId.copy();

		myCurrentlyFreeWhiteId = (LongId)myStartWhiteId.copy();
		myCurrentlyFreeGrayId = (LongId)myStartGrayId.copy();
	}

	public virtual com.tormera.modules.nlayout.identification.GraphElementId getStartWhiteId()
	{
		return myStartWhiteId;
	}

	public virtual com.tormera.modules.nlayout.identification.GraphElementId getStartGrayId()
	{
		return myStartGrayId;
	}

	public virtual com.tormera.modules.nlayout.identification.GraphElementId getBadId()
	{
		return BAD_ID;
	}

	public virtual com.tormera.modules.nlayout.identification.GraphElementId getWhiteId()
	{
		com.tormera.modules.nlayout.identification.GraphElementId result = myCurrentlyFreeWhiteId.copy();
		shiftWhite();
		return result;
	}

	public virtual com.tormera.modules.nlayout.identification.GraphElementId getGrayId()
	{
		com.tormera.modules.nlayout.identification.GraphElementId result = myCurrentlyFreeGrayId.copy();
		shiftGray();
		return result;
	}

	public virtual void setGrayId(com.tormera.modules.nlayout.identification.GraphElementId newGrayId)
	{
		if (newGrayId is LongId)
		{
			// The given instance becomes the next gray id handed out, and later gray ids count
			// down from it. Other id types are ignored.
			myCurrentlyFreeGrayId = (LongId)newGrayId;
		}
	}

	public virtual void shiftWhite()
	{
		myCurrentlyFreeWhiteId = (LongId)myCurrentlyFreeWhiteId.getIncremented();
	}

	public virtual void shiftGray()
	{
		myCurrentlyFreeGrayId = (LongId)myCurrentlyFreeGrayId.getDecremented();
	}

	/// <summary>  Determines whether the provided id is white.
	/// id which is not accepted by IdGenerator will return false.
	/// </summary>
	public virtual bool isIdWhite(com.tormera.modules.nlayout.identification.GraphElementId id)
	{
		int returnVal;
		// White means not below the white start. With start 0, ids 0 and 5 are white and -1 is
		// not.
		if ((id == null) || com.ms.vjsharp.util.Utilities.callCompareTo((java.lang.Comparable)id, myStartWhiteId) < 0)
		{
			returnVal = 0;
		}
		else
		{
			returnVal = 1;
		}
		return returnVal != 0;
	}

	/// <summary>  Determines whether the provided id is gray.
	/// id which is not accepted by IdGenerator will return false.
	/// </summary>
	public virtual bool isIdGray(com.tormera.modules.nlayout.identification.GraphElementId id)
	{
		int returnVal;
		// Gray means not above the gray start. With start -1, ids -1 and -7 are gray and 0 is not.
		if ((id == null) || com.ms.vjsharp.util.Utilities.callCompareTo((java.lang.Comparable)id, myStartGrayId) > 0)
		{
			returnVal = 0;
		}
		else
		{
			returnVal = 1;
		}
		return returnVal != 0;
	}

	public override string ToString()
	{
		return new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("LongIdGenerator: \n\t  startWhite = ").append(myStartWhiteId).ToString()).append(", startGray = ").ToString()).append(myStartGrayId).ToString()).append("\n\tcurFreeWhite = ").ToString()).append(myCurrentlyFreeWhiteId).ToString()).append(", curFreeGray = ").ToString()).append(myCurrentlyFreeGrayId).ToString()).append("\n").ToString();
	}
} // LongIdGenerator
}
