namespace Elrevia.Vcl.Db
{
    /// <summary>
    /// The link's state: its source, flags, and the window of records it shows (first record and
    /// buffer count).
    /// </summary>
    public partial class TDataLink
    {
        protected internal bool Disposed_;
        /// <summary>The data source, set only by the source's AddLink and RemoveLink.</summary>
        internal TDataSource im;
        internal bool it;
        internal bool d;
        internal bool e;
        internal bool f;
        internal bool ir;
        internal bool iu;
        internal int iq;
        internal int ip;
        /// <summary>The next link of the data set's chain of active links.</summary>
        internal TDataLink nextLink;

        // The window under the names the data set gives it.
        internal int firstRecord { get => iq; set => iq = value; }
        internal int linkBufferCount => ip;
    }
}
