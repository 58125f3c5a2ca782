using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Design.DesignIntf;

namespace Elrevia.Vcl.Design.DBEditors
{
    using DBTables = Elrevia.Vcl.DBTables.Unit;
    using DsgnIntf = Elrevia.Vcl.Design.DesignIntf.Unit;
}
