/*
 * Class reference for the internal TLiteralInfo, with no parent reference. The static constructor
 * publishes Instance and runs TLiteralInfo's static constructor, and CreateInstance forwards a
 * string value and an integer position to the TLiteralInfo constructor.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.SysUtils;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.FMTBcd
{
    internal partial class TLiteralInfo
    {
        #region Nested type: LiteralInfoFactory
        [ComVisible(false)]
        [CLSCompliant(false)]
        protected internal class LiteralInfoFactory : Elrevia.Delphi.System.ClassReference
        {
            public static LiteralInfoFactory Instance;
            public LiteralInfoFactory()
            {
                FInstanceTypeHandle = typeof(Elrevia.Vcl.FMTBcd.TLiteralInfo).TypeHandle;
            }
            // Function Init(aVal: String; aPos: Integer): TLiteralInfo;
            static LiteralInfoFactory()
            {
                Instance = new Elrevia.Vcl.FMTBcd.TLiteralInfo.LiteralInfoFactory();
                RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.FMTBcd.TLiteralInfo).TypeHandle);
            }
            public virtual object CreateInstance(string Val, int Pos)
            { return new Elrevia.Vcl.FMTBcd.TLiteralInfo(Val, Pos); }
        }
        #endregion

    }
}
