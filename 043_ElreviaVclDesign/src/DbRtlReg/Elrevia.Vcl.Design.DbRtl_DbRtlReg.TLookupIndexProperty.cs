/*
 * Lists the field names available for a lookup index. It reads the TDataSource stored in the
 * property named by GetDataSourcePropName (inherited as "LookupSource") on the first selected
 * component, then asks that source's data set for its field names.
 */
namespace Elrevia.Vcl.Design.DbRtlReg
{
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.Design.DesignIntf;
    using Elrevia.Vcl.TypInfo;
    using System.Runtime.CompilerServices;

    internal partial class TLookupIndexProperty : TLookupFieldProperty
    {
        public TLookupIndexProperty([System.Runtime.InteropServices.In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        static TLookupIndexProperty()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public override void GetValueList(TStrings List)
        {
            // The object read from the property is cast to TDataSource. When the property is empty
            // or the source has no DataSet, List is left as it was.
            TDataSource anObject = (TDataSource) Elrevia.Vcl.TypInfo.Unit.GetObjectProp(base.GetComponent(0), this.GetDataSourcePropName(), (ClassReference) null);
            if ((anObject != null) && (anObject.DataSet != null))
            {
                anObject.DataSet.GetFieldNames(List);
            }
        }
    }
}
