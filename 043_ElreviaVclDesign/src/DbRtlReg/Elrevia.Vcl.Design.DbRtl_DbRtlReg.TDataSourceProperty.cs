/*
 * Filters the designer's list of data source names so that a source already linked to a selected
 * data set is not offered. GetValues saves the caller's callback and passes
 * ReportUnlinkedDataSource to the base enumeration. That filter runs once per candidate and
 * forwards only the names that no selected data set is linked to.
 */
namespace Elrevia.Vcl.Design.DbRtlReg
{
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.Design.DesignEditors;
    using Elrevia.Vcl.Design.DesignIntf;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    internal partial class TDataSourceProperty : TComponentProperty
    {
        /// <summary>
        /// Callback saved by GetValues and called for each name that passes the filter.
        /// </summary>
        private TGetStrProc ValueProc;

        public TDataSourceProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        static TDataSourceProperty()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public override void GetValues(TGetStrProc Proc)
        {
            this.ValueProc = Proc;
            base.GetValues(new TGetStrProc(this.ReportUnlinkedDataSource));
        }

        /// <summary>
        /// The candidate name is resolved to a TDataSource, and each selected component is checked
        /// as a TDataSet. Any match returns early, so the name never reaches ValueProc.
        /// </summary>
        internal void ReportUnlinkedDataSource([In] string S)
        {
            TDataSource source = ((IDesigner60) base.Designer).GetComponent(S) as TDataSource;
            int last = base.PropCount - 1;
            for (int i = 0; i <= last; i++)
            {
                TDataSet dataSet = base.GetComponent(i) as TDataSet;
                if (dataSet.IsLinkedTo(source))
                {
                    return;
                }
            }
            this.ValueProc(S);
        }
    }
}
