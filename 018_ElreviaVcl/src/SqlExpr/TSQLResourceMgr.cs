/*
 * Supplies an internal class reference for TSQLResourceMgr. The nested type is protected internal,
 * so only this assembly and derived types can reach it. Its shared Instance creates resource
 * managers with the parameterless constructor.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.DBXpress;
using Elrevia.Vcl.SysUtils;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace Elrevia.Vcl.SqlExpr
{
    internal partial class TSQLResourceMgr : IDisposable
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        protected internal class MetaTSQLResourceMgr : __na21253d601aa31a4612b438b
        {
            internal static MetaTSQLResourceMgr Instance;

            public MetaTSQLResourceMgr()
            {
                this.FInstanceTypeHandle = typeof(TSQLResourceMgr).TypeHandle;
            }
            public virtual object __n44d8890f883820620ec58307()
            {
                return new TSQLResourceMgr();
            }
            static MetaTSQLResourceMgr()
            {
                MetaTSQLResourceMgr.Instance = new MetaTSQLResourceMgr();
                // TSQLResourceMgr's static setup runs only after Instance is set.
                RuntimeHelpers.RunClassConstructor(typeof(TSQLResourceMgr).TypeHandle);
            }
        }
    }
}
