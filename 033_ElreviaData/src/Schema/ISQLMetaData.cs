/*
 * Defines the terms for catalog lookups: enums for object kinds, for table, procedure, column and
 * index categories, and for property keys, plus the ISQLMetaData contract. Its lookup methods take
 * a name and one of these enums and return a DataTable. SetProperty and GetProperty read and write
 * settings keyed by MetaDataProps values, passed as untyped objects.
 */
namespace Elrevia.Data.Schema
{
	using Elrevia.Data.Common;
	using System;
	using System.Data;

	/// <summary>
	/// Logical object Enum
	/// </summary>
	public enum ObjectType
	{
		Unknown = 0,
		Database = 1,
		DataType = 2,
		Table = 3,
		View = 4,
		Synonym = 5,
		Procedure = 6,
		User = 7,
		Role = 8,
		UDT = 9,
		Package = 10,
		Check = 11,
		Foreign = 12,
		Logical = 13,
		AllSynonyms = 14
	}

	/// <summary>
	/// Each member is a distinct power of two, so callers can OR them: Table | View is 3 and asks
	/// for both kinds at once.
	/// </summary>
	[Flags]
	public enum TableType 
	{
		Table = 1,
		View = 2,
		SystemTable = 4,
		Synonym = 8,
		TempTable = 0x10,
		Local = 0x20,
		Dba = 0x40,
		Snapshot = 0x80
	}

	[Flags]
	public enum SqlCommandTypes 
	{
		Select = 1,
		Insert = 2,
		Update = 4,
		Delete = 8
	}

	/// <summary>
	/// Base, AutoIncrement and DefaultValue are aliases holding the same numbers as Unknown (0),
	/// AutoIncr (4) and Default (8), so they compare equal. Because Unknown and Base are 0, HasFlag
	/// with either is true for any value.
	/// </summary>
	[Flags]
	public enum ColumnType 
	{
		Unknown = 0,
		RowId = 1,
		RowVersion = 2,
		AutoIncr = 4,
		Default = 8,
		ReadOnly = 0x10,
		CalculatedColumn = 0x20,
		Base = Unknown,
		AutoIncrement = AutoIncr,
		DefaultValue = Default
	}

	/// <summary>
	/// Without explicit values these number 0 to 5 in declared order, so reordering them changes
	/// the numbers they stand for.
	/// </summary>
	public enum ColumnListType
	{
		NameOnly,
		ParamName,
		NameEqParam,
		NameEqOldParam,
		ParamQuestion,
		NameEqQuestion
	}

	[Flags]
	public enum ProcedureType 
	{
		Procedure = 1,
		Function = 2,
		Package = 4,
		SysProcedure = 8,
		Synonym = 0x10
	}

	[Flags]
	public enum IndexType 
	{
		/// <summary>
		/// Undefined is 0 and means no flag is set; the other members are powers of two that can be
		/// ORed.
		/// </summary>
		Undefined = 0,
		NonUnique = 1,
		Unique = 2,
		PrimaryKey = 4,
		// The name the persistence layer asks for a table's primary-key index by
		Primary = PrimaryKey
	}
	
