/*
 * Adds factory and object-model helpers to a database exception type derived from Exception. The
 * static Create methods take a class reference for the error type as Self and hand message text,
 * format arguments and help context to ExceptionHelper, which returns the Exception it builds. The
 * remaining methods forward to TObjectHelper, and three ordinary constructors let the type be
 * created and chained like any .NET exception.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;

namespace Elrevia.Vcl.Db {
  public partial class EDatabaseError : Exception {
    /// <summary>
    /// Args is a params array, so callers can list format values inline. This method returns the
    /// exception and leaves raising it to the caller.
    /// </summary>
    public static Exception CreateFmt(DatabaseErrorClassRef Self, [In] string Msg, [In] params object[] Args) {
      return Elrevia.Vcl.SysUtils.ExceptionHelper.CreateFmt((ClassReference) Self, Msg, Args);
    }

    public static Exception CreateHelp(DatabaseErrorClassRef Self, [In] string Msg, int AHelpContext) {
      return Elrevia.Vcl.SysUtils.ExceptionHelper.CreateHelp((ClassReference) Self, Msg, AHelpContext);
    }

    /// <summary>
    /// Unlike CreateFmt, Args here is an ordinary array that callers must build explicitly, and the
    /// help context travels with the message and arguments.
    /// </summary>
    public static Exception CreateFmtHelp(DatabaseErrorClassRef Self, [In] string Msg, [In] object[] Args, int AHelpContext) {
      return Elrevia.Vcl.SysUtils.ExceptionHelper.CreateFmtHelp((ClassReference) Self, Msg, Args, AHelpContext);
    }

    /// <summary>
    /// The result code is read through ExceptionHelper for this instance.
    /// </summary>
    public int HResult() {
      return Elrevia.Vcl.SysUtils.ExceptionHelper.HResult(this);
    }

    public void Free() {
      TObjectHelper.Free(this);
    }

    [return: TAliasType(typeof (TClass))]
    public ClassReference ClassType() {
      return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
    }

    public static string ClassName(DatabaseErrorClassRef Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassName((ClassReference) Self);
    }

    public static bool ClassNameIs(DatabaseErrorClassRef Self, [In] string Name) {
      return Elrevia.Delphi.System.TObjectHelper.ClassNameIs((ClassReference) Self, Name);
    }

    [return: TAliasType(typeof (TClass))]
    public static ClassReference ClassParent(DatabaseErrorClassRef Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassParent((ClassReference) Self);
    }

    public static System.Type ClassInfo(DatabaseErrorClassRef Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassInfo((ClassReference) Self);
    }

    public static bool InheritsFrom(DatabaseErrorClassRef Self, ClassReference AClass) {
      return Elrevia.Delphi.System.TObjectHelper.InheritsFrom((ClassReference) Self, AClass);
    }

    public static MemberInfo MethodAddress(DatabaseErrorClassRef Self, [In] string AName) {
      return Elrevia.Delphi.System.TObjectHelper.MethodAddress((ClassReference) Self, AName);
    }

    public static string MethodName(DatabaseErrorClassRef Self, MemberInfo ACode) {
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
    static EDatabaseError() {
      RuntimeHelpers.RunClassConstructor(typeof (Unit).TypeHandle);
    }

    /// <summary>
    /// These constructors pass the message and inner exception straight to Exception, so no
    /// formatting or help context is applied on these paths.
    /// </summary>
    public EDatabaseError() {
    }

    public EDatabaseError(string message)
      : base(message) {
    }

    public EDatabaseError(string message, Exception innerException)
      : base(message, innerException) {
    }
  }
}
