/*
 * Adds position to an unordered indexable list by registering an integer order index as one of its
 * indexes and mirroring every item into the remaining indexes. Move, Sort and Exchange touch only
 * the order index, because the other indexes do not depend on position. Insert, SetItem and
 * RemoveByIndex update both sides.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldIndex;

namespace Elrevia.Eco.Internal.BoldIndexableList
{
	public class TBoldIndexableList : TBoldUnOrderedIndexableList
	{
		// TBoldIndexableList is a TBoldUnOrderedIndexableList that has a TBoldIntegerIndex enabling
		// actions such as Sort and Move.
		internal TBoldIntegerIndex FOrderIndex;

		// Internal Methods

		internal object GetItem(int Index) => FOrderIndex[Index];

		internal void SetItem(int Index, object Item)
		{
			// The old item leaves the unordered indexes while its slot still holds it. When the
			// list owns entries, it is freed only after the slot holds the new item.
			RemoveFromUnorderedIndexes(FOrderIndex[Index]);
			if (this.OwnsEntries)
			{
				object oldItem = FOrderIndex[Index];
				FOrderIndex[Index] = Item;
				TObjectHelper.Free(oldItem);
			}
			else
			{
				FOrderIndex[Index] = Item;
			}

			AddToUnorderedIndexes(Item);
		}


		internal void AddToUnorderedIndexes(object Item)
		{
			if (Item != null)
			{
				// The order index is skipped because positional calls fill it. Null items go only
				// into the order index.
				for (int i = 0; i < IndexCount; i++)
					if (base[i] != null
					    &&
					    !Equals(base[i], FOrderIndex)) // (I<>0)
						base[i].Add(Item);
			}
		}


		internal void RemoveFromUnorderedIndexes(object Item)
		{
			if (Item != null)
			{
				for (int i = 0; i < IndexCount; i++)
					if (base[i] != null
					    &&
					    !Equals(base[i], FOrderIndex)) // (I<>0)
						base[i].Remove(Item);
			}
		}


		/// <summary>
		/// Counts the order index as one of IndexCount, so three indexes give 2.
		/// </summary>
		internal int GetUnorderedIndexCount() => IndexCount - 1;


		// Protected Indexers

		[IndexerName("Items")]
		protected internal new object this[int Index]
		{
			get => GetItem(Index);
			set => SetItem(Index, value);
		}

		protected internal int UnorderedIndexCount => GetUnorderedIndexCount();


		// Public Constructor

		public TBoldIndexableList()
		{
			// The order index is added first, before any other index, so later indexes are filled
			// from it.
			FOrderIndex = new TBoldIntegerIndex();
			AddIndex(this.FOrderIndex);
		}


		public void Move(int CurIndex, int NewIndex)
		{
			FOrderIndex.Move(CurIndex, NewIndex);
		}

		public void RemoveByIndex(int Index)
		{
			// The item is read before removal so it can still be taken out of the other indexes
			// and, if owned, freed afterwards.
			object item = FOrderIndex[Index];
			RemoveFromUnorderedIndexes(item);
			FOrderIndex.RemoveByIndex(Index);
			if (this.OwnsEntries)
				TObjectHelper.Free(item);
		}

		public void Sort(IComparer Compare)
		{
			FOrderIndex.Sort(Compare);
		}

		public void Exchange(int Index1, int Index2)
		{
			FOrderIndex.Exchange(Index1, Index2);
		}

		public int IndexOfObject(object Item) => FOrderIndex.IndexOf(Item);

		public virtual int IndexOf(object Value)
		{
			object item = BoldBase.Unit.ObjectForInterface(Value);
			if (item != null)
				return IndexOfObject(item);
			else
				return -1;
		}

		public void Insert(int Index, object Item)
		{
			FOrderIndex.Insert(Index, Item);
			AddToUnorderedIndexes(Item);
		}
	}
}
