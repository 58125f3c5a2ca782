/*
 * Answers schema questions for an InterBase or Firebird connection by building SQL against the
 * RDB$ system tables and copying each cursor row into a DataTable whose layout comes from
 * RenverelMetaDataHelper. Each query follows one sequence: build the SQL text with escaped
 * literals and an optional owner filter, take a command from the connection, Prepare, Execute,
 * step the cursor while Next returns 0, then release the cursor and the command. Each status along
 * the way is passed to RenverelErrorCode.RenverelCheck. The catalog set through SetProperty is
 * shared state: when non-empty it restricts every query that calls AppendWhere to that owner.
 * GetSchemaTable combines GetColumns with a constraint query to describe the columns a reader
 * projects, and the private Translate helpers map native field type codes to RenverelType codes,
 * subtypes and type names.
 */
using System;
using System.Data;
using System.Text;
using Elrevia.Data.Common;
using Elrevia.Data.Schema;

namespace Elrevia.Data.Interbase
{
	/// <summary>
	/// Exposes schema information for a IB (InterBase, Firebird) data source. For information about the methods in this class, see the ISQLMetaData interface.
	/// </summary>
	public class IBMetaData : ISQLMetaData
	{
		/// <summary>
		/// Supplies the command for every query and the SQLDialect that decides quoting in
		/// GetProperty.
		/// </summary>
		private IBConnection connection;
		/// <summary>
		/// Owner filter for the queries. SetProperty stores it upper-cased and trimmed, and
		/// AppendWhere adds an RDB$OWNER_NAME test only when it is non-empty.
		/// </summary>
		private string catalog;
		/// <summary>
		/// Only stored and handed back; GetProperty returns it for both schema properties and wraps
		/// it in double quotes for CatalogOrSchemaQueryPredicate in dialect 3.
		/// </summary>
		private string schema;
		/// <summary>
		/// Fixed list that GetObjectList returns for ObjectType.DataType, one row per entry in this
		/// order, repeats included. The two BLOB spellings match the ones TranslateTypeName builds
		/// for text and non-text blobs.
		/// </summary>
		private string[] dataTypes = new string[] 
			{
				"ARRAY", "BLOB(,2)", "CHAR", "DATE", "DECIMAL", "DOUBLE PRECISION",
				"FLOAT", "INTEGER", "CHAR", "SMALLINT", "BLOB(,1)", "VARCHAR", "NUMERIC", "TIME", "DATE"
			};
		/// <summary>
		/// Written by SetProperty and reported by GetProperty; nothing else here reads it.
		/// </summary>
		private bool extendedSupport = false;

		/// <summary>
		/// IBMataData constructor
		/// </summary>
		/// <param name="conn">A reference to the IBConnection in which MetaData exists.</param>
		public IBMetaData(IBConnection conn)
		{
			// Only kept for later calls; nothing is queried until a Get method runs.
			connection = conn;
		}

		/// <summary>
		/// Set meta data properties
		/// </summary>
		/// <param name="eMetaProp"></param>
		/// <param name="Value"></param>
		public void SetProperty(MetaDataProps eMetaProp, object Value)
		{
			// A property not matched below is ignored without error.
			switch (eMetaProp) 
			{
				case MetaDataProps.CatalogName:
					// A null value leaves the earlier catalog in place. A string such as " admin "
					// is stored as "ADMIN", which is the exact text the owner filter compares
					// against.
					if (Value != null)
					{
						catalog = ((string) Value).ToUpper().Trim();
					}
					break;
				case MetaDataProps.SetCurrentSchema:
					// Cast directly, so a non-string value throws InvalidCastException, while null
					// is accepted and stored.
					schema = (string) Value;
					break;
				case MetaDataProps.SchemaSupportEnabled:
					// Unboxed directly, so a null or non-bool value throws.
					extendedSupport = (bool) Value;
					break;
			}
		}

		/// <summary>
		/// Get meta data properties
		/// </summary>
		/// <param name="eMetaProp"></param>
		/// <param name="Value"></param>
		public void GetProperty(MetaDataProps eMetaProp, out object Value)
		{
			// Each case assigns Value and the default branch gives null, so the out parameter is
			// set for every property.
			switch (eMetaProp)
			{
				case MetaDataProps.UpdateTablesInNative:
					// Fixed value returned as is, independent of connection state.
					Value = 67;
					break;
				case MetaDataProps.CatalogName:
					Value = catalog;
					break;
				case MetaDataProps.SetCurrentSchema:
					Value = schema;
					break;
				case MetaDataProps.CurrentSchema:
					Value = schema;
					break;
				case MetaDataProps.ObjectQuoteChar:
					// Dialect 3 quotes identifiers with a double quote; any other dialect gets an
					// empty string, so callers build names unquoted.
					if (connection.SQLDialect == 3)
					{
						Value = "\""; 
					}
					else
					{
						Value = String.Empty;
					}
					break;
				case MetaDataProps.ObjectQuoteSuffix:
					// Same dialect rule as the prefix, so a quoted name opens and closes with the
					// same character.
					if (connection.SQLDialect == 3)
					{
						Value = "\"";
					}
					else
					{
						Value = String.Empty;
					}
					break;
				case MetaDataProps.CatalogOrSchemaQueryPredicate:
					// Example: schema ADMIN gives "\"ADMIN\"" in dialect 3 and ADMIN otherwise.
					// With a null schema, dialect 3 yields two quotes because concatenation treats
					// null as empty, while other dialects return null.
					if (connection.SQLDialect == 3)
					{
						Value = "\"" + schema + "\"";
					}
					else
					{
						Value = schema;
					}
					break;
				case MetaDataProps.SchemaSupportEnabled:
					Value = extendedSupport;
					break;
				default:
					Value = null;
					break;
			}
		}

