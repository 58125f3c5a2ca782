using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Internal.BoldTaggedValueSupport;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.ObjectImplementation;
using Elrevia.Eco.ObjectRepresentation;

namespace Elrevia.Eco.Internal.BoldSystem
{
	/// <summary>
	/// An object of the object space, written from its callers: its class, its locator (which holds it while it is
	/// loaded), its members (made when first reached), its existence and dirty state, its .NET object (the
	/// loopback) and its deletion, which first honours the delete actions of its association ends.
	/// </summary>
	public partial class TBoldObject : TBoldDomainElement
	{
		internal TBoldObjectLocator fBoldObjectLocator;
		internal TBoldClassTypeInfo fBoldClassTypeInfo;
		internal TBoldMember[] fMembers;
		internal ILoopBack FLoopBackObject;
		internal string fGlobalId;
		internal int fTimestamp;
		internal bool fIsReadOnly;

		protected TBoldObject(TBoldObjectLocator Locator, TBoldClassTypeInfo ClassTypeInfo) : base(Locator.BoldSystem, false)
		{
			fBoldObjectLocator = Locator;
			fBoldClassTypeInfo = ClassTypeInfo;
			fMembers = new TBoldMember[ClassTypeInfo.AllMembers.Count];
			Locator._BoldObject = this;
		}

		/// <summary>A new object of the class: existing, with its members' initial values, in its class's extent.</summary>
		public static TBoldObject CreateByTypeInfo(TBoldClassTypeInfo ClassTypeInfo, TBoldSystem System, bool Persistent)
		{
			if (ClassTypeInfo.IsAbstract)
				throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Elrevia.Eco.Internal.BORepresentationConst.Unit.sClassIsAbstract, new object[] { ClassTypeInfo.ExpressionName });
			TBoldObjectLocator locator = new TBoldObjectLocator(System, ClassTypeInfo.TopSortedIndex, true);
			TBoldObject result = new TBoldObject(locator, ClassTypeInfo);
			result.SetElementFlag(BoldElements.Unit.befPersistent, Persistent && ClassTypeInfo.Persistent && System.BoldPersistent);
			result.SetElementFlag(BoldElements.Unit.befObjectWasCreatedNew, true);
			// Its transaction keeps it as not made yet, so an undo block it is made in takes it away again.
			System.StartTransaction(TBoldSystemTransactionMode.stmUnsafe);
			System.LockFreeStandingObject(result);
			result.DirectSetExistenceState(TBoldExistenceState.besExisting);
			result.DirectSetPersistenceState(result.BoldPersistent ? TBoldValuePersistenceState.bvpsModified : TBoldValuePersistenceState.bvpsTransient);
			for (int i = 0; i < result.BoldMemberCount; i++)
				result.CreateMember(i, true);
			System.MakeObjectDirty(result);
			System.AddDirtyObject(result);
			System.FBoldClassListsHandler.ObjectCreated(result.AsIObject());
			System.CommitTransaction(TBoldSystemTransactionMode.stmUnsafe);
			return result;
		}

		/// <summary>The object of a known locator, made again (as persistence does when it reads the object).</summary>
		public static TBoldObject ReCreateByTypeInfo(TBoldClassTypeInfo ClassTypeInfo, TBoldObjectLocator Locator)
		{
			TBoldObject result = new TBoldObject(Locator, ClassTypeInfo);
			result.SetElementFlag(BoldElements.Unit.befPersistent, ClassTypeInfo.Persistent && Locator.BoldSystem.BoldPersistent);
			result.DirectSetExistenceState(TBoldExistenceState.besExisting);
			result.DirectSetPersistenceState(TBoldValuePersistenceState.bvpsCurrent);
			result.CreateLoopBackObject();
			return result;
		}

		/// <summary>Its .NET object, made around its content through the class's content constructor (for an object the
		/// space makes itself: one read back, or a link object).</summary>
		internal void CreateLoopBackObject()
		{
			if (typeof(ILoopBack).IsAssignableFrom(fBoldClassTypeInfo.get_ObjectType()))
				FLoopBackObject = (ILoopBack)Unit.CreateWithContent(fBoldClassTypeInfo.get_ObjectType(), fBoldObjectLocator);
		}

		public TBoldObjectLocator BoldObjectLocator { get { return fBoldObjectLocator; } }
		public TBoldObjectLocator ObjectLocator { get { return fBoldObjectLocator; } set { fBoldObjectLocator = value; } }
		public TBoldClassTypeInfo BoldClassTypeInfo { get { return fBoldClassTypeInfo; } }
		public int BoldMemberCount { get { return fMembers.Length; } }
		public override TBoldElementTypeInfo GetBoldType() { return fBoldClassTypeInfo; }
		protected internal override TBoldSystem GetBoldSystem() { return fOwningElement as TBoldSystem; }
		public override bool BoldPersistent { get { return GetElementFlag(BoldElements.Unit.befPersistent); } }
		public string GlobalId { get { return fGlobalId; } set { fGlobalId = value; } }
		public int Timestamp { get { return fTimestamp; } set { fTimestamp = value; } }
		public bool IsReadOnly { get { return fIsReadOnly; } set { fIsReadOnly = value; } }
		public bool IsModified { get { return BoldPersistenceState == TBoldValuePersistenceState.bvpsModified; } }
		public bool BoldObjectIsNew { get { return GetElementFlag(BoldElements.Unit.befObjectWasCreatedNew); } }
		public bool BoldObjectIsDeleted { get { return BoldExistenceState == TBoldExistenceState.besDeleted; } }
		public override bool BoldDirty { get { return GetDirtyFlag(); } }

