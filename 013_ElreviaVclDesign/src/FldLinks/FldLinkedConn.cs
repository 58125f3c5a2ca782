using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBTables;

namespace Elrevia.Vcl.Design.FldLinks
{
    using Classes = Elrevia.Vcl.Classes.Unit;
    using DesignIntf = Elrevia.Vcl.Design.DesignIntf.Unit;
}
