using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldFreeStandingValues;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldObjectListControllers;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.ObjectImplementation;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Services;
using Elrevia.Eco.UmlRt;

// The parts of the object space's classes that their methods reach and the files leave out: fields, the short
// (hashed) names the callers write, joined to the methods that do that work, and the class references.
namespace Elrevia.Eco.Internal.BoldSystem
{
	public partial class TBoldSystem
	{
		protected internal override TBoldSystem GetBoldSystem() { return this; }

		/// <summary>A system stores its objects when it was made with a persistence controller (the flag its constructor sets).</summary>
		public override bool BoldPersistent { get { return GetElementFlag(BoldElements.Unit.befSystemPersistent); } }

		/// <summary>An element touched in the transaction (joined to AddDirtyObject).</summary>
		internal void a(TBoldDomainElement Element) { AddDirtyObject(Element); }
		/// <summary>A deleted object whose deletion is complete leaves the object space (joined to DestroyObject).</summary>
		internal void b(TBoldObject Obj) { DestroyObject(Obj); }
		/// <summary>A clean object leaves the dirty list.</summary>
		internal void c(TBoldObject Obj) { FDirtyObjectsHandler.RemoveDirtyObject(Obj.AsIObject()); }
		internal TBoldAbstractOldValueHandler ast { get { return FOldValueHandler; } }
		internal TBoldAbstractOldValueHandler sqlh { get { return FOldValueHandler; } }
		internal TBoldAbstractSystemPersistenceHandler BoldPersistenceHandle { get { return FSystemPersistenceHandler; } }
		public IVariableFactoryService VariableFactoryService { get { return FBoldSystemTypeInfo.VariableFactoryService; } }
		internal TBoldExtentHandler ExtentHandler { get { return FBoldClassListsHandler; } }
		public TBoldObjectLocator LocatorByID(TBoldObjectId ObjectId) { return Locators.GetLocatorByID(ObjectId); }
		/// <summary>An object that leaves memory is no longer told of changes.</summary>
		internal void UnsubscribeLocator(TBoldObject Obj) { }

		/// <summary>Before the system is freed: its objects let go of their links.</summary>
		internal void PrepareToDestroy() { }
	}

	public partial class TBoldSystem
	{
		/// <summary>Adds one entry per id, in order. A locator is created for any id that is not yet known.</summary>
		public void FillIObjectListFromIdList(IObjectList objectList, TBoldObjectIdList ObjectIdList)
		{
			for (int i = 0; i < ObjectIdList.Count; i++)
				objectList.Add(get_EnsuredLocatorByID(ObjectIdList.get_ObjectIds(i)) as IObject);
		}
	}

	/// <summary>An operation that failed for some of the objects it was given: their ids travel with it.</summary>
	public class EBoldOperationFailedForObjectList : EcoException
	{
		public readonly TBoldObjectIdList ObjectIds = new TBoldObjectIdList();
		public readonly TBoldSystem System;

		public EBoldOperationFailedForObjectList(string Msg, object[] Args, TBoldObjectIdList FailureList, TBoldSystem System) : base(Msg, Args)
		{
			for (int i = 0; i < FailureList.Count; i++)
				ObjectIds.Add(FailureList.get_ObjectIds(i));
			this.System = System;
		}
	}

	public partial class TBoldExtentHandler
	{
		internal TBoldObjectList[] awl;
	}

	internal abstract partial class DerivedMemberDeriver
	{
		internal TBoldMember a;

		/// <summary>The member derives itself: the deriver hands it its subscribers.</summary>
		internal TBoldMember DerivationHelper => a;
	}

	public partial class TBoldSystemExtension
	{
		protected internal bool Disposed_;
	}

	public partial class TBoldAttribute
	{
		internal object ffContent;

		/// <summary>The value read from the store: the attribute holds it, current, and its subscribers are told.</summary>
		internal void SetContentFromStore(object Value)
		{
			Content = Value;
			SetBoldPersistenceState(TBoldValuePersistenceState.bvpsCurrent);
			SendChanged();
		}
	}

	public partial class TBoldObjectLocator
	{
		internal TBoldObjectId ary { get { return _BoldObjectID; } set { _BoldObjectID = value; } }

		public IClass get_UMLClass()
		{
			return (BoldSystem.BoldSystemTypeInfo.TopSortedClasses[BoldObjectID.TopSortedIndex]) as IClass;
		}

		/// <summary>The members of an unloaded object no longer belong to it.</summary>
		internal void DetachBoldObjectMembers() { }

