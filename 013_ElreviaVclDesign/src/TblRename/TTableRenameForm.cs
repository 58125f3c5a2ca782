using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.TblRename
{
    /// <summary>
    /// Form class for renaming a table; it declares no members of its own.
    /// </summary>
    public partial class TTableRenameForm : Elrevia.Vcl.Forms.TForm
    {
    }
}
