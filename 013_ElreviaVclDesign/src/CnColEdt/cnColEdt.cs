using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.CnColEdt
{
    using ColnEdit = Elrevia.Vcl.Design.ColnEdit.Unit;

    /// <summary>
    /// Collection editor used for check constraints; it adds nothing to TCollectionEditor.
    /// </summary>
    public partial class TConstraintEditor : Elrevia.Vcl.Design.ColnEdit.TCollectionEditor
    {
    }

    /// <summary>
    /// Registered for the Constraints property of TDBDataSet.
    /// </summary>
    public partial class TCheckConstraintsProperty : Elrevia.Vcl.Design.ColnEdit.TCollectionProperty
    {
    }
}