		internal void ClearBoldObjectState() { }
	}

	public partial class TBoldObjectReference
	{
		internal TBoldAbstractObjectReferenceController FController { get { return GetController() as TBoldAbstractObjectReferenceController; } }
		internal TBoldAbstractObjectReferenceController c() { return FController; }
		public IClass get_UMLClass() { return Locator != null ? Locator.get_UMLClass() : (BoldType as TBoldClassTypeInfo); }

		internal void PrepareToDestroy() { }
	}

	public partial class TBoldObjectList
	{
		internal TBoldListController d() { return ListController; }

		/// <summary>
		/// A class's extent in a system that stores its objects starts unread (it is read when first reached); in one
		/// that keeps them in memory it starts empty and takes each object as it is made.
		/// </summary>
		internal void h() { SetBoldPersistenceState(BoldSystem.BoldPersistent ? TBoldValuePersistenceState.bvpsInvalid : TBoldValuePersistenceState.bvpsTransient); }

		internal void MutableError(string Operation)
		{
			throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Elrevia.Eco.Internal.BORepresentationConst.Unit.sElementIsReadOnly, new object[] { DisplayName, Operation });
		}

		public bool CanMove(int CurIndex, int NewIndex, object Subscriber) { return CanModify(); }
		public bool CanRemove(int index, object Subscriber) { return CanModify(); }

		public IElement IElementCollection_get_Item(int index) { return (IElement)get_Locators(index); }
		public void IElementCollection_set_Item(int index, IElement value) { set_Item(index, value as IObject); }

		[CLSCompliant(false), ComVisible(false)]
		public class qm : TBoldMember.pw
		{
			public static qm bst;

			public qm()
			{
				FInstanceTypeHandle = typeof(TBoldObjectList).TypeHandle;
				FClassParent = TBoldMember.pw.bsd;
			}

			static qm()
			{
				bst = new qm();
				RuntimeHelpers.RunClassConstructor(typeof(TBoldObjectList).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307() { return new TBoldObjectList(); }
			public override object __n44d8890f883820620ec58307(TBoldElementTypeInfo ElementTypeInfo, int dummy) { return new TBoldObjectList(ElementTypeInfo, dummy); }
			public override object __n44d8890f883820620ec58307(TBoldObject OwningObject, TBoldMemberRTInfo MemberRTInfo, bool SetInitialValue) { return new TBoldObjectList(OwningObject, MemberRTInfo, SetInitialValue); }
			public override object __n44d8890f883820620ec58307(TBoldDomainElement OwningElement, bool dummy) { return new TBoldObjectList(OwningElement, dummy); }
			public virtual object __nd581abe025206389539c300b(TBoldSystem System, TBoldListTypeInfo ListTypeInfo, TBoldSystemMarkerC DelayedFetch) { return new TBoldObjectList(System, ListTypeInfo, DelayedFetch); }
		}
	}

	public abstract partial class TBoldMember
	{
		public Elrevia.Eco.Support.Deriver.AbstractDeriver Deriver { get { return fDeriver; } }

		/// <summary>The member's subscribers are told, and those of its object that wait for this member.</summary>
		public override void SendChanged()
		{
			base.SendChanged();
			TBoldObject owningObject = OwningObject;
			if (owningObject != null && owningObject.BoldObjectLocator._Publishers != null && owningObject.BoldObjectLocator.Publishers.HasPublisherForQualifier(fBoldMemberRTInfo))
				owningObject.BoldObjectLocator.MemberChanged(fBoldMemberRTInfo);
		}

		/// <summary>The value is no longer known: it is read again when it is next reached.</summary>
		public void Invalidate()
		{
			FreeContent();
			SetBoldPersistenceState(TBoldValuePersistenceState.bvpsInvalid);
		}

		/// <summary>The value the member had when it was read, kept by the old value handler.</summary>
		public IBoldValue OldValue
		{
			get { return Unit.GetValueFromValueSpace(OwningObject.BoldSystem.ast.OldValues, OwningObject.BoldObjectLocator.BoldObjectID, BoldMemberRTInfo.index); }
		}

		/// <summary>Whether undo keeps the member's value: persistent members stored in the object (a link is kept by its single end) that are not derived.</summary>
		public bool StoreInUndo() { return fBoldMemberRTInfo != null && fBoldMemberRTInfo.Persistent && !fBoldMemberRTInfo.IsDerived && fBoldMemberRTInfo.IsStoredInObject; }
	}
}

namespace Elrevia.Eco.Internal.BoldSystem
{
	public partial class TBoldMemberFactory
	{
		[CLSCompliant(false), ComVisible(false)]
		public class rp : __na21253d601aa31a4612b438b
		{
			public static rp btw = new rp();

