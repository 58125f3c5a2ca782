using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Registry;
using Elrevia.Vcl.Tabs;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Dialogs;

namespace Elrevia.Vcl.Design.DbEdit
{
    using Classes = Elrevia.Vcl.Classes.Unit;
    using Db = Elrevia.Vcl.Db.Unit;
    using DsgnIntf = Elrevia.Vcl.Design.DesignIntf.Unit;
}
