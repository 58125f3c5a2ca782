using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBSQL;

namespace Elrevia.Vcl.IBCustomDataSet
{
    /// <summary>The data set whose five statements (select, refresh, insert, modify, delete) are given as SQL.</summary>
    public class TIBDataSet : TIBCustomDataSet
    {
        public TIBDataSet(Component AOwner) : base(AOwner) { }

        public void Prepare()
        {
            ActivateConnection();
            FQSelect.Prepare();
        }

        /// <summary>Runs SelectSQL when it is no query (an update or a procedure).</summary>
        public void ExecSQL()
        {
            ActivateConnection();
            FQSelect.ExecQuery();
        }

        public TStrings SelectSQL { get => FQSelect.SQL; set => FQSelect.SQL.Assign(value); }
        public TStrings RefreshSQL { get => FQRefresh.SQL; set => FQRefresh.SQL.Assign(value); }
        public TStrings InsertSQL { get => FQInsert.SQL; set => FQInsert.SQL.Assign(value); }
        public TStrings ModifySQL { get => FQModify.SQL; set => FQModify.SQL.Assign(value); }
        public TStrings DeleteSQL { get => FQDelete.SQL; set => FQDelete.SQL.Assign(value); }
        [Browsable(false)] public TIBXSQLDA Params { get { ActivateConnection(); return FQSelect.Params; } }
        public Elrevia.Vcl.Db.TDataSource DataSource { get => GetDataSource(); set => SetDataSource(value); }
    }
}
