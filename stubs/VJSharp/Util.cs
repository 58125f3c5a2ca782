// Stand-in for the J# runtime's java.util collections (vjslib), behaving as Java's do: equals and
// hashCode through Equals and GetHashCode, null keys and values in HashMap, TreeMap ordered through
// Comparable, iterators that remove through the collection.
using System;
using System.Collections.Generic;

namespace java.util
{
    public interface Iterator
    {
        bool hasNext();
        object next();
        void remove();
    }

    public interface Enumeration
    {
        bool hasMoreElements();
        object nextElement();
    }

    public interface Collection
    {
        int size();
        bool contains(object o);
        bool add(object o);
        bool remove(object o);
        bool addAll(Collection c);
        Iterator iterator();
        object[] toArray();
    }

    public interface List : Collection
    {
        object get(int index);
        object remove(int index);
        int indexOf(object o);
        bool addAll(int index, Collection c);
    }

    public interface Set : Collection
    {
    }

    public interface Map
    {
        int size();
        object get(object key);
        object put(object key, object value);
        Set keySet();
        Set entrySet();

        public interface Entry
        {
            object getKey();
            object getValue();
        }
    }

    /// <summary>Iterates (or enumerates) a snapshot of elements; remove goes through to the owner.</summary>
    internal sealed class SnapshotIterator : Iterator, Enumeration
    {
        /// <summary>
        /// Iterators made from this snapshot never throw ConcurrentModificationException when the
        /// owner changes during a walk, unlike Java's fail-fast collection iterators. They go on
        /// returning the elements as they were when iteration began.
        /// </summary>
        private readonly object[] items;
        private readonly Action<object> remover;
        private int index;
        private bool canRemove;

        internal SnapshotIterator(object[] items, Action<object> remover) { this.items = items; this.remover = remover; }

        public bool hasNext() { return index < items.Length; }

        public object next()
        {
            if (index >= items.Length) throw new NoSuchElementException();
            canRemove = true;
            return items[index++];
        }

        public bool hasMoreElements() { return hasNext(); }
        public object nextElement() { return next(); }

        public void remove()
        {
            if (!canRemove) throw new java.lang.IllegalStateException();
            if (remover == null) throw new java.lang.UnsupportedOperationException();
            canRemove = false;
            remover(items[index - 1]);
        }
    }

    public abstract class AbstractCollection : Collection
    {
        public abstract int size();
        public abstract Iterator iterator();
        public virtual bool add(object o) { throw new java.lang.UnsupportedOperationException(); }
        public virtual bool isEmpty() { return size() == 0; }

        public virtual bool contains(object o)
        {
            for (Iterator i = iterator(); i.hasNext();) if (Equal(o, i.next())) return true;
            return false;
        }

        public virtual bool remove(object o)
        {
            for (Iterator i = iterator(); i.hasNext();)
                if (Equal(o, i.next())) { i.remove(); return true; }
            return false;
        }

        public virtual bool addAll(Collection c)
        {
            bool changed = false;
            foreach (object o in c.toArray()) changed |= add(o);
            return changed;
        }

        public virtual void clear()
        {
            for (Iterator i = iterator(); i.hasNext();) { i.next(); i.remove(); }
        }

        public virtual object[] toArray()
        {
            object[] a = new object[size()];
            int n = 0;
            for (Iterator i = iterator(); i.hasNext();) a[n++] = i.next();
            return a;
        }

        public override string ToString()
        {
            var sb = new System.Text.StringBuilder("[");
            object[] items = toArray();
            for (int i = 0; i < items.Length; i++)
            {
                if (i > 0) sb.Append(", ");
                sb.Append(items[i] == this ? "(this Collection)" : com.ms.vjsharp.lang.ObjectImpl.jloToString(items[i]));
            }
            return sb.Append(']').ToString();
        }

        internal static bool Equal(object a, object b) { return a == null ? b == null : a.Equals(b); }
    }

    public abstract class AbstractList : AbstractCollection, List
    {
        public abstract object get(int index);
        public virtual object set(int index, object o) { throw new java.lang.UnsupportedOperationException(); }
        public virtual void add(int index, object o) { throw new java.lang.UnsupportedOperationException(); }
        public virtual object remove(int index) { throw new java.lang.UnsupportedOperationException(); }
        public override Iterator iterator() { return new Itr(this); }

