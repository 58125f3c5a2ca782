/*
 * Turns a table name and a collection of column description rows into the insert, update, delete
 * and select statements that save or read a table's rows. Each Get…SQL method starts a
 * StringBuilder with a keyword string from RenverelResolverHelper and quotes the table name
 * through QuoteName. It then hands the column lists to the helper's generators, passing the
 * resolver itself and, where ? markers are built, the command. Quoting follows whatever
 * QuotePrefix and QuoteSuffix hold at the moment of the call, so a change affects only statements
 * built afterwards.
 */
using System;
using System.Data;
using System.Text;
using Elrevia.Data.Common;
using Elrevia.Data.Schema;

namespace Elrevia.Data.Db2
{
	/// <summary>
	/// Builds the insert, update, delete and select statements that save a DataSet's rows to one
	/// table, with ? parameter markers; names are wrapped in QuotePrefix and QuoteSuffix when both
	/// are set (DB2Connection sets double quotes when QuoteObjects is on).
	/// </summary>
	public class DB2Resolver : ISQLResolver
	{
		private DB2Connection m_DB2Conn;
		/// <summary>
		/// An empty prefix, like an empty suffix, turns quoting off, because QuoteName wraps a name
		/// only when both are non-empty.
		/// </summary>
		private string m_sQuotePrefix = "";
		private string m_sQuoteSuffix = "";
		private string[] m_aszReadOnly = null;
		private string[] m_aszExcludeFilter = null;
		private DataRow m_Row = null;

		public DB2Resolver(DB2Connection DB2Conn)
		{
			m_DB2Conn = DB2Conn;
		}

		public string QuotePrefix
		{
			get { return m_sQuotePrefix; }
			set { m_sQuotePrefix = value; }
		}

		public string QuoteSuffix
		{
			get { return m_sQuoteSuffix; }
			set { m_sQuoteSuffix = value; }
		}

		public string[] ReadOnly
		{
			get { return m_aszReadOnly; }
			set { m_aszReadOnly = value; }
		}

		public string[] ExcludeFilter
		{
			get { return m_aszExcludeFilter; }
			set { m_aszExcludeFilter = value; }
		}

		public DataRow Row
		{
			get { return m_Row; }
			set { m_Row = value; }
		}

		/// <summary>
		/// Only the prefix is checked to tell whether a name is already quoted. Example: with both
		/// set to a double quote, ORDERS becomes "ORDERS", while "ORDERS" comes back unchanged
		/// because it already starts with the prefix.
		/// </summary>
		private string QuoteName(string szName)
		{
			if (m_sQuotePrefix != "" && m_sQuoteSuffix != "" && !szName.StartsWith(m_sQuotePrefix))
				return m_sQuotePrefix + szName + m_sQuoteSuffix;
			return szName;
		}

		public string GetInsertSQL(IDbConnection Conn, IDbCommand Command, DataRowCollection columns, string TableName)
		{
			StringBuilder sb = new StringBuilder(RenverelResolverHelper.Insert);
			sb.Append(QuoteName(TableName)).Append(" (");
			// The name list is built first and gets no command, since plain column names need no
			// parameters. The second call is given Command and builds the ? list from the same
			// columns with the same flags.
			sb.Append(RenverelResolverHelper.GenerateColList(this, columns, null, ColumnListType.NameOnly, false, RenverelUpdateMode.WhereAll));
			sb.Append(RenverelResolverHelper.Values);
			sb.Append(RenverelResolverHelper.GenerateColList(this, columns, Command, ColumnListType.ParamQuestion, false, RenverelUpdateMode.WhereAll));
			return sb.Append(")").ToString();
		}

		/// <summary>
		/// Without a column to search by for UpdateMode, the statement has no WHERE clause.
		/// </summary>
		public string GetUpdateSQL(IDbConnection Conn, IDbCommand Command, DataRowCollection columns, string TableName, RenverelUpdateMode UpdateMode)
		{
			StringBuilder sb = new StringBuilder(RenverelResolverHelper.Update);
			sb.Append(QuoteName(TableName)).Append(RenverelResolverHelper.Set);
			// The SET list is built with false as the fifth argument, and the WHERE call below
			// repeats it with true. Both get the same Command, the SET call first, which is also
			// the order their markers take in the text.
			sb.Append(RenverelResolverHelper.GenerateColList(this, columns, Command, ColumnListType.NameEqQuestion, false, UpdateMode));
			if (RenverelResolverHelper.IsSearchable(columns, UpdateMode))
				sb.Append(RenverelResolverHelper.Where).Append(RenverelResolverHelper.GenerateColList(this, columns, Command, ColumnListType.NameEqQuestion, true, UpdateMode));
			return sb.ToString();
		}

		public string GetDeleteSQL(IDbConnection Conn, IDbCommand Command, DataRowCollection columns, string TableName, RenverelUpdateMode UpdateMode)
		{
			StringBuilder sb = new StringBuilder(RenverelResolverHelper.Delete);
			sb.Append(QuoteName(TableName));
			// This uses the same IsSearchable test as the update. When it fails, the statement has
			// no WHERE, and SQL then removes every row of the table.
			if (RenverelResolverHelper.IsSearchable(columns, UpdateMode))
				sb.Append(RenverelResolverHelper.Where).Append(RenverelResolverHelper.GenerateColList(this, columns, Command, ColumnListType.NameEqQuestion, true, UpdateMode));
			return sb.ToString();
		}

		public string GetSelectSQL(IDbConnection Conn, DataRowCollection columns, string TableName)
		{
			StringBuilder sb = new StringBuilder(RenverelResolverHelper.Select);
			// The select list goes through GenerateSelectList rather than GenerateColList and gets
			// no command, since the statement has no WHERE and so no markers.
			sb.Append(RenverelResolverHelper.GenerateSelectList(this, columns, null, ColumnListType.NameOnly));
			return sb.Append(RenverelResolverHelper.From).Append(QuoteName(TableName)).ToString();
		}
	}
}
