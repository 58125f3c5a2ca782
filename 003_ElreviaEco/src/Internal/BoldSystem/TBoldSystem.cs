/*
 * Acts as the in-memory object space. It answers service requests either with itself or with
 * helper handlers built in the constructor or on first use, creates and finds domain objects
 * through a locator list keyed by object id, and passes persistence and timestamp work to a system
 * persistence handler. Nested transactions are counted. The outermost StartTransaction allocates
 * two freestanding value spaces and delays object destruction, and members record their prior
 * contents there through CreateFreestandingFromMember. The outermost commit turns those spaces
 * into undo records, while the outermost rollback applies them back; either way it then frees them
 * and allows destruction again. While a suspension count is positive, destroyed objects wait in a
 * queue and are handled when the count returns to zero.
 */
using System;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Services;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Internal.BoldPersistenceController;
using System.Collections.Specialized;
using Elrevia.Eco.Internal.BoldCondition;
using Elrevia.Eco.Internal.BoldFreeStandingValues;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldLinks;
using Elrevia.Eco.Internal.BoldUndoHandler;
using Elrevia.Eco.Internal.BoldSystemOldValuehandler;
using Elrevia.Eco.UmlRt;
using Elrevia.Eco.ObjectImplementation;
using Elrevia.Eco.Internal.BoldUndoInterfaces;

