using System;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldEcoSpaceLists;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldObjectListControllers;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Subscription;
using BoldSystemUnit = Elrevia.Eco.Internal.BoldSystem.Unit;

namespace Elrevia.Eco.Internal.BoldLinks
{
	/// <summary>
	/// The ends of an association without a link class, written from their callers. A link is set from either end:
	/// the end that is changed tells the other end's controller (in the object at the far end) to link to or unlink
	/// from its own object, so both ends always agree. A single end that takes a new object lets go of the old one.
	/// </summary>
	internal static class LinkEnds
	{
		/// <summary>The controller of the far end of the link that the member's role makes to the locator's object.</summary>
		internal static TBoldAbstractController OtherEndController(TBoldMember Member, TBoldObjectLocator Locator)
		{
			TBoldRoleRTInfo role = Member.BoldMemberRTInfo as TBoldRoleRTInfo;
			if (Locator == null || role == null || role.IndexOfOtherEnd == -1)
				return null;
			return Locator.EnsuredBoldObject.get_BoldMembers(role.IndexOfOtherEnd).GetController();
		}

		/// <summary>A single end moved from one object to another: the old object's far end lets the member's object go, the new one's takes it.</summary>
		internal static void MoveFarEnds(TBoldMember Member, TBoldObjectLocator OldLocator, TBoldObjectLocator NewLocator, bool UpdateOrderNo, TBoldLinkUnlinkMode Mode)
		{
			TBoldObjectLocator ownLocator = Member.OwningObject.BoldObjectLocator;
			TBoldAbstractController oldEnd = OtherEndController(Member, OldLocator);
			if (oldEnd != null)
				oldEnd.Unlink(ownLocator, Mode);
			TBoldAbstractController newEnd = OtherEndController(Member, NewLocator);
			if (newEnd != null)
				newEnd.LinkTo(ownLocator, UpdateOrderNo, Mode);
			// A link object's end: the other linked object's end takes the link object too, once both ends are set.
			TBoldRoleRTInfo role = (TBoldRoleRTInfo)Member.BoldMemberRTInfo;
			if (NewLocator != null && role.RoleType == TBoldRoleType.rtInnerLinkRole)
			{
				TBoldObjectReference otherInnerLinkRole = (TBoldObjectReference)Member.OwningObject.get_BoldMembers(role.OtherIndexInLinkClass);
				OtherEndController(otherInnerLinkRole, otherInnerLinkRole.Locator)?.LinkTo(ownLocator, UpdateOrderNo, Mode);
			}
		}
	}

	/// <summary>A single end: the locator of the object at the far end, and its place among that object's links.</summary>
	public class TBoldDirectSingleLinkController : TBoldAbstractObjectReferenceController
	{
		internal TBoldObjectLocator avw;
		internal int fOrderNo = -1;

		public TBoldDirectSingleLinkController(TBoldObjectReference Owner) : base(Owner) { }

		public int OrderNo { get { return fOrderNo; } }

		protected internal override TBoldMember_Proxy GetProxyObject(TBoldDomainElementProxyMode Mode)
		{
			return new TBoldDirectSingleLinkController_Proxy(OwningReference, Mode);
		}

		public override TBoldObjectLocator GetLocator() { return avw; }

		public override void SetLocator(TBoldObjectLocator NewLocator)
		{
			if (!StartModify())
				BoldSystemUnit.BoldRaiseLastFailure(OwningReference, "SetLocator", "");
			try
			{
				TBoldObjectLocator oldLocator = avw;
				PreChange();
				avw = NewLocator;
				LinkEnds.MoveFarEnds(OwningReference, oldLocator, NewLocator, true, TBoldLinkUnlinkMode.blulMarkModified);
				Changed();
			}
			finally
			{
				EndModify();
			}
		}

		/// <summary>The far end let go of this object.</summary>
		public override void Unlink(TBoldObjectLocator OldLocator, TBoldLinkUnlinkMode Mode)
		{
			if (avw == OldLocator && avw != null)
			{
				PreChange();
				avw = null;
				Changed();
			}
		}

