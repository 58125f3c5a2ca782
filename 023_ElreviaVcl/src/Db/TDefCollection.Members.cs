using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Db
{
    public partial class TDefCollection
    {
        internal TDataSet a;
        /// <summary>Whether the definitions are current.</summary>
        internal bool hv;
        internal TNotifyEvent hw;
        /// <summary>Nesting depth of UpdateDefs; notices are ignored while it is above zero.</summary>
        internal int hx;
    }
}
