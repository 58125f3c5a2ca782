using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBCustomDataSet;
using Utils = Elrevia.Vcl.IBUtils.Unit;

namespace Elrevia.Vcl.IBTable
{
    /// <summary>
    /// A table as a data set: its rows selected whole, and the insert, modify and delete statements
    /// made from its columns, a row found by its primary key (by all its columns without one).
    /// Computed columns are not written.
    /// </summary>
    public class TIBTable : TIBCustomDataSet
    {
        internal string FTableName = "";
        internal bool FReadOnly;

        public TIBTable(Component AOwner) : base(AOwner) { }

        protected internal override void InternalOpen()
        {
            if (string.IsNullOrEmpty(FTableName)) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeNoTableName, null);
            ActivateConnection();
            int dialect = Database.SQLDialect;
            string table = QuotedName(FTableName);
            FQSelect.SQL.Text = "SELECT * FROM " + table;
            FQSelect.Prepare();
            TableFieldLists lists = new TableFieldLists { InsertFieldList = "", InsertParamList = "", UpdateFieldList = "", WhereAllFieldList = "", WherePrimaryFieldList = "" };
            string relation = Utils.FormatIdentifierValue(dialect, FTableName);
            for (int i = 0; i < FQSelect.Current().Count; i++)
            {
                string name = FQSelect.Current()[i].Data.SqlName;
                string column = Utils.QuoteIdentifier(dialect, name);
                string param = ":" + Utils.QuoteIdentifier(3, name);
                string oldParam = ":" + Utils.QuoteIdentifier(3, "OLD_" + name);
                int type = FQSelect.Current()[i].SQLType;
                if (type != 520)
                    lists.WhereAllFieldList = Join(lists.WhereAllFieldList, " AND ", column + " = " + oldParam);
                if (Database.In_Key(relation, name))
                    lists.WherePrimaryFieldList = Join(lists.WherePrimaryFieldList, " AND ", column + " = " + oldParam);
                if (Database.Has_COMPUTED_BLR(relation, name)) continue;
                lists.InsertFieldList = Join(lists.InsertFieldList, ", ", column);
                lists.InsertParamList = Join(lists.InsertParamList, ", ", param);
                lists.UpdateFieldList = Join(lists.UpdateFieldList, ", ", column + " = " + param);
            }
            string where = lists.WherePrimaryFieldList != "" ? lists.WherePrimaryFieldList : lists.WhereAllFieldList;
            if (!FReadOnly)
            {
                FQInsert.SQL.Text = "INSERT INTO " + table + " (" + lists.InsertFieldList + ") VALUES (" + lists.InsertParamList + ")";
                FQModify.SQL.Text = "UPDATE " + table + " SET " + lists.UpdateFieldList + " WHERE " + where;
                FQDelete.SQL.Text = "DELETE FROM " + table + " WHERE " + where;
            }
            base.InternalOpen();
        }

        static string Join(string List, string Separator, string Item) => List == "" ? Item : List + Separator + Item;

        string QuotedName(string Name) => Utils.QuoteIdentifier(Database.SQLDialect, Utils.FormatIdentifierValue(Database.SQLDialect, Name));

        protected internal override bool GetCanModify() => !FReadOnly;

        protected internal void SetTableName(string Value)
        {
            CheckInactive();
            FTableName = Value ?? "";
            FQSelect.SQL.Clear();
        }

        /// <summary>Whether the table exists in the database.</summary>
        public bool Exists()
        {
            ActivateConnection();
            Elrevia.Vcl.IBSQL.TIBSQL q = new Elrevia.Vcl.IBSQL.TIBSQL(null) { Database = Database, Transaction = Transaction };
            try
            {
                q.SQL.Text = "SELECT COUNT(*) FROM RDB$RELATIONS WHERE RDB$RELATION_NAME = :NAME";
                q.ParamByName("NAME").AsString = Utils.FormatIdentifierValue(Database.SQLDialect, FTableName);
                q.ExecQuery();
                bool result = q.get_Fields(0).AsInteger > 0;
                q.Close();
                return result;
            }
            finally
            {
                q.Free();
            }
        }

        public string TableName { get => FTableName; set => SetTableName(value); }
        public bool ReadOnly { get => FReadOnly; set { CheckInactive(); FReadOnly = value; } }
        public TDataSource MasterSource { get => GetDataSource(); set => SetDataSource(value); }
    }
}