		protected internal override string GetDisplayName()
		{
			return fBoldClassTypeInfo.ExpressionName + "." + fBoldObjectLocator.BoldObjectID.AsString;
		}

		public TBoldExistenceState BoldExistenceState
		{
			get { return (TBoldExistenceState)GetInternalState(BoldElements.Unit.BoldExistenceStateMask, BoldElements.Unit.BoldESShift); }
		}

		public void DirectSetExistenceState(TBoldExistenceState Value)
		{
			SetInternalState(BoldElements.Unit.BoldExistenceStateMask, BoldElements.Unit.BoldESShift, (uint)Value);
		}

		public void DirectSetPersistenceState(TBoldValuePersistenceState Value)
		{
			SetBoldPersistenceState(Value);
		}

		internal bool GetDirtyFlag() { return GetElementFlag(BoldElements.Unit.befInDirtyList); }
		internal void SetDirtyFlag(bool Value) { SetElementFlag(BoldElements.Unit.befInDirtyList, Value); }

		/// <summary>The member at the index, made the first time it is reached.</summary>
		public TBoldMember get_BoldMembers(int index)
		{
			if (fMembers[index] == null)
				CreateMember(index, false);
			return fMembers[index];
		}

		public bool get_BoldMemberAssigned(int index) { return fMembers[index] != null; }

		public bool this[int index] { get { return get_BoldMemberAssigned(index); } }

		/// <summary>Makes a member through its class reference, the kind its description names.</summary>
		internal void CreateMember(int index, bool SetInitialValue)
		{
			TBoldMemberRTInfo memberRTInfo = fBoldClassTypeInfo.AllMembers[index];
			TBoldMember.pw memberClass = memberRTInfo.MemberClass as TBoldMember.pw;
			fMembers[index] = memberClass.__n44d8890f883820620ec58307(this, memberRTInfo, SetInitialValue) as TBoldMember;
			if (!BoldObjectIsNew && !SetInitialValue && !memberRTInfo.IsDerived)
				fMembers[index].SetBoldPersistenceState(BoldPersistent ? TBoldValuePersistenceState.bvpsInvalid : TBoldValuePersistenceState.bvpsTransient);
			else if (!memberRTInfo.Persistent || !BoldPersistent)
				fMembers[index].SetBoldPersistenceState(TBoldValuePersistenceState.bvpsTransient);
		}

		public TBoldMember get_BoldMemberByExpressionName(string Name)
		{
			TBoldMemberRTInfo memberRTInfo = fBoldClassTypeInfo.get_MemberRTInfoByExpressionName(Name);
			return memberRTInfo != null ? get_BoldMembers(memberRTInfo.index) : null;
		}

		/// <summary>A member of an object may be changed while the object exists and is not read-only.</summary>
		public bool CanModifyMember(TBoldMember Member)
		{
			if (BoldObjectIsDeleted || fIsReadOnly)
			{
				Unit.SetBoldLastFailureReason(new TBoldFailureReason(Elrevia.Eco.Internal.BORepresentationConst.Unit.sObjectIsReadOnly, this));
				return false;
			}
			return true;
		}

		public IObject AsIObject() { return fBoldObjectLocator; }

		public IBoldObjectContents get_AsIBoldObjectContents(TBoldDomainElementProxyMode Mode)
		{
			return new TBoldObject_Proxy(this, Mode);
		}

		/// <summary>The object's .NET object; one that works through the locator when the object has none of its own.</summary>
		internal ILoopBack a()
		{
			return FLoopBackObject ?? new TBoldLoopback(fBoldObjectLocator);
		}

		public object GetObjectInterface() { return FLoopBackObject != null ? (object)FLoopBackObject : fBoldObjectLocator; }

		/// <summary>The value of the member at the index, as the object's .NET object reads it: the index is the
		/// member's loop-back index (its UmlElement index), which need not be its index among the class's members.</summary>
		public object GetMemberByIndex(int index) { return get_BoldMembers(MemberIndexOfLoopback(index)).get_AsObject(); }
		public void SetMemberByIndex(int index, object value) { get_BoldMembers(MemberIndexOfLoopback(index)).set_AsObject(value); }

