/*
 * Filters the designer's list of data set names so that a data set already linked to a selected
 * data source is not offered. GetValues saves the caller's callback in ValueProc and hands the
 * base enumeration ReportUnlinkedDataSet instead. The base calls that filter once per candidate
 * name, and the filter forwards only the names that pass.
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

    internal partial class TDataSetProperty : TComponentProperty
    {
        /// <summary>
        /// Callback captured by GetValues; it must be set before the base class starts calling
        /// ReportUnlinkedDataSet.
        /// </summary>
        private TGetStrProc ValueProc;

        public TDataSetProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        static TDataSetProperty()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public override void GetValues(TGetStrProc Proc)
        {
            this.ValueProc = Proc;
            base.GetValues(new TGetStrProc(this.ReportUnlinkedDataSet));
        }

        /// <summary>
        /// The name is resolved through the designer to a TDataSet, and each of the PropCount
        /// selected components is checked as a TDataSource. If any of them reports a link, the name
        /// is dropped; otherwise it is passed on.
        /// </summary>
        internal void ReportUnlinkedDataSet([In] string S)
        {
            TDataSet dataSet = ((IDesigner60) base.Designer).GetComponent(S) as TDataSet;
            int last = base.PropCount - 1;
            for (int i = 0; i <= last; i++)
            {
                TDataSource source = base.GetComponent(i) as TDataSource;
                if (source.IsLinkedTo(dataSet))
                {
                    // A single linked source is enough to hide the name, so the rest are not
                    // checked.
                    return;
                }
            }
            this.ValueProc(S);
        }
    }
}
