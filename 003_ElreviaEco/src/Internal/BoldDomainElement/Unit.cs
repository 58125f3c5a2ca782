/*
 * Sets up static state for this namespace. On first use, the static constructor sets IndexSlot to
 * -1. It then forces eight other Unit classes to initialize in the listed order, so their static
 * state is ready before this type is used.
 */
namespace Elrevia.Eco.Internal.BoldDomainElement
{
	using Elrevia.Eco.Internal.BoldBase;
	using Elrevia.Eco.Internal.BoldDomainElement;
	using Elrevia.Eco.Internal.BoldElements;
	using Elrevia.Eco.Internal.BoldIndex;
	using Elrevia.Eco.Internal.BoldIndexableList;
	using Elrevia.Eco.Internal.BoldDefs;
	using Elrevia.Eco.Internal.BoldHashIndexes;
	using Elrevia.Eco.Internal.BORepresentationConst;
	
	public class Unit
	{
		/// <summary>
		/// Other code in the assembly can read or change it. It starts at -1, and nothing in this
		/// class changes it afterward.
		/// </summary>
		internal static int IndexSlot;
		
		static Unit()
		{
			// This runs before the dependency initializers below, so any code they reach that
			// reads IndexSlot sees -1 rather than the default 0.
			IndexSlot = -1;
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndex.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldElements.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldHashIndexes.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit).TypeHandle);
			Unit.clv();
		}
		
		public static void clv()
		{
		}
	}
}