		/// <summary>
		/// Prepares a value for embedding between single quotes in the SQL text by doubling each
		/// quote, e.g. O'BRIEN becomes O''BRIEN; null is returned unchanged.
		/// </summary>
		private static string EscapeLiteral(string value)
		{
			if (value == null)
			{
				return value;
			}
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Shortcut for queries whose owner column is on the table aliased A.
		/// </summary>
		private void AppendWhere(StringBuilder sb)
		{
			AppendWhere(sb, "A");
		}

		/// <summary>
		/// Adds an owner test on the given alias only when a catalog is set, e.g. catalog ADMIN
		/// with alias C appends " AND C.RDB$OWNER_NAME = 'ADMIN' ". The leading AND needs an
		/// existing WHERE clause, and the trailing space lets the caller append ORDER BY directly.
		/// </summary>
		private void AppendWhere(StringBuilder sb, string table)
		{
			if (catalog.Length != 0)
			{
				sb.Append(" AND ");
				sb.Append(table);
				sb.Append(".RDB$OWNER_NAME = '");
				sb.Append(EscapeLiteral(catalog));
				sb.Append("' ");
			}
		}

		/// <summary>
		/// Returns a DataTable containing information about all views or tables in the data source.
		/// </summary>
		/// <param name="eObj">A bitmap which represents ObjectTypes requested</param>
		/// <returns>The ObjectTable.</returns>
		public DataTable GetObjectList(ObjectType eObj)
		{
			// Columns RecNo, SchemaName, Category and ObjectName come from the helper; an object
			// kind without a list returns this table empty.
			DataTable dt = RenverelMetaDataHelper.CreateObjectTable();
			StringBuilder sb = new StringBuilder();
			// Set only for DataType, which is answered from the dataTypes field without any query.
			bool fDataType = false;
			int index = 0;
			DataRow row;
			
			//native SQL for objects MUST put the object in the third selected column, DataType
			//in the fourth, and order by the object name.
			switch (eObj)
			{
				// These kinds have no native list, so an empty table is returned before any
				// command is created.
				case ObjectType.Unknown:
				case ObjectType.Check:
				case ObjectType.Foreign:
				case ObjectType.Logical:
					return dt;
				case ObjectType.DataType:
					fDataType = true;
					break;
				case ObjectType.Table:
					// Each query selects the owner as column 2 and the object name as column 3,
					// which the read loop indexes by. Tables have no view source and views have
					// one; relations flagged 1 are dropped while a null flag is kept.
					sb.Append("SELECT 0, '', A.RDB$OWNER_NAME, A.RDB$RELATION_NAME FROM RDB$RELATIONS A ");
					sb.Append("WHERE (A.RDB$VIEW_SOURCE IS NULL) AND ((A.RDB$SYSTEM_FLAG <> 1 OR A.RDB$SYSTEM_FLAG IS NULL)) ");
					this.AppendWhere(sb);
					sb.Append("ORDER BY A.RDB$RELATION_NAME");
					break;
				case ObjectType.View:
					sb.Append("SELECT 0, '', A.RDB$OWNER_NAME, A.RDB$RELATION_NAME FROM RDB$RELATIONS A ");
					sb.Append("WHERE (A.RDB$VIEW_SOURCE IS NOT NULL) AND ((A.RDB$SYSTEM_FLAG <> 1 OR A.RDB$SYSTEM_FLAG IS NULL)) ");
					this.AppendWhere(sb);
					sb.Append("ORDER BY A.RDB$RELATION_NAME");
					break;
				case ObjectType.Procedure:
					// WHERE 1=1 gives the leading AND from AppendWhere a clause to attach to when
					// no other condition exists.
					sb.Append("SELECT 0, '', A.RDB$OWNER_NAME, A.RDB$PROCEDURE_NAME FROM RDB$PROCEDURES A WHERE 1=1 ");
					this.AppendWhere(sb);
					sb.Append("ORDER BY A.RDB$PROCEDURE_NAME");
					break;
				case ObjectType.User:
					// DISTINCT folds the per-privilege rows into one row per user. There is no
					// owner column, so no owner filter is added and column 2 is an empty literal.
					sb.Append("SELECT DISTINCT 0, '', '', A.RDB$USER FROM RDB$USER_PRIVILEGES A ");
					sb.Append("ORDER BY A.RDB$USER");
					break;
				case ObjectType.Role:
					sb.Append("SELECT 0, '', A.RDB$OWNER_NAME, A.RDB$ROLE_NAME FROM RDB$ROLES A WHERE 1=1 ");
					this.AppendWhere(sb);
					sb.Append("ORDER BY A.RDB$ROLE_NAME");
					break;
			}

			if (fDataType)
			{
				// RecNo counts from 1, so ARRAY gets 1 and the last DATE entry gets 15.
				for (int i = 0; i < dataTypes.Length; i++)
				{
					index++;
					row = dt.NewRow();
					row["RecNo"] = index;
					row["SchemaName"] = DBNull.Value;
					row["Category"] = DBNull.Value;
					row["ObjectName"] = dataTypes[i];
					dt.Rows.Add(row);
				}
			}
			else
			{
				// Prepare, Execute, fetch and release run in this order, and each status is
				// checked before the next step uses the command or cursor.
				IBCommand Command = (IBCommand) connection.GetSQLCommand();
				int iStat = Command.Prepare(sb.ToString(), 0);
				RenverelErrorCode.RenverelCheck(Command, iStat);
				ISQLCursor Cursor;
				short paramCount = 0;
				iStat = Command.Execute(out Cursor, ref paramCount);
				RenverelErrorCode.RenverelCheck(Command, iStat);
				IBCursor CursorImpl = (IBCursor)Cursor;

				string Name = "";
				int iLen = 0;
				// Next returns 0 while a row is available; any other value ends the loop.
				while (CursorImpl.Next() == 0)
				{
					index++;
					row = dt.NewRow();
					row["RecNo"] = index;
					// Name and iLen are reused for every column read, and each GetString
					// overwrites them.
					iStat = CursorImpl.GetString(2, ref Name, ref iLen);
					RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
					// The User query has no owner, so its empty column 2 becomes DBNull instead of
					// an empty string.
					if (eObj == ObjectType.User)
					{
						row["SchemaName"] = DBNull.Value;
					}
					else
					{
						row["SchemaName"] = Name.Trim();
					}
					row["Category"] = DBNull.Value;
					iStat = CursorImpl.GetString(3, ref Name, ref iLen);
					RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
					row["ObjectName"] = Name.Trim();
					dt.Rows.Add(row);
				}

				// The cursor is released before the command that produced it.
				CursorImpl.Release();
				iStat = Command.Release();
				RenverelErrorCode.RenverelCheck(Command, iStat);
			}
			return dt;
		}

		/// <summary>
		/// Returns table information
		/// </summary>
		/// <param name="szTableName">The name of the table to retrieve information about. 
		/// Any combination of alphanumeric and SQL pattern match characters are permissible.
		/// If a string is not supplied, information about all tables is returned.</param>
		/// <param name="eTable">Specifies the types of tables for which to return schema information.</param>
		/// <returns>Returns schema information for the tables</returns>
		public DataTable GetTables(string szTableName, TableType eTable)
		{
			// Zero means no type was given and passes. A nonzero mask must contain Table, View or
			// SystemTable, so a mask with only other flags throws before any SQL is built.
			if ((eTable & TableType.Table) == 0 
				&& (eTable & TableType.View) == 0
				&& (eTable & TableType.SystemTable) == 0
				&& eTable != 0)
			{
				throw new RenverelException(RenverelResources.GetString("MetaData.TableTypeNotSupported"));
			}

			DataTable dt = RenverelMetaDataHelper.CreateTableTable();
			bool fAnded = false;

            StringBuilder sb = new StringBuilder();
			// Column order (name 0, owner 1, system flag 2, view source 3) is what the read loop
			// indexes by.
			sb.Append("SELECT RDB$RELATION_NAME, RDB$OWNER_NAME, RDB$SYSTEM_FLAG, RDB$VIEW_SOURCE FROM RDB$RELATIONS A ");

			//first, always check type
			if ((eTable & TableType.View) != 0)
			{
				// When views are requested, the clauses added next are joined with OR. The result
				// then becomes views OR user tables OR system tables, grouped so later filters
				// apply to all of them.
				sb.Append(" WHERE ((RDB$VIEW_SOURCE IS NOT NULL) ");
			}
			else //(else exclude matching view types)
			{
				// Without View in the mask, views are excluded and the clauses added next narrow
				// the remaining relations with AND.
				sb.Append(" WHERE ((RDB$VIEW_SOURCE IS NULL) ");
			}

			//check if user tables asked for (the default)
			if ((eTable & TableType.Table) != 0)
			{
				// Example: Table alone gives "((RDB$VIEW_SOURCE IS NULL) AND ((RDB$SYSTEM_FLAG =
				// 0)))", while View|Table gives "((RDB$VIEW_SOURCE IS NOT NULL) OR
				// ((RDB$SYSTEM_FLAG = 0)))".
				if ((eTable & TableType.View) != 0)
				{
					sb.Append(" OR ");
				}
				else
				{
					sb.Append(" AND ");
				}
				// Records that this branch opened an extra parenthesis, which the closing append
				// must balance with "))" rather than ")".
				fAnded = true;
				sb.Append(" ((RDB$SYSTEM_FLAG = 0)");
			}

			//check if system tables asked for
			if ((eTable & TableType.SystemTable) != 0)
			{
				// When user tables were already added, system tables join them with OR inside that
				// inner group, e.g. Table|SystemTable ends in "AND ((RDB$SYSTEM_FLAG = 0) OR
				// (RDB$SYSTEM_FLAG = 1)))".
				if (!fAnded)
				{
					if ((eTable & TableType.View) != 0)
					{
						sb.Append(" OR ");
					}
					else
					{
						sb.Append(" AND ");
					}
				}
				else
				{
					sb.Append(" OR ");
				}
				sb.Append(" (RDB$SYSTEM_FLAG = 1)");
			}
			// Closes the group opened after WHERE, plus the user-table group when fAnded is set.
			// With mask 0 only the view-source test remains, so every non-view relation is
			// returned whatever its flag.
			sb.Append(fAnded ? ")) " : ") ");

			// The name must not be null, and an empty name adds no filter. Without a % the name is
			// a prefix, e.g. EMP becomes LIKE 'EMP%'; with one, the pattern is used as given.
			if (szTableName.Length > 0)
			{
				sb.Append(" AND RDB$RELATION_NAME LIKE '");
				sb.Append(EscapeLiteral(szTableName));
				if (szTableName.IndexOf("%") < 0)
				{
					sb.Append("%");
				}
				sb.Append("' ");
			}

			// The owner filter uses alias A, which names RDB$RELATIONS in this query.
			this.AppendWhere(sb);
			sb.Append(" ORDER BY RDB$RELATION_NAME");
			int iStat;
			int index = 0;
			DataRow row;

			IBCommand Command = (IBCommand) connection.GetSQLCommand();
			iStat = Command.Prepare(sb.ToString(), 0);
			RenverelErrorCode.RenverelCheck(Command, iStat);
			ISQLCursor Cursor;
			short paramCount = 0;
			iStat = Command.Execute(out Cursor, ref paramCount);
			RenverelErrorCode.RenverelCheck(Command, iStat);
			IBCursor CursorImpl = (IBCursor)Cursor;

			string Name = "";
			short nFlag = 0;
			int iInd = 0;
			int iLen = 0;
			while (CursorImpl.Next() == 0)
			{
				index++;
				row = dt.NewRow();
				row["RecNo"] = index;
				row["CatalogName"] = DBNull.Value;
				// The owner is read first into SchemaName, then the relation name, both through
				// the same buffer.
				iStat = CursorImpl.GetString(1, ref Name, ref iLen);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["SchemaName"] = Name.Trim();
				iStat = CursorImpl.GetString(0, ref Name, ref iLen);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["TableName"] = Name.Trim();

				//find out if system table (regardless of whether user asked for)
				//or if view (regardless of whether user asked for)
				iStat = CursorImpl.GetShort(2, ref nFlag, ref iLen);			
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);

				//test the view source column for NULL, if NULL, it is a table, non-NULL its a view
				iStat = CursorImpl.GetIsNull(3, ref iInd);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				// System flag 1 takes precedence over the view test, so a system view is reported
				// as SystemTable.
				if (nFlag == 1)
				{
					row["TableType"] = (int)TableType.SystemTable;
				}
				else
				{
					if (iInd == 0) //is a view
					{
						row["TableType"] = (int)TableType.View;
					}
					else //is a table
					{
						row["TableType"] = (int)TableType.Table;
					}
				}
				dt.Rows.Add(row);
			}

			CursorImpl.Release();
			iStat = Command.Release();
			RenverelErrorCode.RenverelCheck(Command, iStat);
			return dt;
		}

