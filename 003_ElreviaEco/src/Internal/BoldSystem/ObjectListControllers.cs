/*
 * Keeps the ordered object locators behind an object list and turns element-level list calls into
 * locator operations. The abstract base checks that every element is a TBoldObject and forwards
 * its locator to abstract locator methods. TBoldObjectListController stores the locators, wraps
 * each edit in StartModify/EndModify, and signals Changed. It can also subscribe to object removal
 * so that deleted objects leave the list. TBoldClassListController holds all objects of one class
 * and its subclasses, fills itself from a superclass list, storage or memory, and passes add and
 * delete notices up the superclass chain. It also caches lists for past times, which are marked by
 * fTime.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security.Policy;
using System.Security.Permissions;
namespace Elrevia.Eco.Internal.BoldSystem {
    public abstract partial class TBoldAbstractObjectListController : TBoldListController {
        /// <summary>
        /// Controllers derived from this base keep only locators, and objects are loaded on demand
        /// when an element is read.
        /// </summary>
        public TBoldAbstractObjectListController(TBoldList OwningList) : base(OwningList) {
        }
        protected internal abstract TBoldMember_Proxy GetProxyObject(BoldDomainElement.TBoldDomainElementProxyMode Mode);
        public abstract void AddLocator(TBoldObjectLocator Element);
        public abstract TBoldObjectLocator GetLocator(int index);
        public abstract TBoldObjectLocator GetLocatorByQualifiersAndSubscribe(ObjectRepresentation.IElement[] MemberList, Subscription.SubscriberPair SubscriberBlock);
        public abstract bool IncludesLocator(TBoldObjectLocator Item);
        public abstract int IndexOfLocator(TBoldObjectLocator Item);
        public abstract void InsertLocator(int index, TBoldObjectLocator Element);
        public abstract void MakeDbCurrent();
        public abstract void SetLocator(int index, TBoldObjectLocator Value);
        /// <summary>
        /// Asserts that the owning list really is a TBoldObjectList; OwningObjectList and the
        /// qualifier and subscription code depend on this cast.
        /// </summary>
        protected internal TBoldObjectList GetObjectList() {
            if (this.OwningList as TBoldObjectList == null) Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", @"C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldSystem.pas", 6788);
            return this.OwningList as TBoldObjectList;
        }
        protected internal TBoldObjectList OwningObjectList  { get { return GetObjectList(); }}
        protected internal virtual void PrepareClear() {
        }
        /// <summary>
        /// Element-level adds are only valid for TBoldObject values; the object's locator is what
        /// actually goes into the list.
        /// </summary>
        public override void AddElement(BoldElements.TBoldElement Element) {
            if (!(Element is TBoldObject)) Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", @"C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldSystem.pas", 6756);
            this.AddLocator((Element as TBoldObject).BoldObjectLocator);
        }
        /// <summary>
        /// Lists for past times are not supported here, so this throws an internal error naming the
        /// controller class; callers can check HandlesAtTime first.
        /// </summary>
        public virtual TBoldMember AtTime(int Time) {
            throw new BoldDefs.EBoldInternal(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sAtTimeNotHandled"), new object[]{TBoldAbstractController.ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as qn)}, default(BoldDefs.afv));
        }
        /// <summary>
        /// EnsureBoldObject is called before the object is read, so a locator whose object is not
        /// yet loaded still returns a live object instead of an empty reference.
        /// </summary>
        public override BoldElements.TBoldElement GetElement(int index) {
            TBoldObjectLocator tempLocator1 = this.GetLocator(index);
            tempLocator1.EnsureBoldObject();
            return tempLocator1.BoldObject;
        }
        public virtual bool HandlesAtTime() {
            return false;
        }
        public override bool IncludesElement(BoldElements.TBoldElement Item) {
            if (!(Item is TBoldObject)) Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", @"C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldSystem.pas", 6799);
            return this.IncludesLocator((Item as TBoldObject).BoldObjectLocator);
        }
        public override int IndexOfElement(BoldElements.TBoldElement Item) {
            if (!(Item is TBoldObject)) Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", @"C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldSystem.pas", 6805);
            return this.IndexOfLocator((Item as TBoldObject).BoldObjectLocator);
        }
        public override void InsertElement(int index, BoldElements.TBoldElement Element) {
            if (!(Element is TBoldObject)) Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", @"C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldSystem.pas", 6811);
            this.InsertLocator(index, (Element as TBoldObject).BoldObjectLocator);
        }
        public override void SetElement(int index, BoldElements.TBoldElement Value) {
            if (!(Value is TBoldObject)) Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", @"C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldSystem.pas", 6822);
            this.SetLocator(index, (Value as TBoldObject).BoldObjectLocator);
        }
        public virtual void FreeContent() {
        }
        /// <summary>
        /// Works from the last index down to 0, so removing an item never shifts the items still to
        /// be visited. With Count 3 it removes indices 2, 1 and 0. RemoveByIndex is virtual, so in
        /// a class list each call deletes the object.
        /// </summary>
        public virtual void Clear() {
            {
                int tempInt1 = this.Count - 1;
                if (tempInt1 >= 0) {
                    int i = tempInt1;
                    do {
                        this.RemoveByIndex(i);
                        i--;
                    }
                    while (!(i == -1));
                }
            }
        }
    }
}
namespace Elrevia.Eco.Internal.BoldObjectListControllers {
    public partial class TBoldObjectListController : Elrevia.Eco.Internal.BoldSystem.TBoldAbstractObjectListController, IDisposable {
        /// <summary>
        /// Each controller owns its own locator list and deleted-object adapter; Dispose releases
        /// both.
        /// </summary>
        public TBoldObjectListController(BoldSystem.TBoldObjectList OwningList) : base(OwningList) {
            this.fLocatorList = new BoldEcoSpaceLists.TBoldObjectLocatorList();
            this.fDeletedAdapter = new TBoldObjectDeletedAdapter(this);
        }
        [Browsable(false)]
        public BoldEcoSpaceLists.TBoldObjectLocatorList LocatorList  { get { return this.GetLocatorList(); }}
        /// <summary>
        /// Walks backwards and drops every locator that belongs to system f, so the indices still
        /// to be visited stay valid. InternalRemoveByIndex skips the StartModify check.
        /// </summary>
        static void RemoveLocatorsInSystem([In] TBoldObjectListController e, BoldSystem.TBoldSystem f)
        {
            {
                int tempInt1 = e.Count - 1;
                if (tempInt1 >= 0) {
                    int i = tempInt1;
                    do {
                        if (Object.Equals(e.LocatorList[i].BoldSystem, f)) e.InternalRemoveByIndex(i);
                        i--;
                    }
                    while (!(i == -1));
                }
            }
        }
        /// <summary>
        /// Declared with the attribute-index list type, which GetLocatorList casts back to the
        /// locator list type, and which GetLocatorByQualifiersAndSubscribe uses directly for
        /// qualifier lookups.
        /// </summary>
        internal Elrevia.Eco.Internal.BoldEcoSpaceLists.TBoldObjectAttributeIndexList fLocatorList;
        /// <summary>
        /// Receives object-removed notices for the classes of locators added while
        /// SubscribeToObjectsInList is set; it becomes null after Dispose.
        /// </summary>
        internal TBoldObjectDeletedAdapter fDeletedAdapter;
        /// <summary>
        /// Set once Dispose has run, so a second Dispose call does nothing; the subclass checks it
        /// too.
        /// </summary>
        protected internal bool Disposed_;
        /// <summary>
        /// Removes the object's locator only when it is present, and signals Changed only in that
        /// case. An object not in the list causes no change notice.
        /// </summary>
        internal void RemoveDeletedObject(ObjectRepresentation.IObject e)
        {
            Elrevia.Eco.Internal.BoldSystem.TBoldObjectLocator tempLocator1 = (e as Elrevia.Eco.Internal.BoldSystem.IInternalObjectAccess).GetInternalLocator();
            if (this.LocatorList.get_LocatorInList(tempLocator1)) {
                this.LocatorList.Remove(tempLocator1);
                this.Changed();
            }
        }
        internal BoldEcoSpaceLists.TBoldObjectLocatorList GetLocatorList()
        {
            return this.fLocatorList as BoldEcoSpaceLists.TBoldObjectLocatorList;
        }
        /// <summary>
        /// Removes by index without the StartModify/EndModify guard; the guarded path is
        /// RemoveByIndex, which calls this.
        /// </summary>
        internal void InternalRemoveByIndex(int e)
        {
            BoldSystem.TBoldObjectLocator tempLocator1 = this.LocatorList[e];
            this.LocatorList.RemoveByIndex(e);
            this.Changed();
        }
        protected internal override BoldSystem.TBoldMember_Proxy GetProxyObject(BoldDomainElement.TBoldDomainElementProxyMode Mode)
        {
            return new TBoldObjectList_Proxy(this.OwningMember, Mode);
        }
        /// <summary>
        /// Subscribes only when the owning list asks for it. The subscription is made for the
        /// object's UML class in the locator's own system, using the shared deleted adapter.
        /// </summary>
        protected internal virtual void SubscribeToObjectDeleted(BoldSystem.TBoldObjectLocator Locator) {
            if (this.OwningObjectList.SubscribeToObjectsInList) Locator.BoldSystem.ExtentService.SubscribeToObjectRemoved(this.fDeletedAdapter as Subscription.ISubscriber, Locator.AsIObject().UmlClass);
        }
        /// <summary>
        /// Frees the locator list, then deactivates and drops the adapter, so no further removal
        /// notices reach a disposed controller.
        /// </summary>
        public virtual void Dispose() {
            if (!this.Disposed_) {
                object tempqz1 = this.fLocatorList;
                Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref tempqz1);
                this.fLocatorList = tempqz1 as BoldEcoSpaceLists.TBoldObjectAttributeIndexList;
                this.fDeletedAdapter.Deactivate();
                this.fDeletedAdapter = null;
                this.Disposed_ = true;
            }
        }
        /// <summary>
        /// If StartModify refuses the change, the last failure is raised for the owning list under
        /// the name "AddLocator". EndModify sits in finally, so it runs even when adding,
        /// subscribing or Changed throws.
        /// </summary>
        public override void AddLocator(BoldSystem.TBoldObjectLocator Locator)
        {
            if (!this.StartModify()) Elrevia.Eco.Internal.BoldSystem.Unit.BoldRaiseLastFailure(this.OwningList, "AddLocator", "");
            try {
                this.LocatorList.Add(Locator);
                this.SubscribeToObjectDeleted(Locator);
                this.Changed();
            }
            finally {
                this.EndModify();
            }
        }
        /// <summary>
        /// Replaces the whole content with one locator per id, in the id list's order, creating
        /// locators for unknown ids. PreChange and Changed bracket the bulk update. Unlike
        /// AddLocator, this path makes no deletion subscriptions.
        /// </summary>
        public void SetContentFromIdList(Elrevia.Eco.Internal.BoldId.TBoldObjectIdList List) {
            this.PreChange();
            this.LocatorList.Clear();
            {
                int tempInt2 = List.Count - 1;
                int i;
                int tempInt5 = 0;
                if (tempInt2 >= tempInt5) {
                    tempInt2++;
                    i = tempInt5;
                    do {
                        this.LocatorList.Add(this.BoldSystem.get_EnsuredLocatorByID(List.get_ObjectIds(i)));
                        i++;
                    }
                    while (!(i == tempInt2));
                }
            }
            this.Changed();
        }
        /// <summary>
        /// Replaces the adapter with a fresh one after deactivating the old one, so earlier
        /// subscriptions stop and later SubscribeToObjectDeleted calls use the new adapter. After
        /// Dispose the adapter is null and nothing happens.
        /// </summary>
        public void DropSubscriptions() {
            if (this.fDeletedAdapter != null) {
                this.fDeletedAdapter.Deactivate();
                this.fDeletedAdapter = null;
                this.fDeletedAdapter = new TBoldObjectDeletedAdapter(this);
            }
        }
        /// <summary>
        /// Subscribes only for the first locator of each run of consecutive locators that share a
        /// BoldSystem. For systems A, A, B, A, it subscribes at indices 0, 2 and 3.
        /// </summary>
        public void Resubscribe() {
            int i;
            BoldSystem.TBoldObjectLocator tempLocator1 = null;
            BoldSystem.TBoldSystem previousSystem = null;
            {
                int tempInt8 = this.Count - 1;
                int tempInt9 = 0;
                if (tempInt8 >= tempInt9) {
                    tempInt8++;
                    i = tempInt9;
                    do {
                        tempLocator1 = this.LocatorList[i];
                        if (!Object.Equals(tempLocator1.BoldSystem, previousSystem)) {
                            this.SubscribeToObjectDeleted(this.LocatorList[i]);
                            previousSystem = tempLocator1.BoldSystem;
                        }
                        i++;
                    }
                    while (!(i == tempInt8));
                }
            }
        }
        public override int GetCount()
        {
            {
                return this.LocatorList.Count;
            }
        }
        public override BoldSystem.TBoldObjectLocator GetLocator(int index)
        {
            {
                return this.LocatorList[index];
            }
        }
        /// <summary>
        /// On the first call for a list without a member index, the role must be qualified. The
        /// contents are made current before the index is built over the role's qualifiers, so the
        /// index covers every element; an unqualified role throws instead. The lookup then runs on
        /// the index.
        /// </summary>
        public override BoldSystem.TBoldObjectLocator GetLocatorByQualifiersAndSubscribe(ObjectRepresentation.IElement[] MemberList, Subscription.SubscriberPair SubscriberBlock)
        {
            BoldEcoSpaceLists.TBoldObjectAttributeIndexList locatorList = this.fLocatorList;
            if (!this.LocatorList.HasMembersIndex) if ((this.OwningObjectList.BoldRoleRTInfo != null) && this.OwningObjectList.BoldRoleRTInfo.IsQualified) {
                this.OwningObjectList.EnsureContentsCurrent();
                this.LocatorList.InitMembersIndex(this.OwningObjectList, this.OwningObjectList.BoldRoleRTInfo.InternalQualifiers as Elrevia.Eco.UmlRt.IStructuralFeatureCollection);
            } else throw new BoldDefs.EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sRoleNotQualified"), new object[]{Elrevia.Eco.Internal.BoldSystem.TBoldAbstractController.ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as ra), "GetLocatorByQualifiersAndSubscribe"}, default(BoldDefs.afv));
            return (BoldSystem.TBoldObjectLocator)locatorList.GetLocatorByAttributesAndSubscribe(MemberList, SubscriberBlock);
        }
        public override bool IncludesLocator(BoldSystem.TBoldObjectLocator Locator)
        {
            {
                return this.LocatorList.get_LocatorInList(Locator);
            }
        }
        public override int IndexOfLocator(BoldSystem.TBoldObjectLocator Locator)
        {
            {
                return this.LocatorList.IndexOf(Locator);
            }
        }
        /// <summary>
        /// Follows the same guarded pattern as AddLocator: the locator is inserted at index,
        /// subscribed for deletion, and Changed is signalled inside StartModify/EndModify.
        /// </summary>
        public override void InsertLocator(int index, BoldSystem.TBoldObjectLocator Locator)
        {
            if (!this.StartModify()) Elrevia.Eco.Internal.BoldSystem.Unit.BoldRaiseLastFailure(this.OwningList, "InsertLocator", "");
            try {
                this.LocatorList.Insert(index, Locator);
                this.SubscribeToObjectDeleted(Locator);
                this.Changed();
            }
            finally {
                this.EndModify();
            }
        }
        /// <summary>
        /// A plain object list has nothing to load, so this is empty.
        /// </summary>
        public override void MakeDbCurrent()
        {
        }
        /// <summary>
        /// Reorders without subscribing, because the set of locators does not change.
        /// </summary>
        public override void Move(int CurrentIndex, int NewIndex)
        {
            if (!this.StartModify()) Elrevia.Eco.Internal.BoldSystem.Unit.BoldRaiseLastFailure(this.OwningList, "Move", "");
            try {
                this.LocatorList.Move(CurrentIndex, NewIndex);
                this.Changed();
            }
            finally {
                this.EndModify();
            }
        }
        public override void RemoveByIndex(int index)
        {
            if (!this.StartModify()) Elrevia.Eco.Internal.BoldSystem.Unit.BoldRaiseLastFailure(this.OwningList, "RemoveByIndex", "");
            try {
                this.InternalRemoveByIndex(index);
            }
            finally {
                this.EndModify();
            }
        }
        /// <summary>
        /// A null locator means the slot is removed rather than set to empty. Otherwise the slot is
        /// overwritten and the new locator is subscribed for deletion.
        /// </summary>
        public override void SetLocator(int index, BoldSystem.TBoldObjectLocator Locator)
        {
            if (!this.StartModify()) Elrevia.Eco.Internal.BoldSystem.Unit.BoldRaiseLastFailure(this.OwningList, "SetLocator", "");
            try {
                if (Locator == null) this.RemoveByIndex(index); else {
                    this.LocatorList[index] = Locator;
                    this.SubscribeToObjectDeleted(Locator);
                    this.Changed();
                }
            }
            finally {
                this.EndModify();
            }
        }
        /// <summary>
        /// Clears the locators directly, with no modify guard and no Changed notice.
        /// </summary>
        public override void FreeContent()
        {
            this.LocatorList.Clear();
        }
    }
    public partial class TBoldClassListController : TBoldObjectListController {
        /// <summary>
        /// fTime starts at Int32.MaxValue, which marks the current list. Lists created by AtTime
        /// get a different value and count as historic, and GetCurrentSuperList then returns null
        /// for them.
        /// </summary>
        public TBoldClassListController(BoldSystem.TBoldObjectList OwningList) : base(OwningList) {
            this.fTime = Int32.MaxValue;
            this.fObjectAddedPublisher = new Elrevia.Eco.Subscription.Publisher();
            this.fObjectRemovedPublisher = new Elrevia.Eco.Subscription.Publisher();
        }
        /// <summary>
        /// The time this list shows. Int32.MaxValue means current, and AtTime matches any other
        /// value against it.
        /// </summary>
        internal int fTime;
        /// <summary>
        /// Created lazily by GetHistoricLists. It holds the lists made by AtTime, and Dispose frees
        /// each one.
        /// </summary>
        internal ArrayList fHistoricLists;
        /// <summary>
        /// Notified by ObjectAdded and ObjectDeleted; subscribers are added through
        /// SubscribeToObjectAdded and SubscribeToObjectRemoved.
        /// </summary>
        internal Elrevia.Eco.Subscription.Publisher fObjectAddedPublisher;
        internal Elrevia.Eco.Subscription.Publisher fObjectRemovedPublisher;
        protected internal BoldSystemRT.TBoldClassTypeInfo ClassTypeInfo  { get { return GetClassTypeInfo(); }}
        internal ArrayList GetHistoricLists() {
            if (this.fHistoricLists == null) this.fHistoricLists = new ArrayList();
            return this.fHistoricLists;
        }
        /// <summary>
        /// Copies from a superclass list only the objects whose type is this class or one of its
        /// subclasses. For a Vehicle list holding a Car, a Truck and a SportsCar, a Car list
        /// receives the Car and the SportsCar.
        /// </summary>
        internal void AddMatchingObjects(BoldSystem.TBoldObjectList e)
        {
            {
                int tempInt10 = e.Count - 1;
                int i;
                int tempInt11 = 0;
                if (tempInt10 >= tempInt11) {
                    tempInt10++;
                    i = tempInt11;
                    do {
                        if (e[i].BoldClassTypeInfo.BoldIsA(this.ClassTypeInfo)) this.OwningList.Add(e[i]);
                        i++;
                    }
                    while (!(i == tempInt10));
                }
            }
        }
        /// <summary>
        /// Scans every locator in the system and keeps those whose object is loaded,
        /// non-persistent, existing and of this class or a subclass. This is how lists that are not
        /// backed by storage get their content.
        /// </summary>
        internal void AddTransientObjects() {
            BoldSystem.TBoldObjectLocator tempLocator2 = null;
            BoldSystem.TBoldLocatorListTraverser tempTBoldLocatorListTraverser1 = this.OwningList.BoldSystem.Locators.CreateTraverser();
            while (!tempTBoldLocatorListTraverser1.EndOfList) {
                tempLocator2 = tempTBoldLocatorListTraverser1.locator;
                if (((tempLocator2.BoldObject != null) && !tempLocator2.BoldObject.BoldPersistent) && (tempLocator2.BoldObject.BoldExistenceState == BoldValueSpaceInterfaces.TBoldExistenceState.besExisting) && tempLocator2.BoldObject.BoldClassTypeInfo.BoldIsA(this.ClassTypeInfo)) this.LocatorList.Add(tempLocator2);
                tempTBoldLocatorListTraverser1.Next();
            }
            tempTBoldLocatorListTraverser1.Free();
            Elrevia.Delphi.System.TObjectHelper.Free(tempTBoldLocatorListTraverser1);
        }
        /// <summary>
        /// Historic lists get no super list. The method walks up the superclasses, skipping each
        /// one whose class list's persistence state differs from the enum's default value, and
        /// returns the first ancestor list at the default state. It returns null when no ancestor
        /// qualifies.
        /// </summary>
        internal BoldSystem.TBoldObjectList GetCurrentSuperList()
        {
            if (this.fTime != Int32.MaxValue) return null;
            {
                BoldSystemRT.TBoldClassTypeInfo tempInfo3 = this.ClassTypeInfo.SuperClassTypeInfo;
                while ((tempInfo3 != null) && (this.OwningList.BoldSystem[tempInfo3.TopSortedIndex].BoldPersistenceState != default(BoldValueInterfaces.TBoldValuePersistenceState))) tempInfo3 = tempInfo3.SuperClassTypeInfo;
                if (tempInfo3 != null) return this.OwningList.BoldSystem[tempInfo3.TopSortedIndex]; else return null;
            }
        }
        internal ArrayList HistoricLists  { get { return this.GetHistoricLists(); }}
        /// <summary>
        /// Gives the id of the locator at index e without loading the object.
        /// </summary>
        internal BoldId.TBoldObjectId GetObjectIdByIndex(int e)
        {
            BoldSystem.TBoldObjectLocator tempLocator4 = this.LocatorList[e];
            return tempLocator4.BoldObjectID;
        }
        /// <summary>
        /// Works on a copy of e, or on an empty list when e is null, so the caller's list is not
        /// changed. In bdepPMIn mode the copy first loses ids of loaded deleted objects and then
        /// gains existing, modified dirty objects of this class and all transient ids. Locators
        /// whose id is not in the result are then removed, and missing ids are added. For content
        /// a, b, c and final ids b, d, it removes c and a, skips b and appends d, giving b, d.
        /// </summary>
        internal void UpdateContentFromIdList(Elrevia.Eco.Internal.BoldId.TBoldObjectIdList e, BoldDomainElement.TBoldDomainElementProxyMode f) {
            int i;
            Elrevia.Eco.Internal.BoldId.TBoldObjectIdList tempList1;
            if (e != null) tempList1 = e.Clone(); else tempList1 = new BoldId.TBoldObjectIdList();
            int tempInt12;
            if (f == BoldDomainElement.TBoldDomainElementProxyMode.bdepPMIn) {
                // Walks backwards so that RemoveByIndex on the copy does not skip the id after a
                // removed one.
                i = tempList1.Count - 1;
                BoldSystem.TBoldObject tempObject1 = null;
                BoldSystem.TBoldObjectLocator tempLocator6 = null;
                if (i >= 0) {
                    do {
                        tempLocator6 = this.BoldSystem.Locators[tempList1.get_ObjectIds(i)];
                        if (tempLocator6 != null && tempLocator6.BoldObject != null && tempLocator6.BoldObject.BoldExistenceState == BoldValueSpaceInterfaces.TBoldExistenceState.besDeleted) tempList1.RemoveByIndex(i);
                        i--;
                    }
                    while (!(i == -1));
                }
                {
                    int tempInt13 = ((ObjectRepresentation.IObjectContainer)this.BoldSystem.DirtyListService.AllDirtyObjects()).Count - 1;
                    int tempInt14 = 0;
                    if (tempInt13 >= tempInt14) {
                        tempInt13++;
                        i = tempInt14;
                        do {
                            tempObject1 = (this.BoldSystem.DirtyListService.AllDirtyObjects()[i] as BoldSystem.IInternalObjectAccess).GetInternalLocator().EnsuredBoldObject;
                            if (tempObject1.BoldClassTypeInfo.BoldIsA(this.ClassTypeInfo) && tempObject1.BoldExistenceState == BoldValueSpaceInterfaces.TBoldExistenceState.besExisting && tempObject1.BoldPersistenceState == BoldValueInterfaces.TBoldValuePersistenceState.bvpsModified) tempList1.Add(tempObject1.BoldObjectLocator.BoldObjectID);
                            i++;
                        }
                        while (!(i == tempInt13));
                    }
                }
                AddTransientIds(this, tempList1);
            }
            i = this.GetCount() - 1;
            if (i >= 0) {
                do {
                    // Uses LocatorList.RemoveByIndex directly, because this class's RemoveByIndex
                    // would delete the object itself.
                    if (!tempList1.get_IdInList(this.GetLocator(i).BoldObjectID)) this.LocatorList.RemoveByIndex(i);
                    i--;
                }
                while (!(i == -1));
            }
            {
                tempInt12 = tempList1.Count - 1;
                int tempInt15 = 0;
                if (tempInt12 >= tempInt15) {
                    tempInt12++;
                    i = tempInt15;
                    do {
                        AddLocatorById(this, tempList1.get_ObjectIds(i));
                        i++;
                    }
                    while (!(i == tempInt12));
                }
            }
        }
        /// <summary>
        /// The class comes from the owning list's type: its element type must be a class type.
        /// </summary>
        protected internal BoldSystemRT.TBoldClassTypeInfo GetClassTypeInfo()
        {
            BoldSystemRT.TBoldListTypeInfo tempInfo5 = this.OwningList.BoldType as BoldSystemRT.TBoldListTypeInfo;
            return tempInfo5.ListElementTypeInfo as BoldSystemRT.TBoldClassTypeInfo;
        }
        /// <summary>
        /// Left empty on purpose: class lists do not subscribe per locator. Their deletion handling
        /// goes through ObjectDeleted and the superclass chain.
        /// </summary>
        protected internal override void SubscribeToObjectDeleted(Elrevia.Eco.Internal.BoldSystem.TBoldObjectLocator Locator) {
        }
        protected internal override BoldSystem.TBoldMember_Proxy GetProxyObject(BoldDomainElement.TBoldDomainElementProxyMode Mode)
        {
            return new TBoldClassList_Proxy(this.OwningMember, Mode);
        }
        /// <summary>
        /// base.Dispose sets Disposed_, and the historic lists are freed afterwards inside the same
        /// first-call check.
        /// </summary>
        public override void Dispose() {
            if (!this.Disposed_) {
                base.Dispose();
                if (this.fHistoricLists != null) {
                    {
                        int tempInt16 = this.fHistoricLists.Count - 1;
                        int i;
                        int tempInt17 = 0;
                        if (tempInt16 >= tempInt17) {
                            tempInt16++;
                            i = tempInt17;
                            do {
                                Elrevia.Delphi.System.TObjectHelper.Free(this.fHistoricLists[i]);
                                i++;
                            }
                            while (!(i == tempInt16));
                        }
                    }
                }
                object historicLists = this.fHistoricLists;
                Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref historicLists);
                this.fHistoricLists = historicLists as ArrayList;
                this.Disposed_ = true;
            }
        }
        /// <summary>
        /// Finds the superclass's list in the system by its TopSortedIndex and returns that list's
        /// controller; it returns null for a class with no superclass.
        /// </summary>
        public TBoldClassListController GetSuperController() {
            BoldSystemRT.TBoldClassTypeInfo tempInfo6 = this.ClassTypeInfo.SuperClassTypeInfo;
            if (tempInfo6 != null) {
                Elrevia.Eco.Internal.BoldSystem.TBoldObjectList tempList2 = this.BoldSystem[tempInfo6.TopSortedIndex];
                return Elrevia.Eco.Internal.BoldSystem.TBoldAbstractController.GetControllerForMember(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as rn, tempList2) as TBoldClassListController;
            }
             else return null;
        }
        /// <summary>
        /// Passes the notice to the superclass controller first, so the object reaches every
        /// ancestor's list. The locator is added only while this list's state is not invalid, but
        /// subscribers are notified either way.
        /// </summary>
        public void ObjectAdded(ObjectRepresentation.IObject BoldObject) {
            TBoldClassListController tempListControl1 = this.GetSuperController();
            if (tempListControl1 != null) tempListControl1.ObjectAdded(BoldObject);
            BoldSystem.TBoldObjectLocator tempLocator7 = (BoldObject as BoldSystem.IInternalObjectAccess).GetInternalLocator();
            if (this.OwningList.BoldPersistenceState != BoldValueInterfaces.TBoldValuePersistenceState.bvpsInvalid) this.AddLocator(tempLocator7);
            this.fObjectAddedPublisher.Send(this.OwningList, new ObjectRepresentation.ElementChangedEventArgs(tempLocator7 as ObjectRepresentation.IElement));
        }
        /// <summary>
        /// After passing the notice upwards, a list that is not invalid removes the locator when
        /// both the class and the system are persistent. Otherwise the whole list is invalidated,
        /// so it is rebuilt later. The removed-object notice is sent in every case.
        /// </summary>
        public void ObjectDeleted(ObjectRepresentation.IObject BoldObject) {
            TBoldClassListController tempListControl2 = this.GetSuperController();
            if (tempListControl2 != null) tempListControl2.ObjectDeleted(BoldObject);
            BoldSystem.TBoldObjectLocator tempLocator8 = (BoldObject as BoldSystem.IInternalObjectAccess).GetInternalLocator();
            if (this.OwningList.BoldPersistenceState != BoldValueInterfaces.TBoldValuePersistenceState.bvpsInvalid) if (this.ClassTypeInfo.Persistent && this.OwningList.BoldSystem.BoldPersistent) {
                LocatorList.Remove((BoldObject as BoldSystem.IInternalObjectAccess).GetInternalLocator());
                this.Changed();
            } else this.OwningList.Invalidate(); this.fObjectRemovedPublisher.Send(this.OwningList, new ObjectRepresentation.ElementChangedEventArgs(tempLocator8 as ObjectRepresentation.IElement));
        }
        /// <summary>
        /// Nothing changes at this level; the notice only travels up the superclass chain.
        /// </summary>
        public void ObjectFetched(ObjectRepresentation.IObject BoldObject) {
            TBoldClassListController tempListControl3 = this.GetSuperController();
            if (tempListControl3 != null) tempListControl3.ObjectFetched(BoldObject);
        }
        /// <summary>
        /// Like ObjectFetched, this only passes the notice to the superclass controller.
        /// </summary>
        public void ObjectUnLoaded(ObjectRepresentation.IObject BoldObject) {
            TBoldClassListController tempListControl5 = this.GetSuperController();
            if (tempListControl5 != null) tempListControl5.ObjectUnLoaded(BoldObject);
        }
        public void SubscribeToObjectAdded(Subscription.ISubscriber Subscriber) {
            this.fObjectAddedPublisher.AddSubscription(Subscriber);
        }
        public void SubscribeToObjectRemoved(Subscription.ISubscriber Subscriber) {
            this.fObjectRemovedPublisher.AddSubscription(Subscriber);
        }
        /// <summary>
        /// Int32.MaxValue returns the system's current list for this class. For any other time, the
        /// cached historic list with a matching fTime is returned; when several match, the last one
        /// wins. If none exists, a new list is created, stamped with the time through its
        /// controller, and cached. Asking twice for time 5 creates one list and then reuses it.
        /// </summary>
        public override BoldSystem.TBoldMember AtTime(int Time) {
            int i;
            BoldSystem.TBoldMember tempMember1;
            if (Time == Int32.MaxValue) tempMember1 = this.BoldSystem[((this.OwningList.BoldType as BoldSystemRT.TBoldListTypeInfo).ListElementTypeInfo as BoldSystemRT.TBoldClassTypeInfo).TopSortedIndex]; else {
                tempMember1 = null;
                {
                    int tempInt18 = this.HistoricLists.Count - 1;
                    int tempInt19 = 0;
                    if (tempInt18 >= tempInt19) {
                        tempInt18++;
                        i = tempInt19;
                        do {
                            if ((Elrevia.Eco.Internal.BoldSystem.TBoldAbstractController.GetControllerForMember(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as rn, this.HistoricLists[i] as BoldSystem.TBoldObjectList) as TBoldClassListController).fTime == Time) tempMember1 = this.HistoricLists[i] as BoldSystem.TBoldObjectList;
                            i++;
                        }
                        while (!(i == tempInt18));
                    }
                }
                if (tempMember1 == null) {
                    tempMember1 = new BoldSystem.TBoldObjectList(this.BoldSystem, this.OwningList.BoldType as BoldSystemRT.TBoldListTypeInfo, default(BoldSystem.TBoldSystemMarkerC));
                    (Elrevia.Eco.Internal.BoldSystem.TBoldAbstractController.GetControllerForMember(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as rn, tempMember1) as TBoldClassListController).fTime = Time;
                    this.HistoricLists.Add(tempMember1);
                }
            }
            return tempMember1;
        }
        public override bool HandlesAtTime() {
            return true;
        }
        /// <summary>
        /// Persistent classes are filled from a current superclass list when one exists, and from
        /// storage otherwise, and the list is then marked current. Transient cases are filled from
        /// memory and the list is marked transient.
        /// </summary>
        public override void MakeDbCurrent() {
            // fTime is passed when fetching, so a historic list is fetched for its own time, while
            // a current list reuses an already current superclass list when one is found.
            if (this.ClassTypeInfo.Persistent && this.OwningList.BoldSystem.BoldPersistent) {
                BoldSystem.TBoldObjectList tempList3 = null;
                tempList3 = this.GetCurrentSuperList();
                if (tempList3 != null) this.AddMatchingObjects(tempList3); else this.DbFetchClassForMember(this.ClassTypeInfo, this.fTime);
                this.OwningList.BoldPersistenceState = BoldValueInterfaces.TBoldValuePersistenceState.bvpsCurrent;
            } else { this.AddTransientObjects(); this.OwningList.BoldPersistenceState = BoldValueInterfaces.TBoldValuePersistenceState.bvpsTransient; }
        }
        /// <summary>
        /// Removing an item from a class list deletes the object itself. Clear from the base class
        /// therefore deletes every object of the class.
        /// </summary>
        public override void RemoveByIndex(int index)
        {
            LocatorList[index].EnsuredBoldObject.Delete();
        }
        /// <summary>
        /// Does nothing when the locator is already present, so repeated ids produce no duplicates
        /// and no extra change notices.
        /// </summary>
        static void AddLocatorIfMissing([In] TBoldClassListController e, BoldSystem.TBoldObjectLocator f)
        {
            if (f == null) Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", @"C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldObjectListControllers.pas", 527);
            if (!e.IncludesLocator(f)) {
                e.PreChange();
                e.LocatorList.Add(f);
                e.Changed();
            }
        }
        /// <summary>
        /// Creates the locator when the id is not yet known, then adds it only if it is missing.
        /// </summary>
        static void AddLocatorById([In] TBoldClassListController e, Elrevia.Eco.Internal.BoldId.TBoldObjectId f)
        {
            AddLocatorIfMissing(e, e.BoldSystem.get_EnsuredLocatorByID(f));
        }
        /// <summary>
        /// Adds the id of every loaded, non-persistent object of this class or a subclass. Unlike
        /// AddTransientObjects, the existence state is not checked here.
        /// </summary>
        static void AddTransientIds([In] TBoldClassListController e, Elrevia.Eco.Internal.BoldId.TBoldObjectIdList f)
        {
            BoldSystem.TBoldObjectLocator tempLocator9 = null;
            BoldSystem.TBoldLocatorListTraverser tempTBoldLocatorListTraverser2 = e.OwningList.BoldSystem.Locators.CreateTraverser();
            while (!tempTBoldLocatorListTraverser2.EndOfList) {
                tempLocator9 = tempTBoldLocatorListTraverser2.locator;
                if (((tempLocator9.BoldObject != null) && !tempLocator9.BoldObject.BoldPersistent) && tempLocator9.BoldObject.BoldClassTypeInfo.BoldIsA(e.ClassTypeInfo)) f.Add(tempLocator9.BoldObjectID);
                tempTBoldLocatorListTraverser2.Next();
            }
            tempTBoldLocatorListTraverser2.Free();
            Elrevia.Delphi.System.TObjectHelper.Free(tempTBoldLocatorListTraverser2);
        }
    }
}
