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
    /// Writes the metadata of a database, or of one of its objects, as the DDL that makes it again,
    /// read from the system tables into Items: generators, tables (columns, defaults, not null,
    /// primary key), views, procedures (between SET TERM lines), exceptions, roles.
    /// </summary>
    public class TIBExtract : Component
    {
        internal readonly TIBBase FBase;
        internal readonly TStrings FItems = new TStringList();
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
            if (!FBase.Transaction.InTransaction) FBase.Transaction.StartTransaction();
            TIBSQL q = new TIBSQL(null) { Database = FBase.Database, Transaction = FBase.Transaction };
            var rows = new List<object[]>();
            try
            {
                q.SQL.Text = SQL;
                for (int i = 0; i < Values.Length; i++) q.Params[i].Value = Values[i];
                q.ExecQuery();
                while (!q.Eof)
                {
                    object[] row = new object[q.FieldCount];
                    for (int i = 0; i < row.Length; i++)
                    {
                        TIBXSQLVAR v = q.get_Fields(i);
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

        static int Int(object Value) => Value == null ? 0 : Convert.ToInt32(Value);

        /// <summary>A name as DDL writes it: quoted unless it is an upper-case plain identifier.</summary>
        string Name(string Value)
        {
            foreach (char c in Value)
                if (!(char.IsUpper(c) || char.IsDigit(c) || c == '_' || c == '$'))
                    return Elrevia.Vcl.IBUtils.Unit.QuoteIdentifier(FBase.Database.SQLDialect, Value);
            return Value;
        }

        /// <summary>The type of a column or parameter from its RDB$FIELDS row (type, sub type, length, precision, scale, character length, segment length).</summary>
        internal static string TypeText(object[] f, int At)
        {
            int type = Int(f[At]), sub = Int(f[At + 1]), len = Int(f[At + 2]), prec = Int(f[At + 3]), scale = Int(f[At + 4]);
            if ((type == 7 || type == 8 || type == 16) && (sub > 0 || scale < 0))
                return (sub > 0 && sub < Unit.IntegralSubtypes.Length ? Unit.IntegralSubtypes[sub] : "NUMERIC") + "(" + (prec > 0 ? prec : type == 7 ? 4 : type == 8 ? 9 : 18) + ", " + (-scale) + ")";
            if (type == 16) return "BIGINT";
            string name = "UNKNOWN";
            foreach (TSQLType t in Unit.ColumnTypes) if (t.SqlType == type) { name = t.TypeName; break; }
            if (type == 14 || type == 37) return name + "(" + (f[At + 5] != null ? Int(f[At + 5]) : len) + ")";
            if (type == 261) return name + " SUB_TYPE " + (sub >= 0 && sub < Unit.SubTypes.Length ? Unit.SubTypes[sub] : sub.ToString()) + " SEGMENT SIZE " + Int(f[At + 6]);
            return name;
        }

        const string FieldColumns = "F.RDB$FIELD_TYPE, F.RDB$FIELD_SUB_TYPE, F.RDB$FIELD_LENGTH, F.RDB$FIELD_PRECISION, F.RDB$FIELD_SCALE, F.RDB$CHARACTER_LENGTH, F.RDB$SEGMENT_LENGTH";

        void ExtractGenerators(string Only)
        {
            foreach (object[] g in Rows("SELECT RDB$GENERATOR_NAME FROM RDB$GENERATORS WHERE (RDB$SYSTEM_FLAG IS NULL OR RDB$SYSTEM_FLAG = 0) AND (? = '' OR RDB$GENERATOR_NAME = ?) ORDER BY 1", Only, Only))
                FItems.Add("CREATE GENERATOR " + Name((string)g[0]) + ";");
        }

        void ExtractTable(string Table)
        {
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
                    line += source.StartsWith("RDB$", StringComparison.Ordinal) ? TypeText(c, 5) : Name(source);
                    if (c[3] != null) line += " " + ((string)c[3]).Trim();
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
                lines.Add("  " + (constraint.StartsWith("INTEG_", StringComparison.Ordinal) ? "" : "CONSTRAINT " + Name(constraint) + " ") + "PRIMARY KEY (" + string.Join(", ", names) + ")");
            }
            for (int i = 0; i < lines.Count; i++) FItems.Add(lines[i] + (i < lines.Count - 1 ? "," : ""));
            FItems.Add(");");
        }

        void ExtractView(string View)
        {
            var view = Rows("SELECT RDB$VIEW_SOURCE FROM RDB$RELATIONS WHERE RDB$RELATION_NAME = ? AND RDB$VIEW_BLR IS NOT NULL", View);
            if (view.Count == 0) return;
            var names = new List<string>();
            foreach (object[] c in Rows("SELECT RDB$FIELD_NAME FROM RDB$RELATION_FIELDS WHERE RDB$RELATION_NAME = ? ORDER BY RDB$FIELD_POSITION", View)) names.Add(Name((string)c[0]));
            FItems.Add("CREATE VIEW " + Name(View) + " (" + string.Join(", ", names) + ") AS");
            FItems.Add(((string)view[0][0]).Trim() + ";");
        }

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
            if (proc.Count == 0) return;
            FItems.Add("SET TERM " + Term + " ;");
            string inputs = ParameterList(Proc, 0), outputs = ParameterList(Proc, 1);
            FItems.Add("CREATE PROCEDURE " + Name(Proc) + (inputs == "" ? "" : " (" + inputs + ")"));
            if (outputs != "") FItems.Add("RETURNS (" + outputs + ")");
            FItems.Add("AS");
            FItems.Add(((string)proc[0][0] ?? "BEGIN EXIT; END").Trim() + Term);
            FItems.Add("SET TERM ; " + Term);
        }

        void ExtractAll(string Select, Action<string> Extract)
        {
            foreach (object[] r in Rows(Select)) Extract((string)r[0]);
        }

        /// <summary>Appends to Items the DDL of the object (all objects of its kind when ObjectName is empty).</summary>
        public void ExtractObject(TExtractObjectTypes ObjectType, string ObjectName = "", TExtractTypes ExtractTypes = 0)
        {
            ObjectName = ObjectName ?? "";
            switch (ObjectType)
            {
                case TExtractObjectTypes.eoDatabase:
                    ExtractObject(TExtractObjectTypes.eoGenerator);
                    ExtractObject(TExtractObjectTypes.eoException);
                    ExtractObject(TExtractObjectTypes.eoTable);
                    ExtractObject(TExtractObjectTypes.eoView);
                    ExtractObject(TExtractObjectTypes.eoProcedure);
                    ExtractObject(TExtractObjectTypes.eoRole);
                    break;
                case TExtractObjectTypes.eoGenerator:
                    ExtractGenerators(ObjectName);
                    break;
                case TExtractObjectTypes.eoTable:
                    if (ObjectName != "") ExtractTable(ObjectName);
                    else ExtractAll("SELECT RDB$RELATION_NAME FROM RDB$RELATIONS WHERE (RDB$SYSTEM_FLAG IS NULL OR RDB$SYSTEM_FLAG = 0) AND RDB$VIEW_BLR IS NULL ORDER BY 1", ExtractTable);
                    break;
                case TExtractObjectTypes.eoView:
                    if (ObjectName != "") ExtractView(ObjectName);
                    else ExtractAll("SELECT RDB$RELATION_NAME FROM RDB$RELATIONS WHERE (RDB$SYSTEM_FLAG IS NULL OR RDB$SYSTEM_FLAG = 0) AND RDB$VIEW_BLR IS NOT NULL ORDER BY 1", ExtractView);
                    break;
                case TExtractObjectTypes.eoProcedure:
                    if (ObjectName != "") ExtractProcedure(ObjectName);
                    else ExtractAll("SELECT RDB$PROCEDURE_NAME FROM RDB$PROCEDURES WHERE RDB$SYSTEM_FLAG IS NULL OR RDB$SYSTEM_FLAG = 0 ORDER BY 1", ExtractProcedure);
                    break;
                case TExtractObjectTypes.eoException:
                    foreach (object[] e in Rows("SELECT RDB$EXCEPTION_NAME, RDB$MESSAGE FROM RDB$EXCEPTIONS WHERE (RDB$SYSTEM_FLAG IS NULL OR RDB$SYSTEM_FLAG = 0) AND (? = '' OR RDB$EXCEPTION_NAME = ?) ORDER BY 1", ObjectName, ObjectName))
                        FItems.Add("CREATE EXCEPTION " + Name((string)e[0]) + " '" + ((string)e[1]).Replace("'", "''") + "';");
                    break;
                case TExtractObjectTypes.eoRole:
                    foreach (object[] r in Rows("SELECT RDB$ROLE_NAME FROM RDB$ROLES WHERE (RDB$SYSTEM_FLAG IS NULL OR RDB$SYSTEM_FLAG = 0) AND (? = '' OR RDB$ROLE_NAME = ?) ORDER BY 1", ObjectName, ObjectName))
                        FItems.Add("CREATE ROLE " + Name((string)r[0]) + ";");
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
