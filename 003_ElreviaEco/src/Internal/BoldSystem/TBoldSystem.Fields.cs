/*
 * Holds the state an object space's methods share: value spaces, handlers for extents, dirty
 * objects, old values, locks, persistence and undo, its locators, and counters and flags for
 * suspension and transactions. Each locator also keeps a field for a system.
 */
using System.Collections;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldFreeStandingValues;
using Elrevia.Eco.Internal.BoldPersistenceController;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Services;

namespace Elrevia.Eco.Internal.BoldSystem
{
	/// <summary>The state the system's methods keep: its handlers, its locators, its transaction and its undo.</summary>
	public partial class TBoldSystem
	{
		internal TBoldFreeStandingValueSpace FApplyStateFreeStanding;
		internal TBoldFreeStandingValueSpace FOldValuesFreeStanding;
		/// <summary>
		/// Exposed as ExtentHandler.
		/// </summary>
		internal TBoldExtentHandler FBoldClassListsHandler;
		internal TBoldSystemTypeInfo FBoldSystemTypeInfo;
		internal TBoldDomainElementCollection FDirtyObjectList;
		/// <summary>
		/// c removes a clean object from this handler's dirty list, passing the object as IObject.
		/// </summary>
		internal TBoldDirtyListHandler FDirtyObjectsHandler;
		internal TBoldSystemLocatorList FLocators;
		internal TBoldObjectList FNewDirtyList;
		internal IOclService FOCLEvaluator;
		/// <summary>
		/// Returned by both ast and sqlh; a member's OldValue reads this handler's OldValues space
		/// under the object's id and the member's index.
		/// </summary>
		internal TBoldAbstractOldValueHandler FOldValueHandler;
		internal TBoldCreateApproximateObjectError FOnCreateApproximateObjectError;
		internal TBoldOptimisticLockingFailedEvent FOnOptimisticLockingFailed;
		internal TBoldAbstractOptimisticLockHandler FOptimisticLockHandler;
		internal bool FOptimisticLocking;
		internal TBoldPersistenceController FPersistenceController;
		internal TBoldAbstractPessimisticLockHandler FPessimisticLockHandler;
		internal ArrayList FReadyToDestroyObjects;
		internal TBoldAbstractRegionFactory FRegionFactory;
		internal int FSuspensionCount;
		internal TBoldAbstractSystemPersistenceHandler FSystemPersistenceHandler;
		internal bool FTransactionAllFail;
		internal int FTransactionCount;
		internal TBoldSystemTransactionMode FTransactionMode;
		internal TBoldAbstractUndoHandler FUndoHandler;
	}

	public partial class TBoldObjectLocator
	{
		internal TBoldSystem _BoldSystem;
	}
}
