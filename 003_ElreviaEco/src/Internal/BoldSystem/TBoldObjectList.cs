/*
 * Keeps an ordered list of object locators and exposes it through the public collection and
 * object-list interfaces as well as through typed object and locator accessors. Interface calls
 * turn each IObject into a locator and pass it to the locator methods, so membership and position
 * are compared by locator. Those methods bring the contents up to date, check readability or
 * element type through the last-failure mechanism, and then hand storage work to the list
 * controller that InitializeMember picks for the list's role. The ShouldAdd/ShouldInsert/ShouldSet
 * helpers decide what happens to a locator that is already in the list: it is skipped on add and
 * moved on insert or set. Two bits of the inherited element flags hold the Adjusted and
 * subscribe-to-objects settings.
 */
using System;
using System.Collections;
using System.Data.Common;
using System.Runtime.Versioning;

using Elrevia.Eco;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldObjectListControllers;
using Elrevia.Eco.Internal.BORepresentationConst;
using Elrevia.Eco.Internal.BoldLinks;
using Elrevia.Eco.ObjectImplementation;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldSystem
{
    public partial class TBoldObjectList : TBoldList, IObjectList, IElementCollection, IInternalVersioned, IElement, IObjectContainer {
        /// <summary>
        /// Bit masks for the inherited element flags: 1024 backs Adjusted and 2048 backs
        /// SubscribeToObjectsInList, so the two settings are stored independently.
        /// </summary>
        private const int ElementFlagAdjusted = 1024;
        private const int ElementFlagSubscribeToObjectsInList = 2048;

        /// <summary>
        /// Returns this list itself through the collection interface, not a copy, so writes through
        /// the result change this list.
        /// </summary>
        public override Elrevia.Eco.ObjectRepresentation.IElementCollection GetAsCollection() => (object)this as Elrevia.Eco.ObjectRepresentation.IElementCollection;

        /// <summary>
        /// Reads go through get_Locators, so the content refresh and read check in GetLocatorAt
        /// apply. Writes reject non-object elements before set_Item converts the value to a
        /// locator.
        /// </summary>
        Elrevia.Eco.ObjectRepresentation.IElement Eco.ObjectRepresentation.IElementCollection.this[int index] {
            get {
                return (object)get_Locators(index) as Elrevia.Eco.ObjectRepresentation.IObject;
            }
            set {
                EnsureIsObject(value);
                set_Item(index, value as Elrevia.Eco.ObjectRepresentation.IObject);
            }
        }

        /// <summary>
        /// Non-objects are rejected first. Objects then take the IObjectList add path, where a null
        /// locator or a duplicate can be skipped without an error.
        /// </summary>
        public void IElementCollection_Add(Elrevia.Eco.ObjectRepresentation.IElement value) {
            EnsureIsObject(value);
            this.IObjectList_Add(value as Elrevia.Eco.ObjectRepresentation.IObject);
        }

        void Eco.ObjectRepresentation.IElementCollection.Add(Elrevia.Eco.ObjectRepresentation.IElement value) => this.IElementCollection_Add(value);

        /// <summary>
        /// A non-object element gives false without searching the list. The value is dereferenced
        /// directly, so a null value raises NullReferenceException here.
        /// </summary>
        public bool Contains(Elrevia.Eco.ObjectRepresentation.IElement value) {
            return (value.ContentType == Elrevia.Eco.ObjectRepresentation.ContentType.Object && this.IObjectList_Contains(value as Elrevia.Eco.ObjectRepresentation.IObject));
        }

        /// <summary>
        /// Null or non-object elements give -1, the usual not-found index, without reaching the
        /// controller.
        /// </summary>
        public int IElementCollection_IndexOf(Elrevia.Eco.ObjectRepresentation.IElement value) {
            if (value != null && value.ContentType == Elrevia.Eco.ObjectRepresentation.ContentType.Object)
                return this.IObjectList_IndexOf(value as Elrevia.Eco.ObjectRepresentation.IObject);
            else
                return -1;
        }

        int Eco.ObjectRepresentation.IElementCollection.IndexOf(Elrevia.Eco.ObjectRepresentation.IElement value) => this.IElementCollection_IndexOf(value);

        /// <summary>
        /// Takes the same path as Add, except that a locator already in the list may be moved to
        /// index instead of being inserted again.
        /// </summary>
        public void IElementCollection_Insert(int index, Elrevia.Eco.ObjectRepresentation.IElement value) {
            EnsureIsObject(value);
            this.IObjectList_Insert(index, value as Elrevia.Eco.ObjectRepresentation.IObject);
        }

        void Eco.ObjectRepresentation.IElementCollection.Insert(int index, Elrevia.Eco.ObjectRepresentation.IElement value) => this.IElementCollection_Insert(index, value);

        /// <summary>
        /// Non-object elements are ignored without an error. Objects are removed through their
        /// index, so the mutability and CanRemove checks in RemoveByIndex apply.
        /// </summary>
        public void Remove(Elrevia.Eco.ObjectRepresentation.IElement value) {
            if (value.ContentType == Elrevia.Eco.ObjectRepresentation.ContentType.Object)
                this.IObjectList_Remove(value as Elrevia.Eco.ObjectRepresentation.IObject);
        }

        Elrevia.Eco.UmlRt.ICollectionType Eco.ObjectRepresentation.IElementCollection.UmlCollectionType => (TBoldListTypeInfo)BoldType as ICollectionType;

        /// <summary>
        /// Backs the Count of both the element-collection and object-container interfaces, so both
        /// always report the same number.
        /// </summary>
        public int get_Count() => base.Count;
        int IElementCollection.Count { get { return get_Count(); } }
        int IObjectContainer.Count { get { return get_Count(); } }

        /// <summary>
        /// Yields the list's element class; if the element type info is not a class type info, the
        /// as-casts give null.
        /// </summary>
        public Elrevia.Eco.UmlRt.IClass get_UmlClass() => (BoldType as TBoldListTypeInfo).ListElementTypeInfo as TBoldClassTypeInfo as IClass;
        Elrevia.Eco.UmlRt.IClass IObjectContainer.UmlClass { get { return get_UmlClass(); } }

        public Elrevia.Eco.ObjectRepresentation.IObject get_Item(int index) => (object)get_Locators(index) as Elrevia.Eco.ObjectRepresentation.IObject;

        /// <summary>
        /// SetLocatorAt may move an existing occurrence to index instead of overwriting, depending
        /// on ShouldSetLocator.
        /// </summary>
        public void set_Item(int index, Elrevia.Eco.ObjectRepresentation.IObject Value) => SetLocatorAt(index, TBoldSystemUtils.LocatorForIObject(Value));
        Elrevia.Eco.ObjectRepresentation.IObject IObjectList.this[int index] { get { return get_Item(index); } set { set_Item(index, value); } }

        /// <summary>
        /// RemoveDeletedObjects is another name for SubscribeToObjectsInList, so setting it throws
        /// unless the list uses exactly TBoldObjectListController.
        /// </summary>
        public bool get_RemoveDeletedObjects() => SubscribeToObjectsInList;

        public void set_RemoveDeletedObjects(bool value) => SubscribeToObjectsInList = value;
        bool IObjectList.RemoveDeletedObjects { get { return get_RemoveDeletedObjects(); } set { set_RemoveDeletedObjects(value); } }

        public void IObjectList_Add(Elrevia.Eco.ObjectRepresentation.IObject value) => AddLocator(TBoldSystemUtils.LocatorForIObject(value));

        void Eco.ObjectRepresentation.IObjectList.Add(Elrevia.Eco.ObjectRepresentation.IObject value) => this.IObjectList_Add(value);

        public bool IObjectList_Contains(Elrevia.Eco.ObjectRepresentation.IObject value) => LocatorInList(TBoldSystemUtils.LocatorForIObject(value));

        bool Eco.ObjectRepresentation.IObjectList.Contains(Elrevia.Eco.ObjectRepresentation.IObject value) => this.IObjectList_Contains(value);

        public int IObjectList_IndexOf(Elrevia.Eco.ObjectRepresentation.IObject value) => IndexOfLocator(TBoldSystemUtils.LocatorForIObject(value));

        int Eco.ObjectRepresentation.IObjectList.IndexOf(Elrevia.Eco.ObjectRepresentation.IObject value) => this.IObjectList_IndexOf(value);

        public void IObjectList_Insert(int index, Elrevia.Eco.ObjectRepresentation.IObject value) => InsertLocator(index, TBoldSystemUtils.LocatorForIObject(value));

        void Eco.ObjectRepresentation.IObjectList.Insert(int index, Elrevia.Eco.ObjectRepresentation.IObject value) => this.IObjectList_Insert(index, value);

        /// <summary>
        /// The locator's index is looked up first, so the removal passes the same mutability and
        /// CanRemove checks as removal by index.
        /// </summary>
        public void IObjectList_Remove(Elrevia.Eco.ObjectRepresentation.IObject value) => RemoveByIndex(IndexOfLocator(TBoldSystemUtils.LocatorForIObject(value)));

        void Eco.ObjectRepresentation.IObjectList.Remove(Elrevia.Eco.ObjectRepresentation.IObject value) => this.IObjectList_Remove(value);

        public void RemoveAt(int index) => RemoveByIndex(index);

        void Eco.ObjectRepresentation.IElementCollection.RemoveAt(int index) => this.RemoveAt(index);

        void Eco.ObjectRepresentation.IObjectList.RemoveAt(int index) => this.RemoveAt(index);

        /// <summary>
        /// The first object's system fetches the named member for the whole list in one call. An
        /// empty list does nothing, because it has no object from which to reach a system.
        /// </summary>
        public void EnsureRelatedObjects(string MemberName) {
            if (base.Count > 0)
                this[0].BoldSystem.FetchLinksWithObjects(this, MemberName);
        }

        /// <summary>
        /// Reporting Collection is what makes EnsureIsObject reject a list given as an element of
        /// another list.
        /// </summary>
        public override ContentType get_ContentType() => ContentType.Collection;
        ContentType IElement.ContentType { get { return get_ContentType(); } }

        /// <summary>
        /// Equal only when the other element is also an object list with the same count and equal
        /// locators at every index, so order matters: [A,B] does not equal [B,A]. After the first
        /// mismatch the &amp;&amp; stops evaluating the remaining comparisons, but the loop still
        /// runs to the end.
        /// </summary>
        public override bool IsEqual(IElement Element) {
            bool Result = ((Element as IInternalElementAccess).GetInternalElement() is TBoldObjectList);
            if (Result) {
                TBoldObjectList TypedElement = (TBoldObjectList)((Element as IInternalElementAccess).GetInternalElement());
                Result = (TypedElement.Count == base.Count);
                if (Result) {
                    int vHigh1 = base.Count - 1;
                    for (int vIndex1 = 0; vIndex1 <= vHigh1; vIndex1++) {
                        Result = Result && (Object.Equals(TypedElement.get_Locators(vIndex1), get_Locators(vIndex1)));
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Succeeds only for collection classifiers whose element type is this list's element class
        /// or one of its ancestors. For example, a list typed Dog converts to a collection of
        /// Animal but not to a collection of Cat. Any other case ends in EBoldBadConvertion, which
        /// names both types.
        /// </summary>
        public override Elrevia.Eco.ObjectRepresentation.IElement ConvertTo(Elrevia.Eco.UmlRt.IClassifier Classifier) {
            IElement Result = null;
            if (Classifier.ClassifierType == Elrevia.Eco.UmlRt.ClassifierType.Collection) {
                TBoldElementTypeInfo TempElementType;
                TempElementType = ((TBoldListTypeInfo)Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(Classifier)).ListElementTypeInfo;
                if (((TBoldClassTypeInfo)((TBoldListTypeInfo)BoldType).ListElementTypeInfo).BoldIsA(TempElementType)) {
                    TBoldObjectList List;
                    // The copy is a standalone list typed with the target element type and holds
                    // the same locators in the same order.
                    List = new TBoldObjectList(TempElementType, 0);
                    int vHigh1 = base.Count - 1;
                    for (int vIndex1 = 0; vIndex1 <= vHigh1; vIndex1++) {
                        List.AddLocator(get_Locators(vIndex1));
                    }
                    // Made immutable before it is returned, so callers cannot change the converted
                    // view.
                    List.MakeImmutable();
                    Result = List.AsIElement() as Elrevia.Eco.ObjectRepresentation.IElementCollection;
                }
            }
            if (Result == null)
                throw new EBoldBadConvertion(Elrevia.Eco.Internal.BORepresentationConst.Unit.@sCannotConvert, 
                    new object[] { 
                        get_UMLType().Name, 
                        Classifier.Name }, 
                    default(afv));
            return Result;
        }

        public override object ConvertToObject(Elrevia.Eco.UmlRt.IClassifier Classifier) => this.ConvertTo(Classifier).AsObject;

        /// <summary>
        /// Builds an array of each element's AsObject value in list order and boxes it. Each entry
        /// is read through get_Locators, so the read check applies once per element.
        /// </summary>
        public override object get_AsObject() {
            object[] ListArg;
            ListArg = new object[base.Count];
            int vHigh2 = base.Count - 1;
            for (int vIndex2 = 0; vIndex2 <= vHigh2; vIndex2++) {
                ListArg[vIndex2] = ((IElement)get_Locators(vIndex2)).AsObject;
            }
            return Elrevia.Eco.Internal.BoldPortTemp.TBoxedArray.Box(Elrevia.Eco.Internal.BoldPortTemp.TBoxedArray.da.bfn, ListArg);
        }

        /// <summary>
        /// Each incoming item is inserted at its target position, and the leftover tail is then cut
        /// off. If duplicates are merged, an item already present is moved to that position rather
        /// than added twice. Example: [A,B,C] set to [C,A] moves C to 0 and keeps A at 1, giving
        /// [C,A,B]; the loop then removes B. An item is an object's .NET object, or the object itself where its class
        /// has none.
        /// </summary>
        public override void set_AsObject(object Value) {
            // i is the position the next incoming item is written to; after the loop it equals the
            // number of items enumerated.
            int i = 0;
            IEnumerator enumerator = (Value as IEnumerable).GetEnumerator();
            while (enumerator.MoveNext()) {
                // An item that is not an IObject must be an ILoopBack that is also an
                // IObjectProvider; any other item makes the cast or the call raise an exception.
                IObjectList_Insert(i, enumerator.Current as IObject ?? ((IObjectProvider)(enumerator.Current as ILoopBack)).AsIObject());
                i++;
            }
            // Removing from the end keeps the indexes of the retained items stable while the list
            // shrinks.
            while (base.Count > i)
                this.RemoveAt(base.Count - 1);
        }
        object IElement.AsObject { get { return get_AsObject(); } set { set_AsObject(value); } }

        /// <summary>
        /// The controller decides whether a historical view exists. When it does not, the list
        /// itself is returned for any version.
        /// </summary>
        public Elrevia.Eco.ObjectRepresentation.IElement InternalAtTime(int version) {
            if (this.ObjectListController().HandlesAtTime())
                return this.ObjectListController().AtTime(version) as Elrevia.Eco.ObjectRepresentation.IElement;
            else
                return this as Elrevia.Eco.ObjectRepresentation.IElement;
        }

        /// <summary>
        /// Gives 0 when the controller supports historical views and -1 otherwise.
        /// </summary>
        public int InternalGetVersion() => this.ObjectListController().HandlesAtTime() ? 0 : -1;

        /// <summary>
        /// Nulls are dropped, new locators are accepted, and for a locator already present
        /// DuplicateControl's answer decides. AddLocator treats false as "skip", so nulls and
        /// refused duplicates are discarded without an error.
        /// </summary>
        internal bool ShouldAddLocator(TBoldObjectLocator Locator) {
            if (Locator == null)
                return false;
            if (!this.ObjectListController().IncludesLocator(Locator))
                return true;

            return this.DuplicateControl();
        }

        /// <summary>
        /// InsertLocator removes nulls before calling, so a null here only triggers the assertion.
        /// When this returns false for a present locator, InsertLocator moves the existing entry to
        /// index instead.
        /// </summary>
        internal bool ShouldInsertLocator(int index, TBoldObjectLocator Locator) {
            if (Locator == null)
                Elrevia.Delphi.System.Unit.Assert(false, @"nil not allowed, should have been filtered out before");
            if (this.ObjectListController().IncludesLocator(Locator))
                return this.DuplicateControl();
            else
                return true;
        }

        /// <summary>
        /// Null or absent locators are always set. A locator already at index returns false, so
        /// SetLocatorAt calls Move(index, index). Otherwise DuplicateControl decides: if it returns
        /// false, setting index 0 of [A,B,C] to C calls Move(2, 0) rather than replacing A.
        /// </summary>
        internal bool ShouldSetLocator(int index, TBoldObjectLocator Locator) {
            if (Locator == null || !this.ObjectListController().IncludesLocator(Locator))
                return true;
            else if (this.IndexOfLocator(Locator) == index)
                return false;
            else
                return this.DuplicateControl();
        }

        /// <summary>
        /// Null for lists that are not members, such as standalone or class lists. Any other
        /// non-role member info triggers the assertion.
        /// </summary>
        internal TBoldRoleRTInfo GetBoldRoleRTInfo() {
            if (this.BoldMemberRTInfo != null && !(this.BoldMemberRTInfo is TBoldRoleRTInfo))
                Elrevia.Delphi.System.Unit.Assert(false, @"Assertion failure");
            return this.BoldMemberRTInfo as TBoldRoleRTInfo;
        }

        internal override void MakeDbCurrent() => this.ObjectListController().MakeDbCurrent();

        internal bool GetSubscribeToObjectsInList() => GetElementFlag(ElementFlagSubscribeToObjectsInList);

        /// <summary>
        /// The exact-type comparison excludes every other controller, including subclasses of
        /// TBoldObjectListController. Dropping and then resubscribing makes the controller's
        /// subscriptions match the new flag. Writing the current value does nothing.
        /// </summary>
        internal void SetSubscribeToObjectsInList([System.Runtime.InteropServices.In] bool Value) {
            if (ListController.GetType() == typeof(TBoldObjectListController)) {
                if (Value != SubscribeToObjectsInList) {
                    SetElementFlag(ElementFlagSubscribeToObjectsInList, Value);
                    ((TBoldObjectListController)ListController).DropSubscriptions();
                    ((TBoldObjectListController)ListController).Resubscribe();
                }
            }
            else
                throw new EcoException(Elrevia.Eco.Internal.BORepresentationConst.Unit.@sCanOnlyChangeForStandAloneLists, 
                    new object[] { 
                        this.GetType().Name, 
                        "SetSubscribeToObjectsInList" }, 
                    default(afv));
        }

        /// <summary>
        /// Performs no mutability or permission check itself; RemoveByIndex does those before
        /// calling it.
        /// </summary>
        internal void DoRemoveByIndex(int index) {
            EnsureContentsCurrent();
            ListController.RemoveByIndex(index);
        }

        internal override void PrepareClear() => this.ObjectListController().PrepareClear();

        /// <summary>
        /// Loads the object through GetElement, so an index holding a null locator triggers the
        /// assertion.
        /// </summary>
        internal TBoldObject GetBoldObjectAt(int index) {
            TBoldObject Result = GetElement(index) as TBoldObject;
            if (Result == null)
                Elrevia.Delphi.System.Unit.Assert(false, @"Assertion failure");
            return Result;
        }

        /// <summary>
        /// The last failure is cleared before CanRead, so that BoldRaiseLastFailure reports what
        /// the read check recorded and not an older failure. Other checked accessors in this class
        /// follow the same pattern.
        /// </summary>
        internal TBoldObjectLocator GetLocatorAt(int index) {
            EnsureContentsCurrent();
            Unit.BoldClearLastFailure();
            if (!this.CanRead(null))
                Unit.BoldRaiseLastFailure(this, @"GetLocator", @"");
            return this.ObjectListController().GetLocator(index);
        }

        /// <summary>
        /// Goes through SetElement, which throws for null instead of ignoring it.
        /// </summary>
        internal void SetBoldObjectAt(int index, TBoldObject BoldObject) => SetElement(index, (TBoldElement)BoldObject);

        /// <summary>
        /// Refresh comes first so that ShouldSetLocator checks membership against current contents.
        /// The type check then runs only when an actual write will happen.
        /// </summary>
        internal void SetLocatorAt(int index, TBoldObjectLocator Locator) {
            EnsureContentsCurrent();
            if (this.ShouldSetLocator(index, Locator)) {
                Unit.BoldClearLastFailure();
                if (!CanSetLocator(index, Locator, null))
                    Unit.BoldRaiseLastFailure(this, @"SetLocator", @"");
                this.ObjectListController().SetLocator(index, Locator);
            }
            else
                this.Move(this.IndexOfLocator(Locator), index);
        }

        /// <summary>
        /// A null type or null locator is always allowed. Otherwise the class stored in the
        /// locator's id is found by its TopSortedIndex and compared with the list's element class.
        /// When the id's class is not exact, the real object may be a subclass, so the id's class
        /// is also accepted if it is an ancestor of the element class. For example, a Dog list
        /// accepts an inexact Animal id but rejects an exact one. On rejection the failure reason
        /// naming both classes is recorded for the caller to raise.
        /// </summary>
        internal bool IsAllowedLocatorType(TBoldObjectLocator Locator) {
            bool Result;
            if (BoldType != null && Locator != null) {
                if (!(BoldType is TBoldListTypeInfo))
                    Elrevia.Delphi.System.Unit.Assert(false, @"Assertion failure");
                if (!((BoldType as TBoldListTypeInfo).ListElementTypeInfo is TBoldClassTypeInfo))
                    Elrevia.Delphi.System.Unit.Assert(false, @"Assertion failure");
                if (!(BoldType.SystemTypeInfo is TBoldSystemTypeInfo))
                    Elrevia.Delphi.System.Unit.Assert(false, @"Assertion failure");
                IClass ThisElementType = (BoldType as TBoldListTypeInfo).ListElementTypeInfo as TBoldClassTypeInfo as IClass;
                IClass ListClass = (BoldType.SystemTypeInfo as TBoldSystemTypeInfo).TopSortedClasses[Locator.BoldObjectID.TopSortedIndex] as IClass;
                if (ListClass.EcoClassifier.IsA(ThisElementType))
                    Result = true;
                else if (Locator.BoldObjectID.TopSortedIndexExact)
                    Result = false;
                else
                    Result = ThisElementType.EcoClassifier.IsA(ListClass);
                if (!Result) {
                    Unit.SetBoldLastFailureReason(new TBoldFailureReason(
                      Elrevia.Eco.Internal.BORepresentationConst.Unit.sIllegalTypeForList,
                      new object[] { ListClass.Name, ThisElementType.Name },
                      this,
                      default(afy)));
                }
            }
            else
                Result = true;
            return Result;
        }

        /// <summary>
        /// Throws for any element whose content type is not Object, including nested collections; a
        /// null element raises NullReferenceException.
        /// </summary>
        internal void EnsureIsObject(Elrevia.Eco.ObjectRepresentation.IElement Element) {
            if (Element.ContentType != Elrevia.Eco.ObjectRepresentation.ContentType.Object)
                throw new EcoException(Elrevia.Eco.Internal.BORepresentationConst.Unit.@sElementNotObject);
        }

        /// <summary>
        /// Asserts that the controller chosen in InitializeMember is an object-list controller
        /// before it is returned typed.
        /// </summary>
        internal TBoldAbstractObjectListController GetObjectListController() {
            if (!(ListController is TBoldAbstractObjectListController))
                Elrevia.Delphi.System.Unit.Assert(false, @"Assertion failure");
            return ListController as TBoldAbstractObjectListController;
        }

        internal TBoldAbstractObjectListController ObjectListController() => this.GetObjectListController();

        /// <summary>
        /// Null elements are ignored without an error, while non-object elements throw with the
        /// class and method names.
        /// </summary>
        protected internal override void AddElement(TBoldElement Element) {
            if (Element != null)
                if (Element is TBoldObject)
                    AddLocator(((TBoldObject)Element).BoldObjectLocator);
                else
                    throw new EcoException(Elrevia.Eco.Internal.BORepresentationConst.Unit.@sElementNotBoldObject, 
                        new object[] { this.GetType().Name, "AddElement" }, 
                        default(afv));
        }

        /// <summary>
        /// Left empty because the contents live in the list controller, not in this object.
        /// </summary>
        protected internal override void AllocateData() { }

        protected internal override void FreeData() { }

        /// <summary>
        /// Null and non-object items are reported as absent rather than raising an error.
        /// </summary>
        protected internal override bool IncludesElement(TBoldElement Item) {
            if (Item is TBoldObject)
                return LocatorInList(((TBoldObject)Item).BoldObjectLocator);
            else
                return false;
        }

        protected internal override int IndexOfElement(TBoldElement Item) {
            if (Item is TBoldObject)
                return IndexOfLocator(((TBoldObject)Item).BoldObjectLocator);
            else
                return -1;
        }

        /// <summary>
        /// Duplicates are merged by default. Without member info, a list owned by the system gets a
        /// class-list controller, and any other list becomes standalone and subscribes to its
        /// objects. A role uses the plain controller when derived, a link-object controller for
        /// link roles, and an indirect or direct multi-link controller otherwise. Any other member
        /// info throws.
        /// </summary>
        protected internal override void InitializeMember(TBoldElementTypeInfo ElementTypeInfo) {
            base.InitializeMember(ElementTypeInfo);
            DuplicateMode = TBoldListDupMode.bldmMerge;
            if (BoldMemberRTInfo == null)
                if (OwningElement != null && OwningElement is TBoldSystem)
                    ListController = new TBoldClassListController(this);
                else {
                    ListController = new TBoldObjectListController(this);
                    // Set only after the controller is assigned, because the setter checks the
                    // controller's type and rebuilds its subscriptions.
                    SubscribeToObjectsInList = true;
                }
            else if (BoldMemberRTInfo is TBoldRoleRTInfo) {
                if (BoldMemberRTInfo.IsDerived)
                    ListController = new TBoldObjectListController(this);
                else if (((TBoldRoleRTInfo)BoldMemberRTInfo).RoleType == TBoldRoleType.rtLinkRole)
                    ListController = new TBoldLinkObjectListController(this);
                else if (((TBoldRoleRTInfo)BoldMemberRTInfo).IsIndirect) {
                    ListController = new TBoldIndirectMultiLinkController(this);
                }
                else
                    ListController = new TBoldDirectMultiLinkController(this);
            }
            else
                throw new EcoException(Elrevia.Eco.Internal.BORepresentationConst.Unit.@sCannotCreateControllerUnknownType, 
                    new object[] { this.GetType().Name }, 
                    default(afv));
        }

        /// <summary>
        /// Like AddElement, a null element is ignored; inserting an object may move an existing
        /// occurrence to index instead.
        /// </summary>
        protected internal override void InsertElement(int index, TBoldElement Element) {
            if (Element != null)
                if (Element is TBoldObject)
                    InsertLocator(index, ((TBoldObject)Element).BoldObjectLocator);
                else
                    throw new EcoException(Elrevia.Eco.Internal.BORepresentationConst.Unit.@sElementNotBoldObject, 
                        new object[] { this.GetType().Name, "InsertElement" }, 
                        default(afv));
        }

        protected internal override TBoldMember_Proxy GetProxyObject(TBoldDomainElementProxyMode Mode) => this.ObjectListController().GetProxyObject(Mode);

        /// <summary>
        /// Base content is released before the controller's content.
        /// </summary>
        protected internal override void FreeContent() {
            base.FreeContent();
            this.ObjectListController().FreeContent();
        }

        protected internal override void InternalClear() => this.ObjectListController().Clear();

        /// <summary>
        /// The adapter wraps this list itself, so reads through the boxed value see its current
        /// contents.
        /// </summary>
        protected internal override object ___GetBoxedValue() => new TBoldObjectListBoxedAdapter(this);

        /// <summary>A derived list takes the objects of the value its derivation gives, as a write of the list does.</summary>
        protected internal override void ___SetBoxedValue([System.Runtime.InteropServices.In] object Value) => set_AsObject(Value);

        public TBoldObjectList() { }

        /// <summary>
        /// The second argument is only passed on to the base constructor; ConvertTo uses this
        /// overload with 0.
        /// </summary>
        public TBoldObjectList(TBoldElementTypeInfo ElementTypeInfo, int dummy) : base(ElementTypeInfo, dummy) { }

        public TBoldObjectList(TBoldObject OwningObject, TBoldMemberRTInfo MemberRTInfo, bool SetInitialValue) : base(OwningObject, MemberRTInfo, SetInitialValue) { }

        public TBoldObjectList(TBoldDomainElement OwningElement, bool dummy) : base(OwningElement, dummy) { }

        /// <summary>
        /// InitializeMember runs here in the constructor body, after the base constructor has
        /// attached the list to the system. A system owner makes it choose the class-list
        /// controller.
        /// </summary>
        public TBoldObjectList(TBoldSystem System, TBoldListTypeInfo ListTypeInfo, [System.Runtime.InteropServices.In] TBoldSystemMarkerC DelayedFetch = default(TBoldSystemMarkerC))
            : base(System, false) {
            InitializeMember(ListTypeInfo);
            DuplicateMode = TBoldListDupMode.bldmMerge;
            h();
        }

        public void Clear() => base.Clear();

        void Elrevia.Eco.ObjectRepresentation.IElementCollection.Clear() => this.Clear();

        void Elrevia.Eco.ObjectRepresentation.IObjectContainer.Clear() => this.Clear();

        public override Elrevia.Eco.ObjectRepresentation.IElement CloneValue(bool ReadOnly) => base.CloneValue(ReadOnly);

        /// <summary>
        /// Assignment from another element is handled entirely by the base list.
        /// </summary>
        public override void IVariable_Assign(Elrevia.Eco.ObjectRepresentation.IElement Element) => base.Assign(Element);

        public void SubscribeToValue(ISubscriber subscriber) => base.SubscribeToValue(subscriber);

        public bool get_Mutable() => base.get_Mutable();
        bool IElement.Mutable { get { return get_Mutable(); } }

        public bool get_ReadOnly() => base.get_ReadOnly();
        bool IElement.ReadOnly { get { return get_ReadOnly(); } }

        public bool get_IsProperty() => base.get_IsProperty();
        bool IElement.IsProperty { get { return get_IsProperty(); } }

        public override Elrevia.Eco.UmlRt.IClassifier get_UMLType() => base.get_UMLType();

        /// <summary>
        /// The count comes from the controller after a refresh and a read check, not from stored
        /// data.
        /// </summary>
        public override int GetCount() {
            EnsureContentsCurrent();
            Unit.BoldClearLastFailure();
            if (!this.CanRead(null))
                Unit.BoldRaiseLastFailure(this, @"GetCount", @"");
            return ListController.GetCount();
        }

        /// <summary>
        /// Null throws here, unlike AddElement and InsertElement, which ignore it; non-objects
        /// throw with the method name.
        /// </summary>
        public override void SetElement(int index, TBoldElement Value) {
            if (Value is TBoldObject)
                SetLocatorAt(index, ((TBoldObject)Value).BoldObjectLocator);
            else if (Value == null)
                throw new EcoException(Elrevia.Eco.Internal.BORepresentationConst.Unit.@sElementIsNil, 
                    new object[] { this.GetType().Name }, 
                    default(afv));
            else
                throw new EcoException(Elrevia.Eco.Internal.BORepresentationConst.Unit.@sElementNotBoldObject, 
                    new object[] { this.GetType().Name, "SetElement" }, 
                    default(afv));
        }

        /// <summary>
        /// A null locator gives null. Otherwise the locator is made to produce its object before it
        /// is returned, so reading by index can load objects one at a time; EnsureRange loads many
        /// at once.
        /// </summary>
        public override TBoldElement GetElement(int index) {
            TBoldObjectLocator Locator;
            Locator = GetLocatorAt(index);
            if (Locator != null) {
                Locator.EnsureBoldObject();
                return Locator.BoldObject;
            }
            else
                return null;
        }

        public void Add(TBoldObject BoldObject) => AddElement((TBoldElement)BoldObject);

        /// <summary>
        /// Passes -1 as the index to the type check to mean "append". Nulls and refused duplicates
        /// are skipped without an error, as decided by ShouldAddLocator.
        /// </summary>
        public void AddLocator(TBoldObjectLocator NewLocator) {
            EnsureContentsCurrent();
            if (this.ShouldAddLocator(NewLocator)) {
                Unit.BoldClearLastFailure();
                if (!CanInsertLocator(-1, NewLocator, null))
                    Unit.BoldRaiseLastFailure(this, @"AddLocator", @"");
                this.ObjectListController().AddLocator(NewLocator);
            }
        }

        /// <summary>
        /// The copy is a transient member of the same type. Walking from the last locator to the
        /// first and inserting each at 0 keeps the order: [A,B,C] gives [C], then [B,C], then
        /// [A,B,C].
        /// </summary>
        public override TBoldMember CloneMember() {
            if (BoldType == null)
                Elrevia.Delphi.System.Unit.Assert(false, @"Assertion failure");
            TBoldMember Result = TBoldMemberFactory.CreateMemberFromBoldType(TBoldMemberFactory.rp.btw, BoldType);
            Result.BoldPersistenceState = TBoldValuePersistenceState.bvpsTransient;
            for (int i = base.Count - 1; i >= 0; i--) {
                ((TBoldObjectList)Result).InsertLocator(0, get_Locators(i));
            }
            return Result;
        }

        /// <summary>
        /// The ids are collected in list order, one per locator.
        /// </summary>
        public TBoldObjectIdList CreateObjectIdList() {
            TBoldObjectIdList Result = new TBoldObjectIdList();
            int vHigh1 = base.Count - 1;
            for (int vIndex1 = 0; vIndex1 <= vHigh1; vIndex1++) {
                Result.Add(get_Locators(vIndex1).BoldObjectID);
            }
            return Result;
        }

        /// <summary>
        /// On an empty list ToIndex is -1, and EnsureRange returns early because Count is 0.
        /// </summary>
        public void EnsureObjects() => EnsureRange(0, base.Count - 1);

        /// <summary>
        /// Both indexes are clamped to the list, so with 5 items EnsureRange(-3, 10) covers 0 to 4,
        /// and FromIndex &gt; ToIndex covers nothing. Locators without a loaded object are
        /// collected into a temporary list and fetched in one call. All of them must belong to one
        /// system. The finally block frees the temporary list even when the fetch throws.
        /// </summary>
        public override void EnsureRange(int FromIndex, int ToIndex) {
            if (base.Count > 0) {
                TBoldObjectLocator vLocator;
                int i, vHigh3;
                TBoldSystem sys = null;
                TBoldObjectList vList2 = new TBoldObjectList();
                try {
                    i = Clamp(FromIndex, 0, base.Count - 1);
                    vHigh3 = Clamp(ToIndex, 0, base.Count - 1);
                    for (int vIndex3 = i; vIndex3 <= vHigh3; vIndex3++) {
                        vLocator = get_Locators(vIndex3);
                        if (vLocator.BoldObject == null) {
                            if (sys == null)
                                sys = vLocator.BoldSystem;
                            if (!Object.Equals(vLocator.BoldSystem, sys))
                                Elrevia.Delphi.System.Unit.Assert(false, @"Assertion failure");
                            vList2.AddLocator(vLocator);
                        }
                    }
                    // sys stays null when every object in range is already loaded, so no fetch is
                    // made.
                    if (sys != null)
                        sys.SystemPersistenceHandler.FetchList(vList2 as IObjectList);
                }
                finally {
                    vList2.Free();
                }
            }
        }

        /// <summary>
        /// Same lookup without registering a subscriber.
        /// </summary>
        public Elrevia.Eco.ObjectRepresentation.IObject GetByIndex(params Elrevia.Eco.ObjectRepresentation.IElement[] MemberList) => this.GetByIndexAndSubscribe(MemberList, (Elrevia.Eco.Subscription.SubscriberPair)null);

        /// <summary>
        /// The controller finds the object from the given qualifier member values after the read
        /// check passes; a subscriber pair, when given, is registered by the controller.
        /// </summary>
        public Elrevia.Eco.ObjectRepresentation.IObject GetByIndexAndSubscribe(Elrevia.Eco.ObjectRepresentation.IElement[] MemberList, SubscriberPair SubscriberBlock) {
            Unit.BoldClearLastFailure();
            if (!this.CanRead(null))
                Unit.BoldRaiseLastFailure(this, @"GetByIndexAndSubscribe", @"");
            return this.ObjectListController().GetLocatorByQualifiersAndSubscribe(MemberList, SubscriberBlock);
        }

        public bool Includes(TBoldObject BoldObject) => IncludesElement((TBoldElement)BoldObject);

        public int IndexOf(TBoldObject BoldObject) => IndexOfElement((TBoldElement)BoldObject);

        /// <summary>
        /// Here the read check runs before the refresh, the reverse of GetLocatorAt.
        /// </summary>
        public int IndexOfLocator(TBoldObjectLocator Locator) {
            Unit.BoldClearLastFailure();
            if (!this.CanRead(null))
                Unit.BoldRaiseLastFailure(this, @"IndexOfLocator", @"");
            EnsureContentsCurrent();
            return this.ObjectListController().IndexOfLocator(Locator);
        }

        public void Insert(int index, TBoldObject BoldObject) => InsertElement(index, (TBoldElement)BoldObject);

        /// <summary>
        /// Null locators are ignored without an error. A refused duplicate is moved from its
        /// current position to index instead of being inserted.
        /// </summary>
        public void InsertLocator(int index, TBoldObjectLocator Locator) {
            EnsureContentsCurrent();
            if (Locator != null)
                if (this.ShouldInsertLocator(index, Locator)) {
                    Unit.BoldClearLastFailure();
                    if (!CanInsertLocator(index, Locator, null))
                        Unit.BoldRaiseLastFailure(this, @"InsertLocator", @"");
                    this.ObjectListController().InsertLocator(index, Locator);
                }
                else
                    this.Move(this.IndexOfLocator(Locator), index);
        }

        public bool LocatorInList(TBoldObjectLocator NewLocator) {
            Unit.BoldClearLastFailure();
            if (!this.CanRead(null))
                Unit.BoldRaiseLastFailure(this, @"LocatorInList", @"");
            EnsureContentsCurrent();
            return this.ObjectListController().IncludesLocator(NewLocator);
        }

        /// <summary>
        /// Null passes because insertion ignores nulls. Non-objects fail, and objects must pass the
        /// locator type check.
        /// </summary>
        public override bool CanInsert(int index, TBoldElement Element, object Subscriber) => (Element == null || (Element is TBoldObject && CanInsertLocator(index, ((TBoldObject)Element).BoldObjectLocator, Subscriber)));

        /// <summary>
        /// Only the locator's type decides; the index and subscriber play no part in the result.
        /// </summary>
        public bool CanInsertLocator(int index, TBoldObjectLocator Locator, object Subscriber) => this.IsAllowedLocatorType(Locator);

        /// <summary>
        /// Unlike CanInsert, null fails here, matching SetElement, which throws for null.
        /// </summary>
        public override bool CanSet(int index, TBoldElement Element, object Subscriber) => (Element is TBoldObject && CanSetLocator(index, ((TBoldObject)Element).BoldObjectLocator, Subscriber));

        public bool CanSetLocator(int index, TBoldObjectLocator Locator, object Subscriber) => this.IsAllowedLocatorType(Locator);

        /// <summary>
        /// Mutability is checked first, then the permission check, and only then are the contents
        /// refreshed before the controller reorders them.
        /// </summary>
        public override void Move(int CurIndex, int NewIndex) {
            if (!Mutable)
                MutableError("MoveElementInList");
            Unit.BoldClearLastFailure();
            if (!CanMove(CurIndex, NewIndex, null))
                Unit.BoldRaiseLastFailure(this, @"Move", @"");
            EnsureContentsCurrent();
            ListController.Move(CurIndex, NewIndex);
        }

        /// <summary>
        /// The mutability error carries the index as text.
        /// </summary>
        public override void RemoveByIndex(int index) {
            if (!Mutable)
                MutableError(Elrevia.Vcl.SysUtils.Unit.IntToStr(index));
            Unit.BoldClearLastFailure();
            if (!CanRemove(index, null))
                Unit.BoldRaiseLastFailure(this, @"RemoveByIndex", @"");
            this.DoRemoveByIndex(index);
        }

        /// <summary>
        /// IndexerName sets the name of the indexer property the compiler emits; each read loads
        /// the object at that index.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("BoldObjects")]
        [System.ComponentModel.Browsable(false)]
        public new TBoldObject this[int index] {
            get {
                return this.GetBoldObjectAt(index);
            }
            set {
                this.SetBoldObjectAt(index, value);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public TBoldRoleRTInfo BoldRoleRTInfo {
            get {
                return this.GetBoldRoleRTInfo();
            }
        }

        /// <summary>
        /// Locator access without loading the object, for callers that only need identity or ids.
        /// </summary>
        public TBoldObjectLocator get_Locators(int index) => this.GetLocatorAt(index);

        public void set_Locators(int index, TBoldObjectLocator NewLocator) => this.SetLocatorAt(index, NewLocator);

        [System.ComponentModel.Browsable(false)]
        public bool SubscribeToObjectsInList {
            get {
                return this.GetSubscribeToObjectsInList();
            }
            [param: System.Runtime.InteropServices.In]
            set {
                this.SetSubscribeToObjectsInList(value);
            }
        }

        /// <summary>
        /// Stored in flag bit 1024; setting it changes nothing else in this class.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool Adjusted {
            get {
                return GetElementFlag(ElementFlagAdjusted);
            }
            set {
                SetElementFlag(ElementFlagAdjusted, value);
            }
        }

        /// <summary>
        /// Pins Value into [Min, Max]; for example, Clamp(7, 0, 4) gives 4 and Clamp(-1, 0, 4)
        /// gives 0.
        /// </summary>
        private static int Clamp(int Value, int Min, int Max) {
            if (Value < Min)
                return Min;
            if (Value > Max)
                return Max;
            return Value;
        }
    }
}
