/*
 * Sets up static state for this namespace. On first use, the static constructor gives both slot
 * fields the value -1. It then runs the static constructors of seven other Unit classes in order
 * and calls clx.
 */
namespace Elrevia.Eco.Internal.BoldEcoSpaceLists
{
	using Elrevia.Eco.Internal.BoldSystem;
	using Elrevia.Eco.Internal.BoldEcoSpaceLists;
	using Elrevia.Eco.Internal.BoldId;
	using Elrevia.Eco.Internal.BoldUtils;
	using Elrevia.Eco.Internal.BoldIndex;
	using Elrevia.Eco.Internal.BoldIndexableList;
	using Elrevia.Eco.Internal.BoldHashIndexes;
	
	public class Unit
	{
		/// <summary>
		/// The two slots are independent integers that start at -1. Other code in the assembly can
		/// read or replace either one.
		/// </summary>
		internal static int FirstIndexSlot;
		internal static int SecondIndexSlot;
		
		static Unit()
		{
			// These assignments come before the RunClassConstructor calls, so a re-entrant read
			// during those calls already sees -1.
			FirstIndexSlot = -1;
			SecondIndexSlot = -1;
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystem.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndex.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldId.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldHashIndexes.Unit).TypeHandle);
			Unit.clx();
		}
		
		public static void clx()
		{
		}
	}
}
