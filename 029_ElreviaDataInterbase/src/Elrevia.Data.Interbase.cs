/*
 * Builds InterBase INSERT, UPDATE, DELETE and SELECT statement text for one table by appending
 * keyword constants and column lists taken from RenverelResolverHelper. Each builder first passes
 * the table name through CheckQuotes, then hands the resolver itself, the column rows and, where
 * given, the command to the helper, which returns each list as text. The quote prefix and suffix
 * must be set before a statement is built to affect the table name. An option enum and a set of
 * numeric InterBase type codes follow the resolver.
 */
using System;
using System.Data;
using System.Text;

using Elrevia.Data.Common;
using Elrevia.Data.Schema;

namespace Elrevia.Data.Interbase
{
    public class IBResolver : ISQLResolver
    {
        public IBResolver(IBConnection conn)
        {
            this.Conn = conn;
        }

        private IBConnection Conn;
        /// <summary>
        /// Both default to empty, which leaves CheckQuotes a no-op until a prefix and a suffix are
        /// both set.
        /// </summary>
        private string quotePrefix = "";
        private string quoteSuffix = "";
        private string[] readOnly;
        private string[] exFilter;
        private DataRow dr;

        public string QuotePrefix
        {
            get
            {
                return quotePrefix;
            }
            set
            {
                quotePrefix = value;
            }
        }

        public string QuoteSuffix
        {
            get
            {
                return quoteSuffix;
            }
            set
            {
                quoteSuffix = value;
            }
        }

        public string[] ReadOnly
        {
            get
            {
                return readOnly;
            }
            set
            {
                readOnly = value;
            }
        }

        public string[] ExcludeFilter
        {
            get
            {
                return exFilter;
            }
            set
            {
                exFilter = value;
            }
        }

        public DataRow Row
        {
            get
            {
                return dr;
            }
            set
            {
                dr = value;
            }
        }

        /// <summary>
        /// Wraps the name only when both prefix and suffix are non-empty. A name that already
        /// starts with the prefix and ends with the suffix is returned unchanged, so quoting twice
        /// adds nothing. With a double quote as both prefix and suffix, EMP becomes "EMP", and
        /// "EMP" stays "EMP".
        /// </summary>
        private string CheckQuotes(string s)
        {
            if ((this.QuotePrefix != "") && (this.QuoteSuffix != ""))
            {
                if (s.StartsWith(this.QuotePrefix) && s.EndsWith(this.QuoteSuffix))
                    return s;
                s = s.Insert(0, this.QuotePrefix);
                s = s.Insert(s.Length, this.QuoteSuffix);
            }
            return s;
        }

        /// <summary>
        /// The column names and the values list both come from the same columns collection. Only
        /// the values pass receives Command, with the ParamQuestion kind, so placeholders are
        /// produced there and not in the name list.
        /// </summary>
        public string GetInsertSQL(IDbConnection Conn, IDbCommand Command, DataRowCollection columns, string TableName)
        {
            // INSERT INTO '<TableName>' ('<Columns>') VALUES (<Parameters>)                        

            StringBuilder sb = new StringBuilder();

            sb.Append(RenverelResolverHelper.Insert);
            string tableName = CheckQuotes(TableName);
            sb.Append(tableName);
            // insert columns
            sb.Append(" (");
            sb.Append(RenverelResolverHelper.GenerateColList(this, columns, null, ColumnListType.NameOnly, false, RenverelUpdateMode.WhereAll));
            // values
            sb.Append(RenverelResolverHelper.Values);
            sb.Append(RenverelResolverHelper.GenerateColList(this, columns, Command, ColumnListType.ParamQuestion, false, RenverelUpdateMode.WhereAll));

            sb.Append(")");

            return sb.ToString();
        }

        /// <summary>
        /// The set list and the where list use the same NameEqQuestion kind and differ only in the
        /// boolean flag, false for SET and true for WHERE, so the helper decides which columns
        /// belong to each half.
        /// </summary>
        public string GetUpdateSQL(IDbConnection Conn, IDbCommand Command, DataRowCollection columns, string TableName, RenverelUpdateMode UpdateMode)
        {
            // UPDATE '<TableName>' SET <SetList> WHERE <WhereList>

            StringBuilder sb = new StringBuilder();

            sb.Append(RenverelResolverHelper.Update);

            string tableName = CheckQuotes(TableName);
            sb.Append(tableName);
            // set list
            sb.Append(RenverelResolverHelper.Set);
            sb.Append(RenverelResolverHelper.GenerateColList(this, columns, Command, ColumnListType.NameEqQuestion, false, UpdateMode));
            // where list
            if (RenverelResolverHelper.IsSearchable(columns, UpdateMode))
            {
                sb.Append(RenverelResolverHelper.Where);
                sb.Append(RenverelResolverHelper.GenerateColList(this, columns, Command, ColumnListType.NameEqQuestion, true, UpdateMode));
            }

            return sb.ToString();
        }

        public string GetDeleteSQL(IDbConnection Conn, IDbCommand Command, DataRowCollection columns, string TableName, RenverelUpdateMode UpdateMode)
        {
            // DELETE FROM '<TableName>' WHERE <WhereList>        

            StringBuilder sb = new StringBuilder();

            sb.Append(RenverelResolverHelper.Delete);

            string tableName = CheckQuotes(TableName);
            sb.Append(tableName);
            // where list            
            if (RenverelResolverHelper.IsSearchable(columns, UpdateMode))
            {
                sb.Append(RenverelResolverHelper.Where);
                sb.Append(RenverelResolverHelper.GenerateColList(this, columns, Command, ColumnListType.NameEqQuestion, true, UpdateMode));
            }

            return sb.ToString();
        }

        public string GetSelectSQL(IDbConnection Conn, DataRowCollection columns, string TableName)
        {
            // SELECT <colList> FROM '<TableName>'        

            StringBuilder sb = new StringBuilder();

            sb.Append(RenverelResolverHelper.Select);
            // No command is passed here, since a SELECT list holds plain column names and needs no
            // parameters. The table name is quoted and appended only after FROM.
            sb.Append(RenverelResolverHelper.GenerateSelectList(this, columns, null, ColumnListType.NameOnly));
            sb.Append(RenverelResolverHelper.From);
            string tableName = CheckQuotes(TableName);
            sb.Append(tableName);

            return sb.ToString();
        }
    }

    /// <summary>
    /// No access modifier is given, so this enum is visible only inside its assembly. Its single
    /// member has the value 0.
    /// </summary>
    enum IBCommandOptions
    {
        eSQLDialect
    }
    [Flags]
    public enum IBDbType
    {
        /// <summary>
        /// Every member has an explicit value, so reordering or adding members leaves the existing
        /// numbers unchanged.
        /// </summary>
        SmallInt = 7,
        Integer = 8,
        Quad = 9,
        Float = 10,
        D_Float = 11,
        Date = 12,
        Time = 13,
        Char = 14,
        Int64 = 16,
        Boolean = 17,
        Double = 27,
        Timestamp = 35,
        Varchar = 37,
        CString = 40,

        Blob_ID = 45,
        Blob = 261,
    }

}
