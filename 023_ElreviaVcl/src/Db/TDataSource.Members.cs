using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Contnrs;

namespace Elrevia.Vcl.Db
{
    /// <summary>
    /// The source's state: its data set, its links, flags, the state it last saw, and handlers.
    /// </summary>
    public partial class TDataSource
    {
        protected internal bool Disposed_;
        internal TDataSet iv;
        internal TObjectList iw;
        internal bool ix;
        internal bool iy;
        internal TDataSetState iz;
        internal TNotifyEvent ja;
        internal TDataChangeEvent jb;
        internal TNotifyEvent jc;

        // The same state under the names the data set gives it.
        internal TDataSet dataSetRef { get => iv; set => iv = value; }
        internal TObjectList dataLinks => iw;
    }
}
