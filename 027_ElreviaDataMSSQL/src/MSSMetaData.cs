/*
 * Reads SQL Server catalog data through one MSSConnection and returns it as DataTables. Each
 * public query takes a command from the connection and calls GetSchema with the stored catalog and
 * schema filters plus its own name pattern. It copies each cursor row into a table built by
 * RenverelMetaDataHelper, then releases the cursor and the command. OLE DB type codes and column
 * flags become RenverelType, subtype and column kind through the private Convert helpers.
 * GetSchemaTable chains GetColumns and GetIndices to describe a reader's projected columns, and
 * for a two-part table name it overwrites the stored schema name used by later queries.
 */
namespace Elrevia.Data.MSSQL
{
	using System;
	using System.Data;
	using System.Text;
	using Elrevia.Data.Common;
	using Elrevia.Data.Schema;
	
	/// <summary>
	/// Supplies catalog metadata for one MSSConnection. Each query method takes a new command from
	/// the connection, reads a schema cursor row by row and copies the values into a DataTable
	/// built by RenverelMetaDataHelper. Catalog and schema filters come from m_CatalogName and
	/// m_SchemaName, so any change to those through SetProperty or GetSchemaTable affects every
	/// later query.
	/// </summary>
	public class MSSMetaData : ISQLMetaData
	{
		/*
		*	Memebers
		*/
		
		#region Members
		
		private String				m_CatalogName;
		/// <summary>
		/// Schema filter passed to every GetSchema call. SetProperty ignores a null value for it,
		/// and GetSchemaTable replaces it whenever the command text names a two-part table.
		/// </summary>
		private String				m_SchemaName;
		private String				m_AdminUser;
		/// <summary>
		/// InitData sets this to empty and GetProperty returns it; SetProperty has no case for it,
		/// so it stays empty.
		/// </summary>
		private String				m_AdminPassword;
		private RenverelIsolation		m_TrxIsolation;
		private Boolean				m_MetaDataOpen;
		/// <summary>
		/// These five limits stay at zero after InitData, because SetProperty has no case for any
		/// of them; GetProperty reports zero for each.
		/// </summary>
		private Int32				m_RowSetSize;
		private Int32				m_SelectLimit;
		private Int32				m_MaxQueries;
		private Int32				m_MaxRecords;
		private Int32				m_MaxIndexes;
		/// <summary>
		/// Holds a double quote. GetSchemaTable strips it from table names, and GetProperty returns
		/// it both as the quote character and as the quoted identifier prefix.
		/// </summary>
		private String				m_IdentifierQuoteChar;
		/// <summary>
		/// Stays empty; GetProperty returns it as the query string.
		/// </summary>
		private String				m_QueryString;
		/// <summary>
		/// The three capability flags start false and no setter changes them, so GetProperty
		/// reports false for each.
		/// </summary>
		private Boolean				m_SupportsSubQueries;
		private Boolean				m_SupportsQualifier;
		private Boolean				m_SupportsOwner;
		/// <summary>
		/// Holds the last name built for QueryTableName. It is rebuilt on every request for that
		/// property, so the returned value reflects the current filters.
		/// </summary>
		private String				m_QueryTableName;
		private String				m_QueryQualifiedName;
		/// <summary>
		/// Can be set and read, but neither of the built query names uses it; they use
		/// m_CatalogName instead.
		/// </summary>
		private String				m_QueryCatalogName;
		/// <summary>
		/// Last part of the names built for QueryTableName and QueryQualifiedName; when empty,
		/// those names end with a trailing dot.
		/// </summary>
		private String				m_QuerySchemaName;
		/// <summary>
		/// Stored by SetProperty and returned by GetProperty; no query method reads it.
		/// </summary>
		private Boolean				m_UseCurrentMetaData;
		/// <summary>
		/// Source of a new command for each query. No command is held between calls.
		/// </summary>
		private MSSConnection		m_Connection;

		/// <summary>
		/// Puts every field except the connection into a start state. Strings start empty rather
		/// than null, and the Length checks in GetProperty depend on that.
		/// </summary>
		private void InitData()
		{
			m_CatalogName           = "";
			m_SchemaName            = "";
			m_AdminUser				= "";
			m_AdminPassword         = "";
			// The zero value of the isolation enum.
			m_TrxIsolation          = default(RenverelIsolation);
			m_MetaDataOpen          = false;
			m_RowSetSize            = 0;
			m_SelectLimit           = 0;
			m_MaxQueries            = 0;
			m_MaxRecords            = 0;
			m_MaxIndexes            = 0;
			m_IdentifierQuoteChar   = "\"";
			m_QueryString           = "";
			m_SupportsSubQueries    = false;
			m_SupportsQualifier     = false;
			m_SupportsOwner         = false;
			m_QueryTableName        = "";
			m_QueryQualifiedName    = "";
			m_QueryCatalogName		= "";
			m_QuerySchemaName		= "";
			m_UseCurrentMetaData    = false;
		}

		#endregion

		/*
		*	Type tables
		*/
		#region Type tables

		private	String[] m_arMSSTypes = new String[]
		{		
			"SMALLINT",		"INTEGER",	"BIGINT",		"REAL",	"DOUBLE",
			"CHAR",			"VARCHAR",	"DATETIME",		"DATE",	"TIME",
			"NUMERIC",		"IMAGE",	"TEXT",			"NTEXT", "BINARY",
			"VARBINARY",	"VARIANT",	"UNIQUEIDENTIFIER",
			"BIT", 
		};

		/// <summary>
		/// The three type tables run in parallel: index n of m_arMSSTypes selects index n here and
		/// in m_arMSSRenverelSubTypes. All three hold 19 entries. Adding, removing or reordering a name
		/// in one table without the others shifts every later mapping. For example, "CHAR" is at
		/// index 5, which gives String with the StringFixed subtype.
		/// </summary>
		private Int16[] m_arMSSRenverelTypes = new Int16[]
		{
			(short)(RenverelType.Int16),  (short)(RenverelType.Int32),	(short)(RenverelType.Int64),			
			(short)(RenverelType.Single),	(short)(RenverelType.Double),	(short)(RenverelType.String),		
			(short)(RenverelType.String),	(short)(RenverelType.DateTime),	(short)(RenverelType.Date),	
			(short)(RenverelType.Time),	(short)(RenverelType.Decimal),	(short)(RenverelType.Blob),
			(short)(RenverelType.Blob),	(short)(RenverelType.Blob),	(short)(RenverelType.Binary),		
			(short)(RenverelType.Binary),	(short)(RenverelType.Binary),	(short)(RenverelType.Guid),
			(short)(RenverelType.Boolean)
		};

		/// <summary>
		/// Subtype for each type name at the same index. IMAGE gives BlobText, while TEXT and NTEXT
		/// both give BlobTextUnicode; entries marked Unknown add no refinement.
		/// </summary>
		private Int16[] m_arMSSRenverelSubTypes = new Int16[]
		{
			(short)(RenverelType.Unknown),    (short)(RenverelType.Unknown),	(short)(RenverelType.Unknown),		
			(short)(RenverelType.Unknown),	(short)(RenverelType.Unknown),		(short)(RenverelType.StringFixed),			
			(short)(RenverelType.Unknown),	(short)(RenverelType.Unknown),	(short)(RenverelType.Unknown),	
			(short)(RenverelType.Unknown),	(short)(RenverelType.Unknown),		(short)(RenverelType.BlobText),
			(short)(RenverelType.BlobTextUnicode),(short)(RenverelType.BlobTextUnicode),(short)(RenverelType.Unknown),
			(short)(RenverelType.Unknown),	(short)(RenverelType.Unknown),	(short)(RenverelType.Unknown),
			(short)(RenverelType.Unknown)
		};

