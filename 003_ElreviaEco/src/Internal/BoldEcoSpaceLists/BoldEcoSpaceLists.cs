/*
 * Lets a list of object locators be searched by the values of a chosen set of members.
 * InitMembersIndex installs a TBoldMembersHashIndex under the static Unit.FirstIndexSlot. As each
 * locator is added, the index subscribes its MemberChangedAdapter to every indexed member value. A
 * lookup builds a TBoldMembersKey whose hash is summed the same way as the items' hashes, then
 * compares values position by position. When any indexed value changes, the adapter tells the
 * owning list, which removes and frees the whole index.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldEcoSpaceLists;
using Elrevia.Eco.Internal.BoldHashIndexes;
using Elrevia.Eco.Internal.BoldIndex;
using Elrevia.Eco.Internal.BoldIndexableList;
using Elrevia.Eco.Internal.BORepresentationConst;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldEcoSpaceLists
{
	// unit BoldEcoSpaceLists

	public class TBoldObjectAttributeIndexList : TBoldIndexableList
	{
		internal bool GetHasMembersIndex()
		{
			// True only when the slot was set, lies below this list's index count and holds a
			// members index; a slot of -1 or one past the end means no index is installed.
			return Unit.FirstIndexSlot != -1 && IndexCount > Unit.FirstIndexSlot && this[Unit.FirstIndexSlot] is TBoldMembersHashIndex;
		}
		internal TBoldMembersHashIndex GetMembersIndex()
		{
			return this[Unit.FirstIndexSlot] as TBoldMembersHashIndex;
		}
		internal TBoldMembersHashIndex CreateMembersIndex(IObjectList ObjectList, IStructuralFeatureCollection Members)
		{
			return new TBoldMembersHashIndex(this, ObjectList, Members);
		}
		internal virtual void NotifyMemberIndexBad()
		{
			// Reached through the index's adapter when an indexed value changes. The index is
			// dropped whole, since its stored hashes may no longer match the values.
			if (HasMembersIndex) {TBoldIndex j = GetMembersIndex(); RemoveAndFreeIndex(ref j, false); }
		}
		protected internal virtual void EnsureLazyCreateIndexes()
		{
		}
		public void InitMembersIndex(IObjectList ObjectList, IStructuralFeatureCollection MemberList)
		{
			// Indexes from EnsureLazyCreateIndexes are created before the members index is placed.
			// An existing slot is reused by replacing its index; otherwise the index is appended
			// and its slot passed to SetIndexVariable.
			EnsureLazyCreateIndexes(); if (Unit.FirstIndexSlot != -1 && IndexCount > Unit.FirstIndexSlot) this[Unit.FirstIndexSlot] = CreateMembersIndex(ObjectList, MemberList); else Elrevia.Eco.Internal.BoldIndexableList.Unit.SetIndexVariable(ref Unit.FirstIndexSlot, AddIndex(CreateMembersIndex(ObjectList, MemberList)));
		}
		[Browsable(false)]
		public bool HasMembersIndex
		{
			get
			{
				return GetHasMembersIndex();
			}
		}
		public IObject GetLocatorByAttributesAndSubscribe(IElement[] MemberList, Elrevia.Eco.Subscription.SubscriberPair SubscriberBlock)
		{
			// Requires the members index to be in place; the check only reports in debug builds.
			if (!(this[Unit.FirstIndexSlot] is TBoldMembersHashIndex)) System.Diagnostics.Debug.Assert(false, "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldEcoSpaceLists.pas(142,13): " + "Assertion failure");
			return (this[Unit.FirstIndexSlot] as TBoldMembersHashIndex).GetLocatorByAttributesAndSubscribe(MemberList, SubscriberBlock);
		}
	}

	public class TBoldMembersHashIndex : TBoldHashIndex
	{
		internal IStructuralFeature[] features;
		internal MemberChangedAdapter memberChangedAdapter;
		internal TBoldObjectAttributeIndexList owner;
		internal IObjectList objectList;

		internal void NotifyOwnerIndexBad()
		{
			owner.NotifyMemberIndexBad();
		}
		protected internal TBoldMembersHashIndex(TBoldObjectAttributeIndexList Owner, IObjectList ObjectList, IStructuralFeatureCollection Members)
		{
			features = new IStructuralFeature[Members.Count];
			for (int i = 0; i < Members.Count; i++)
				features[i] = Members[i];
			memberChangedAdapter = new MemberChangedAdapter(this);
			owner = Owner;
			objectList = ObjectList;
		}
		protected internal override uint HashItem(object Item)
		{
			// Sums the hash codes of the item's feature values in unchecked uint arithmetic,
			// skipping nulls; TBoldMembersKey sums its values the same way. Example: hash codes 3
			// and 4 give 7 in either order, so Match must tell the orders apart.
			uint result = 0U;
			IObject obj = ObjectFromItem(Item);
			for (int i = 0; i < features.Length; i++)
			{
				object value = ((IElement)((IFeatured)obj).Properties[features[i]]).AsObject;
				if (value != null) result = unchecked(result + (uint)value.GetHashCode());
			}
			return result;
		}
		protected internal override bool Match(object Key, object Item)
		{
			IElement[] keyAttributes = (Key as TBoldMembersKey).AttributeList;
			IObject obj = ObjectFromItem(Item);
			// A key of a different length never matches. Otherwise each key element must be
			// IsEqual to the member value at the same position, and the loop stops at the first
			// mismatch. Zero features and an empty key match.
			bool result = features.Length == (keyAttributes != null ? keyAttributes.Length : 0);
			for (int i = 0; result && i < features.Length; i++)
				result = keyAttributes[i].IsEqual((IElement)((IFeatured)obj).Properties[features[i]]);
			return result;
		}
		protected internal override uint Hash(object Key)
		{
			return (Key as TBoldMembersKey).Hash();
		}
		protected internal TBoldObjectLocator LocatorFromItem(object Item)
		{
			if (Item != null && !(Item is TBoldObjectLocator)) System.Diagnostics.Debug.Assert(false, "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldEcoSpaceLists.pas(308,11): " + "Assertion failure"); return Item as TBoldObjectLocator;
		}
		protected internal IObject ObjectFromItem(object Item)
		{
			return LocatorFromItem(Item) as IObject;
		}
		public override void Clear([DefaultParameterValue(false)] bool DestroyObjects)
		{
			// The old adapter is deactivated and replaced, so items added after clearing subscribe
			// through a fresh adapter.
			if (memberChangedAdapter != null) { memberChangedAdapter.Deactivate(); memberChangedAdapter = new MemberChangedAdapter(this); } base.Clear(DestroyObjects);
		}
		public override void Add(object Item)
		{
			base.Add(Item);
			// Null entries get no subscriptions. Every other entry subscribes the adapter to each
			// indexed member value, which is how a change reaches NotifyMemberIndexBad.
			if (Item != null)
			{
				if (!(Item is TBoldObjectLocator)) System.Diagnostics.Debug.Assert(false, "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldEcoSpaceLists.pas(115,13): " + "Assertion failure");
				for (int i = 0; i < features.Length; i++)
					((IElement)((IFeatured)ObjectFromItem(Item)).Properties[features[i]]).SubscribeToValue(memberChangedAdapter as ISubscriber);
			}
		}
		public IObject GetLocatorByAttributesAndSubscribe(IElement[] MemberList, Elrevia.Eco.Subscription.SubscriberPair SubscriberBlock)
		{
			// Subscriptions are made only when both a subscriber pair is given and an object is
			// found; its ResubscribeSubscriber is then subscribed to each indexed member's value.
			IObject result = LocatorFromItem(Find(new TBoldMembersKey(MemberList))) as IObject;
			if (SubscriberBlock != null && result != null)
			{
				for (int i = 0; i < features.Length; i++)
				{
					IProperty property = ((IFeatured)result).Properties[features[i]];
					((IElement)property).SubscribeToValue(SubscriberBlock.ResubscribeSubscriber);
				}
			}
			return result;
		}
	}

	public class MemberChangedAdapter : SubscriberAdapterBase
	{
		protected override void DoReceive(object sender, EventArgs e)
		{
			((TBoldMembersHashIndex)(object)base.ActualSubscriber).NotifyOwnerIndexBad();
		}
		public MemberChangedAdapter(object subscriber) : base (subscriber) { }
	}

	internal class TBoldMembersKey
	{
		internal IElement[] attributes;
		internal uint hashValue;

		public TBoldMembersKey(params IElement[] Attributes)
		{
			// A null array gives an empty key with hash 0. The hash is summed once here, skipping
			// nulls, exactly as HashItem does for items.
			attributes = new IElement[Attributes != null ? Attributes.Length : 0];
			hashValue = 0U;
			for (int i = 0; i < attributes.Length; i++)
			{
				AttributeList[i] = Attributes[i];
				object value = AttributeList[i].AsObject;
				if (value != null) hashValue = unchecked(hashValue + (uint)value.GetHashCode());
			}
		}
		[Browsable(false)]
		public IElement[] AttributeList
		{
			get
			{
				return attributes;
			}
		}
		public uint Hash()
		{
			return hashValue;
		}
	}
}
