/*
 * On first use of this type, it forces the Elrevia.Delphi.System and BoldBase Unit classes to
 * initialize, in that order, and then calls cmj, whose body is empty.
 */
namespace Elrevia.Eco.Internal.BoldNetStringList
{
	using Elrevia.Eco.Internal.BoldBase;
	
	public class Unit
	{
		
		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
			Unit.cmj();
		}
		
		public static void cmj()
		{
		}
	}
}
