/*
 * Class reference for EBcdException and the parent of the BCD overflow reference, which uses this
 * Instance as its FClassParent. Its static constructor publishes Instance and forces
 * EBcdException's static constructor. The three virtual CreateInstance overloads mirror the
 * exception's parameterless, message and message-plus-inner-exception constructors.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.FMTBcd
{
    public partial class EBcdException : System.Exception
    {
        #region Nested type: BcdExceptionFactory
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class BcdExceptionFactory : Elrevia.Delphi.System.ClassReference
        {
            public static BcdExceptionFactory Instance;
            public BcdExceptionFactory()
            {
                FInstanceTypeHandle = typeof(Elrevia.Vcl.FMTBcd.EBcdException).TypeHandle;
            }
            // Function Init: EBcdException;
            static BcdExceptionFactory()
            {
                Instance = new Elrevia.Vcl.FMTBcd.EBcdException.BcdExceptionFactory();
                RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.FMTBcd.EBcdException).TypeHandle);
            }
            /// <summary>
            /// Virtual so OverflowExceptionFactory can override all three overloads and return
            /// EBcdOverflowException instead.
            /// </summary>
            public virtual object CreateInstance()
            { return new Elrevia.Vcl.FMTBcd.EBcdException(); }
            // Function Init(idMsg: String): EBcdException;
            public virtual object CreateInstance(string message)
            { return new Elrevia.Vcl.FMTBcd.EBcdException(message); }
            // Function Init(idMsg: String; e: Exception): EBcdException;
            public virtual object CreateInstance(string message, System.Exception innerException)
            { return new Elrevia.Vcl.FMTBcd.EBcdException(message, innerException); }
        }
        #endregion

    }
}
