/*
 * Adds a class-reference object for TSQLBlobStream, a memory stream constructed over a TBlobField.
 * The shared Instance creates streams through __n44d8890f883820620ec58307, whose Mode parameter
 * carries a bmRead default value. It chains to the memory-stream reference as its parent.
 */
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBXpress;
using Elrevia.Vcl.SysUtils;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace Elrevia.Vcl.SqlExpr
{
    public partial class TSQLBlobStream : TMemoryStream, IDisposable
    {
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class MetaTSQLBlobStream : TMemoryStream.__nd9c8bd3e9fba7ae587f1e256
        {
            internal static MetaTSQLBlobStream Instance;

            public MetaTSQLBlobStream()
            {
                this.FInstanceTypeHandle = typeof(TSQLBlobStream).TypeHandle;
                this.FClassParent = TMemoryStream.__nd9c8bd3e9fba7ae587f1e256.__nb235c1e93c71e7796b98d39c;
            }
            public virtual object __n44d8890f883820620ec58307(TBlobField Field, [DefaultParameterValue(TBlobStreamMode.bmRead)] TBlobStreamMode Mode)
            {
                return new TSQLBlobStream(Field, Mode);
            }
            static MetaTSQLBlobStream()
            {
                MetaTSQLBlobStream.Instance = new MetaTSQLBlobStream();
                // Runs the stream type's static constructor only after Instance is assigned.
                RuntimeHelpers.RunClassConstructor(typeof(TSQLBlobStream).TypeHandle);
            }
        }
    }
}
