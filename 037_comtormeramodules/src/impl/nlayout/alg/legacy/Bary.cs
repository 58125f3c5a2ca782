/*
 * Computes a vertex's barycenter from the positions of its linked neighbours on the adjacent
 * levels and orders vertices by it. calculateFor must run before equalTo or lessThan, which read
 * the three averages it stores; -1 in any of them means no neighbour on that side.
 */
using com.ms.vjsharp.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.tormera.modules.impl.nlayout.alg.legacy
{
public sealed class Bary {
	private int myGDownOrdinate;
	private int myGUpOrdinate;
	private int myGOrdinate;

	public Bary()
	{
	}
	public void calculateFor(Vertex v, int direction)
	{
		myGDownOrdinate = myGUpOrdinate = myGOrdinate = -1;
		int down_sum = 0;
		int up_sum = 0;
		int down_count = 0;
		int up_count = 0;
		int level = v.level;
			foreach (Link each in v.myLinks)
			{
				Vertex neighbour = each.myVertex;
				int neighbour_level = neighbour.level;
				if (direction >= 0 && neighbour_level == (level + 1))
				{
					up_sum += neighbour.absPos;
					up_count++;
				}
				else if (direction <= 0 && neighbour_level == (level - 1))
				{
					down_sum += neighbour.absPos;
					down_count++;
				}
			}
			// Sums are scaled by 1000 before the integer division so fractions survive, e.g. upper
			// neighbours at 2 and 5 give 1000*7/2 = 3500.
			if (down_count != 0) myGDownOrdinate = 1000 * down_sum / down_count;
			if (up_count != 0) myGUpOrdinate = 1000 * up_sum / up_count;
			if (down_count + up_count != 0) myGOrdinate = 1000 * (down_sum + up_sum) / (down_count + up_count);
	}

	public bool equalTo(Bary b)
	{
		// With a down average missing on either side only up averages are compared, and a missing
		// up average then counts as equal; lessThan returns false in that same case.
		if (myGDownOrdinate < 0 || b.myGDownOrdinate < 0)
		{
			return myGUpOrdinate < 0 || b.myGUpOrdinate < 0 || myGUpOrdinate == b.myGUpOrdinate;
		}
		else if (myGUpOrdinate < 0 || b.myGUpOrdinate < 0)
		{
			return myGDownOrdinate == b.myGDownOrdinate;
		}
		else 
		{
			return myGOrdinate == b.myGOrdinate;
		}
	}

	public bool lessThan(Bary b)
	{
		if (myGDownOrdinate < 0 || b.myGDownOrdinate < 0)
		{
			return myGUpOrdinate >= 0 && b.myGUpOrdinate >= 0 && myGUpOrdinate < b.myGUpOrdinate;
		}
		else if (myGUpOrdinate < 0 || b.myGUpOrdinate < 0)
		{
			return myGDownOrdinate < b.myGDownOrdinate;
		}
		else 
		{
			return myGOrdinate < b.myGOrdinate;
		}
	}

	public bool greaterThan(Bary b)
	{
		return b.lessThan(this);
	}
}
}
