/*
 * Produces SQL command text for one table by string concatenation. Each Get method runs QuoteName
 * on the table name, then appends keyword fragments and column lists taken from
 * RenverelResolverHelper, passing this resolver and the command. QuoteName reads QuotePrefix and
 * QuoteSuffix on every call, so both must be set before any SQL is built.
 */
using System;
using System.Data;
using System.Text;
using Elrevia.Data.Common;
using Elrevia.Data.Schema;

namespace Elrevia.Data.Oracle
{
	/// <summary>
	/// Builds insert, update, delete and select text for one table; the column lists, conditions
	/// and returning clauses come from RenverelResolverHelper, which receives this resolver.
	/// </summary>
	public class ORAResolver : ISQLResolver
	{
		ORAConnection connection;
		/// <summary>
		/// Both quote strings start empty, so QuoteName leaves names unchanged until both are given
		/// non-empty values.
		/// </summary>
		private string quotePrefix = "";
		private string quoteSuffix = "";
		string[] readOnly;
		string[] excludeFilter;
		DataRow row;

		public ORAResolver(ORAConnection conn)
		{
			this.connection = conn;
		}

		public string QuotePrefix
		{
			set { this.quotePrefix = value; }
			get { return this.quotePrefix; }
		}

		public string QuoteSuffix
		{
			set { this.quoteSuffix = value; }
			get { return this.quoteSuffix; }
		}

		public String[] ReadOnly
		{
			get { return this.readOnly; }
			set { this.readOnly = value; }
		}

		public String[] ExcludeFilter
		{
			get { return this.excludeFilter; }
			set { this.excludeFilter = value; }
		}
		public DataRow Row
		{
			get { return this.row; }
			set { this.row = value; }
		}
		
		/// <summary>
		/// Quotes only when both prefix and suffix are non-empty. A name that already starts with
		/// the prefix and ends with the suffix is returned as is, so quoting it twice is harmless.
		/// For example, with prefix and suffix of a double quote, EMP becomes "EMP".
		/// </summary>
		private string QuoteName(string name)
		{
			if (this.QuotePrefix != "" && this.QuoteSuffix != "")
			{
				if (name.StartsWith(this.QuotePrefix) && name.EndsWith(this.QuoteSuffix))
				{
					return name;
				}
				name = name.Insert(0, this.QuotePrefix); 
				name = name.Insert(name.Length, this.QuoteSuffix);
			}
			return name;
		}

		public string GetInsertSQL(IDbConnection Conn, IDbCommand Command, DataRowCollection columns, string TableName)
		{
			StringBuilder sql = new StringBuilder();
			sql.Append(RenverelResolverHelper.Insert);
			string quotedName = this.QuoteName(TableName);
			sql.Append(quotedName);
			sql.Append(" (");
			// The name list is built with a null command, while the values list below receives
			// Command. Both lists are built from the same columns.
			sql.Append(RenverelResolverHelper.GenerateColList(this, columns, null, ColumnListType.NameOnly, false, RenverelUpdateMode.WhereAll));
			sql.Append(RenverelResolverHelper.Values);
			sql.Append(RenverelResolverHelper.GenerateColList(this, columns, Command, ColumnListType.ParamName, false, RenverelUpdateMode.WhereAll));
			sql.Append(")");
			// The returning clause is appended after the closing parenthesis of the values list.
			sql.Append(RenverelResolverHelper.GenerateReturning(this, columns));
			return sql.ToString();
		}

		public string GetUpdateSQL(IDbConnection Conn, IDbCommand Command, DataRowCollection columns, string TableName, RenverelUpdateMode UpdateMode)
		{
			StringBuilder sql = new StringBuilder();
			sql.Append(RenverelResolverHelper.Update);
			string posInSubQry = this.QuoteName(TableName);
			sql.Append(posInSubQry);
			sql.Append(RenverelResolverHelper.Set);
			// The SET list passes false for the flag that the WHERE list below passes as true.
			sql.Append(RenverelResolverHelper.GenerateColList(this, columns, Command, ColumnListType.NameEqParam, false, UpdateMode));
			// The WHERE clause is added only when IsSearchable is true. Otherwise the statement
			// has no condition and applies to every row.
			if (RenverelResolverHelper.IsSearchable(columns, UpdateMode))
			{
				sql.Append(RenverelResolverHelper.Where);
				sql.Append(RenverelResolverHelper.GenerateColList(this, columns, Command, ColumnListType.NameEqParam, true, UpdateMode));
			}
			sql.Append(RenverelResolverHelper.GenerateReturning(this, columns));
			return sql.ToString();
		}

		public string GetDeleteSQL(IDbConnection Conn, IDbCommand Command, DataRowCollection columns, string TableName, RenverelUpdateMode UpdateMode)
		{
			StringBuilder sql = new StringBuilder();
			sql.Append(RenverelResolverHelper.Delete);
			String str = this.QuoteName(TableName);
			sql.Append(str);
			// The same IsSearchable rule as in GetUpdateSQL applies here, so an unsearchable table
			// gives a DELETE with no condition.
			if (RenverelResolverHelper.IsSearchable(columns, UpdateMode))
			{
				sql.Append(RenverelResolverHelper.Where);
				sql.Append(RenverelResolverHelper.GenerateColList(this, columns, Command, ColumnListType.NameEqParam, true, UpdateMode));
			}
			return sql.ToString();
		}

		public string GetSelectSQL(IDbConnection Conn, DataRowCollection columns, string TableName)
		{
			StringBuilder sql = new StringBuilder();
			sql.Append(RenverelResolverHelper.Select);
			sql.Append(RenverelResolverHelper.GenerateSelectList(this, columns, null, ColumnListType.NameOnly));
			sql.Append(RenverelResolverHelper.From);
			string str = this.QuoteName(TableName);
			sql.Append(str);
			return sql.ToString();
		}


	}
	}
