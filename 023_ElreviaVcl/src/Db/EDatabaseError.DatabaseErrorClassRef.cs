/*
 * Supplies a class-reference object for EDatabaseError, so code holding a ClassReference can build
 * the exception without naming its type. The static constructor stores one shared object in
 * Instance and then forces EDatabaseError's own static constructor to run. The CreateInstance
 * overloads pass their arguments unchanged to the matching EDatabaseError constructor.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Db
{
    public partial class EDatabaseError : System.Exception
    {
        #region Nested type: DatabaseErrorClassRef
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class DatabaseErrorClassRef : Elrevia.Delphi.System.ClassReference
        {
            public static DatabaseErrorClassRef Instance;
            public DatabaseErrorClassRef()
            {
                // FInstanceTypeHandle records which type this reference builds; no FClassParent is
                // set, unlike the derived EUpdateError reference.
                FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.EDatabaseError).TypeHandle;
            }
            // Function Init: EDatabaseError;
            static DatabaseErrorClassRef()
            {
                Instance = new Elrevia.Vcl.Db.EDatabaseError.DatabaseErrorClassRef();
                RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.EDatabaseError).TypeHandle);
            }
            public virtual object CreateInstance()
            { return new Elrevia.Vcl.Db.EDatabaseError(); }
            // Function Init(idMsg: String): EDatabaseError;
            public virtual object CreateInstance(string message)
            { return new Elrevia.Vcl.Db.EDatabaseError(message); }
            // Function Init(idMsg: String; e: Exception): EDatabaseError;
            public virtual object CreateInstance(string message, System.Exception innerException)
            { return new Elrevia.Vcl.Db.EDatabaseError(message, innerException); }
        }
        #endregion

    }
}
