/*
 * Exists to order initialization for this namespace and carries no state. Its static constructor
 * forces seventeen Unit classes to initialize, running Elrevia.Delphi.System first and
 * BoldElements last, with BoldPersistenceController, BoldCondition, BoldUpdatePrecondition and
 * BoldPMDefs among them. Only then does it call cmg.
 */
namespace Elrevia.Eco.Internal.BoldSystemPersistenceHandler
{
	using Elrevia.Eco.Internal.BoldBase;
	using Elrevia.Eco.Internal.BoldDefs;
	using Elrevia.Eco.Internal.BoldSystem;
	using Elrevia.Eco.Internal.BoldPersistenceController;
	using Elrevia.Eco.Internal.BoldId;
	using Elrevia.Eco.Internal.BoldUtils;
	using Elrevia.Eco.Internal.BoldCondition;
	using Elrevia.Eco.Internal.BoldValueInterfaces;
	using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
	using Elrevia.Eco.Internal.BoldSystemRT;
	using Elrevia.Eco.Internal.BoldDomainElement;
	using Elrevia.Eco.Internal.BoldUpdatePrecondition;
	using Elrevia.Eco.Internal.BoldPMDefs;
	using Elrevia.Eco.Internal.BORepresentationConst;
	using Elrevia.Eco.Internal.BoldIndexableList;
	using Elrevia.Eco.Internal.BoldElements;
	
	public class Unit
	{
		
		static Unit()
		{
			// The listed order decides which initializer starts first. A type whose initializer is
			// already running on this thread, as happens in a cycle, is skipped, so its static
			// fields may still be unset when a later initializer reads them.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystem.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldId.Unit).TypeHandle);
			// BoldPersistenceController is initialized after BoldId and before BoldUtils. Its
			// initializer can therefore read BoldId's static state, but it sees BoldUtils ready
			// only if some earlier path has already initialized it.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPersistenceController.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldCondition.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldValueInterfaces.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldValueSpaceInterfaces.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystemRT.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDomainElement.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUpdatePrecondition.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPMDefs.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldElements.Unit).TypeHandle);
			Unit.cmg();
		}
		
		/// <summary>
		/// Calling this from another class forces the static constructor above to complete first.
		/// The method itself does nothing.
		/// </summary>
		public static void cmg()
		{
		}
	}
}