		/// <summary>
		/// Returns procedure information
		/// </summary>
		/// <param name="szProcName">The name of the stored procedure to retrieve information about.</param>
		/// <param name="eProc">Specifies the types of procedures for which to return schema information.</param>
		/// <returns>The stored procedures.</returns>
		public DataTable GetProcedures(string szProcName, ProcedureType eProc)
		{
			// Zero or any mask containing Procedure passes; any other mask throws.
			if ((eProc & ProcedureType.Procedure) == 0
				&& eProc != 0)
			{
				throw new RenverelException(RenverelResources.GetString("MetaData.ProcedureTypeNotSupported"));
			}

			DataTable dt = RenverelMetaDataHelper.CreateProcedureTable();

			//this provider doesn't do synonyms - so return nothing.
			if ((eProc & ProcedureType.Synonym) != 0)
			{
				// Synonym in the mask returns an empty table even when Procedure is also set.
				return dt;
			}

            StringBuilder sb = new StringBuilder();
			// Read positions are name 0, owner 1, input count 2 and output count 3; the flag at 4
			// is selected but not read.
			sb.Append("SELECT RDB$PROCEDURE_NAME, RDB$OWNER_NAME, RDB$PROCEDURE_INPUTS, RDB$PROCEDURE_OUTPUTS, RDB$SYSTEM_FLAG FROM RDB$PROCEDURES A ");
			// System procedures (flag 1) are dropped, while rows with a null flag are kept.
			sb.Append("WHERE (RDB$SYSTEM_FLAG <> 1 OR RDB$SYSTEM_FLAG IS NULL) ");

			// Same prefix rule as GetTables: with no % in the name, a trailing % is added.
			if (szProcName.Length > 0)
			{
				sb.Append(" AND RDB$PROCEDURE_NAME LIKE '");
				sb.Append(EscapeLiteral(szProcName));
				if (szProcName.IndexOf("%") < 0)
				{
					sb.Append("%");
				}
				sb.Append("' ");
			}

			this.AppendWhere(sb);
			sb.Append("ORDER BY RDB$PROCEDURE_NAME");

			int iStat;
			int index = 0;
			DataRow row;

			IBCommand Command = (IBCommand) connection.GetSQLCommand();
			iStat = Command.Prepare(sb.ToString(), 0);
			RenverelErrorCode.RenverelCheck(Command, iStat);
			ISQLCursor Cursor;
			short paramCount = 0;
			iStat = Command.Execute(out Cursor, ref paramCount);
			RenverelErrorCode.RenverelCheck(Command, iStat);
			IBCursor CursorImpl = (IBCursor)Cursor;

			string Name = "";
			short nInParams = 0;
			short nOutParams = 0;
			int iLen = 0;
			while (CursorImpl.Next() == 0)
			{
				index++;
				row = dt.NewRow();
				row["RecNo"] = index;
				row["CatalogName"] = DBNull.Value;
				iStat = CursorImpl.GetString(1, ref Name, ref iLen);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["SchemaName"] = Name.Trim();
				iStat = CursorImpl.GetString(0, ref Name, ref iLen);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["ProcName"] = Name.Trim();
				// Every row is typed Procedure, the only kind this method lists.
				row["ProcType"] = (int)ProcedureType.Procedure;
				iStat = CursorImpl.GetShort(2, ref nInParams, ref iLen);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				// After GetShort, iLen carries the indicator; a value of 1 is treated as a missing
				// count and reported as 0 instead of whatever nInParams holds.
				if (iLen == 1)
				{
					row["InParams"] = 0;
				}
				else
				{
					row["InParams"] = nInParams;
				}
				iStat = CursorImpl.GetShort(3, ref nOutParams, ref iLen);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				if (iLen == 1)
				{
					row["OutParams"] = 0;
				}
				else
				{
					row["OutParams"] = nOutParams;
				}
				dt.Rows.Add(row);
			}

			CursorImpl.Release();
			Command.Release();
			RenverelErrorCode.RenverelCheck(Command, iStat);
			return dt;
		}

