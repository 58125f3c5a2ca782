/*
 * An update-failure exception whose message is the native error text. It records an error code, a
 * previous error code, a context string and the exception that caused it. Dispose releases that
 * wrapped exception.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Vcl;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;

namespace Elrevia.Vcl.Db {
  public partial class EUpdateError : EDatabaseError, IDisposable {
    internal int errorCodeValue;
    internal int previousErrorValue;
    internal string errorContext;
    internal Exception originalError;
    protected internal bool Disposed_;

    public EUpdateError(string NativeError, string Context, int ErrCode, int PrevError, Exception E)
      : base(NativeError) {
      errorContext = Context;
      errorCodeValue = ErrCode;
      previousErrorValue = PrevError;
      originalError = E;
    }

    /// <summary>
    /// Disposed_ guards against repeat calls, so the held exception goes through FreeAndNil only
    /// once. Whatever value is left in the ref argument is written back to originalError.
    /// </summary>
    public virtual void Dispose() {
      if (!Disposed_) {
        object errorObject = originalError as object;
        Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref errorObject);
        originalError = errorObject as Exception;
        Disposed_ = true;
      }
    }

    [Browsable(false)]
    public string Context { get { return errorContext; } }

    [Browsable(false)]
    public int ErrorCode { get { return errorCodeValue; } }

    [Browsable(false)]
    public int PreviousError { get { return previousErrorValue; } }

    [Browsable(false)]
    public Exception OriginalException { get { return originalError; } }

    static EUpdateError() {
      RuntimeHelpers.RunClassConstructor(typeof (Unit).TypeHandle);
    }
  }
}
