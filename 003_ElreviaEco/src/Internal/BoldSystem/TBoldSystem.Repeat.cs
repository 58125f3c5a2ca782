/*
 * Keeps the in-memory space of loaded and new domain objects, answers service lookups, and wraps
 * edits in nested transactions. Objects are reached through locators in FLocators, keyed by object
 * id. The outermost StartTransaction creates two free-standing value spaces, and
 * FreeStandingBeforeValue copies a member's contents into them the first time it is touched, so an
 * outer rollback can apply the saved values back and an outer commit can pass the differences to
 * the undo handler through BroadCastTransaction. Object destruction is deferred by a counter that
 * StartTransaction and DiscardDirtyObjects raise, and AllowObjectDestruction drains the queued
 * objects when it returns to zero. Persistence, timestamps and the pre-update event go to the
 * system persistence handler, and dirty tracking goes to the dirty-list handler.
 */
namespace Elrevia.Eco.Internal.BoldSystem
{
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using Elrevia.Eco.Internal.BoldBase;
  using Elrevia.Eco.Internal.BoldDefs;
  using Elrevia.Eco.Internal.BoldDomainElement;
  using Elrevia.Eco.Internal.BoldElements;
  using Elrevia.Eco.Internal.BoldFreeStandingValues;
  using Elrevia.Eco.Internal.BoldId;
  using Elrevia.Eco.Internal.BoldLinks;
  using Elrevia.Eco.Internal.BoldOptimisticLockingSupport;
  using Elrevia.Eco.Internal.BoldPersistenceController;
  using Elrevia.Eco.Internal.BoldSystemOldValuehandler;
  using Elrevia.Eco.Internal.BoldSystemPersistenceHandler;
  using Elrevia.Eco.Internal.BoldSystemRT;
  using Elrevia.Eco.Internal.BoldUndoHandler;
  using Elrevia.Eco.Internal.BoldUndoInterfaces;
  using Elrevia.Eco.Internal.BoldValueInterfaces;
  using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;

