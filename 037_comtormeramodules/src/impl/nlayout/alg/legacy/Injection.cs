/*
 * Mutable data for one item the solver places along a line: offset -1 means not yet placed, and a
 * negative icon space means that side has none.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	using com.tormera.modules.impl.nlayout.alg.legacy;

	public class Injection
	{
		public int offset = -1;
		public int leftIconSpace = -1;
		public int rightIconSpace = -1;
		public int bary1 = 0;
		public int bary2 = 0;
		public int minBound = int.MinValue;
		public int maxBound = int.MaxValue;
		public bool attractorFlag = false;
		public int attractorOffset;
		public int bestOffset = -1;
	}
}
