namespace Elrevia.Data.Common
{
	using System;
	using System.Data;
	using System.Text;
	using Elrevia.Data.Schema;

	/// <summary>
	/// The pieces the drivers' resolvers build INSERT, UPDATE, DELETE and SELECT statements from.
	/// columns are the rows of the schema table of the resolved table; the values come from the
	/// resolver's Row.
	/// </summary>
	public class RenverelResolverHelper
	{
		public const string Insert = "INSERT INTO ";
		public const string Update = "UPDATE ";
		public const string Delete = "DELETE FROM ";
		public const string Select = "SELECT ";
		public const string From = " FROM ";
		public const string Where = " WHERE ";
		public const string Set = " SET ";
		public const string Values = ") VALUES (";

		private static bool Flag(DataRow col, string name)
		{
			return col.Table.Columns.Contains(name) && col[name] is bool && (bool)col[name];
		}

		private static bool Listed(string[] names, string name)
		{
			if (names != null)
				foreach (string s in names)
					if (string.Compare(s, name, true) == 0) return true;
			return false;
		}

		private static string Quote(ISQLResolver resolver, string name)
		{
			if (!string.IsNullOrEmpty(resolver.QuotePrefix) && !string.IsNullOrEmpty(resolver.QuoteSuffix)
				&& !name.StartsWith(resolver.QuotePrefix))
				return resolver.QuotePrefix + name + resolver.QuoteSuffix;
			return name;
		}

		private static bool Changed(ISQLResolver resolver, string name)
		{
			DataRow row = resolver.Row;
			if (row == null || !row.HasVersion(DataRowVersion.Original) || !row.HasVersion(DataRowVersion.Current)) return false;
			return !row[name, DataRowVersion.Original].Equals(row[name, DataRowVersion.Current]);
		}

		/// <summary>
		/// Whether a column goes into the list: a SET or VALUES list takes every writable column; a
		/// WHERE list takes, by mode, the key columns, the key and changed columns, or all, and
		/// never a long column.
		/// </summary>
		private static bool Included(ISQLResolver resolver, DataRow col, bool where, RenverelUpdateMode mode)
		{
			string name = col["ColumnName"].ToString();
			if (Listed(resolver.ExcludeFilter, name)) return false;
			if (!where)
				return !Listed(resolver.ReadOnly, name) && !Flag(col, "IsReadOnly") && !Flag(col, "IsAutoIncrement") && !Flag(col, "IsRowVersion");
			if (Flag(col, "IsLong")) return false;
			switch (mode)
			{
				case RenverelUpdateMode.WhereKey:
					return Flag(col, "IsKeyColumn");
				case RenverelUpdateMode.WhereChanged:
					return Flag(col, "IsKeyColumn") || Changed(resolver, name);
				default:
					return true;
			}
		}

		public static bool IsSearchable(DataRowCollection columns, RenverelUpdateMode mode)
		{
			foreach (DataRow col in columns)
			{
				if (Flag(col, "IsLong")) continue;
				if (mode == RenverelUpdateMode.WhereAll || Flag(col, "IsKeyColumn")) return true;
			}
			return false;
		}

		private static void AddParameter(ISQLResolver resolver, IDbCommand command, DataRow col, string paramName, DataRowVersion version)
		{
			string name = col["ColumnName"].ToString();
			IDbDataParameter p = command.CreateParameter();
			p.ParameterName = paramName;
			p.SourceColumn = name;
			p.SourceVersion = version;
			RenverelParameter rp = p as RenverelParameter;
			if (rp != null && col.Table.Columns.Contains("ProviderType") && col["ProviderType"] != DBNull.Value)
			{
				rp.RenverelType = (RenverelType)Convert.ToInt32(col["ProviderType"]);
				if (col["ProviderSubType"] != DBNull.Value)
					rp.RenverelSubType = (RenverelType)Convert.ToInt32(col["ProviderSubType"]);
				if (col["ColumnSize"] != DBNull.Value)
					rp.Size = Convert.ToInt32(col["ColumnSize"]);
			}
			p.Value = resolver.Row != null ? resolver.Row[name, version] : DBNull.Value;
			command.Parameters.Add(p);
		}

		/// <summary>
		/// The column list of one clause. NameOnly gives the names, ParamName and ParamQuestion
		/// the markers of a VALUES list, NameEqParam and NameEqQuestion the "name = marker" pairs
		/// of a SET list, or with where set, of a WHERE list over the original values (a null
		/// original gives "name IS NULL"). Lists with markers add their parameters to command.
		/// </summary>
		public static string GenerateColList(ISQLResolver resolver, DataRowCollection columns, IDbCommand command, ColumnListType type, bool where, RenverelUpdateMode mode)
		{
			StringBuilder sb = new StringBuilder();
			DataRowVersion version = where ? DataRowVersion.Original : DataRowVersion.Current;
			foreach (DataRow col in columns)
			{
				if (!Included(resolver, col, where, mode)) continue;
				string name = col["ColumnName"].ToString();
				string paramName = (where || type == ColumnListType.NameEqOldParam ? "OLD_" : "") + name;
				if (sb.Length > 0) sb.Append(where ? " AND " : ", ");
				if (type == ColumnListType.NameOnly)
				{
					sb.Append(Quote(resolver, name));
					continue;
				}
				if (where && resolver.Row != null && resolver.Row[name, version] == DBNull.Value)
				{
					sb.Append(Quote(resolver, name)).Append(" IS NULL");
					continue;
				}
				switch (type)
				{
					case ColumnListType.ParamName:
						sb.Append(':').Append(paramName);
						break;
					case ColumnListType.ParamQuestion:
						sb.Append('?');
						break;
					case ColumnListType.NameEqQuestion:
						sb.Append(Quote(resolver, name)).Append(" = ?");
						break;
					default:
						sb.Append(Quote(resolver, name)).Append(" = :").Append(paramName);
						break;
				}
				if (command != null)
					AddParameter(resolver, command, col, paramName, version);
			}
			return sb.ToString();
		}

		public static string GenerateSelectList(ISQLResolver resolver, DataRowCollection columns, IDbCommand command, ColumnListType type)
		{
			StringBuilder sb = new StringBuilder();
			foreach (DataRow col in columns)
			{
				string name = col["ColumnName"].ToString();
				if (Listed(resolver.ExcludeFilter, name)) continue;
				if (sb.Length > 0) sb.Append(", ");
				sb.Append(Quote(resolver, name));
			}
			return sb.ToString();
		}

		/// <summary>
		/// A RETURNING clause that reads back the auto-increment and row version columns the
		/// server sets; empty when the table has none.
		/// </summary>
		public static string GenerateReturning(ISQLResolver resolver, DataRowCollection columns)
		{
			StringBuilder names = new StringBuilder();
			StringBuilder into = new StringBuilder();
			foreach (DataRow col in columns)
			{
				if (!Flag(col, "IsAutoIncrement") && !Flag(col, "IsRowVersion")) continue;
				string name = col["ColumnName"].ToString();
				if (names.Length > 0) { names.Append(", "); into.Append(", "); }
				names.Append(Quote(resolver, name));
				into.Append(':').Append(name);
			}
			return names.Length == 0 ? "" : " RETURNING " + names + " INTO " + into;
		}
	}
}
