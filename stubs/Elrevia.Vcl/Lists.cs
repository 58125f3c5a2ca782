// Stand-in for the list classes of the component library's Classes unit: TList, TStrings/TStringList,
// TCollection/TCollectionItem/TOwnedCollection and TBits, each with the class reference nested in it.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Classes
{
    public partial class TList : IDisposable
    {
        protected internal readonly List<object> FList = new List<object>();

        public int Count => FList.Count;

        protected static void Error(string key, int data) =>
            throw new EListError(SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), key), new object[] { data }));

        void CheckIndex(int index) { if (index < 0 || index >= FList.Count) Error(RTLConsts.Unit.SListIndexError, index); }

        protected internal virtual void Notify(object Ptr, TListNotification Action) { }

        public object get_Items(int Index) { CheckIndex(Index); return FList[Index]; }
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
            // Matches by reference or by Equals, so an equal but distinct object is found too; the
            // component library's TList compares pointers only.
            for (int i = 0; i < FList.Count; i++) if (ReferenceEquals(FList[i], Item) || (FList[i] != null && FList[i].Equals(Item))) return i;
            return -1;
        }
        public int Remove(object Item) { int i = IndexOf(Item); if (i >= 0) Delete(i); return i; }
        public virtual void Clear() { while (FList.Count > 0) Delete(FList.Count - 1); }
        public object Last() => get_Items(FList.Count - 1);

        public virtual void Dispose() { Clear(); }
        public void Free() => Dispose();
    }

    public abstract partial class TStrings : MarshalByRefObject, IPersistentHooks
    {
        int updateCount;

        protected internal abstract string Get(int Index);
        protected internal abstract int GetCount();
        protected internal virtual object GetObject(int Index) => null;
        protected internal virtual void PutObject(int Index, object AObject) { }
        public abstract void Insert(int Index, string S);
        public abstract void Clear();
        protected internal virtual void SetUpdateState(bool Updating) { }
        protected internal virtual int CompareStrings(string S1, string S2) => SysUtils.Unit.AnsiCompareText(S1, S2);

        public int Count => GetCount();
        public int UpdateCount => updateCount;
        public string get_Strings(int Index) => Get(Index);
        public string this[int Index] { get => Get(Index); set => Put(Index, value); }
        public object get_Objects(int Index) => GetObject(Index);
        // Name=value lines: the name is the part before the first '=', found without regard to case.
        public string get_Names(int Index) { string s = Get(Index); int p = s.IndexOf('='); return p < 0 ? "" : s.Substring(0, p); }
        public int IndexOfName(string Name)
        {
            for (int i = 0; i < GetCount(); i++) { string s = Get(i); int p = s.IndexOf('='); if (p >= 0 && CompareStrings(s.Substring(0, p), Name) == 0) return i; }
            return -1;
        }
        public string get_Values(string Name) { int i = IndexOfName(Name); return i < 0 ? "" : Get(i).Substring(Get(i).IndexOf('=') + 1); }
        /// <summary>Sets Name's value; an empty value deletes the line.</summary>
        public void set_Values(string Name, string Value)
        {
            int i = IndexOfName(Name);
            if (string.IsNullOrEmpty(Value)) { if (i >= 0) Delete(i); }
            else if (i < 0) Add(Name + "=" + Value);
            else Put(i, Name + "=" + Value);
        }
        /// <summary>
        /// Reads through File.ReadAllText, as UTF-8 unless a byte-order mark says otherwise, and
        /// never calls LoadFromStream; the component library's LoadFromFile goes through
        /// LoadFromStream with its default encoding.
        /// </summary>
        public void LoadFromFile(string FileName) => Text = System.IO.File.ReadAllText(FileName);
        /// <summary>
        /// Writes UTF-8 without a byte-order mark and skips SaveToStream, through which the
        /// component library's SaveToFile writes.
        /// </summary>
        public void SaveToFile(string FileName) => System.IO.File.WriteAllText(FileName, Text);

        public virtual int Add(string S) { int i = GetCount(); Insert(i, S); return i; }
        public virtual int AddObject(string S, object AObject) { int i = Add(S); PutObject(i, AObject); return i; }
        public virtual void AddStrings(TStrings Strings)
        {
            BeginUpdate();
            try { for (int i = 0; i < Strings.Count; i++) AddObject(Strings.Get(i), Strings.GetObject(i)); }
            finally { EndUpdate(); }
        }

        public void BeginUpdate() { if (updateCount == 0) SetUpdateState(true); updateCount++; }
        public void EndUpdate() { if (--updateCount == 0) SetUpdateState(false); }

        public virtual int IndexOf(string S)
        {
            for (int i = 0; i < GetCount(); i++) if (CompareStrings(Get(i), S) == 0) return i;
            return -1;
        }

        public string Text
        {
            get
            {
                var sb = new StringBuilder();
                for (int i = 0; i < GetCount(); i++) sb.Append(Get(i)).Append("\r\n");
                return sb.ToString();
            }
            set => SetTextStr(value);
        }

        /// <summary>The lines of the text, split at line breaks, replace the list's.</summary>
        protected internal virtual void SetTextStr(string Value)
        {
            BeginUpdate();
            try
            {
                Clear();
                if (!string.IsNullOrEmpty(Value))
                {
                    string[] lines = Value.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
                    int n = lines.Length;
                    if (lines[n - 1].Length == 0) n--;
                    for (int i = 0; i < n; i++) Add(lines[i]);
                }
            }
            finally { EndUpdate(); }
        }

        /// <summary>The lines joined by commas; a line holding a blank, comma or quote, or an empty one, is quoted.
        /// Set, the text is split at commas and at blanks outside quotes.</summary>
        public string CommaText
        {
            get
            {
                var sb = new StringBuilder();
                for (int i = 0; i < GetCount(); i++)
                {
                    string s = Get(i);
                    if (i > 0) sb.Append(',');
                    // Every empty line is quoted, so the lines a, empty, b give a,"",b; the
                    // component library quotes an empty line only when it is the sole line, giving
                    // a,,b.
                    bool quote = s.Length == 0;
                    foreach (char c in s) if (c <= ' ' || c == ',' || c == '"') quote = true;
                    sb.Append(quote ? "\"" + s.Replace("\"", "\"\"") + "\"" : s);
                }
                return sb.ToString();
            }
            set
            {
                BeginUpdate();
                try
                {
                    Clear();
                    string text = value ?? "";
                    int p = 0;
                    while (p < text.Length && text[p] <= ' ') p++;
                    while (p < text.Length)
                    {
                        var item = new StringBuilder();
                        if (text[p] == '"')
                        {
                            for (p++; p < text.Length; p++)
                            {
                                if (text[p] == '"') { if (p + 1 < text.Length && text[p + 1] == '"') p++; else { p++; break; } }
                                item.Append(text[p]);
                            }
                        }
                        else
                            while (p < text.Length && text[p] > ' ' && text[p] != ',') item.Append(text[p++]);
                        Add(item.ToString());
                        while (p < text.Length && text[p] <= ' ') p++;
                        // A comma at the very end adds no line here, so a, gives one line; the
                        // component library's setter adds an empty last line for it.
                        if (p < text.Length && text[p] == ',')
                            for (p++; p < text.Length && text[p] <= ' '; p++) { }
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

        public abstract void Delete(int Index);
        /// <summary>Replaces the string at Index; the object stays.</summary>
        protected internal virtual void Put(int Index, string S)
        {
            object o = GetObject(Index);
            Delete(Index);
            Insert(Index, S);
            PutObject(Index, o);
        }
        public void set_Strings(int Index, string S) => Put(Index, S);
        public void Free() => Dispose();
        public int IndexOfObject(object AObject)
        {
            for (int i = 0; i < GetCount(); i++) if (ReferenceEquals(GetObject(i), AObject)) return i;
            return -1;
        }
    }

    public class TStringList : TStrings, IDisposable
    {
        readonly List<KeyValuePair<string, object>> items = new List<KeyValuePair<string, object>>();

        public TNotifyEvent OnChange;
        public TNotifyEvent OnChanging;

        protected internal virtual void Changed() { if (UpdateCount == 0) OnChange?.Invoke(this); }
        protected internal virtual void Changing() { if (UpdateCount == 0) OnChanging?.Invoke(this); }
        protected internal override void SetUpdateState(bool Updating) { if (Updating) Changing(); else Changed(); }

        void CheckIndex(int index, int limit)
        {
            if (index < 0 || index > limit)
                throw new EStringListError(SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), RTLConsts.Unit.SListIndexError), new object[] { index }));
        }

        protected internal override string Get(int Index) { CheckIndex(Index, items.Count - 1); return items[Index].Key; }
        protected internal override int GetCount() => items.Count;
        protected internal override object GetObject(int Index) { CheckIndex(Index, items.Count - 1); return items[Index].Value; }
        protected internal override void PutObject(int Index, object AObject)
        {
            CheckIndex(Index, items.Count - 1);
            Changing();
            items[Index] = new KeyValuePair<string, object>(items[Index].Key, AObject);
            Changed();
        }

        public override int Add(string S) => AddObject(S, null);

        public override int AddObject(string S, object AObject)
        {
            int index = items.Count;
            if (sorted)
            {
                index = 0;
                while (index < items.Count && CompareStrings(items[index].Key, S) < 0) index++;
                // A duplicate in a sorted list is always dropped and its index returned; the
                // component library does so only while Duplicates is dupIgnore, its default, and
                // finds the place by binary search.
                if (index < items.Count && CompareStrings(items[index].Key, S) == 0) return index;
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

        /// <summary>
        /// No check against Sorted here, so a sorted list can be put out of order; the component
        /// library raises EStringListError on Insert into a sorted list.
        /// </summary>
        public override void Insert(int Index, string S)
        {
            CheckIndex(Index, items.Count);
            InsertItem(Index, S, null);
        }

        public override void Clear()
        {
            if (items.Count == 0) return;
            Changing();
            items.Clear();
            Changed();
        }

        public override void Dispose() { OnChange = null; OnChanging = null; items.Clear(); }

        public override void Delete(int Index)
        {
            CheckIndex(Index, items.Count - 1);
            Changing();
            items.RemoveAt(Index);
            Changed();
        }

        /// <summary>
        /// Puts S even into a sorted list, which the component library refuses with
        /// EStringListError.
        /// </summary>
        protected internal override void Put(int Index, string S)
        {
            CheckIndex(Index, items.Count - 1);
            Changing();
            items[Index] = new KeyValuePair<string, object>(S ?? "", items[Index].Value);
            Changed();
        }

        bool sorted;
        /// <summary>Kept sorted: set, the list is sorted and each line added goes to its place.</summary>
        public bool Sorted { get => sorted; set { if (value && !sorted) Sort(); sorted = value; } }

        /// <summary>Sorts the strings, their objects with them, by CompareStrings.</summary>
        public virtual void Sort()
        {
            Changing();
            var sorted = new List<KeyValuePair<string, object>>(items);
            sorted.Sort((a, b) => CompareStrings(a.Key, b.Key));
            items.Clear();
            items.AddRange(sorted);
            Changed();
        }

        public class StringListFactory : ClassReference
        {
            public static StringListFactory __nb235c1e93c71e7796b98d39c = new StringListFactory();
            public StringListFactory() { FInstanceTypeHandle = typeof(TStringList).TypeHandle; }
            public virtual object CreateInstance() => new TStringList();
        }
    }

    public class TCollectionItemClass : TAliasTypeBase { }

    public class TCollection : MarshalByRefObject, IPersistentHooks, IDisposable
    {
        readonly List<TCollectionItem> items = new List<TCollectionItem>();
        readonly TCollectionItem.CollectionItemClass itemClass;
        int updateCount, nextID;

        public TCollection(TCollectionItem.CollectionItemClass ItemClass) { itemClass = ItemClass; }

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

        /// <summary>Makes an item at the end; the collection is told of the change once the item is made.</summary>
        public TCollectionItem Add()
        {
            TCollectionItem item;
            BeginUpdate();
            try { item = (TCollectionItem)itemClass.CreateInstance(this); }
            finally { EndUpdate(); }
            Added(item);
            return item;
        }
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
        internal int IndexOfItem(TCollectionItem Item) => items.IndexOf(Item);
        internal void MoveItem(TCollectionItem Item, int NewIndex)
        {
            items.Remove(Item);
            items.Insert(NewIndex > items.Count ? items.Count : NewIndex, Item);
            Changed();
        }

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

        public int Index { get => collection?.IndexOfItem(this) ?? -1; set => SetIndex(value); }
        /// <summary>Moves the item to another place in its collection.</summary>
        protected internal virtual void SetIndex(int Value)
        {
            // A negative index is ignored, and one past the end puts the item last; the component
            // library raises EListError for either.
            if (collection != null && Value >= 0 && Value != Index) collection.MoveItem(this, Value);
        }

        protected internal virtual string GetDisplayName() => GetType().Name;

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
    public partial class TBits : IDisposable
    {
        readonly List<bool> bits = new List<bool>();

        /// <summary>
        /// A negative Index fails in List&lt;bool&gt; with ArgumentOutOfRangeException rather than
        /// the component library's EBitsError.
        /// </summary>
        public void set_Bits(int Index, bool Value) { while (bits.Count <= Index) bits.Add(false); bits[Index] = Value; }
        /// <summary>The index of the first bit that is off (the count when all are on).</summary>
        public int OpenBit() { int i = bits.IndexOf(false); return i < 0 ? bits.Count : i; }
        public void Dispose() { }
    }
}
