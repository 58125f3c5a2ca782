/*
 * Keeps the sessions in a thread list and answers lookups by index, by name or by the engine's
 * current session handle. Each method that reads or changes the list locks it and unlocks in a
 * finally block, so a failing call still releases the lock. The first session added is marked as
 * owning the engine, and an empty name stands for the default Unit.Session. Two lazily created
 * lists hold procedures to notify before and after finalization. Dispose frees the sessions, then
 * the shared SyncRoot, the bit set and the thread list.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.BDE;

namespace Elrevia.Vcl.DBTables
{
  public partial class TSessionList : IDisposable
  {
    internal void AddSession(TSession d)
    {
      TList e;
      e = this.SessionThreadList.LockList();
      try
      {
        // Only a session added to an empty list gets OwnsEngine set, and sessions added later are
        // not touched here.
        if (e.Count == 0)
          d.m_dbiStatus.OwnsEngine = true;
        e.Add(d);
      }
      finally
      {
        this.SessionThreadList.UnlockList();
      }
    }

    internal void FreeSessions()
    {
      int d;
      TList e;
      e = this.SessionThreadList.LockList();
      try
      {
        // Frees from the last index down to zero, and an empty list skips the loop.
        d = e.Count - 1;
        if (d >= 0)
          do
          {
            (e[d]as TSession).Free();
            d--;
          } while (d != -1);
      }
      finally
      {
        this.SessionThreadList.UnlockList();
      }
    }

    internal int GetSessionCount()
    {
      int Result;
      TList d;
      d = this.SessionThreadList.LockList();
      try
      {
        Result = d.Count;
      }
      finally
      {
        this.SessionThreadList.UnlockList();
      }
      return Result;
    }

    internal TSession GetSession(int d)
    {
      TSession Result;
      TList e;
      e = this.SessionThreadList.LockList();
      try
      {
        Result = e[d]as TSession;
      }
      finally
      {
        this.SessionThreadList.UnlockList();
      }
      return Result;
    }

    internal TSession GetCurrentSession()
    {
      TSession Result;
      int d;
      int e;
      TList f;
      f = this.SessionThreadList.LockList();
      try
      {
        IntPtr h;
        // The engine is asked for its current handle while the lock is held, and that result goes
        // through Check before the scan starts.
        Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetCurrSession(out h));
        Result = null;
        e = 0;
        d = f.Count - 1;
        if (d >= e)
        {
          // j becomes Count, so the do-while visits indices 0 to Count-1, the same bound pattern
          // the other scans use.
          d++;
          do
          {
            // The first session whose Handle equals the engine's handle is returned, and with no
            // match the result stays null.
            if ((f[e]as TSession).Handle == h)
            {
              Result = f[e]as TSession;
              break;
            }
            e++;
          } while (e != d);
        }
      }
      finally
      {
        this.SessionThreadList.UnlockList();
      }
      return Result;
    }

    internal TSession GetExistingSession(string d)
    {
      TSession Result;
      if (string.IsNullOrEmpty(d))
        Result = Unit.Session;
      else
        Result = FindSession(d);
      // A session that cannot be found is reported through DatabaseErrorFmt with
      // SInvalidSessionName and the name, and null is returned only if that call returns.
      if (Result == null)
      {
        Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Vcl.BDEConst.Unit.SInvalidSessionName, new object[1] { d }, (System.ComponentModel.Component)null);
      }
      return Result;
    }

    internal void SetCurrentSession(TSession d)
    {
      // Makes the session's handle, taken from its m_dbiStatus, the engine's current one, and the
      // result goes through Check.
      Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetCurrSession(d.m_dbiStatus.SessionHandle));
    }

    [BrowsableAttribute(false)]
    public TSession CurrentSession
    {
      get
      {
        return GetCurrentSession();
      }

      set
      {
        SetCurrentSession(value);
      }
    }

    public TSession FindSession(string SessionName)
    {
      TSession Result;
      int i;
      int j;
      TList c;
      // An empty or null name returns Unit.Session without taking the lock.
      if (string.IsNullOrEmpty(SessionName))
        Result = Unit.Session;
      else
      {
        c = this.SessionThreadList.LockList();
        try
        {
          Result = null;
          i = 0;
          j = c.Count - 1;
          if (j >= i)
          {
            j++;
            do
            {
              // Names are compared with WideCompareText, and the first equal one wins, so when two
              // sessions share a name the earlier one in the list is returned.
              if (Elrevia.Vcl.SysUtils.Unit.WideCompareText((c[i]as TSession).get_SessionName(), SessionName) == 0)
              {
                Result = c[i]as TSession;
                break;
              }
              i++;
            } while (i != j);
          }
        }
        finally
        {
          this.SessionThreadList.UnlockList();
        }
      }
      return Result;
    }

    public void GetSessionNames(TStrings List)
    {
      int i;
      int j;
      TSession c;
      TList d;
      // BeginUpdate wraps the Clear and the adds, and EndUpdate runs in the outer finally even
      // when locking or adding fails.
      List.BeginUpdate();
      try
      {
        List.Clear();
        d = this.SessionThreadList.LockList();
        try
        {
          i = 0;
          j = d.Count - 1;
          if (j >= i)
          {
            j++;
            do
            {
              c = d[i]as TSession;
              List.Add(c.get_SessionName());
              i++;
            } while (i != j);
          }
        }
        finally
        {
          this.SessionThreadList.UnlockList();
        }
      }
      finally
      {
        List.EndUpdate();
      }
    }

    public TSession OpenSession(string SessionName)
    {
      TSession Result;
      // An existing session is reused; otherwise a new TSession with a null owner is created and
      // given the name. SetActiveState(true) runs in both cases.
      Result = FindSession(SessionName);
      if (Result == null)
      {
        Result = new TSession(null);
        Result.set_SessionName(SessionName);
      }
      Result.SetActiveState(true);
      return Result;
    }
    
    public TSessionList()
    {
      this.SessionThreadList = new TThreadList();
      this.SessionBits = new TBits();
      // Each construction replaces the shared Unit.SyncRoot with a new object, and Dispose frees
      // that shared object.
      Unit.SyncRoot = new Object();
    }

    public virtual void Dispose()
    {
      if (!this.Disposed_)
      {
        // Sessions are freed first, then the shared SyncRoot, the bit set and the thread list, and
        // Disposed_ turns a second call into a no-op.
        this.FreeSessions();
        Elrevia.Delphi.System.TObjectHelper.Free(Unit.SyncRoot);
        this.SessionBits.Free();
        this.SessionThreadList.Free();
        System.GC.SuppressFinalize(this);
        this.Disposed_ = true;
      }
    }

    public void RegisterFinalizeNotify(TFinalizeNotifyProc NotifyProc, TFinalizeNotifyKind Kind)
    {
      // Any kind other than fnBeforeFinalizeList goes to the after list, and each list is created
      // on first use.
      switch (Kind)
      {
        case TFinalizeNotifyKind.fnBeforeFinalizeList:
          if (this.BeforeFinalizeNotifyProcs == null)
            this.BeforeFinalizeNotifyProcs = new Elrevia.Vcl.Classes.TList();
          this.BeforeFinalizeNotifyProcs.Add(NotifyProc as object);
          break;
        default:
          if (this.AfterFinalizeNotifyProcs == null)
            this.AfterFinalizeNotifyProcs = new Elrevia.Vcl.Classes.TList();
          this.AfterFinalizeNotifyProcs.Add(NotifyProc as object);
          break;
      }
    }

    public void UnregisterFinalizeNotify(TFinalizeNotifyProc NotifyProc, TFinalizeNotifyKind Kind)
    {
      // Removal routes by kind in the same way and does nothing when the matching list was never
      // created.
      switch (Kind)
      {
        case TFinalizeNotifyKind.fnBeforeFinalizeList:
          if (this.BeforeFinalizeNotifyProcs != null)
            this.BeforeFinalizeNotifyProcs.Remove(NotifyProc as object);
          break;
        default:
          if (this.AfterFinalizeNotifyProcs != null)
            this.AfterFinalizeNotifyProcs.Remove(NotifyProc as object);
          break;
      }
    }

    internal Elrevia.Vcl.Classes.TList BeforeFinalizeNotifyProcs;
    internal Elrevia.Vcl.Classes.TList AfterFinalizeNotifyProcs;
    internal Elrevia.Vcl.Classes.TThreadList SessionThreadList;
    internal Elrevia.Vcl.Classes.TBits SessionBits;
    protected internal bool Disposed_;

    [BrowsableAttribute(false)]
    public int Count
    {
      get
      {
        return GetSessionCount();
      }
    }

    [BrowsableAttribute(false)]
    [System.Runtime.CompilerServices.IndexerName("Sessions")]
    public TSession this[int Index]
    {
      get
      {
        return GetSession(Index);
      }
    }

    /// <summary>
    /// Looks a session up by name for the List accessor; unlike FindSession, a name that cannot be
    /// found is reported through GetExistingSession instead of yielding null.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public TSession get_List([In] string SessionName)
    {
      return GetExistingSession(SessionName);
    }

    public void Free()
    {
      Elrevia.Delphi.System.TObjectHelper.Free(this);
    }

    [return: TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
    public Elrevia.Delphi.System.ClassReference ClassType()
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
    }

    public static string ClassName(SessionListRef Self)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
    }

    public static bool ClassNameIs(SessionListRef Self, [In] string Name)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
    }

    [return: TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
    public static Elrevia.Delphi.System.ClassReference ClassParent(SessionListRef Self)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
    }

    public static Type ClassInfo(SessionListRef Self)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
    }

    public static bool InheritsFrom(SessionListRef Self, Elrevia.Delphi.System.ClassReference AClass)
    {
      return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
    }

    public static MemberInfo MethodAddress(SessionListRef Self, [In] string AName)
    {
      return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
    }

    public static string MethodName(SessionListRef Self, MemberInfo ACode)
    {
      return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
    }

    public object FieldAddress([In] string AName)
    {
      return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
    }

    public void Dispatch(ref object Message)
    {
      Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
    }

    static TSessionList()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
  }
}