		#endregion


		/// <summary>
		/// Column flag bits in the OLE DB layout, tested against the flag word GetColumns reads
		/// from cursor column 9. Only ISFIXEDLENGTH, ISLONG, ISROWID and ISROWVER are tested in
		/// this class.
		/// </summary>
		private enum DBCOLUMNFLAGSENUM
		{
			DBCOLUMNFLAGS_ISBOOKMARK		= 0x00000001,
			DBCOLUMNFLAGS_MAYDEFER			= 0x00000002,
			DBCOLUMNFLAGS_WRITE				= 0x00000004,
			DBCOLUMNFLAGS_WRITEUNKNOWN		= 0x00000008,
			DBCOLUMNFLAGS_ISFIXEDLENGTH		= 0x00000010,
			DBCOLUMNFLAGS_ISNULLABLE		= 0x00000020,
			DBCOLUMNFLAGS_MAYBENULL			= 0x00000040,
			DBCOLUMNFLAGS_ISLONG			= 0x00000080,
			DBCOLUMNFLAGS_ISROWID			= 0x00000100,
			DBCOLUMNFLAGS_ISROWVER			= 0x00000200,
			DBCOLUMNFLAGS_CACHEDEFERRED		= 0x00001000
		}

		/// <summary>
		/// OLE DB type codes as read from a cursor's data type column; ConvertDataType and
		/// ConvertDataSubType switch on them. ARRAY, BYREF, VECTOR and RESERVED are modifier bits,
		/// so a code combined with one of them matches no case and maps to Unknown.
		/// </summary>
		private enum DBTYPEENUM
		{
            DBTYPE_EMPTY = 0, 
            DBTYPE_NULL = 1, 
            DBTYPE_I2 = 2, 
            DBTYPE_I4 = 3, 
            DBTYPE_R4 = 4, 
            DBTYPE_R8 = 5,
            DBTYPE_CY = 6, 
            DBTYPE_DATE = 7, 
            DBTYPE_BSTR = 8, 
            DBTYPE_IDISPATCH = 9, 
            DBTYPE_ERROR = 10,
            DBTYPE_BOOL = 11, 
            DBTYPE_VARIANT = 12, 
            DBTYPE_IUNKNOWN = 13, 
            DBTYPE_DECIMAL = 14, 
            DBTYPE_UI1 = 17, 
            DBTYPE_ARRAY = 8192,
            DBTYPE_BYREF = 16384, 
            DBTYPE_I1 = 16, 
            DBTYPE_UI2 = 18, 
            DBTYPE_UI4 = 19, 
            DBTYPE_I8 = 20, 
            DBTYPE_UI8 = 21, 
            DBTYPE_GUID = 72, 
            DBTYPE_VECTOR = 4096, 
            DBTYPE_RESERVED = 32768, 
            DBTYPE_BYTES = 128, 
            DBTYPE_STR = 129, 
            DBTYPE_WSTR = 130, 
            DBTYPE_NUMERIC = 131, 
            DBTYPE_UDT = 132, 
            DBTYPE_DBDATE = 133, 
            DBTYPE_DBTIME = 134, 
            DBTYPE_DBTIMESTAMP = 135, 
        };
		
		// *********************************************************************
		// CTORs
		// *********************************************************************
		
		#region CTORs
		
		public MSSMetaData(MSSConnection conn)
		{
			// The connection is kept for the object's lifetime; each query asks it for a fresh
			// command.
			m_Connection = conn;
            // Runs after the connection is stored, so the two steps are independent; InitData
            // never touches m_Connection.
            InitData();
		}
		
		#endregion

		// *********************************************************************
		// Utilities
		// *********************************************************************
		
		#region Utilities
		
		public void SetProperty(MetaDataProps eMetaProp, Object Value)
		{
			// Property kinds not listed here are ignored silently. Each cast throws
			// InvalidCastException if Value is of another type; an unboxing cast to RenverelIsolation
			// or Boolean also throws on null.
			switch (eMetaProp)
			{
				case MetaDataProps.CatalogName:
					m_CatalogName = (String) Value;
					break;
				case MetaDataProps.SchemaName:
				    // A null schema keeps the current filter. The catalog case above has no such
				    // check and stores null as given.
				    if (Value != null)
					    m_SchemaName = (String) Value;
				    break;
				case MetaDataProps.AdminUser:
					m_AdminUser = (String) Value;
					break;
				case MetaDataProps.TransactionIsoLevel:
					m_TrxIsolation = (RenverelIsolation) Value;
					break;
				case MetaDataProps.QueryCatalog:
					m_QueryCatalogName = (String) Value;
					break;
				case MetaDataProps.QuerySchema:
					m_QuerySchemaName = (String) Value;
					break;
				case MetaDataProps.UseCurrentMetaData:
					m_UseCurrentMetaData = (Boolean) Value;
					break;
			}
		}

