/*
 * Ties this namespace to its dependencies and holds no data. On first use, its static constructor
 * forces seventeen Unit classes to initialize in order, among them BoldFreeStandingValues,
 * BoldNetStringList, the Vcl SysUtils unit and UndoConst. UndoConst's string constants are
 * compile-time values, so reading them needs no initializer.
 */
namespace Elrevia.Eco.Internal.BoldUndoHandler
{
	using Elrevia.Eco.Internal.BoldBase;
	using Elrevia.Eco.Internal.BoldSystem;
	using Elrevia.Eco.Internal.BoldFreeStandingValues;
	using Elrevia.Eco.Internal.BoldId;
	using Elrevia.Eco.Internal.BoldValueInterfaces;
	using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
	using Elrevia.Eco.Internal.BoldSystemRT;
	using Elrevia.Eco.Internal.BoldNetStringList;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Eco.Internal.BoldUtils;
	using Elrevia.Eco.Internal.BoldDefs;
	using Elrevia.Eco.Internal.BoldDomainElement;
	using Elrevia.Eco.Internal.UndoConst;
	using Elrevia.Eco.Internal.BoldCommonConst;
	using Elrevia.Eco.Internal.BoldIndexableList;
	using Elrevia.Eco.Internal.BoldElements;
	
	public class Unit
	{
		
		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystem.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldFreeStandingValues.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldId.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldValueInterfaces.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldValueSpaceInterfaces.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystemRT.Unit).TypeHandle);
			// BoldNetStringList's own initializer forces Elrevia.Delphi.System and BoldBase. Both
			// have already been handled by the two earlier calls, so those nested calls return at
			// once.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldNetStringList.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDomainElement.Unit).TypeHandle);
			// UndoConst's initializer only forces Elrevia.Delphi.System, which the first call here
			// has already handled, and then calls cmk.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.UndoConst.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldCommonConst.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldElements.Unit).TypeHandle);
			Unit.cml();
		}
		
		/// <summary>
		/// The body is empty. Calling it from another class guarantees that the static constructor
		/// above has completed.
		/// </summary>
		public static void cml()
		{
		}
	}
}
