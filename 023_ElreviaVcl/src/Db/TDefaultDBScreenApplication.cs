/*
 * A default object that serves as both the screen interface and the application interface for
 * database code, keeping a cursor value and a title in fields. Each getter returns whatever its
 * matching setter last stored, with no side effects, and ProcessMessages does nothing. Calls
 * through these interfaces therefore change only the two stored values. Object-model helpers
 * forward to TObjectHelper.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Db {
  internal partial class TDefaultDBScreenApplication : IDBScreen, IDBApplication {
    public TDBScreenCursor FCursor;
    public string FTitle;

    /// <summary>
    /// Until SetCursor is called, this returns the default value of TDBScreenCursor.
    /// </summary>
    public TDBScreenCursor GetCursor() {
        return FCursor;
    }

    public void SetCursor(TDBScreenCursor Cursor) {
        FCursor = Cursor;
    }

    /// <summary>
    /// Returns null until SetTitle has been called, because FTitle has no initializer.
    /// </summary>
    public string GetTitle() {
        return FTitle;
    }

    /// <summary>
    /// The body is empty, so a caller that invokes this in a loop gets control back immediately
    /// each time.
    /// </summary>
    public void ProcessMessages() { }

    public void SetTitle([In] string Value) {
        FTitle = Value;
    }

    public void Free() {
        TObjectHelper.Free(this);
    }

    [return: TAliasType(typeof (TClass))]
    public ClassReference ClassType() {
        return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
    }

    public static string ClassName(ApplicationClassRef Self) {
        return Elrevia.Delphi.System.TObjectHelper.ClassName((ClassReference) Self);
    }

    public static bool ClassNameIs(ApplicationClassRef Self, [In] string Name) {
        return Elrevia.Delphi.System.TObjectHelper.ClassNameIs((ClassReference) Self, Name);
    }

    [return: TAliasType(typeof (TClass))]
    public static ClassReference ClassParent(ApplicationClassRef Self) {
        return Elrevia.Delphi.System.TObjectHelper.ClassParent((ClassReference) Self);
    }

    public static System.Type ClassInfo(ApplicationClassRef Self) {
        return Elrevia.Delphi.System.TObjectHelper.ClassInfo((ClassReference) Self);
    }

    public static bool InheritsFrom(ApplicationClassRef Self, ClassReference AClass) {
        return Elrevia.Delphi.System.TObjectHelper.InheritsFrom((ClassReference) Self, AClass);
    }

    public static MemberInfo MethodAddress(ApplicationClassRef Self, [In] string AName) {
        return Elrevia.Delphi.System.TObjectHelper.MethodAddress((ClassReference) Self, AName);
    }

    public static string MethodName(ApplicationClassRef Self, MemberInfo ACode) {
        return Elrevia.Delphi.System.TObjectHelper.MethodName((ClassReference) Self, ACode);
    }

    public object FieldAddress([In] string AName) {
        return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
    }

    public void Dispatch(ref object Message) {
        Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
    }

    /// <summary>
    /// Runs the Unit type's static constructor before this type's first use.
    /// </summary>
    static TDefaultDBScreenApplication() {
      RuntimeHelpers.RunClassConstructor(typeof (Unit).TypeHandle);
    }
  }
}