		/// <summary>
		/// Returns column information
		/// </summary>
		/// <param name="szTableName">The name of the table for which to retrieve column information. </param>
		/// <param name="szColumnName">The name of the column to retrieve information about.
		/// Any combination of alphanumeric and SQL pattern match characters are permissible.
		/// If a string is not supplied, information about all columns is returned. </param>
		/// <param name="eCol">Specifies the types of columns for which to return schema information. </param>
		/// <returns>The information about columns.</returns>
		public DataTable GetColumns(string szTableName, string szColumnName, ColumnType eCol)
		{
			// Only zero or a mask containing DefaultValue is accepted. Zero returns every column,
			// and DefaultValue narrows the query to columns whose domain has a default.
			if ((eCol & ColumnType.DefaultValue) == 0
				&& eCol != 0)
			{
				throw new RenverelException(RenverelResources.GetString("MetaData.ColumnTypeNotSupported"));
			}

			DataTable dt = RenverelMetaDataHelper.CreateColumnTable();
			StringBuilder sb = new StringBuilder();
			// Constant placeholders keep the select list at fixed positions: table 3, column 4,
			// position 5, field type 7, subtype 9, length 10, scale 12, null flag 13, default 14,
			// owner 15, computed source 16.
			sb.Append("SELECT 0, '', '', A.RDB$RELATION_NAME, A.RDB$FIELD_NAME, A.RDB$FIELD_POSITION, 0, B.RDB$FIELD_TYPE, '', B.RDB$FIELD_SUB_TYPE, ");
			sb.Append("B.RDB$FIELD_LENGTH, 0, B.RDB$FIELD_SCALE, A.RDB$NULL_FLAG, B.RDB$DEFAULT_VALUE, C.RDB$OWNER_NAME, B.RDB$COMPUTED_SOURCE ");
			// Each relation field joins its domain in RDB$FIELDS through RDB$FIELD_SOURCE, and
			// RDB$RELATIONS supplies the owner.
			sb.Append("FROM RDB$RELATION_FIELDS A, RDB$FIELDS B, RDB$RELATIONS C ");
			sb.Append("WHERE (A.RDB$FIELD_SOURCE = B.RDB$FIELD_NAME)  AND (A.RDB$RELATION_NAME = C.RDB$RELATION_NAME) ");

			if ((eCol & ColumnType.DefaultValue) != 0)
			{
				sb.Append("AND (B.RDB$DEFAULT_VALUE IS NOT NULL) ");
			}

			// The table is matched exactly, not by pattern, against the upper-cased name, so
			// "employee" finds EMPLOYEE.
			sb.Append("AND (A.RDB$RELATION_NAME = UPPER('");
			sb.Append(EscapeLiteral(szTableName));
			sb.Append("')) ");

			if (szColumnName.Length > 0)
			{
				sb.Append(" AND A.RDB$FIELD_NAME LIKE '");
				sb.Append(EscapeLiteral(szColumnName));
				if (szColumnName.IndexOf("%") < 0)
				{
					sb.Append("%");
				}
				sb.Append("' ");
			}

			// The owner filter goes on alias C, the RDB$RELATIONS side of this join.
			this.AppendWhere(sb, "C");
			sb.Append("ORDER BY  A.RDB$RELATION_NAME, A.RDB$FIELD_POSITION");
			int iStat;
			int index = 0;
			DataRow row;

			IBCommand Command = (IBCommand) connection.GetSQLCommand();
			iStat = Command.Prepare(sb.ToString(), 0);
			RenverelErrorCode.RenverelCheck(Command, iStat);
			ISQLCursor Cursor;
			short paramCount = 0;
			iStat = Command.Execute(out Cursor, ref paramCount);
			RenverelErrorCode.RenverelCheck(Command, iStat);
			IBCursor CursorImpl = (IBCursor)Cursor;

			string Name = "";
			short ftype = 0;
			short fsubtype = 0;
			short flength = 0;
			short fscale = 0;
			short fNull = 0;
			int iLen = 0;
			int iInd = 0;
			long iInd64 = 0;
			while (CursorImpl.Next() == 0)
			{
				index++;
				row = dt.NewRow();
				row["RecNo"] = index;
				row["CatalogName"] = DBNull.Value;
				iStat = CursorImpl.GetString(15, ref Name, ref iLen);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["SchemaName"] = Name.Trim();
				iStat = CursorImpl.GetString(3, ref Name, ref iLen);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["TableName"] = Name.Trim();
				iStat = CursorImpl.GetString(4, ref Name, ref iLen);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["ColumnName"] = Name.Trim();
				// Position is read into flength for now; flength is reassigned to the field length
				// further down.
				iStat = CursorImpl.GetShort(5, ref flength, ref iLen);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["ColumnPosition"] = flength;
				// Only the null indicators of the two blob columns are used. No default (indicator
				// 1) with a computed source gives CalculatedColumn, neither gives Base, and any
				// default gives DefaultValue.
				iStat = CursorImpl.GetBlobSize(14, ref iInd64, ref iInd);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				if (iInd == 1)
				{
					iStat = CursorImpl.GetBlobSize(16, ref iInd64, ref iInd);
					RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
					if (iInd == 1)
					{
						row["ColumnType"] = ColumnType.Base;
					}
					else
					{
						row["ColumnType"] = ColumnType.CalculatedColumn;
					}
				}
				else
				{
					row["ColumnType"] = ColumnType.DefaultValue;
				}
				iStat = CursorImpl.GetShort(7, ref ftype, ref iInd);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				// Translate returns 0 for a native type it does not map.
				row["ColumnDataType"] = this.Translate(ftype);
				iStat = CursorImpl.GetShort(9, ref fsubtype, ref iInd);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["ColumnTypeName"] = this.TranslateTypeName(ftype, fsubtype);
				row["ColumnSubtype"] = this.TranslateSubType(ftype, fsubtype);
				iStat = CursorImpl.GetShort(10, ref flength, ref iInd);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				// Date, time and timestamp lengths are doubled for the reported precision, e.g. a
				// stored length of 8 becomes 16.
				if (ftype == (short)IBDbType.Date
					|| ftype == (short)IBDbType.Time
					|| ftype == (short)IBDbType.Timestamp)
				{
					flength *= 2;
				}
				row["ColumnPrecision"] = flength;
				switch ((IBDbType)ftype)
				{
					case IBDbType.Char:
					case IBDbType.Varchar:
						// Example: a VARCHAR(20) has length 20, so ColumnPrecision is 20 and
						// ColumnLength is 21.
						row["ColumnLength"] = flength + 1; //IB does not count the null
						break;
					default:
						row["ColumnLength"] = flength;
						break;
				}
				iStat = CursorImpl.GetShort(12, ref fscale, ref iLen);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				// The native scale is zero or negative, and its absolute value is reported, e.g.
				// -2 becomes 2.
				row["ColumnScale"] = Math.Abs(fscale);
				// an integer type with a scale is an exact number, which the reader returns as a decimal
				if (fscale < 0)
				{
					row["ColumnDataType"] = (int)RenverelType.Decimal;
				}
				iStat = CursorImpl.GetShort(13, ref fNull, ref iInd);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				// Nullable when the null flag is itself null or 0; a set flag reports 0.
				if (iInd == 1 || fNull == 0)
				{
					row["ColumnNullable"] = 1;
				}
				else
				{
					row["ColumnNullable"] = 0;
				}
				dt.Rows.Add(row);
			}

			CursorImpl.Release();
			iStat = Command.Release();
			RenverelErrorCode.RenverelCheck(Command, iStat);
			return dt;
		}