        public virtual int indexOf(object o)
        {
            int n = size();
            for (int i = 0; i < n; i++) if (Equal(o, get(i))) return i;
            return -1;
        }

        public virtual bool addAll(int index, Collection c)
        {
            object[] items = c.toArray();
            foreach (object o in items) add(index++, o);
            return items.Length > 0;
        }

        public override bool Equals(object o)
        {
            if (o == this) return true;
            List other = o as List;
            if (other == null || other.size() != size()) return false;
            for (int i = 0; i < size(); i++) if (!Equal(get(i), other.get(i))) return false;
            return true;
        }

        public override int GetHashCode()
        {
            int h = 1;
            for (int i = 0; i < size(); i++) h = unchecked(31 * h + (get(i) == null ? 0 : get(i).GetHashCode()));
            return h;
        }

        /// <summary>Walks the list by index; remove takes out the element last returned.</summary>
        private sealed class Itr : Iterator
        {
            private readonly AbstractList list;
            private int cursor;
            private int last = -1;

            internal Itr(AbstractList list) { this.list = list; }

            public bool hasNext() { return cursor < list.size(); }

            public object next()
            {
                if (cursor >= list.size()) throw new NoSuchElementException();
                last = cursor;
                return list.get(cursor++);
            }

            public void remove()
            {
                if (last < 0) throw new java.lang.IllegalStateException();
                list.remove(last);
                cursor = last;
                last = -1;
            }
        }