		/// <summary>
		/// Returns the field for each listed property and null for any other kind. The two
		/// query-name cases compute their result on each call from the catalog, schema and query
		/// schema name, store it in a field, and then return it.
		/// </summary>
		public void GetProperty(MetaDataProps eMetaProp, out Object Value)
		{
			string szQuote;
			String szName;
			StringBuilder sbTableName;
			StringBuilder sbQualifiedName;
			
			switch (eMetaProp)
			{
				case MetaDataProps.CatalogName:
					Value = m_CatalogName;
					break;
				case MetaDataProps.SchemaName:
					Value = m_SchemaName;
					break;
				case MetaDataProps.AdminUser:
					Value = m_AdminUser;
					break;
				case MetaDataProps.AdminPassword:
					Value = m_AdminPassword;
					break;
				case MetaDataProps.TransactionIsoLevel:
					Value = m_TrxIsolation;
					break;
				case MetaDataProps.MetaDataOpen:
					Value = m_MetaDataOpen;
					break;
				case MetaDataProps.RowSetSize:
					Value = m_RowSetSize;
					break;
				case MetaDataProps.SelectLimit:
					Value = m_SelectLimit;
					break;
				case MetaDataProps.MaxQueries:
					Value = m_MaxQueries;
					break;
				case MetaDataProps.MaxRecords:
					Value = m_MaxRecords;
					break;
				case MetaDataProps.MaxIndexes:
					Value = m_MaxIndexes;
					break;
				case MetaDataProps.IdentifierQuoteChar:
					Value = m_IdentifierQuoteChar;
					break;
				// The prefix and the quote character are the same stored value.
				case MetaDataProps.QuotedIdentifierPrefix:
					Value = m_IdentifierQuoteChar;
					break;
				case MetaDataProps.QueryString:
					Value = m_QueryString;
					break;
				case MetaDataProps.SupportsSubQueries:
					Value = m_SupportsSubQueries;
					break;
				case MetaDataProps.SupportsQualifier:
					Value = m_SupportsQualifier;
					break;
				case MetaDataProps.SupportsOwner:
					Value = m_SupportsOwner;
					break;
				case MetaDataProps.QueryTableName:
					// Each non-empty part is stripped of surrounding double quotes and followed by
					// a dot, except the last part; empty parts are skipped together with their
					// dot. For catalog Sales, schema "dbo" with quotes and query schema Orders,
					// the result is Sales.dbo.Orders. With the query schema empty, the result is
					// Sales.dbo. with a trailing dot.
					szQuote = "\"";
					m_QueryTableName = "";
					sbTableName = new StringBuilder();
					szName  = "";
					if (m_CatalogName.Length > 0)
					{
						szName = m_CatalogName.Trim(szQuote.ToCharArray());
						sbTableName.Append(szName);
						sbTableName.Append(".");
					}
					if (m_SchemaName.Length > 0)
					{
						szName = m_SchemaName.Trim(szQuote.ToCharArray());
						sbTableName.Append(szName);
						sbTableName.Append(".");
					}
					if (m_QuerySchemaName.Length > 0)
					{
						szName = m_QuerySchemaName.Trim(szQuote.ToCharArray());
						sbTableName.Append(szName);
					}
					m_QueryTableName = sbTableName.ToString();
					Value = m_QueryTableName;
					break;
				case MetaDataProps.QueryQualifiedName:
					// Uses the same parts as QueryTableName, but trims each one and wraps it in a
					// single pair of double quotes. Catalog Sales, schema dbo and query schema
					// Orders give "Sales"."dbo"."Orders".
					szQuote = "\"";
					m_QueryQualifiedName = "";
					sbQualifiedName = new StringBuilder();
					szName = "";
					if (m_CatalogName.Length > 0)
					{
						szName = m_CatalogName.Trim(szQuote.ToCharArray());
						sbQualifiedName.Append("\"");
						sbQualifiedName.Append(szName);
						sbQualifiedName.Append("\"");
						sbQualifiedName.Append(".");
					}
					if (m_SchemaName.Length > 0)
					{
						szName = m_SchemaName.Trim(szQuote.ToCharArray());
						sbQualifiedName.Append("\"");
						sbQualifiedName.Append(szName);
						sbQualifiedName.Append("\"");
						sbQualifiedName.Append(".");
					}
					if (m_QuerySchemaName.Length > 0)
					{
						szName = m_QuerySchemaName.Trim(szQuote.ToCharArray());
						sbQualifiedName.Append("\"");
						sbQualifiedName.Append(szName);
						sbQualifiedName.Append("\"");
					}
					m_QueryQualifiedName = sbQualifiedName.ToString();
					Value = m_QueryQualifiedName;
					break;
				case MetaDataProps.QueryCatalog:
					Value = m_QueryCatalogName;
					break;
				case MetaDataProps.QuerySchema:
					Value = m_QuerySchemaName;
					break;
				case MetaDataProps.UseCurrentMetaData:
					Value = m_UseCurrentMetaData;
					break;
				// Any property kind without a case, including ones SetProperty accepts such as
				// AdminPassword, yields null.
				default:
					Value = null;
					break;
			}
		}
		
		#endregion
		
		// *********************************************************************
		// Methods to obtain meta data
		// *********************************************************************
		
		#region Methods to obtain meta data

		public DataTable GetObjectList(ObjectType eObj)
		{
			//not supported
			throw new RenverelException(RenverelResources.GetString("GetObjectList"));
		}

