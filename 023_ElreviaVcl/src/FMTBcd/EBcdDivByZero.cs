/*
 * Class reference for EBcdDivByZero, a DivideByZeroException subtype, with no parent reference
 * set. The static constructor stores the shared Instance and runs EBcdDivByZero's static
 * constructor. The three CreateInstance overloads forward nothing, a message, or a message with an
 * inner exception to the matching constructor. They are virtual, so a derived reference could
 * return a more specific exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.FMTBcd
{
    public partial class EBcdDivByZero : System.DivideByZeroException
    {
        #region Nested type: DivByZeroFactory
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class DivByZeroFactory : Elrevia.Delphi.System.ClassReference
        {
            public static DivByZeroFactory Instance;
            public DivByZeroFactory()
            {
                FInstanceTypeHandle = typeof(Elrevia.Vcl.FMTBcd.EBcdDivByZero).TypeHandle;
            }
            // Function Init: EBcdDivByZero;
            static DivByZeroFactory()
            {
                Instance = new Elrevia.Vcl.FMTBcd.EBcdDivByZero.DivByZeroFactory();
                RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.FMTBcd.EBcdDivByZero).TypeHandle);
            }
            /// <summary>
            /// Returns object, so callers cast the result before throwing it.
            /// </summary>
            public virtual object CreateInstance()
            { return new Elrevia.Vcl.FMTBcd.EBcdDivByZero(); }
            // Function Init(idMsg: String): EBcdDivByZero;
            public virtual object CreateInstance(string message)
            { return new Elrevia.Vcl.FMTBcd.EBcdDivByZero(message); }
            // Function Init(idMsg: String; e: Exception): EBcdDivByZero;
            public virtual object CreateInstance(string message, System.Exception innerException)
            { return new Elrevia.Vcl.FMTBcd.EBcdDivByZero(message, innerException); }
        }

        #endregion
    }
}
