/*
 * Filters the designer's data set names so that the data set owning the first selected
 * TDataSetField is left out. GetValues saves the caller's callback and substitutes
 * ReportIfForeignDataSet. That filter runs once per candidate name.
 */
namespace Elrevia.Vcl.Design.DbRtlReg
{
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.Design.DesignEditors;
    using Elrevia.Vcl.Design.DesignIntf;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    internal partial class TNestedDataSetProperty : TComponentProperty
    {
        private TGetStrProc ValueProc;

        public TNestedDataSetProperty([System.Runtime.InteropServices.In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        static TNestedDataSetProperty()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public override void GetValues(TGetStrProc Proc)
        {
            this.ValueProc = Proc;
            base.GetValues(new TGetStrProc(this.ReportIfForeignDataSet));
        }

        /// <summary>
        /// Each name is resolved through the designer and compared with the owning data set using
        /// object.Equals. A component that is not a TDataSet becomes null, so it is forwarded only
        /// while the owner is non-null.
        /// </summary>
        internal void ReportIfForeignDataSet([System.Runtime.InteropServices.In] string S)
        {
            TDataSet dataSet = ((TField) (TDataSetField) base.GetComponent(0)).DataSet;
            if (!object.Equals(((IDesigner60) base.Designer).GetComponent(S) as TDataSet, dataSet))
            {
                this.ValueProc(S);
            }
        }
    }
}