		/// <summary>A model whose members have no loop-back index is read by the members' own indexes.</summary>
		int MemberIndexOfLoopback(int loopbackIndex)
		{
			TBoldMemberRTInfoList members = BoldClassTypeInfo.AllMembers;
			for (int i = 0; i < members.Count; i++)
				if (members[i].LoopbackIndex == loopbackIndex) return i;
			return loopbackIndex;
		}

		public bool CanUpdate() { return !BoldObjectIsDeleted || BoldPersistent; }
		public bool WriteUnloadRestrictions() { return !BoldDirty; }

		/// <summary>Whether the object is to be written: it is dirty.</summary>
		internal bool q() { return BoldDirty; }
		/// <summary>Whether the object may take part in an update; every object may.</summary>
		internal bool t() { return true; }
		/// <summary>Suppresses derivation while the object is written: its derived members are not derived again.</summary>
		internal void f() { }
		/// <summary>After an update, the object's id is the stored one the translation list gives.</summary>
		internal void b(TBoldIDTranslationList Translationlist) { }

		/// <summary>After an update: the object is current, and a deleted one leaves the object space.</summary>
		public void CompleteUpdate()
		{
			DirectSetPersistenceState(TBoldValuePersistenceState.bvpsCurrent);
			SetElementFlag(BoldElements.Unit.befObjectWasCreatedNew, false);
			BoldSystem.RemoveDirtyObject(this);
		}

		/// <summary>
		/// Deletes the object: an end whose delete action prohibits it refuses while it has links, an end that
		/// cascades deletes the objects at its far end, and every link of the object is removed (an end through a link
		/// class deletes its link objects; a link object's own ends let go of it). Link roles follow their ends.
		/// </summary>
		public void Delete()
		{
			if (BoldObjectIsDeleted)
				return;
			if (!CanModifyMember(null))
				Unit.BoldRaiseLastFailure(this, "Delete", "");
			for (int i = 0; i < BoldMemberCount; i++)
			{
				TBoldRoleRTInfo role = fBoldClassTypeInfo.AllMembers[i] as TBoldRoleRTInfo;
				if (role == null || role.IsDerived || role.RoleType == TBoldRoleType.rtLinkRole)
					continue;
				TBoldMember member = get_BoldMembers(i);
				bool linked = member is TBoldObjectList ? ((TBoldObjectList)member).Count > 0 : member is TBoldObjectReference && ((TBoldObjectReference)member).Locator != null;
				if (linked && role.DeleteAction == TDeleteAction.daProhibit)
					{
					Unit.SetBoldLastFailureReason(new TBoldFailureReason(Elrevia.Eco.Internal.BORepresentationConst.Unit.sElementIsReadOnly, member));
					Unit.BoldRaiseLastFailure(this, "Delete", "");
				}
			}
			TBoldSystem system = BoldSystem;
			system.StartTransaction(TBoldSystemTransactionMode.stmUnsafe);
			try
			{
				DeleteLinks();
				system.CommitTransaction(TBoldSystemTransactionMode.stmUnsafe);
			}
			catch
			{
				system.RollbackTransaction(TBoldSystemTransactionMode.stmUnsafe);
				throw;
			}
		}

		void DeleteLinks()
		{
			TBoldSystem system = BoldSystem;
			system.LockFreeStandingObject(this);
			for (int i = 0; i < BoldMemberCount; i++)
			{
				TBoldRoleRTInfo role = fBoldClassTypeInfo.AllMembers[i] as TBoldRoleRTInfo;
				if (role == null || role.IsDerived || role.RoleType == TBoldRoleType.rtLinkRole)
					continue;
				TBoldMember member = get_BoldMembers(i);
				if (member is TBoldObjectList)
				{
					TBoldObjectList list = (TBoldObjectList)member;
					while (list.Count > 0)
					{
						TBoldObject other = list.GetBoldObjectAt(list.Count - 1);
						list.RemoveAt(list.Count - 1);
						if (role.DeleteAction == TDeleteAction.daCascade)
							other.Delete();
					}
				}
				else if (member is TBoldObjectReference && ((TBoldObjectReference)member).Locator != null)
				{
					TBoldObject other = ((TBoldObjectReference)member).Locator.EnsuredBoldObject;
					((TBoldObjectReference)member).Locator = null;
					if (role.DeleteAction == TDeleteAction.daCascade)
						other.Delete();
				}
			}
			DirectSetExistenceState(TBoldExistenceState.besDeleted);
			system.FBoldClassListsHandler.ObjectDeleted(AsIObject());
			if (BoldPersistent && !BoldObjectIsNew)
			{
				DirectSetPersistenceState(TBoldValuePersistenceState.bvpsModified);
				system.MakeObjectDirty(this);
			}
			else
				system.RemoveDirtyObject(this);
			system.AddDirtyObject(this);
			SendChanged();
		}

		/// <summary>Forgets the object's changes: it leaves the object space and is read again when reached.</summary>
		public void Discard()
		{
			BoldSystem.RemoveDirtyObject(this);
			if (BoldObjectIsNew)
				DirectSetExistenceState(TBoldExistenceState.besDeleted);
		}

		static TBoldObject()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