	//Meta data properties
	public enum MetaDataProps
	{
		CatalogName = 0,
		SchemaName = 1,
		DatabaseName	= 2,
		DatabaseVersion = 3	,
		TransactionIsoLevel = 4	,
		SupportsTransaction = 5	,
		MaxObjectNameLength	 = 6,
		MaxColumnsInTable = 7	,
		MaxColumnsInSelect = 8,	
		MaxRowSize = 9	,
		MaxSQLLength = 10	,
		ObjectQuoteChar = 11	,
		SQLEscapeChar = 12,
		ProcSupportsCursor = 13,
		/// <summary>
		/// ProcSupportsCursor (13) and ProcSupportsCursors (14) are separate keys, as are
		/// SupportsTransaction (5) and SupportsTransactions (15).
		/// </summary>
		ProcSupportsCursors = 14,
		SupportsTransactions = 15,	
		PackageName = 16,
		ObjectName = 17,
		QualifiedName = 18,
		QuotedObjectName = 19,
		QuoteObjects = 20,
		ObjectQuoteSuffix = 21,
		/// <summary>
		/// From here on the numbers are implicit and continue from 21, so SetCurrentSchema is 22
		/// and CurrentSchema is 23; adding or removing a member above shifts every later value.
		/// </summary>
		SetCurrentSchema,
		CurrentSchema,
		SchemaSupportEnabled,
		UpdateTablesInNative,
		CatalogOrSchemaQueryPredicate,
		AttachDBTimeout,
		AutoIncservertype,
		AutoIncservertype2,
		AutoIncservertype4,
		ColQuote,
		EndColQuote,
		Quote,
		CommandText,
		CommandTimeout,
		ConnectionString,
		LongConnectionString,
		FormedSql,
		LockTimeout,
		LongStringsAsDataReader,
		OpenTimeout,
		PacketSize,
		ReadOnly,
		SelectString,
		StoredProcName,
		UserName,
		Password,
		AdminUser,
		AdminPassword,
		IdentifierQuoteChar,
		QuotedIdentifierPrefix,
		MaxIndexes,
		MaxQueries,
		MaxRecords,
		MetaDataOpen,
		QueryCatalog,
		QueryQualifiedName,
		QuerySchema,
		QueryString,
		QueryTableName,
		RowSetSize,
		SelectLimit,
		SupportsOwner,
		SupportsQualifier,
		SupportsSubQueries,
		UseCurrentMetaData,
		ConnectionTimeout,
		CurrentUserName,
		EnableSSL,
		IdQuotePrefix,
		IdQuoteSuffix,
		IdentifierQuoteString,
		IsGlobalTransaction,
		IsReadOnly,
		IsTransactionMode,
		IsUserDefined,
		MaxPacketSize,
		MinPacketSize,
		MaxPoolSize,
		MinPoolSize,
		ProcName,
		TableName,
		CONN_QUOTE_OBJECT,
		Locale,
		META_ACTSTAT,
		META_CREATEOWNER,
		META_HAS_OBJECTNAME,
		META_HAS_OWNER,
		META_HAS_QUALIFIER,
		META_IDENTIFIER_QUOTECHAR,
		META_INCLUDE_DESCRIPTION,
		META_KEYSETLVEL,
		META_MAXINDEXCOLS,
		META_METADATATRACKING,
		META_OBJNAME,
		META_OBJOWNER,
		META_PARAMMRKR,
		META_QUOTESTR,
		META_SORTBYINDEX,
		META_USE_FAST_MODE
	}
	
	/// <summary>
	/// Enum to pass in GetSchema on the ISQLMetaData object
	/// </summary>
	public enum MetaDataType
	{
		Tables,
		Columns,
		Procedures,
		ProcedureColumns,
		Indices,
		PrimaryKeys
	}
	
	/// <summary>
	/// The ISQLMetaData Object
	/// </summary>
	public interface ISQLMetaData
	{
		//return datatable with required metadata
		DataTable	GetObjectList( ObjectType eObj);

		DataTable	GetTables(string szTableName,
					TableType eTable);
		
		DataTable	GetProcedures(	string szProcName,
						ProcedureType eProc);

		//returns a resultset for a given table name.  Though the resultset
		//does not need to be compliant with a system call.
		DataTable	GetColumns( string szTableName,
					string szColumnName,
					ColumnType eCol);
			
		DataTable	GetProcedureParams(string szProcName,
					string szParamName);
		

		DataTable	GetIndices (string szTableName,
					IndexType uIndexType);

		//to query the data source/ get meta info
DataTable GetSchemaTable( IDataReader reader, IDbCommand command);


		/// <summary>
		/// Values travel as Object, so the caller must know the type each key expects; GetProperty
		/// returns the result through its out parameter.
		/// </summary>
		void SetProperty(MetaDataProps eMetaProp,
												 Object Value);
		void GetProperty(MetaDataProps eMetaProp,
			out Object Value);
	}
}
