/*
 * Fills the drop-down with the name of every index definition of the first selected component,
 * read through GetIndexDefs.
 */
namespace Elrevia.Vcl.Design.FldProp
{
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.Design.DesignIntf;
    using System.Runtime.CompilerServices;

    public partial class TIndexNameProperty : TDBStringProperty
    {
        public TIndexNameProperty([System.Runtime.InteropServices.In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        static TIndexNameProperty()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// No filtering is applied, so descending and expression indexes are listed too.
        /// </summary>
        public override void GetValueList(TStrings List)
        {
            Unit.GetIndexDefs(base.GetComponent(0)).GetItemNames(List);
        }
    }
}
