/*
 * A nested factory records TSQLDataLink's type handle and its parent factory, holds one shared
 * instance made by its static constructor, and builds new links bound to a given
 * TCustomSQLDataSet.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia;
using Elrevia.Vcl;
namespace Elrevia.Vcl.SqlExpr
{
    public partial class TSQLDataLink : Elrevia.Vcl.Db.TDetailDataLink
    {
        [ComVisible(false)][System.CLSCompliant(false)] public class y : Elrevia.Vcl.Db.TDetailDataLink.DetailDataLinkFactory
        {
            internal static y eg;
            public y() :
                base()
            {
                this.FInstanceTypeHandle = typeof(TSQLDataLink).TypeHandle;
                // FClassParent links this factory to the base TDetailDataLink factory held in oh,
                // forming the parent chain.
                this.FClassParent = Elrevia.Vcl.Db.TDetailDataLink.DetailDataLinkFactory.oh;
            }
            static y()
            {
                eg = new TSQLDataLink.y();
                // eg is assigned before TSQLDataLink's type initializer is forced to run, so it is
                // already set by then.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSQLDataLink).TypeHandle);
            }
            public virtual System.Object CreateInstance(TCustomSQLDataSet ADataSet)
            {
                return new TSQLDataLink(ADataSet);
            }
        }
    }
}
