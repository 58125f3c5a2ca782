using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBCustomDataSet;
using Elrevia.Vcl.IBSQL;

namespace Elrevia.Vcl.IBQuery
{
    /// <summary>
    /// A query: SQL with ":name" parameters given through Params (a TParams made from the SQL); a
    /// query opens as a data set, other statements run with ExecSQL; edits go through UpdateObject.
    /// </summary>
    public class TIBQuery : TIBCustomDataSet
    {
        internal readonly TParams FParams;
        internal int FRowsAffected = -1;

        public TIBQuery(Component AOwner) : base(AOwner)
        {
            FParams = new TParams(this);
            ((TStringList)FQSelect.SQL).OnChange = s => FParams.ParseSQL(FQSelect.SQL.Text, true);
        }

        /// <summary>Gives each statement parameter the value of the query parameter of its name.</summary>
        protected internal override void SetParams()
        {
            base.SetParams();
            for (int i = 0; i < FQSelect.Params.Count; i++)
            {
                TIBXSQLVAR v = FQSelect.Params[i];
                TParam p = FParams.FindParam(v.Name);
                if (p == null || (p.IsNull && GetDataSource() != null)) continue;
                if (p.IsNull || !TBlobField.IsBinary(p.DataType)) { v.Value = p.IsNull ? null : p.Value; continue; }
                // A binary blob's string carries its bytes one a character: they go in through a blob stream, as WriteParam's do.
                TMemoryStream blob = new TMemoryStream();
                byte[] bytes = TDataSet.StrToBytes(p.AsString);
                blob.Write(bytes, bytes.Length);
                v.LoadFromStream(blob);
                blob.Free();
            }
        }

        public void Prepare()
        {
            ActivateConnection();
            FQSelect.Prepare();
        }

        public void UnPrepare() => FQSelect.FreeHandle();

        /// <summary>Runs a statement that returns no rows; RowsAffected tells how many it changed.</summary>
        public void ExecSQL()
        {
            CheckInactive();
            ActivateConnection();
            FQSelect.Prepare();
            SetParams();
            FQSelect.ExecQuery();
            FRowsAffected = FQSelect.RowsAffected;
            FQSelect.Close();
        }

        public TStrings SQL { get => FQSelect.SQL; set => FQSelect.SQL.Assign(value); }
        public TParams Params { get => FParams; set => FParams.Assign(value); }
        public TParam ParamByName(string Value) => FParams.ParamByName(Value);
        [Browsable(false)] public int RowsAffected => FRowsAffected;
        [Browsable(false)] public bool Prepared => FQSelect.Prepared;
        public TDataSource DataSource { get => GetDataSource(); set => SetDataSource(value); }
    }
}
