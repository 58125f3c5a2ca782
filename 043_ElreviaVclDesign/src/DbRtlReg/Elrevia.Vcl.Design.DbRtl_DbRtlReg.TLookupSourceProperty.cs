/*
 * Offers field names for a lookup key by listing the fields of the data set that owns the first
 * selected TField.
 */
namespace Elrevia.Vcl.Design.DbRtlReg
{
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.Design.DesignIntf;
    using Elrevia.Vcl.Design.FldProp;
    using System.Runtime.CompilerServices;

    internal partial class TLookupSourceProperty : TDBStringProperty
    {
        public TLookupSourceProperty([System.Runtime.InteropServices.In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        static TLookupSourceProperty()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public override void GetValueList(TStrings List)
        {
            // Only component 0 is consulted. A field with no DataSet contributes nothing to List.
            TField field = (TField) base.GetComponent(0);
            if (field.DataSet != null)
            {
                field.DataSet.GetFieldNames(List);
            }
        }
    }
}
