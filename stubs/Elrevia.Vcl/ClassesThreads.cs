// Stand-in for the rest of the Classes unit that the data units call: threads and the locked thread list, the
// data module (a component that holds non-visual components), the shift state and bi-di mode types, string
// callbacks, and the list, bit-set and owned-component accessors.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Classes
{
    public delegate void TGetStrProc(string S);

    [Flags]
    public enum TShiftState : ushort { ssShift = 1, ssAlt = 2, ssCtrl = 4, ssLeft = 8, ssRight = 16, ssMiddle = 32, ssDouble = 64 }

    public enum TBiDiMode { bdLeftToRight, bdRightToLeft, bdRightToLeftNoAlign, bdRightToLeftReadingOnly }

    /// <summary>A thread whose work is Execute; created suspended it waits for Resume.</summary>
    public abstract class TThread : IDisposable
    {
        readonly Thread thread;
        readonly ManualResetEvent started = new ManualResetEvent(false);
        volatile bool terminated, finished;

        public bool FreeOnTerminate;
        public int ReturnValue;
        protected internal bool Disposed_;

        /// <summary>The class reference of the thread classes.</summary>
        public class __n91075248e8f09c5a3bfe1d5a : Elrevia.Delphi.System.ClassReference
        {
            public static __n91075248e8f09c5a3bfe1d5a __nb235c1e93c71e7796b98d39c = new __n91075248e8f09c5a3bfe1d5a();
            public __n91075248e8f09c5a3bfe1d5a() { FInstanceTypeHandle = typeof(TThread).TypeHandle; }
        }

        protected TThread(bool CreateSuspended)
        {
            thread = new Thread(Run) { IsBackground = true };
            thread.Start();
            if (!CreateSuspended) Resume();
        }

        void Run()
        {
            started.WaitOne();
            try { Execute(); }
            finally
            {
                finished = true;
                if (FreeOnTerminate) Destroy();
            }
        }

        protected internal abstract void Execute();

        public bool Terminated => terminated;
        public void Terminate() => terminated = true;
        public void Resume() => started.Set();

        /// <summary>Waits until Execute has returned; the thread's ReturnValue.</summary>
        public int WaitFor()
        {
            if (Thread.CurrentThread != thread) { started.Set(); thread.Join(); }
            return ReturnValue;
        }

        /// <summary>A thread still running is told to terminate and waited for.</summary>
        public virtual void Destroy()
        {
            if (!finished) { Terminate(); WaitFor(); }
        }

        public void Dispose() => Destroy();
        public void Free() => TObjectHelper.Free(this);
    }

    /// <summary>A TList that one thread at a time holds between LockList and UnlockList.</summary>
    public class TThreadList : IDisposable
    {
        readonly TList list = new TList();

        public TList LockList() { Monitor.Enter(list); return list; }
        public void UnlockList() => Monitor.Exit(list);

        public void Add(object Item) { LockList(); try { if (list.IndexOf(Item) < 0) list.Add(Item); } finally { UnlockList(); } }
        public void Remove(object Item) { LockList(); try { list.Remove(Item); } finally { UnlockList(); } }
        public void Clear() { LockList(); try { list.Clear(); } finally { UnlockList(); } }

        public void Dispose() => list.Dispose();
        public void Free() => TObjectHelper.Free(this);
    }

    public enum ModuleCreateOptions { Default = 0 }

    /// <summary>A component that owns non-visual components: it frees them when it is destroyed.</summary>
    public partial class TDataModule : Component
    {
        protected internal bool Disposed_;

        public TDataModule(Component AOwner) { TComponentHelper.Create(this, AOwner); }
        public TDataModule(Component AOwner, int Dummy, ModuleCreateOptions Options) : this(AOwner) { }

        public virtual void Destroy()
        {
            if (Disposed_) return;
            Disposed_ = true;
            Dispose();
        }

        public void Free() => Destroy();

        /// <summary>The class reference of a data module class: its two constructors made virtual.</summary>
        public class __ncd3e8ee23cdc877b289c611b : ClassReference
        {
            public static __ncd3e8ee23cdc877b289c611b __nb235c1e93c71e7796b98d39c = new __ncd3e8ee23cdc877b289c611b();
            public __ncd3e8ee23cdc877b289c611b() { FInstanceTypeHandle = typeof(TDataModule).TypeHandle; }
            public virtual object __n44d8890f883820620ec58307(Component AOwner) => new TDataModule(AOwner);
            public virtual object __n031d950c2947446590b0e203(Component AOwner, int Dummy, __n081bc1d260ec6ec8fd98741a Options) => new TDataModule(AOwner, Dummy, (ModuleCreateOptions)Options);
        }
        public TDataModule(Component AOwner, int Dummy, __n081bc1d260ec6ec8fd98741a Options) : this(AOwner) { }
    }

    /// <summary>The options of a data module made without its form file.</summary>
    public enum __n081bc1d260ec6ec8fd98741a : byte { at }

    public static partial class TComponentHelper
    {
        public static int get_ComponentCount(Component Self) => GetSiteObject(Self).Components?.Count ?? 0;
        public static Component get_Components(Component Self, int Index) => GetSiteObject(Self).Components[Index];
    }

    public partial class TList
    {
        public int Capacity
        {
            get => FList.Capacity;
            set { if (value < FList.Count) Error(RTLConsts.Unit.SListIndexError, value); FList.Capacity = value; }
        }

        public void set_Items(int Index, object Item)
        {
            object old = get_Items(Index);
            if (ReferenceEquals(old, Item)) return;
            FList[Index] = Item;
            if (old != null) Notify(old, TListNotification.lnDeleted);
            if (Item != null) Notify(Item, TListNotification.lnAdded);
        }

        public object First() => get_Items(0);
        public object this[int Index] { get => get_Items(Index); set => set_Items(Index, value); }

        /// <summary>Removes the nil entries.</summary>
        public void Pack() => FList.RemoveAll(item => item == null);
    }

    public partial class TBits
    {
        /// <summary>The number of bits; growing adds false bits, shrinking drops the last ones.</summary>
        public int Size
        {
            get => bits.Count;
            set
            {
                if (value < bits.Count) bits.RemoveRange(value, bits.Count - value);
                while (bits.Count < value) bits.Add(false);
            }
        }

        public bool get_Bits(int Index)
        {
            if (Index < 0 || Index >= bits.Count)
                throw new EListError(SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), RTLConsts.Unit.SListIndexError), new object[] { Index }));
            return bits[Index];
        }

        public void Free() => Dispose();
    }
}
