/*
 * Pairs a client object with a single connect-change handler. The handler lives in one field
 * rather than a multicast delegate list: adding through the event replaces whatever was there, and
 * removing clears it only when the exact same delegate instance is passed. Every handler accessor
 * is Synchronized, so each one locks on the entry itself, and the remove accessor holds that lock
 * across its read-and-clear. Object-model helpers forward to TObjectHelper.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Db {
  public partial class TClientEntry {
    internal object client;
    internal TConnectChangeEvent connectChangeHandler;

    /// <summary>
    /// Both values are stored as given, with no null checks.
    /// </summary>
    public TClientEntry([In] object AClient, [In] TConnectChangeEvent AEvent) {
      client = AClient;
      connectChangeHandler = AEvent;
    }

    /// <summary>
    /// Client is read and written without the lock that the handler accessors take.
    /// </summary>
    [Browsable(false)]
    public object Client { get { return client; } set { client = value; } }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TConnectChangeEvent get_ConnectChangeEvent() {
      return connectChangeHandler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_ConnectChangeEvent(TConnectChangeEvent Value) {
      connectChangeHandler = Value;
    }

    [Browsable(false)]
    public event TConnectChangeEvent ConnectChangeEvent {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        // Overwrites rather than combines: after adding handler A and then handler B, only B is
        // held and A is lost.
        set_ConnectChangeEvent(value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        // The check uses reference identity, so a separately created delegate for the same target
        // and method does not match and the handler stays in place. The monitor lock is
        // re-entrant, so calling the Synchronized get and set from inside this accessor does not
        // block.
        if (object.ReferenceEquals(get_ConnectChangeEvent(), value)) set_ConnectChangeEvent(null);
      }
    }

    public void Free() {
      TObjectHelper.Free(this);
    }

    [return: TAliasType(typeof (TClass))]
    public ClassReference ClassType() {
      return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
    }

    public static string ClassName(ClientEntryClassRef Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassName((ClassReference) Self);
    }

    public static bool ClassNameIs(ClientEntryClassRef Self, [In] string Name) {
      return Elrevia.Delphi.System.TObjectHelper.ClassNameIs((ClassReference) Self, Name);
    }

    [return: TAliasType(typeof (TClass))]
    public static ClassReference ClassParent(ClientEntryClassRef Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassParent((ClassReference) Self);
    }

    public static System.Type ClassInfo(ClientEntryClassRef Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassInfo((ClassReference) Self);
    }

    public static bool InheritsFrom(ClientEntryClassRef Self, ClassReference AClass) {
      return Elrevia.Delphi.System.TObjectHelper.InheritsFrom((ClassReference) Self, AClass);
    }

    public static MemberInfo MethodAddress(ClientEntryClassRef Self, [In] string AName) {
      return Elrevia.Delphi.System.TObjectHelper.MethodAddress((ClassReference) Self, AName);
    }

    public static string MethodName(ClientEntryClassRef Self, MemberInfo ACode) {
      return Elrevia.Delphi.System.TObjectHelper.MethodName((ClassReference) Self, ACode);
    }

    public object FieldAddress([In] string AName) {
      return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
    }

    public void Dispatch(ref object Message) {
      Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
    }

    static TClientEntry() {
      RuntimeHelpers.RunClassConstructor(typeof (Unit).TypeHandle);
    }
  }
}