		/// <summary>
		/// Retrieves stored procedure parameter information
		/// </summary>
		/// <param name="szProcName"></param>
		/// <param name="szParamName"></param>
		/// <returns></returns>
		public DataTable GetProcedureParams(string szProcName, string szParamName)
		{
			// Read positions are procedure 0, parameter 1, number 2, parameter type 3, field type
			// 4, subtype 5, scale 6, length 7, owner 8.
			DataTable dt = RenverelMetaDataHelper.CreateProcedureParamsTable();
			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT A.RDB$PROCEDURE_NAME, A.RDB$PARAMETER_NAME, A.RDB$PARAMETER_NUMBER, A.RDB$PARAMETER_TYPE, ");
			sb.Append("B.RDB$FIELD_TYPE, B.RDB$FIELD_SUB_TYPE, B.RDB$FIELD_SCALE, B.RDB$FIELD_LENGTH, C.RDB$OWNER_NAME ");
			sb.Append("FROM RDB$PROCEDURE_PARAMETERS A, RDB$FIELDS B, RDB$PROCEDURES C ");
			// The procedure name is matched exactly and, unlike GetColumns, not upper-cased, so it
			// must be passed in its stored case.
			sb.Append("WHERE A.RDB$PROCEDURE_NAME='");
			sb.Append(EscapeLiteral(szProcName));
			sb.Append("' AND A.RDB$FIELD_SOURCE=B.RDB$FIELD_NAME ");
			sb.Append("AND A.RDB$PROCEDURE_NAME = C.RDB$PROCEDURE_NAME ");

			if (szParamName.Length > 0)
			{
				sb.Append(" AND RDB$PARAMETER_NAME LIKE '");
				sb.Append(EscapeLiteral(szParamName));
				if (szParamName.IndexOf("%") < 0)
				{
					sb.Append("%");
				}
				sb.Append("' ");
			}

			this.AppendWhere(sb, "C");
			// Rows are sorted by parameter name first, so the result is not in declaration order.
			sb.Append("ORDER BY RDB$PARAMETER_NAME, RDB$PARAMETER_NUMBER");
			int iStat;
			int index = 0;
			DataRow row;

			IBCommand Command = (IBCommand) connection.GetSQLCommand();
			iStat = Command.Prepare(sb.ToString(), 0);
			RenverelErrorCode.RenverelCheck(Command, iStat);
			ISQLCursor Cursor;
			short paramCount = 0;
			iStat = Command.Execute(out Cursor, ref paramCount);
			RenverelErrorCode.RenverelCheck(Command, iStat);
			IBCursor CursorImpl = (IBCursor)Cursor;

			string Name = "";
			short nPos = 0;
			short nInOut = 0;
			short ftype = 0;
			short fscale = 0;
			short fsubtype = 0;
			short flength = 0;
			int iInd = 0;
			while (CursorImpl.Next() == 0)
			{
				index++;
				row = dt.NewRow();
				row["RecNo"] = index;
				row["CatalogName"] = DBNull.Value;
				// iInd receives the length or indicator output of every read and is overwritten
				// each time.
				iStat = CursorImpl.GetString(8, ref Name, ref iInd);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["SchemaName"] = Name.Trim();
				iStat = CursorImpl.GetString(0, ref Name, ref iInd);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["ProcName"] = Name.Trim();
				iStat = CursorImpl.GetString(1, ref Name, ref iInd);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["ParamName"] = Name.Trim();
				iStat = CursorImpl.GetShort(2, ref nPos, ref iInd);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["ParamPosition"] = nPos;
				iStat = CursorImpl.GetShort(3, ref nInOut, ref iInd);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				// The native parameter type is shifted up by one, e.g. 0 becomes 1 and 1 becomes
				// 2.
				row["ParamType"] = nInOut + 1;
				iStat = CursorImpl.GetShort(4, ref ftype, ref iInd);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["ParamDataType"] = Translate(ftype);
				iStat = CursorImpl.GetShort(5, ref fsubtype, ref iInd);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["ParamSubtype"] = this.TranslateSubType(ftype, fsubtype);
				IBDbType ibType = (IBDbType) ftype;
				row["ParamTypeName"] = TranslateTypeName(ftype, fsubtype);
				iStat = CursorImpl.GetShort(6, ref fscale, ref iInd);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				// A negative stored scale is reported as its absolute value.
				row["ParamScale"] = Math.Abs(fscale);
				iStat = CursorImpl.GetShort(7, ref flength, ref iInd);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				// Same length rules as GetColumns: temporal lengths are doubled, and CHAR and
				// VARCHAR lengths gain one.
				if (ibType == IBDbType.Date
					|| ibType == IBDbType.Time
					|| ibType == IBDbType.Timestamp)
				{
					flength *= 2;
				}
				row["ParamPrecision"] = flength;
				switch (ibType)
				{
					case IBDbType.Char:
					case IBDbType.Varchar:
						row["ParamLength"] = flength + 1; //IB don't count null for char/varchar
						break;
					default:
						row["ParamLength"] = flength;
						break;
				}
				row["ParamNullable"] = 1; //can always pass null in IB
				dt.Rows.Add(row);
			}

			CursorImpl.Release();
			iStat = Command.Release();
			RenverelErrorCode.RenverelCheck(Command, iStat);
			return dt;
		}

