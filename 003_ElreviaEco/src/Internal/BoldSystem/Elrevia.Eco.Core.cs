/*
 * Keeps one object list per model class and routes object lifecycle events to the controller
 * behind each list. The extent handler's constructor builds the lists in top-sorted class order,
 * and lookups later reach them by a class's internal index. Created, deleted, fetched and unloaded
 * objects, and added or removed subscriptions, are forwarded to the TBoldClassListController found
 * there. A proxy exposes a class list's contents as a boxed id list and accepts one back only in
 * the in mode. Two abstract system extensions declare the contracts for pessimistic locking and
 * undo handling, and the undo base adds a shared delete step.
 */
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldObjectListControllers;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Services;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.UmlRt;
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Elrevia.Eco.Internal.BoldSystem {
    public partial class TBoldExtentHandler : IExtentService {
        /// <summary>
        /// Returns null when the class list does not implement IObjectList, since the lookup uses
        /// as.
        /// </summary>
        public IObjectList AllInstances(IClass c) => GetClassList(c) as IObjectList;

        /// <summary>
        /// Both subscribe methods check that the list's controller is a TBoldClassListController,
        /// making the "Assertion failure" call when it is not, before handing the subscriber to
        /// that controller.
        /// </summary>
        public void SubscribeToObjectAdded(ISubscriber subscriber, IClass c) {
            var classList = GetClassList(c);
            if (!(classList.d() is TBoldClassListController)) Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 2312);
            (classList.d() as TBoldClassListController).SubscribeToObjectAdded(subscriber);
        }

        public void SubscribeToObjectRemoved(ISubscriber subscriber, IClass c) {
            var classList = GetClassList(c);
            if (!(classList.d() is TBoldClassListController)) Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 2321);
            (classList.d() as TBoldClassListController).SubscribeToObjectRemoved(subscriber);
        }

        /// <summary>
        /// A null class reads slot 0, so it gets the list of the first class in top-sorted order.
        /// </summary>
        internal TBoldObjectList GetClassList(IClass b) => GetClassByIndex((b == null) ? 0 : b.EcoClass.InternalIndex);

        /// <summary>
        /// Sizes the list array to the number of top-sorted classes, with a negative count giving
        /// an empty array, and copies at most that many entries from any earlier array. The loop
        /// then creates every slot anew. Slot i holds the list for the i-th top-sorted class, built
        /// by the factory on that class's list type, and lookups by InternalIndex find the right
        /// list only if the two orders match.
        /// </summary>
        public TBoldExtentHandler(TBoldSystem System, TBoldSystemTypeInfo SystemTypeInfo) : base() {
            var handler = this;
            var oldLists = awl;
            var count = SystemTypeInfo.TopSortedClasses.Count;
            var source = oldLists;
            var length = count;
            if (count < 0) {
                length = 0;
            }
            var newLists = new TBoldObjectList[length];
            var target = newLists;
            if (count > 0 & source != null) {
                int copyCount;
                if ((copyCount = source.Length) > count) { copyCount = count; }
                if (copyCount > 0) Array.Copy(source, target, copyCount);
            }
            handler.awl = newLists;
            for (var i = 0; i <= SystemTypeInfo.TopSortedClasses.Count - 1; i++) {
                var listTypeInfo = SystemTypeInfo.get_ListTypeInfoByElement(SystemTypeInfo.TopSortedClasses[i]);
                var listClass = (listTypeInfo.ListClass as TBoldObjectList.qm);
                awl[i] = (listClass.__nd581abe025206389539c300b(System, listTypeInfo, default(TBoldSystemMarkerC))) as TBoldObjectList;
            }
        }

        /// <summary>
        /// Returns null while no array is set; an index outside 0 to Count-1 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public TBoldObjectList GetClassByIndex(int index) => (awl != null) ? awl[index] : null;

        /// <summary>
        /// Created and deleted objects go to the list of their own class, found by its
        /// InternalIndex, and the controller type is checked first as in the subscribe methods.
        /// </summary>
        public void ObjectCreated(IObject obj) {
            var classList = GetClassByIndex(obj.UmlClass.EcoClass.InternalIndex);
            if (!(classList.d() is TBoldClassListController)) Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 2278);
            (classList.d() as TBoldClassListController).ObjectAdded(obj);
        }

        public void ObjectDeleted(IObject obj) {
            var classList = GetClassByIndex(obj.UmlClass.EcoClass.InternalIndex);
            if (!(classList.d() is TBoldClassListController)) Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 2287);
            ((TBoldClassListController)classList.d()).ObjectDeleted(obj);
        }

        /// <summary>
        /// Unlike created and deleted objects, fetched and unloaded ones skip the controller check,
        /// so a list whose controller is another type throws InvalidCastException here.
        /// </summary>
        public void ObjectFetched(IObject obj) {
            var classList = GetClassByIndex(obj.UmlClass.EcoClass.InternalIndex);
            ((TBoldClassListController)classList.d()).ObjectFetched(obj);
        }

        public void ObjectUnLoaded(IObject obj) {
            var classList = GetClassByIndex(obj.UmlClass.EcoClass.InternalIndex);
            ((TBoldClassListController)classList.d()).ObjectUnLoaded(obj);
        }

        /// <summary>
        /// The remaining members forward to TObjectHelper, passing this instance or the given Self.
        /// </summary>
        public void Free() => TObjectHelper.Free(this);

        [return: TAliasType(typeof(TClass))]
        public __na21253d601aa31a4612b438b ClassType() => TObjectHelper.ClassType(this);

        public static string ClassName(rf Self) => TObjectHelper.ClassName(Self);

        public static bool ClassNameIs(rf Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);

        [return: TAliasType(typeof(TClass))]
        public static __na21253d601aa31a4612b438b ClassParent(rf Self) => TObjectHelper.ClassParent(Self);

        public static Type ClassInfo(rf Self) => TObjectHelper.ClassInfo(Self);

        public static bool InheritsFrom(rf Self, __na21253d601aa31a4612b438b AClass) => TObjectHelper.InheritsFrom(Self, AClass);

        public static MemberInfo MethodAddress(rf Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);

        public static string MethodName(rf Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);

        public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);

        public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);
    }

    /// <summary>
    /// Alias type whose original type is TBoldObjectList.qm, the type the extent handler casts each
    /// list class to before creating a list from it.
    /// </summary>
    public class TBoldObjectListClass : TAliasTypeBase {
        public TBoldObjectListClass() : base() { }
        public Type GetOriginalType() => typeof(TBoldObjectList.qm);
    }
}

