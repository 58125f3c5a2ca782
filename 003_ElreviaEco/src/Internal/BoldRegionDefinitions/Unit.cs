/*
 * Declares one byte constant. On first use, it forces Elrevia.Delphi.System and five other Unit
 * classes to initialize in the listed order, then calls cmb.
 */
namespace Elrevia.Eco.Internal.BoldRegionDefinitions
{
	using Elrevia.Eco.Internal.BoldBase;
	using Elrevia.Eco.Internal.BoldSystemRT;
	using Elrevia.Eco.Internal.BoldUtils;
	using Elrevia.Eco.Internal.BoldIndexableList;
	using Elrevia.Eco.Internal.BoldElements;
	
	public class Unit
	{
		
		/// <summary>
		/// The value is fixed at 100, well apart from the 0 to 2 codes in BoldLockRegions. As a
		/// const, it is copied into each caller.
		/// </summary>
		public const byte beRegionDefinitionClearing = 100;
		
		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystemRT.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldElements.Unit).TypeHandle);
			Unit.cmb();
		}
		
		public static void cmb()
		{
		}
	}
}
