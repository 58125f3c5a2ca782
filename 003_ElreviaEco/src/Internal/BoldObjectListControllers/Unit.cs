/*
 * Holds no state of its own; its only job is to order initialization. The static constructor
 * forces sixteen Unit classes to initialize, starting with Elrevia.Delphi.System and then
 * BoldPortTemp ahead of BoldSystem. Code that touches this type can therefore rely on all of them
 * having run.
 */
namespace Elrevia.Eco.Internal.BoldObjectListControllers
{
	using Elrevia.Eco.Internal.BoldSystem;
	using Elrevia.Eco.Internal.BoldEcoSpaceLists;
	using Elrevia.Eco.Internal.BoldDomainElement;
	using Elrevia.Eco.Internal.BoldPortTemp;
	using Elrevia.Eco.Internal.BoldSystemRT;
	using Elrevia.Eco.Internal.BoldUtils;
	using Elrevia.Eco.Internal.BoldValueInterfaces;
	using Elrevia.Eco.Internal.BoldId;
	using Elrevia.Eco.Internal.BoldElements;
	using Elrevia.Eco.Internal.BoldIndexableList;
	using Elrevia.Eco.Internal.BoldDefaultStreamNames;
	using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
	using Elrevia.Eco.Internal.BoldDefs;
	using Elrevia.Eco.Internal.BORepresentationConst;
	using Elrevia.Eco.Internal.BoldCommonConst;
	
	public class Unit
	{
		
		static Unit()
		{
			// Order matters only where one initializer reads state that another sets.
			// RunClassConstructor skips any type already initialized, so the actual order can
			// differ from this list if some of these types were touched earlier.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			// BoldPortTemp comes before BoldSystem here, whereas BoldLinks lists BoldSystem second
			// and BoldPortTemp much later.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPortTemp.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystem.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldEcoSpaceLists.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDomainElement.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldValueInterfaces.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldId.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldElements.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystemRT.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefaultStreamNames.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldValueSpaceInterfaces.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldCommonConst.Unit).TypeHandle);
			Unit.cma();
		}
		
		/// <summary>
		/// The body is empty. Calling it from another class guarantees that the static constructor
		/// above has completed first.
		/// </summary>
		public static void cma()
		{
		}
	}
}