namespace Elrevia.Eco.Internal.BoldObjectListControllers {
    public class TBoldClassList_Proxy : TBoldMember_Proxy {
        /// <summary>
        /// Collects a(i) for each index from 0 to Count-1 into a new id list and returns it wrapped
        /// as TBoldIdListContents, the type get_BoxedType reports.
        /// </summary>
        public override object get_BoxedContent() {
            var idList = new TBoldObjectIdList();
            for (var i = 0; i <= ClassListController.Count - 1; i++) {
                idList.Add(ClassListController.a(i));
            }
            return new TBoldIdListContents(idList);
        }

        /// <summary>
        /// Only the bdepPMIn mode passes the incoming list and the mode to the controller; any
        /// other mode goes to UnsupportedMode under the name SetFromIdList. The cast throws
        /// InvalidCastException if Value is not TBoldIdListContents.
        /// </summary>
        public override void set_BoxedContent(object Value) {
            if (Mode == TBoldDomainElementProxyMode.bdepPMIn) ClassListController.a(((TBoldIdListContents)Value).List, Mode); else UnsupportedMode(Mode, "SetFromIdList");
        }

        public override Type get_BoxedType() => typeof(TBoldIdListContents);

        internal TBoldClassListController GetClassListController() => ProxedController as TBoldClassListController;

        /// <summary>
        /// Null when the proxied controller is not a TBoldClassListController, because the getter
        /// uses as, so the content accessors above would then throw NullReferenceException.
        /// </summary>
        protected internal TBoldClassListController ClassListController => GetClassListController();

        public TBoldClassList_Proxy(TBoldDomainElement ProxedElement, TBoldDomainElementProxyMode Mode) : base(ProxedElement, Mode) { }
    }
}

namespace Elrevia.Eco.Internal.BoldSystem {
    /// <summary>
    /// Contract for a system extension that locks single domain elements, ensures locks are held
    /// and releases regions no longer needed; subclasses supply all three.
    /// </summary>
    public abstract class TBoldAbstractPessimisticLockHandler : TBoldSystemExtension {
        public abstract bool LockElement(TBoldDomainElement Element);
        public abstract void ReleaseUnneededRegions();
        public abstract bool EnsureLocks();
        public TBoldAbstractPessimisticLockHandler(TBoldSystem System) : base(System) { }
    }
}

namespace Elrevia.Eco.Internal.BoldSystem {
    public abstract partial class TBoldAbstractUndoHandler : TBoldSystemExtension {
        /// <summary>
        /// Subclasses record member values and objects, prepare for an update of an object list and
        /// apply id translations; only DeleteObject is shared.
        /// </summary>
        public abstract void HandleMember(IBoldObjectContents ObjectContents, int MemberIndex, IBoldValue MemberValue);
        public abstract void HandleObject(IBoldObjectContents Obj, bool RegardAsExisting);
        public abstract void PrepareUpdate(IObjectList ObjectList);
        public abstract void ApplytranslationList(TBoldIDTranslationList IdTranslationList);
        protected internal static TBoldAbstractController GetControllerForMember(ri Self, TBoldMember Member) => Member.GetController();
        /// <summary>
        /// Objects in the bvpsModified state skip the call to b; every object then goes through a.
        /// </summary>
        protected internal void DeleteObject(TBoldObject BoldObject) {
            if (BoldObject.BoldPersistenceState != TBoldValuePersistenceState.bvpsModified) System.b(BoldObject);
            System.a((TBoldDomainElement)BoldObject);
        }
        public TBoldAbstractUndoHandler(TBoldSystem System) : base(System) { }
    }
}