		/// <summary>
		/// Returns a DataTable containing information about a single table's indexes and statistics.
		/// </summary>
		/// <param name="szTableName">The name of the table for which to retrieve indexes and statistics. </param>
		/// <param name="uIndexType">A bitmap representing the condition for which to select indexes. 
		/// If you do not specify one of the Unique flags, both unique and nonunique indexes will be returned.</param>
		/// <returns></returns>
		public DataTable GetIndices(string szTableName, IndexType uIndexType)
		{
			// One row is produced per index segment, so a two-column index yields two rows.
			DataTable dt = RenverelMetaDataHelper.CreateIndexTable();
			StringBuilder sb = new StringBuilder();
			// Read positions are table 3, index 4, field 5, segment position 6, index type 9,
			// unique flag 11, owner 14; the constraint columns 12 and 13 are selected but not
			// read.
			sb.Append("SELECT 0, '', '', A.RDB$RELATION_NAME, A.RDB$INDEX_NAME, B.RDB$FIELD_NAME, B.RDB$FIELD_POSITION, '', 0, A.RDB$INDEX_TYPE, '', ");
			sb.Append("A.RDB$UNIQUE_FLAG, C.RDB$CONSTRAINT_NAME, C.RDB$CONSTRAINT_TYPE, D.RDB$OWNER_NAME ");
			sb.Append("FROM RDB$INDICES A, RDB$INDEX_SEGMENTS B, RDB$RELATIONS D ");
			// The outer join attaches a table's primary-key constraint if it has one, so
			// C.RDB$INDEX_NAME is available for the PrimaryKey filter while tables without one
			// still appear.
			sb.Append("FULL OUTER JOIN RDB$RELATION_CONSTRAINTS C ON D.RDB$RELATION_NAME = C.RDB$RELATION_NAME AND C.RDB$CONSTRAINT_TYPE = 'PRIMARY KEY' ");
			sb.Append("WHERE (A.RDB$SYSTEM_FLAG <> 1 OR A.RDB$SYSTEM_FLAG IS NULL) AND (A.RDB$INDEX_NAME = B.RDB$INDEX_NAME) AND (A.RDB$RELATION_NAME = D.RDB$RELATION_NAME)");

			if (szTableName.Length > 0)
			{
				// Exact match on the upper-cased name; an empty name lists indices of every table.
				sb.Append(" AND (A.RDB$RELATION_NAME = UPPER('");
				sb.Append(EscapeLiteral(szTableName));
				sb.Append("')) ");
			}

			// When both Unique and NonUnique are set, neither filter is applied, so both kinds
			// are returned.
			if ((uIndexType & IndexType.Unique) != 0 && (uIndexType & IndexType.NonUnique) == 0)
			{
				sb.Append("AND (A.RDB$UNIQUE_FLAG = 1 AND A.RDB$UNIQUE_FLAG IS NOT NULL) ");
			}

			if ((uIndexType & IndexType.NonUnique) != 0 && (uIndexType & IndexType.Unique) == 0)
			{
				sb.Append("AND (A.RDB$UNIQUE_FLAG = 0 OR A.RDB$UNIQUE_FLAG IS NULL) ");
			}

			// PrimaryKey keeps only the index backing the primary-key constraint and combines with
			// the uniqueness filters above.
			if ((uIndexType & IndexType.PrimaryKey) != 0)
			{
				sb.Append("AND (A.RDB$INDEX_NAME = C.RDB$INDEX_NAME) ");
			}

			// The owner filter goes on alias D, the RDB$RELATIONS table.
			this.AppendWhere(sb, "D");
			sb.Append("ORDER BY A.RDB$INDEX_NAME");
			int iStat;
			int index = 0;
			DataRow row;

			IBCommand Command = (IBCommand) connection.GetSQLCommand();
			iStat = Command.Prepare(sb.ToString(), 0);
			RenverelErrorCode.RenverelCheck(Command, iStat);
			ISQLCursor Cursor;
			short paramCount = 0;
			iStat = Command.Execute(out Cursor, ref paramCount);
			RenverelErrorCode.RenverelCheck(Command, iStat);
			IBCursor CursorImpl = (IBCursor)Cursor;

			string Name = "";
			short colpos = 0;
			short uniqueFlag = 0;
			short indexType = 0;
			int iLen = 0;
			while (CursorImpl.Next() == 0)
			{
				index++;
				row = dt.NewRow();
				row["RecNo"] = index;
				row["CatalogName"] = DBNull.Value;
				iStat = CursorImpl.GetString(14, ref Name, ref iLen);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["SchemaName"] = Name;
				iStat = CursorImpl.GetString(3, ref Name, ref iLen);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["TableName"] = Name.Trim();
				iStat = CursorImpl.GetString(4, ref Name, ref iLen);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["IndexName"] = Name.Trim();
				iStat = CursorImpl.GetString(5, ref Name, ref iLen);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["ColumnName"] = Name.Trim();
				iStat = CursorImpl.GetShort(6, ref colpos, ref iLen);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				row["ColumnPosition"] = colpos;
				iStat = CursorImpl.GetShort(11, ref uniqueFlag, ref iLen);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				// A unique index reports its own name as PKeyName; any other index gets DBNull.
				if (uniqueFlag == 1)
				{
					row["PKeyName"] = row["IndexName"];
				}
				else
				{
					row["PKeyName"] = DBNull.Value;
				}
				// IndexType is set to NonUnique for every row; uniqueness shows only through
				// PKeyName.
				row["IndexType"] = (int)IndexType.NonUnique;
				iStat = CursorImpl.GetShort(9, ref indexType, ref iLen);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				// Index type 1 gives descending order "D"; any other value gives "A".
				if (indexType == 1)
				{
					row["SortOrder"] = "D";
				}
				else
				{
					row["SortOrder"] = "A";
				}
				row["Filter"] = DBNull.Value;
				dt.Rows.Add(row);
			}

			CursorImpl.Release();
			iStat = Command.Release();
			RenverelErrorCode.RenverelCheck(Command, iStat);
			return dt;
		}

