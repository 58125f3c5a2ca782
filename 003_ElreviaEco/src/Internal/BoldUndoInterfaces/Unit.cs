/*
 * On first use, it forces Elrevia.Delphi.System and then BoldValueSpaceInterfaces to initialize,
 * then calls clw, whose body is empty. The class holds no state.
 */
namespace Elrevia.Eco.Internal.BoldUndoInterfaces
{
	using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
	
	
	public class Unit
	{
		
		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldValueSpaceInterfaces.Unit).TypeHandle);
			Unit.clw();
		}
		
		public static void clw()
		{
		}
	}
}