	/// <summary>
	/// Implements several service interfaces itself, so GetEcoService returns this object for those
	/// and hands out helper objects for the rest.
	/// </summary>
	public class TBoldSystem : TBoldDomainElement, Elrevia.Eco.ObjectRepresentation.IEcoServiceProvider,
    Elrevia.Eco.Services.IStateService, Elrevia.Eco.Services.IPersistenceService,
    Elrevia.Eco.Services.ITypeSystemService, Elrevia.Eco.Services.IObjectFactoryService,
    Elrevia.Eco.ObjectImplementation.IInternalObjectContentFactory, Elrevia.Eco.Services.IVersionService
  {
    /// <summary>
    /// File name reported by AssertionFailure together with the number passed to it.
    /// </summary>
    private const string SourceFileName = "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas";

    /// <summary>
    /// Receives dirty add and remove notifications, is returned for IDirtyListService, and is
    /// consulted by EnsureCanDestroy and DiscardDirtyObjects.
    /// </summary>
    internal TBoldDirtyListHandler FDirtyListHandler;
    internal bool FOptimisticLocking;
    internal TBoldSystemTransactionMode FTransactionMode;
    internal TBoldSystemTypeInfo FBoldSystemTypeInfo;
    /// <summary>
    /// Number of DelayObjectDestruction calls not yet matched by AllowObjectDestruction; while it
    /// is above zero, DestroyObject queues objects instead of removing their locators.
    /// </summary>
    internal int FDelayDestructionCount;
    /// <summary>
    /// Objects whose destruction was deferred; AllowObjectDestruction re-checks each one, destroys
    /// those that qualify and clears the list when the counter reaches zero.
    /// </summary>
    internal System.Collections.ArrayList FObjectsToDestroyLate;
    /// <summary>
    /// Created on first use by GetEvaluator and freed in Dispose.
    /// </summary>
    internal Elrevia.Eco.Services.IOclService FEvaluator;
    internal TBoldExtentHandler FExtentHandler;
    /// <summary>
    /// Set to own its entries in the constructor; DestroyObject removes locators from it, and
    /// Dispose unloads its objects and then frees it.
    /// </summary>
    internal TBoldSystemLocatorList FLocators;
    /// <summary>
    /// Optional list; while it is set, AddDirtyList appends persistent objects to it and
    /// RemoveDirtyList takes them out again.
    /// </summary>
    internal TBoldObjectList FNewDirtyList;
    internal TBoldPersistenceController FPersistenceController;
    /// <summary>
    /// Non-null only between the outermost StartTransaction and the matching commit or rollback,
    /// which is what FreeStandingIsActive tests; it holds each touched member's value as it was
    /// before its first change.
    /// </summary>
    internal TBoldFreeStandingValueSpace FFreeStandingValueSpace;
    /// <summary>
    /// Holds earlier contents for members whose entry in FFreeStandingValueSpace was invalid;
    /// BroadCastTransaction reads it for ids found in those entries.
    /// </summary>
    internal TBoldFreeStandingValueSpace FFreeStandingOldValuesSpace;
    /// <summary>
    /// Depth of open transactions; zero means none, and only the step from 1 to 0 applies or
    /// discards the saved values.
    /// </summary>
    internal int FTransactionNesting;
    /// <summary>
    /// Set by an inner rollback so that the outermost commit refuses to finish; cleared only by the
    /// outermost rollback.
    /// </summary>
    internal bool FShouldRollback;
    /// <summary>
    /// Elements recorded by FreeStandingAbortedObjectCreation during a transaction, each at most
    /// once; cleared when the outermost transaction ends.
    /// </summary>
    internal TBoldDomainElementCollection FChangedLocators;
    /// <summary>
    /// Can be assigned only once; SetPessimisticLockHandler throws when it is already non-null.
    /// </summary>
    internal TBoldAbstractPessimisticLockHandler FPessimisticLockHandler;
    internal TBoldAbstractOptimisticLockHandler FOptimisticLockHandler;
    internal TBoldAbstractOldValueHandler FOldValueHandler;
    internal TBoldAbstractRegionFactory FRegionFactory;
    internal TBoldOptimisticLockingFailedEvent FOnOptimisticLockingFailed;
    internal TBoldAbstractSystemPersistenceHandler FSystemPersistenceHandler;
    /// <summary>
    /// Created lazily by GetUndoHandler; UpdateDatabaseWithList reads the field directly, so a
    /// database update does not create one.
    /// </summary>
    internal TBoldAbstractUndoHandler FUndoHandler;
    internal TBoldCreateApproximateObjectError FOnCreateApproximateObjectError;

    /// <summary>
    /// Keeps a single shared instance, records TBoldSystem's type handle, and its factory override
    /// builds a TBoldSystem from the four arguments.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class oe : TBoldDomainElement.mj
    {
      /// <summary>
      /// Shared instance created in the static constructor; SelfClassName reaches this type to
      /// obtain the class name used in messages.
      /// </summary>
      internal static TBoldSystem.oe FInstance;

      public oe()
      {
        FInstanceTypeHandle = typeof(TBoldSystem).TypeHandle;
        FClassParent = TBoldDomainElement.mj.bos;
      }

      static oe()
      {
        FInstance = new TBoldSystem.oe();
        // Forces TBoldSystem's own static constructor to run, which in turn initialises Unit.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldSystem).TypeHandle);
      }

      /// <summary>
      /// Passes its arguments unchanged to the TBoldSystem constructor.
      /// </summary>
      public override System.Object __n44d8890f883820620ec58307(TBoldDomainElement AOwningElement, TBoldSystemTypeInfo SystemTypeInfo, TBoldPersistenceController PersistenceController, TBoldAbstractRegionFactory RegionFactory)
      {
        return new TBoldSystem(AOwningElement, SystemTypeInfo, PersistenceController, RegionFactory);
      }

    }

    static TBoldSystem()
    {
      // Makes sure Unit's static state exists before any TBoldSystem code uses it.
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }

    /// <summary>
    /// The six interfaces implemented by this class return this; dirty list and extent requests
    /// return the handler fields, and OCL and undo requests go through GetEvaluator and
    /// UndoHandler, which create the service on the first request. Any other type yields null, for
    /// example asking for a type the system does not know.
    /// </summary>
    public object GetEcoService(System.Type serviceType)
    {
      if ((System.Object.Equals(serviceType, typeof(Elrevia.Eco.ObjectImplementation.IInternalObjectContentFactory))) ||
          (System.Object.Equals(serviceType, typeof(Elrevia.Eco.Services.IStateService))) ||
          (System.Object.Equals(serviceType, typeof(Elrevia.Eco.Services.IPersistenceService))) ||
          (System.Object.Equals(serviceType, typeof(Elrevia.Eco.Services.ITypeSystemService))) ||
          (System.Object.Equals(serviceType, typeof(Elrevia.Eco.Services.IVersionService))) ||
          (System.Object.Equals(serviceType, typeof(Elrevia.Eco.Services.IObjectFactoryService))))
        return this;
      else if (System.Object.Equals(serviceType, typeof(Elrevia.Eco.Services.IDirtyListService)))
        return FDirtyListHandler;
      else if (System.Object.Equals(serviceType, typeof(Elrevia.Eco.Services.IExtentService)))
        return FExtentHandler;
      else if (System.Object.Equals(serviceType, typeof(Elrevia.Eco.Services.IOclService)))
        return (object) GetEvaluator();
      else if (System.Object.Equals(serviceType, typeof(Elrevia.Eco.Services.IVariableFactoryService)))
        return (object) VariableFactoryService;
      else if (System.Object.Equals(serviceType, typeof(Elrevia.Eco.Services.IUndoService)))
        return UndoHandler;
      else
        return null;
    }

    /// <summary>
    /// An object whose locator holds no loaded object counts as not dirty, so an unloaded object
    /// always reports false.
    /// </summary>
    public bool IsDirty(Elrevia.Eco.ObjectRepresentation.IObject obj)
    {
      TBoldObjectLocator locator = TBoldSystemUtils.LocatorForIObject(obj);
      return (locator.BoldObject != null) && locator.BoldObject.BoldDirty;
    }

    /// <summary>
    /// For an object owner, the member is found by the feature's index among all structural
    /// features and its dirty flag is returned; a list owner reports false, and any other owner
    /// kind reports an assertion failure.
    /// </summary>
    public bool IsDirty(Elrevia.Eco.ObjectRepresentation.IProperty prop)
    {
      bool result = false;
      if ((prop.Owner.ContentType == Elrevia.Eco.ObjectRepresentation.ContentType.Object))
      {
        TBoldObject bO = TBoldSystemUtils.BoldObjectForIObject((prop.Owner as Elrevia.Eco.ObjectRepresentation.IObject));
        int idx = prop.StructuralFeature.EcoStructuralFeature.IndexInAllStructuralFeatures;
        result = bO.get_BoldMembers(idx).BoldDirty;
      }
      else
      {
        if (prop.Owner.ContentType != Elrevia.Eco.ObjectRepresentation.ContentType.List)
          AssertionFailure(2755);
      }
      return result;
    }

    public void UpdateDatabaseWithList(Elrevia.Eco.ObjectRepresentation.IObjectList list)
    {
      // The undo handler is prepared with the list before the persistence handler writes it, so it
      // sees the objects in their pre-update state.
      if (FUndoHandler != null)
      {
        FUndoHandler.PrepareUpdate(list);
      }
      {
        SystemPersistenceHandler.UpdateDatabaseWithList(list);
      }
    }

    public Elrevia.Eco.ObjectRepresentation.IObjectList GetAllWithCondition(Elrevia.Eco.Services.AbstractCondition cond)
    {
      return SystemPersistenceHandler.GetAllWithCondition(cond);
    }


    /// <summary>
    /// Unloads each object in turn through the single-object overload; Count is read on every pass.
    /// </summary>
    public void Unload(Elrevia.Eco.ObjectRepresentation.IObjectList objects)
    {
      for (int index = 0; index <= objects.Count - 1; index ++)
        Unload(objects[index]);
    }

    public void Unload(Elrevia.Eco.ObjectRepresentation.IObject obj)
    {
      // Unloads the object held by the locator instead of deleting it.
      TBoldSystemUtils.LocatorForIObject(obj).UnloadBoldObject();
    }

    public Elrevia.Eco.UmlRt.IEcoTypeSystem GetTypeSystem()
    {
      // Yields null if the type info does not implement the type-system interface.
      return BoldSystemTypeInfo as Elrevia.Eco.UmlRt.IEcoTypeSystem;
    }

    /// <summary>
    /// Does no checking: it adds one message, loaded from resources, saying that a running system
    /// cannot be validated, and returns true.
    /// </summary>
    public bool ValidateModel(
      System.Collections.Specialized.StringCollection ModelErrors,
      Elrevia.Eco.Persistence.Configuration.SqlDatabaseConfig SqlDatabaseConfig)
    {
      bool result = true;
      ModelErrors.Add(LoadResString(typeof(Elrevia.Eco.Internal.BoldCoreConsts.Unit), "Elrevia.Eco.Internal.BoldCoreConsts:sCannotValidateRunningSystem"));
      return result;
    }

    public Elrevia.Eco.ObjectRepresentation.IObject CreateNewObject(Elrevia.Eco.UmlRt.IClass c)
    {
      // Looks the class up by its Name as an expression name and creates a persistent object, so
      // an unknown name throws in CreateNewObjectByExpressionName.
      return CreateNewObjectByExpressionName(c.Name, true).AsIObject();
    }

    public Elrevia.Eco.ObjectImplementation.IContent CreateContent(object dotNetObject)
    {
      // Creates a persistent object for the CLR type of dotNetObject and links the two through
      // FLoopback, which stays null when dotNetObject does not implement ILoopBack; the locator is
      // returned as the content.
      TBoldObject result = CreateNewObjectByType(dotNetObject.GetType(), true);
      result.FLoopback = dotNetObject as Elrevia.Eco.ObjectImplementation.ILoopBack;
      return (result.BoldObjectLocator as Elrevia.Eco.ObjectImplementation.IContent);
    }

    public void CreateContentFailed(Elrevia.Eco.ObjectImplementation.IContent obj, object dotNetObject)
    {
      // Deletes the object that was created for a content whose construction failed.
      TBoldSystemUtils.LocatorForIObject(obj.AsIObject()).EnsuredBoldObject.Delete();
    }

    public Elrevia.Eco.ObjectRepresentation.IElement GetVersion(int version, Elrevia.Eco.ObjectRepresentation.IElement Element)
    {
      // Elements that do not implement IInternalVersioned are returned unchanged, whatever version
      // is asked for.
      if (Element is IInternalVersioned)
        return (Element as IInternalVersioned).InternalAtTime(version);
      else
        return Element;
    }

    public int VersionAtTime(DateTime time)
    {
      return get_TimestampForTime(time);
    }

    public DateTime TimeForVersion(int version)
    {
      return get_TimeForTimestamp(version);
    }

    public int ElementVersion(Elrevia.Eco.ObjectRepresentation.IElement element)
    {
      // Unversioned elements report -1.
      if (element is IInternalVersioned)
        return (element as IInternalVersioned).InternalGetVersion();
      else
        return -1;
    }

    public int get_CurrentVersion()
    {
      // The current version is Int32.MaxValue, which is at least as large as any saved timestamp.
      return System.Int32.MaxValue;
    }

    public int get_MaxSavedVersion()
    {
      // The highest saved version is the timestamp of the latest update known to the persistence
      // handler.
      return TimeStampOfLatestUpdate;
    }

    internal bool FreeStandingIsActive()
    {
      return FFreeStandingValueSpace != null;
    }

    /// <summary>
    /// Records a member's contents before it changes, but only inside a transaction. With no saved
    /// entry, a copy of the current contents is stored. With a saved entry that is invalid, the
    /// current contents go into the old-values space, unless that space already has a value for the
    /// member. A saved entry that is valid is left alone, so the first value recorded in a
    /// transaction is kept.
    /// </summary>
    internal void FreeStandingBeforeValue(TBoldMember member)
    {
      if (FreeStandingIsActive())
      {
        TBoldFreeStandingObjectContents persistentObject;
        int index = member.BoldMemberRTInfo.index;
        persistentObject = Unit.EnsuredFSContents(member.OwningObject, FFreeStandingValueSpace);
        IBoldValue val = persistentObject.get_ValueByIndex(member.BoldMemberRTInfo.index);
        if (val != null)
        {
          // An invalid saved entry carries no usable contents, so the contents are captured once
          // in the old-values space for BroadCastTransaction to use later.
          if (val.BoldPersistenceState == TBoldValuePersistenceState.bvpsInvalid)
          {
            persistentObject = Unit.EnsuredFSContents(member.OwningObject, FFreeStandingOldValuesSpace);
            if (persistentObject.get_ValueByIndex(index) == null)
              persistentObject.
                EnsureMemberByType(index, member[TBoldDomainElementProxyMode.bdepContents].BoxedType).
                AssignContent(member[TBoldDomainElementProxyMode.bdepContents]);
          }
        }
        else
        {
          if (member is TBoldObjectReference)
          {
            // Consistency check: an invalid single-link reference that claims to have old values
            // must still have a locator on its link controller.
            if ((member.BoldPersistenceState == TBoldValuePersistenceState.bvpsInvalid) &&
                (member as TBoldObjectReference).HasOldValues && 
                ((((TBoldDirectSingleLinkController) (member as TBoldObjectReference).FLink).GetLocator()) == null))
                AssertionFailure(2551);
          }
          // The new entry is created with the boxed type of the member's contents and then filled
          // with a copy of them.
          persistentObject.
            EnsureMemberByType(index, member[TBoldDomainElementProxyMode.bdepContents].BoxedType).
            AssignContent(member[TBoldDomainElementProxyMode.bdepContents]);
        }
      }
    }

    internal void FreeStandingNewObject(TBoldObject aObject)
    {
      // Gives an object created inside a transaction its own entry in the free-standing space, so
      // commit and rollback find it among the saved ids.
      if (FreeStandingIsActive())
        Unit.EnsuredFSContents(aObject, FFreeStandingValueSpace);
    }

    internal void FreeStandingAbortedObjectCreation(TBoldDomainElement Element)
    {
      // The Includes check keeps the collection free of duplicates; outside a transaction nothing
      // is recorded.
      if (FreeStandingIsActive() && (!FChangedLocators.Includes(Element)))
        FChangedLocators.Add(Element);
    }

    internal void DestroyObject(TBoldObject bo)
    {
      // Objects that are modified or still existing are refused with an exception; the message
      // carries this system's class name.
      if ((bo.BoldPersistenceState == TBoldValuePersistenceState.bvpsModified) || (bo.BoldExistenceState == TBoldExistenceState.besExisting))
      {
        string s = LoadResString(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sObjectNotDestroyable");
        object[] args = {SelfClassName()};
        throw new Elrevia.Eco.Internal.BoldDefs.EcoException(s, args, Elrevia.Eco.Internal.BoldDefs.LoggCategory.None);
      }
      else
      {
        // Inside a transaction or a discard the object is only queued, and AllowObjectDestruction
        // checks it again later.
        if (FDelayDestructionCount > 0)
        {
          FObjectsToDestroyLate.Add(bo);
        }
        else
        {
          TBoldObjectLocator locator = bo.BoldObjectLocator;
          // Taking the locator out of the owning list is what destroys the object here.
          FLocators.Remove(locator);
        }
      }
    }

    internal TBoldObjectList ClassByIndex(int Index)
    {
      // Class extents come from the extent handler; the Classes indexer goes through this method.
      return FExtentHandler.GetClassByIndex(Index);
    }

    internal TBoldObjectLocator EnsuredLocatorByID(TBoldObjectId ObjectID)
    {
      // Reuses the locator already registered for the id; otherwise a new locator is constructed
      // for this system with no flags.
      TBoldObjectLocator result = FLocators.GetLocatorByID(ObjectID);
      if (result == null)
        result = new TBoldObjectLocator(this, ObjectID, TBoldObjectLocatorFlags.None);
      return result;
    }

    internal DateTime TimeForTimestamp(int Timestamp)
    {
      return SystemPersistenceHandler.GetTimeForTimestamp(Timestamp);
    }

    internal int TimestampForTime(DateTime ClockTime)
    {
      return SystemPersistenceHandler.GetTimestampForTime(ClockTime);
    }

    internal void RemoveDirtyList(TBoldObject bo)
    {
      // Acts only for persistent objects currently flagged as being in the dirty list, so calling
      // it twice notifies the handler only once.
      if (bo.BoldHasDirtyList() && bo.BoldPersistent)
      {
        FDirtyListHandler.DirtyObjectRemoved(bo.AsIObject());
        bo.SetBoldInDirtyList(false);
        if (FNewDirtyList != null)
          if (FNewDirtyList.Includes(bo))
            ((TBoldList) FNewDirtyList).Remove(bo);
      }
    }

    /// <summary>
    /// The handler is notified, and the flag set, only when the flag changes from off to on;
    /// FNewDirtyList receives the object on every call for a persistent object.
    /// </summary>
    internal void AddDirtyList(TBoldObject bo)
    {
      if (bo.BoldPersistent)
      {
        if (FNewDirtyList != null)
          FNewDirtyList.Add(bo);
        if (!bo.BoldHasDirtyList())
        {
          FDirtyListHandler.DirtyObjectAdded(bo.AsIObject());
          bo.SetBoldInDirtyList(true);
        }
      }
    }

    internal void NotifyListenersOfEvolve(Elrevia.Eco.ObjectRepresentation.IObject obj)
    {
      FDirtyListHandler.ObjectEvolved(obj);
    }

    internal IBoldValueSpace GetAsIBoldValueSpace(TBoldDomainElementProxyMode Mode)
    {
      // Wraps this system in a proxy for the requested mode; a proxy that is not an
      // IBoldValueSpace reports an assertion failure.
      Elrevia.Eco.Internal.BoldValueSpaceInterfaces.IBoldValueSpace result = new TBoldSystem_Proxy(this, Mode) as IBoldValueSpace;
      if (result == null)
        AssertionFailure(1912);
      return result;
    }

    /// <summary>
    /// Setting the current mode again is always accepted; any other mode is refused with an
    /// exception while a transaction is open.
    /// </summary>
    internal void SetTransactionMode([In()] TBoldSystemTransactionMode Value)
    {
      if (Value != FTransactionMode)
      {
        if (InTransaction())
        {
          string s = LoadResString(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sCantChangeTransactionMode");
          object[] args = {SelfClassName()};
          throw new Elrevia.Eco.Internal.BoldDefs.EcoException(s, args, Elrevia.Eco.Internal.BoldDefs.LoggCategory.None);
        }
        else
          FTransactionMode = Value;
      }
    }

    /// <summary>
    /// Once a handler is set it cannot be replaced, not even with null.
    /// </summary>
    internal void SetPessimisticLockHandler([In()] TBoldAbstractPessimisticLockHandler Value)
    {
      if (FPessimisticLockHandler != null)
      {
        string s = LoadResString(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sCantChangeLockHandler");
        object[] args = {SelfClassName()};
        throw new Elrevia.Eco.Internal.BoldDefs.EcoException(s, args, Elrevia.Eco.Internal.BoldDefs.LoggCategory.None);
      }

      FPessimisticLockHandler = Value;
    }

    internal BoldDefs.TBoldNotifyEvent GetOnPreUpdate()
    {
      return SystemPersistenceHandler.get_OnPreUpdate();
    }

    internal void SetOnPreUpdate([In()] BoldDefs.TBoldNotifyEvent Value)
    {
      SystemPersistenceHandler.set_OnPreUpdate(Value);
    }

    internal int GetTimeStampOfLatestUpdate()
    {
      return SystemPersistenceHandler.TimeStampOfLatestUpdate;
    }

    internal TBoldAbstractUndoHandler GetUndoHandler()
    {
      // Created on first request and kept until Dispose frees it.
      if (FUndoHandler == null)
        FUndoHandler = new Elrevia.Eco.Internal.BoldUndoHandler.TBoldUndoHandler(this);
      return FUndoHandler;
    }

    internal IBoldUndoHandler GetUndoHandlerInterface()
    {
      return UndoHandler as Elrevia.Eco.Internal.BoldUndoInterfaces.IBoldUndoHandler;
    }

	/// <summary>
	/// Returns true for every requester.
	/// </summary>
	internal bool DispatchNotifications(BoldSystemRT.TBoldClassTypeInfo Requester)
    {
      return true;
    }

    /// <summary>
    /// Returns true for every requester.
    /// </summary>
    internal bool BoldCanSubscribeTo(TBoldObject Requester)
    {
      return true;
    }

    /// <summary>
    /// Destruction is delayed while the discards run, so objects that become destroyable are queued
    /// until the loop ends. The list is re-fetched on each pass until the handler reports no dirty
    /// objects, and each pass walks its list from the end. The finally block restores the counter
    /// even when a discard throws, which then destroys the queued objects.
    /// </summary>
    internal void DiscardDirtyObjects()
    {
      DelayObjectDestruction();
      try
      {
        while (FDirtyListHandler.HasDirtyObjects())
        {
          Elrevia.Eco.ObjectRepresentation.IObjectList l = FDirtyListHandler.AllDirtyObjects();
          for (int index = l.Count - 1; index >= 0; index --)
          {
            TBoldObjectLocator bo = TBoldSystemUtils.LocatorForIObject(l[index]);
            {if (bo != null) bo.DiscardBoldObject();}
          }
        }
      }
      finally
      {
        AllowObjectDestruction();
      }
    }

    /// <summary>
    /// Discards every loaded object that is not persistent; objects that are persistent or not
    /// loaded are left as they are.
    /// </summary>
    internal void DiscardNewObjects()
    {
      TBoldLocatorListTraverser LT = FLocators.CreateTraverser();
      for (; !LT.EndOfList; LT.Next())
      {
        if ((LT.locator.BoldObject != null) && !LT.locator.BoldObject.BoldPersistent)
          LT.locator.DiscardBoldObject();
      }

      // The traverser is disconnected from the locator list after the walk; an exception inside
      // the loop skips this step.
      LT.DisconnectTraverser();
    }

		protected internal override string GetDisplayName()
	{
    			// Uses the expression name of the system's type.
    			return BoldType.ExpressionName;
}

		protected internal Elrevia.Eco.Services.IOclService GetEvaluator()
	{
    			// Builds the evaluator on first use from the global factory, handing it the type
    			// system, variable factory, extent service and this system as version service;
    			// without a registered factory an exception is thrown and nothing is cached.
    			if (FEvaluator == null)
    				if (Elrevia.Eco.Internal.BoldElements.Unit.EvaluatorFactory != null)
    					FEvaluator = Elrevia.Eco.Internal.BoldElements.Unit.EvaluatorFactory.CreateEvaluator(this.BoldSystemTypeInfo as Elrevia.Eco.UmlRt.IEcoTypeSystem, 
					this.VariableFactoryService, this.FExtentHandler as Elrevia.Eco.Services.IExtentService,
					this as Elrevia.Eco.Services.IVersionService);
    				else
            throw new Elrevia.Eco.Internal.BoldDefs.EcoException(LoadResString(typeof(Elrevia.Eco.Internal.RTModelConst.Unit), "Elrevia.Eco.Internal.RTModelConst:sEvaluatorFactoryMissing"));
      return FEvaluator;
}

    /// <summary>
    /// Set in the constructor and set to null by Dispose, so persistence calls after Dispose see no
    /// handler.
    /// </summary>
    protected internal TBoldAbstractSystemPersistenceHandler SystemPersistenceHandler
    {
      get { return FSystemPersistenceHandler; }
    }

		/// <summary>
		/// Builds the helpers in order: old-value handler, extent handler, the locator list that
		/// owns its entries, the deferred-destruction list, the changed-locator collection, then
		/// the optimistic-lock, persistence and dirty-list handlers. A region factory, when given,
		/// is pointed back at this system.
		/// </summary>
		public TBoldSystem(TBoldDomainElement AOwningElement, TBoldSystemTypeInfo SystemTypeInfo, TBoldPersistenceController PersistenceController, TBoldAbstractRegionFactory RegionFactory) : base(AOwningElement, false)
	{
    			FTransactionMode = TBoldSystemTransactionMode.stmNormal;
    			FOldValueHandler = new TBoldOldValueHandler(this);

    			FBoldSystemTypeInfo = SystemTypeInfo;
    			{
            FExtentHandler = new TBoldExtentHandler(this, SystemTypeInfo);
          }
    			this.SetElementFlag(4, SystemTypeInfo.Persistent && (PersistenceController != null));
    			FPersistenceController = PersistenceController;
    			FLocators = new TBoldSystemLocatorList();
    			FLocators.OwnsEntries = true;
          {
            FObjectsToDestroyLate = new System.Collections.ArrayList();
          }
    				FChangedLocators = new TBoldDomainElementCollection();

    			FOptimisticLockHandler = new TBoldOptimisticLockHandler(this);
    			FSystemPersistenceHandler = new TBoldSystemPersistenceHandler(this);
    			FDirtyListHandler = new TBoldDirtyListHandler(this);
    			FRegionFactory = RegionFactory;
    			if (FRegionFactory != null)
    				FRegionFactory.OwningSystem = this;
}

		/// <summary>
		/// Disposing twice does nothing because of the Disposed_ guard. EnsureCanDestroy throws
		/// before anything is freed, so a system that is still in a transaction or has dirty
		/// objects stays intact. Derived members are invalidated and their subscriptions marked out
		/// of date before any object is unloaded, then every loaded object is unloaded, and only
		/// then are the owned helpers freed.
		/// </summary>
		public override void Dispose()
	{
    			if (!this.Disposed_)
    			{
    				this.EnsureCanDestroy();
    				PrepareToDestroy();
            {
              FreeAndNil(ref FEvaluator);
            }
    				TBoldLocatorListTraverser LT = FLocators.CreateTraverser();
    				for (; !LT.EndOfList; LT.Next())
    				{
    					if (LT.locator.BoldObject != null)
    					{
    						TBoldObject o = LT.locator.BoldObject;
    						// Only members for which the object's indexer reports true are
    						// examined, and only derived members that are not already invalid are
    						// reset.
    						for (int i = 0; i <= o.BoldMemberCount - 1; i++)
                if (o[i] && o.get_BoldMembers(i).Derived && (o.get_BoldMembers(i).BoldPersistenceState != TBoldValuePersistenceState.bvpsInvalid) )
                {
                  o.get_BoldMembers(i).Invalidate();
                  o.get_BoldMembers(i).Deriver.MarkSubscriptionOutOfDate();
                }
    					}
    				}
    				LT.DisconnectTraverser();
    				LT.Free();

    				// Second walk, after all derived values are invalid: unloads every object that
    				// is still loaded.
    				if (FLocators != null)
    				{
    					LT = FLocators.CreateTraverser();
    					for (; !LT.EndOfList; LT.Next())
    						if (LT.locator.BoldObject != null)
    							LT.locator.UnloadBoldObject();
    					LT.DisconnectTraverser();
    					LT.Free();
    				}
            {
              // Locators are freed after all objects have been unloaded.
              FreeAndNil(ref FLocators);
              FreeAndNil(ref FObjectsToDestroyLate);
            }
            {
              FreeAndNil(ref FChangedLocators);
              FreeAndNil(ref FOldValueHandler);
              FreeAndNil(ref FOptimisticLockHandler);
              FreeAndNil(ref FSystemPersistenceHandler);
              FreeAndNil(ref FUndoHandler);
            }
    				base.Dispose();
            this.Disposed_ = true;
    			}
}

		public override BoldElements.TBoldElementTypeInfo GetBoldType()
	{
    			return BoldSystemTypeInfo;
}

		/// <summary>
		/// Calls AssertIntegrity on the link controller of every valid member that has one, across
		/// all loaded objects; the result is always true, and any check that fails does so inside
		/// the controllers.
		/// </summary>
		public bool AssertLinkIntegrity()
	{
    			bool result = true;
    			TBoldLocatorListTraverser LT = FLocators.CreateTraverser();
    			for (; !LT.EndOfList; LT.Next())
    			{
    				if (LT.locator.BoldObject != null)
    				{
    					TBoldObject o = LT.locator.BoldObject;
    					for (int i = 0; i <= o.BoldMemberCount - 1; i++)
              {
                if (o[i] && (o.get_BoldMembers(i).BoldPersistenceState != TBoldValuePersistenceState.bvpsInvalid) &&
                  (o.get_BoldMembers(i).GetController() != null))
                  o.get_BoldMembers(i).GetController().AssertIntegrity();
              }
    				}
    			}
    			LT.DisconnectTraverser();
    			return result;
}

		/// <summary>
		/// Checks three conditions in order and throws for the first that fails: an open
		/// transaction (the message includes the nesting depth), an active free-standing space, and
		/// dirty objects.
		/// </summary>
		public void EnsureCanDestroy()
	{
    			if (InTransaction())
          throw new Elrevia.Eco.Internal.BoldDefs.EcoException(LoadResString(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sSystemDestroyInTransaction"),
          		new System.Object[] {SelfClassName(), FTransactionNesting, BoldSystemTypeInfo.ExpressionName}, Elrevia.Eco.Internal.BoldDefs.LoggCategory.None);
    			else if (FreeStandingIsActive())
          throw new Elrevia.Eco.Internal.BoldDefs.EcoException(LoadResString(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sSystemDestroyRollbackExists"),
          		new System.Object[] {SelfClassName(), BoldSystemTypeInfo.ExpressionName}, Elrevia.Eco.Internal.BoldDefs.LoggCategory.None);
    			else if (this.DirtyListService.HasDirtyObjects())
        		throw new Elrevia.Eco.Internal.BoldDefs.EcoException(LoadResString(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sSystemDestroyDirtyObjects"),
          		new System.Object[] {SelfClassName(), BoldSystemTypeInfo.ExpressionName}, Elrevia.Eco.Internal.BoldDefs.LoggCategory.None);
}

		/// <summary>
		/// A call with no matching DelayObjectDestruction throws. For example, with the counter at
		/// 2 the first call only lowers it to 1; the second lowers it to 0, destroys each queued
		/// object that is now neither modified nor existing, and clears the queue, which drops the
		/// others.
		/// </summary>
		public void AllowObjectDestruction()
	{
    			if (FDelayDestructionCount <= 0)
            throw new Elrevia.Eco.Internal.BoldDefs.EcoException(LoadResString(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sAllowObjectDestructionMatchingCallMissing"),
          		new System.Object[] {SelfClassName()}, Elrevia.Eco.Internal.BoldDefs.LoggCategory.None);
    			FDelayDestructionCount--;
    			if (FDelayDestructionCount == 0)
    			{
    				TBoldObject FObject;
    				for ( int FObjectsToDestroyIndex = 0; FObjectsToDestroyIndex <= FObjectsToDestroyLate.Count - 1; FObjectsToDestroyIndex ++)
    				{
    					// Every queued entry must be a TBoldObject, otherwise an assertion failure
    					// is reported.
    					FObject = FObjectsToDestroyLate[FObjectsToDestroyIndex] as TBoldObject;
              if (FObject == null)
                AssertionFailure(2196);
              if ((FObject.BoldPersistenceState != TBoldValuePersistenceState.bvpsModified) && (FObject.BoldExistenceState != TBoldExistenceState.besExisting))
                DestroyObject(FObject);
    				}

    				FObjectsToDestroyLate.Clear();
    			}
}

		/// <summary>
		/// A call whose MinimalMode ranks above the system's TransactionMode does nothing,
		/// including to the nesting depth. An inner commit only lowers the depth. At depth 1 the
		/// changed locators are cleared; then, if no inner rollback happened, the saved values go
		/// to the undo handler when it is idle, both spaces are freed, the depth drops to zero and
		/// deferred destruction resumes. Otherwise a failure is raised and the depth stays at 1.
		/// </summary>
		public void CommitTransaction([DefaultParameterValue(TBoldSystemTransactionMode.stmNormal)] TBoldSystemTransactionMode MinimalMode)
	{
    			if ((int) MinimalMode <= (int) TransactionMode)
    			{
    				if (!InTransaction())
              throw new Elrevia.Eco.Internal.BoldDefs.EcoException(LoadResString(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sCommitTransactionNotStarted"),
          		new System.Object[] {SelfClassName()}, Elrevia.Eco.Internal.BoldDefs.LoggCategory.None);
    				if (FTransactionNesting == 1)
    				{
    					FChangedLocators.Clear();
    					if (!FShouldRollback)
    					{
    						// Reading UndoHandler here creates the undo handler if none exists
    						// yet; while it is busy with an undo or redo, no changes are
    						// broadcast.
    						if ((UndoHandler as Elrevia.Eco.Internal.BoldUndoHandler.TBoldUndoHandler).UndoState == BoldUndoHandler.TBoldUndoState.usNone)
    							TBoldSystem.BroadCastTransaction(this);
                {
                    FreeAndNil(ref FFreeStandingValueSpace);
                }
                {
                  FreeAndNil(ref FFreeStandingOldValuesSpace);
                }
    						FTransactionNesting --;
    						AllowObjectDestruction();
    					}
    					else Unit.BoldRaiseLastFailure(this, "CommitTransaction", LoadResString(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sTransactionNotAllowedToCommit"));
    				}
    				else FTransactionNesting --;
    			}
}

		/// <summary>
		/// Chooses the class from the id's top-sorted index. An id whose index is not exact is
		/// accepted only for a non-abstract class and only when an OnCreateApproximateObjectError
		/// handler is set; otherwise an exception is thrown. An object that is already loaded is
		/// returned as it is, and otherwise it is recreated from the class info on the locator.
		/// </summary>
		public TBoldObject CreateExistingObjectByID(TBoldObjectId BoldObjectID)
	{
    			TBoldObjectLocator locator;
    			TBoldObject result;
    			BoldSystemRT.TBoldClassTypeInfo CTI = BoldSystemTypeInfo.TopSortedClasses[BoldObjectID.TopSortedIndex];
    			if (!BoldObjectID.TopSortedIndexExact)
    				if (CTI.IsAbstract || (get_OnCreateApproximateObjectError() == null))
              throw new Elrevia.Eco.Internal.BoldDefs.EcoException(LoadResString(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sCannotCreateApproximate"),
          		new System.Object[] {BoldObjectID.AsString, CTI.ExpressionName}, Elrevia.Eco.Internal.BoldDefs.LoggCategory.None);

    			locator = EnsuredLocatorByID(BoldObjectID);
    			// A registered locator whose id has an inexact index gets the given id instead.
    			if (!locator.BoldObjectID.TopSortedIndexExact)
    				FLocators.UpdateID(locator, BoldObjectID, false);
    			if (locator.BoldObject != null)
    				result = locator.BoldObject;
    			else
    				result = TBoldObject.ReCreateByTypeInfo(CTI, locator);
    			// The handler is told about every object returned for an inexact id, including one
    			// that was already loaded.
    			if (!BoldObjectID.TopSortedIndexExact && (get_OnCreateApproximateObjectError() != null))
    				get_OnCreateApproximateObjectError().Invoke(result);
    			return result;
}

		public TBoldObject CreateNewObjectByExpressionName([In()] string ExpressionName, [DefaultParameterValue(true)] bool Persistent)
	{
    			// An unknown expression name throws, and the message includes the name that was
    			// asked for.
    			BoldSystemRT.TBoldClassTypeInfo CTI = BoldSystemTypeInfo.get_ClassTypeInfoByExpressionName(ExpressionName);
    			if (CTI != null)
    				return TBoldObject.CreateByTypeInfo(CTI, this, Persistent);
    			else
            throw new Elrevia.Eco.Internal.BoldDefs.EcoException(LoadResString(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sCreateByExpressionClassNotFound"),
          		new System.Object[] {SelfClassName(), ExpressionName}, Elrevia.Eco.Internal.BoldDefs.LoggCategory.None);
}

		public TBoldObject CreateNewObjectByType(System.Type Type_, [DefaultParameterValue(true)] bool Persistent)
	{
    			// An unknown type throws, and the message includes the type's full name.
    			BoldSystemRT.TBoldClassTypeInfo CTI = (BoldSystemRT.TBoldClassTypeInfo) BoldSystemTypeInfo.GetElementTypeInfoByType(Type_);
    			if (CTI != null)
    				return TBoldObject.CreateByTypeInfo(CTI, this, Persistent);
    			else
            throw new Elrevia.Eco.Internal.BoldDefs.EcoException(LoadResString(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sCreateByTypeClassNotFound"),
          		new System.Object[] {SelfClassName(), Type_.FullName}, Elrevia.Eco.Internal.BoldDefs.LoggCategory.None);
}

		/// <summary>
		/// Must be paired with AllowObjectDestruction, which throws when calls are unbalanced.
		/// </summary>
		public void DelayObjectDestruction()
	{
    			FDelayDestructionCount++;
}

		/// <summary>
		/// Discards dirty objects first, then transient ones, and then lets the pessimistic lock
		/// handler, if one is set, release the regions it no longer needs.
		/// </summary>
		public void Discard()
	{
    	DiscardDirtyObjects();
    	DiscardNewObjects();
    	if (FPessimisticLockHandler != null)
    		FPessimisticLockHandler.ReleaseUnneededRegions();
}

		public bool EnsureEnclosure(Elrevia.Eco.ObjectRepresentation.IObjectList ObjectList, bool ValidateOnly)
	{
    			// Delegates to the persistence handler; ValidateOnly is passed through unchanged.
    			bool result = SystemPersistenceHandler.EnsureEnclosure(ObjectList, ValidateOnly);
    			return result;
}

		public void FetchLinksWithObjects(Elrevia.Eco.ObjectRepresentation.IObjectList ObjectList, [In()] string LinkName)
	{
    			SystemPersistenceHandler.FetchLinksWithObjects(ObjectList, LinkName);
}

		public bool InTransaction()
	{
    			// Nonzero depth, including an unmatched inner level, counts as being in a
    			// transaction.
    			return FTransactionNesting != 0;
}

		/// <summary>
		/// Ignored when MinimalMode ranks above TransactionMode. An inner rollback only marks the
		/// transaction so that the outermost commit fails. The outermost rollback applies the saved
		/// values back, frees both spaces, resumes destruction and clears the marks. The depth
		/// drops in both cases.
		/// </summary>
		public void RollbackTransaction([DefaultParameterValue(TBoldSystemTransactionMode.stmNormal)] TBoldSystemTransactionMode MinimalMode)
	{
    			if ((int) MinimalMode <= (int) TransactionMode)
    			{
    				if (!InTransaction())
              throw new Elrevia.Eco.Internal.BoldDefs.EcoException(LoadResString(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sRollbackTransactionNotStarted"),
          		new System.Object[] {SelfClassName()}, Elrevia.Eco.Internal.BoldDefs.LoggCategory.None);
    				if (FTransactionNesting == 1)
    				{
    					// Both spaces are detached before the saved values are applied, so
    					// FreeStandingIsActive is false while the members are restored.
    					TBoldFreeStandingValueSpace tempFSValueSpace = FFreeStandingValueSpace;
    					FFreeStandingValueSpace = null;
    					TBoldFreeStandingValueSpace tempFSOldValues = FFreeStandingOldValuesSpace;
    					FFreeStandingOldValuesSpace = null;
    					this.GetAsIBoldValueSpace(TBoldDomainElementProxyMode.bdepContents).ApplyValueSpace(tempFSValueSpace as IBoldValueSpace, false);
    					tempFSValueSpace.Free();
    					tempFSOldValues.Free();
    					AllowObjectDestruction();
    					FChangedLocators.Clear();
    					FShouldRollback = false;
    				}
    				else
    					FShouldRollback = true;
    				FTransactionNesting--;
    			}
}

		/// <summary>
		/// Ignored when MinimalMode ranks above TransactionMode. Only the outermost start creates
		/// the two value spaces and delays destruction; nested starts only raise the depth, so all
		/// levels share one set of saved values.
		/// </summary>
		public void StartTransaction([DefaultParameterValue(TBoldSystemTransactionMode.stmNormal)] TBoldSystemTransactionMode MinimalMode)
	{
    			if ((int) MinimalMode <= (int) TransactionMode)
    			{
    				if (!InTransaction())
    				{
    					if (FreeStandingIsActive())
                AssertionFailure(2331);
    					FFreeStandingValueSpace = new TBoldFreeStandingValueSpace();
    					FFreeStandingOldValuesSpace = new TBoldFreeStandingValueSpace();
    					DelayObjectDestruction();
    				}
    				FTransactionNesting++;
    			}
}

  	/// <summary>
  	/// Any exception from the commit leads to a rollback with the same mode and a false result.
  	/// During the rollback the exception, unwrapped from RuntimeWrappedException, is exposed
  	/// through __n27183e02080b4dd4d85181a9 and then cleared.
  	/// </summary>
  	public bool TryCommitTransaction([DefaultParameterValue(TBoldSystemTransactionMode.stmNormal)] TBoldSystemTransactionMode MinimalMode)
  	{
  		bool result = false;
  		try
  		{
  			CommitTransaction(MinimalMode);
  			result = true;
  		}
  		catch (System.Exception e)
  		{
  			object EE = e is System.Runtime.CompilerServices.RuntimeWrappedException ? 
  				((System.Runtime.CompilerServices.RuntimeWrappedException) e).WrappedException : e;
        Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = EE;
  			RollbackTransaction(MinimalMode);
  			result = false;
        Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = null;
  		}
  		return result;
  	}

  	/// <summary>
  	/// Adds one locator per id, in list order, reusing locators already registered for those ids.
  	/// </summary>
  	public void FillIObjectListFromIdList(Elrevia.Eco.ObjectRepresentation.IObjectList objectList, BoldId.TBoldObjectIdList ObjectIdList)
  	{
  		for ( int i = 0; i <= ObjectIdList.Count - 1; i++)
  			objectList.Add(this.get_EnsuredLocatorByID(ObjectIdList.get_ObjectIds(i)) as Elrevia.Eco.ObjectRepresentation.IObject);
  	}

    [Browsable(false)]
    public TBoldSystemTypeInfo BoldSystemTypeInfo
    {
      get { return FBoldSystemTypeInfo; }
    }

    /// <summary>
    /// Exposes class extents under the indexer name Classes, for example this[0] for the class at
    /// index 0.
    /// </summary>
    [IndexerName("Classes")]
    [Browsable(false)]
    public TBoldObjectList this[int index]
    {
      get { return ClassByIndex(index); }
    }

    [SpecialName]
    public TBoldObjectLocator get_EnsuredLocatorByID(TBoldObjectId ObjectID)
    {
      return EnsuredLocatorByID(ObjectID);
    }

    [Browsable(false)]
    public TBoldSystemLocatorList Locators
    {
      get { return FLocators; }
    }

    [Browsable(false)]
    public TBoldAbstractPessimisticLockHandler PessimisticLockHandler
    {
      get { return FPessimisticLockHandler; }
      // Goes through SetPessimisticLockHandler, so the second assignment throws.
      [param: In()]
      set { SetPessimisticLockHandler(value); }
    }

    [Browsable(false)]
    public TBoldAbstractOptimisticLockHandler OptimisticLockHandler
    {
      get { return FOptimisticLockHandler; }
    }

    [Browsable(false)]
    public TBoldAbstractRegionFactory RegionFactory
    {
      get { return FRegionFactory; }
    }

    /// <summary>
    /// Assigning null stops AddDirtyList and RemoveDirtyList from maintaining any list.
    /// </summary>
    [Browsable(false)]
    public TBoldObjectList NewDirtyList
    {
      get { return FNewDirtyList; }
      set { FNewDirtyList = value; }
    }

    [Browsable(false)]
    public TBoldPersistenceController PersistenceController
    {
      get { return FPersistenceController; }
    }

    [SpecialName]
    public IBoldValueSpace get_AsIBoldvalueSpace(TBoldDomainElementProxyMode Mode)
    {
      return GetAsIBoldValueSpace(Mode);
    }

    [SpecialName]
    public DateTime get_TimeForTimestamp(int Timestamp)
    {
      return TimeForTimestamp(Timestamp);
    }

    [SpecialName]
    public int get_TimestampForTime(DateTime ClockTime)
    {
      return TimestampForTime(ClockTime);
    }

    [Browsable(false)]
    public int TimeStampOfLatestUpdate
    {
      get { return GetTimeStampOfLatestUpdate(); }
    }

    [Browsable(false)]
    public TBoldSystemTransactionMode TransactionMode
    {
      get { return FTransactionMode; }
      [param: In()]
      set { SetTransactionMode(value); }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public BoldDefs.TBoldNotifyEvent get_OnPreUpdate()
    {
      return GetOnPreUpdate();
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnPreUpdate([In()] BoldDefs.TBoldNotifyEvent Value)
    {
      SetOnPreUpdate(Value);
    }

    [Browsable(false)]
    public event BoldDefs.TBoldNotifyEvent OnPreUpdate
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { set_OnPreUpdate(value); }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        if ((object) get_OnPreUpdate() == (object) value)
          set_OnPreUpdate(null);
      }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TBoldOptimisticLockingFailedEvent get_OnOptimisticLockingFailed()
    {
      return FOnOptimisticLockingFailed;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnOptimisticLockingFailed(TBoldOptimisticLockingFailedEvent Value)
    {
      FOnOptimisticLockingFailed = Value;
    }

    [Browsable(false)]
    public event TBoldOptimisticLockingFailedEvent OnOptimisticLockingFailed
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { set_OnOptimisticLockingFailed(value); }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        if ((object) get_OnOptimisticLockingFailed() == (object) value)
          set_OnOptimisticLockingFailed(null);
      }
    }

    /// <summary>
    /// Reading this creates the undo handler if none exists yet.
    /// </summary>
    [Browsable(false)]
    public TBoldAbstractUndoHandler UndoHandler
    {
      get { return GetUndoHandler(); }
    }

    [Browsable(false)]
    public IBoldUndoHandler UndoHandlerInterface
    {
      get { return GetUndoHandlerInterface(); }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TBoldCreateApproximateObjectError get_OnCreateApproximateObjectError()
    {
      return FOnCreateApproximateObjectError;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnCreateApproximateObjectError(TBoldCreateApproximateObjectError Value)
    {
      FOnCreateApproximateObjectError = Value;
    }

    [Browsable(false)]
    public event TBoldCreateApproximateObjectError OnCreateApproximateObjectError
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { set_OnCreateApproximateObjectError(value); }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        if ((object) get_OnCreateApproximateObjectError() == (object) value)
          set_OnCreateApproximateObjectError(null);
      }
    }

    [Browsable(false)]
    public int TransactionNesting
    {
      get { return FTransactionNesting; }
    }

    [Browsable(false)]
    public Elrevia.Eco.Services.IExtentService ExtentService
    {
      get { return FExtentHandler as Elrevia.Eco.Services.IExtentService; }
    }

    [Browsable(false)]
    public Elrevia.Eco.Services.IDirtyListService DirtyListService
    {
      get { return FDirtyListHandler as Elrevia.Eco.Services.IDirtyListService; }
    }

    [Browsable(false)]
    public Elrevia.Eco.Services.IVariableFactoryService VariableFactoryService
    {
      // Comes from the type info, so every system built on the same type info returns the same
      // service.
      get { return BoldSystemTypeInfo.VariableFactoryService; }
    }

    [Browsable(false)]
    public bool OptimisticLocking
    {
      get { return FOptimisticLocking; }
      set { FOptimisticLocking = value; }
    }

    /// <summary>
    /// True only for a reference controlled by a direct single link whose saved OrderNo differs
    /// from the controller's current OrderNo; the saved value's contents are cast to
    /// TBoldIdContents for that comparison.
    /// </summary>
    private static bool LinkOrderChanged(IBoldValue value, TBoldMember member)
    {
      return (member is TBoldObjectReference) &&
        ((member as TBoldObjectReference).GetController() is TBoldDirectSingleLinkController) &&
        (((TBoldIdContents) value.BoxedContent).OrderNo != ((member as TBoldObjectReference).GetController() as TBoldDirectSingleLinkController).OrderNo);
    }

    /// <summary>
    /// For each object with saved contents, the loaded object is looked up, the undo handler is
    /// given the saved object contents, and then each saved member that is stored in undo is
    /// reported when its current value differs from the saved one or its link order changed. An
    /// invalid saved value that holds an id is replaced by the value kept in the old-values space.
    /// Objects now deleted also report every valid member that is stored in undo, with its current
    /// contents.
    /// </summary>
    private static void BroadCastTransaction([In()] TBoldSystem system)
    {
      TBoldObjectIdList objectIds = new TBoldObjectIdList();
      TBoldIdContents idContents = null;
      system.FFreeStandingValueSpace.AllObjectIds(objectIds, false);
      for (int objectIndex = 0; objectIndex <= objectIds.Count - 1; objectIndex++)
      {
        TBoldFreeStandingObjectContents objectContents = system.FFreeStandingValueSpace.GetFSObjectContentsByObjectId(objectIds.get_ObjectIds(objectIndex));
        TBoldObject bo = system.Locators.BoldObjectByID(objectIds.get_ObjectIds(objectIndex));
        // Every saved id must still resolve to a loaded object, otherwise an assertion failure is
        // reported.
        if (bo == null)
          AssertionFailure(2368);
        // Compares the object's current persistence and existence states with the saved existence
        // state; a true result reports an assertion failure.
        bool isNew = (((bo.BoldPersistenceState == TBoldValuePersistenceState.bvpsCurrent) && (bo.BoldExistenceState == TBoldExistenceState.besExisting)) ||
                      ((bo.BoldPersistenceState == TBoldValuePersistenceState.bvpsModified) && (bo.BoldExistenceState == TBoldExistenceState.besDeleted))) &&
                     (objectContents.BoldExistenceState == TBoldExistenceState.besNotCreated);
        if (isNew)
          AssertionFailure(2375);
        system.UndoHandler.HandleObject(objectContents as IBoldObjectContents, isNew);
        for (int memberIndex = 0; memberIndex <= objectContents.MemberCount - 1; memberIndex++)
        {
          IBoldValue value = objectContents.get_ValueByIndex(memberIndex);
          if ((value != null) && bo[memberIndex] && bo.get_BoldMembers(memberIndex).StoreInUndo())
          {
            TBoldMember member = bo.get_BoldMembers(memberIndex);
            if (value.BoldPersistenceState == TBoldValuePersistenceState.bvpsInvalid)
            {
              if (value.BoxedContent is TBoldIdContents)
                idContents = (TBoldIdContents) value.BoxedContent;
              if ((idContents != null) && (idContents.Id != null))
                value = Unit.GetValueFromValueSpace(system.FFreeStandingOldValuesSpace as IBoldValueSpace, objectIds.get_ObjectIds(objectIndex), memberIndex);
            }
            if (value != null)
              if (!member.IsEqualToValue(value) || LinkOrderChanged(value, member))
                system.UndoHandler.HandleMember(objectContents as IBoldObjectContents, memberIndex, value);
          }
        }
        // For a deleted object, the contents it had at deletion are recorded so that an undo can
        // restore them.
        if (bo.BoldExistenceState == TBoldExistenceState.besDeleted)
        {
          for (int memberIndex = 0; memberIndex <= bo.BoldMemberCount - 1; memberIndex++)
          {
            if (bo[memberIndex] && bo.get_BoldMembers(memberIndex).StoreInUndo())
            {
              IBoldValue value = bo.get_BoldMembers(memberIndex)[TBoldDomainElementProxyMode.bdepContents];
              if (bo.get_BoldMembers(memberIndex).BoldPersistenceState != TBoldValuePersistenceState.bvpsInvalid)
                system.UndoHandler.HandleMember(objectContents as IBoldObjectContents, memberIndex, value);
            }
          }
        }
      }
    }

    /// <summary>
    /// The library routine takes an object by reference, so the field is copied into one, freed,
    /// and the result, cast back to T, is written into the field.
    /// </summary>
    private static void FreeAndNil<T>(ref T field) where T : class
    {
      object obj = field;
      Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref obj);
      field = obj as T;
    }

    private static void AssertionFailure(int line)
    {
      // Reports the assertion with SourceFileName and the given number.
      Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", SourceFileName, line);
    }

    private static string LoadResString(System.Type unitType, string resourceName)
    {
      // Looks up a resource string by the type of the unit that owns it and the resource name.
      return Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(unitType, resourceName);
    }

    private string SelfClassName()
    {
      // Resolves the runtime class through oe so that exception messages can name this system's
      // class.
      return TBoldFlaggedObject.ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as TBoldSystem.oe);
    }
  }
}