		/// <summary>The far end took this object: a single end that held another object lets that one go.</summary>
		public override void LinkTo(TBoldObjectLocator NewLocator, bool updateOrderNo, TBoldLinkUnlinkMode Mode)
		{
			if (avw == NewLocator)
				return;
			TBoldObjectLocator oldLocator = avw;
			PreChange();
			avw = NewLocator;
			TBoldAbstractController oldEnd = LinkEnds.OtherEndController(OwningReference, oldLocator);
			if (oldEnd != null)
				oldEnd.Unlink(OwningReference.OwningObject.BoldObjectLocator, Mode);
			Changed();
		}

		public override void MakeDbCurrent()
		{
			DbFetchOwningMember();
		}

		/// <summary>Sets the link as persistence, undo or rollback give it, without telling the far end.</summary>
		public void SetFromId(TBoldObjectId Id, TBoldDomainElementProxyMode Mode)
		{
			TBoldObjectLocator newLocator = LocatorForID(Id);
			if (newLocator == avw)
				return;
			if (Mode == TBoldDomainElementProxyMode.bdepUnDo || Mode == TBoldDomainElementProxyMode.bdepContents)
			{
				TBoldObjectLocator oldLocator = avw;
				avw = newLocator;
				LinkEnds.MoveFarEnds(OwningReference, oldLocator, newLocator, false, TBoldLinkUnlinkMode.blulNone);
			}
			else
				avw = newLocator;
			OwningReference.SendChanged();
		}

		public void SetOrderNo(int OrderNo, TBoldDomainElementProxyMode Mode)
		{
			fOrderNo = OrderNo;
		}

		/// <summary>The ordered far end moved this object to another place: a change of the end, to be stored.</summary>
		internal void ChangeOrderNo(int OrderNo)
		{
			if (fOrderNo == OrderNo)
				return;
			PreChange();
			fOrderNo = OrderNo;
			Changed();
		}
	}

	/// <summary>A multi end's value as a list of ids, set as persistence, undo or rollback give it.</summary>
	internal class TBoldDirectMultiLinkController_Proxy : TBoldMember_Proxy
	{
		public TBoldDirectMultiLinkController_Proxy(TBoldDomainElement ProxedElement, TBoldDomainElementProxyMode Mode) : base(ProxedElement, Mode) { }

		TBoldDirectMultiLinkController Controller { get { return (TBoldDirectMultiLinkController)ProxedMember.GetController(); } }

		public override object get_BoxedContent()
		{
			TBoldObjectIdList ids = new TBoldObjectIdList();
			for (int i = 0; i < Controller.GetCount(); i++)
				ids.Add(Controller.GetLocator(i).BoldObjectID);
			return new TBoldIdListContents(ids);
		}

		public override void set_BoxedContent(object Value)
		{
			// Persistence writes the stored list: the end is current before its change is sent.
			if (Mode == TBoldDomainElementProxyMode.bdepPMIn)
				ProxedMember.SetBoldPersistenceState(BoldValueInterfaces.TBoldValuePersistenceState.bvpsCurrent);
			Controller.SetFromIdList(((TBoldIdListContents)Value).List);
		}

		public override Type get_BoxedType() { return typeof(TBoldIdListContents); }
	}

	/// <summary>A multi end: the locators of the objects at the far end, in order.</summary>
	public class TBoldDirectMultiLinkController : TBoldAbstractObjectListController
	{
		internal TBoldObjectLocatorList fLocators = new TBoldObjectLocatorList();

		public TBoldDirectMultiLinkController(TBoldObjectList OwningList) : base(OwningList) { }

		public TBoldObjectLocatorList LocatorList { get { return fLocators; } }

		protected internal override TBoldMember_Proxy GetProxyObject(TBoldDomainElementProxyMode Mode)
		{
			return new TBoldDirectMultiLinkController_Proxy(OwningList, Mode);
		}

		TBoldObjectLocator OwnLocator { get { return OwningList.OwningObject.BoldObjectLocator; } }

		public override int GetCount() { return fLocators.Count; }
		public override TBoldObjectLocator GetLocator(int index) { return fLocators[index]; }
		public override bool IncludesLocator(TBoldObjectLocator Item) { return fLocators.get_LocatorInList(Item); }
		public override int IndexOfLocator(TBoldObjectLocator Item) { return fLocators.IndexOf(Item); }

		public override TBoldObjectLocator GetLocatorByQualifiersAndSubscribe(Elrevia.Eco.ObjectRepresentation.IElement[] MemberList, SubscriberPair SubscriberBlock)
		{
			return null;
		}