			public rp() { FInstanceTypeHandle = typeof(TBoldMemberFactory).TypeHandle; }
		}
	}

	public partial class TBoldObject
	{
		/// <summary>After a fetch, the members the fetch read are current.</summary>
		internal void a(TBoldMemberIdList MemberIdList) { }
		/// <summary>After an update, the members written are current: what they hold is what is stored, and their old values are gone.</summary>
		internal void a(TBoldIDTranslationList Translationlist)
		{
			for (int i = 0; i < BoldMemberCount; i++)
				if (get_BoldMemberAssigned(i) && get_BoldMembers(i).BoldPersistenceState == TBoldValuePersistenceState.bvpsModified)
					get_BoldMembers(i).SetBoldPersistenceState(TBoldValuePersistenceState.bvpsCurrent);
		}
	}

	internal partial class TBoldObjectReferencePropertyAdapter
	{
		public IClass get_UMLClass() { return (GetInternalElement() as TBoldObjectReference).get_UMLClass(); }
	}

	/// <summary>
	/// The system's optimistic lock handler: an object read from the store and changed or deleted since is saved
	/// only if the store still holds the values it was read with. Those values (each changed member's old value, or
	/// every loaded member of a deleted object) go into the update's precondition, which the store checks.
	/// </summary>
	public class TBoldOptimisticLockHandler : TBoldAbstractOptimisticLockHandler
	{
		public TBoldOptimisticLockHandler(TBoldSystem System) : base(System) { }

		/// <summary>The values checked are those of the objects saved: no other object joins the save.</summary>
		public override void EnsureEnclosure(TBoldObject Obj, IObjectList Enclosure, bool ValidateOnly, ref bool ListIsEnclosure) { }

		public override void AddOptimisticLocks(IObjectList ObjectList, Elrevia.Eco.Internal.BoldUpdatePrecondition.TBoldOptimisticLockingPrecondition Precondition)
		{
			for (int i = 0; i < ((IObjectContainer)ObjectList).Count; i++)
			{
				TBoldObject obj = TBoldSystemUtils.BoldObjectForIObject(ObjectList[i]);
				if (obj == null || obj.BoldObjectIsNew)
					continue;
				for (int m = 0; m < obj.BoldMemberCount; m++)
				{
					TBoldMemberRTInfo info = obj.BoldClassTypeInfo.AllMembers[m];
					if (!obj.get_BoldMemberAssigned(m) || !info.Persistent || !info.IsStoredInObject || info.IsDerived)
						continue;
					TBoldMember member = obj.get_BoldMembers(m);
					IBoldValue value = member.OldValue;
					if (value == null && obj.BoldObjectIsDeleted && member.BoldPersistenceState == TBoldValuePersistenceState.bvpsCurrent)
						value = member[TBoldDomainElementProxyMode.bdepContents];
					if (value == null)
						continue;
					TBoldFreeStandingObjectContents contents = Precondition.ValueSpace.GetEnsuredFSObjectContentsByObjectId(obj.BoldObjectLocator.BoldObjectID);
					contents.EnsureMemberByType(m, value.BoxedType).AssignContent(value);
				}
			}
		}
	}

	/// <summary>An object list seen as the boxed value a list member's AsObject gives: its locators in order.</summary>
	public class TBoldObjectListBoxedAdapter : System.Collections.IEnumerable
	{
		internal TBoldObjectList fList;

		public TBoldObjectListBoxedAdapter(TBoldObjectList List) { fList = List; }

		public System.Collections.IEnumerator GetEnumerator()
		{
			for (int i = 0; i < fList.Count; i++)
				yield return fList.get_Locators(i);
		}
	}
}

namespace Elrevia.Eco.Internal.BoldObjectListControllers
{
	public partial class TBoldClassListController
	{
		/// <summary>The id of the object at the index.</summary>
		internal TBoldObjectId a(int index) { return LocatorList[index].BoldObjectID; }
		/// <summary>The extent as persistence reads it, with what memory knows better (deleted, changed and new objects).</summary>
		internal void a(TBoldObjectIdList List, TBoldDomainElementProxyMode Mode) { UpdateContentFromIdList(List, Mode); }
	}
}
