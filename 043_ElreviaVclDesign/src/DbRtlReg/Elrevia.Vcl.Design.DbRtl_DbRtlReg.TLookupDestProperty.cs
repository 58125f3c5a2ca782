/*
 * Supplies the drop-down values for a lookup-destination property from the fields of the lookup
 * data set of the first selected TField.
 */
namespace Elrevia.Vcl.Design.DbRtlReg
{
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.Design.DesignIntf;
    using Elrevia.Vcl.Design.FldProp;
    using System.Runtime.CompilerServices;

    internal partial class TLookupDestProperty : TDBStringProperty
    {
        public TLookupDestProperty([System.Runtime.InteropServices.In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        static TLookupDestProperty()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Only component 0 is read. If its LookupDataSet is not assigned, nothing is added to
        /// List.
        /// </summary>
        public override void GetValueList(TStrings List)
        {
            TField field = (TField) base.GetComponent(0);
            if (field.LookupDataSet != null)
            {
                field.LookupDataSet.GetFieldNames(List);
            }
        }
    }
}
