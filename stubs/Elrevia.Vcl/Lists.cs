// Stand-in for the list classes of the component library's Classes unit: TList, TStrings/TStringList (sorting,
// duplicates, name=value pairs), TCollection/TCollectionItem/TOwnedCollection and TBits, each
// with the class reference nested in it.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Classes
{
    public class TList : IDisposable
    {
        protected internal readonly List<object> FList = new List<object>();

        public int Count
        {
            get => FList.Count;
            set
            {
                if (value < 0) Error(RTLConsts.Unit.SListCountError, value);
                while (FList.Count > value) Delete(FList.Count - 1);
                while (FList.Count < value) FList.Add(null);
            }
        }
        public int Capacity { get => FList.Capacity; set => FList.Capacity = System.Math.Max(value, FList.Count); }

        protected static void Error(string key, int data) =>
            throw new EListError(SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), key), new object[] { data }));

        void CheckIndex(int index) { if (index < 0 || index >= FList.Count) Error(RTLConsts.Unit.SListIndexError, index); }

        protected internal virtual void Notify(object Ptr, TListNotification Action) { }

        public object get_Items(int Index) { CheckIndex(Index); return FList[Index]; }
        public void set_Items(int Index, object Value)
        {
            CheckIndex(Index);
            object old = FList[Index];
            if (ReferenceEquals(old, Value)) return;
            FList[Index] = Value;
            if (old != null) Notify(old, TListNotification.lnDeleted);
            if (Value != null) Notify(Value, TListNotification.lnAdded);
        }
        public object this[int Index] { get => get_Items(Index); set => set_Items(Index, value); }

        public int Add(object Item) { FList.Add(Item); if (Item != null) Notify(Item, TListNotification.lnAdded); return FList.Count - 1; }
        public void Insert(int Index, object Item)
        {
            if (Index < 0 || Index > FList.Count) Error(RTLConsts.Unit.SListIndexError, Index);
            FList.Insert(Index, Item);
            if (Item != null) Notify(Item, TListNotification.lnAdded);
        }
        public void Delete(int Index)
        {
            CheckIndex(Index);
            object old = FList[Index];
            FList.RemoveAt(Index);
            if (old != null) Notify(old, TListNotification.lnDeleted);
        }
        public int IndexOf(object Item)
        {
            for (int i = 0; i < FList.Count; i++) if (ReferenceEquals(FList[i], Item) || (FList[i] != null && FList[i].Equals(Item))) return i;
            return -1;
        }
        public int Remove(object Item) { int i = IndexOf(Item); if (i >= 0) Delete(i); return i; }
        public object Extract(object Item)
        {
            int i = IndexOf(Item);
            if (i < 0) return null;
            object result = FList[i];
            FList.RemoveAt(i);
            Notify(result, TListNotification.lnExtracted);
            return result;
        }
        public virtual void Clear() { while (FList.Count > 0) Delete(FList.Count - 1); }
        public object First() => get_Items(0);
        public object Last() => get_Items(FList.Count - 1);
        public void Pack() => FList.RemoveAll(o => o == null);

        public virtual void Dispose() { Clear(); }
        public void Free() => Dispose();
    }

    public abstract class TStrings : MarshalByRefObject, IPersistentHooks
    {
        int updateCount;
        char nameValueSeparator = '=';

        protected internal abstract string Get(int Index);
        protected internal abstract int GetCount();
        protected internal virtual object GetObject(int Index) => null;
        protected internal abstract void Put(int Index, string S);
        protected internal virtual void PutObject(int Index, object AObject) { }
        public abstract void Insert(int Index, string S);
        public abstract void Delete(int Index);
        public abstract void Clear();
        protected internal virtual void SetUpdateState(bool Updating) { }
        protected internal virtual int CompareStrings(string S1, string S2) => SysUtils.Unit.AnsiCompareText(S1, S2);

        public int Count => GetCount();
        public int UpdateCount => updateCount;
        public string get_Strings(int Index) => Get(Index);
        public object get_Objects(int Index) => GetObject(Index);
        public string this[int Index] { get => Get(Index); set => Put(Index, value); }

        public char NameValueSeparator { get => nameValueSeparator; set => nameValueSeparator = value; }

        public virtual int Add(string S) { int i = GetCount(); Insert(i, S); return i; }
        public virtual int AddObject(string S, object AObject) { int i = Add(S); PutObject(i, AObject); return i; }
        public virtual void AddStrings(TStrings Strings)
        {
            BeginUpdate();
            try { for (int i = 0; i < Strings.Count; i++) AddObject(Strings.Get(i), Strings.GetObject(i)); }
            finally { EndUpdate(); }
        }

        public void BeginUpdate() { if (updateCount++ == 0) SetUpdateState(true); }
        public void EndUpdate() { if (--updateCount == 0) SetUpdateState(false); }

        public virtual int IndexOf(string S)
        {
            for (int i = 0; i < GetCount(); i++) if (CompareStrings(Get(i), S) == 0) return i;
            return -1;
        }
        public int IndexOfName(string Name)
        {
            for (int i = 0; i < GetCount(); i++)
            {
                string s = Get(i);
                int p = s.IndexOf(nameValueSeparator);
                if (p >= 0 && CompareStrings(s.Substring(0, p), Name) == 0) return i;
            }
            return -1;
        }

        public string get_Names(int Index)
        {
            string s = Get(Index);
            int p = s.IndexOf(nameValueSeparator);
            return p >= 0 ? s.Substring(0, p) : "";
        }
        public string get_ValueFromIndex(int Index)
        {
            string s = Get(Index);
            int p = s.IndexOf(nameValueSeparator);
            return p >= 0 ? s.Substring(p + 1) : "";
        }
        public string get_Values(string Name)
        {
            int i = IndexOfName(Name);
            return i >= 0 ? get_ValueFromIndex(i) : "";
        }
        /// <summary>An empty value removes the pair; a new name is added at the end.</summary>
        public void set_Values(string Name, string Value)
        {
            int i = IndexOfName(Name);
            if (!string.IsNullOrEmpty(Value))
            {
                if (i < 0) Add(Name + nameValueSeparator + Value);
                else Put(i, Name + nameValueSeparator + Value);
            }
            else if (i >= 0) Delete(i);
        }

        public string Text
        {
            get
            {
                var sb = new StringBuilder();
                for (int i = 0; i < GetCount(); i++) sb.Append(Get(i)).Append("\r\n");
                return sb.ToString();
            }
            set
            {
                BeginUpdate();
                try
                {
                    Clear();
                    if (!string.IsNullOrEmpty(value))
                    {
                        string[] lines = value.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
                        int n = lines.Length;
                        if (lines[n - 1].Length == 0) n--;
                        for (int i = 0; i < n; i++) Add(lines[i]);
                    }
                }
                finally { EndUpdate(); }
            }
        }

        /// <summary>Replaces the lines with the text of the stream, from its position to its end.</summary>
        public virtual void LoadFromStream(TStream Stream)
        {
            long size = Stream.Size - Stream.Position;
            byte[] bytes = new byte[size];
            Stream.ReadBuffer(bytes, (int)size);
            Text = Elrevia.Delphi.System.Unit.StringOf(bytes);
        }

        public virtual void SaveToStream(TStream Stream)
        {
            byte[] bytes = Elrevia.Delphi.System.Unit.BytesOf(Text);
            Stream.WriteBuffer(bytes, bytes.Length);
        }

        public virtual void Assign(MarshalByRefObject Source)
        {
            if (Source is TStrings strings)
            {
                BeginUpdate();
                try { Clear(); AddStrings(strings); }
                finally { EndUpdate(); }
            }
            else TPersistentHelper.Assign(this, Source);
        }
        protected internal virtual void AssignTo(MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);
        void IPersistentHooks.AssignTo(MarshalByRefObject Dest) => AssignTo(Dest);
        protected internal virtual void DefineProperties(TFiler Filer) { }
        void IPersistentHooks.DefineProperties(TFiler Filer) => DefineProperties(Filer);
        protected internal virtual MarshalByRefObject GetOwner() => null;
        MarshalByRefObject IPersistentHooks.GetOwner() => GetOwner();

        public virtual void Dispose() { }
        public void Free() => TObjectHelper.Free(this);
    }

    public class TStringList : TStrings, IDisposable
    {
        readonly List<KeyValuePair<string, object>> items = new List<KeyValuePair<string, object>>();
        bool sorted, caseSensitive;
        TDuplicates duplicates = TDuplicates.dupIgnore;

        public TNotifyEvent OnChange;
        public TNotifyEvent OnChanging;

        protected internal virtual void Changed() { if (UpdateCount == 0) OnChange?.Invoke(this); }
        protected internal virtual void Changing() { if (UpdateCount == 0) OnChanging?.Invoke(this); }
        protected internal override void SetUpdateState(bool Updating) { if (Updating) Changing(); else Changed(); }

        protected internal override int CompareStrings(string S1, string S2) =>
            caseSensitive ? SysUtils.Unit.AnsiCompareStr(S1, S2) : SysUtils.Unit.AnsiCompareText(S1, S2);

        void CheckIndex(int index, int limit)
        {
            if (index < 0 || index > limit)
                throw new EStringListError(SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), RTLConsts.Unit.SListIndexError), new object[] { index }));
        }

        protected internal override string Get(int Index) { CheckIndex(Index, items.Count - 1); return items[Index].Key; }
        protected internal override int GetCount() => items.Count;
        protected internal override object GetObject(int Index) { CheckIndex(Index, items.Count - 1); return items[Index].Value; }
        protected internal override void Put(int Index, string S)
        {
            if (sorted) throw new EStringListError(Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), RTLConsts.Unit.SSortedListError));
            CheckIndex(Index, items.Count - 1);
            Changing();
            items[Index] = new KeyValuePair<string, object>(S, items[Index].Value);
            Changed();
        }
        protected internal override void PutObject(int Index, object AObject)
        {
            CheckIndex(Index, items.Count - 1);
            Changing();
            items[Index] = new KeyValuePair<string, object>(items[Index].Key, AObject);
            Changed();
        }

        public override int Add(string S) => AddObject(S, null);

        /// <summary>A sorted list puts S in its place; a duplicate is then ignored, accepted or an error.</summary>
        public override int AddObject(string S, object AObject)
        {
            int index;
            if (!sorted) index = items.Count;
            else if (Find(S, out index))
            {
                if (duplicates == TDuplicates.dupIgnore) return index;
                if (duplicates == TDuplicates.dupError)
                    throw new EStringListError(Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), RTLConsts.Unit.SDuplicateString));
            }
            InsertItem(index, S, AObject);
            return index;
        }

        void InsertItem(int index, string s, object o)
        {
            Changing();
            items.Insert(index, new KeyValuePair<string, object>(s ?? "", o));
            Changed();
        }

        public override void Insert(int Index, string S)
        {
            if (sorted) throw new EStringListError(Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), RTLConsts.Unit.SSortedListError));
            CheckIndex(Index, items.Count);
            InsertItem(Index, S, null);
        }

        public override void Delete(int Index)
        {
            CheckIndex(Index, items.Count - 1);
            Changing();
            items.RemoveAt(Index);
            Changed();
        }

        public override void Clear()
        {
            if (items.Count == 0) return;
            Changing();
            items.Clear();
            Changed();
        }

        /// <summary>Binary search of a sorted list; Index is where S is or would go.</summary>
        public virtual bool Find(string S, out int Index)
        {
            int lo = 0, hi = items.Count - 1;
            bool found = false;
            while (lo <= hi)
            {
                int mid = (lo + hi) >> 1;
                int c = CompareStrings(items[mid].Key, S);
                if (c < 0) lo = mid + 1;
                else
                {
                    hi = mid - 1;
                    if (c == 0) { found = true; if (duplicates != TDuplicates.dupAccept) lo = mid; }
                }
            }
            Index = lo;
            return found;
        }

        public override int IndexOf(string S)
        {
            if (!sorted) return base.IndexOf(S);
            return Find(S, out int i) ? i : -1;
        }

        public virtual void Sort() => CustomSort((list, a, b) => list.CompareStrings(list.items[a].Key, list.items[b].Key));

        public delegate int TStringListSortCompare(TStringList List, int Index1, int Index2);

        /// <summary>Sorts by Compare (a stable merge of the current order).</summary>
        public virtual void CustomSort(TStringListSortCompare Compare)
        {
            if (items.Count < 2) return;
            Changing();
            var snapshot = new List<KeyValuePair<string, object>>(items);
            var sortedOrder = new List<int>();
            for (int i = 0; i < items.Count; i++) sortedOrder.Add(i);
            MergeSort(sortedOrder, (a, b) => Compare(this, a, b));
            for (int i = 0; i < sortedOrder.Count; i++) items[i] = snapshot[sortedOrder[i]];
            Changed();
        }

        static void MergeSort(List<int> list, Comparison<int> cmp)
        {
            if (list.Count < 2) return;
            int mid = list.Count / 2;
            var left = list.GetRange(0, mid); var right = list.GetRange(mid, list.Count - mid);
            MergeSort(left, cmp); MergeSort(right, cmp);
            int l = 0, r = 0, k = 0;
            while (l < left.Count && r < right.Count) list[k++] = cmp(left[l], right[r]) <= 0 ? left[l++] : right[r++];
            while (l < left.Count) list[k++] = left[l++];
            while (r < right.Count) list[k++] = right[r++];
        }

        public bool Sorted { get => sorted; set { if (sorted != value) { if (value) Sort(); sorted = value; } } }
        public TDuplicates Duplicates { get => duplicates; set => duplicates = value; }
        public bool CaseSensitive { get => caseSensitive; set { if (caseSensitive != value) { caseSensitive = value; if (sorted) Sort(); } } }

        public override void Dispose() { OnChange = null; OnChanging = null; items.Clear(); }

        public class StringListFactory : ClassReference
        {
            public static StringListFactory __nb235c1e93c71e7796b98d39c = new StringListFactory();
            public StringListFactory() { FInstanceTypeHandle = typeof(TStringList).TypeHandle; }
            public virtual object CreateInstance() => new TStringList();
        }
    }

    public class TCollectionItemClass : TAliasTypeBase
    {
        public Type GetOriginalType() => typeof(TCollectionItem.CollectionItemClass);
    }

    public class TCollection : MarshalByRefObject, IPersistentHooks, IDisposable
    {
        readonly List<TCollectionItem> items = new List<TCollectionItem>();
        readonly TCollectionItem.CollectionItemClass itemClass;
        int updateCount, nextID;

        public TCollection(TCollectionItem.CollectionItemClass ItemClass) { itemClass = ItemClass; }

        public TCollectionItem.CollectionItemClass ItemClass => itemClass;
        public int Count => items.Count;
        public int UpdateCount => updateCount;

        protected internal TCollectionItem GetItem(int Index)
        {
            if (Index < 0 || Index >= items.Count)
                throw new EListError(SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), RTLConsts.Unit.SListIndexError), new object[] { Index }));
            return items[Index];
        }
        protected internal void SetItem(int Index, TCollectionItem Value) => GetItem(Index).Assign(Value);
        public TCollectionItem get_Items(int Index) => GetItem(Index);
        public void set_Items(int Index, TCollectionItem Value) => SetItem(Index, Value);

        public TCollectionItem Add()
        {
            var item = (TCollectionItem)itemClass.CreateInstance(this);
            Added(item);
            return item;
        }
        public TCollectionItem Insert(int Index)
        {
            TCollectionItem item = Add();
            item.Index = Index;
            return item;
        }
        public void Delete(int Index) => TObjectHelper.Free(GetItem(Index));
        public void Clear()
        {
            if (items.Count == 0) return;
            BeginUpdate();
            try { while (items.Count > 0) TObjectHelper.Free(items[items.Count - 1]); }
            finally { EndUpdate(); }
        }

        internal void InsertItem(TCollectionItem Item)
        {
            items.Add(Item);
            Item.collection = this;
            Item.id = nextID++;
            SetItemName(Item);
            Notify(Item, TCollectionNotification.cnAdded);
            Changed();
        }
        internal void RemoveItem(TCollectionItem Item)
        {
            Notify(Item, TCollectionNotification.cnExtracting);
            items.Remove(Item);
            Item.collection = null;
            Notify(Item, TCollectionNotification.cnDeleting);
            Changed();
        }
        internal void MoveItem(TCollectionItem Item, int NewIndex)
        {
            items.Remove(Item);
            items.Insert(System.Math.Max(0, System.Math.Min(NewIndex, items.Count)), Item);
        }
        internal int IndexOfItem(TCollectionItem Item) => items.IndexOf(Item);

        protected internal virtual void Added(TCollectionItem Item) { }
        protected internal virtual void Notify(TCollectionItem Item, TCollectionNotification Action) { }
        protected internal virtual void SetItemName(TCollectionItem Item) { }
        protected internal virtual void Update(TCollectionItem Item) { }
        protected internal void Changed() { if (updateCount == 0) Update(null); }

        public virtual void BeginUpdate() => updateCount++;
        public virtual void EndUpdate() { if (--updateCount == 0) Changed(); }

        public virtual void Assign(MarshalByRefObject Source)
        {
            if (Source is TCollection src)
            {
                BeginUpdate();
                try
                {
                    Clear();
                    for (int i = 0; i < src.Count; i++) Add().Assign(src.GetItem(i));
                }
                finally { EndUpdate(); }
            }
            else TPersistentHelper.Assign(this, Source);
        }
        protected internal virtual void AssignTo(MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);
        void IPersistentHooks.AssignTo(MarshalByRefObject Dest) => AssignTo(Dest);
        protected internal virtual void DefineProperties(TFiler Filer) { }
        void IPersistentHooks.DefineProperties(TFiler Filer) => DefineProperties(Filer);
        protected internal virtual MarshalByRefObject GetOwner() => null;
        MarshalByRefObject IPersistentHooks.GetOwner() => GetOwner();
        public MarshalByRefObject Owner => GetOwner();
        public virtual string GetNamePath() => TPersistentHelper.GetNamePath(this);

        public virtual void Dispose() { updateCount = 1; Clear(); }
        public void Free() => TObjectHelper.Free(this);

        public class CollectionFactory : ClassReference
        {
            public static CollectionFactory __nb235c1e93c71e7796b98d39c = new CollectionFactory();
            public CollectionFactory() { FInstanceTypeHandle = typeof(TCollection).TypeHandle; }
            public virtual object CreateInstance(MarshalByRefObject Owner) => throw new MemberAccessException(InstanceType.Name);
            public virtual object CreateInstance() => throw new MemberAccessException(InstanceType.Name);
            public virtual object CreateInstance(TCollectionItem.CollectionItemClass ItemClass) => new TCollection(ItemClass);
        }
    }

    public enum TCollectionNotification { cnAdded, cnExtracting, cnDeleting }

    public class TOwnedCollection : TCollection
    {
        readonly MarshalByRefObject owner;

        public TOwnedCollection(MarshalByRefObject AOwner, TCollectionItem.CollectionItemClass ItemClass) : base(ItemClass) { owner = AOwner; }

        protected internal override MarshalByRefObject GetOwner() => owner;

        public class __n8a68af197ef94bce945cea73 : CollectionFactory
        {
            public static new __n8a68af197ef94bce945cea73 __nb235c1e93c71e7796b98d39c = new __n8a68af197ef94bce945cea73();
            public __n8a68af197ef94bce945cea73() { FInstanceTypeHandle = typeof(TOwnedCollection).TypeHandle; FClassParent = CollectionFactory.__nb235c1e93c71e7796b98d39c; }
            public virtual object CreateInstance(MarshalByRefObject AOwner, TCollectionItem.CollectionItemClass ItemClass) => new TOwnedCollection(AOwner, ItemClass);
        }
    }

    public class TCollectionItem : MarshalByRefObject, IPersistentHooks, IDisposable
    {
        internal TCollection collection;
        internal int id;

        public TCollectionItem(TCollection Collection) { SetCollection(Collection); }

        protected internal virtual void SetCollection(TCollection Value)
        {
            if (collection == Value) return;
            collection?.RemoveItem(this);
            Value?.InsertItem(this);
        }

        public TCollection Collection { get => collection; set => SetCollection(value); }
        public int ID => id;

        public int Index
        {
            get => collection?.IndexOfItem(this) ?? -1;
            set
            {
                if (collection == null || value == Index) return;
                collection.MoveItem(this, value);
                Changed(true);
            }
        }

        protected internal virtual string GetDisplayName() => GetType().Name;
        protected internal virtual void SetDisplayName(string Value) => Changed(false);
        public string DisplayName { get => GetDisplayName(); set => SetDisplayName(value); }

        /// <summary>Tells the collection; all items when AllItems, else this one.</summary>
        protected internal void Changed(bool AllItems)
        {
            if (collection != null && collection.UpdateCount == 0) collection.Update(AllItems ? null : this);
        }

        public virtual void Assign(MarshalByRefObject Source) => TPersistentHelper.Assign(this, Source);
        protected internal virtual void AssignTo(MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);
        void IPersistentHooks.AssignTo(MarshalByRefObject Dest) => AssignTo(Dest);
        protected internal virtual void DefineProperties(TFiler Filer) { }
        void IPersistentHooks.DefineProperties(TFiler Filer) => DefineProperties(Filer);
        protected internal virtual MarshalByRefObject GetOwner() => collection;
        MarshalByRefObject IPersistentHooks.GetOwner() => GetOwner();
        public virtual string GetNamePath() =>
            collection == null ? GetType().Name : SysUtils.Unit.Format("%s[%d]", new object[] { collection.GetNamePath(), Index });

        public virtual void Dispose() { SetCollection(null); }
        public void Free() => TObjectHelper.Free(this);
        public static string ClassName(ClassReference Self) => TObjectHelper.ClassName(Self);

        public class CollectionItemClass : ClassReference
        {
            public static CollectionItemClass __nb235c1e93c71e7796b98d39c = new CollectionItemClass();
            public CollectionItemClass() { FInstanceTypeHandle = typeof(TCollectionItem).TypeHandle; }
            public virtual object CreateInstance(TCollection Collection) => new TCollectionItem(Collection);
        }
    }

    /// <summary>A growable array of bits.</summary>
    public class TBits : IDisposable
    {
        readonly List<bool> bits = new List<bool>();

        public int Size
        {
            get => bits.Count;
            set { while (bits.Count > value) bits.RemoveAt(bits.Count - 1); while (bits.Count < value) bits.Add(false); }
        }
        public bool get_Bits(int Index) => Index < bits.Count && bits[Index];
        public void set_Bits(int Index, bool Value) { if (Index >= bits.Count) Size = Index + 1; bits[Index] = Value; }
        public void Dispose() { }
        public void Free() { }
    }
}
