using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.IBDatabase;

namespace Elrevia.Vcl.IBCustomDataSet
{
    /// <summary>
    /// Base of the Interbase data sets: a data set over the connection that its TIBBase holds,
    /// reopened when its master record changes. (Record buffers and statements come with the data
    /// sets, issue 19.)
    /// </summary>
    public abstract partial class TIBCustomDataSet : TDataSet
    {
        internal TIBBase FBase;
        internal TIBDataLink FDataLink;

        protected TIBCustomDataSet(Component AOwner) : base(AOwner)
        {
            FBase = new TIBBase(this);
            FDataLink = new TIBDataLink(this);
        }

        /// <summary>Reopens the data set on the new master record.</summary>
        protected internal virtual void ReopenOnMasterChange()
        {
            Close();
            Open();
        }

        [Browsable(false)] public TIBDataLink MasterLink { get => FDataLink; set => FDataLink = value; }
        [Browsable(false)] public TIBBase Base => FBase;
        public TIBDatabase Database { get => FBase.Database; set => FBase.Database = value; }
        public TIBTransaction Transaction { get => FBase.Transaction; set => FBase.Transaction = value; }
    }
}
