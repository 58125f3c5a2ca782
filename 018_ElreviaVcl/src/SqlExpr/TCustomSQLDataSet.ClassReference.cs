/*
 * Provides the class-reference object for TCustomSQLDataSet within the TDataSet.DataSetClass
 * hierarchy. Its single shared Instance overrides CreateDataSet to build an owned
 * TCustomSQLDataSet, so code holding a DataSetClass reference creates this type without naming it.
 */
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBXpress;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.SqlExpr
{
    public partial class TCustomSQLDataSet : TDataSet
    {
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class MetaTCustomSQLDataSet : TDataSet.DataSetClass
        {
            internal static MetaTCustomSQLDataSet Instance;

            public MetaTCustomSQLDataSet()
            {
                this.FInstanceTypeHandle = typeof(TCustomSQLDataSet).TypeHandle;
                // The parent link uses the base reference's shared DefaultInstance rather than a
                // new object.
                this.FClassParent = TDataSet.DataSetClass.DefaultInstance;
            }
            public override object CreateDataSet(Component AOwner)
            {
                return new TCustomSQLDataSet(AOwner);
            }
            static MetaTCustomSQLDataSet()
            {
                MetaTCustomSQLDataSet.Instance = new MetaTCustomSQLDataSet();
                // Instance is assigned before the data set type's static constructor is forced to
                // run.
                RuntimeHelpers.RunClassConstructor(typeof(TCustomSQLDataSet).TypeHandle);
            }
        }
    }
}
