using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BoldIndex
{
	/// <summary>
	/// One way of finding the items of an indexable list; every index of a list holds the same items.
	/// </summary>
	public abstract partial class TBoldIndex
	{
		public abstract int Count { get; }
		public abstract object Any { get; }
		public virtual bool SupportsNilItems => false;
		public virtual bool SupportsTraverser => true;

		public abstract void Add(object Item);
		public abstract void Remove(object Item);
		/// <summary>Empties the index; with DestroyObjects the items are freed as well.</summary>
		public abstract void Clear(bool DestroyObjects);
		/// <summary>The items in the index's own order, for a traverser.</summary>
		protected internal abstract IList ItemList();

		/// <summary>An item's key has changed: it is filed again under its new key.</summary>
		public virtual void ItemChanged(object Item)
		{
			Remove(Item);
			Add(Item);
		}

		public TBoldIndexTraverser CreateTraverser() => new TBoldIndexTraverser(ItemList());

		/// <summary>Adds every item of this index to an empty one.</summary>
		public void FillEmptyIndex(TBoldIndex BoldIndex)
		{
			foreach (object item in ItemList())
				BoldIndex.Add(item);
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		public static string ClassName(dn Self) => TObjectHelper.ClassName(Self);

		public class dn : ClassReference
		{
			public dn()
			{
				FInstanceTypeHandle = typeof(TBoldIndex).TypeHandle;
			}
		}
	}

	/// <summary>
	/// Walks the items an index held when the traverser was made.
	/// </summary>
	public class TBoldIndexTraverser
	{
		readonly IList items;
		int position;

		public TBoldIndexTraverser(IList Items)
		{
			items = Items;
		}

		public bool EndOfList => position >= items.Count;
		public object Item => items[position];
		public void Next() => position++;
		public void Free() { }
	}

	/// <summary>
	/// Files the items in buckets by hash; descendants tell how an item and a key hash and match.
	/// </summary>
	public abstract class TBoldHashIndex : TBoldIndex
	{
		TBoldHashIndexItemEntry[] buckets = new TBoldHashIndexItemEntry[16];
		int count;

		protected internal abstract uint HashItem(object Item);
		protected internal abstract uint Hash(object Key);
		protected internal abstract bool Match(object Key, object Item);

		public override int Count => count;
		public override object Any => count == 0 ? null : ItemList()[0];

		public override void Add(object Item)
		{
			if (count >= buckets.Length * 2)
			{
				IList items = ItemList();
				buckets = new TBoldHashIndexItemEntry[buckets.Length * 4];
				count = 0;
				foreach (object item in items)
					Add(item);
			}
			uint bucket = HashItem(Item) % (uint)buckets.Length;
			buckets[bucket] = new TBoldHashIndexItemEntry(Item) { Next = buckets[bucket] };
			count++;
		}

		/// <summary>Looks in the item's bucket, then in every bucket, since the item's key may have changed since it was added.</summary>
		public override void Remove(object Item)
		{
			if (!RemoveFrom(HashItem(Item) % (uint)buckets.Length, Item))
				for (uint i = 0; i < buckets.Length && !RemoveFrom(i, Item); i++) { }
		}

		bool RemoveFrom(uint Bucket, object Item)
		{
			for (TBoldHashIndexItemEntry entry = buckets[Bucket], previous = null; entry != null; previous = entry, entry = entry.Next)
				if (ReferenceEquals(entry.Item, Item))
				{
					if (previous == null) buckets[Bucket] = entry.Next; else previous.Next = entry.Next;
					count--;
					return true;
				}
			return false;
		}

		public override void Clear(bool DestroyObjects)
		{
			if (DestroyObjects)
				foreach (object item in ItemList())
					TObjectHelper.Free(item);
			buckets = new TBoldHashIndexItemEntry[16];
			count = 0;
		}

		protected internal override IList ItemList()
		{
			ArrayList result = new ArrayList(count);
			foreach (TBoldHashIndexItemEntry first in buckets)
				for (TBoldHashIndexItemEntry entry = first; entry != null; entry = entry.Next)
					result.Add(entry.Item);
			return result;
		}

		public object Find(object Key)
		{
			for (TBoldHashIndexItemEntry entry = buckets[Hash(Key) % (uint)buckets.Length]; entry != null; entry = entry.Next)
				if (Match(Key, entry.Item))
					return entry.Item;
			return null;
		}

		public void FindAll(object Key, ArrayList List)
		{
			for (TBoldHashIndexItemEntry entry = buckets[Hash(Key) % (uint)buckets.Length]; entry != null; entry = entry.Next)
				if (Match(Key, entry.Item))
					List.Add(entry.Item);
		}
	}

	/// <summary>
	/// Keeps the items in order by position; it holds nil items too.
	/// </summary>
	public class TBoldIntegerIndex : TBoldIndex
	{
		readonly ArrayList items = new ArrayList();

		public override int Count => items.Count;
		public override object Any => items.Count == 0 ? null : items[0];
		public override bool SupportsNilItems => true;

		[IndexerName("Items")]
		public object this[int Index]
		{
			get => items[Index];
			set => items[Index] = value;
		}

		public override void Add(object Item) => items.Add(Item);
		public override void Remove(object Item) => items.Remove(Item);
		public override void ItemChanged(object Item) { }

		public override void Clear(bool DestroyObjects)
		{
			if (DestroyObjects)
				foreach (object item in items)
					TObjectHelper.Free(item);
			items.Clear();
		}

		protected internal override IList ItemList() => (IList)items.Clone();

		public int IndexOf(object Item) => items.IndexOf(Item);
		public void Insert(int Index, object Item) => items.Insert(Index, Item);
		public void RemoveByIndex(int Index) => items.RemoveAt(Index);
		public void Sort(IComparer Compare) => items.Sort(Compare);

		public void Move(int CurIndex, int NewIndex)
		{
			object item = items[CurIndex];
			items.RemoveAt(CurIndex);
			items.Insert(NewIndex, item);
		}

		public void Exchange(int Index1, int Index2)
		{
			object item = items[Index1];
			items[Index1] = items[Index2];
			items[Index2] = item;
		}
	}

	public class Unit
	{
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
		}
	}
}
