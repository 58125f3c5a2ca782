using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
	/// <summary>
	/// The containers that LayoutingQueue keeps its objects in: a list of objects in order, with
	/// iterators that walk it from begin() until atEnd(). Array and DList keep every object they
	/// are given; a HashSet keeps one of each (by its predicate), and its add returns the object
	/// already held instead of adding it again.
	/// </summary>
	public abstract class ListContainer : Container
	{
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public java.util.ArrayList items = new java.util.ArrayList();

		public virtual int size()
		{
			return items.size();
		}

		public virtual int maxSize()
		{
			return int.MaxValue;
		}

		public virtual bool isEmpty()
		{
			return items.isEmpty();
		}

		public virtual void clear()
		{
			items.clear();
		}

		public virtual java.util.Enumeration elements()
		{
			return begin();
		}

		public virtual ForwardIterator start()
		{
			return begin();
		}

		public virtual ForwardIterator finish()
		{
			return new DListIterator(this, items.size());
		}

		public virtual DListIterator begin()
		{
			return new DListIterator(this, 0);
		}

		/// <summary>Appends the object; returns null, as the object is always added.</summary>
		public virtual System.Object add(System.Object obj)
		{
			items.add(obj);
			return null;
		}

		public virtual int count(System.Object obj)
		{
			int result = 0;
			for (int i = 0; i < items.size(); i++)
			{
				if (matches(items.get(i), obj))
				{
					result++;
				}
			}
			return result;
		}

		/// <summary>Removes every occurrence of the object and returns how many there were.</summary>
		public virtual int remove(System.Object obj)
		{
			int removed = 0;
			for (int i = items.size() - 1; i >= 0; i--)
			{
				if (matches(items.get(i), obj))
				{
					items.remove(i);
					removed++;
				}
			}
			return removed;
		}

		/// <summary>Removes the object the enumeration (an iterator of this container) stands at.</summary>
		public virtual System.Object remove(java.util.Enumeration position)
		{
			DListIterator at = (DListIterator) position;
			return at.atEnd() ? null : items.remove(at.index);
		}

		public virtual int remove(java.util.Enumeration first, java.util.Enumeration last)
		{
			int from = ((DListIterator) first).index, to = ((DListIterator) last).index;
			for (int i = to - 1; i >= from; i--)
			{
				items.remove(i);
			}
			return to - from;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual bool matches(System.Object held, System.Object obj)
		{
			return held == null ? obj == null : held.Equals(obj);
		}

		public virtual System.Object Clone()
		{
			return MemberwiseClone();
		}

		public new virtual System.Object MemberwiseClone()
		{
			ListContainer copy = (ListContainer) base.MemberwiseClone();
			copy.items = new java.util.ArrayList(items);
			return copy;
		}

		public override System.String ToString()
		{
			return GetType().Name + items;
		}
	}

	/// <summary>A list that grows at both ends.</summary>
	public class DList : ListContainer
	{
		public virtual void pushBack(System.Object obj)
		{
			items.add(obj);
		}

		public virtual void pushFront(System.Object obj)
		{
			items.add(0, obj);
		}

		public virtual System.Object front()
		{
			return items.get(0);
		}

		public virtual System.Object popFront()
		{
			return items.remove(0);
		}

		public virtual System.Object popBack()
		{
			return items.remove(items.size() - 1);
		}

		/// <summary>Inserts the object before the one the iterator stands at (at the end when it is at the end).</summary>
		public virtual void insert(DListIterator position, System.Object obj)
		{
			items.add(position.index, obj);
		}
	}

	/// <summary>A list that keeps its objects in the order they were added.</summary>
	public class Array : ListContainer
	{
	}

	/// <summary>A set: add keeps one of each object, as the predicate compares them.</summary>
	public class HashSet : ListContainer
	{
		private BinaryPredicate comparator;

		public HashSet(BinaryPredicate comparator, bool allowDuplicates, int capacity, float loadRatio)
		{
			this.comparator = comparator;
		}

		/// <summary>Adds the object unless the set holds it; returns the object held, or null when it was added.</summary>
		public override System.Object add(System.Object obj)
		{
			for (int i = 0; i < items.size(); i++)
			{
				if (matches(items.get(i), obj))
				{
					return items.get(i);
				}
			}
			items.add(obj);
			return null;
		}

		public override bool matches(System.Object held, System.Object obj)
		{
			return comparator.execute(held, obj);
		}
	}

	/// <summary>Walks a ListContainer by index; atEnd past the last object.</summary>
	public class DListIterator : ForwardIterator
	{
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public ListContainer container;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public int index;

		public DListIterator(ListContainer container, int index)
		{
			this.container = container;
			this.index = index;
		}

		public DListIterator(DListIterator iterator) : this(iterator.container, iterator.index)
		{
		}

		public virtual bool atBegin()
		{
			return index == 0;
		}

		public virtual bool atEnd()
		{
			return index >= container.items.size();
		}

		public virtual System.Object get()
		{
			return container.items.get(index);
		}

		public virtual void put(System.Object obj)
		{
			container.items.set(index, obj);
		}

		public virtual void advance()
		{
			index++;
		}

		public virtual void advance(int n)
		{
			index += n;
		}

		public virtual int distance(ForwardIterator iterator)
		{
			return ((DListIterator) iterator).index - index;
		}

		public virtual Container getContainer()
		{
			return container;
		}

		public virtual bool hasMoreElements()
		{
			return !atEnd();
		}

		public virtual System.Object nextElement()
		{
			return container.items.get(index++);
		}

		public virtual System.Object Clone()
		{
			return MemberwiseClone();
		}

		public new virtual System.Object MemberwiseClone()
		{
			return new DListIterator(this);
		}
	}

	/// <summary>A map that keeps the first value added for each key.</summary>
	public class HashMap
	{
		private java.util.ArrayList keys = new java.util.ArrayList();
		private java.util.ArrayList values = new java.util.ArrayList();

		/// <summary>Adds the pair unless the key is there; returns the value held for the key, or null when the pair was added.</summary>
		public virtual System.Object add(System.Object key, System.Object value)
		{
			int i = keys.indexOf(key);
			if (i >= 0)
			{
				return values.get(i);
			}
			keys.add(key);
			values.add(value);
			return null;
		}

		public virtual System.Object get(System.Object key)
		{
			int i = keys.indexOf(key);
			return i >= 0 ? values.get(i) : null;
		}

		public virtual HashMapIterator begin()
		{
			return new HashMapIterator(keys, values);
		}

		public override System.String ToString()
		{
			return "HashMap( keys = " + keys + ", values = " + values + " )";
		}
	}

	public class HashMapIterator
	{
		private java.util.ArrayList keys;
		private java.util.ArrayList values;
		private int index;

		public HashMapIterator(java.util.ArrayList keys, java.util.ArrayList values)
		{
			this.keys = keys;
			this.values = values;
		}

		public virtual bool atEnd()
		{
			return index >= keys.size();
		}

		public virtual void advance()
		{
			index++;
		}

		public virtual System.Object key()
		{
			return keys.get(index);
		}

		public virtual System.Object value()
		{
			return values.get(index);
		}
	}
}
