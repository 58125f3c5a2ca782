/*
 * TBoldList's public operations (Add, Includes, IndexOf, Insert, RemoveAt) forward to protected
 * element methods that each kind of list overrides, while Move and RemoveByIndex default to the
 * controller in fListController. DuplicateControl turns the duplicate mode into a decision for a
 * caller that has already found the element in the list. TBoldMemberList implements the element
 * methods over a plain ArrayList and overrides Move and RemoveByIndex, so it never uses a
 * controller. Its nested class reference pu builds a TBoldMemberList from an element type and
 * names TBoldMember's reference as its parent.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.ObjectRepresentation;

namespace Elrevia.Eco.Internal.BoldSystem
{
	/// <summary>
	/// A member holding a list of elements: objects or other members. Written from its callers: the kinds of list
	/// keep their elements through a list controller (a stand-alone list, a class's extent, the ends of a link) and
	/// the duplicate mode decides what a duplicate does.
	/// </summary>
	public abstract class TBoldList : TBoldMember
	{
		internal TBoldListController fListController;
		internal TBoldListDupMode fDuplicateMode;

		protected TBoldList() { }
		protected TBoldList(TBoldElementTypeInfo ElementTypeInfo, int dummy) : base(ElementTypeInfo, dummy) { }
		protected TBoldList(TBoldObject OwningObject, TBoldMemberRTInfo MemberRTInfo, bool SetInitialValue) : base(OwningObject, MemberRTInfo, SetInitialValue) { }
		protected TBoldList(TBoldDomainElement OwningElement, bool dummy) : base(OwningElement, dummy) { }

		public TBoldListController ListController { get { return fListController; } set { fListController = value; } }
		internal override TBoldAbstractController GetController() { return fListController; }
		public TBoldListDupMode DuplicateMode { get { return fDuplicateMode; } set { fDuplicateMode = value; } }

		protected internal abstract void AddElement(TBoldElement Element);
		protected internal virtual void AllocateData() { }
		protected internal virtual void FreeData() { }
		protected internal abstract bool IncludesElement(TBoldElement Item);
		protected internal abstract int IndexOfElement(TBoldElement Item);
		protected internal abstract void InsertElement(int index, TBoldElement Element);
		protected internal abstract void InternalClear();
		internal virtual void PrepareClear() { }
		public abstract TBoldElement GetElement(int index);
		public abstract void SetElement(int index, TBoldElement Value);
		public abstract int GetCount();
		/// <summary>
		/// These defaults work through ListController; TBoldMemberList overrides both to act on its
		/// own ArrayList.
		/// </summary>
		public virtual void Move(int CurIndex, int NewIndex) { ListController.Move(CurIndex, NewIndex); }
		public virtual void RemoveByIndex(int index) { ListController.RemoveByIndex(index); }
		public virtual void EnsureRange(int FromIndex, int ToIndex) { }
		/// <summary>
		/// Both checks accept any index and element unless a kind overrides them.
		/// </summary>
		public virtual bool CanInsert(int index, TBoldElement Element, object Subscriber) { return true; }
		public virtual bool CanSet(int index, TBoldElement Element, object Subscriber) { return true; }

		public int Count { get { return GetCount(); } }
		public TBoldElement this[int index] { get { return GetElement(index); } }

		/// <summary>What a duplicate does: merged lists leave it out, lists that allow it take it, others refuse it.</summary>
		internal bool DuplicateControl()
		{
			// Called only after a duplicate has been found: bldmError throws with the list's
			// DisplayName, bldmAllow returns true so the caller adds anyway, and any other mode
			// returns false so the element is left out.
			if (DuplicateMode == TBoldListDupMode.bldmError)
				throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Elrevia.Eco.Internal.BORepresentationConst.Unit.sDuplicateValueInList, new object[] { DisplayName });
			return DuplicateMode == TBoldListDupMode.bldmAllow;
		}

		public void Add(TBoldElement Element) { AddElement(Element); }
		public bool Includes(TBoldElement Item) { return IncludesElement(Item); }
		public int IndexOf(TBoldElement Item) { return IndexOfElement(Item); }
		public void Insert(int index, TBoldElement Element) { InsertElement(index, Element); }
		public void RemoveAt(int index) { RemoveByIndex(index); }

		public void Remove(TBoldElement Item)
		{
			int index = IndexOfElement(Item);
			// -1 means not found, so removing an absent element does nothing. In TBoldMemberList
			// the index comes from Object.Equals, not from the value comparison that
			// IncludesElement uses.
			if (index != -1)
				RemoveByIndex(index);
		}

		public void Clear()
		{
			// On an empty list neither hook runs; otherwise PrepareClear acts while the elements
			// are still present, and InternalClear removes them afterwards.
			if (Count > 0)
			{
				PrepareClear();
				InternalClear();
			}
		}
	}

	/// <summary>A list of members: values of an attribute type, kept in the list itself.</summary>
	public partial class TBoldMemberList : TBoldList
	{
		/// <summary>
		/// Untyped store: GetElement casts entries back to TBoldElement, while IncludesElement and
		/// CloneMember cast each one to TBoldMember.
		/// </summary>
		internal System.Collections.ArrayList fMembers = new System.Collections.ArrayList();

		public TBoldMemberList() { }
		public TBoldMemberList(TBoldElementTypeInfo ElementTypeInfo, int dummy) : base(ElementTypeInfo, dummy) { }
		public TBoldMemberList(TBoldObject OwningObject, TBoldMemberRTInfo MemberRTInfo, bool SetInitialValue) : base(OwningObject, MemberRTInfo, SetInitialValue) { }
		public TBoldMemberList(TBoldDomainElement OwningElement, bool dummy) : base(OwningElement, dummy) { }

		public override ContentType get_ContentType() { return ContentType.Collection; }
		/// <summary>
		/// Contains uses Object.Equals. Example: for a list [m], Add(m) gives [m, m] under
		/// bldmAllow, throws under bldmError, and leaves [m] under any other mode.
		/// </summary>
		protected internal override void AddElement(TBoldElement Element) { if (!fMembers.Contains(Element) || DuplicateControl()) fMembers.Add(Element); }
		/// <summary>
		/// Compares values through each member's IsEqual, which reads AsObject on both sides, so
		/// this can find a match that IndexOfElement misses.
		/// </summary>
		protected internal override bool IncludesElement(TBoldElement Item) { foreach (TBoldMember member in fMembers) if (member.IsEqual((IElement)Item)) return true; return false; }
		protected internal override int IndexOfElement(TBoldElement Item) { return fMembers.IndexOf(Item); }
		/// <summary>
		/// Insert and SetElement skip DuplicateControl, so only Add applies the duplicate mode.
		/// </summary>
		protected internal override void InsertElement(int index, TBoldElement Element) { fMembers.Insert(index, Element); }
		protected internal override void InternalClear() { fMembers.Clear(); }
		public override TBoldElement GetElement(int index) { return (TBoldElement)fMembers[index]; }
		public override void SetElement(int index, TBoldElement Value) { fMembers[index] = Value; }
		public override int GetCount() { return fMembers.Count; }
		/// <summary>
		/// NewIndex counts after the removal: with [a, b, c], Move(0, 2) first gives [b, c] and
		/// then [b, c, a].
		/// </summary>
		public override void Move(int CurIndex, int NewIndex) { object member = fMembers[CurIndex]; fMembers.RemoveAt(CurIndex); fMembers.Insert(NewIndex, member); }
		public override void RemoveByIndex(int index) { fMembers.RemoveAt(index); }
		protected internal override TBoldMember_Proxy GetProxyObject(TBoldDomainElementProxyMode Mode) { return null; }
		/// <summary>
		/// Returns a new object[] snapshot of the members; setting a boxed value is ignored, and
		/// IsEqualToValue always returns false for this kind.
		/// </summary>
		protected internal override object ___GetBoxedValue() { return fMembers.ToArray(); }
		protected internal override void ___SetBoxedValue(object Value) { }
		public override bool IsEqualToValue(IBoldValue Value) { return false; }

		/// <summary>
		/// Each member is copied through its own CloneMember; only the type carries over, so
		/// DuplicateMode, ListController and the owner are not set on the clone.
		/// </summary>
		public override TBoldMember CloneMember()
		{
			TBoldMemberList clone = new TBoldMemberList(BoldType, 0);
			foreach (TBoldMember member in fMembers)
				clone.fMembers.Add(member.CloneMember());
			return clone;
		}

		[CLSCompliant(false), ComVisible(false)]
		public class pu : TBoldMember.pw
		{
			public static pu bsb;

			public pu()
			{
				FInstanceTypeHandle = typeof(TBoldMemberList).TypeHandle;
				FClassParent = TBoldMember.pw.bsd;
			}

			/// <summary>
			/// Creates the shared instance bsb and then forces TBoldMemberList's class constructor.
			/// Reading TBoldMember.pw.bsd in the instance constructor runs pw's static constructor
			/// first, so the parent reference exists before bsb is assigned.
			/// </summary>
			static pu()
			{
				bsb = new pu();
				RuntimeHelpers.RunClassConstructor(typeof(TBoldMemberList).TypeHandle);
			}

			/// <summary>
			/// Only the (element type, int) factory overload is overridden; the other overloads
			/// inherited from pw still return null.
			/// </summary>
			public override object __n44d8890f883820620ec58307(TBoldElementTypeInfo ElementTypeInfo, int dummy) { return new TBoldMemberList(ElementTypeInfo, dummy); }
		}
	}
}
