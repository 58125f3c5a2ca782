/*
 * Gives TSQLConnection a class reference within the TCustomConnection.ConnectionClassRef
 * hierarchy. The static constructor creates the one shared Instance, which records the connection
 * type and overrides CreateConnection to build an owned TSQLConnection. The base Prototype is set
 * as its parent reference.
 */
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBXpress;
using Elrevia.Vcl.SysUtils;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace Elrevia.Vcl.SqlExpr
{
    public partial class TSQLConnection : TCustomConnection
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaTSQLConnection : TCustomConnection.ConnectionClassRef
        {
            internal static MetaTSQLConnection Instance;

            public MetaTSQLConnection()
            {
                this.FInstanceTypeHandle = typeof(TSQLConnection).TypeHandle;
                this.FClassParent = TCustomConnection.ConnectionClassRef.Prototype;
            }
            public override object CreateConnection(Component AOwner)
            {
                return new TSQLConnection(AOwner);
            }
            static MetaTSQLConnection()
            {
                // Assigned before the connection type's static constructor is forced, so Instance
                // is non-null by the time that constructor runs.
                MetaTSQLConnection.Instance = new MetaTSQLConnection();
                RuntimeHelpers.RunClassConstructor(typeof(TSQLConnection).TypeHandle);
            }
        }
    }
}