		/// <summary>
		/// Makes up to four GetSchema calls on one command, one for each kind set in eTable, in the
		/// order table, view, system table, synonym. All rows go into one table. RecNo keeps
		/// counting across the blocks, so with two tables and one view the view row gets RecNo 3.
		/// </summary>
		public DataTable GetTables(String szTableName, TableType eTable)
		{
			// Passed as the fifth GetSchema argument in every block; it stays empty.
			String szCatalogName = "";
			int hResult = 0;
			ISQLCursor crsr;
			DataTable metaDataTable = RenverelMetaDataHelper.CreateTableTable();
			// One command serves all four blocks and is released once at the end; each block
			// releases only its own cursor.
			MSSCommand cmd = (MSSCommand)m_Connection.GetSQLCommand();
			Int32 count = 0;

			//table
			if ((eTable & TableType.Table) != 0)
			{
				// The kind argument names a single kind per call, even when eTable combines
				// several flags.
				hResult = cmd.GetSchema(MetaDataType.Tables, this.m_CatalogName, this.m_SchemaName, szTableName, szCatalogName, (int)TableType.Table, out crsr);
				if (hResult == ResultCodes.Success)
				{
					MSSCursor cursor = (MSSCursor)crsr;
					DataRow row;
					String sz = "";
					int length = 0;
					
					// Rows are read until Next returns anything other than Success.
					while (cursor.Next() == ResultCodes.Success)
					{
						count++;
						row = metaDataTable.NewRow();
						row["RecNo"] = count;
						
						// Cursor columns 0 to 3 hold the catalog, schema, table name and type
						// text. A value is copied only when length comes back 0; otherwise that
						// row column is left unset.
						hResult = cursor.GetString(0, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["CatalogName"] = sz;
                        
						hResult = cursor.GetString(1, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["SchemaName"] = sz;
                        
						hResult = cursor.GetString(2, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["TableName"] = sz;
                        
						// The type text is compared exactly and case-sensitively against each
						// name. SYSTEM VIEW is filed as View, and text that matches none of the
						// names leaves TableType unset.
						hResult = cursor.GetString(3, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
						{
							if (String.Compare(sz, "TABLE") == 0)
								row["TableType"] = (int)TableType.Table;
							if (String.Compare(sz, "VIEW") == 0)
								row["TableType"] = (int)TableType.View;
							if (String.Compare(sz, "SYSTEM VIEW") == 0)
								row["TableType"] = (int)TableType.View;
							if (String.Compare(sz, "SYSTEM TABLE") == 0)
								row["TableType"] = (int)TableType.SystemTable;
							if (String.Compare(sz, "SYNONYM") == 0)
								row["TableType"] = (int)TableType.Synonym;
							if (String.Compare(sz, "GLOBAL TEMPORARY") == 0)
								row["TableType"] = (int)TableType.TempTable;
							if (String.Compare(sz, "LOCALL TEMPORARY") == 0)
								row["TableType"] = (int)TableType.Local;
						}
						metaDataTable.Rows.Add(row);
					}
					// Released before the next block opens its own cursor on the same command.
					cursor.Release();
				}
				else
					RenverelErrorCode.RenverelCheck(cmd, hResult);
			}
			
			//Views 
			if ((eTable & TableType.View) != 0)
			{
				// Same steps as the table block, with View as the requested kind; rows continue
				// the shared RecNo count.
				hResult = cmd.GetSchema(MetaDataType.Tables, this.m_CatalogName, this.m_SchemaName, szTableName, szCatalogName, (int)TableType.View, out crsr);
				if (hResult == ResultCodes.Success)
				{
					MSSCursor cursor = (MSSCursor)crsr;
					DataRow row;
					String sz = "";
					int length = 0;

					while (cursor.Next() == ResultCodes.Success)
					{
						count++;
						row = metaDataTable.NewRow();
						row["RecNo"] = count;

						hResult = cursor.GetString(0, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["CatalogName"] = sz;

						hResult = cursor.GetString(1, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["SchemaName"] = sz;

						hResult = cursor.GetString(2, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["TableName"] = sz;

						hResult = cursor.GetString(3, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
						{
							if (String.Compare(sz, "TABLE") == 0)
								row["TableType"] = (int)TableType.Table;
							if (String.Compare(sz, "VIEW") == 0)
								row["TableType"] = (int)TableType.View;
							if (String.Compare(sz, "SYSTEM VIEW") == 0)
								row["TableType"] = (int)TableType.View;
							if (String.Compare(sz, "SYSTEM TABLE") == 0)
								row["TableType"] = (int)TableType.SystemTable;
							if (String.Compare(sz, "SYNONYM") == 0)
								row["TableType"] = (int)TableType.Synonym;
							if (String.Compare(sz, "GLOBAL TEMPORARY") == 0)
								row["TableType"] = (int)TableType.TempTable;
							if (String.Compare(sz, "LOCALL TEMPORARY") == 0)
								row["TableType"] = (int)TableType.Local;
						}
						metaDataTable.Rows.Add(row);
					}
					cursor.Release();
				}
				else
					RenverelErrorCode.RenverelCheck(cmd, hResult);
			}
			
			//System
			if ((eTable & TableType.SystemTable) != 0)
			{
				// Same steps with SystemTable as the requested kind.
				hResult = cmd.GetSchema(MetaDataType.Tables, this.m_CatalogName, this.m_SchemaName, szTableName, szCatalogName, (int)TableType.SystemTable, out crsr);
				if (hResult == ResultCodes.Success)
				{
					MSSCursor cursor = (MSSCursor)crsr;
					DataRow row;
					String sz = "";
					int length = 0;

					while (cursor.Next() == ResultCodes.Success)
					{
						count++;
						row = metaDataTable.NewRow();
						row["RecNo"] = count;

						hResult = cursor.GetString(0, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["CatalogName"] = sz;

						hResult = cursor.GetString(1, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["SchemaName"] = sz;

						hResult = cursor.GetString(2, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["TableName"] = sz;

						hResult = cursor.GetString(3, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
						{
							if (String.Compare(sz, "TABLE") == 0)
								row["TableType"] = (int)TableType.Table;
							if (String.Compare(sz, "VIEW") == 0)
								row["TableType"] = (int)TableType.View;
							if (String.Compare(sz, "SYSTEM VIEW") == 0)
								row["TableType"] = (int)TableType.View;
							if (String.Compare(sz, "SYSTEM TABLE") == 0)
								row["TableType"] = (int)TableType.SystemTable;
							if (String.Compare(sz, "SYNONYM") == 0)
								row["TableType"] = (int)TableType.Synonym;
							if (String.Compare(sz, "GLOBAL TEMPORARY") == 0)
								row["TableType"] = (int)TableType.TempTable;
							if (String.Compare(sz, "LOCALL TEMPORARY") == 0)
								row["TableType"] = (int)TableType.Local;
						}
						metaDataTable.Rows.Add(row);
					}
					cursor.Release();
				}
				else
					RenverelErrorCode.RenverelCheck(cmd, hResult);
			}
			
			//Synonym
			if ((eTable & TableType.Synonym) != 0)
			{
				// Same steps with Synonym as the requested kind.
				hResult = cmd.GetSchema(MetaDataType.Tables, this.m_CatalogName, this.m_SchemaName, szTableName, szCatalogName, (int)TableType.Synonym, out crsr);
				if (hResult == ResultCodes.Success)
				{
					MSSCursor cursor = (MSSCursor)crsr;
					DataRow row;
					String sz = "";
					int length = 0;

					while (cursor.Next() == ResultCodes.Success)
					{
						count++;
						row = metaDataTable.NewRow();
						row["RecNo"] = count;

						hResult = cursor.GetString(0, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["CatalogName"] = sz;

						hResult = cursor.GetString(1, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["SchemaName"] = sz;

						hResult = cursor.GetString(2, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["TableName"] = sz;

						hResult = cursor.GetString(3, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
						{
							if (String.Compare(sz, "TABLE") == 0)
								row["TableType"] = (int)TableType.Table;
							if (String.Compare(sz, "VIEW") == 0)
								row["TableType"] = (int)TableType.View;
							if (String.Compare(sz, "SYSTEM VIEW") == 0)
								row["TableType"] = (int)TableType.View;
							if (String.Compare(sz, "SYSTEM TABLE") == 0)
								row["TableType"] = (int)TableType.SystemTable;
							if (String.Compare(sz, "SYNONYM") == 0)
								row["TableType"] = (int)TableType.Synonym;
							if (String.Compare(sz, "GLOBAL TEMPORARY") == 0)
								row["TableType"] = (int)TableType.TempTable;
							if (String.Compare(sz, "LOCALL TEMPORARY") == 0)
								row["TableType"] = (int)TableType.Local;
						}
						metaDataTable.Rows.Add(row);
					}
					cursor.Release();
				}
				else
					RenverelErrorCode.RenverelCheck(cmd, hResult);
			}
			// Runs even when eTable has none of the four flags; in that case the returned table is
			// empty.
			cmd.Release();

			return metaDataTable;
		}
		
		/// <summary>
		/// Makes one GetSchema call filtered by table name, column name and eCol. Cursor positions
		/// read: 0 to 3 for the names, 6 for the ordinal, 7 for the auto-increment marker, 9 for
		/// flags, 10 for nullability, 11 for the type code, 14 for length, 15 for precision and 16
		/// for scale.
		/// </summary>
		public DataTable GetColumns(String szTableName, String szColumnName, ColumnType eCol)
		{
			int hResult = 0;
			ISQLCursor crsr;
			DataTable metaDataTable = RenverelMetaDataHelper.CreateColumnTable();
			MSSCommand cmd = (MSSCommand)m_Connection.GetSQLCommand();
			hResult = cmd.GetSchema(MetaDataType.Columns, this.m_CatalogName, this.m_SchemaName, szTableName, szColumnName, (int)eCol, out crsr);

			if (hResult == ResultCodes.Success)
			{
				MSSCursor cursor = (MSSCursor)crsr;
				int count = 0;
				String sz = "";
				DataRow row;
				// Stays empty; it is written as ColumnTypeName for every row whose type code is
				// present.
				String TempSZ = "";
				uint uiTypeColumnFlags = 0;
				int iColumnLength = 0;
				Int16 iCDT = 0;
				Int16 precision = 0;
				Int16 scale = 0;
				Int16 nullable = 0;
				int length = 0;
				Int16 AutoInc = 0;
				
				while (cursor.Next() == ResultCodes.Success)
				{
					count++;
					row = metaDataTable.NewRow();
					row["RecNo"] = count;
					
					hResult = cursor.GetString(0, ref sz, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0)
						row["CatalogName"] = sz;
                    
					hResult = cursor.GetString(1, ref sz, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0)
						row["SchemaName"] = sz;

					hResult = cursor.GetString(2, ref sz, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0)
						row["TableName"] = sz;
                    
					hResult = cursor.GetString(3, ref sz, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0)
						row["ColumnName"] = sz;
                    
					// The ordinal is read into the precision variable and copied into the row
					// before column 15 overwrites that variable.
					hResult = cursor.GetShort(6, ref precision, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0)
						row["ColumnPosition"] = precision;
                    
					// Set first so the row holds a kind even when the type code or flags are
					// missing; the flag and auto-increment steps below may replace it.
					row["ColumnType"] = ColumnType.Default;
					
					// The flags at column 9 are read only when the type code at 11 is present.
					// Type, subtype and column kind are set only when both are present.
					hResult = cursor.GetShort(11, ref iCDT, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0)
					{
						hResult = cursor.GetLong(9, ref iColumnLength, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
						{
							// The signed flag word is reinterpreted as unsigned for the bit tests.
							// For example, flags 0x200 give RowVersion, 0x100 give RowId, and
							// 0x300 give RowVersion, because the row-version bit is tested first.
							uiTypeColumnFlags = (uint)iColumnLength;
							row["ColumnDataType"]	= ConvertDataType((DBTYPEENUM)iCDT, uiTypeColumnFlags);
							row["ColumnSubType"]	= this.ConvertDataSubType((DBTYPEENUM)iCDT, uiTypeColumnFlags);
							// ConvertColumnType returns 0 when neither the row-id bit nor the
							// row-version bit is set, so Default is then replaced by 0.
							row["ColumnType"]		= this.ConvertColumnType((ColumnType)row["ColumnType"], uiTypeColumnFlags);
						}
						row["ColumnTypeName"]	= TempSZ;
					}
					
					// A marker of exactly 1 sets AutoIncrement and replaces whatever kind the
					// flags produced, including RowVersion or RowId.
					hResult = cursor.GetShort(7, ref AutoInc, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if ((length == 0) && (AutoInc == 1))
						row["ColumnType"] = ColumnType.AutoIncrement;
                    
					hResult = cursor.GetShort(15, ref precision, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0)
						row["ColumnPrecision"] = precision;
                    
					hResult = cursor.GetShort(16, ref scale, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0)
						row["ColumnScale"] = scale;

					hResult = cursor.GetLong(14, ref iColumnLength, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0)
						row["ColumnLength"] = (short)(iColumnLength);
                    
					// Only a value of exactly 1 counts as nullable; any other present value stores
					// 0, and an absent value leaves the column unset.
					hResult = cursor.GetShort(10, ref nullable, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0)
					{
						if (nullable == 1)
							row["ColumnNullable"] = (short)1;
						else
							row["ColumnNullable"] = (short)0;
					}
					metaDataTable.Rows.Add(row);
				}
                // The cursor is released before the command, matching the order used in every
                // query method.
                cursor.Release();
			}
			else
			{
				RenverelErrorCode.RenverelCheck(cmd, hResult);
			}
			cmd.Release();
			return metaDataTable;
		}
		
		/// <summary>
		/// Builds one table from up to two cursors: primary-key columns when PrimaryKey is set,
		/// then index columns when Unique or NonUnique is set. RecNo continues across both parts.
		/// </summary>
		public DataTable GetIndices(String szTableName, IndexType uIndexType)
		{
			int hResult = 0;
			
			// An empty table name is replaced by the % wildcard.
			if (szTableName.Length == 0)
			{
				szTableName = "%";
			}

			// crsrPI receives the primary-key cursor and crsr the index cursor.
			ISQLCursor crsr,crsrPI;
			DataTable  metaDataTable = RenverelMetaDataHelper.CreateIndexTable();
			// Released by whichever block finishes with it. If no flag of interest is set, neither
			// block runs and this command is not released.
			MSSCommand cmd = (MSSCommand)m_Connection.GetSQLCommand();

			Int32 count = 0;
			
			//we will construct a resultset of primary keys
			if ((uIndexType & IndexType.PrimaryKey) != 0)
			{
				//call for retrieval of pkeys alone
				hResult = cmd.GetSchema(MetaDataType.PrimaryKeys, 
					this.m_CatalogName, 
					this.m_SchemaName, 
					szTableName,
					"%", 
					(int)IndexType.PrimaryKey, 
					out crsrPI);
				// The fifth argument passed for primary keys is "%", and the kind argument is
				// PrimaryKey.
				if (hResult == ResultCodes.Success)
				{
					MSSCursor cursor = (MSSCursor)crsrPI;
					DataRow row;
					String sz = "";
					Int16 iTemp = 0;
					int length = 0;
					
					while (cursor.Next() == ResultCodes.Success)
					{
						count++;
						row = metaDataTable.NewRow();
						row["RecNo"] = count;
						
						// Key cursor layout: 0 to 3 for catalog, schema, table and column name, 6
						// for the key ordinal, 8 for the key name.
						hResult = cursor.GetString(0, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["CatalogName"] = sz;
                        
						hResult = cursor.GetString(1, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["SchemaName"] = sz;
                        
						hResult = cursor.GetString(2, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["TableName"] = sz;
                        
						// Every row from this cursor is marked PrimaryKey, whatever the cursor
						// holds.
						row["IndexType"] = IndexType.PrimaryKey;
						
						hResult = cursor.GetString(3, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["ColumnName"] = sz;
                        
						hResult = cursor.GetShort(6, ref iTemp, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["ColumnPosition"] = iTemp;
						
						hResult = cursor.GetString(8, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						// An empty key name is left unset rather than stored as an empty string.
						if ((length == 0) && (sz.Length != 0))
							row["PKeyName"] = sz;
						metaDataTable.Rows.Add(row);
					}
					cursor.Release();
				}
				else
				{
					RenverelErrorCode.RenverelCheck(cmd, hResult);
				}
				// Released inside this block, so the index block below must ask the connection for
				// a new command when this block has run.
				cmd.Release();
			}
			
			//construct resultset of unique keys and indices
			//if either of unique or index or both
			//is specified.
			if ( ((uIndexType & IndexType.Unique) != 0)
				|| ((uIndexType & IndexType.NonUnique) != 0) )
			{
				// A fresh command is needed only when the primary-key block has already released
				// the first one; otherwise the first command is still open and is reused.
				if ((uIndexType & IndexType.PrimaryKey) != 0)
					cmd = (MSSCommand)m_Connection.GetSQLCommand();
				// The kind argument always combines Unique and NonUnique, and the loop applies no
				// filter, so rows of both kinds come back whenever either flag is set.
				hResult = cmd.GetSchema(MetaDataType.Indices, this.m_CatalogName, this.m_SchemaName, szTableName, "", (int)(IndexType.Unique | IndexType.NonUnique), out crsr);
				if (hResult == ResultCodes.Success)
				{
					MSSCursor cursor = (MSSCursor)crsr;
					DataRow row;
					String sz = "";
					Int16 iTemp = 0;
					Int16 iTemp1 = 0;
					Int16 iTemp2 = 0;

					int length = 0;
					IndexType i = 0;

					while (cursor.Next() == ResultCodes.Success)
					{
						count++;
						row = metaDataTable.NewRow();
						row["RecNo"] = count;
						
						// The index cursor has another layout: 2 table, 3 catalog, 4 schema, 5
						// index name, 7 uniqueness, 16 ordinal, 17 column, 20 sort order, 23
						// filter.
						hResult = cursor.GetString(3, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["CatalogName"] = sz;
                        
						hResult = cursor.GetString(4, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["SchemaName"] = sz;
                        
						hResult = cursor.GetString(2, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["TableName"] = sz;
                        
						hResult = cursor.GetString(5, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["IndexName"] = sz;
                        
						hResult = cursor.GetString(17, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["ColumnName"] = sz;
                        
						hResult = cursor.GetShort(16, ref iTemp, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["ColumnPosition"] = iTemp;
						
						hResult = cursor.GetShort(7, ref iTemp1, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
						{
							// i is reset for each row. A uniqueness value of 1 gives Unique, 0
							// gives NonUnique, and any other present value stores 0.
							i = 0;
							if (iTemp1 == 1)
								i |= IndexType.Unique;
							if (iTemp1 == 0)
								i |= IndexType.NonUnique;
							row["IndexType"] = i;
						}
						
						hResult = cursor.GetShort(20, ref iTemp2, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
						{
							// A value of 1 stores A; any other present value stores D.
							if (iTemp2 == 1)
								row["SortOrder"] = "A";
							else
								row["SortOrder"] = "D";
						}
						
						hResult = cursor.GetString(23, ref sz, ref length);
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0)
							row["Filter"] = sz;
						
						metaDataTable.Rows.Add(row);
					}
					cursor.Release();
				}
				else
				{
					RenverelErrorCode.RenverelCheck(cmd, hResult);
				}
				// Releases either the reused first command or the fresh one taken above.
				cmd.Release();
			}
			
			return metaDataTable;
		}

		/// <summary>
		/// Makes one GetSchema call for procedures matching szProcName, with eProc as the kind
		/// argument. The catalog and schema come from the stored filters.
		/// </summary>
		public DataTable GetProcedures(String szProcName, ProcedureType eProc)
		{
			int hResult = 0;
			
			// An empty procedure name is replaced by the % wildcard.
			if (szProcName.Length == 0)
			{
				szProcName = "%";
			}
			
			ISQLCursor crsr;
			DataTable  metaDataTable = RenverelMetaDataHelper.CreateProcedureTable();
			MSSCommand cmd = (MSSCommand)m_Connection.GetSQLCommand();
			hResult = cmd.GetSchema(MetaDataType.Procedures, this.m_CatalogName, this.m_SchemaName, szProcName, "", (int)eProc, out crsr);

			if (hResult == ResultCodes.Success)
			{
				MSSCursor cursor = (MSSCursor)crsr;
				int count = 0;
				DataRow   row;
				// This GetString overload fills a StringBuilder passed by ref; ToString takes each
				// value out before the builder is reused for the next column.
				StringBuilder szT = new StringBuilder(100);
				Int16 iTemp = 0;
				
				int length = 0;

				while (cursor.Next() == ResultCodes.Success)
				{
					count++;
					row = metaDataTable.NewRow();
					row["RecNo"] = count;
					
					hResult = cursor.GetString(0, ref szT, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0) 
						row["CatalogName"] = szT.ToString();
					
					hResult = cursor.GetString(1, ref szT, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0) 
						row["SchemaName"] = szT.ToString();

					hResult = cursor.GetString(2, ref szT, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0) 
						row["ProcName"] = szT.ToString();

					// A kind other than 2 or 3, or an absent one, leaves ProcType unset.
					hResult = cursor.GetShort(3, ref iTemp, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0) 
					{
						// OLE DB procedure
						if (iTemp == 2)
							row["ProcType"] = (int)ProcedureType.Procedure;
						// OLE DB function
						if (iTemp == 3)
							row["ProcType"] = (int)ProcedureType.Function;
					}
						
					metaDataTable.Rows.Add(row);
				}
                cursor.Release();
			}
			else
			{
				RenverelErrorCode.RenverelCheck(cmd, hResult);
			}
			cmd.Release();
			
			return metaDataTable;
		}

		/// <summary>
		/// Reads parameter rows for procedures matching szProcName, filtered by szParamName, with 0
		/// as the kind argument. Cursor columns read: 0 to 3 for names, 4 for ordinal, 5 for
		/// direction, 8 for nullability, 9 for type code, 11 for length, 12 for precision and 13
		/// for scale.
		/// </summary>
		public DataTable GetProcedureParams(String szProcName, String szParamName)
		{
			int hResult = 0;

			// An empty procedure name is replaced by the % wildcard.
			if (szProcName.Length == 0)
			{
				szProcName = "%";
			}

			ISQLCursor crsr;
			DataTable  metaDataTable = RenverelMetaDataHelper.CreateProcedureParamsTable();
			MSSCommand cmd = (MSSCommand)m_Connection.GetSQLCommand();

			hResult = cmd.GetSchema(MetaDataType.ProcedureColumns, this.m_CatalogName, this.m_SchemaName,
				szProcName, szParamName, 0, out crsr);

			if (hResult == ResultCodes.Success)
			{
				MSSCursor cursor = (MSSCursor)crsr;
				int count = 0;
				DataRow   row;
				StringBuilder szT = new StringBuilder(100);
				StringBuilder szTL = new StringBuilder(100);
				Int16 iTemp = 0;
				Int16 iT = 0;
				Int16 iPrec = 0;
				Int16 iScale = 0;
				int   iLen = 0;
				Int16 iTemp1 = 0;
				int   length = 0;
				Int16 iCDT = 0;
				uint  uiTypeColumnFlags = 0;

				while (cursor.Next() == ResultCodes.Success)
				{
					count++;
					row = metaDataTable.NewRow();
					row["RecNo"] = count;

					hResult = cursor.GetString(0, ref szT, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0) 
						row["CatalogName"] = szT.ToString();

					hResult = cursor.GetString(1, ref szT, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0) 
						row["SchemaName"] = szT.ToString();

					hResult = cursor.GetString(2, ref szT, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0) 
						row["ProcName"] = szT.ToString();

					hResult = cursor.GetString(3, ref szT, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0) 
						row["ParamName"] = szT.ToString();

					hResult = cursor.GetShort(4, ref iTemp, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0) 
						row["ParamPosition"] = iTemp;

					// An absent direction stores Unknown. A present value outside 1 to 4 leaves
					// ParamType unset.
					hResult = cursor.GetShort(5, ref iT, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0) 
					{
						// OLE DB parameter kinds: 1 input, 2 input/output, 3 output, 4 return value
						if (iT == 1)
							row["ParamType"] = RenverelParamType.Input;
						if (iT == 3)
							row["ParamType"] = RenverelParamType.Output;
						if (iT == 2)
							row["ParamType"] = RenverelParamType.InputOutput;
						if (iT == 4)
							row["ParamType"] = RenverelParamType.ReturnValue;
					}
					else
						row["ParamType"] = RenverelParamType.Unknown; 
					
					
					hResult = cursor.GetShort(9, ref iCDT, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0) 
					{
						// The flag word is fixed at zero, so ISLONG is never seen here. A string
						// parameter therefore maps to String and a byte parameter to Binary, never
						// Blob; the subtype is stored as 0.
						uiTypeColumnFlags = 0;
						RenverelErrorCode.RenverelCheck(cursor, hResult);
						if (length == 0) 
						{
							row["ParamDataType"] = ConvertDataType((DBTYPEENUM)iCDT, uiTypeColumnFlags);
							row["ParamSubType"] = 0;
						}
						row["ParamTypeName"] = szTL;
					}

					hResult = cursor.GetShort(12, ref iPrec, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0) 
						row["ParamPrecision"] = iPrec;
					
					hResult = cursor.GetShort(13, ref iScale, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0) 
						row["ParamScale"] = iScale;

					cursor.GetLong(11, ref iLen, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0) 
						row["ParamLength"] = (short)iLen;
					
					// Only a value of exactly 1 counts as nullable. Any other value, and an absent
					// one, stores 0, so ParamNullable is set on every row.
					hResult = cursor.GetShort(8, ref iTemp1, ref length);
					RenverelErrorCode.RenverelCheck(cursor, hResult);
					if (length == 0) 
					{
						if (iTemp1 == 1)
							row["ParamNullable"] = (Int16)1;
						else
							row["ParamNullable"] = (Int16)0;
					}
					else
						row["ParamNullable"] = (Int16)0;

					metaDataTable.Rows.Add(row);
				}
                cursor.Release();
			}
			else
			{
				RenverelErrorCode.RenverelCheck(cmd, hResult);
			}
			cmd.Release();
			return metaDataTable;
		}
		
		/// <summary>
		/// Derives the table name from the command text and strips every double quote from it. A
		/// two-part name has its first part stored as the schema filter for this query and all
		/// later ones. A name with one part, or three or more, is passed on whole with its dots,
		/// and the filter is unchanged.
		/// </summary>
		public DataTable GetSchemaTable(IDataReader reader, IDbCommand command)
		{
			DataTable dt = RenverelMetaDataHelper.CreateSchemaTable();
			String  szTableName = RenverelMetaDataHelper.GetTableName(command.CommandText, command.CommandType);
			// Replace with null removes each quote, so "dbo"."Orders" becomes dbo.Orders, which
			// the split below turns into schema dbo and table Orders.
			szTableName = szTableName.Replace(this.m_IdentifierQuoteChar, null);
			
			string[] arrTableName = szTableName.Split(new char[] {'.'});
			if (arrTableName.Length == 2)
			{
				// This side effect persists and changes the schema filter used by every later
				// query on this object.
				m_SchemaName = arrTableName[0];
				szTableName = arrTableName[1];
			}

			GetSchemaFromProjectedColumns(reader, szTableName, dt);
			return dt;
		}

		/// <summary>
		/// Fetches all columns of the table, keeps those the reader projects, and maps each one
		/// into a schema row. It then fetches primary-key and unique index rows and flags the
		/// matching schema rows. Both lookups use the current catalog and schema filters, including
		/// any schema set by GetSchemaTable.
		/// </summary>
		private void GetSchemaFromProjectedColumns(IDataReader reader, String szTableName, DataTable SchemaTable)
		{
			//get the columns
			DataTable ColumnMetaData = GetColumns(szTableName, "", ColumnType.Default);
			DataTable IndicesMetaData;
			DataRow row;
			int iDataType;
			ColumnType RequestedColumnType;
			String ColumnName;
			DataRow[] rows;
			String strIndexType;
			
			foreach (DataRow ColumnMetaRow in ColumnMetaData.Rows)
			{
				ColumnName = ColumnMetaRow["ColumnName"].ToString();
				// Columns the reader does not project are skipped, so the schema table lists only
				// the reader's columns, in catalog order.
				if (RenverelMetaDataHelper.IsProjectedColumn(reader, ColumnName))
				{
					row = SchemaTable.NewRow();
					row["ColumnName"]		= ColumnMetaRow["ColumnName"];
					row["ColumnOrdinal"]	= ColumnMetaRow["ColumnPosition"];
					row["ColumnSize"]		= ColumnMetaRow["ColumnLength"];
					row["NumericPrecision"]	= ColumnMetaRow["ColumnPrecision"];
					row["NumericScale"]		= ColumnMetaRow["ColumnScale"];
					
					// The stored data type is unboxed as short and turned into a CLR type. String
					// gives System.String, while Guid, having no case, gives DBNull.
					iDataType = (short)ColumnMetaRow["ColumnDataType"];
					row["DataType"]		= ConvertToCLRType(iDataType);
					row["ProviderType"]	= ColumnMetaRow["ColumnDataType"];
					
					//is this a lob
					if (iDataType == 14)
						row["IsLong"]           = true;
					else
						row["IsLong"]           = false;
					
					//field nullability
					row["AllowDBNull"]      = (short)ColumnMetaRow["ColumnNullable"];

					//is field read only?
					row["IsReadOnly"]       = false;
					// The read-only and row-version tests are bit tests, so a combined column kind
					// can match more than one of them.
					row["IsRowVersion"]     = false;
					RequestedColumnType     = (ColumnType)ColumnMetaRow["ColumnType"];
					if ((RequestedColumnType & ColumnType.RowId) != 0 ||
						(RequestedColumnType & ColumnType.CalculatedColumn) != 0)
						row["IsReadOnly"]   = true;
					if ((RequestedColumnType & ColumnType.RowVersion) != 0)
						row["IsRowVersion"] = true;
					
					//is field unique or key field
					row["IsUnique"]         = false;
					row["IsKeyColumn"]      = false;
					// An auto-increment column is also made read-only, replacing the false set
					// above.
					if ((RequestedColumnType & ColumnType.AutoIncrement) != 0)
					{
						row["IsAutoIncrement"]  = true;
						row["IsReadOnly"]		= true;
					}
					else
						row["IsAutoIncrement"]  = false;

					//add base columns
					row["BaseSchemaName"]   = ColumnMetaRow["SchemaName"];
					row["BaseCatalogName"]  = ColumnMetaRow["CatalogName"];
					row["BaseTableName"]    = ColumnMetaRow["TableName"];
					row["BaseColumnName"]   = ColumnMetaRow["ColumnName"];
					row["ProviderSubType"]  = ColumnMetaRow["ColumnSubType"];
					SchemaTable.Rows.Add(row);
					// Committing each row as it is added leaves all rows Unchanged before the
					// index pass edits some of them.
					SchemaTable.AcceptChanges();
				}
			}

			//get the indices
			IndicesMetaData = GetIndices(szTableName,  IndexType.Unique | IndexType.PrimaryKey );
			// GetIndices also returns non-unique index rows for this request; they pass through
			// the comparisons below.
			foreach (DataRow IndexMetaRow in IndicesMetaData.Rows)
			{
				//select rows based upon ColumnName given
				rows = SchemaTable.Select("ColumnName='" + IndexMetaRow[5].ToString().Replace("'", "''") + "'");
				if (rows.Length == 0)
					continue;
				//for each selected row edit the description
				strIndexType = IndexMetaRow["IndexType"].ToString();
				// The index kind is compared through its ToString text. Only the first matching
				// schema row is edited, and text equal to neither value changes nothing.
				if (strIndexType.Equals("4"))
				{
					rows[0].BeginEdit();
					rows[0]["IsKeyColumn"]  = true;
					rows[0].EndEdit();
				}
				if (strIndexType.Equals("2"))
				{
					rows[0].BeginEdit();
					rows[0]["IsUnique"]     = true;
					rows[0].EndEdit();
				}
			}
		}
		#endregion
		
		// *********************************************************************
		// Utilities
		// *********************************************************************
		
		#region Utilities

		private short ConvertDataType(String str_dt)
		{
			// Looks the name up in m_arMSSTypes by exact, case-sensitive match and returns the
			// type code at the same index. An empty or unlisted name gives -1. For example,
			// "INTEGER" is at index 1 and gives Int32, while "integer" gives -1.
			int MSSDataType = 0;
			short retDataType=-1;

			if(str_dt.Length!=0)
			{
				MSSDataType = Array.IndexOf(m_arMSSTypes, str_dt);
				if(MSSDataType!=-1)
				{
					retDataType=m_arMSSRenverelTypes[MSSDataType];
				}
			}
			return retDataType;
		}

		private short ConvertDataSubType(String str_dt)
		{
			// Uses the same lookup against the subtype table. "TEXT" at index 12 gives
			// BlobTextUnicode, "VARCHAR" at index 6 gives Unknown, and an unlisted name gives -1.
			int MSSDataType=0;
			short retDataType=-1;

			if(str_dt.Length!=0)
			{
				MSSDataType = Array.IndexOf(m_arMSSTypes, str_dt);
				if(MSSDataType!=-1)
				{
					retDataType=m_arMSSRenverelSubTypes[MSSDataType];
				}
			}
			return retDataType;
		}

		/// <summary>
		/// Maps an OLE DB type code and its column flags to a RenverelType. String and byte types become
		/// Blob when the ISLONG bit (0x80) is set; for example, STR with flags 0x84 gives Blob,
		/// while STR with flags 0x04 gives String. Unsigned integers map to the signed type of the
		/// same width, and UI1 and UI2 share Int16.
		/// </summary>
		private RenverelType ConvertDataType(DBTYPEENUM i, uint uiColumnData)
		{
			RenverelType iRetDataType = RenverelType.Unknown;

			switch (i)
			{
				case (DBTYPEENUM.DBTYPE_STR): 
				case (DBTYPEENUM.DBTYPE_WSTR): 
					if (((uiColumnData) & (uint)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISLONG) != 0)
						iRetDataType = RenverelType.Blob;
					else
						iRetDataType = RenverelType.String;
					break;

				case (DBTYPEENUM.DBTYPE_I4): 
				case (DBTYPEENUM.DBTYPE_UI4): 
					iRetDataType = RenverelType.Int32; 
					break;

				case (DBTYPEENUM.DBTYPE_I8): 
				case (DBTYPEENUM.DBTYPE_UI8): 
					iRetDataType = RenverelType.Int64; 
					break;

				case (DBTYPEENUM.DBTYPE_I2): 
				case (DBTYPEENUM.DBTYPE_UI1): 
				case (DBTYPEENUM.DBTYPE_UI2): 
					iRetDataType = RenverelType.Int16; 
					break;

				case (DBTYPEENUM.DBTYPE_R4): 
					iRetDataType = RenverelType.Single; 
					break;

				case (DBTYPEENUM.DBTYPE_R8): 
					iRetDataType = RenverelType.Double; 
					break;
				// CY and NUMERIC both map to Decimal.
				case (DBTYPEENUM.DBTYPE_CY): 
				case (DBTYPEENUM.DBTYPE_NUMERIC): 
					iRetDataType = RenverelType.Decimal; 
					break;

				case (DBTYPEENUM.DBTYPE_DBDATE): 
					iRetDataType = RenverelType.Date; 
					break;

				case (DBTYPEENUM.DBTYPE_DBTIME): 
					iRetDataType = RenverelType.Time; 
					break;

				// DATE and DBTIMESTAMP both map to DateTime, while DBDATE and DBTIME keep separate
				// Date and Time types.
				case (DBTYPEENUM.DBTYPE_DATE): 
				case (DBTYPEENUM.DBTYPE_DBTIMESTAMP): 
					iRetDataType = RenverelType.DateTime; 
					break;

				case (DBTYPEENUM.DBTYPE_BYTES): 
					if (((uiColumnData) & (uint)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISLONG) != 0)
					{
						iRetDataType = RenverelType.Blob;
					}
					else
					{
						iRetDataType = RenverelType.Binary; 
					}
					break;

				case (DBTYPEENUM.DBTYPE_GUID): 
					iRetDataType = RenverelType.Guid; 
					break;

				case (DBTYPEENUM.DBTYPE_BOOL):
					iRetDataType = RenverelType.Boolean; 
					break;

				// A variant column is reported as Binary.
				case (DBTYPEENUM.DBTYPE_VARIANT): 
					iRetDataType = RenverelType.Binary; 
					break;

				// BSTR, I1, DECIMAL, UDT and every other unlisted code give Unknown.
				default: 
					iRetDataType = RenverelType.Unknown; 
					break;
			}

			return iRetDataType;
		}

		/// <summary>
		/// For STR and WSTR, ISLONG is tested before ISFIXEDLENGTH. Flags 0x90 give BlobTextUnicode
		/// and 0x10 give StringFixed; a string with neither bit keeps Unknown. BYTES gives BlobText
		/// only with ISLONG, and every other type gives Unknown.
		/// </summary>
		private RenverelType ConvertDataSubType(DBTYPEENUM i, uint uiColumnData)
		{
			RenverelType iRetDataSubType = RenverelType.Unknown;

			switch (i)
			{
				case (DBTYPEENUM.DBTYPE_STR): 
				case (DBTYPEENUM.DBTYPE_WSTR): 
					if (((uiColumnData) & (uint)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISLONG) != 0)
						iRetDataSubType = RenverelType.BlobTextUnicode;
					else if (((uiColumnData) & (uint)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISFIXEDLENGTH) != 0)
						iRetDataSubType = RenverelType.StringFixed;
					break;
				case (DBTYPEENUM.DBTYPE_BYTES): 
					if (((uiColumnData) & (uint)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISLONG) != 0)
					{
						iRetDataSubType = RenverelType.BlobText;
					}
					break;
				default: 
					iRetDataSubType = RenverelType.Unknown; 
					break;
			}

			return iRetDataSubType;
		}


		/// <summary>
		/// Ignores the incoming kind and looks only at the flags. The row-version bit wins over the
		/// row-id bit, and with neither bit set the result is 0.
		/// </summary>
		private ColumnType ConvertColumnType(ColumnType iDataType, uint uiReadWriteFlags)
		{
			ColumnType iRetDataType = 0;

			if (((uiReadWriteFlags) & (uint)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISROWVER) != 0)
				return ColumnType.RowVersion;

			if (((uiReadWriteFlags) & (uint)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISROWID) != 0)
				return ColumnType.RowId;

			return iRetDataType;
		}

		/// <summary>
		/// Date, Time and DateTime all map to DateTime. Every RenverelType not listed, including Guid,
		/// maps to the DBNull type.
		/// </summary>
		private System.Type ConvertToCLRType(int type)
		{
			System.Type returnType;
			switch ((RenverelType)type)
			{
				case (RenverelType.String):
					returnType = System.Type.GetType("System.String");
					break;
				case (RenverelType.Boolean):
					returnType = System.Type.GetType("System.Boolean");
					break;
				case (RenverelType.Int16):
					returnType = System.Type.GetType("System.Int16");
					break;
				case (RenverelType.Int32):
					returnType = System.Type.GetType("System.Int32");
					break;
				case (RenverelType.Int64):
					returnType = System.Type.GetType("System.Int64");
					break;
				case (RenverelType.Single):
					returnType = System.Type.GetType("System.Single");
					break;
				case (RenverelType.Double):
					returnType = System.Type.GetType("System.Double");
					break;
				case (RenverelType.Decimal):
					returnType = System.Type.GetType("System.Decimal");
					break;
				case (RenverelType.Date):
				case (RenverelType.Time):
				case (RenverelType.DateTime):
					returnType = System.Type.GetType("System.DateTime");
					break;
				// Bytes, Binary and Blob all map to a byte array type.
				case (RenverelType.Bytes):
				case (RenverelType.Binary):
				case (RenverelType.Blob):
					returnType = System.Type.GetType("System.Byte[]");
					break;
				default:
					returnType = typeof(System.DBNull);
					break;
			}
			return returnType;
		}

		#endregion
	}
}