		protected internal void Modify(Action change)
		{
			if (!StartModify())
				BoldSystemUnit.BoldRaiseLastFailure(OwningList, "Modify", "");
			try
			{
				PreChange();
				change();
				Changed();
				NumberLinks();
			}
			finally
			{
				EndModify();
			}
		}

		/// <summary>An ordered end gives each object's single end its place in the end, which a store keeps.</summary>
		void NumberLinks()
		{
			if (((TBoldRoleRTInfo)OwningList.BoldMemberRTInfo).IsOrdered)
				for (int i = 0; i < fLocators.Count; i++)
					(LinkEnds.OtherEndController(OwningList, fLocators[i]) as TBoldDirectSingleLinkController)?.ChangeOrderNo(i);
		}

		public override void AddLocator(TBoldObjectLocator Element)
		{
			InsertLocator(fLocators.Count, Element);
		}

		public override void InsertLocator(int index, TBoldObjectLocator Element)
		{
			Modify(() =>
			{
				fLocators.Insert(index, Element);
				TBoldAbstractController otherEnd = LinkEnds.OtherEndController(OwningList, Element);
				if (otherEnd != null)
					otherEnd.LinkTo(OwnLocator, true, TBoldLinkUnlinkMode.blulMarkModified);
			});
		}

		public override void SetLocator(int index, TBoldObjectLocator Value)
		{
			RemoveByIndex(index);
			InsertLocator(index, Value);
		}

		public override void RemoveByIndex(int index)
		{
			Modify(() =>
			{
				TBoldObjectLocator locator = fLocators[index];
				fLocators.RemoveByIndex(index);
				TBoldAbstractController otherEnd = LinkEnds.OtherEndController(OwningList, locator);
				if (otherEnd != null)
					otherEnd.Unlink(OwnLocator, TBoldLinkUnlinkMode.blulMarkModified);
			});
		}

		public override void Move(int CurrentIndex, int NewIndex)
		{
			Modify(() => fLocators.Move(CurrentIndex, NewIndex));
		}

		/// <summary>The far end (a single end) let go of this object.</summary>
		public override void Unlink(TBoldObjectLocator OldLocator, TBoldLinkUnlinkMode Mode)
		{
			if (fLocators.get_LocatorInList(OldLocator))
			{
				PreChange();
				fLocators.Remove(OldLocator);
				Changed();
			}
		}

		/// <summary>The far end (a single end) took this object.</summary>
		public override void LinkTo(TBoldObjectLocator NewLocator, bool updateOrderNo, TBoldLinkUnlinkMode Mode)
		{
			if (!fLocators.get_LocatorInList(NewLocator))
			{
				PreChange();
				fLocators.Add(NewLocator);
				Changed();
				if (updateOrderNo)
					NumberLinks();
			}
		}

		public override void MakeDbCurrent()
		{
			DbFetchOwningMember();
		}

		/// <summary>Sets the list as persistence, undo or rollback give it, without telling the far ends.</summary>
		public void SetFromIdList(TBoldObjectIdList List)
		{
			fLocators.Clear();
			for (int i = 0; i < List.Count; i++)
				fLocators.Add(LocatorForID(List.get_ObjectIds(i)));
			OwningList.SendChanged();
		}
	}
}

namespace Elrevia.Eco.Internal.BoldLinks
{
	/// <summary>
	/// The ends of an association with a link class (an association class), written from their callers. A link is a
	/// link object of the link class whose two inner link roles lead to the linked objects. Linking two objects
	/// through an end makes a link object, and unlinking deletes it. The link object's inner link roles tell the ends
	/// they lead to (LinkTo and Unlink, given the link object), so both ends and their link roles always agree.
	/// </summary>
	internal static class LinkClassEnds
	{
		static TBoldObjectReference InnerLinkRole(TBoldObjectLocator LinkObject, int Index)
		{
			return (TBoldObjectReference)LinkObject.EnsuredBoldObject.get_BoldMembers(Index);
		}

