/*
 * Declares two one-field state structs, one holding a field name and one a designer selection, and
 * a yes/no predicate over fields.
 */
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Design.DesignIntf;
namespace Elrevia.Vcl.Design.DSDesign {
    [StructLayout(LayoutKind.Auto)]
    internal struct FieldNameState {
        public string FieldName;
    }
    [StructLayout(LayoutKind.Auto)]
    internal struct SelectionState {
        public IDesignerSelections ASelection;
    }
    public delegate bool TSelectionProc(Db.TField Field);
}