namespace Elrevia.Eco.Internal.BoldSystem
{
	public partial class TBoldSystem :
		TBoldDomainElement, IEcoServiceProvider, IStateService, IPersistenceService,
		ITypeSystemService, IObjectFactoryService, IInternalObjectContentFactory, IVersionService
	{
		/// <summary>Return an instance of a specified service interface that the object implements.</summary>
		/// <param name="serviceType">Interface type of the service instance that is desired</param>
		public object GetEcoService(Type serviceType)
		{
			// These six interfaces are implemented by the system itself, so it returns itself.
			// object.Equals on Type matches only the exact interface, not a derived or related
			// one.
			if (object.Equals(serviceType, typeof(IInternalObjectContentFactory)) ||
				object.Equals(serviceType, typeof(IStateService)) ||
				object.Equals(serviceType, typeof(IPersistenceService)) ||
				object.Equals(serviceType, typeof(ITypeSystemService)) ||
				object.Equals(serviceType, typeof(IVersionService)) ||
				object.Equals(serviceType, typeof(IObjectFactoryService)))
				return this;
			// The remaining services come from helper objects. A type that matches none of the
			// checks falls through to null instead of throwing.
			if (object.Equals(serviceType, typeof(IDirtyListService)))
				return DirtyListService;
			if (object.Equals(serviceType, typeof(IExtentService)))
				return ExtentService;
			// The OCL service is built on first request and throws if no evaluator factory is
			// registered.
			if (object.Equals(serviceType, typeof(IOclService)))
				return GetEvaluator();
			if (object.Equals(serviceType, typeof(IVariableFactoryService)))
				return BoldSystemTypeInfo.VariableFactoryService;
			// The UndoHandler getter creates the handler on first use, so this branch never
			// returns null.
			if (object.Equals(serviceType, typeof(IUndoService)))
				return UndoHandler; 
			return null;
		}

		/// <summary>Checks if object is dirty or not.</summary>
		/// <returns><see langword="true" /> if any object is dirty otherwise <see langword="false" />(that is, if it is unchanged since it was created or retrieved, or since the last commit).</returns>
		/// <param name="obj">Object in question.</param>
		public bool IsDirty(IObject obj)
		{
			// An object whose locator holds no loaded object counts as clean. The cast assumes obj
			// implements IInternalObjectAccess.
			return ((obj as IInternalObjectAccess).GetInternalLocator().BoldObject != null && (obj as IInternalObjectAccess).GetInternalLocator().BoldObject.BoldDirty);
		}

		/// <summary>Checks if property is dirty or not.</summary>
		/// <returns><see langword="true" /> if the property that is dirty otherwise <see langword="false" />(that is, if it is unchanged since it was created or retrieved, or since the last commit).</returns>
		/// <param name="prop">Property in question.</param>
		public bool IsDirty(IProperty prop)
		{
			bool result = false;
			// Only object-owned properties have a per-member dirty flag. Collection-owned
			// properties return false, and any other owner kind trips the debug assertion and also
			// returns false.
			if (prop.Owner.ContentType == ContentType.Object)
			{
				TBoldObject boldObject = (prop.Owner as IInternalObjectAccess).GetInternalLocator().EnsuredBoldObject;
				// The feature's index among all structural features of its class is used directly
				// as the index into the object's member array.
				int index = prop.StructuralFeature.EcoStructuralFeature.IndexInAllStructuralFeatures;
				result = boldObject.get_BoldMembers(index).BoldDirty;
			}
			else if (prop.Owner.ContentType != ContentType.Collection)
				System.Diagnostics.Debug.Assert(false, @"Property owner should be an EObject or an EObjectList");
			return result;
		}
		/// <summary>Updates the database with the objects in the list.</summary>
		/// <param name="list">List to update.</param>
		public void UpdateDatabaseWithList(IObjectList list)
		{
			TBoldObjectList objList;
			// The public list is unwrapped to its internal element. The cast throws
			// InvalidCastException if that element is not an object list.
			TBoldElement element = (list as IInternalElementAccess).GetInternalElement();
			objList = (TBoldObjectList) element;
			// The field is read directly, so an undo handler is told about the update only if one
			// already exists; none is created just for this call.
			if (FUndoHandler != null)
				FUndoHandler.PrepareUpdate(objList);
			SystemPersistenceHandler.UpdateDatabaseWithList(objList);
		}
		/// <summary>Load all objects that matches the condition in the persistence system.</summary>
		/// <param name="cond">Condition to be applied to query.</param>
		public IObjectList GetAllWithCondition(AbstractCondition cond)
		{
			// The condition must be a class condition. Its TopSortedIndex picks the class from
			// TopSortedClasses, whose list type info creates an empty typed list, and the overload
			// below then fills that list.
			TBoldObjectList objList = (TBoldObjectList) TBoldMemberFactory.CreateMemberFromBoldType(TBoldMemberFactory.rp.btw, BoldSystemTypeInfo.TopSortedClasses[((TBoldConditionWithClass) cond).TopSortedIndex].ListTypeInfo);
			GetAllWithCondition(objList, (TBoldCondition) cond);
			return objList as IObjectList;
		}
		/// <summary>Unload all objects from memory.</summary>
		/// <param name="objects"> Objects to unload.</param>
		public void Unload(IObjectList objects)
		{
			// Unloads by index from 0 to Count-1, so an empty list does nothing.
			for (int i = 0; i <= objects.Count - 1; i++)
				Unload(objects[i]);
		}

		/// <summary>Unload an object from memory.</summary>
		/// <param name="obj">object to unload.</param>
		public void Unload(IObject obj)
		{
			(obj as IInternalObjectAccess).GetInternalLocator().UnloadBoldObject();
		}

		/// <summary>get the TypeSystem representing the model</summary>
		public IEcoTypeSystem GetTypeSystem()
		{
			return BoldSystemTypeInfo as IEcoTypeSystem;
		}
		/// <summary>Reports that a running system cannot be validated.</summary>
		/// <returns><see langword="true" /></returns>
		/// <param name="ModelErrors">StringList that will hold any problems</param>
		public bool ValidateModel(StringCollection ModelErrors, Elrevia.Eco.Persistence.Configuration.SqlDatabaseConfig SqlDatabaseConfig)
		{
			// The result is always true. The only effect is one message appended to ModelErrors,
			// whatever database configuration is passed.
			bool result = true;
			ModelErrors.Add(Elrevia.Eco.Internal.BoldCoreConsts.Unit.sCannotValidateRunningSystem);
			return result;
		}

		/// <summary>Create a new ecoobject of specific class.</summary>
		/// <param name="c">Class to base object on.</param>
		public IObject CreateNewObject(IClass c)
		{
			// The new object gets its .NET object, made around its content as the model's class makes it.
			TBoldObject result = CreateNewObjectByExpressionName(c.Name, true);
			result.CreateLoopBackObject();
			return result.AsIObject();
		}

		/// <summary>Create a new Content object of specific class.</summary>
		/// <param name="dotNetObject">.Net object that is wrapped.</param>
		public IContent CreateContent(object dotNetObject)
		{
			// The class is resolved from the wrapper's .NET type and the object is created
			// persistent. Unlike CreateNewObject, the given wrapper becomes the loop-back object
			// instead of a new one being made, and the locator is returned as the content.
			TBoldObject boldObj = CreateNewObjectByType(dotNetObject.GetType(), true);
			boldObj.FLoopBackObject = dotNetObject as ILoopBack;
			return boldObj.BoldObjectLocator as IContent;
		}

		/// <summary>Abort creation of obj.</summary>
		/// <param name="obj">EcoObject.</param>
		/// <param name="dotNetObject">.Net object that wrapped EcoObject.</param>
		public void CreateContentFailed(IContent obj, object dotNetObject)
		{
			(obj as IInternalObjectAccess).GetInternalLocator().EnsuredBoldObject.Delete();
		}

		/// <summary>Returns an interface on the same element but on the version that existed at a specific time.</summary>
		/// <param name="version">Timestamp of the version you want to see(from ElementVersion).</param>
		/// <param name="Element">Element you want to see the version of.</param>
		public IElement GetVersion(int version, IElement Element)
		{
			// Throws InvalidCastException if Element does not implement IInternalVersioned.
			return ((IInternalVersioned) Element).InternalAtTime(version);
		}

		/// <summary>Returns the timestamp of the latest version that existed at the specified time.</summary>
		/// <param name="time">Time to get version of.</param>
		public int VersionAtTime(DateTime time)
		{
			return this.get_TimestampForTime(time);
		}

		/// <summary>Returns the time of the given version.</summary>
		/// <param name="version">Version to get time of.</param>
		public DateTime TimeForVersion(int version)
		{
			return this.get_TimeForTimestamp(version);
		}

		/// <summary>Returns the timestamp for the last time the element was changed.</summary>
		/// <param name="Element">Element.</param>
		public int ElementVersion(IElement Element)
		{
			return ((IInternalVersioned) Element).InternalGetVersion();
		}

		/// <summary>Gets the timestamp that uniquely identifies the current version.</summary>
		public int CurrentVersion
		{
			get
			{
				// The constant int.MaxValue is greater than any stored timestamp, so the current
				// version always sorts after MaxSavedVersion.
				return int.MaxValue;
			}
		}
		/// <summary>Gets the highest timestamp value available for a stored version.</summary>
		public int MaxSavedVersion
		{
			get
			{
				return TimeStampOfLatestUpdate;
			}
		}
		internal bool RollbackStateExists()
		{
			// Rollback state exists exactly while FApplyStateFreeStanding is non-null: from the
			// outermost StartTransaction until the outermost commit or rollback clears it.
			return FApplyStateFreeStanding != null;
		}

		/// <summary>
		/// Snapshots a member's current contents into the transaction's freestanding spaces so the
		/// outermost rollback can restore them. Outside a transaction it does nothing.
		/// </summary>
		internal void CreateFreestandingFromMember(TBoldMember member)
		{
			if (RollbackStateExists())
			{
				TBoldFreeStandingObjectContents FreeStandingObject;
				int MemberIndex = member.BoldMemberRTInfo.index;
				// If the apply-state space already holds a value for this member, that value is
				// the snapshot from an earlier change in this transaction and is kept. Only when
				// that snapshot is invalid are the current contents copied into the old-values
				// space, and only if that space has no entry yet.
				FreeStandingObject = Unit.EnsureFreeStandingObjectContents(member.OwningObject, FApplyStateFreeStanding);
				IBoldValue ExistingContent = FreeStandingObject[member.BoldMemberRTInfo.index];
				if (ExistingContent != null)
				{
					if (ExistingContent.BoldPersistenceState == TBoldValuePersistenceState.bvpsInvalid)
					{
						FreeStandingObject = Unit.EnsureFreeStandingObjectContents(member.OwningObject, FOldValuesFreeStanding);
						if (FreeStandingObject[MemberIndex] == null)
							FreeStandingObject.EnsureMemberByType(MemberIndex, member[TBoldDomainElementProxyMode.bdepContents].get_BoxedType()).AssignContent(member[TBoldDomainElementProxyMode.bdepContents]);
					}
				}
				else
				{
					if ((member is TBoldObjectReference) && (member.BoldPersistenceState == TBoldValuePersistenceState.bvpsInvalid) &&
						((member as TBoldObjectReference).HasOldValues)
						&& ((TBoldDirectSingleLinkController) ((member as TBoldObjectReference).FController)).GetLocator() == null) 
					System.Diagnostics.Debug.Assert(false, @"Condition fail at C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldSystem.pas:2547");
					// This is the first snapshot of this member in the transaction. A value of the
					// member's boxed type is created in the apply-state space and filled from the
					// current contents.
					FreeStandingObject.EnsureMemberByType(MemberIndex, member[TBoldDomainElementProxyMode.bdepContents].get_BoxedType()).AssignContent(member[TBoldDomainElementProxyMode.bdepContents]);
				}
			}
		}

		/// <summary>
		/// During a transaction this ensures the object has an entry in the apply-state space, so
		/// rollback and HandleFreeStandingObjects, which walk that space's ids, include it.
		/// </summary>
		internal void LockFreeStandingObject(TBoldObject Obj)
		{
			if (RollbackStateExists())
				Unit.EnsureFreeStandingObjectContents(Obj, FApplyStateFreeStanding);
		}

		internal void AddDirtyObject(TBoldDomainElement Elem)
		{
			// Elements are collected only during a transaction, and the Includes check keeps each
			// one at most once.
			if ((RollbackStateExists()) && (!FDirtyObjectList.Includes(Elem)))
				FDirtyObjectList.Add(Elem);
		}

		internal void DestroyObject(TBoldObject Obj)
		{
			// Modified or still-existing objects cannot be destroyed. The exception argument is
			// the system's own type name, not the object's.
			if ((Obj.BoldPersistenceState == TBoldValuePersistenceState.bvpsModified) || (Obj.BoldExistenceState == TBoldExistenceState.besExisting))
			{
				string Arg1;
				object[] Arg2;
				Arg1 = Elrevia.Eco.Internal.BORepresentationConst.Unit.sObjectNotDestroyable;
				Arg2 = new object[1];
				Arg2[0] = GetType().Name;
				throw new EcoException(Arg1, Arg2);
			}
			// While destruction is delayed the object is queued and checked again in
			// AllowObjectDestruction. Otherwise its locator is removed from Locators, which owns
			// its entries.
			if (FSuspensionCount > 0)
				FReadyToDestroyObjects.Add(Obj);
			else
			{
				TBoldObjectLocator Locator;
				Locator = Obj.BoldObjectLocator;
				Locators.Remove(Locator);
			}
		}

		internal TBoldObjectList GetClassByIndex(int index)
		{
			return FBoldClassListsHandler.GetClassByIndex(index);
		}

		internal TBoldObjectLocator GetEnsuredLocatorByID(TBoldObjectId ObjectID)
		{
			// Returns the known locator for the id, or otherwise constructs a new one for this
			// system and id.
			TBoldObjectLocator result = Locators.GetLocatorByID(ObjectID);
			if (result == null)
				result = new TBoldObjectLocator(this, ObjectID, TBoldSystemMarkerA.smaNone);
			return result;
		}

		internal DateTime GetTimeForTimestamp(int Timestamp)
		{
			return SystemPersistenceHandler.GetTimeForTimestamp(Timestamp);
		}

		internal int GetTimestampForTime(DateTime ClockTime)
		{
			return SystemPersistenceHandler.GetTimestampForTime(ClockTime);
		}

		internal void RemoveDirtyObject(TBoldObject Obj)
		{
			// Only persistent objects whose dirty flag is set are processed, so calling this for a
			// clean or transient object has no effect.
			if (Obj.GetDirtyFlag() && Obj.BoldPersistent)
			{
				FDirtyObjectsHandler.RemoveDirtyObject(Obj.AsIObject());
				Obj.SetDirtyFlag(false);
				if ((NewDirtyList != null) && (NewDirtyList.Includes(Obj)))
					NewDirtyList.Remove(Obj);
			}
		}

		internal void MakeObjectDirty(TBoldObject Obj)
		{
			// Transient objects never become dirty. NewDirtyList receives the object on every
			// call, while the handler is told only when the flag changes from false to true.
			if (Obj.BoldPersistent)
			{
				if (NewDirtyList != null)
					NewDirtyList.Add(Obj);
				if (!Obj.GetDirtyFlag())
				{
					FDirtyObjectsHandler.AddDirtyObject(Obj.AsIObject());
					Obj.SetDirtyFlag(true);
				}
			}
		}

		internal void MemberChanged(TBoldObject Obj)
		{
			FDirtyObjectsHandler.InvalidateDirtyList(Obj.AsIObject());
		}

		internal IBoldValueSpace GetBoldValueSpace(TBoldDomainElementProxyMode Mode)
		{
			// Each call builds a new proxy over this system in the requested mode.
			IBoldValueSpace result = new TBoldSystem_Proxy(this, Mode) as IBoldValueSpace;
			if (result == null) System.Diagnostics.Debug.Assert(false, @"Condition fail at C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldSystem.pas:1903");
			return result;
		}

		internal void SetTransactionMode([System.Runtime.InteropServices.In]TBoldSystemTransactionMode Value)
		{
			// Setting the same mode is a no-op even inside a transaction; only a real change while
			// in a transaction throws.
			if (Value != FTransactionMode)
			{
				if (InTransaction())
				{
					string Arg1;
					object[] Arg2;
					Arg1 = Elrevia.Eco.Internal.BORepresentationConst.Unit.sCantChangeTransactionMode;
					Arg2 = new object[1];
					Arg2[0] = GetType().Name;
					throw new EcoException(Arg1, Arg2);
				}
				FTransactionMode = Value;
			}
		}

		internal void SetPessimisticLockHandler([System.Runtime.InteropServices.In]TBoldAbstractPessimisticLockHandler Value)
		{
			// The handler can be assigned once. Any later assignment throws, even if it passes the
			// same value or null.
			if (FPessimisticLockHandler != null)
			{
				string Arg1;
				object[] Arg2;
				Arg1 = Elrevia.Eco.Internal.BORepresentationConst.Unit.sCantChangeLockHandler;
				Arg2 = new object[1];
				Arg2[0] = GetType().Name;
				throw new EcoException(Arg1, Arg2);
			}
			FPessimisticLockHandler = Value;
		}

		internal TBoldNotifyEvent GetOnPreUpdate()
		{
			return SystemPersistenceHandler.get_OnPreUpdate();
		}

		internal void SetOnPreUpdate([System.Runtime.InteropServices.In]TBoldNotifyEvent Value)
		{
			SystemPersistenceHandler.set_OnPreUpdate(Value);
		}

		internal int GetTimeStampOfLatestUpdate()
		{
			return SystemPersistenceHandler.TimeStampOfLatestUpdate;
		}

		internal TBoldAbstractUndoHandler GetUndoHandler()
		{
			if (FUndoHandler == null)
				FUndoHandler = new TBoldUndoHandler(this);
			return FUndoHandler;
		}

		internal IBoldUndoHandler GetUndoHandlerInterface()
		{
			return this.UndoHandler as IBoldUndoHandler;
		}

		internal bool OkToStoreInUndo(TBoldClassTypeInfo BoldClass)
		{
			return true;
		}

		internal bool UndoableObject(TBoldObject Obj)
		{
			return true;
		}

		internal void DiscardDirtyObjects()
		{
			// Destruction stays delayed for the whole discard, so objects destroyed along the way
			// are queued instead of having their locators removed mid-loop. The finally block
			// releases the delay even if a discard throws.
			DelayObjectDestruction();
			try
			{
				// Each pass copies the current dirty set into a local list before discarding from
				// it, so the handler's collection is never iterated while being changed. The loop
				// ends only when the handler reports no dirty objects left.
				while (FDirtyObjectsHandler.HasDirtyObjects())
				{
					// The list is typed by the root class so that it can hold objects of any
					// class.
					TBoldObjectList DirtyObjects = new TBoldObjectList((TBoldElementTypeInfo)BoldSystemTypeInfo.get_ListTypeInfoByElement(BoldSystemTypeInfo.RootClassTypeInfo), 0);
					IObjectList allDirty = FDirtyObjectsHandler.AllDirtyObjects();
					for (int j = 0; j < ((IObjectContainer)allDirty).Count; j++)
						DirtyObjects.AddLocator(TBoldSystemUtils.LocatorForIObject(allDirty[j]));
					for (int i = DirtyObjects.Count - 1; i >= 0; i--)
						DirtyObjects[i].BoldObjectLocator.DiscardBoldObject();
				}
			}
			finally
			{
				AllowObjectDestruction();
			}
		}

		internal void DiscardTransientObjects()
		{
			// Only loaded, non-persistent objects are discarded; locators with no loaded object
			// are skipped.
			TBoldLocatorListTraverser T = Locators.CreateTraverser();
			for (; !T.EndOfList; T.Next())
				if (T.locator.BoldObject != null && !T.locator.BoldObject.BoldPersistent)
					T.locator.DiscardBoldObject();
			T.Free();
		}

		protected internal override string GetDisplayName()
		{
			return BoldType.ExpressionName;
		}

		protected internal IOclService GetEvaluator()
		{
			// The evaluator is created once and cached. If the factory is missing, the throw
			// leaves the field null, so the next call tries again.
			if (FOCLEvaluator == null)
			{
				if (Elrevia.Eco.Internal.BoldElements.Unit.EvaluatorFactory != null)
					FOCLEvaluator = Elrevia.Eco.Internal.BoldElements.Unit.EvaluatorFactory.CreateEvaluator(BoldSystemTypeInfo as IEcoTypeSystem, VariableFactoryService, ExtentService, this);
				else
				{
					string errorMessage = Elrevia.Eco.Internal.RTModelConst.Unit.sEvaluatorFactoryMissing;
					throw new EcoException(errorMessage);
				}
			}
			return FOCLEvaluator;
		}

		protected internal TBoldAbstractSystemPersistenceHandler SystemPersistenceHandler
		{
			get { return FSystemPersistenceHandler; }
		}


		public TBoldSystem(TBoldDomainElement AOwningElement, TBoldSystemTypeInfo SystemTypeInfo,
						TBoldPersistenceController PersistenceController, TBoldAbstractRegionFactory RegionFactory)
			: base(AOwningElement, false)
		{
			// Only the system-persistent flag is ordered before the extent handler (see the
			// existing comment); the other helpers are independent and receive this partly built
			// system.
			FTransactionMode = TBoldSystemTransactionMode.stmNormal;
			FOldValueHandler = new TBoldOldValueHandler(this);
			FBoldSystemTypeInfo = SystemTypeInfo;
			// Persistent before the extents are made: a stored class's extent starts unread.
			SetElementFlag(BoldElements.Unit.befSystemPersistent, SystemTypeInfo.Persistent && (PersistenceController != null));
			FBoldClassListsHandler = new TBoldExtentHandler(this, SystemTypeInfo);
			FPersistenceController = PersistenceController;
			FLocators = new TBoldSystemLocatorList();
			// With OwnsEntries set, the list owns the locators it holds, which DestroyObject
			// relies on when it removes one.
			FLocators.OwnsEntries = true;
			FReadyToDestroyObjects = new System.Collections.ArrayList();
			FDirtyObjectList = new TBoldDomainElementCollection();
			FOptimisticLockHandler = new TBoldOptimisticLockHandler(this);
			FSystemPersistenceHandler = new Elrevia.Eco.Internal.BoldSystemPersistenceHandler.TBoldSystemPersistenceHandler(this);
			FDirtyObjectsHandler = new TBoldDirtyListHandler(this);
			FRegionFactory = RegionFactory;
			// The region factory gets a back reference to this system when one is supplied.
			if (FRegionFactory != null)
				FRegionFactory.FBoldSystem = this;
		}

		public override void Dispose()
		{
			// Disposed_ makes a second Dispose a no-op. EnsureCanDestroy throws before any
			// teardown, which leaves the system intact.
			if (!Disposed_)
			{
				EnsureCanDestroy();
				PrepareToDestroy();
				TBoldObject Obj;
				TBoldLocatorListTraverser T;
				// FreeAndNil needs a ref object, so each field goes through tempObject and the
				// result is cast back into the field.
				object tempObject = FOCLEvaluator as object; 
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref tempObject);
				FOCLEvaluator = tempObject as IOclService;
				T = Locators.CreateTraverser();
				// This first pass invalidates every assigned derived member that is still valid
				// and marks its deriver subscription out of date, before the next pass unloads any
				// object.
				for (; !T.EndOfList; T.Next())
					if (T.locator.BoldObject != null)
					{
						Obj = T.locator.BoldObject;
						for (int index = 0; index <= Obj.BoldMemberCount - 1; index++)
							if (Obj.get_BoldMemberAssigned(index) && Obj.get_BoldMembers(index).Derived && (Obj.get_BoldMembers(index).BoldPersistenceState != TBoldValuePersistenceState.bvpsInvalid))
							{
								Obj.get_BoldMembers(index).Invalidate();
								Obj.get_BoldMembers(index).Deriver.MarkSubscriptionOutOfDate();
							}
					}
				T.Free();
				T.Free();
				if (FLocators != null)
				{
					T = Locators.CreateTraverser();
					for (; !T.EndOfList; T.Next())
						if (T.locator.BoldObject != null)
							T.locator.UnloadBoldObject();
					T.Free();
					T.Free();
				}

				// The locator list is freed only after every loaded object has been unloaded, and
				// the remaining helpers are freed after it.
				tempObject = FLocators as object; 
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref tempObject);
				FLocators = tempObject as TBoldSystemLocatorList;
				tempObject = FReadyToDestroyObjects as object; 
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref tempObject);
				FReadyToDestroyObjects = tempObject as System.Collections.ArrayList;
				tempObject = FDirtyObjectList as object; 
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref tempObject);
				FDirtyObjectList = tempObject as TBoldDomainElementCollection;
				tempObject = FOldValueHandler as object; 
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref tempObject);
				FOldValueHandler = tempObject as TBoldAbstractOldValueHandler;
				tempObject = FOptimisticLockHandler as object; 
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref tempObject);
				FOptimisticLockHandler = tempObject as TBoldAbstractOptimisticLockHandler;
				tempObject = FSystemPersistenceHandler as object; 
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref tempObject);
				FSystemPersistenceHandler = tempObject as TBoldAbstractSystemPersistenceHandler;
				tempObject = FUndoHandler as object; 
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref tempObject);
				FUndoHandler = tempObject as TBoldAbstractUndoHandler;
				base.Dispose();
				Disposed_ = true;
			}
		}

		public override TBoldElementTypeInfo GetBoldType()
		{
			return BoldSystemTypeInfo;
		}

		/// <summary>
		/// Asks every loaded object's assigned, valid, controlled members to check their link
		/// integrity. Any failure must surface from AssertIntegrity itself, because this method
		/// always returns true.
		/// </summary>
		public bool AssertLinkIntegrity()
		{
			int i;
			TBoldObject O;
			TBoldLocatorListTraverser T;
			T = Locators.CreateTraverser();
			for (; !T.EndOfList; T.Next())
				if (T.locator.BoldObject != null)
				{
					O = T.locator.BoldObject;
					for (i = 0; i <= O.BoldMemberCount - 1; i++)
						if (O.get_BoldMemberAssigned(i) && (O.get_BoldMembers(i).BoldPersistenceState != TBoldValuePersistenceState.bvpsInvalid) && (O.get_BoldMembers(i).GetController() != null))
							O.get_BoldMembers(i).GetController().AssertIntegrity();
				}
			T.Free();
			return true;
		}

		public void EnsureCanDestroy()
		{
			// Three checks in order: an open transaction, leftover rollback state, then dirty
			// objects. Each throws with the system type name; the messages also include the
			// model's expression name.
			if (InTransaction())
			{
				string Arg1;
				object[] Arg2;
				Arg1 = Elrevia.Eco.Internal.BORepresentationConst.Unit.sSystemDestroyInTransaction;
				Arg2 = new object[3];
				Arg2[0] = GetType().Name;
				Arg2[1] = FTransactionCount;
				Arg2[2] = BoldSystemTypeInfo.ExpressionName;
                throw new EcoException(Arg1, Arg2);
			}
			if (RollbackStateExists())
			{
				string Arg1;
				object[] Arg2;
				Arg1 = Elrevia.Eco.Internal.BORepresentationConst.Unit.sSystemDestroyRollbackExists;
				Arg2 = new object[2];
				Arg2[0] = GetType().Name;
				Arg2[1] = BoldSystemTypeInfo.ExpressionName;
                throw new EcoException(Arg1, Arg2);
			}
			if (DirtyListService.HasDirtyObjects())
			{
				string Arg1;
				object[] Arg2;
				Arg1 = Elrevia.Eco.Internal.BORepresentationConst.Unit.sSystemDestroyDirtyObjects;
				Arg2 = new object[2];
				Arg2[0] = GetType().Name;
				Arg2[1] = BoldSystemTypeInfo.ExpressionName;
                throw new EcoException(Arg1, Arg2);
			}
		}

		public void AllowObjectDestruction()
		{
			TBoldObject Obj;
			int i;
			// An unmatched call throws before decrementing, so the count never goes below zero.
			if (FSuspensionCount <= 0)
			{
				string Arg1;
				object[] Arg2;
				Arg1 = Elrevia.Eco.Internal.BORepresentationConst.Unit.sAllowObjectDestructionMatchingCallMissing;
				Arg2 = new object[1];
				Arg2[0] = GetType().Name;
				throw new EcoException(Arg1, Arg2);
			}

			FSuspensionCount--;
			// Queued objects are handled only when the outermost delay is released.
			if (FSuspensionCount == 0)
			{
				// Each queued object is checked again. One that is now modified or existing is
				// skipped; any other is destroyed right away, because the count is zero. The queue
				// is cleared afterwards.
				for (i = 0; i <= FReadyToDestroyObjects.Count - 1; i++)
				{
					Obj = FReadyToDestroyObjects[i] as TBoldObject;
					if (Obj == null)
						System.Diagnostics.Debug.Assert(false, @"Condition fail at C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldSystem.pas:2192");
					// Check for the case that the object was (resurrected) and modified after it's destruction was requested,
					// we don't want to destroy a object with a locator in that case.
					if ( !(Obj.BoldPersistenceState == TBoldValuePersistenceState.bvpsModified) && !(Obj.BoldExistenceState == TBoldExistenceState.besExisting))
						DestroyObject(Obj);
				}
				FReadyToDestroyObjects.Clear();
			}
		}

		public void CommitTransaction([System.Runtime.InteropServices.DefaultParameterValue(TBoldSystemTransactionMode.stmNormal)]TBoldSystemTransactionMode MinimalMode)
		{
			// A call whose MinimalMode is greater than the current TransactionMode is ignored
			// completely. Start, Commit and Rollback share this filter, so for a given mode they
			// pair up.
			if (MinimalMode <= TransactionMode)
			{
				object tempObject;
				if (!InTransaction())
				{
					string Arg1;
					object[] Arg2;
					Arg1 = Elrevia.Eco.Internal.BORepresentationConst.Unit.sCommitTransactionNotStarted;
					Arg2 = new object[1];
					Arg2[0] = GetType().Name;
					throw new EcoException(Arg1, Arg2);
				}

				// Only the outermost commit finishes the transaction. For example, Start, Start,
				// Commit, Commit moves the count 1, 2, 1 and then runs this branch.
				if (FTransactionCount == 1)
				{
					bool TmpFTransactionAllFail;
					// FTransactionAllFail is set when an inner rollback happened. In that case the
					// outermost commit raises a failure and leaves the count and rollback state
					// unchanged, though FDirtyObjectList has already been cleared.
					TmpFTransactionAllFail = FTransactionAllFail;
					FDirtyObjectList.Clear();
					if (!TmpFTransactionAllFail)
					{
						// Undo records are built from the transaction's freestanding state only
						// in the undo handler's normal state (not while it undoes or redoes).
						// Otherwise that state is freed without being recorded.
						if ((UndoHandler as TBoldUndoHandler).UndoState == TBoldUndoState.busNormal)
							HandleFreeStandingObjects(this);
						tempObject = FApplyStateFreeStanding as object; 
						Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref tempObject);
						FApplyStateFreeStanding = tempObject as TBoldFreeStandingValueSpace;
						tempObject = FOldValuesFreeStanding as object; 
						Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref tempObject);
						FOldValuesFreeStanding = tempObject as TBoldFreeStandingValueSpace;
						// The count drops before AllowObjectDestruction, which matches the
						// DelayObjectDestruction made by the outermost StartTransaction.
						FTransactionCount--;
						AllowObjectDestruction();
					}
					else
						Unit.BoldRaiseLastFailure(this, "CommitTransaction", Elrevia.Eco.Internal.BORepresentationConst.Unit.sTransactionNotAllowedToCommit);
				}
				else
					FTransactionCount--;
			}
		}

		public TBoldObject CreateExistingObjectByID(TBoldObjectId BoldObjectID)
		{
			TBoldObjectLocator Locator;
			// The class comes from the id's TopSortedIndex. For an id without an exact class,
			// creation is allowed only for a concrete class with an error handler set; otherwise
			// it throws.
			TBoldClassTypeInfo ClassTypeInfo = BoldSystemTypeInfo.TopSortedClasses[BoldObjectID.TopSortedIndex];
			TBoldObject result;
			if (!BoldObjectID.TopSortedIndexExact)
				if (ClassTypeInfo.IsAbstract || (get_OnCreateApproximateObjectError() == null))
				{
					string Arg1;
					object[] Arg2;
					Arg1 = Elrevia.Eco.Internal.BORepresentationConst.Unit.sCannotCreateApproximate;
					Arg2 = new object[2];
					Arg2[0] = BoldObjectID.AsString;
					Arg2[1] = ClassTypeInfo.ExpressionName;
					throw new EcoException(Arg1, Arg2);
				}

			Locator = GetEnsuredLocatorByID(BoldObjectID);
			// A known locator whose id lacks an exact class gets the given id in the list.
			if (!(Locator.BoldObjectID.TopSortedIndexExact))
				Locators.UpdateID(Locator, BoldObjectID, false);
			// An already loaded object is reused; otherwise a new object is recreated on the
			// locator from the class type info.
			if (Locator.BoldObject != null)
				result = Locator.BoldObject;
			else
				result = TBoldObject.ReCreateByTypeInfo(ClassTypeInfo, Locator);
			// For an id without an exact class, the handler receives the object after it has been
			// found or created.
			if ((!BoldObjectID.TopSortedIndexExact) && (get_OnCreateApproximateObjectError() != null))
				get_OnCreateApproximateObjectError()(result);
			return result;
		}

		public TBoldObject CreateNewObjectByExpressionName([System.Runtime.InteropServices.In]string ExpressionName, [System.Runtime.InteropServices.DefaultParameterValue(true)]bool Persistent)
		{
			// An unknown expression name throws, with the name as an argument.
			TBoldClassTypeInfo ClassTypeInfo = BoldSystemTypeInfo.get_ClassTypeInfoByExpressionName(ExpressionName);
			if (ClassTypeInfo != null)
				return TBoldObject.CreateByTypeInfo(ClassTypeInfo, this, Persistent);
			else
			{
				string Arg1;
				object[] Arg2;
				Arg1 = Elrevia.Eco.Internal.BORepresentationConst.Unit.sCreateByExpressionClassNotFound;
				Arg2 = new object[2];
				Arg2[0] = GetType().Name;
				Arg2[1] = ExpressionName;
				throw new EcoException(Arg1, Arg2);
			}
		}

		public TBoldObject CreateNewObjectByType(Type Type_, [System.Runtime.InteropServices.DefaultParameterValue(true)]bool Persistent)
		{
		
			// The type info returned for the type is cast to class type info, so the cast throws
			// if the type maps to a non-class element.
			TBoldClassTypeInfo ClassTypeInfo = (TBoldClassTypeInfo)BoldSystemTypeInfo.GetElementTypeInfoByType(Type_);
			if (ClassTypeInfo != null)
				return TBoldObject.CreateByTypeInfo(ClassTypeInfo, this, Persistent);
			else
			{
				string Arg1;
				object[] Arg2;
				Arg1 = Elrevia.Eco.Internal.BORepresentationConst.Unit.sCreateByTypeClassNotFound;
				Arg2 = new object[2];
				Arg2[0] = GetType().Name;
				Arg2[1] = Type_.FullName;
				throw new EcoException(Arg1, Arg2);
			}
		}

		public void DelayObjectDestruction()
		{
			// There is no upper bound; each call must be matched by AllowObjectDestruction or
			// queued objects are never destroyed.
			FSuspensionCount++;
		}

		public void Discard()
		{
			// Discarding runs in this order: dirty objects, then transient objects, then unneeded
			// lock regions if a pessimistic lock handler exists.
			DiscardDirtyObjects();
			DiscardTransientObjects();
			if (PessimisticLockHandler != null)
				PessimisticLockHandler.ReleaseUnneededRegions();
		}

		public bool EnsureEnclosure(TBoldObjectList ObjectList, bool ValidateOnly)
		{
			return SystemPersistenceHandler.EnsureEnclosure(ObjectList, ValidateOnly);
		}

		public void FetchLinksWithObjects(TBoldObjectList ObjectList, [System.Runtime.InteropServices.In]string LinkName)
		{
			SystemPersistenceHandler.FetchLinksWithObjects(ObjectList, LinkName);
		}

		public void GetAllWithCondition(TBoldObjectList aList, TBoldCondition Condition)
		{
			// Found objects are appended to aList; existing entries are kept.
			IObjectList found = SystemPersistenceHandler.GetAllWithCondition(Condition);
			for (int i = 0; i < ((IObjectContainer)found).Count; i++)
				aList.AddLocator(TBoldSystemUtils.LocatorForIObject(found[i]));
		}

		public bool InTransaction()
		{
			return FTransactionCount != 0;
		}

		public void RollbackTransaction([System.Runtime.InteropServices.DefaultParameterValue(TBoldSystemTransactionMode.stmNormal)]TBoldSystemTransactionMode MinimalMode)
		{
			if (MinimalMode <= TransactionMode)
			{
				TBoldFreeStandingValueSpace tempApply, tempOld;
				if (!InTransaction())
				{
					string Arg1;
					object[] Arg2;
					Arg1 = Elrevia.Eco.Internal.BORepresentationConst.Unit.sRollbackTransactionNotStarted;
					Arg2 = new object[1];
					Arg2[0] = GetType().Name;
					throw new EcoException(Arg1, Arg2);
				}

				// The outermost rollback nulls both fields before applying. That makes
				// RollbackStateExists false during the apply, so CreateFreestandingFromMember
				// records nothing for the changes the apply itself makes. A nested rollback sets
				// FTransactionAllFail instead, so the outermost commit will fail.
				if (FTransactionCount == 1)
				{
					tempApply = FApplyStateFreeStanding;
					FApplyStateFreeStanding = null;
					tempOld = FOldValuesFreeStanding;
					FOldValuesFreeStanding = null;
					// The apply-state snapshots are written back into the contents value space.
					// The old-values space is freed without being applied.
					GetBoldValueSpace(TBoldDomainElementProxyMode.bdepContents).ApplyValueSpace(tempApply as IBoldValueSpace, false);
					tempApply.Free();
					tempOld.Free();
					AllowObjectDestruction();
					FDirtyObjectList.Clear();
					FTransactionAllFail = false;
				}
				else
					FTransactionAllFail = true;
				
				// The count drops in both branches, so a nested rollback still closes its level.
				FTransactionCount--;
			}
		}

		public void StartTransaction([System.Runtime.InteropServices.DefaultParameterValue(TBoldSystemTransactionMode.stmNormal)]TBoldSystemTransactionMode MinimalMode)
		{
			if (MinimalMode <= TransactionMode)
			{
				// Only the outermost start allocates the two spaces and delays destruction; nested
				// starts only raise the count.
				if (!InTransaction())
				{
					if (RollbackStateExists())
						System.Diagnostics.Debug.Assert(false, @"Condition fail at C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldSystem.pas:2327");
					FApplyStateFreeStanding = new TBoldFreeStandingValueSpace();
					FOldValuesFreeStanding = new TBoldFreeStandingValueSpace();
					DelayObjectDestruction();
				}
				FTransactionCount++;
			}
		}

		public bool TryCommitTransaction([System.Runtime.InteropServices.DefaultParameterValue(TBoldSystemTransactionMode.stmNormal)]TBoldSystemTransactionMode MinimalMode)
		{
			bool result;
			try
			{
				// Any exception from the commit is swallowed and followed by a rollback with the
				// same mode; the caller sees only false.
				CommitTransaction(MinimalMode);
				result = true;
			}
			catch (System.Exception)
			{
				RollbackTransaction(MinimalMode);
				result = false;
			}
			return result;
		}

		[System.ComponentModel.Browsable(false)]
		public TBoldSystemTypeInfo BoldSystemTypeInfo
		{
			get { return FBoldSystemTypeInfo; }
		}

		[System.Runtime.CompilerServices.IndexerName("Classes")]
		[System.ComponentModel.Browsable(false)]
		public TBoldObjectList this[int index]
		{
			// The indexer, named Classes, returns the extent list for the class at that index.
			get { return GetClassByIndex(index); }
		}

		/// <summary>Returns the locator corresponding to the id.  Incorporates the notion of approximate object handling, so that (approximate) subclasses and superclasses will be included.</summary>
		/// <param name="ObjectID">Object id.</param>
		public TBoldObjectLocator get_EnsuredLocatorByID(TBoldObjectId ObjectID)
		{
			return GetEnsuredLocatorByID(ObjectID);
		}

		[System.ComponentModel.Browsable(false)]
		public TBoldSystemLocatorList Locators
		{
			get { return FLocators; }
		}

		[System.ComponentModel.Browsable(false)]
		public TBoldAbstractPessimisticLockHandler PessimisticLockHandler
		{
			get { return FPessimisticLockHandler; }
			[param: System.Runtime.InteropServices.In]
			set { SetPessimisticLockHandler(value); }
		}

		[System.ComponentModel.Browsable(false)]
		public TBoldAbstractOptimisticLockHandler OptimisticLockHandler
		{
			get { return FOptimisticLockHandler; }
		}

		[System.ComponentModel.Browsable(false)]
		public TBoldAbstractRegionFactory RegionFactory
		{
			get { return FRegionFactory; }
		}

		[System.ComponentModel.Browsable(false)]
		public TBoldObjectList NewDirtyList
		{
			get { return FNewDirtyList; }
			// While this list is non-null, MakeObjectDirty appends to it and RemoveDirtyObject
			// removes from it.
			set { FNewDirtyList = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public TBoldPersistenceController PersistenceController
		{
			get { return FPersistenceController; }
		}

		/// <summary>Returns a specific Value Space of the System. If the mode is bdepPersistence the clean objects will point to their objects in the Persistence Value Space and will rely on this Value Space to fetch data when it is needed. If the mode is bdepContents they will relay on contents from another value space when needed. These two modes will give the same results except that you have access to the content of the valuespace in contents mode, and you don't have that with persistence mode</summary>
		public IBoldValueSpace get_AsIBoldvalueSpace(TBoldDomainElementProxyMode Mode)
		{
			return GetBoldValueSpace(Mode);
		}

		public DateTime get_TimeForTimestamp(int Timestamp)
		{
			return GetTimeForTimestamp(Timestamp);
		}

		public int get_TimestampForTime(DateTime ClockTime)
		{
			return GetTimestampForTime(ClockTime);
		}

		[System.ComponentModel.Browsable(false)]
		public int TimeStampOfLatestUpdate
		{
			get { return GetTimeStampOfLatestUpdate(); }
		}

		[System.ComponentModel.Browsable(false)]
		public TBoldSystemTransactionMode TransactionMode
		{
			get { return FTransactionMode; }
			[param: System.Runtime.InteropServices.In]
			set { SetTransactionMode(value); }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public TBoldNotifyEvent get_OnPreUpdate()
		{
			return GetOnPreUpdate();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnPreUpdate([System.Runtime.InteropServices.In]TBoldNotifyEvent Value)
		{
			SetOnPreUpdate(Value);
		}

		[System.ComponentModel.Browsable(false)]
		public event TBoldNotifyEvent OnPreUpdate
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				// Adding a handler replaces the single stored one instead of combining them.
				// Remove clears it only when the same delegate instance is passed.
				set_OnPreUpdate(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnPreUpdate() == (object)value)
					set_OnPreUpdate(null);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public TBoldOptimisticLockingFailedEvent get_OnOptimisticLockingFailed()
		{
			return FOnOptimisticLockingFailed;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnOptimisticLockingFailed(TBoldOptimisticLockingFailedEvent Value)
		{
			FOnOptimisticLockingFailed = Value;
		}

		[System.ComponentModel.Browsable(false)]
		public event TBoldOptimisticLockingFailedEvent OnOptimisticLockingFailed
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnOptimisticLockingFailed(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnOptimisticLockingFailed() == (object)value)
					set_OnOptimisticLockingFailed(null);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public TBoldAbstractUndoHandler UndoHandler
		{
			get { return GetUndoHandler(); }
		}

		[System.ComponentModel.Browsable(false)]
		public IBoldUndoHandler UndoHandlerInterface
		{
			get { return GetUndoHandlerInterface(); }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public TBoldCreateApproximateObjectError get_OnCreateApproximateObjectError()
		{
			return FOnCreateApproximateObjectError;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnCreateApproximateObjectError(TBoldCreateApproximateObjectError Value)
		{
			FOnCreateApproximateObjectError = Value;
		}

		[System.ComponentModel.Browsable(false)]
		public event TBoldCreateApproximateObjectError OnCreateApproximateObjectError
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnCreateApproximateObjectError(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnCreateApproximateObjectError() == (object)value)
					set_OnCreateApproximateObjectError(null);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public int TransactionNesting
		{
			get { return FTransactionCount; }
		}

		[System.ComponentModel.Browsable(false)]
		public IExtentService ExtentService
		{
			// The extent service is the extent handler made in the constructor, seen through
			// IExtentService.
			get { return FBoldClassListsHandler as IExtentService; }
		}

		[System.ComponentModel.Browsable(false)]
		public IDirtyListService DirtyListService
		{
			get { return FDirtyObjectsHandler as IDirtyListService; }
		}

		[System.ComponentModel.Browsable(false)]
		public bool OptimisticLocking
		{
			get { return FOptimisticLocking; }
			set { FOptimisticLocking = value; }
		}

		static bool IsLinkOrderChanged(IBoldValue Content, TBoldMember Member)
		{
			bool result;
			// A link order change applies only to object references with a direct single link
			// controller, and is found by comparing the stored OrderNo with the controller's. For
			// example, stored 2 against current 3 gives true.
			if (!(Member is TBoldObjectReference) ||
				!((Member as TBoldObjectReference).GetController() is TBoldDirectSingleLinkController) ||
				((TBoldIdContents) Content.BoxedContent).OrderNo == ((Member as TBoldObjectReference).GetController() as TBoldDirectSingleLinkController).OrderNo)
				result = false;
			else
				result = true;
			return result;
		}

		static void HandleFreeStandingObjects([System.Runtime.InteropServices.In]TBoldSystem Sys)
		{
            int i;
			TBoldFreeStandingObjectContents FreeStandingObject;
			int index;
			TBoldObjectIdList ObjectIds = new TBoldObjectIdList();
            IBoldValue V;
			TBoldObject BoldObject;
			bool DestroyedObject;
			TBoldIdContents IdContents = null;

            // For each object in the apply-state space, the undo handler receives the object's
            // freestanding contents and a flag. The flag is set when the object is
            // current-and-existing or modified-and-deleted while its snapshot says not created.
            Sys.FApplyStateFreeStanding.AllObjectIds(ObjectIds, false);
			for (index = 0; index <= ObjectIds.Count - 1; index++)
			{
				FreeStandingObject = Sys.FApplyStateFreeStanding.GetFSObjectContentsByObjectId(ObjectIds.get_ObjectIds(index));
				BoldObject = Sys.Locators.GetObjectByID(ObjectIds.get_ObjectIds(index));
				if (BoldObject  == null)
					System.Diagnostics.Debug.Assert(false, @"Condition fail at C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldSystem.pas:2364");
				DestroyedObject = ((BoldObject.BoldPersistenceState == TBoldValuePersistenceState.bvpsCurrent && BoldObject.BoldExistenceState == TBoldExistenceState.besExisting) ||
					(BoldObject.BoldPersistenceState == TBoldValuePersistenceState.bvpsModified && BoldObject.BoldExistenceState == TBoldExistenceState.besDeleted)) && (FreeStandingObject.BoldExistenceState == TBoldExistenceState.besNotCreated);
				if (DestroyedObject)
					System.Diagnostics.Debug.Assert(false, @"Condition fail at C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldSystem.pas:2371");
				Sys.UndoHandler.HandleObject(FreeStandingObject as IBoldObjectContents, DestroyedObject);

                // A member is recorded when it has a snapshot, is assigned and is stored in undo.
                // An invalid snapshot holding an id is replaced by the old-values space value. The
                // member is recorded only if it differs from that value or its link order changed.
                for (i = 0; i <= FreeStandingObject.MemberCount - 1; i++)
				{
					V = FreeStandingObject[i];
					if ((V != null) && (BoldObject.get_BoldMemberAssigned(i)) && BoldObject.get_BoldMembers(i).StoreInUndo())
					{
						TBoldMember BoldMember = BoldObject.get_BoldMembers(i);
						if (V.BoldPersistenceState == TBoldValuePersistenceState.bvpsInvalid)
						{
							IdContents = V.BoxedContent as TBoldIdContents;
							if ((IdContents != null) && (IdContents.Id != null))
								V = Unit.GetValueFromValueSpace(Sys.FOldValuesFreeStanding as IBoldValueSpace, ObjectIds.get_ObjectIds(index), i);
						}
						if (V != null)
						{
							if (!BoldMember.IsEqualToValue(V) || IsLinkOrderChanged(V, BoldMember))
								Sys.UndoHandler.HandleMember(FreeStandingObject as IBoldObjectContents, i, V);
						}
						V = null;
					}
				}

				// For a deleted object, the current contents of every assigned, undo-stored, valid
				// member are also recorded.
				if (BoldObject.BoldExistenceState == TBoldExistenceState.besDeleted)
				{
                    for (i = 0; i <= BoldObject.BoldMemberCount - 1; i++)
						if (BoldObject.get_BoldMemberAssigned(i) && BoldObject.get_BoldMembers(i).StoreInUndo())
						{
							V = BoldObject.get_BoldMembers(i)[TBoldDomainElementProxyMode.bdepContents];
							if (BoldObject.get_BoldMembers(i).BoldPersistenceState != TBoldValuePersistenceState.bvpsInvalid)
								Sys.UndoHandler.HandleMember(FreeStandingObject as IBoldObjectContents, i, V);
							V = null;
						}
				}

			}
		}
	}
}
