/*
 * Supplies controller, locator-list, proxy and persistence-handler base types for an object space
 * in which members have controllers, objects are reached through locators, and a system extension
 * handles persistence. Controllers find their member through GetOwningMember, and from it the
 * owning object and system. Through that path they resolve IDs to locators, fetch data from the
 * persistence handler and forward StartModify, PreChange, Changed and EndModify to the member.
 * TBoldSystemLocatorList keeps locators in one hash index keyed on object ID, and UpdateID re-keys
 * a locator by removing it, changing its ID and adding it back. StartUpdateForAll checks every
 * object in a list before it acts on any, and EndUpdateForAll finishes each object afterwards.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.UmlRt;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Services;
using Elrevia.Eco.Internal.BORepresentationConst;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldStreams;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Support.Deriver;
using Elrevia.Eco.Internal.BoldIndexableList;
using Elrevia.Eco.Internal.BoldIndex;

namespace Elrevia.Eco.Internal.BoldSystem
{
    public partial class TBoldTimeStampHolder
    {
        /// <summary>
        /// Public counter that the constructor sets to -1 instead of the default 0.
        /// </summary>
        public int TimeStamp;

        public TBoldTimeStampHolder() 
        {
            TimeStamp = -1;
        }

        /// <summary>
        /// Free and the reflection-style members below delegate to TObjectHelper and pass this
        /// holder.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(TClass))]
        public __na21253d601aa31a4612b438b ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        /// <summary>
        /// The static forms take Self and cast it to the class-reference type that ClassType
        /// returns before delegating, so a Self that cannot be converted fails at the cast.
        /// </summary>
        public static string ClassName(py Self)
        {
            return TObjectHelper.ClassName((__na21253d601aa31a4612b438b)Self);
        }

        public static bool ClassNameIs(py Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs((__na21253d601aa31a4612b438b)Self, Name);
        }

        [return: TAliasType(typeof(TClass))]
        public static __na21253d601aa31a4612b438b ClassParent(py Self)
        {
            return TObjectHelper.ClassParent((__na21253d601aa31a4612b438b)Self);
        }

        public static System.Type ClassInfo(py Self)
        {
            return TObjectHelper.ClassInfo((__na21253d601aa31a4612b438b)Self);
        }

        public static bool InheritsFrom(py Self, __na21253d601aa31a4612b438b AClass)
        {
            return TObjectHelper.InheritsFrom((__na21253d601aa31a4612b438b)Self, AClass);
        }

        public static System.Reflection.MemberInfo MethodAddress(py Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress((__na21253d601aa31a4612b438b)Self, AName);
        }

        public static string MethodName(py Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName((__na21253d601aa31a4612b438b)Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Forces this namespace's Unit static constructor to run before this type is first used,
        /// so state held in Unit is initialized first.
        /// </summary>
        static TBoldTimeStampHolder()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }

    internal abstract partial class DerivedMemberDeriver : AbstractDeriver
    {
        /// <summary>
        /// Passes the out-of-date notice straight on to the member given to the constructor.
        /// </summary>
        protected override void DoNotifyOutOfDate()
        {
            a.e();
        }

        /// <summary>
        /// The member is dereferenced without a check in DoNotifyOutOfDate, so a null member there
        /// gives a NullReferenceException.
        /// </summary>
        public DerivedMemberDeriver(TBoldMember member)
        {
            a = member;
        }

        static DerivedMemberDeriver()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }

    public partial class TBoldSystemExtension
    {
        /// <summary>
        /// Stores the owning system, which the System property returns unchanged; subclasses such
        /// as the persistence handler reach the system through it.
        /// </summary>
        public TBoldSystemExtension(TBoldSystem System)
        {
            a = System;
        }

        [Browsable(false)]
        public TBoldSystem System
        {
            get
            {
                return a;
            }
        }

        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(TClass))]
        public __na21253d601aa31a4612b438b ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        public static string ClassName(qd Self)
        {
            return TObjectHelper.ClassName((__na21253d601aa31a4612b438b)Self);
        }

        public static bool ClassNameIs(qd Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs((__na21253d601aa31a4612b438b)Self, Name);
        }

        [return: TAliasType(typeof(TClass))]
        public static __na21253d601aa31a4612b438b ClassParent(qd Self)
        {
            return TObjectHelper.ClassParent((__na21253d601aa31a4612b438b)Self);
        }

        public static global::System.Type ClassInfo(qd Self)
        {
            return TObjectHelper.ClassInfo((__na21253d601aa31a4612b438b)Self);
        }

        public static bool InheritsFrom(qd Self, __na21253d601aa31a4612b438b AClass)
        {
            return TObjectHelper.InheritsFrom((__na21253d601aa31a4612b438b)Self, AClass);
        }

        public static global::System.Reflection.MemberInfo MethodAddress(qd Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress((__na21253d601aa31a4612b438b)Self, AName);
        }

        public static string MethodName(qd Self, global::System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName((__na21253d601aa31a4612b438b)Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        static TBoldSystemExtension()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }

    public abstract partial class TBoldAbstractObjectReferenceController : TBoldAbstractController
    {
        /// <summary>
        /// Returns a proxy over the owning reference in the requested mode; how the proxy reads and
        /// writes the link is left to subclasses.
        /// </summary>
        protected internal abstract TBoldMember_Proxy GetProxyObject(TBoldDomainElementProxyMode Mode);

        public abstract TBoldObjectLocator GetLocator();

        public abstract void SetLocator(TBoldObjectLocator NewLocator);

        public abstract void MakeDbCurrent();

        /// <summary>
        /// Ties the base OwningMember to the reference passed to the constructor, so base helpers
        /// such as LocatorForID and Changed act on that reference.
        /// </summary>
        protected internal override TBoldMember GetOwningMember()
        {
            return OwningReference;
        }

        /// <summary>
        /// Hook that allows updates by default; subclasses can return false.
        /// </summary>
        protected internal virtual bool MayUpdate()
        {
            return true;
        }

        /// <summary>
        /// Hook called before discarding; empty here.
        /// </summary>
        protected internal virtual void PreDiscard()
        {
        }

        /// <summary>
        /// In the link object, the member at this role's OtherIndexInLinkClass is the reference for
        /// the opposite end, and its controller is returned; the cast throws InvalidCastException
        /// if that member is not an object reference.
        /// </summary>
        protected internal TBoldAbstractObjectReferenceController OtherEndControllerForLinkObject(TBoldObject Obj)
        {
            TBoldMember members = Obj.get_BoldMembers(OwningReference.BoldRoleRTInfo.OtherIndexInLinkClass);
            return ((TBoldObjectReference)members).c();
        }

        /// <summary>
        /// Relies on the link-role member sitting directly after this role in the owning object's
        /// member list, so a role at index 4 reads member 5.
        /// </summary>
        protected internal TBoldAbstractObjectReferenceController ControllerForLinkRole()
        {
            TBoldMember members = OwningReference.OwningObject.get_BoldMembers(OwningReference.BoldRoleRTInfo.index + 1);
            return ((TBoldObjectReference)members).c();
        }

        /// <summary>
        /// Reads the member at IndexOfMainRole in the same owning object and returns its
        /// controller.
        /// </summary>
        protected internal TBoldAbstractObjectReferenceController ControllerForMainRole()
        {
            TBoldMember members = OwningReference.OwningObject.get_BoldMembers(OwningReference.BoldRoleRTInfo.IndexOfMainRole);
            return ((TBoldObjectReference)members).c();
        }

        /// <summary>
        /// Owner backs OwningReference and therefore the base OwningMember.
        /// </summary>
        public TBoldAbstractObjectReferenceController(TBoldObjectReference Owner)
        {
            a = Owner;
        }

        [Browsable(false)]
        public TBoldObjectReference OwningReference
        {
            get
            {
                return a;
            }
        }

        static TBoldAbstractObjectReferenceController()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }

    public abstract partial class TBoldAbstractController
    {
        /// <summary>
        /// Reports a change of the owning member, passing false to its Changed method.
        /// </summary>
        protected internal void Changed()
        {
            OwningMember.Changed(false);
        }

        /// <summary>
        /// A null ID gives a null locator without a lookup; any other ID goes to the system's
        /// get_EnsuredLocatorByID.
        /// </summary>
        protected internal TBoldObjectLocator LocatorForID(TBoldObjectId ObjectId)
        {
            if (ObjectId == null)
                return null;
            else
                return OwningMember.BoldSystem.get_EnsuredLocatorByID(ObjectId);
        }

        /// <summary>
        /// Like LocatorForID, except that a null ID throws EBoldInternal with a message from the
        /// BORepresentationConst unit instead of returning null.
        /// </summary>
        protected internal TBoldObjectLocator AssertedLocatorForID(TBoldObjectId ObjectId)
        {
            if (ObjectId == null)
                throw new EBoldInternal(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sIDIsNil"));
            return LocatorForID(ObjectId);
        }

        protected internal void PreChange()
        {
            OwningMember.PreChange();
        }

        protected internal bool StartModify()
        {
            return OwningMember.StartModify();
        }

        /// <summary>
        /// Self is ignored; the controller is taken from whichever member is passed in.
        /// </summary>
        protected internal static TBoldAbstractController GetControllerForMember(qg Self, TBoldMember Member)
        {
            return Member.GetController();
        }

        /// <summary>
        /// Builds a new value for the owning member in the OldValues value space of the owning
        /// object's system, through TBoldAbstractOldValueHandler.
        /// </summary>
        protected internal IBoldValue NewValueInOptimisticLocking()
        {
            return TBoldAbstractOldValueHandler.NewValueInValueSpace(TBoldAbstractOldValueHandler.qc.bsj, OwningMember, OwningMember.OwningObject.BoldSystem.ast.OldValues);
        }

        /// <summary>
        /// Fetching needs a storable object ID. For any other ID it throws EBoldInternal with the
        /// member type's string and "DbFetchOwningMember" as arguments; otherwise the persistence
        /// handler fetches this member of the owning object, with the member's runtime info passed
        /// as an IStructuralFeature (null if it is not one).
        /// </summary>
        protected internal void DbFetchOwningMember()
        {
            if (OwningMember.OwningObject.BoldObjectLocator.BoldObjectID.IsStorable)
                OwningMember.OwningObject.BoldSystem.SystemPersistenceHandler.FetchMember(OwningMember.OwningObject.AsIObject(), OwningMember.BoldMemberRTInfo as IStructuralFeature);
            else
                throw new EBoldInternal(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sObjectIDIsInternal"), new object[] { OwningMember.BoldType.AsString, "DbFetchOwningMember" });
        }

        /// <summary>
        /// Gets the IDs of UmlClass at Timestamp from the persistence handler, wraps them in
        /// TBoldIdListContents and writes them into the owning member through its bdepPMIn proxy.
        /// </summary>
        protected internal void DbFetchClassForMember(IClass UmlClass, int Timestamp)
        {
            OwningMember[TBoldDomainElementProxyMode.bdepPMIn].set_BoxedContent(new TBoldIdListContents(OwningMember.BoldSystem.SystemPersistenceHandler.FetchClass(UmlClass, Timestamp)));
        }

        protected internal void EndModify()
        {
            OwningMember.EndModify();
        }

        /// <summary>
        /// The default integrity check passes; subclasses can override it.
        /// </summary>
        public virtual bool AssertIntegrity()
        {
            return true;
        }

        /// <summary>
        /// Default is a no-op; subclasses that hold links override Unlink and LinkTo.
        /// </summary>
        public virtual void Unlink(TBoldObjectLocator OldLocator, TBoldLinkUnlinkMode Mode)
        {
        }

        public virtual void LinkTo(TBoldObjectLocator NewLocator, bool updateOrderNo, TBoldLinkUnlinkMode Mode)
        {
        }

        /// <summary>
        /// Resolved through GetOwningMember on each read, so each subclass chooses which field
        /// backs it.
        /// </summary>
        [Browsable(false)]
        public TBoldMember OwningMember
        {
            get
            {
                return GetOwningMember();
            }
        }

        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(TClass))]
        public __na21253d601aa31a4612b438b ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        public static string ClassName(qg Self)
        {
            return TObjectHelper.ClassName((__na21253d601aa31a4612b438b)Self);
        }

        public static bool ClassNameIs(qg Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs((__na21253d601aa31a4612b438b)Self, Name);
        }

        [return: TAliasType(typeof(TClass))]
        public static __na21253d601aa31a4612b438b ClassParent(qg Self)
        {
            return TObjectHelper.ClassParent((__na21253d601aa31a4612b438b)Self);
        }

        public static System.Type ClassInfo(qg Self)
        {
            return TObjectHelper.ClassInfo((__na21253d601aa31a4612b438b)Self);
        }

        public static bool InheritsFrom(qg Self, __na21253d601aa31a4612b438b AClass)
        {
            return TObjectHelper.InheritsFrom((__na21253d601aa31a4612b438b)Self, AClass);
        }

        public static System.Reflection.MemberInfo MethodAddress(qg Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress((__na21253d601aa31a4612b438b)Self, AName);
        }

        public static string MethodName(qg Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName((__na21253d601aa31a4612b438b)Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Runs Unit's static constructor first, as the other types here do.
        /// </summary>
        static TBoldAbstractController()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TBoldAbstractController()
        {
        }
    }

    public partial class TBoldSystemLocatorList : TBoldUnOrderedIndexableList
    {
        /// <summary>
        /// Uses the hash index stored in the slot that the constructor saved in Unit.defaultIndex,
        /// and returns whatever FindLocatorById gives.
        /// </summary>
        internal TBoldObjectLocator GetLocatorByID(TBoldObjectId objectId)
        {
            return (this[Unit.defaultIndex] as TBoldLocatorIdHashIndex).FindLocatorById(objectId);
        }

        /// <summary>
        /// A missing locator gives null. A found locator can still hold no object, and then its
        /// null BoldObject is returned.
        /// </summary>
        internal TBoldObject GetObjectByID(TBoldObjectId objectId)
        {
            TBoldObjectLocator locator = GetLocatorByID(objectId);
            if (locator != null)
                return locator.BoldObject;
            else
                return null;
        }

        /// <summary>
        /// Returning a TBoldLocatorListTraverser here is what lets CreateTraverser below cast the
        /// base result.
        /// </summary>
        protected internal override TBoldIndexableListTraverser CreateTraverserInstance(TBoldIndexTraverser IndexTraverser)
        {
            return new TBoldLocatorListTraverser(IndexTraverser);
        }

        /// <summary>
        /// The list has exactly one index, a hash on object ID. Its slot is kept in Unit.defaultIndex so
        /// that GetLocatorByID can reach it.
        /// </summary>
        public TBoldSystemLocatorList()
        {
            SetIndexCapacity(1);
            Elrevia.Eco.Internal.BoldIndexableList.Unit.SetIndexVariable(ref Unit.defaultIndex, AddIndex(new TBoldLocatorIdHashIndex()));
        }

        public void UpdateID(TBoldObjectLocator Locator, TBoldObjectId NewObjectID, [Optional] [DefaultParameterValue(false)] bool AllowInternal)
        {
            // The | is not short-circuit, so both operands are evaluated. A non-storable ID is
            // accepted only when AllowInternal is true: an internal ID with the default false
            // throws.
            if (NewObjectID.IsStorable | AllowInternal)
            {
                // ID events go only to locators whose object is loaded: SendIdEvent(true) before
                // the change and SendIdEvent(false) after it.
                if (Locator.BoldObject != null)
                    Locator.SendIdEvent(true);
                // The locator must leave the indexes while it still carries the old ID. The hash
                // index hashes items by their object ID, so removing after the assignment would
                // look in the new ID's bucket and leave the old entry behind. Re-adding afterwards
                // files the locator under the new hash.
                RemoveFromAllIndexes(Locator);
                Locator.ary = NewObjectID;
                AddToAllIndexes(Locator);
                if (Locator.BoldObject != null)
                    Locator.SendIdEvent(false);
            }
            else
            {
                // The single argument is this list's class name, which fills the one %s
                // placeholder.
                string message = "%s.UpdateId: Tried to update ID to an internal ID";
                object[] args = new object[1];
                object selfObject = this;
                object classRef = Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(selfObject);
                qh Self = (classRef as qh);
                args[0] = TBoldUnOrderedIndexableList.ClassName(Self);
                throw new EBoldInternal(message, args);
            }
        }

        /// <summary>
        /// The cast succeeds because CreateTraverserInstance above creates locator traversers.
        /// </summary>
        public TBoldLocatorListTraverser CreateTraverser()
        {
            return (TBoldLocatorListTraverser)base.CreateTraverser();
        }

        /// <summary>
        /// Indexed by object ID and exposed under the name LocatorByID; does the same lookup as
        /// GetLocatorByID.
        /// </summary>
        [IndexerName("LocatorByID")]
        [Browsable(false)]
        public TBoldObjectLocator this[TBoldObjectId ObjectID]
        {
            get
            {
                return GetLocatorByID(ObjectID);
            }
        }

        /// <summary>
        /// Returns the loaded object for an ID, or null when there is no locator or no object.
        /// </summary>
        [SpecialName]
        public TBoldObject get_ObjectByID(TBoldObjectId ObjectID)
        {
            return GetObjectByID(ObjectID);
        }

        static TBoldSystemLocatorList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }

    /// <summary>
    /// Hash index that files each locator by its object ID's Hash and finds it again from an ID
    /// key.
    /// </summary>
    internal class TBoldLocatorIdHashIndex : TBoldHashIndex
    {
        /// <summary>
        /// Checks that the stored item is a locator before the as cast.
        /// </summary>
        protected internal virtual TBoldObjectLocator ItemAsLocator(object Item)
        {
            if (!(Item is TBoldObjectLocator))
                Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 1724);
            return Item as TBoldObjectLocator;
        }

        /// <summary>
        /// Item hash and key hash must agree. A locator whose ID is X is filed under X.Hash, and a
        /// lookup with key X hashes to the same X.Hash, so Find searches the bucket where the
        /// locator was stored.
        /// </summary>
        protected internal override uint HashItem(object Item)
        {
            return ItemAsLocator(Item).BoldObjectID.Hash;
        }

        /// <summary>
        /// Equality comes from the key ID's indexer applied to the item's ID, so a different ID
        /// instance that matches it still finds the locator.
        /// </summary>
        protected internal override bool Match(object Key, object Item)
        {
            return (Key as TBoldObjectId)[ItemAsLocator(Item).BoldObjectID];
        }

        /// <summary>
        /// The key must be a TBoldObjectId; any other key makes the cast throw
        /// InvalidCastException.
        /// </summary>
        protected internal override uint Hash(object Key)
        {
            return ((TBoldObjectId)Key).Hash;
        }

        /// <summary>
        /// Any result that is not a locator comes back as null because of the as cast.
        /// </summary>
        public TBoldObjectLocator FindLocatorById(TBoldObjectId BoldObjectId)
        {
            return Find(BoldObjectId) as TBoldObjectLocator;
        }

        static TBoldLocatorIdHashIndex()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }

    public class TBoldLocatorListTraverser : TBoldIndexableListTraverser
    {
        /// <summary>
        /// Makes the same type check as the hash index, here on the traverser's current item.
        /// </summary>
        internal TBoldObjectLocator GetLocator()
        {
            if (!(Item is TBoldObjectLocator))
                Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 7465);
            return Item as TBoldObjectLocator;
        }

        [Browsable(false)]
        public TBoldObjectLocator locator
        {
            get
            {
                return GetLocator();
            }
        }

        static TBoldLocatorListTraverser()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Wraps an index traverser; TBoldSystemLocatorList creates these through
        /// CreateTraverserInstance.
        /// </summary>
        public TBoldLocatorListTraverser(TBoldIndexTraverser IndexTraverser) : base(IndexTraverser)
        {
        }
    }

    public class IdChangedEventargs : ElementChangedEventArgs
    {
        internal bool fPreChange;

        [Browsable(false)]
        public bool PreChange
        {
            get
            {
                return fPreChange;
            }
        }

        static IdChangedEventargs()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Passes the changed element to the base event args and stores the PreChange flag.
        /// </summary>
        public IdChangedEventargs(IElement Element, bool PreChange) : base(Element)
        {
            fPreChange = PreChange;
        }
    }

    public abstract partial class TBoldAbstractSystemPersistenceHandler : TBoldSystemExtension
    {
        /// <summary>
        /// Holds a single OnPreUpdate handler instead of a combined delegate list.
        /// </summary>
        internal TBoldNotifyEvent fOnPreUpdate;

        protected internal abstract int GetTimeStampOfLatestUpdate();

        public abstract bool EnsureEnclosure(IObjectList ObjectList, bool ValidateOnly);

        public abstract void FetchLinksWithObjects(IObjectList ObjectList, [In] string LinkName);

        public abstract void FetchObjectById(TBoldObjectId BoldObjectId);

        public abstract void FetchMember(IObject obj, IStructuralFeature structuralFeature);

        public abstract void FetchList(IObjectList FetchList);

        public abstract TBoldObjectIdList FetchClass(IClass UmlClass, int Time);

        public abstract IObjectList GetAllWithCondition(AbstractCondition Condition);

        public abstract void UpdateDatabaseWithList(IObjectList ObjectList);

        public abstract DateTime GetTimeForTimestamp(int Timestamp);

        public abstract int GetTimestampForTime(DateTime ClockTime);

        /// <summary>
        /// The getter and setter are synchronized on the instance, so reads and writes of the
        /// handler cannot interleave across threads.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TBoldNotifyEvent get_OnPreUpdate()
        {
            return fOnPreUpdate;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnPreUpdate(TBoldNotifyEvent Value)
        {
            fOnPreUpdate = Value;
        }

        /// <summary>
        /// Adding replaces whatever handler was set, so only the last subscriber is kept. Removing
        /// clears the field only when the given delegate is the current one, so removing an older
        /// handler after a newer one was added does nothing.
        /// </summary>
        [Browsable(false)]
        public event TBoldNotifyEvent OnPreUpdate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnPreUpdate(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)get_OnPreUpdate() == (object)value)
                {
                    set_OnPreUpdate(null);
                }
            }
        }

        /// <summary>
        /// Calls the abstract GetTimeStampOfLatestUpdate on each read.
        /// </summary>
        [Browsable(false)]
        public int TimeStampOfLatestUpdate
        {
            get
            {
                return GetTimeStampOfLatestUpdate();
            }
        }

        /// <summary>
        /// Every object in the list gets the same member ID list, in list order; with 3 objects,
        /// indexes 0, 1 and 2 are each visited once.
        /// </summary>
        public void EndFetchForAll(IObjectList ObjectList, TBoldMemberIdList MemberIdList)
        {
            int count = ((IObjectContainer)ObjectList).Count;
            for (int i = 0; i < count; i++)
                TBoldSystemUtils.BoldObjectForIObject(ObjectList[i]).a(MemberIdList);
        }

        /// <summary>
        /// Items that map to no object are skipped. For the others, Item.a is called only when
        /// Item.q() is true or UpdateWholeObjects is set. Item.b and CompleteUpdate are then called
        /// for each of them, and a deleted object is afterwards passed to System.b.
        /// </summary>
        public void EndUpdateForAll(IObjectList ObjectList, TBoldIDTranslationList Translationlist)
        {
            TBoldObject Item;
            int count = ((IObjectContainer)ObjectList).Count;
            for (int i = 0; i < count; i++)
            {
                Item = TBoldSystemUtils.BoldObjectForIObject(ObjectList[i]);
                if (Item != null)
                {
                    if (Item.q() || this.System.PersistenceController.UpdateWholeObjects)
                        Item.a(Translationlist);
                    Item.b(Translationlist);
                    Item.CompleteUpdate();
                    if (Item.BoldObjectIsDeleted)
                        this.System.b(Item);
                }
            }
        }

        /// <summary>
        /// Works in two passes. Every object is checked first, and the derivation step runs only if
        /// all of them pass, so a rejected list returns false before the second pass touches any
        /// object.
        /// </summary>
        public bool StartUpdateForAll(IObjectList ObjectList)
        {
            // Locals carries the object list to the static helpers by reference.
            az Locals;
            Locals.ObjectList = ObjectList;
            bool Result = HaveUpToDateAndNotDirty(ref Locals, this);
            if (Result)
                SuppressDerivation(ref Locals, this);
            return Result;
        }

        static TBoldAbstractSystemPersistenceHandler()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TBoldAbstractSystemPersistenceHandler(TBoldSystem System) : base(System)
        {
        }

        /// <summary>
        /// Stops at the first object that cannot update; an empty list returns true.
        /// </summary>
        private static bool HaveUpToDateAndNotDirty([In] ref az locals, [In] TBoldAbstractSystemPersistenceHandler handler)
        {
            int count = ((IObjectContainer)locals.ObjectList).Count;
            for (int i = 0; i < count; i++)
            {
                if (CannotUpdate(handler, locals.ObjectList[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// An object passes when t() is true and either CanUpdate() is true or the object is clean
        /// with UpdateWholeObjects off. For example, a clean object with the flag off and t() true
        /// gives false (can update); a dirty object whose CanUpdate() is false gives true
        /// (blocked), whatever t() returns.
        /// </summary>
        private static bool CannotUpdate([In] TBoldAbstractSystemPersistenceHandler handler, IObject element)
        {
            TBoldObject Obj = TBoldSystemUtils.BoldObjectForIObject(element);
            return !(((!Obj.BoldDirty && !handler.System.PersistenceController.UpdateWholeObjects) || Obj.CanUpdate()) && Obj.t());
        }

        /// <summary>
        /// Items that map to no object are skipped.
        /// </summary>
        private static void SuppressDerivation([In] ref az locals, [In] TBoldAbstractSystemPersistenceHandler handler)
        {
            TBoldObject obj;
            int count = ((IObjectContainer)locals.ObjectList).Count;
            for (int i = 0; i < count; i++)
            {
                obj = TBoldSystemUtils.BoldObjectForIObject(locals.ObjectList[i]);
                if (obj != null)
                    SuppressDerivationForObject(handler, obj);
            }
        }

        /// <summary>
        /// Uses the same selection as the update check: dirty objects, or every object when
        /// UpdateWholeObjects is set, have f() called.
        /// </summary>
        private static void SuppressDerivationForObject([In] TBoldAbstractSystemPersistenceHandler handler, TBoldObject obj)
        {
            if (obj.BoldDirty || handler.System.PersistenceController.UpdateWholeObjects)
                obj.f();
        }
    }

    /// <summary>
    /// Alias type whose GetOriginalType reports the nested type TBoldMember.pw.
    /// </summary>
    public class TBoldMemberClass : TAliasTypeBase
    {
        public TBoldMemberClass()
        {
        }

        public Type GetOriginalType()
        {
            return typeof(TBoldMember.pw);
        }
    }

    public abstract partial class TBoldListController : TBoldAbstractController
    {
        public abstract void AddElement(TBoldElement Element);

        public abstract TBoldElement GetElement(int index);

        public abstract bool IncludesElement(TBoldElement Item);

        public abstract int IndexOfElement(TBoldElement Item);

        public abstract void InsertElement(int index, TBoldElement Element);

        public abstract void Move(int CurrentIndex, int NewIndex);

        public abstract void RemoveByIndex(int index);

        public abstract void SetElement(int index, TBoldElement Value);

        public abstract int GetCount();

        /// <summary>
        /// Reaches the system through the owning list.
        /// </summary>
        internal TBoldSystem GetBoldSystem()
        {
            return OwningList.BoldSystem;
        }

        /// <summary>
        /// As in the reference controller, the base OwningMember resolves to the list given at
        /// construction.
        /// </summary>
        protected internal override TBoldMember GetOwningMember()
        {
            return OwningList;
        }

        protected internal TBoldList OwningList
        {
            get
            {
                return avy;
            }
        }

        /// <summary>
        /// OwningList backs OwningList, OwningMember and BoldSystem.
        /// </summary>
        public TBoldListController(TBoldList OwningList)
        {
            avy = OwningList;
        }

        [Browsable(false)]
        public TBoldSystem BoldSystem
        {
            get
            {
                return GetBoldSystem();
            }
        }

        /// <summary>
        /// Calls the abstract GetCount on each read.
        /// </summary>
        [Browsable(false)]
        public int Count
        {
            get
            {
                return GetCount();
            }
        }

        static TBoldListController()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }

    /// <summary>
    /// Exposes a member as an IBoldValue. Content goes through the virtual get_/set_BoxedContent
    /// pair, where the base getter returns null and the base setter does nothing. Persistence state
    /// is read from and written to the proxied member.
    /// </summary>
    public abstract class TBoldMember_Proxy : TBoldDomainElement_Proxy, IBoldValue, IBoldStreamable
    {
        /// <summary>
        /// Order matters. The source must be non-null, its content is copied first, and in bdepPMIn
        /// mode its persistence state must be the zero enum value. Only then does the member take
        /// the source's state. The base AssignContentValue calls set_BoxedContent directly, not the
        /// interface setter, so the copy does not itself mark the member current.
        /// </summary>
        public void AssignContent(IBoldValue Source)
        {
            if (Source == null)
                Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 7119);
            AssignContentValue(Source);
            if (Mode == TBoldDomainElementProxyMode.bdepPMIn && Source.BoldPersistenceState != 0)
                Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 7121);
            ProxedMember.SetBoldPersistenceState(Source.BoldPersistenceState);
        }

        /// <summary>
        /// Reports the CLR object type of the proxied member's UML type, reading the member as an
        /// IElement.
        /// </summary>
        [SpecialName]
        public virtual Type get_BoxedType()
        {
            IElement Element = ProxedMember as IElement;
            return Element.UmlType.ObjectType;
        }
        Type IBoldValue.BoxedType { get { return get_BoxedType(); } }

        public TBoldValuePersistenceState get_BoldPersistenceState()
        {
            return ProxedMember.BoldPersistenceState;
        }

        public void set_BoldPersistenceState(TBoldValuePersistenceState Value)
        {
            ProxedMember.SetBoldPersistenceState(Value);
        }
        TBoldValuePersistenceState IBoldValue.BoldPersistenceState { get { return get_BoldPersistenceState(); } set { set_BoldPersistenceState(value); } }

        /// <summary>
        /// Checks the type before casting; ProxedElement comes from the base proxy's constructor.
        /// </summary>
        internal TBoldMember GetProxedMember()
        {
            if (!(ProxedElement is TBoldMember))
                Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 7138);
            return ProxedElement as TBoldMember;
        }

        internal TBoldAbstractController GetProxedController()
        {
            return ProxedMember.GetController();
        }

        /// <summary>
        /// In this base the getter returns null and the setter ignores the value; subclasses
        /// override both to hold real content.
        /// </summary>
        public virtual object get_BoxedContent() { return null; }

        public virtual void set_BoxedContent(object Value) { }

        object IBoldValue.BoxedContent
        {
            get { return get_BoxedContent(); }
            set
            {
                set_BoxedContent(value);
                // What persistence writes is the stored value: the member is current.
                if (Mode == TBoldDomainElementProxyMode.bdepPMIn)
                    ProxedMember.SetBoldPersistenceState(TBoldValuePersistenceState.bvpsCurrent);
            }
        }

        /// <summary>
        /// The default copy reads Source.BoxedContent through the interface and stores it with
        /// set_BoxedContent; subclasses can copy differently.
        /// </summary>
        protected internal virtual void AssignContentValue(IBoldValue Source)
        {
            set_BoxedContent(Source.BoxedContent);
        }

        protected internal TBoldMember ProxedMember
        {
            get
            {
                return GetProxedMember();
            }
        }

        protected internal TBoldAbstractController ProxedController
        {
            get
            {
                return GetProxedController();
            }
        }

        static TBoldMember_Proxy()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// The element and mode go to the base proxy, where ProxedMember and Mode read them back.
        /// </summary>
        public TBoldMember_Proxy(TBoldDomainElement ProxedElement, TBoldDomainElementProxyMode Mode) : base(ProxedElement, Mode)
        {
        }
    }
}
