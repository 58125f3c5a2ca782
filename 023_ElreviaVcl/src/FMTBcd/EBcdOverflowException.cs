/*
 * Class reference for EBcdOverflowException, derived from the EBcdException reference and chained
 * to it through FClassParent. It hides the base Instance with its own, set in the static
 * constructor before EBcdOverflowException's static constructor is forced to run. All three
 * CreateInstance overloads override the base ones, so code holding only a BcdExceptionFactory gets
 * an overflow exception when handed this reference.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.FMTBcd
{
    public partial class EBcdOverflowException : EBcdException
    {
        #region Nested type: OverflowExceptionFactory
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class OverflowExceptionFactory : Elrevia.Vcl.FMTBcd.EBcdException.BcdExceptionFactory
        {
            public static new OverflowExceptionFactory Instance;
            public OverflowExceptionFactory()
            {
                FInstanceTypeHandle = typeof(Elrevia.Vcl.FMTBcd.EBcdOverflowException).TypeHandle;
                // Reading the base Instance triggers that class's static constructor if it has not
                // yet run, so the parent is the shared EBcdException reference.
                FClassParent = Elrevia.Vcl.FMTBcd.EBcdException.BcdExceptionFactory.Instance;
            }
            // Function Init: EBcdOverflowException;
            static OverflowExceptionFactory()
            {
                Instance = new Elrevia.Vcl.FMTBcd.EBcdOverflowException.OverflowExceptionFactory();
                RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.FMTBcd.EBcdOverflowException).TypeHandle);
            }
            public override object CreateInstance()
            { return new Elrevia.Vcl.FMTBcd.EBcdOverflowException(); }
            // Function Init(idMsg: String): EBcdOverflowException;
            public override object CreateInstance(string message)
            { return new Elrevia.Vcl.FMTBcd.EBcdOverflowException(message); }
            // Function Init(idMsg: String; e: Exception): EBcdOverflowException;
            public override object CreateInstance(string message, System.Exception innerException)
            { return new Elrevia.Vcl.FMTBcd.EBcdOverflowException(message, innerException); }
        }
        #endregion

    }
}
