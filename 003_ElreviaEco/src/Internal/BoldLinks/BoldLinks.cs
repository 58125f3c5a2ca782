using System;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldEcoSpaceLists;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldObjectListControllers;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldSystemRT;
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

		void Modify(Action change)
		{
			if (!StartModify())
				BoldSystemUnit.BoldRaiseLastFailure(OwningList, "Modify", "");
			try
			{
				PreChange();
				change();
				Changed();
			}
			finally
			{
				EndModify();
			}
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
	/// The ends of an association with a link class (an association class): the object lists and references are
	/// made for such a model, but the links through a link object are not written yet, so each refuses its use.
	/// </summary>
	internal static class LinkClassEnds
	{
		internal static Exception NotWritten(TBoldMember Member)
		{
			return new EBoldInternal("%s: links through an association class are not supported", new object[] { Member.DisplayName }, default(afv));
		}
	}

	public class TBoldIndirectSingleLinkController : TBoldDirectSingleLinkController
	{
		public TBoldIndirectSingleLinkController(TBoldObjectReference Owner) : base(Owner) { }
		public override void SetLocator(TBoldObjectLocator NewLocator) { throw LinkClassEnds.NotWritten(OwningReference); }
	}

	public class TBoldLinkObjectSingleLinkController : TBoldDirectSingleLinkController
	{
		public TBoldLinkObjectSingleLinkController(TBoldObjectReference Owner) : base(Owner) { }
		public override void SetLocator(TBoldObjectLocator NewLocator) { throw LinkClassEnds.NotWritten(OwningReference); }
	}

	public class TBoldLinkObjectReferenceController : TBoldDirectSingleLinkController
	{
		public TBoldLinkObjectReferenceController(TBoldObjectReference Owner) : base(Owner) { }
		public override void SetLocator(TBoldObjectLocator NewLocator) { throw LinkClassEnds.NotWritten(OwningReference); }
	}

	public class TBoldIndirectMultiLinkController : TBoldDirectMultiLinkController
	{
		public TBoldIndirectMultiLinkController(TBoldObjectList OwningList) : base(OwningList) { }
		public override void InsertLocator(int index, TBoldObjectLocator Element) { throw LinkClassEnds.NotWritten(OwningList); }
	}

	public class TBoldLinkObjectListController : TBoldDirectMultiLinkController
	{
		public TBoldLinkObjectListController(TBoldObjectList OwningList) : base(OwningList) { }
		public override void InsertLocator(int index, TBoldObjectLocator Element) { throw LinkClassEnds.NotWritten(OwningList); }
	}
}
