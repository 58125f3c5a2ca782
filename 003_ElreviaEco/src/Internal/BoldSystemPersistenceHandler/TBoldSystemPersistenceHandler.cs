/*
 * Connects an object system to its persistence controller: it loads objects and selected members
 * by id, loads the targets of a named role for a list of objects, queries ids by class or
 * condition, maps timestamps to clock times and back, and writes modified objects out. Every load
 * path ends in FetchListWithMembers, which collects ids, calls PMFetch and then EndFetchForAll.
 * Saving goes through UpdateDatabaseWithList, which filters to persistent objects, raises the
 * pre-update event, grows the list with EnsureEnclosure, applies optimistic and pessimistic locks,
 * calls PMUpdate, then stamps each object and calls EndUpdateForAll. PMUpdate writes the timestamp
 * of the latest update through a ref argument, and GetTimeStampOfLatestUpdate returns that shared
 * value.
 */
namespace Elrevia.Eco.Internal.BoldSystemPersistenceHandler {
	using Elrevia.Delphi;
	using System;
	using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
	using Elrevia.Eco.Internal.BoldSystem;
	using Elrevia.Eco.Internal.BoldCondition;
	using Elrevia.Eco.Internal.BoldId;
	using Elrevia.Eco.Internal.BoldSystemRT;
	using Elrevia.Eco.Internal.BoldValueInterfaces;
	using Elrevia.Eco.Internal.BoldUpdatePrecondition;
	using Elrevia.Eco.Internal.BoldPersistenceController;
	using Elrevia.Eco.Internal.BoldDefs;
	using Elrevia.Eco.Internal.BoldIndexableList;
	using Elrevia.Eco.UmlRt;
	using Elrevia.Eco.Services;
	using Elrevia.Eco.ObjectRepresentation;
	using Elrevia.Eco.Internal.BORepresentationConst;
	using Elrevia.Eco.Internal.BoldDomainElement;
	public class TBoldSystemPersistenceHandler : Elrevia.Eco.Internal.BoldSystem.TBoldAbstractSystemPersistenceHandler, System.IDisposable {
		/// <summary>
		/// Passed by ref to the static enclosure helpers so they can add to the list and report
		/// back. ListIsEnclosure starts true and is set false as soon as any object is found that
		/// was not already in the list.
		/// </summary>
		private struct EnclosureFrame {
			public bool ValidateOnly;
			public IObjectList ObjectList;
			public bool ListIsEnclosure;
		}
		/// <summary>
		/// Carries the list of not-yet-loaded objects that FetchLinksWithObjects builds up across
		/// its phases.
		/// </summary>
		private struct FetchFrame {
			public IObjectList FetchList;
		}
		/// <summary>
		/// Starts at -1 and is overwritten by PMUpdate through its ref parameter on each update.
		/// </summary>
		internal int fTimeStampOfLatestUpdate;
		/// <summary>
		/// The constructor sets capacities of 100 for this cache and 20 for the one below; Dispose
		/// frees both.
		/// </summary>
		internal TBoldTimeMappingCache fTimeForTimestampCache;
		internal TBoldTimeMappingCache fTimestampForTimeCache;
		/// <summary>
		/// Raises OnPreUpdate with this handler as sender. UpdateDatabaseWithList calls it only
		/// when at least one persistent object remains, before the enclosure is computed.
		/// </summary>
		internal void DoPreUpdate() {
			if (get_OnPreUpdate() != null) get_OnPreUpdate()(this);
		}
		internal TBoldPersistenceController GetPersistenceController() {
			return System.PersistenceController;
		}
		protected internal bool Disposed_;
		/// <summary>
		/// Nothing is sent to the controller for an empty list. A null memberIds is passed by
		/// FetchList, FetchObjectById and the second phase of FetchLinksWithObjects; FetchMember
		/// passes a one-element list for delayed-fetch features.
		/// </summary>
		internal void FetchListWithMembers(IObjectList objects, TBoldMemberIdList memberIds) {
			if (((IObjectContainer) objects).Count > 0) {
				int last, index;
				var idList = new TBoldObjectIdList();
				int first = 0;
				last = ((IObjectContainer) objects).Count - 1;
				index = first;
				// Counted loop with an inclusive upper bound turned exclusive: for Count 3, last
				// goes 2 to 3 and index visits 0, 1 and 2.
				if (last >= index) {
					last++;
					do {
						idList.Add(TBoldSystemUtils.IdForIObject((IObject) objects[index]));
						index++;
					} while (index != last);
				}
				// PMFetch fills the system's value space in PMIn mode, and EndFetchForAll then
				// finishes the same objects with the same member ids.
				PersistenceController.PMFetch(idList, System.get_AsIBoldvalueSpace(TBoldDomainElementProxyMode.bdepPMIn), memberIds, 0, -1);
				EndFetchForAll(objects, memberIds);
			}
		}
		protected internal override int GetTimeStampOfLatestUpdate() {
			return fTimeStampOfLatestUpdate;
		}
		protected internal TBoldPersistenceController PersistenceController {
			get {
				return GetPersistenceController();
			}
		}
		public TBoldSystemPersistenceHandler(TBoldSystem System) : base(System) {
			fTimeStampOfLatestUpdate = -1;
			fTimeForTimestampCache = new TBoldTimeMappingCache(100);
			fTimestampForTimeCache = new TBoldTimeMappingCache(20);
		}
		/// <summary>
		/// The Disposed_ flag makes a second call do nothing. Each cache goes through an object
		/// local because FreeAndNil takes an object by ref; the cast back leaves the field null.
		/// </summary>
		public virtual void Dispose() {
			if (!Disposed_) {
				object timeCache = this.fTimeForTimestampCache;
				BoldUtils.Unit.FreeAndNil(ref timeCache);
				this.fTimeForTimestampCache = timeCache as TBoldTimeMappingCache;
				object timestampCache = this.fTimestampForTimeCache;
				BoldUtils.Unit.FreeAndNil(ref timestampCache);
				this.fTimestampForTimeCache = timestampCache as TBoldTimeMappingCache;
				Disposed_ = true;
			}
		}
		/// <summary>
		/// Adds to ObjectList every object that must be saved along with it and returns whether the
		/// list already held all of them. Count is read again on each pass of the outer loop, so
		/// objects appended by the helpers are themselves scanned, and the closure is followed
		/// transitively. With ValidateOnly true, the helpers only clear the flag and add nothing.
		/// </summary>
		public override bool EnsureEnclosure(IObjectList ObjectList, bool ValidateOnly) {
			EnclosureFrame frame;
			frame.ValidateOnly = ValidateOnly;
			frame.ObjectList = ObjectList;
			frame.ListIsEnclosure = true;
			{
				TBoldObject boldObject;
				int memberIndex;
				TBoldRoleRTInfo roleRTInfo;
				int objectIndex = 0;
				for (; objectIndex < ((IObjectContainer) frame.ObjectList).Count; objectIndex++) {
					boldObject = TBoldSystemUtils.BoldObjectForIObject(frame.ObjectList[objectIndex]);
					int firstMember = 0;
					TBoldMemberRTInfo memberRTInfo;
					TBoldObjectReference otherEndReference, reference;
					int lastMember = ((TBoldUnOrderedIndexableList) boldObject.BoldClassTypeInfo.AllMembers).Count - 1;
					memberIndex = firstMember;
					if (lastMember >= memberIndex) {
						lastMember++;
						do {
							memberRTInfo = boldObject.BoldClassTypeInfo.AllMembers[memberIndex];
							if (memberRTInfo.IsRole) {
								roleRTInfo = (TBoldRoleRTInfo) (object) memberRTInfo;
								// Only a modified, persistent, single-valued role whose id is
								// stored in this object's own row qualifies. The tests run left to
								// right, so the member is read only after the indexer check has
								// passed.
								if (roleRTInfo.IsSingleRole && ((TBoldMemberRTInfo) roleRTInfo).Persistent && ((TBoldMemberRTInfo) roleRTInfo).IsStoredInObject && boldObject[memberIndex] && boldObject.get_BoldMembers(memberIndex).BoldPersistenceState == TBoldValuePersistenceState.bvpsModified) {
									reference = (TBoldObjectReference) (object) boldObject.get_BoldMembers(memberIndex);
									// When the other end also stores its id in its own object,
									// both the new target and every object named in the member's
									// old value are added.
									if (((TBoldMemberRTInfo) roleRTInfo.RoleRTInfoOfOtherEnd).IsStoredInObject) {
										AddToEnclosure(ref frame, reference.Locator);
										AddOldValueToEnclosure(ref frame, this, (TBoldMember) reference, roleRTInfo);
									} else {
										// Otherwise the current target is added only if its id is
										// not storable. For a one-to-one link, the object named by
										// the target's OldEmbeddingOtherEndId is added as well.
										AddNonStorableToEnclosure(ref frame, reference.Locator);
										if (roleRTInfo.RoleRTInfoOfOtherEnd.IsSingleRole && reference.Locator != null && reference.Locator.BoldObject != null) {
											otherEndReference = (TBoldObjectReference) (object) reference.Locator.BoldObject.get_BoldMembers(roleRTInfo.IndexOfOtherEnd);
											AddIdToEnclosure(this, ref frame, otherEndReference.OldEmbeddingOtherEndId);
										}
									}
								}
								// A deleted object contributes the old values of every role
								// member, whether or not the single-role test above matched.
								if (boldObject.BoldObjectIsDeleted) AddOldValueToEnclosure(ref frame, this, boldObject.get_BoldMembers(memberIndex), roleRTInfo);
							}
							memberIndex++;
						}
						while (memberIndex != lastMember);
					}
					// The optimistic lock handler gets the same list and may add to it or clear
					// ListIsEnclosure through the ref argument.
					System.OptimisticLockHandler.EnsureEnclosure(boldObject, frame.ObjectList, frame.ValidateOnly, ref frame.ListIsEnclosure);
				}
			}
			return frame.ListIsEnclosure;
		}
		/// <summary>
		/// Works in two phases. It first loads the role member itself where it is missing, then
		/// loads every target object not yet in memory. Nothing happens when the system is not
		/// persistent or the list is empty.
		/// </summary>
		public override void FetchLinksWithObjects(IObjectList ObjectList, [System.Runtime.InteropServices.In] string LinkName) {
			if (System.BoldPersistent && ((IObjectContainer) ObjectList).Count != 0) {
				FetchFrame frame;
				frame.FetchList = System.VariableFactoryService.CreateUntypedObjectList(false);
				frame.FetchList.RemoveDeletedObjects = false;
				int index, lastLink, linkIndex;
				TBoldClassTypeInfo commonClass;
				IObjectList links;
				IObject link;
				TBoldMemberRTInfo memberRTInfo;
				TBoldRoleRTInfo roleRTInfo;
				TBoldMemberIdList memberIds = new TBoldMemberIdList();
				// Lists that support EnsureRange are made to provide every element from 0 to
				// Count-1 before they are indexed below.
				if ((object) ObjectList is IElementCollection) ((object) ObjectList as IElementCollection).EnsureRange(0, ((IObjectContainer) ObjectList).Count - 1);
				// The class starts from the first object and is narrowed with
				// LeastCommonSuperClass for each later one. An object belonging to a different
				// system raises EBoldFeatureNotImplementedYet.
				commonClass = TBoldSystemUtils.BoldObjectForIObject(ObjectList[0]).BoldClassTypeInfo;
				int firstToCompare = 1;
				int lastToCompare = ((IObjectContainer) ObjectList).Count - 1;
				index = firstToCompare;
				if (lastToCompare >= index) {
					lastToCompare++;
					do {
						commonClass = commonClass.LeastCommonSuperClass(TBoldSystemUtils.BoldObjectForIObject(ObjectList[index]).BoldClassTypeInfo);
						if (!object.Equals(TBoldSystemUtils.BoldObjectForIObject(ObjectList[index]).BoldSystem, System)) throw new EBoldFeatureNotImplementedYet(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sCannotFetchLinkFromMultipleSystems"));
						index++;
					}
					while (index != lastToCompare);
				}
				int lastToCheck, lastToCollect;
				// A null result means the objects share no superclass, so LinkName cannot be
				// resolved.
				if (commonClass == null) {
					string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sNoCommonSuperClass");
					object[] args = new object[1];
					args[0] = GetType().Name;
					throw new EcoException(message, args, default(Elrevia.Eco.Internal.BoldDefs.afv));
				}
				// LinkName is looked up by expression name on the common class. Any member that is
				// not a role raises an EcoException naming the class and the link.
				memberRTInfo = commonClass.get_MemberRTInfoByExpressionName(LinkName);
				if (!(memberRTInfo is TBoldRoleRTInfo)) {
					string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sNoSuchRoleInClass");
					object[] args = new object[3];
					args[0] = GetType().Name;
					args[1] = commonClass.ExpressionName;
					args[2] = LinkName;
					throw new EcoException(message, args, default(Elrevia.Eco.Internal.BoldDefs.afv));
				}
				roleRTInfo = (TBoldRoleRTInfo) (object) memberRTInfo;
				// Phase one applies only to persistent ordinary roles whose ids are not stored in
				// the owning object. Owners whose member is still bvpsInvalid are fetched with
				// just that member id.
				if (!((TBoldMemberRTInfo) roleRTInfo).IsStoredInObject && ((TBoldMemberRTInfo) roleRTInfo).Persistent && roleRTInfo.RoleType == TBoldRoleType.rtRole) {
					int firstToCheck = 0;
					lastToCheck = ((IObjectContainer) ObjectList).Count - 1;
					index = firstToCheck;
					if (lastToCheck >= index) {
						lastToCheck++;
						do {
							if (TBoldSystemUtils.BoldObjectForIObject(ObjectList[index]).get_BoldMembers(roleRTInfo.index).BoldPersistenceState == TBoldValuePersistenceState.bvpsInvalid) frame.FetchList.Add(ObjectList[index]);
							index++;
						}
						while (index != lastToCheck);
					}
					if (((IObjectContainer) frame.FetchList).Count > 0) {
						memberIds.Add(new TBoldMemberID(memberRTInfo.index));
						this.FetchListWithMembers(frame.FetchList, memberIds);
					}
				}
				((IObjectContainer) frame.FetchList).Clear();
				int firstToCollect = 0;
				lastToCollect = ((IObjectContainer) ObjectList).Count - 1;
				index = firstToCollect;
				if (lastToCollect >= index) {
					lastToCollect++;
					do {
						// A multi role is walked element by element. A single role yields one
						// IObject, which may be null; AddToFetchList skips it because it has no
						// locator.
						if (roleRTInfo.IsMultiRole) {
							links = TBoldSystemUtils.BoldObjectForIObject(ObjectList[index]).get_BoldMembers(roleRTInfo.index) as IObjectList;
							int firstLink = 0;
							lastLink = ((IObjectContainer) links).Count - 1;
							linkIndex = firstLink;
							if (lastLink >= linkIndex) {
								lastLink++;
								do {
									AddToFetchList(ref frame, links[linkIndex]);
									linkIndex++;
								}
								while (linkIndex != lastLink);
							}
						} else {
							link = TBoldSystemUtils.BoldObjectForIObject(ObjectList[index]).get_BoldMembers(roleRTInfo.index) as IObject;
							AddToFetchList(ref frame, link);
						}
						index++;
					}
					while (index != lastToCollect);
				}
				if (((IObjectContainer) frame.FetchList).Count > 0) this.FetchListWithMembers(frame.FetchList, (TBoldMemberIdList) null);
			}
		}
		/// <summary>
		/// Loads every member of each object in the list.
		/// </summary>
		public override void FetchList(IObjectList FetchList) {
			this.FetchListWithMembers(FetchList, (TBoldMemberIdList) null);
		}
		/// <summary>
		/// EnsuredLocatorByID supplies a locator for the id, and a one-element list carrying it is
		/// fetched in full.
		/// </summary>
		public override void FetchObjectById(TBoldObjectId BoldObjectId) {
			IObjectList list = System.VariableFactoryService.CreateUntypedObjectList(false);
			list.RemoveDeletedObjects = false;
			list.Add((object) System.get_EnsuredLocatorByID(BoldObjectId) as IObject);
			this.FetchListWithMembers(list, (TBoldMemberIdList) null);
		}
		/// <summary>
		/// For a delayed-fetch feature, only that feature is fetched, using its index in all
		/// structural features. Otherwise memberIds stays null, as in FetchList.
		/// </summary>
		public override void FetchMember(IObject obj, IStructuralFeature structuralFeature) {
			var memberIds = (TBoldMemberIdList) null;
			TBoldMemberID memberId;
			IObjectList list = System.VariableFactoryService.CreateUntypedObjectList(false);
			list.RemoveDeletedObjects = false;
			list.Add(obj);
			IEcoStructuralFeature feature = structuralFeature.EcoStructuralFeature;
			if (feature.IsDelayedFetch) {
				memberIds = new TBoldMemberIdList();
				memberId = new TBoldMemberID(feature.IndexInAllStructuralFeatures);
				memberIds.Add(memberId);
			}
			this.FetchListWithMembers(list, memberIds);
		}
		/// <summary>
		/// Asks the controller for ids of objects of the class identified by the class's internal
		/// index, as of Time. The returned list is created here and handed to the caller.
		/// </summary>
		public override TBoldObjectIdList FetchClass(IClass UmlClass, int Time) {
			if (PersistenceController == null) throw new EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sNoPersistenceControllerAvailable"));
			TBoldConditionWithClass condition;
			TBoldObjectIdList ids = new TBoldObjectIdList();
			condition = new TBoldConditionWithClass();
			condition.TopSortedIndex = UmlClass.EcoClass.InternalIndex;
			condition.Time = Time;
			PersistenceController.PMFetchIDListWithCondition(ids, System.get_AsIBoldvalueSpace(TBoldDomainElementProxyMode.bdepPMIn), 0, condition, -1);
			return ids;
		}
		/// <summary>
		/// Ids are fetched from the controller, ids of objects already deleted in memory are
		/// dropped, and the rest are turned into a new object list. The id list is freed in the
		/// finally block, and only the result is returned.
		/// </summary>
		public override IObjectList GetAllWithCondition(AbstractCondition Condition) {
			if (PersistenceController == null) throw new EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sNoPersistenceControllerAvailable"));
			int index;
			TBoldObjectLocator locator;
			var ids = new TBoldObjectIdList();
			IObjectList result = System.VariableFactoryService.CreateUntypedObjectList(false);
			try {
				PersistenceController.PMFetchIDListWithCondition(ids, System.get_AsIBoldvalueSpace(TBoldDomainElementProxyMode.bdepPMIn), 0, Condition, -1);
				index = ids.Count - 1;
				// Walking from the end keeps RemoveByIndex from shifting entries not yet visited.
				// For ids [a, b, c] where b is deleted locally, index 2 keeps c, index 1 removes b
				// and index 0 keeps a.
				if (index >= 0) do {
					locator = System.Locators[ids.get_ObjectIds(index)];
					if (locator != null && locator.BoldObject != null && locator.BoldObject.BoldExistenceState == TBoldExistenceState.besDeleted) ids.RemoveByIndex(index);
					index--;
				}
				while (index != -1);
				System.FillIObjectListFromIdList(result, ids);
			} finally {
				ids.Free();
			}

			return result;
		}
		/// <summary>
		/// The cache is checked first; on a miss, the controller is asked and its answer stored, so
		/// repeat calls for the same timestamp skip the controller.
		/// </summary>
		public override System.DateTime GetTimeForTimestamp(int Timestamp) {
			System.DateTime time = default(System.DateTime);
			if (!fTimeForTimestampCache.TimeForTimestamp(Timestamp, ref time)) {
				PersistenceController.PMTimeForTimestamp(Timestamp, ref time);
				fTimeForTimestampCache.Add(Timestamp, time);
			}
			return time;
		}
		/// <summary>
		/// No cache is consulted here; each call goes to the controller.
		/// </summary>
		public override int GetTimestampForTime(System.DateTime ClockTime) {
			int timestamp = default(int);
			PersistenceController.PMTimestampForTime(ClockTime, ref timestamp);
			return timestamp;
		}
		/// <summary>
		/// Saves the persistent objects in the list and everything they must carry along. Calling
		/// it inside a transaction raises an EcoException before anything else is done.
		/// </summary>
		public override void UpdateDatabaseWithList(IObjectList ObjectList) {
			if (System.InTransaction()) throw new EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sCannotUpdateInTransaction"));
			// Paired with AllowObjectDestruction in the outer finally, so destruction is resumed
			// on every path after this point.
			System.DelayObjectDestruction();
			int index, last;
			TBoldObjectIdList ids;
			int lastObject;
			// Objects are removed from and added to the list returned by CloneValue, not the
			// caller's list.
			IObjectList list = ((IElement) ObjectList).CloneValue(false) as IObjectList;
			try {
				index = ((IObjectContainer) list).Count - 1;
				// Backward walk so RemoveAt does not skip entries. Objects with no bold object or
				// that are not persistent are dropped.
				if (index >= 0) do {
					if (TBoldSystemUtils.BoldObjectForIObject(list[index]) == null || !TBoldSystemUtils.BoldObjectForIObject(list[index]).BoldPersistent) list.RemoveAt(index);
					index--;
				}
				while (index != -1);
				if (((IObjectContainer) list).Count > 0) {
					this.DoPreUpdate();
					// The return value is ignored. With ValidateOnly false, the list is extended
					// in place, and ids are collected afterwards so enclosure objects are saved
					// too.
					EnsureEnclosure(list, false);
					ids = new TBoldObjectIdList();
					int start = 0;
					last = ((IObjectContainer) list).Count - 1;
					index = start;
					if (last >= index) {
						last++;
						do {
							ids.Add(TBoldSystemUtils.IdForIObject((IObject) list[index]));
							index++;
						}
						while (index != last);
					}
					var translationList = new TBoldIDTranslationList();
					IObjectList failedObjects;
					TBoldOptimisticLockingPrecondition precondition;
					// A precondition is built only under optimistic locking. If no locks were
					// added, it is freed, and PMUpdate then receives null.
					if (!System.OptimisticLocking) precondition = null;
					else {
						precondition = new TBoldOptimisticLockingPrecondition();
						System.OptimisticLockHandler.AddOptimisticLocks(list, (TBoldOptimisticLockingPrecondition) precondition);
						if (!precondition.HasOptimisticLocks) {
							object temp = precondition;
							BoldUtils.Unit.FreeAndNil(ref temp);
							precondition = temp as TBoldOptimisticLockingPrecondition;
						}
					}
					try {
						System.Exception failure;
						// When a pessimistic lock handler exists and EnsureLocks fails, the update
						// is refused before the controller is called.
						if (System.PessimisticLockHandler != null) {
							if (!System.PessimisticLockHandler.EnsureLocks()) {
								string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sCannotUpdateLocksNotHeld");
								object[] args = new object[1];
								args[0] = GetType().Name;
								throw new EcoException(message, args, default(Elrevia.Eco.Internal.BoldDefs.afv));
							}
						}
						// The last failure is cleared so that a failure reported by
						// StartUpdateForAll, or caught below, belongs to this call.
						Elrevia.Eco.Internal.BoldSystem.Unit.BoldClearLastFailure();
						try {
							if (!StartUpdateForAll(list)) Elrevia.Eco.Internal.BoldSystem.Unit.BoldRaiseLastFailure(System, "UpdateDatabaseWithList", Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sStartUpdateFailed"));
							// Objects are written in PMOut mode. The translation list receives id
							// translations for EndUpdateForAll, and fTimeStampOfLatestUpdate is
							// set through the ref argument.
							PersistenceController.PMUpdate(ids, System.get_AsIBoldvalueSpace(TBoldDomainElementProxyMode.bdepPMOut), null, precondition, translationList, ref fTimeStampOfLatestUpdate, -1);
							// When the precondition failed, the failed ids become objects passed
							// to OnOptimisticLockingFailed along with the full list and the
							// reason. Without a handler, EBoldOperationFailedForObjectList is
							// thrown. Either way, objects are not stamped and EndUpdateForAll is
							// skipped.
							if (precondition != null && precondition.Failed) {
								if (System.get_OnOptimisticLockingFailed() != null) {
									failedObjects = System.VariableFactoryService.CreateUntypedObjectList(false);
									failedObjects.RemoveDeletedObjects = false;
									System.FillIObjectListFromIdList(failedObjects, precondition.FailureList);
									System.get_OnOptimisticLockingFailed()(list, failedObjects, precondition.FailureReason);
								} else {
									string reason = precondition.FailureReason;
									object[] reasonArgs = new object[0];
									throw new EBoldOperationFailedForObjectList(reason, reasonArgs, precondition.FailureList, System);
								}
							} else {
								int firstObject = 0;
								lastObject = ((IObjectContainer) list).Count - 1;
								index = firstObject;
								if (lastObject >= index) {
									lastObject++;
									do {
										// Each saved object, including those added to the
										// enclosure, receives the timestamp of this update.
										TBoldSystemUtils.BoldObjectForIObject(list[index]).get_AsIBoldObjectContents(TBoldDomainElementProxyMode.bdepPMIn).TimeStamp = TimeStampOfLatestUpdate;
										index++;
									}
									while (index != lastObject);
								}
								EndUpdateForAll(list, translationList);
							}
						} catch (System.Exception ex) {
							Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = ex;
							failure = ex;
							if (Elrevia.Eco.Internal.BoldSystem.Unit.GetBoldLastFailureReason() != null) Elrevia.Eco.Internal.BoldSystem.Unit.BoldRaiseLastFailure(System, "UpdateDatabaseWithlist", failure.Message);
							else throw ;
							Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = null;
						}
					} finally {
						translationList.Free();
						ids.Free();
						precondition.Free();
					}
				}
			} finally {
				// Runs even when the update failed, releasing lock regions the handler no longer
				// needs.
				if (System.PessimisticLockHandler != null) System.PessimisticLockHandler.ReleaseUnneededRegions();
				System.AllowObjectDestruction();
			}
		}
		/// <summary>
		/// Forces the class constructor of BoldSystemPersistenceHandler.Unit to run before this
		/// type is used.
		/// </summary>
		static TBoldSystemPersistenceHandler() {
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BoldSystemPersistenceHandler.Unit).TypeHandle);
		}
		/// <summary>
		/// Only persistent locators not already in the list count. Any such locator clears
		/// ListIsEnclosure. It is added only when ValidateOnly is false and it is not an internal
		/// id without a loaded object; that case goes to an internal-error helper instead.
		/// </summary>
		private static void AddToEnclosure([System.Runtime.InteropServices.In] ref EnclosureFrame frame, TBoldObjectLocator locator) {
			if (locator != null && locator.ObjectIsPersistent) {
				if (!frame.ObjectList.Contains((object) locator as IObject)) {
					if (!frame.ValidateOnly) if (locator.BoldObjectID is Elrevia.Eco.Internal.BoldId.TBoldInternalObjectId && locator.BoldObject == null) Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Internal Error, a deleted non-saved object got into the enclosure, try to figure out why...", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystemPersistenceHandler.pas", 113);
					else frame.ObjectList.Add((object) locator as IObject);
					frame.ListIsEnclosure = false;
				}
			}
		}
		/// <summary>
		/// Only a locator whose id is not storable is added.
		/// </summary>
		private static void AddNonStorableToEnclosure([System.Runtime.InteropServices.In] ref EnclosureFrame frame, TBoldObjectLocator locator) {
			if (locator != null && !locator.BoldObjectID.IsStorable) AddToEnclosure(ref frame, locator);
		}
		/// <summary>
		/// A null id is ignored. Otherwise the system supplies a locator for the id, creating one
		/// if needed, and it goes through the same checks as AddToEnclosure.
		/// </summary>
		private static void AddIdToEnclosure([System.Runtime.InteropServices.In] TBoldSystemPersistenceHandler handler, [System.Runtime.InteropServices.In] ref EnclosureFrame frame, TBoldObjectId id) {
			if (id != null) AddToEnclosure(ref frame, handler.System.get_EnsuredLocatorByID(id));
		}
		/// <summary>
		/// Adds objects named by the member's previous value, read according to the role's shape.
		/// Indirect multi roles use List1 of an id-list pair, and indirect single roles use Id1.
		/// Direct multi roles use the whole id list. A direct single role is used only when the
		/// other end stores its id in its own object. Nothing happens when there is no old value.
		/// </summary>
		private static void AddOldValueToEnclosure([System.Runtime.InteropServices.In] ref EnclosureFrame frame, [System.Runtime.InteropServices.In] TBoldSystemPersistenceHandler handler, TBoldMember member, TBoldRoleRTInfo roleRTInfo) {
			int index, lastPair, lastId;
			IBoldValue oldValue = member.OldValue;
			if (oldValue != null) {
				if (roleRTInfo.IsIndirect) {
					if (roleRTInfo.IsMultiRole) {
						int firstPair = 0;
						lastPair = ((TBoldIdListPairContents) oldValue.BoxedContent).List1.Count - 1;
						index = firstPair;
						if (lastPair >= index) {
							lastPair++;
							do {
								AddIdToEnclosure(handler, ref frame, ((TBoldIdListPairContents) oldValue.BoxedContent).List1.get_ObjectIds(index));
								index++;
							}
							while (index != lastPair);
						}
					} else AddIdToEnclosure(handler, ref frame, ((TBoldIdPairContents) oldValue.BoxedContent).Id1);
				} else if (roleRTInfo.IsMultiRole) {
					int firstId = 0;
					lastId = ((TBoldIdListContents) oldValue.BoxedContent).List.Count - 1;
					index = firstId;
					if (lastId >= index) {
						lastId++;
						do {
							AddIdToEnclosure(handler, ref frame, ((TBoldIdListContents) oldValue.BoxedContent).List.get_ObjectIds(index));
							index++;
						}
						while (index != lastId);
					}
				} else if (((TBoldMemberRTInfo) roleRTInfo.RoleRTInfoOfOtherEnd).IsStoredInObject) AddIdToEnclosure(handler, ref frame, ((TBoldIdContents) oldValue.BoxedContent).Id);
			}
		}
		/// <summary>
		/// Only objects whose locator exists but has no loaded object are queued, so targets
		/// already in memory are not fetched again.
		/// </summary>
		private static void AddToFetchList([System.Runtime.InteropServices.In] ref FetchFrame frame, IObject obj) {
			TBoldObjectLocator locator = TBoldSystemUtils.LocatorForIObject(obj);
			if (locator != null && locator.BoldObject == null) frame.FetchList.Add((object) locator as IObject);
		}
	}
}
