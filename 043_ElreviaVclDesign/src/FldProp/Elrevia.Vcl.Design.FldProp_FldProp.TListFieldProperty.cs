/*
 * Data-field property that takes its field choices from the component's "ListSource" property.
 */
namespace Elrevia.Vcl.Design.FldProp
{
    using Elrevia.Vcl.Design.DesignIntf;
    using System.Runtime.CompilerServices;

    public partial class TListFieldProperty : TDataFieldProperty
    {
        public TListFieldProperty([System.Runtime.InteropServices.In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        static TListFieldProperty()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// The name must match a property on the edited component that holds a data source.
        /// </summary>
        public override string GetDataSourcePropName() => 
            "ListSource";
    }
}
