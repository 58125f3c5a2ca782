/*
 * Holds one internal slot. On first use of the type, it sets the slot to -1 and then forces four
 * other Unit classes to initialize in the listed order.
 */
namespace Elrevia.Eco.Internal.BoldExternalizedReferences
{
	using Elrevia.Eco.Internal.BoldHashIndexes;
	using Elrevia.Eco.Internal.BoldIndexableList;
	using Elrevia.Eco.Internal.BoldBase;
	using Elrevia.Eco.Internal.BoldUtils;
	
	public class Unit
	{
		internal static int IndexSlot;
		
		static Unit()
		{
			// This comes first, so any read of IndexSlot triggered by the initializers below
			// returns -1 instead of 0.
			IndexSlot = -1;
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldHashIndexes.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
			Unit.cmi();
		}
		
		public static void cmi()
		{
		}
	}
}
