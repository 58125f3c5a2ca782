/*
 * Reuses the data-field property's value handling but points it at the component's "LookupSource"
 * property. The static constructor forces Unit's class constructor to run first.
 */
namespace Elrevia.Vcl.Design.DbRtlReg
{
    using Elrevia.Vcl.Design.DesignIntf;
    using Elrevia.Vcl.Design.FldProp;
    using System.Runtime.CompilerServices;

    internal partial class TLookupFieldProperty : TDataFieldProperty
    {
        public TLookupFieldProperty([System.Runtime.InteropServices.In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        static TLookupFieldProperty()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// TLookupIndexProperty passes this name to GetObjectProp, so it must name a property that
        /// holds a TDataSource.
        /// </summary>
        public override string GetDataSourcePropName() => 
            "LookupSource";
    }
}
