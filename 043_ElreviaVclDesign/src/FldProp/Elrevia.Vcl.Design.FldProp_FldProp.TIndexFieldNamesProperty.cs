/*
 * Offers the field lists of the first selected component's index definitions as values for an
 * index-field-names property.
 */
namespace Elrevia.Vcl.Design.FldProp
{
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.Design.DesignIntf;
    using System.Runtime.CompilerServices;

    public partial class TIndexFieldNamesProperty : TDBStringProperty
    {
        public TIndexFieldNamesProperty([System.Runtime.InteropServices.In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        static TIndexFieldNamesProperty()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Adds each index definition's Fields string in order. Descending indexes, expression
        /// indexes and definitions with empty Fields are skipped. For example, defs made up of one
        /// plain ascending index, one descending index and one expression index add only the plain
        /// index's Fields.
        /// </summary>
        public override void GetValueList(TStrings List)
        {
            TIndexDefs defs = Unit.GetIndexDefs(base.GetComponent(0));
            int last = defs.Count - 1;
            for (int index = 0; index <= last; index++)
            {
                TIndexDef def = defs.get_Items(index);
                if (((def.Options & (TIndexOptions.ixDescending | TIndexOptions.ixExpression)) == 0) && !string.IsNullOrEmpty(def.Fields))
                {
                    List.Add(def.Fields);
                }
            }
        }
    }
}