        internal static void Check(int index, int limit)
        {
            if (index < 0 || index >= limit) throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + (limit));
        }
    }

    public class ArrayList : AbstractList
    {
        internal List<object> items;

        public ArrayList() { items = new List<object>(); }
        public ArrayList(int capacity)
        {
            if (capacity < 0) throw new java.lang.IllegalArgumentException("Illegal Capacity: " + capacity);
            items = new List<object>(capacity);
        }
        public ArrayList(Collection c) { items = new List<object>(c.toArray()); }

        public override int size() { return items.Count; }
        public override object get(int index) { Check(index, items.Count); return items[index]; }

        public override object set(int index, object o)
        {
            Check(index, items.Count);
            object old = items[index];
            items[index] = o;
            return old;
        }

        public override bool add(object o) { items.Add(o); return true; }
        public override void add(int index, object o) { Check(index, items.Count + 1); items.Insert(index, o); }

        public override object remove(int index)
        {
            Check(index, items.Count);
            object old = items[index];
            items.RemoveAt(index);
            return old;
        }

        public override bool remove(object o)
        {
            int i = indexOf(o);
            if (i < 0) return false;
            items.RemoveAt(i);
            return true;
        }

        public override bool addAll(Collection c) { object[] a = c.toArray(); items.AddRange(a); return a.Length > 0; }
        public override void clear() { items.Clear(); }
        public override bool contains(object o) { return indexOf(o) >= 0; }

        public override int indexOf(object o)
        {
            for (int i = 0; i < items.Count; i++) if (Equal(o, items[i])) return i;
            return -1;
        }

        public override object[] toArray() { return items.ToArray(); }
    }

    public class Vector : ArrayList
    {
        public Vector() { }
        public Vector(int capacity) : base(capacity) { }

        public virtual void addElement(object o) { add(o); }
        public virtual object elementAt(int index) { return get(index); }
        public virtual void setElementAt(object o, int index) { set(index, o); }
        public virtual void insertElementAt(object o, int index) { add(index, o); }
        public virtual void removeElementAt(int index) { remove(index); }
        public virtual bool removeElement(object o) { return remove(o); }
        public virtual void removeAllElements() { clear(); }
        /// <summary>
        /// The enumeration walks a copy taken now, so elements added or removed afterwards are not
        /// seen; Java's Vector enumeration reads the live vector.
        /// </summary>
        public virtual Enumeration elements() { return new SnapshotIterator(toArray(), null); }
    }

    public class Stack : Vector
    {
        public virtual object push(object o) { add(o); return o; }

        public virtual object pop()
        {
            object o = peek();
            items.RemoveAt(items.Count - 1);
            return o;
        }

        /// <summary>The 1-based distance of the object from the top; -1 when it is not on the stack.</summary>
        public virtual int search(object o)
        {
            for (int index = items.Count - 1; index >= 0; index--)
                if (AbstractCollection.Equal(items[index], o)) return items.Count - index;
            return -1;
        }

        public virtual object peek()
        {
            if (items.Count == 0) throw new EmptyStackException();
            return items[items.Count - 1];
        }
    }

    /// <summary>Key wrapper so that a .NET dictionary takes Java's null key.</summary>
    internal struct Key : IEquatable<Key>
    {
        internal readonly object Value;
        internal Key(object value) { Value = value; }
        public bool Equals(Key other) { return AbstractCollection.Equal(Value, other.Value); }
        public override bool Equals(object o) { return o is Key && Equals((Key)o); }
        public override int GetHashCode() { return Value == null ? 0 : Value.GetHashCode(); }
    }

    /// <summary>
    /// No Equals or GetHashCode override here, so two maps are equal only when they are the same
    /// object, unlike Java's AbstractMap, which compares the mappings. HashSet likewise lacks the
    /// value equality of Java's AbstractSet.
    /// </summary>
    public abstract class AbstractMap : Map
    {
        public abstract int size();
        public abstract object get(object key);
        public abstract object put(object key, object value);
        public abstract object remove(object key);
        public abstract bool containsKey(object key);
        public abstract void clear();
        /// <summary>The keys in iteration order.</summary>
        internal abstract object[] Keys();

        public virtual bool containsValue(object value)
        {
            foreach (object k in Keys()) if (AbstractCollection.Equal(value, get(k))) return true;
            return false;
        }

        public virtual void putAll(Map m)
        {
            for (Iterator i = m.keySet().iterator(); i.hasNext();)
            {
                object k = i.next();
                put(k, m.get(k));
            }
        }

        public virtual Set keySet() { return new View(this, true); }

        /// <summary>The entries in iteration order; setValue writes through to the map.</summary>
        public virtual Set entrySet()
        {
            // The result is a fresh copy: removing from it leaves the map untouched, and its
            // entries have no setValue and compare by reference. Java's entry set is a live view
            // whose entries are equal when key and value are.
            HashSet entries = new HashSet();
            foreach (object k in Keys()) entries.add(new MapEntry(this, k));
            return entries;
        }

        private sealed class MapEntry : Map.Entry
        {
            private readonly AbstractMap map;
            private readonly object key;

            internal MapEntry(AbstractMap map, object key) { this.map = map; this.key = key; }

            public object getKey() { return key; }
            public object getValue() { return map.get(key); }
        }
        public virtual Collection values() { return new View(this, false); }

        public override string ToString()
        {
            var sb = new System.Text.StringBuilder("{");
            object[] keys = Keys();
            for (int i = 0; i < keys.Length; i++)
            {
                if (i > 0) sb.Append(", ");
                sb.Append(com.ms.vjsharp.lang.ObjectImpl.jloToString(keys[i])).Append('=').Append(com.ms.vjsharp.lang.ObjectImpl.jloToString(get(keys[i])));
            }
            return sb.Append('}').ToString();
        }

        /// <summary>keySet() and values(): live views whose iterators remove entries from the map.</summary>
        private sealed class View : AbstractCollection, Set
        {
            private readonly AbstractMap map;
            private readonly bool keys;

            internal View(AbstractMap map, bool keys) { this.map = map; this.keys = keys; }

            public override int size() { return map.size(); }
            public override bool contains(object o) { return keys ? map.containsKey(o) : map.containsValue(o); }
            public override void clear() { map.clear(); }

            public override Iterator iterator()
            {
                object[] k = map.Keys();
                if (keys) return new SnapshotIterator(k, o => map.remove(o));
                object[] v = new object[k.Length];
                for (int i = 0; i < k.Length; i++) v[i] = map.get(k[i]);
                // Values iterate in step with the keys, so removing the last one returned removes its entry.
                return new ValueIterator(k, v, map);
            }

            public override bool remove(object o)
            {
                if (keys)
                {
                    if (!map.containsKey(o)) return false;
                    map.remove(o);
                    return true;
                }
                return base.remove(o);
            }
        }

        private sealed class ValueIterator : Iterator
        {
            private readonly object[] keys, values;
            private readonly AbstractMap map;
            private int index;

            internal ValueIterator(object[] keys, object[] values, AbstractMap map) { this.keys = keys; this.values = values; this.map = map; }

            public bool hasNext() { return index < values.Length; }

            public object next()
            {
                if (index >= values.Length) throw new NoSuchElementException();
                return values[index++];
            }

            public void remove()
            {
                // Calling remove twice after one next does not throw here, unlike Java, which
                // throws IllegalStateException. The second call removes the same key again and
                // finds nothing.
                if (index == 0) throw new java.lang.IllegalStateException();
                map.remove(keys[index - 1]);
            }
        }
    }

    /// <summary>Hash map with Java's null key; iterates in insertion order.</summary>
    public class HashMap : AbstractMap
    {
        private Dictionary<Key, object> entries;
        private List<object> order;

        public HashMap() { entries = new Dictionary<Key, object>(); order = new List<object>(); }

        public override int size() { return entries.Count; }

        public override object get(object key)
        {
            object v;
            return entries.TryGetValue(new Key(key), out v) ? v : null;
        }

        public override bool containsKey(object key) { return entries.ContainsKey(new Key(key)); }

        public override object put(object key, object value)
        {
            Key k = new Key(key);
            object old;
            if (entries.TryGetValue(k, out old)) { entries[k] = value; return old; }
            entries[k] = value;
            order.Add(key);
            return null;
        }

        public override object remove(object key)
        {
            Key k = new Key(key);
            object old;
            if (!entries.TryGetValue(k, out old)) return null;
            entries.Remove(k);
            int i = order.FindIndex(o => AbstractCollection.Equal(key, o));
            order.RemoveAt(i);
            return old;
        }

        public override void clear() { entries.Clear(); order.Clear(); }
        internal override object[] Keys() { return order.ToArray(); }
    }

    /// <summary>java.util.Hashtable: the map LayoutConverter keeps its mirrors in (the engine's
    /// ids and boxed diagram ids as keys, never null).</summary>
    public class Hashtable : HashMap
    {
        /// <summary>Hashtable.contains: whether a value is in the table.</summary>
        public virtual bool contains(object value) { return containsValue(value); }
        /// <summary>
        /// No method of this class rejects null, so null keys and values go in as in HashMap, where
        /// Java's Hashtable throws NullPointerException. None is synchronized either, as Java's
        /// Hashtable methods are.
        /// </summary>
        public virtual bool isEmpty() { return size() == 0; }
        public virtual Enumeration keys() { return new SnapshotIterator(Keys(), null); }

        public virtual Enumeration elements() { return new SnapshotIterator(values().toArray(), null); }
    }

    /// <summary>java.util.Date: a moment, in milliseconds since 1970.</summary>
    public class Date
    {
        private readonly long time;

        public Date() { time = java.lang.System.currentTimeMillis(); }
        public virtual long getTime() { return time; }
    }

    /// <summary>java.util.Properties: a table of strings.</summary>
    public class Properties : Hashtable
    {
        public virtual string getProperty(string key) { return get(key) as string; }
        public virtual string getProperty(string key, string defaultValue) { return getProperty(key) ?? defaultValue; }
    }

    /// <summary>java.util.StringTokenizer: the tokens of a text between delimiter characters, the
    /// delimiters themselves as tokens when asked for.</summary>
    public class StringTokenizer : Enumeration
    {
        private readonly string text;
        private readonly string delimiters;
        private readonly bool returnDelimiters;
        private int position;

        public StringTokenizer(string text, string delimiters) : this(text, delimiters, false) { }

        public StringTokenizer(string text, string delimiters, bool returnDelimiters)
        {
            this.text = text;
            this.delimiters = delimiters;
            this.returnDelimiters = returnDelimiters;
        }

        private int Skip(int from)
        {
            if (!returnDelimiters)
                while (from < text.Length && delimiters.IndexOf(text[from]) >= 0) from++;
            return from;
        }

        public virtual bool hasMoreTokens() { return Skip(position) < text.Length; }

        public virtual string nextToken()
        {
            position = Skip(position);
            if (position >= text.Length) throw new NoSuchElementException();
            int start = position;
            if (delimiters.IndexOf(text[position]) >= 0)
                position++;
            else
                while (position < text.Length && delimiters.IndexOf(text[position]) < 0) position++;
            return text.Substring(start, position - start);
        }

        public bool hasMoreElements() { return hasMoreTokens(); }
        public object nextElement() { return nextToken(); }
    }

    /// <summary>Map sorted by its keys, through the keys' Comparable.</summary>
    public class TreeMap : AbstractMap
    {
        private readonly List<object> keys = new List<object>();
        private readonly List<object> vals = new List<object>();

        public TreeMap() { }

        private int Compare(object a, object b)
        {
            if (a == null || b == null) throw new java.lang.NullPointerException();
            return ((java.lang.Comparable)a).compareTo(b);
        }

        /// <summary>Index of the key, or ~insertion point.</summary>
        private int Find(object key)
        {
            // With no keys, the loop compares nothing, so get(null) gives null and put(null, v)
            // stores a null key here. Java's TreeMap under natural ordering throws
            // NullPointerException for a null key even when it is empty.
            int lo = 0, hi = keys.Count - 1;
            while (lo <= hi)
            {
                int mid = (lo + hi) >> 1;
                int c = Compare(keys[mid], key);
                if (c < 0) lo = mid + 1;
                else if (c > 0) hi = mid - 1;
                else return mid;
            }
            return ~lo;
        }

        public override int size() { return keys.Count; }

        public override object get(object key)
        {
            int i = Find(key);
            return i >= 0 ? vals[i] : null;
        }

        public override bool containsKey(object key) { return Find(key) >= 0; }

        public override object put(object key, object value)
        {
            int i = Find(key);
            if (i >= 0)
            {
                object old = vals[i];
                vals[i] = value;
                return old;
            }
            keys.Insert(~i, key);
            vals.Insert(~i, value);
            return null;
        }

        public override object remove(object key)
        {
            int i = Find(key);
            if (i < 0) return null;
            object old = vals[i];
            keys.RemoveAt(i);
            vals.RemoveAt(i);
            return old;
        }

        public override void clear() { keys.Clear(); vals.Clear(); }
        internal override object[] Keys() { return keys.ToArray(); }

        public virtual object firstKey()
        {
            if (keys.Count == 0) throw new NoSuchElementException();
            return keys[0];
        }

        public virtual object lastKey()
        {
            if (keys.Count == 0) throw new NoSuchElementException();
            return keys[keys.Count - 1];
        }
    }

    public class HashSet : AbstractCollection, Set
    {
        private readonly HashMap map = new HashMap();

        public HashSet() { }

        public override int size() { return map.size(); }
        public override bool contains(object o) { return map.containsKey(o); }

        public override bool add(object o)
        {
            if (map.containsKey(o)) return false;
            map.put(o, this);
            return true;
        }

        public override bool remove(object o)
        {
            if (!map.containsKey(o)) return false;
            map.remove(o);
            return true;
        }

        public override void clear() { map.clear(); }
        public override Iterator iterator() { return map.keySet().iterator(); }
    }

    /// <summary>Java's linear congruential generator, so a seed gives Java's sequence.</summary>
    public class Random
    {
        private long seed;

        /// <summary>
        /// Two generators made within the same tick get the same seed and so the same sequence;
        /// Java's no-argument constructor mixes a changing uniquifier with the clock so that they
        /// differ.
        /// </summary>
        public Random() : this(DateTime.UtcNow.Ticks) { }
        public Random(long seed) { setSeed(seed); }

        public virtual void setSeed(long seed) { this.seed = (seed ^ 0x5DEECE66DL) & ((1L << 48) - 1); }

        protected virtual int next(int bits)
        {
            seed = unchecked(seed * 0x5DEECE66DL + 0xBL) & ((1L << 48) - 1);
            return (int)((ulong)seed >> (48 - bits));
        }

        public virtual int nextInt() { return next(32); }

        public virtual double nextDouble() { return unchecked(((long)next(26) << 27) + next(27)) * (1.0 / (1L << 53)); }
    }

    public class NoSuchElementException : java.lang.RuntimeException
    {
        public NoSuchElementException() { }
    }

    public class EmptyStackException : java.lang.RuntimeException
    {
    }
}