		/// <summary>A new link object of the member's link class.</summary>
		internal static TBoldObjectLocator NewLinkObject(TBoldMember Member)
		{
			TBoldObject linkObject = TBoldObject.CreateByTypeInfo(((TBoldRoleRTInfo)Member.BoldMemberRTInfo).LinkClassTypeInfo, Member.BoldSystem, Member.OwningObject.BoldPersistent);
			linkObject.CreateLoopBackObject();
			return linkObject.BoldObjectLocator;
		}

		/// <summary>The link object's ends set to the member's object and the other object, in that order, so that the other's end finds both.</summary>
		internal static void SetEnds(TBoldMember Member, TBoldObjectLocator LinkObject, TBoldObjectLocator Other)
		{
			TBoldRoleRTInfo role = (TBoldRoleRTInfo)Member.BoldMemberRTInfo;
			InnerLinkRole(LinkObject, role.OwnIndexInLinkClass).Locator = Member.OwningObject.BoldObjectLocator;
			InnerLinkRole(LinkObject, role.OtherIndexInLinkClass).Locator = Other;
		}

		/// <summary>The object a link object links the member's object to (null while the link object has no such end).</summary>
		internal static TBoldObjectLocator OtherEnd(TBoldMember Member, TBoldObjectLocator LinkObject)
		{
			return InnerLinkRole(LinkObject, ((TBoldRoleRTInfo)Member.BoldMemberRTInfo).OtherIndexInLinkClass).Locator;
		}

		/// <summary>The end changed: the link role beside it, which lists its link objects, tells its subscribers too.</summary>
		internal static void LinkObjectsChanged(TBoldMember Member)
		{
			Member.OwningObject.get_BoldMembers(((TBoldRoleRTInfo)Member.BoldMemberRTInfo).IndexOfLinkObjectRole).SendChanged();
		}
	}

	/// <summary>An indirect single end's value: the link object's id and the other object's id.</summary>
	internal class TBoldIndirectSingleLinkController_Proxy : TBoldMember_Proxy
	{
		public TBoldIndirectSingleLinkController_Proxy(TBoldDomainElement ProxedElement, TBoldDomainElementProxyMode Mode) : base(ProxedElement, Mode) { }

		TBoldIndirectSingleLinkController Controller { get { return (TBoldIndirectSingleLinkController)ProxedMember.GetController(); } }

		public override object get_BoxedContent()
		{
			return new TBoldIdPairContents(Controller.LinkObject?.BoldObjectID, Controller.GetLocator()?.BoldObjectID);
		}

		public override void set_BoxedContent(object Value)
		{
			Controller.SetFromIds(((TBoldIdPairContents)Value).Id1, ((TBoldIdPairContents)Value).Id2);
		}

		public override Type get_BoxedType() { return typeof(TBoldIdPairContents); }
	}

	/// <summary>A single end through a link class: the object at the far end and the link object that links it.</summary>
	public class TBoldIndirectSingleLinkController : TBoldAbstractObjectReferenceController
	{
		internal TBoldObjectLocator avw;
		internal TBoldObjectLocator fLinkObject;

		public TBoldIndirectSingleLinkController(TBoldObjectReference Owner) : base(Owner) { }

		public TBoldObjectLocator LinkObject { get { return fLinkObject; } }

		protected internal override TBoldMember_Proxy GetProxyObject(TBoldDomainElementProxyMode Mode)
		{
			return new TBoldIndirectSingleLinkController_Proxy(OwningReference, Mode);
		}

		public override TBoldObjectLocator GetLocator() { return avw; }

		/// <summary>The old link object is deleted, and a new one made for the new object (whose end then takes this object).</summary>
		public override void SetLocator(TBoldObjectLocator NewLocator)
		{
			if (NewLocator == avw)
				return;
			if (!StartModify())
				BoldSystemUnit.BoldRaiseLastFailure(OwningReference, "SetLocator", "");
			try
			{
				TBoldObjectLocator oldLinkObject = fLinkObject;
				PreChange();
				avw = NewLocator;
				fLinkObject = NewLocator != null ? LinkClassEnds.NewLinkObject(OwningReference) : null;
				if (fLinkObject != null)
					LinkClassEnds.SetEnds(OwningReference, fLinkObject, NewLocator);
				Changed();
				LinkClassEnds.LinkObjectsChanged(OwningReference);
				if (oldLinkObject != null)
					oldLinkObject.EnsuredBoldObject.Delete();
			}
			finally
			{
				EndModify();
			}
		}