		/// <summary>
		/// Returns a collection of table/view columns with help from source table/view pk index
		/// </summary>
		/// <param name="reader">A datareader to get information from</param>
		/// <param name="command">The command the reader was created from</param>
		/// <returns></returns>
		public DataTable GetSchemaTable(IDataReader reader, IDbCommand command)
		{
			DataTable dt = RenverelMetaDataHelper.CreateSchemaTable();
            // The table name is parsed from the command text and type by the helper.
            string tableName = RenverelMetaDataHelper.GetTableName(command.CommandText, command.CommandType);
			// Double quotes are removed so a quoted name such as "Emp" reaches GetColumns as Emp.
			tableName = tableName.Replace("\"", null);
            FillSchemaTable(reader, tableName, dt);
			return dt;
		}

		/// <summary>
		/// Gets primary key information for a table
		/// </summary>
		/// <param name="szTable">Name of the table</param>
		/// <returns>A data table with pk information</returns>
		private DataTable GetPrimaryKeyTable(string szTable)
		{
			//primary keys must be disambiguated
            StringBuilder sb = new StringBuilder();
			// Read positions are field name 0, position 1 and constraint type 2; the owner at 3 is
			// not read.
			sb.Append("select rdb$field_name, rdb$field_position, rdb$constraint_type, C.rdb$owner_name ");
			sb.Append("from rdb$relations C, rdb$relation_constraints rr ");
			sb.Append("join rdb$index_segments ri on rr.rdb$index_name = ri.rdb$index_name ");
			sb.Append("where rr.rdb$relation_name = UPPER('");
			sb.Append(EscapeLiteral(szTable));
			// Primary-key and unique constraints are both returned, and ordering by type then
			// position lists PRIMARY KEY segments before UNIQUE ones.
			sb.Append("') and (rdb$constraint_type='PRIMARY KEY' or rdb$constraint_type='UNIQUE') ");
			sb.Append("and rr.rdb$relation_name = c.rdb$relation_name ");

			this.AppendWhere(sb, "C");
			sb.Append("order by rdb$constraint_type, rdb$field_position");
			int iStat;
			IBCommand Command = (IBCommand) connection.GetSQLCommand();
			iStat = Command.Prepare(sb.ToString(), 0);
			RenverelErrorCode.RenverelCheck(Command, iStat);
			ISQLCursor Cursor;
			short paramCount = 0;
			iStat = Command.Execute(out Cursor, ref paramCount);
			RenverelErrorCode.RenverelCheck(Command, iStat);
			IBCursor CursorImpl = (IBCursor)Cursor;

			// Three-column table used only by FillSchemaTable to mark key and unique columns.
			DataTable dt = new DataTable();
			dt.Columns.Add(RenverelMetaDataHelper.CreateColumn("FieldName", "System.String"));
			dt.Columns.Add(RenverelMetaDataHelper.CreateColumn("FieldPosition", "System.Int16"));
			dt.Columns.Add(RenverelMetaDataHelper.CreateColumn("ConstraintType", "System.String"));

			string Temp = "";
			int nInd = 0;
			short pos = 0;
			while (CursorImpl.Next() == 0)
			{
				DataRow rootRow = dt.NewRow();
				iStat = CursorImpl.GetString(0, ref Temp, ref nInd);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				rootRow["FieldName"] = Temp.Trim();
				iStat = CursorImpl.GetShort(1, ref pos, ref nInd);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				rootRow["FieldPosition"] = pos;
				iStat = CursorImpl.GetString(2, ref Temp, ref nInd);
				RenverelErrorCode.RenverelCheck(CursorImpl, iStat);
				rootRow["ConstraintType"] = Temp.Trim();
				dt.Rows.Add(rootRow);
			}

			CursorImpl.Release();
			iStat = Command.Release();
			RenverelErrorCode.RenverelCheck(Command, iStat);
			return dt;
		}

		/// <summary>
		/// Copies a table's column metadata into schema rows for the columns the reader projects,
		/// then marks primary-key and unique columns from a second query.
		/// </summary>
		private void FillSchemaTable(IDataReader reader, string szTable, DataTable tbl)
		{
			//get the metadata information
			DataTable dt = this.GetColumns(szTable, "", 0);

			// Holds the constraint type of each row read in the marking pass below.
			string Temp = "";
			//filter out non-projected columns.  interbase returns all the columns in a table
			//even if you only query a few.
			foreach (DataRow row in dt.Rows)
			{
				// Columns the reader did not select are skipped, so the schema table follows the
				// query's projection.
				if (RenverelMetaDataHelper.IsProjectedColumn(reader, row["ColumnName"].ToString()))
				{
					DataRow newRow = tbl.NewRow();
					newRow["ColumnName"] = row["ColumnName"];

					//column position
					newRow["ColumnOrdinal"] = row["ColumnPosition"]; 
					newRow["ColumnSize"] = row["ColumnLength"]; 
					newRow["NumericPrecision"] = row["ColumnPrecision"]; 
					newRow["NumericScale"] = row["ColumnScale"]; 
					// Unboxing with (Int16) needs the ColumnDataType column to hold Int16 values;
					// any other boxed type throws.
					Int16 nType = (Int16)row["ColumnDataType"];
					newRow["DataType"] = this.ToSystemType(nType); 
					newRow["ProviderType"] = nType;
					// Only Blob counts as long data.
					newRow["IsLong"] = (nType == (int) RenverelType.Blob); 
					Int16 nullable = (Int16)row["ColumnNullable"];
					newRow["AllowDBNull"] = (nullable == 1); 
					// A DBNull column type is treated as writable; otherwise only calculated
					// columns are read-only.
					if (row["ColumnType"] == DBNull.Value)
					{
						newRow["IsReadOnly"] = false;
					}
					else
					{
						newRow["IsReadOnly"] = ((ColumnType) row["ColumnType"] == ColumnType.CalculatedColumn); 
					}
					// These flags start false, and IsKeyColumn and IsUnique may be raised by the
					// constraint pass below.
					newRow["IsRowVersion"] = false; 
					newRow["IsUnique"] = false; 
					newRow["IsKeyColumn"] = false; 
					newRow["IsAutoIncrement"] = false; 
					newRow["BaseCatalogName"] = DBNull.Value; 
					newRow["BaseSchemaName"] = row["SchemaName"]; 
					newRow["BaseTableName"] = row["TableName"]; 
					newRow["BaseColumnName"] = row["ColumnName"]; 
					newRow["ProviderSubType"] = row["ColumnSubType"]; 
					tbl.Rows.Add(newRow);
				}
			}

			//iff the above query returned rows, issue a primary key query
			if (dt.Rows.Count > 0)
			{
				// The constraint query runs only when GetColumns found rows, so a table with no
				// columns costs one query.
				DataTable info = GetPrimaryKeyTable(szTable);
				foreach (DataRow r in info.Rows)
				{
					// Looks the row up by column name; constraint columns the reader did not
					// project find no match and are skipped, and only the first match is updated.
					DataRow[] match = tbl.Select("ColumnName='" + r[0] + "'");
					if (match.Length == 0)
					{
						continue;
					}
					Temp = r[2].ToString();
					// A column in both a primary key and a unique constraint gets both flags, one
					// per constraint row.
					if (Temp.Equals("PRIMARY KEY"))
					{
						match[0].BeginEdit();
						match[0]["IsKeyColumn"] = true;
						match[0].EndEdit();
					}
					else if (Temp.Equals("UNIQUE"))
					{
						match[0].BeginEdit();
						match[0]["IsUnique"] = true;
						match[0].EndEdit();
					}
				}
			}
			// Marks added and edited rows unchanged, so the returned table reports no pending
			// changes.
			tbl.AcceptChanges();
		}

