/*
 * Builds DataTables with fixed column layouts for metadata results and for a reader's schema
 * table, and parses command text for the table it reads. Every table factory passes a flat list of
 * name and type-name pairs to Create, which turns each pair into a column through CreateColumn.
 * The resolver helper reads the schema table's ProviderType, ProviderSubType, ColumnSize and flag
 * columns when it builds statements and parameters.
 */
namespace Elrevia.Data.Common
{
	using System;
	using System.Data;

	/// <summary>
	/// Builds the empty tables that the drivers' ISQLMetaData methods fill, and the small lookups
	/// they share.
	/// </summary>
	public class RenverelMetaDataHelper
	{
		public static DataColumn CreateColumn(string name, string type)
		{
			// Type.GetType needs a name it can resolve, so Create passes full names such as
			// "System.Int32".
			return new DataColumn(name, Type.GetType(type));
		}

		private static DataTable Create(string name, string[] columns)
		{
			DataTable dt = new DataTable(name);
			// The invariant culture makes sorting, filtering and string comparison in these tables
			// independent of the current thread's culture.
			dt.Locale = System.Globalization.CultureInfo.InvariantCulture;
			// columns holds pairs, name then type, so its length must be even; the pair "RecNo",
			// "Int32" gives a column RecNo of System.Int32.
			for (int i = 0; i < columns.Length; i += 2)
				dt.Columns.Add(CreateColumn(columns[i], "System." + columns[i + 1]));
			return dt;
		}

		public static DataTable CreateObjectTable()
		{
			return Create("Objects", new string[] { "RecNo", "Int32", "SchemaName", "String", "Category", "String", "ObjectName", "String" });
		}

		public static DataTable CreateTableTable()
		{
			return Create("Tables", new string[] { "RecNo", "Int32", "CatalogName", "String", "SchemaName", "String", "TableName", "String", "TableType", "Int32" });
		}

		public static DataTable CreateProcedureTable()
		{
			return Create("Procedures", new string[] { "RecNo", "Int32", "CatalogName", "String", "SchemaName", "String", "ProcName", "String",
				"ProcType", "Int32", "InParams", "Int16", "OutParams", "Int16" });
		}

		public static DataTable CreateColumnTable()
		{
			return Create("Columns", new string[] { "RecNo", "Int32", "CatalogName", "String", "SchemaName", "String", "TableName", "String",
				"ColumnName", "String", "ColumnPosition", "Int16", "ColumnType", "Int32", "ColumnDataType", "Int16", "ColumnTypeName", "String",
				"ColumnSubtype", "Int16", "ColumnPrecision", "Int32", "ColumnScale", "Int16", "ColumnLength", "Int32", "ColumnNullable", "Int16" });
		}

		public static DataTable CreateProcedureParamsTable()
		{
			return Create("ProcedureParams", new string[] { "RecNo", "Int32", "CatalogName", "String", "SchemaName", "String", "ProcName", "String",
				"ParamName", "String", "ParamPosition", "Int16", "ParamType", "Int16", "ParamDataType", "Int16", "ParamSubtype", "Int16",
				"ParamTypeName", "String", "ParamPrecision", "Int32", "ParamScale", "Int16", "ParamLength", "Int32", "ParamNullable", "Int16" });
		}

		public static DataTable CreateIndexTable()
		{
			return Create("Indices", new string[] { "RecNo", "Int32", "CatalogName", "String", "SchemaName", "String", "TableName", "String",
				"IndexName", "String", "ColumnName", "String", "ColumnPosition", "Int16", "PKeyName", "String", "IndexType", "Int16",
				"SortOrder", "String", "Filter", "String" });
		}

		public static DataTable CreateSchemaTable()
		{
			// DataType is built from "System.Type", so that column holds Type objects, while
			// ProviderType and ProviderSubType hold the driver's type codes as Int16.
			DataTable dt = Create("SchemaTable", new string[] { "ColumnName", "String", "ColumnOrdinal", "Int32", "ColumnSize", "Int32",
				"NumericPrecision", "Int16", "NumericScale", "Int16", "DataType", "Type", "ProviderType", "Int16", "IsLong", "Boolean",
				"AllowDBNull", "Boolean", "IsReadOnly", "Boolean", "IsRowVersion", "Boolean", "IsUnique", "Boolean", "IsKeyColumn", "Boolean",
				"IsAutoIncrement", "Boolean", "BaseCatalogName", "String", "BaseSchemaName", "String", "BaseTableName", "String",
				"BaseColumnName", "String", "ProviderSubType", "Int16" });
			return dt;
		}

		/// <summary>
		/// The table a command reads: the command text itself for TableDirect, else the name after
		/// the first FROM of the statement; empty when there is none.
		/// </summary>
		public static string GetTableName(string commandText, CommandType commandType)
		{
			if (commandText == null) return "";
			if (commandType == CommandType.TableDirect) return commandText.Trim();
			if (commandType == CommandType.StoredProcedure) return "";
			// Splitting on blanks, commas, semicolons and parentheses leaves bare words: "SELECT
			// a,b FROM emp WHERE x=1" gives SELECT, a, b, FROM, emp, WHERE, x=1, so the word after
			// FROM is "emp".
			string[] words = commandText.Split(new char[] { ' ', '\t', '\r', '\n', ',', ';', '(' , ')' }, StringSplitOptions.RemoveEmptyEntries);
			// The loop stops one word short of the end, so a FROM that is the last word gives the
			// empty result; the keyword match ignores case.
			for (int i = 0; i < words.Length - 1; i++)
				if (string.Compare(words[i], "FROM", true) == 0)
					return words[i + 1];
			return "";
		}

		public static bool IsProjectedColumn(IDataReader reader, string columnName)
		{
			// Compares the name with each of the reader's fields, ignoring case; a reader with no
			// fields gives false.
			for (int i = 0; i < reader.FieldCount; i++)
				if (string.Compare(reader.GetName(i), columnName, true) == 0)
					return true;
			return false;
		}
	}
}