		/// <summary>The link object let go of this object.</summary>
		public override void Unlink(TBoldObjectLocator LinkObject, TBoldLinkUnlinkMode Mode)
		{
			if (fLinkObject == LinkObject && LinkObject != null)
			{
				PreChange();
				avw = null;
				fLinkObject = null;
				Changed();
				LinkClassEnds.LinkObjectsChanged(OwningReference);
			}
		}

		/// <summary>A link object took this object: a single end that held another link lets it go (its link object is deleted).</summary>
		public override void LinkTo(TBoldObjectLocator LinkObject, bool updateOrderNo, TBoldLinkUnlinkMode Mode)
		{
			TBoldObjectLocator other = LinkClassEnds.OtherEnd(OwningReference, LinkObject);
			if (fLinkObject == LinkObject || other == null)
				return;
			TBoldObjectLocator oldLinkObject = fLinkObject;
			PreChange();
			avw = other;
			fLinkObject = LinkObject;
			Changed();
			LinkClassEnds.LinkObjectsChanged(OwningReference);
			if (oldLinkObject != null)
				oldLinkObject.EnsuredBoldObject.Delete();
		}

		public override void MakeDbCurrent()
		{
			DbFetchOwningMember();
		}

		/// <summary>Sets the link as persistence, undo or rollback give it; the link objects tell the far ends.</summary>
		public void SetFromIds(TBoldObjectId LinkObjectId, TBoldObjectId Id)
		{
			fLinkObject = LocatorForID(LinkObjectId);
			avw = LocatorForID(Id);
			OwningReference.SendChanged();
			LinkClassEnds.LinkObjectsChanged(OwningReference);
		}
	}

	/// <summary>An indirect multi end's value: the link objects' ids and the other objects' ids, in order.</summary>
	internal class TBoldIndirectMultiLinkController_Proxy : TBoldMember_Proxy
	{
		public TBoldIndirectMultiLinkController_Proxy(TBoldDomainElement ProxedElement, TBoldDomainElementProxyMode Mode) : base(ProxedElement, Mode) { }

		TBoldIndirectMultiLinkController Controller { get { return (TBoldIndirectMultiLinkController)ProxedMember.GetController(); } }

		public override object get_BoxedContent()
		{
			TBoldIdListPairContents pairs = new TBoldIdListPairContents();
			for (int i = 0; i < Controller.GetCount(); i++)
			{
				pairs.List1.Add(Controller.c()[i].BoldObjectID);
				pairs.List2.Add(Controller.GetLocator(i).BoldObjectID);
			}
			return pairs;
		}

		public override void set_BoxedContent(object Value)
		{
			Controller.SetFromIdLists((TBoldIdListPairContents)Value);
		}

		public override Type get_BoxedType() { return typeof(TBoldIdListPairContents); }
	}

	/// <summary>A multi end through a link class: the objects at the far end and, in the same order, the link objects that link them.</summary>
	public class TBoldIndirectMultiLinkController : TBoldDirectMultiLinkController
	{
		internal TBoldObjectLocatorList fLinkObjects = new TBoldObjectLocatorList();

		public TBoldIndirectMultiLinkController(TBoldObjectList OwningList) : base(OwningList) { }

		/// <summary>The link objects, in the order of the objects they link.</summary>
		internal TBoldObjectLocatorList c() { return fLinkObjects; }

		protected internal override TBoldMember_Proxy GetProxyObject(TBoldDomainElementProxyMode Mode)
		{
			return new TBoldIndirectMultiLinkController_Proxy(OwningList, Mode);
		}

		/// <summary>A new link object links the object (whose end then takes this object).</summary>
		public override void InsertLocator(int index, TBoldObjectLocator Element)
		{
			Modify(() =>
			{
				TBoldObjectLocator linkObject = LinkClassEnds.NewLinkObject(OwningList);
				fLocators.Insert(index, Element);
				fLinkObjects.Insert(index, linkObject);
				LinkClassEnds.SetEnds(OwningList, linkObject, Element);
			});
			LinkClassEnds.LinkObjectsChanged(OwningList);
		}

