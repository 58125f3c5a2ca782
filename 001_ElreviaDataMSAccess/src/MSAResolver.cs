using System;
using System.Data;
using System.Text;

using Elrevia.Data;
using Elrevia.Data.Schema;
using Elrevia.Data.Common;

namespace Elrevia.Data.MSAccess
{
	/// <summary>
	/// Builds the insert, update, delete and select text for one table, quoting the table name
	/// through AdjustQuotes.
	/// </summary>
	public class MSAResolver : ISQLResolver
	{
        private MSAConnection conn;

		#region Constructors
		/// <summary>
		/// The connection is stored on the instance; the Conn arguments of the Get methods are not
		/// used.
		/// </summary>
		public MSAResolver(MSAConnection conn)
		{
            this.conn = conn;
		}

		#endregion

		#region Properties
        private string _QuotePrefix = "";
		public string QuotePrefix 
		{
            get { return _QuotePrefix; }
            set { _QuotePrefix = value; }
		}

        private string _QuoteSuffix = "";
        public string QuoteSuffix
        {
            get { return _QuoteSuffix; }
            set { _QuoteSuffix = value; }
        }

        private string[] _ReadOnly = null;
        public string[] ReadOnly
        {
            get { return _ReadOnly; }
            set { _ReadOnly = value; }
        }

        private string[] _ExcludeFilter = null;
        public string[] ExcludeFilter
        {
            get { return _ExcludeFilter; }
            set { _ExcludeFilter = value; }
        }

        private DataRow _Row = null;
        public DataRow Row
        {
            get { return _Row; }
            set { _Row = value; }
        }
		#endregion

		#region Methods
        /// <summary>
        /// Wraps a name in QuotePrefix/QuoteSuffix only when both are non-empty; a name that
        /// already starts with the prefix and ends with the suffix is returned as is, so calling
        /// this twice never double-quotes. With "[" and "]", Orders becomes [Orders] and [Orders]
        /// stays [Orders].
        /// </summary>
        private string AdjustQuotes(string name)
        {
            // If either quote string is empty, names pass through unquoted, which is the default
            // since both start as "".
            if (QuotePrefix != "" && QuoteSuffix != "")
            {
                if (name.StartsWith(QuotePrefix) && 
                    name.EndsWith(QuoteSuffix))
                    return name;

                // The prefix goes in first, so the suffix is placed at the end of the
                // already-prefixed string.
                name = name.Insert(0, QuotePrefix);
                name = name.Insert(name.Length, QuoteSuffix);
            }
            return name;
        }

        /// <summary>
        /// Returns a SQL insert statement for performing updates to the underlying data source.
        /// </summary>
        /// <param name="Conn">Database connection component.  Not used.</param>
        /// <param name="Command">Database command component.</param>
        /// <param name="columns">A column mapping collection</param>
        /// <param name="TableName">The name of the table to be updated.</param>
        /// <returns>A string containing a SQL statement providing a template for all inserts on the underlying data source</returns>
        public string GetInsertSQL(IDbConnection Conn, IDbCommand Command, DataRowCollection columns, string TableName)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(RenverelResolverHelper.Insert);

            string TN = AdjustQuotes(TableName);
            sb.Append(TN);

            sb.Append(" (");
            // The column names come first and the parameter placeholders second, in the same
            // order, so each value lines up with its column; WhereAll is passed because an insert
            // has no search condition.
            sb.Append(RenverelResolverHelper.GenerateColList(this, columns, null, ColumnListType.NameOnly, false, RenverelUpdateMode.WhereAll));

            sb.Append(RenverelResolverHelper.Values);
            // Only this call receives Command, because this list creates the parameters the
            // statement refers to.
            sb.Append(RenverelResolverHelper.GenerateColList(this, columns, Command, ColumnListType.ParamQuestion, false, RenverelUpdateMode.WhereAll));

            sb.Append(")");

            return sb.ToString();
        }

        /// <summary>
        /// Returns a SQL update statement for performing updates to the underlying data source.
        /// </summary>
        /// <param name="Conn">Database connection component.  Not used.</param>
        /// <param name="Command">Database command component.</param>
        /// <param name="TableName">The name of the table to be updated</param>
        /// <param name="columns">A column mapping collection</param>
        /// <param name="UpdateMode">An enumeration indicating whether search and select should use all columns or just the primary key</param>
        /// <returns>A string containing a SQL statement providing a template for all updates on the underlying data source</returns>
        public string GetUpdateSQL(IDbConnection Conn, IDbCommand Command, DataRowCollection columns, string TableName, RenverelUpdateMode UpdateMode)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(RenverelResolverHelper.Update);

            string TN = AdjustQuotes(TableName); 
            sb.Append(TN);

            sb.Append(RenverelResolverHelper.Set);
            sb.Append(RenverelResolverHelper.GenerateColList(this, columns, Command, ColumnListType.NameEqQuestion, false, UpdateMode));

            // The WHERE clause is added only when IsSearchable reports usable columns for this
            // mode; otherwise the statement has no WHERE and applies to every row of the table.
            if (RenverelResolverHelper.IsSearchable(columns, UpdateMode))
            {
                sb.Append(RenverelResolverHelper.Where);

                // The true flag asks for the search-column list, so SET and WHERE are built from
                // the same columns but the WHERE part follows UpdateMode (all columns or key
                // only).
                sb.Append(RenverelResolverHelper.GenerateColList(this, columns, Command, ColumnListType.NameEqQuestion, true, UpdateMode));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns a SQL delete statement for performing updates to the underlying data source.
        /// </summary>
        /// <param name="Conn">Database connection component.  Not used.</param>
        /// <param name="Command">Database command component.</param>
        /// <param name="columns">A column mapping collection</param>
        /// <param name="TableName">The name of the table to be updated.</param>
        /// <param name="UpdateMode">An enumeration indicating whether search and select should use all columns or just the primary key</param>
        /// <returns>A string containing a SQL statement providing a template for all deletes on the underlying data source</returns>
        public string GetDeleteSQL(IDbConnection Conn, IDbCommand Command, DataRowCollection columns, string TableName, RenverelUpdateMode UpdateMode)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(RenverelResolverHelper.Delete);

            string TN = AdjustQuotes(TableName);
            sb.Append(TN);

            // The same IsSearchable check as the update: without searchable columns, the delete
            // carries no WHERE and removes all rows.
            if (RenverelResolverHelper.IsSearchable(columns, UpdateMode))
            {
                sb.Append(RenverelResolverHelper.Where);

                sb.Append(RenverelResolverHelper.GenerateColList(this, columns, Command, ColumnListType.NameEqQuestion, true, UpdateMode));
            }

            return sb.ToString();
        }


        /// <summary>
        ///  Returns a SQL select statement retrieving the mapped columns of the table
        /// </summary>
        /// <param name="Conn">Database connection component.  Not used.</param>
        /// <param name="columns">A column mapping collection</param>
        /// <param name="TableName">The name of the table to be updated</param>
        /// <returns>SQL string</returns>
        public string GetSelectSQL(IDbConnection Conn, DataRowCollection columns, string TableName)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(RenverelResolverHelper.Select);
            // Command is null because a select binds no parameters.
            sb.Append(RenverelResolverHelper.GenerateSelectList(this, columns, null, ColumnListType.NameOnly));
            sb.Append(RenverelResolverHelper.From);

            string TN = AdjustQuotes(TableName);
            sb.Append(TN);

            return sb.ToString();
        }

        #endregion
    }
}
