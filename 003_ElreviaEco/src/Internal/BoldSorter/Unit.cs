/*
 * Sorts an index range in place through caller callbacks, without ever touching the data itself.
 */
namespace Elrevia.Eco.Internal.BoldSorter
{
	
	public class Unit
	{
		
		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			Unit.cly();
		}
		
		/// <summary>
		/// Quicksort over the inclusive range FirstIndex..LastIndex; it recurses into the left part
		/// and loops on the right. For example, [3,1,2] becomes [1,3,2] and then [1,2,3].
		/// </summary>
		public static void BoldSort(int FirstIndex, int LastIndex, TBoldSortCompare Compare, TBoldSortExchange Exchange)
		{
			int I;
			do
			{
				I = FirstIndex;
				int J = LastIndex;
				int P = (FirstIndex + LastIndex) >> 1;
				do
				{
					while (Compare.Invoke(I, P) < 0)
						I++;
					for (; Compare.Invoke(J, P) > 0; J--)
					{
					}
					if (I <= J)
					{
						Exchange.Invoke(I, J);
						// P must follow the pivot when Exchange moves it, because Compare reads
						// elements by index.
						if (P == I)
							P = J;
						else if (P == J)
							P = I;
						I++;
						J--;
					}
				}
				while (I <= J);
				if (FirstIndex < J)
					BoldSort(FirstIndex, J, Compare, Exchange);
				FirstIndex = I;
			}
			while (I < LastIndex);
		}
		
		public static void cly()
		{
		}
	}
}