		/// <summary>The link object is deleted (and the far end lets this object go).</summary>
		public override void RemoveByIndex(int index)
		{
			TBoldObjectLocator linkObject = fLinkObjects[index];
			Modify(() =>
			{
				fLocators.RemoveByIndex(index);
				fLinkObjects.RemoveByIndex(index);
			});
			LinkClassEnds.LinkObjectsChanged(OwningList);
			linkObject.EnsuredBoldObject.Delete();
		}

		public override void Move(int CurrentIndex, int NewIndex)
		{
			Modify(() =>
			{
				fLocators.Move(CurrentIndex, NewIndex);
				fLinkObjects.Move(CurrentIndex, NewIndex);
			});
			LinkClassEnds.LinkObjectsChanged(OwningList);
		}

		/// <summary>The link object let go of this object.</summary>
		public override void Unlink(TBoldObjectLocator LinkObject, TBoldLinkUnlinkMode Mode)
		{
			int index = fLinkObjects.IndexOf(LinkObject);
			if (index != -1)
			{
				PreChange();
				fLocators.RemoveByIndex(index);
				fLinkObjects.RemoveByIndex(index);
				Changed();
				LinkClassEnds.LinkObjectsChanged(OwningList);
			}
		}

		/// <summary>A link object took this object: the object it links is added, once both of its ends are set.</summary>
		public override void LinkTo(TBoldObjectLocator LinkObject, bool updateOrderNo, TBoldLinkUnlinkMode Mode)
		{
			TBoldObjectLocator other = LinkClassEnds.OtherEnd(OwningList, LinkObject);
			if (!fLinkObjects.get_LocatorInList(LinkObject) && other != null)
			{
				PreChange();
				fLocators.Add(other);
				fLinkObjects.Add(LinkObject);
				Changed();
				LinkClassEnds.LinkObjectsChanged(OwningList);
			}
		}

		/// <summary>Sets the lists as persistence, undo or rollback give them; the link objects tell the far ends.</summary>
		public void SetFromIdLists(TBoldIdListPairContents Pairs)
		{
			fLinkObjects.Clear();
			for (int i = 0; i < Pairs.List1.Count; i++)
				fLinkObjects.Add(LocatorForID(Pairs.List1.get_ObjectIds(i)));
			SetFromIdList(Pairs.List2);
			LinkClassEnds.LinkObjectsChanged(OwningList);
		}
	}

	/// <summary>
	/// An inner link role of a link object: a single end to one of the linked objects, set when the link object is
	/// made. The end it leads to takes the link object, and so does the other linked object's end once both are set;
	/// a link object's end is not moved to another object.
	/// </summary>
	public class TBoldLinkObjectSingleLinkController : TBoldDirectSingleLinkController
	{
		public TBoldLinkObjectSingleLinkController(TBoldObjectReference Owner) : base(Owner) { }

		public override void SetLocator(TBoldObjectLocator NewLocator)
		{
			if (avw != null && NewLocator != null && NewLocator != avw)
				throw new EcoException(Elrevia.Eco.Internal.BORepresentationConst.Unit.sCannotChangeLinkObject, new object[] { GetType().Name });
			base.SetLocator(NewLocator);
		}
	}

	/// <summary>A single end's link role: the link object of the end beside it, which it follows.</summary>
	public class TBoldLinkObjectReferenceController : TBoldAbstractObjectReferenceController
	{
		public TBoldLinkObjectReferenceController(TBoldObjectReference Owner) : base(Owner) { }

		TBoldIndirectSingleLinkController MainRoleController { get { return (TBoldIndirectSingleLinkController)ControllerForMainRole(); } }

		protected internal override TBoldMember_Proxy GetProxyObject(TBoldDomainElementProxyMode Mode)
		{
			throw new EBoldInternal("Can't access Link Object Reference directly");
		}

		public override TBoldObjectLocator GetLocator() { return MainRoleController.LinkObject; }

		public override void SetLocator(TBoldObjectLocator NewLocator)
		{
			throw new EcoException(Elrevia.Eco.Internal.BORepresentationConst.Unit.sCannotSetLinkObjectReference, new object[] { GetType().Name });
		}

		/// <summary>Loading the end beside it loads the link object; this reference is then current.</summary>
		public override void MakeDbCurrent()
		{
			MainRoleController.OwningReference.EnsureContentsCurrent();
			OwningReference.BoldPersistenceState = TBoldValuePersistenceState.bvpsCurrent;
		}
	}
}
