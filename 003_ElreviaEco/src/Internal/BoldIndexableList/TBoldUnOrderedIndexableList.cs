using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldIndex;

namespace Elrevia.Eco.Internal.BoldIndexableList
{
	public partial class TBoldUnOrderedIndexableList : IDisposable
	{
		// Implements a list using one or more Index's where all Index'es reference the
		// same objects. NIL items can only be contained if one of the indexes supports them.
		// The list can optionally also own the contained objects.

		internal ArrayList FIndexes = null;

		internal TBoldIndexableListOptionsSet FOptions
			= new TBoldIndexableListOptionsSet(); // if ownsEntries then items in list are owned by list

		protected internal bool Disposed_ = false;

		// Internal Methods

		internal TBoldIndex GetIndex(int Index) =>
			this.FIndexes != null ? (FIndexes[Index] as TBoldIndex) : (TBoldIndex)null;

		internal int GetIndexCount() => this.FIndexes != null ? FIndexes.Count : 0;

		internal void SetIndex(int Index, [In] TBoldIndex NewIndex)
		{
			if (this.FIndexes != null)
			{
				// An index can only be swapped in while empty; it is then filled from an existing
				// index so all indexes keep holding the same items.
				if (NewIndex.Count != 0)
				{
					string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
						typeof(Elrevia.Eco.Internal.BoldCommonConst.Unit),
						"Elrevia.Eco.Internal.BoldCommonConst:sCannotSetNonEmptyIndex");
					object[] args = new object[2];
					args[0] = ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as
						TBoldUnOrderedIndexableList.dt);
					args[1] = TBoldIndex.ClassName(Elrevia.Delphi.System.Unit
						.__nef0726f7190bd53527b35cfc(NewIndex) as TBoldIndex.dn);
					throw new EcoException(message, args, default(afv));
				}

				// The slot must already exist; this replaces an entry and does not grow FIndexes.
				FIndexes[Index] = NewIndex;
				if (NewIndex.SupportsNilItems)
				{
					this.SupportsNil = true;
					this.KnowsSupportsNil = true;
				}

