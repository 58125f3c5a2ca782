using Elrevia.Vcl.Grids;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBTables;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.ExtCtrls;

namespace Elrevia.Vcl.Design.IxEdit
{
    /// <summary>
    /// Form class for the TTable IndexFiles editor; it declares no members of its own.
    /// </summary>
    public partial class TIndexFiles : Elrevia.Vcl.Forms.TForm
    {
    }
}
