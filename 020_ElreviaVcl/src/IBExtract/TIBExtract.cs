/*
 * Rebuilds CREATE TABLE or CREATE PROCEDURE text for one named object by reading the system
 * tables, and appends it line by line to Items. ExtractObject picks ExtractTable or
 * ExtractProcedure; both fetch rows through Rows, which runs a parameterized query on Database and
 * Transaction, and format names with Name and types with TypeText. Items is not cleared here, so
 * repeated calls accumulate output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBSQL;

namespace Elrevia.Vcl.IBExtract
{
    /// <summary>
    /// Writes the metadata of one object of a database as the DDL that makes it again, read from
    /// the system tables into Items: a table (columns, defaults, not null, primary key) or a
    /// procedure (between SET TERM lines).
    /// </summary>
    public class TIBExtract : Component
    {
        internal readonly TIBBase FBase;
        internal readonly TStrings FItems = new TStringList();
        /// <summary>
        /// Statement terminator between the SET TERM lines: the procedure body ends with it, and
        /// the closing SET TERM switches back to the semicolon.
        /// </summary>
        internal string Term = "^";

        public TIBExtract(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            FBase = new TIBBase(this);
        }

        /// <summary>Rows of a query on the system tables, with its parameters.</summary>
        List<object[]> Rows(string SQL, params object[] Values)
        {
            if (FBase.Database == null) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeDatabaseNotAssigned, null);
            if (FBase.Transaction == null) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeTransactionNotAssigned, null);
            // Starts the transaction when it is not active and leaves it running after the query.
            if (!FBase.Transaction.InTransaction) FBase.Transaction.StartTransaction();
            TIBSQL q = new TIBSQL(null) { Database = FBase.Database, Transaction = FBase.Transaction };
            var rows = new List<object[]>();
            try
            {
                q.SQL.Text = SQL;
                // Values bind by position to the query's parameters, in the order given.
                for (int i = 0; i < Values.Length; i++) q.Params[i].Value = Values[i];
                q.ExecQuery();
                while (!q.Eof)
                {
                    object[] row = new object[q.FieldCount];
                    for (int i = 0; i < row.Length; i++)
                    {
                        TIBXSQLVAR v = q.get_Fields(i);
                        // Columns of SQL type 520, 452 or 448 come back as strings with trailing
                        // spaces removed; every other non-null column is read as Int64, which is
                        // why callers convert numbers through Int.
                        row[i] = v.IsNull ? null : v.SQLType == 520 || v.SQLType == 452 || v.SQLType == 448 ? (object)v.AsString.TrimEnd() : v.AsInt64;
                    }
                    rows.Add(row);
                    q.Next();
                }
                q.Close();
            }
            finally
            {
                q.Free();
            }
            return rows;
        }

        /// <summary>
        /// Null reads as 0, which TypeText relies on when precision, scale or sub type is not
        /// stored.
        /// </summary>
        static int Int(object Value) => Value == null ? 0 : Convert.ToInt32(Value);

        /// <summary>A name as DDL writes it: quoted unless it is an upper-case plain identifier.</summary>
        string Name(string Value)
        {
            // Any character other than an upper-case letter, digit, underscore or dollar sign
            // makes the whole name quoted for the database's dialect; e.g. CUSTOMER stays as it is
            // while Customer is quoted. An empty name comes back unchanged.
            foreach (char c in Value)
                if (!(char.IsUpper(c) || char.IsDigit(c) || c == '_' || c == '$'))
                    return Elrevia.Vcl.IBUtils.Unit.QuoteIdentifier(FBase.Database.SQLDialect, Value);
            return Value;
        }

        /// <summary>The type of a column or parameter from its RDB$FIELDS row (type, sub type, length, precision, scale, character length, segment length).</summary>
        internal static string TypeText(object[] f, int At)
        {
            // At is the index of the type column in the row; the six columns after it follow the
            // order of FieldColumns.
            int type = Int(f[At]), sub = Int(f[At + 1]), len = Int(f[At + 2]), prec = Int(f[At + 3]), scale = Int(f[At + 4]);
            // Types 7, 8 and 16 with a sub type or a negative scale become NUMERIC or a name from
            // IntegralSubtypes; e.g. type 8, sub type 0, precision 0, scale -2 gives NUMERIC(9,
            // 2), since 4, 9 or 18 stands in for a precision that is not stored.
            if ((type == 7 || type == 8 || type == 16) && (sub > 0 || scale < 0))
                return (sub > 0 && sub < Unit.IntegralSubtypes.Length ? Unit.IntegralSubtypes[sub] : "NUMERIC") + "(" + (prec > 0 ? prec : type == 7 ? 4 : type == 8 ? 9 : 18) + ", " + (-scale) + ")";
            if (type == 16) return "BIGINT";
            string name = "UNKNOWN";
            foreach (TSQLType t in Unit.ColumnTypes) if (t.SqlType == type) { name = t.TypeName; break; }
            // Types 14 and 37 take the character length when it is stored, otherwise the byte
            // length.
            if (type == 14 || type == 37) return name + "(" + (f[At + 5] != null ? Int(f[At + 5]) : len) + ")";
            // Type 261 writes its sub type by name when SubTypes covers it, otherwise as a number,
            // followed by the segment length.
            if (type == 261) return name + " SUB_TYPE " + (sub >= 0 && sub < Unit.SubTypes.Length ? Unit.SubTypes[sub] : sub.ToString()) + " SEGMENT SIZE " + Int(f[At + 6]);
            return name;
        }

        /// <summary>
        /// Seven columns in the order TypeText reads them, starting at its At index.
        /// </summary>
        const string FieldColumns = "F.RDB$FIELD_TYPE, F.RDB$FIELD_SUB_TYPE, F.RDB$FIELD_LENGTH, F.RDB$FIELD_PRECISION, F.RDB$FIELD_SCALE, F.RDB$CHARACTER_LENGTH, F.RDB$SEGMENT_LENGTH";

        void ExtractTable(string Table)
        {
            // Row layout: 0 column name, 1 domain, 2 null flag, 3 default source (the column's own
            // first, then the domain's), 4 computed source, 5 to 11 FieldColumns; ordered by
            // position so the DDL keeps the column order.
            var columns = Rows("SELECT R.RDB$FIELD_NAME, R.RDB$FIELD_SOURCE, R.RDB$NULL_FLAG, COALESCE(R.RDB$DEFAULT_SOURCE, F.RDB$DEFAULT_SOURCE), F.RDB$COMPUTED_SOURCE, " + FieldColumns +
                " FROM RDB$RELATION_FIELDS R JOIN RDB$FIELDS F ON F.RDB$FIELD_NAME = R.RDB$FIELD_SOURCE WHERE R.RDB$RELATION_NAME = ? ORDER BY R.RDB$FIELD_POSITION", Table);
            if (columns.Count == 0) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeTableNameMismatch, new object[] { Table });
            FItems.Add("CREATE TABLE " + Name(Table) + " (");
            var lines = new List<string>();
            foreach (object[] c in columns)
            {
                string source = (string)c[1];
                string line = "  " + Name((string)c[0]) + " ";
                if (c[4] != null) line += "COMPUTED BY " + ((string)c[4]).Trim();
                else
                {
                    // Domains whose name starts with RDB$ are written as their underlying type;
                    // any other domain is written by its name.
                    line += source.StartsWith("RDB$", StringComparison.Ordinal) ? TypeText(c, 5) : Name(source);
                    if (c[3] != null) line += " " + ((string)c[3]).Trim();
                    // NOT NULL is written only when the null flag equals 1; computed columns get
                    // no type, default or NOT NULL.
                    if (Int(c[2]) == 1) line += " NOT NULL";
                }
                lines.Add(line);
            }
            var key = Rows("SELECT C.RDB$CONSTRAINT_NAME, S.RDB$FIELD_NAME FROM RDB$RELATION_CONSTRAINTS C JOIN RDB$INDEX_SEGMENTS S ON S.RDB$INDEX_NAME = C.RDB$INDEX_NAME " +
                "WHERE C.RDB$RELATION_NAME = ? AND C.RDB$CONSTRAINT_TYPE = 'PRIMARY KEY' ORDER BY S.RDB$FIELD_POSITION", Table);
            if (key.Count > 0)
            {
                var names = new List<string>();
                foreach (object[] k in key) names.Add(Name((string)k[1]));
                string constraint = (string)key[0][0];
                // A constraint name beginning with INTEG_ is left out so the database names the
                // key itself; any other name is kept in a CONSTRAINT clause. Key columns follow
                // their segment position.
                lines.Add("  " + (constraint.StartsWith("INTEG_", StringComparison.Ordinal) ? "" : "CONSTRAINT " + Name(constraint) + " ") + "PRIMARY KEY (" + string.Join(", ", names) + ")");
            }
            // Every line but the last gets a trailing comma, so the key line, when present, closes
            // the list.
            for (int i = 0; i < lines.Count; i++) FItems.Add(lines[i] + (i < lines.Count - 1 ? "," : ""));
            FItems.Add(");");
        }

        /// <summary>
        /// Kind selects the parameter type: ExtractProcedure passes 0 for inputs and 1 for outputs.
        /// FieldColumns start at index 1 in these rows, hence TypeText(p, 1). The result is empty
        /// when the procedure has no such parameters.
        /// </summary>
        string ParameterList(string Proc, int Kind)
        {
            var list = new List<string>();
            foreach (object[] p in Rows("SELECT P.RDB$PARAMETER_NAME, " + FieldColumns + " FROM RDB$PROCEDURE_PARAMETERS P JOIN RDB$FIELDS F ON F.RDB$FIELD_NAME = P.RDB$FIELD_SOURCE " +
                "WHERE P.RDB$PROCEDURE_NAME = ? AND P.RDB$PARAMETER_TYPE = ? ORDER BY P.RDB$PARAMETER_NUMBER", Proc, Kind))
                list.Add(Name((string)p[0]) + " " + TypeText(p, 1));
            return string.Join(", ", list);
        }

        void ExtractProcedure(string Proc)
        {
            var proc = Rows("SELECT RDB$PROCEDURE_SOURCE FROM RDB$PROCEDURES WHERE RDB$PROCEDURE_NAME = ?", Proc);
            // An unknown procedure adds nothing to Items and raises no error, unlike an unknown
            // table.
            if (proc.Count == 0) return;
            FItems.Add("SET TERM " + Term + " ;");
            string inputs = ParameterList(Proc, 0), outputs = ParameterList(Proc, 1);
            FItems.Add("CREATE PROCEDURE " + Name(Proc) + (inputs == "" ? "" : " (" + inputs + ")"));
            if (outputs != "") FItems.Add("RETURNS (" + outputs + ")");
            FItems.Add("AS");
            // A procedure with no stored source gets the body BEGIN EXIT; END; the body line ends
            // with Term, e.g. ^ by default.
            FItems.Add(((string)proc[0][0] ?? "BEGIN EXIT; END").Trim() + Term);
            FItems.Add("SET TERM ; " + Term);
        }

        /// <summary>Appends to Items the DDL of the table or procedure ObjectName.</summary>
        public void ExtractObject(TExtractObjectTypes ObjectType, string ObjectName = "", TExtractTypes ExtractTypes = 0)
        {
            // Only tables and procedures are handled; every other object type raises
            // ibxeNotSupported.
            switch (ObjectType)
            {
                case TExtractObjectTypes.eoTable:
                    ExtractTable(ObjectName);
                    break;
                case TExtractObjectTypes.eoProcedure:
                    ExtractProcedure(ObjectName);
                    break;
                default:
                    Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeNotSupported, null);
                    break;
            }
        }

        public TIBDatabase Database { get => FBase.Database; set => FBase.Database = value; }
        public TIBTransaction Transaction { get => FBase.Transaction; set => FBase.Transaction = value; }
        [Browsable(false)] public TStrings Items => FItems;

        static TIBExtract()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
