/*
 * Closes one engine session, or shuts the engine down, when its session list finalizes, and keeps
 * its own set of procedures to notify. The constructor hooks Release into the list's
 * before-finalize notifications, and Release calls CloseSession and then drops the list reference.
 * OwnsEngine decides whether closing means exiting the engine or only closing SessionHandle.
 * Procedures added with RegisterFinalizeNotify run in registration order when CallNotifyProcs is
 * called, which then frees their list.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.BDE;

namespace Elrevia.Vcl.DBTables
{
  public partial class TSessionFinalizer
  {
    internal void CloseSession()
    {
      // A zero handle means nothing is open or the session was already closed, and because the
      // handle is reset below, repeated calls do nothing.
      if (this.SessionHandle != default(IntPtr))
      {
        if (this.OwnsEngine)
        {
          if (!this.ExitedDll)
          {
            // When running inside a library, the detach callback is cleared and the library exit
            // call is made before the general engine exit.
            if (Elrevia.Delphi.System.Unit.IsLibrary() != false)
            {
              Elrevia.Vcl.BDE.Unit.DbiRegisterCallBack(default(IntPtr) /* null */, Elrevia.Vcl.BDE.CBType.cbDETACHNOTIFY, 0, 0, default(IntPtr) /* null */, null);
              Elrevia.Vcl.BDE.Unit.DbiDLLExit();
            }
            // When ExitedDll is set, the whole exit sequence is skipped, but the handle is still
            // reset below.
            Elrevia.Vcl.BDE.Unit.DbiExit();
          }
        }
        else
        {
          // A session that does not own the engine closes only its own handle, and the result is
          // passed to Check.
          Unit.Check(Elrevia.Vcl.BDE.Unit.DbiCloseSession(this.SessionHandle));
        }
        this.SessionHandle = default(IntPtr);
      }
    }

    internal void Release()
    {
      this.CloseSession();
      this.SessionList = null;
    }

    protected void CallNotifyProcs()
    {
      int j;
      int i;
      if (this.NotifyProcs != null)
      {
        i = 0;
        j = this.NotifyProcs.Count - 1;
        if (j >= i)
        {
          // j becomes Count, so the do-while visits indices 0 to Count-1, and an empty list skips
          // the loop.
          j++;
          do
          {
            (this.NotifyProcs[i]as TFinalizeNotifyProc).Invoke();
            i++;
          } while (!(i == j));
        }
        // The list is freed and set to nil after the calls, so a later RegisterFinalizeNotify
        // starts with a fresh list.
        object tmp0 = this.NotifyProcs;
        Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref tmp0);
        this.NotifyProcs = tmp0 as Elrevia.Vcl.Classes.TList;
      }
    }

    public TSessionFinalizer(TSessionList SessionList)
    {
      // The delegate is kept in NotifyHandler, and this same instance is the one registered with
      // the list below.
      this.NotifyHandler = new TFinalizeNotifyProc(Release);
      this.SessionList = SessionList;
      this.SessionList.RegisterFinalizeNotify(this.NotifyHandler, TFinalizeNotifyKind.fnBeforeFinalizeList);
    }

    public void RegisterFinalizeNotify(TFinalizeNotifyProc NotifyProc)
    {
      // The list is created on the first registration, and UnregisterFinalizeNotify tolerates a
      // list that was never created.
      if (this.NotifyProcs == null)
        this.NotifyProcs = new Elrevia.Vcl.Classes.TList();
      this.NotifyProcs.Add(NotifyProc as object);
    }

    public void UnregisterFinalizeNotify(TFinalizeNotifyProc NotifyProc)
    {
      if (this.NotifyProcs != null)
        this.NotifyProcs.Remove(NotifyProc as object);
    }

    internal bool OwnsEngine;
    internal bool ExitedDll;
    internal TFinalizeNotifyProc NotifyHandler;
    internal IntPtr SessionHandle;
    internal Elrevia.Vcl.Classes.TList NotifyProcs;
    internal TSessionList SessionList;

    public void Free()
    {
      Elrevia.Delphi.System.TObjectHelper.Free(this);
    }

    [return: TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
    public Elrevia.Delphi.System.ClassReference ClassType()
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
    }

    public static string ClassName(SessionFinalizerRef Self)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
    }

    public static bool ClassNameIs(SessionFinalizerRef Self, [In] string Name)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
    }

    [return: TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
    public static Elrevia.Delphi.System.ClassReference ClassParent(SessionFinalizerRef Self)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
    }

    public static Type ClassInfo(SessionFinalizerRef Self)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
    }

    public static bool InheritsFrom(SessionFinalizerRef Self, Elrevia.Delphi.System.ClassReference AClass)
    {
      return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
    }

    public static MemberInfo MethodAddress(SessionFinalizerRef Self, [In] string AName)
    {
      return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
    }

    public static string MethodName(SessionFinalizerRef Self, MemberInfo ACode)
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

    static TSessionFinalizer()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
  }
}
