namespace com.tormera.modules.impl.nlayout.alg.legacy{
using System;
using com.tormera.modules.impl.nlayout.alg.legacy;

/// <summary>User's print grid class.
	/// Normal usage: one creates an instance of the class, sets up parameters (page size, margins, etc.)
	/// and uses <code>paginate()</code> method to adjust the coordinates of a given diagram elements
	/// </summary>
public sealed class Paging
{
	private Optioner optioner;
	
	public Paging(Optioner optioner)
	{
		this.optioner = optioner;
	}
	
	
	/// <summary>Positions the element from <code>minBound</code> to <code>maxBound</code> in a "good" place:
	/// inside of the same page if this is allowed by input
	/// or crossing page boundaries with the minimal possible indent</summary>
	/// <param name="pos">initial position to proceed with
	/// </param>
	/// <param name="size">element size (width or height)
	/// </param>
	/// <param name="minBound">minimal coordinate
	/// </param>
	/// <param name="maxBound">maximal coordinate
	/// </param>
	/// <param name="vertical">if true, positioning in vertical direction is required (height used as a size)
	/// otherwise, width is used as a size
	/// </param>
	/// <returns><code>int</code>, new coordinate of the element
	/// </returns>
	public int paginate(int pos, int size, int minBound, int maxBound, bool vertical)
	{
		// This must only be called when paging is on; otherwise it throws PAGN001.
		if (!optioner.pagingFlag)
		{
			throw new java.lang.RuntimeException("PAGN001");
		}
		int width = (!vertical)?optioner.pageWidth:optioner.pageHeight;
		int margin = optioner.pageMargin;
		minBound = Math.Max(minBound, margin);
		// From here on, maxBound is the largest allowed start coordinate, not the end. The bounds
		// must leave room for size, or PAGN002 is thrown.
		maxBound -= size;
		if (maxBound < minBound)
		{
			throw new java.lang.RuntimeException("PAGN002");
		}
		int curPos = Math.Min(Math.Max(pos, minBound), maxBound);
		// div1 and div2 are the page indices at the margin-extended start and end. div3 is how
		// many boundaries the element must cross anyway.
		int div1 = ((curPos - margin) / width);
		int div2 = ((curPos + size + margin) / width);
		int div3 = ((size + 2 * margin) / width);
		// Example, width 1000, margin 10, size 100, pos 950: div1=0, div2=1, div3=0. Then
		// newPos1=890 and newPos2=1010, and 1010 is chosen because it is 60 away versus 60; ties
		// go to newPos1 = 890.
		if (div2 - div1 != div3)
		{
			int newPos1 = div2 * width - size - margin;
			int newPos2 = (div1 + 1) * width + margin;
			if (newPos1 < minBound)
			{
				curPos = newPos2;
			}
			else if (newPos2 > maxBound)
			{
				curPos = newPos1;
			}
			else
			{
				// Of the two candidates, the one nearer the requested pos wins; ties go to
				// newPos1.
				curPos = Math.Abs(newPos2 - pos) < Math.Abs(newPos1 - pos)?newPos2:newPos1;
			}
		}
		return curPos;
	}
}
} // end of namespace com.tormera.modules.impl.nlayout.alg.legacy
