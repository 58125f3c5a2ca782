using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.DBTables;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.DrTable
{
    /// <summary>
    /// Data set class derived from TBDEDataSet with no members of its own.
    /// </summary>
    public partial class TQueryDescription : TBDEDataSet
    {
    }
}
