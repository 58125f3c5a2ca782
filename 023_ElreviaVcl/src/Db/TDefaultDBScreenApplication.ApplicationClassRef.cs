/*
 * Class reference for the internal TDefaultDBScreenApplication, which implements both IDBScreen
 * and IDBApplication. The static constructor sets Instance and forces
 * TDefaultDBScreenApplication's static constructor. CreateInstance returns a new object built with
 * the parameterless constructor.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Db
{
  internal partial class TDefaultDBScreenApplication : IDBScreen, IDBApplication
  {
    #region Nested type: ApplicationClassRef
    [CLSCompliant(false)]
    [ComVisible(false)]
    protected internal class ApplicationClassRef : Elrevia.Delphi.System.ClassReference
    {
      public static ApplicationClassRef Instance;
      public ApplicationClassRef()
      {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.TDefaultDBScreenApplication).TypeHandle;
      }
      static ApplicationClassRef()
      {
        Instance = new Elrevia.Vcl.Db.TDefaultDBScreenApplication.ApplicationClassRef();
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.TDefaultDBScreenApplication).TypeHandle);
      }
      // Function Init: TDefaultDBScreenApplication;
      public virtual object CreateInstance()
      { return new Elrevia.Vcl.Db.TDefaultDBScreenApplication(); }
    }
    #endregion

  }
}
