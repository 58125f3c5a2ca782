/*
 * Runs one stored procedure. Prepare reads the procedure's parameters from the system tables into
 * a fresh list, keeping previous input values by name, and prepares an EXECUTE PROCEDURE statement
 * with one marker per input in FQSelect. ExecProc copies the input values into that statement by
 * name, runs it and copies the returned row back into the output parameters.
 */
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBCustomDataSet;
using Elrevia.Vcl.IBSQL;
using Utils = Elrevia.Vcl.IBUtils.Unit;

namespace Elrevia.Vcl.IBStoredProc
{
    /// <summary>
    /// A stored procedure: its input and output parameters read from the database into Params,
    /// run by ExecProc ("EXECUTE PROCEDURE" with a marker for each input), its outputs read back.
    /// </summary>
    public class TIBStoredProc : TIBCustomDataSet
    {
        internal string FStoredProcName = "";
        internal readonly TParams FParams;

        public TIBStoredProc(Component AOwner) : base(AOwner)
        {
            FParams = new TParams(this);
        }

        /// <summary>Reads the procedure's parameters and prepares its EXECUTE PROCEDURE statement.</summary>
        public void Prepare()
        {
            if (string.IsNullOrEmpty(FStoredProcName)) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeNoStoredProcName, null);
            ActivateConnection();
            int dialect = Database.SQLDialect;
            TIBSQL q = new TIBSQL(null) { Database = Database, Transaction = Transaction };
            string inputs = "";
            TParams found = new TParams(this);
            try
            {
                // Ordering by type, then number, lists every input (type 0) before the outputs,
                // each in declared order, so the marker list follows the procedure's input order.
                q.SQL.Text = "SELECT RDB$PARAMETER_NAME, RDB$PARAMETER_TYPE FROM RDB$PROCEDURE_PARAMETERS WHERE RDB$PROCEDURE_NAME = :PROC ORDER BY RDB$PARAMETER_TYPE, RDB$PARAMETER_NUMBER";
                q.ParamByName("PROC").AsString = Utils.FormatIdentifierValue(dialect, FStoredProcName);
                q.ExecQuery();
                while (!q.Eof)
                {
                    string name = q.get_Fields(0).AsTrimString;
                    bool input = q.get_Fields(1).AsInteger == 0;
                    TParam old = FParams.FindParam(name);
                    TParam p = found.CreateParam(TFieldType.ftUnknown, name, input ? TParamType.ptInput : TParamType.ptOutput);
                    // Only inputs keep their earlier value; outputs start empty and are filled by
                    // ExecProc.
                    if (old != null && input) p.Value = old.Value;
                    // Markers are always quoted as in dialect 3, whatever the database dialect:
                    // inputs A and B give ":A, :B" in their quoted form.
                    if (input) inputs += (inputs == "" ? ":" : ", :") + Utils.QuoteIdentifier(3, name);
                    q.Next();
                }
                q.Close();
            }
            finally
            {
                q.Free();
            }
            // The parameters found replace the old list as a whole, so parameters the procedure no
            // longer has disappear.
            FParams.Assign(found);
            // A procedure with no inputs gets no parentheses at all.
            FQSelect.SQL.Text = "EXECUTE PROCEDURE " + Utils.QuoteIdentifier(dialect, Utils.FormatIdentifierValue(dialect, FStoredProcName)) + (inputs == "" ? "" : " (" + inputs + ")");
            FQSelect.Prepare();
        }

        /// <summary>Runs the procedure with the input parameters and puts its results into the output parameters.</summary>
        public void ExecProc()
        {
            CheckInactive();
            // Prepares on first use; an input parameter that is null is sent as null.
            if (!FQSelect.Prepared) Prepare();
            for (int i = 0; i < FQSelect.Params.Count; i++)
            {
                TParam p = FParams.FindParam(FQSelect.Params[i].Name);
                if (p != null) FQSelect.Params[i].Value = p.IsNull ? null : p.Value;
            }
            FQSelect.ExecQuery();
            // Current() gives the row the procedure returned; outputs are matched to parameters by
            // name, and columns without a matching parameter are ignored.
            TIBXSQLDA outputs = FQSelect.Current();
            for (int i = 0; i < outputs.Count; i++)
            {
                TParam p = FParams.FindParam(outputs[i].Name);
                if (p != null) p.Value = outputs[i].Value;
            }
        }

        public TParam ParamByName(string Value) => FParams.ParamByName(Value);

        public string StoredProcName
        {
            get => FStoredProcName;
            set
            {
                CheckInactive();
                FStoredProcName = value ?? "";
                // Clearing the statement drops the text built for the previous procedure.
                FQSelect.SQL.Clear();
            }
        }

        public TParams Params { get => FParams; set => FParams.Assign(value); }
        [Browsable(false)] public bool Prepared => FQSelect.Prepared;
    }
}
