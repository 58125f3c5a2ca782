/*
 * Five nested factories, for TSQLParams, TSQLDataSet, TSQLQuery, TSQLStoredProc and TSQLTable,
 * share one pattern: each constructor records the produced type's handle and a parent factory,
 * each static constructor creates the single shared instance and then forces the produced type's
 * static initialization, and each override returns a new object of that type for the given owner.
 * The params factory takes a MarshalByRefObject owner and chains to ParamsFactory.Instance; the
 * four dataset factories take a Component owner and chain to MetaTCustomSQLDataSet.Instance.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia;
using Elrevia.Vcl;
namespace Elrevia.Vcl.SqlExpr
{
    internal partial class TSQLParams : Elrevia.Vcl.Db.TParams
    {
        [ComVisible(false)][System.CLSCompliant(false)] protected internal class z : Elrevia.Vcl.Db.TParams.ParamsFactory
        {
            internal static z eh;
            public z() :
                base()
            {
                this.FInstanceTypeHandle = typeof(TSQLParams).TypeHandle;
                // Chaining to ParamsFactory.Instance makes the base params factory the parent of
                // this one.
                this.FClassParent = Elrevia.Vcl.Db.TParams.ParamsFactory.Instance;
            }
            static z()
            {
                eh = new TSQLParams.z();
                // eh is set before TSQLParams' type initializer is forced; RunClassConstructor
                // runs it at most once, so repeated calls do nothing more.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSQLParams).TypeHandle);
            }
            /// <summary>
            /// Returns a new TSQLParams built with Owner, typed as Object so callers must cast it.
            /// </summary>
            public override System.Object CreateInstance(System.MarshalByRefObject Owner)
            {
                return new TSQLParams(Owner);
            }
        }
    }
    public partial class TSQLDataSet : TCustomSQLDataSet
    {
        [ComVisible(false)][System.CLSCompliant(false)] public class aa : TCustomSQLDataSet.MetaTCustomSQLDataSet
        {
            internal static aa ei;
            public aa() :
                base()
            {
                this.FInstanceTypeHandle = typeof(TSQLDataSet).TypeHandle;
                // All four dataset factories name the same parent, MetaTCustomSQLDataSet.Instance,
                // so they sit side by side under the TCustomSQLDataSet factory.
                this.FClassParent = TCustomSQLDataSet.MetaTCustomSQLDataSet.Instance;
            }
            static aa()
            {
                ei = new TSQLDataSet.aa();
                // As with the params factory, ei is assigned before TSQLDataSet's type initializer
                // is forced to run.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSQLDataSet).TypeHandle);
            }
            public override System.Object CreateDataSet(System.ComponentModel.Component AOwner)
            {
                // Returns a new TSQLDataSet owned by AOwner.
                return new TSQLDataSet(AOwner);
            }
        }
    }
    public partial class TSQLQuery : TCustomSQLDataSet
    {
        [ComVisible(false)][System.CLSCompliant(false)] public class ab : TCustomSQLDataSet.MetaTCustomSQLDataSet
        {
            internal static ab ej;
            public ab() :
                base()
            {
                this.FInstanceTypeHandle = typeof(TSQLQuery).TypeHandle;
                this.FClassParent = TCustomSQLDataSet.MetaTCustomSQLDataSet.Instance;
            }
            static ab()
            {
                ej = new TSQLQuery.ab();
                // Same order as the other factories: ej is set first, then TSQLQuery's static
                // initialization runs.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSQLQuery).TypeHandle);
            }
            public override System.Object CreateDataSet(System.ComponentModel.Component AOwner)
            {
                return new TSQLQuery(AOwner);
            }
        }
    }
    public partial class TSQLStoredProc : TCustomSQLDataSet
    {
        [ComVisible(false)][System.CLSCompliant(false)] public class ac : TCustomSQLDataSet.MetaTCustomSQLDataSet
        {
            internal static ac ek;
            public ac() :
                base()
            {
                this.FInstanceTypeHandle = typeof(TSQLStoredProc).TypeHandle;
                this.FClassParent = TCustomSQLDataSet.MetaTCustomSQLDataSet.Instance;
            }
            static ac()
            {
                ek = new TSQLStoredProc.ac();
                // ek holds this factory before TSQLStoredProc's type initializer is forced.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSQLStoredProc).TypeHandle);
            }
            public override System.Object CreateDataSet(System.ComponentModel.Component AOwner)
            {
                return new TSQLStoredProc(AOwner);
            }
        }
    }
    public partial class TSQLTable : TCustomSQLDataSet
    {
        [ComVisible(false)][System.CLSCompliant(false)] public class ad : TCustomSQLDataSet.MetaTCustomSQLDataSet
        {
            internal static ad el;
            public ad() :
                base()
            {
                this.FInstanceTypeHandle = typeof(TSQLTable).TypeHandle;
                this.FClassParent = TCustomSQLDataSet.MetaTCustomSQLDataSet.Instance;
            }
            static ad()
            {
                el = new TSQLTable.ad();
                // el is set before TSQLTable's static initialization is forced, matching the other
                // factories.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSQLTable).TypeHandle);
            }
            public override System.Object CreateDataSet(System.ComponentModel.Component AOwner)
            {
                // Only this override differs between the dataset factories: it returns a new
                // TSQLTable owned by AOwner.
                return new TSQLTable(AOwner);
            }
        }
    }
}