				// With more than one assigned index, another one is already populated and copies
				// its items into the new index.
				if (this.AssignedIndexCount > 1) FindAnyIndex().FillEmptyIndex(NewIndex);
			}
		}

		internal object GetAny()
			=> this.IndexCount > 0 ? FindAnyIndex().Any : (object)null;

		internal bool GetOwnsEntries() =>
			(this.FOptions & TBoldIndexableListOptionsSet.iloOwnsEntries) != 0;

		/// <summary>
		/// Count and AddIndex depend on this to reach the index that also holds NIL items, which
		/// nil-free indexes would leave out.
		/// </summary>
		internal TBoldIndex FindNilIndex() // finds index that can handle NIL items
		{
			for (int i = 0; i < IndexCount; i++)
				if (this[i] != null && this[i].SupportsNilItems)
					return this[i];

			return null;
		}

		internal TBoldIndex FindAnyIndex() // finds any non-nil index.
		{
			for (int i = 0; i < IndexCount; i++)
				if (this[i] != null)
					return this[i];

			return null;
		}


		// Private fields control calculation of SupportsNil
		internal bool GetKnowsSupportsNil() =>
			(this.FOptions & TBoldIndexableListOptionsSet.iloKnowsSupportsNil) != 0;

		/// <summary>
		/// SupportsNil is cached in FOptions; KnowsSupportsNil is cleared when a nil-capable index
		/// is removed, and the next read rescans the indexes.
		/// </summary>
		internal bool GetSupportsNil() // if we don't know, iterate over indexes to recalc KnowsSupportsNil/SupportsNil
		{
			if (!this.KnowsSupportsNil) RecalcSupportsNil();
			return (this.FOptions & TBoldIndexableListOptionsSet.iloSupportsNil) != 0;
		}

		internal void RecalcSupportsNil() // recalc KnowsSupportsNil/SupportsNil
		{
			this.SupportsNil = FindNilIndex() != null; // an index that supports nil
			this.KnowsSupportsNil = true;
		}


		/// <summary>
		/// Slots cleared by RemoveAndFreeIndex stay in FIndexes as null, so this can be lower than
		/// IndexCount.
		/// </summary>
		internal int GetAssignedIndexCount()
		{
			int result = 0;
			for (int i = 0; i < IndexCount; i++)
				if (this[i] != null) result++;

			return result;
		}


		// Protected Methods

		protected internal int AddIndex(TBoldIndex BoldIndex)
			// Adds an index to this indexlist.
			// If the new index supports nil items, the list supports them as well.
		{
			int l;

			if (this.FIndexes == null) // create space
				SetIndexCapacity(1);

			l = FIndexes.Add(BoldIndex);
			// The new index is already in FIndexes, so a count above 1 means older indexes exist
			// to copy items from.
			if (IndexCount > 1) // feed with the old values that is in index.
			{
				// A nil-capable source is preferred, since a nil-free index would not pass NIL
				// items on to the new index.
				var iind = FindNilIndex();
				if (iind == BoldIndex) iind = null; // the new index itself is still empty
				iind ??= FindAnyIndex(); // finds any old index, either nil one or nil-free one

				// If every earlier slot was cleared to null, iind is null here.
				iind.FillEmptyIndex(BoldIndex);
			}

			if (BoldIndex.SupportsNilItems)
			{
				SupportsNil = true;
				KnowsSupportsNil = true;
			}

			return l;
		}

		protected internal void AddToAllIndexes(object Item)
			// Adds a new Item to each index held by the indexlist.
		{
			for (int i = 0; i < IndexCount; i++)
				if (this[i] != null)
					this[i].Add(Item);
		}

		protected internal void RemoveAndFreeIndex(ref TBoldIndex BoldIndex, bool DestroyObjects)
			// Removes and frees the index BoldIndex.
			// If DestroyObjects, the items held by the index are freed as well.
		{
			object j;
			// Outside destruction the list must keep at least one assigned index, or it would lose
			// every item.
			if ((this.FOptions & TBoldIndexableListOptionsSet.iloDestroying) == 0 &&
			    this.AssignedIndexCount == 1) // cant remove last index!
			{
				string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
					typeof(Elrevia.Eco.Internal.BoldCommonConst.Unit),
					"Elrevia.Eco.Internal.BoldCommonConst:sCannotRemoveLastIndex");
				object[] args = new object[1];
				args[0] = ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as
					TBoldUnOrderedIndexableList.dt);
				throw new EcoException(message, args, default(afv));
			}

			if (BoldIndex != null)
			{
				// Removing a nil-capable index may leave none, so the cached SupportsNil is marked
				// unknown and recomputed on next read.
				if (BoldIndex.SupportsNilItems) KnowsSupportsNil = false;
				// invalidate is nil checking

				if (DestroyObjects)
					BoldIndex.Clear(DestroyObjects); // free all items as well

				// The slot is set to null rather than removed, so positions of the other indexes
				// stay the same.
				FIndexes[FIndexes.IndexOf(BoldIndex)] = null;
				j = BoldIndex; // free the index itself
				BoldUtils.Unit.FreeAndNil(ref j);
				// The caller's reference ends up as whatever FreeAndNil leaves in j.
				BoldIndex = j as TBoldIndex;
			}
		}

		protected internal void RemoveFromAllIndexes(object Item)
			// Removes Item from every Index held by the list.
		{
			// A NIL Item is never passed to the indexes here, so a NIL entry is left in place.
			if (Item != null)
			{
				for (int i = 0; i < IndexCount; i++)
					if (this[i] != null)
						this[i].Remove(Item);
			}
		}


		protected internal void SetIndexCapacity(int NewCapacity)
		{
			if (this.FIndexes == null)
				FIndexes = new ArrayList();

			FIndexes.Capacity = NewCapacity;
		}


		// Virtual Methods

		protected internal virtual TBoldIndexableListTraverser CreateTraverserInstance(
			TBoldIndexTraverser IndexTraverser)
		{
			return new TBoldIndexableListTraverser(IndexTraverser);
		}


		// Properties to the internals

		protected internal int IndexCount => GetIndexCount();

		protected internal int AssignedIndexCount => GetAssignedIndexCount();

		[IndexerName("Indexes")]
		protected internal TBoldIndex this[int Index]
		{
			get => GetIndex(Index);
			[param: In] set => SetIndex(Index, value);
		}


		protected internal bool KnowsSupportsNil
		{
			get => GetKnowsSupportsNil();
			[param: In] set => SetKnowsSupportsNil(value);
		}

		protected internal bool SupportsNil
		{
			get => GetSupportsNil();
			[param: In] set => SetSupportsNil(value);
		}


		// Public Constructor
		public TBoldUnOrderedIndexableList()
		{
			// Defaults: the list owns its entries, holds no NIL items, and that fact is already
			// known because there are no indexes yet.
			this.OwnsEntries = true;
			this.SupportsNil = false;
			this.KnowsSupportsNil = true;
		}

		public void Add(object Item)
			// Adds the Item to every Index held by the list.
		{
			// NIL is rejected unless some index can hold it; otherwise the indexes would disagree
			// about the contents.
			if (Item == null && !SupportsNil)
			{
				string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
					typeof(Elrevia.Eco.Internal.BoldCommonConst.Unit),
					"Elrevia.Eco.Internal.BoldCommonConst:sNilPointersNotSupported");
				object[] args = new object[1];
				args[0] = ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as
					TBoldUnOrderedIndexableList.dt);
				throw new EcoException(message, args, default(afv));
			}

			AddToAllIndexes(Item);
		}


		/// <summary>
		/// Every index holds the same objects, so only one Clear may free them; freeing on each
		/// would free the same item more than once.
		/// </summary>
		public void Clear()
		{
			int remaining = AssignedIndexCount;

			for (int i = 0; i < IndexCount; i++)
			{
				if (this[i] != null)
				{
					TBoldIndex index = this[i];
					// only the last assigned index frees the entries
					index.Clear(this.OwnsEntries && remaining == 1);
					remaining--;
				}
			}
		}

		public void ItemChanged(object Item)
		{
			for (int i = 0; i < IndexCount; i++)
				if (this[i] != null)
					this[i].ItemChanged(Item);
		}

		/// <summary>
		/// The item is taken out of every index before it is freed, so no index keeps a reference
		/// to a freed object.
		/// </summary>
		public void Remove(object Item)
		{
			RemoveFromAllIndexes(Item);
			if (this.OwnsEntries)
				TObjectHelper.Free(Item);
		}

		/// <summary>
		/// Interface references are mapped to their implementing object first, so a match is by
		/// that object. A NIL value is always reported as not found.
		/// </summary>
		public virtual bool Contains(object value)
		{
			TBoldIndexableListTraverser traverser;
			bool found = false;
			object item = BoldBase.Unit.ObjectForInterface(value);
			if (value != null)
			{
				traverser = CreateTraverser();
				for (; !found && !traverser.EndOfList; traverser.Next())
					if (Equals(traverser.Item, item))
						found = true;

				// With no index that supports a traverser, CreateTraverser returns null.
				traverser.Free();
			}

			return found;
		}


		/// <summary>
		/// Returns null when no assigned index supports traversal.
		/// </summary>
		public TBoldIndexableListTraverser CreateTraverser()
			// Creates a traverser for the list
		{
			for (int i = 0; i < IndexCount; i++)
				if (this[i] != null && this[i].SupportsTraverser)
					return CreateTraverserInstance(this[i].CreateTraverser());

			return null;
		}


		[Browsable(false)]
		public int Count
		{
			get
			{
				// With NIL allowed, only the nil-capable index counts NIL items, so its Count is
				// used. Otherwise any assigned index is read.
				if (IndexCount > 0)
					// first checks IndexCount to check if list is assigned and we can ask for Count
					if (SupportsNil) return FindNilIndex()
						.Count; // uses a nil-able index if it can find one
					else return FindAnyIndex().Count; // uses any index
				else
					return 0; // result if noone is asigned
			}
		}

		[Browsable(false)]
		public object Any => GetAny();

		[Browsable(false)]
		public bool OwnsEntries
		{
			get => GetOwnsEntries();
			[param: In] set => SetOwnsEntries(value);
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

		public static string ClassName(dt Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		public static bool ClassNameIs(dt Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[return: TAliasType(typeof(TClass))]
		public static __na21253d601aa31a4612b438b ClassParent(dt Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		public static System.Type ClassInfo(dt Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		public static bool InheritsFrom(dt Self, __na21253d601aa31a4612b438b AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		public static System.Reflection.MemberInfo MethodAddress(dt Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		public static string MethodName(dt Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
	}
}