		/// <summary>
		/// Maps a RenverelType code to a CLR type. Date, Time and DateTime all become DateTime, the
		/// binary kinds become byte[], and an unmapped code yields typeof(DBNull) rather than null.
		/// </summary>
		private Type ToSystemType(int nTo)
		{
			Type type = null;
			switch ((RenverelType) nTo)
			{
				case RenverelType.String:
					type = System.Type.GetType("System.String");
					break;
				case RenverelType.Boolean:
					type = System.Type.GetType("System.Boolean");
					break;
				case RenverelType.Int16:
					type = System.Type.GetType("System.Int16");
					break;
				case RenverelType.Int32:
					type = System.Type.GetType("System.Int32");
					break;
				case RenverelType.Int64:
					type = System.Type.GetType("System.Int64");
					break;
				case RenverelType.Single:         
					type = System.Type.GetType("System.Single");
					break;
				case RenverelType.Double:
					type = System.Type.GetType("System.Double");
					break;
				case RenverelType.Decimal:
					type = System.Type.GetType("System.Decimal");
					break;
				case RenverelType.Date:
				case RenverelType.Time:        
				case RenverelType.DateTime:
					type = System.Type.GetType("System.DateTime");
					break;
				case RenverelType.Blob:
				case RenverelType.Binary:
				case RenverelType.VarBinary:
					type = System.Type.GetType("System.Byte[]");
					break;
				default:
					type = typeof(System.DBNull);
					break;
			}
			return type;
		}

		/// <summary>
		/// Maps a native field type to a RenverelType code as an int, returning 0 for any type not
		/// listed. Quad and Int64 both become Int64, D_Float and Double become Double, Char and
		/// Varchar become String.
		/// </summary>
		private int Translate(int type)
		{
			RenverelType retval = 0;
			switch ((IBDbType)type)
			{
				case IBDbType.SmallInt:
					retval = RenverelType.Int16;
					break;
				case IBDbType.Integer:
					retval = RenverelType.Int32;
					break;
				case IBDbType.Quad:
				case IBDbType.Int64:
					retval = RenverelType.Int64;
					break;
				case IBDbType.Float:
					retval = RenverelType.Single;
					break;
				case IBDbType.D_Float:
				case IBDbType.Double:
					retval = RenverelType.Double;
					break;
				case IBDbType.Date:
					retval = RenverelType.Date;
					break;
				case IBDbType.Time:
					retval = RenverelType.Time;
					break;
				case IBDbType.Timestamp:
					retval = RenverelType.DateTime;
					break;
				case IBDbType.Char:
				case IBDbType.Varchar:
					retval = RenverelType.String;
					break;
				case IBDbType.Boolean:
					// Boolean is exposed as Int16 rather than as RenverelType.Boolean.
					retval = RenverelType.Int16;
					break;
				case IBDbType.Blob: 
					retval = RenverelType.Blob;
					break;
			}
			return((int)retval);
		}

		/// <summary>
		/// Only Char and Blob get a subtype, and every other type returns 0. A blob with the Text
		/// native subtype maps to Memo, any other blob subtype to Image.
		/// </summary>
		private int TranslateSubType(int type, int subtype)
		{
			int retval = 0;

            switch ((IBDbType)type)
			{
				case IBDbType.Char:
					retval = (int)RenverelDataSubType.Char;
					break;

				case IBDbType.Blob:
					if (subtype == (int)IBBlobSubtype.Text)
					{
						retval = (int)RenverelDataSubType.Memo;
					}
					else
					{
						retval = (int)RenverelDataSubType.Image;
					}
					break;
			}

			return(retval);
		}

		/// <summary>
		/// Unmapped types return "UNKNOWN". Timestamp is named DATE, Int64 and Quad NUMERIC,
		/// Boolean SMALLINT, and a blob gets "(,2)" for the text subtype and "(,1)" otherwise, e.g.
		/// a text blob is "BLOB(,2)".
		/// </summary>
		private string TranslateTypeName(int type, int subtype)
		{
			string retval = "UNKNOWN";

            switch ((IBDbType)type)
			{
				case IBDbType.SmallInt:
					retval = "SMALLINT";
					break;
				case IBDbType.Integer:
					retval = "INTEGER";
					break;
				case IBDbType.Int64:
				case IBDbType.Quad:
					retval = "NUMERIC";
					break;
				case IBDbType.Float:
					retval = "FLOAT";
					break;
				case IBDbType.D_Float:
				case IBDbType.Double:
					retval = "DOUBLE PRECISION";
					break;
				case IBDbType.Date:
					retval = "DATE";
					break;
				case IBDbType.Time:
					retval = "TIME";
					break;
				case IBDbType.Timestamp:
					retval = "DATE";
					break;
				case IBDbType.Varchar:
					retval = "VARCHAR";
					break;
				case IBDbType.Char:
					retval = "CHAR";
					break;
				case IBDbType.Boolean:
					retval = "SMALLINT";
					break;
				case IBDbType.Blob:
					retval = "BLOB";
					if (subtype == (int)IBBlobSubtype.Text)
					{
						retval += "(,2)";
					}
					else
					{
						retval += "(,1)";
					}
					break;
			}
			return(retval);
		}
	}
}
