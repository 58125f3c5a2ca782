/*
 * Class reference for EUpdateError, chained under the EDatabaseError reference through
 * FClassParent. Its static constructor publishes a shared Instance that hides the inherited one,
 * then runs EUpdateError's static constructor. CreateInstance forwards the native error text,
 * context, both error codes and the inner exception to EUpdateError's five-argument constructor.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Db
{
  public partial class EUpdateError : EDatabaseError, System.IDisposable
  {
    #region Nested type: UpdateErrorFactory
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class UpdateErrorFactory : Elrevia.Vcl.Db.EDatabaseError.DatabaseErrorClassRef
    {
      public static new UpdateErrorFactory Instance;
      public UpdateErrorFactory()
      {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.EUpdateError).TypeHandle;
        // Reading DatabaseErrorClassRef.Instance first runs that class's static constructor if
        // needed, so the parent link points at its already built shared instance.
        this.FClassParent = Elrevia.Vcl.Db.EDatabaseError.DatabaseErrorClassRef.Instance;
      }
      // Function Init(NativeError: String; Context: String; ErrCode,PrevError: Integer; E: Exception): EUpdateError;
      static UpdateErrorFactory()
      {
        Instance = new Elrevia.Vcl.Db.EUpdateError.UpdateErrorFactory();
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.EUpdateError).TypeHandle);
      }
      public virtual object CreateInstance(string NativeError, string Context, int ErrCode, int PrevError, System.Exception E)
      { return new Elrevia.Vcl.Db.EUpdateError(NativeError, Context, ErrCode, PrevError, E); }
    }
    #endregion

  }
}
