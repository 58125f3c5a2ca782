/*
 * Reads metadata about an Access database through schema cursors and turns it into framework
 * DataTables: tables, columns, indices, procedures and procedure parameters, plus an ADO.NET
 * schema table for a data reader. Catalog and schema names given through SetProperty are kept in
 * fields and passed to every GetSchema call, so they must be set before the list methods are
 * called. Each list method takes a new command from the stored connection, runs one or more schema
 * queries, and reads cursor rows by ordinal into DataRows numbered through RecNo. It then releases
 * the cursor and the command. Private helpers translate OLE DB type codes and column flags into
 * RenverelType values, column kinds and .NET types, and GetSchemaTable chains GetColumns and
 * GetIndices through BuildSchemaTable. GetProperty also derives an unquoted and a bracketed form
 * of the stored command text on request.
 */
using System;
using System.Text;
using System.Data;
using Elrevia.Data;
using Elrevia.Data.Common;
using Elrevia.Data.Schema;


namespace Elrevia.Data.MSAccess
{
  /// <summary>
  /// Implements ISQLMetaData; all state is held per instance, and only the constructor resets it,
  /// through InitData.
  /// </summary>
  public class MSAMetaData : ISQLMetaData
  {
    /// <summary>
    /// Catalog and schema names are passed unchanged to every GetSchema call in the list methods;
    /// if neither is set, the command receives the empty strings that InitData puts here.
    /// </summary>
    private string m_sCatName;
    private string m_sSchemaName;
    /// <summary>
    /// Object name stored and returned through the property calls; the list methods take their own
    /// name arguments instead of reading it.
    /// </summary>
    private string m_sName;
    private string m_sUid;
    private RenverelIsolation m_iIsolation;
    private bool m_bReadOnly;
    private int m_nPacketSize;
    private int m_nLockTimeout;
    private int m_nConnectTimeout;
    private int m_nAttachDBTimeout;
    private int m_nCommandTimeout;
    /// <summary>
    /// Opening identifier quote; GetProperty pairs it with a fixed closing ']' for EndColQuote, so
    /// changing one without the other mismatches quoted names.
    /// </summary>
    private string m_sQuotedIdentifier;
    private string m_sSelectString;
    private bool m_bAutoIncField;
    private bool m_bAutoIncField2;
    private bool m_bAutoIncField4;
    private string m_connectionString;
    /// <summary>
    /// Raw command text from SetProperty; GetProperty derives StoredProcName and FormedSql from it
    /// each time they are requested.
    /// </summary>
    private string m_sSqlCommandText;
    /// <summary>
    /// These hold the last derived values and are rebuilt on every GetProperty request for them,
    /// never read back as a cache.
    /// </summary>
    private string m_sStoredProcName;
    private string m_sFormedSql;
    private bool m_bLongStringsAsDataReader;
    /// <summary>
    /// Source of a new command for every metadata query; the constructor stores it as given.
    /// </summary>
    private MSAConnection m_conn;

    /// <summary>
    /// Puts every setting back to its default: empty names and texts, zero timeouts, Unspecified
    /// isolation, false flags and '[' as the column quote. It does not touch m_conn, which the
    /// constructor sets before calling it.
    /// </summary>
    private void InitData()
    {
      m_sCatName = "";
      m_sSchemaName = "";
      m_sName = "";
      m_sUid = "";
      m_iIsolation = RenverelIsolation.Unspecified;
      m_bReadOnly = false;
      m_nPacketSize = 0;
      m_nLockTimeout = 0;
      m_nConnectTimeout = 0;
      m_nAttachDBTimeout = 0;
      m_nCommandTimeout = 0;
      m_sQuotedIdentifier = "[";
      m_sSelectString = "";
      m_bAutoIncField = false;
      m_bAutoIncField2 = false;
      m_bAutoIncField4 = false;
      m_connectionString = "";
      m_sSqlCommandText = "";
      m_sStoredProcName = "";
      m_sFormedSql = "";
      m_bLongStringsAsDataReader = false;
    }

    //DBTYPE_BYTES      128      A binary value
    //DBTYPE_STR        129      A null-terminated character string(multi-byte character set(MBCS), ANSI or single-byte character set)
    //DBTYPE_WSTR       130      A null-terminated Unicode character string
    //DBTYPE_NUMERIC    131      An exact numeric value with a fixed precision and scale
    //DBTYPE_UDT        132      An SQL fixed- or variable-length BYTE stream value that maps to a Java language class
    //DBTYPE_DBDATE     133      A date value in a yyyymmdd format
    //DBTYPE_DBTIME     134      A time value in an hhmmss format
    //DBTYPE_DBTIMESTAMP135      A date/time stamp in a yyyymmddhhmmss format.

    //List of all Provider type strings.
    private static string[] m_pszMSAProvTypes =
    {
      "SMALLINT", "INTEGER", "BIGINT", "REAL", "DOUBLE", 
      "CHAR", "VARCHAR", "DATETIME", "DATE", "TIME", 
      "NUMERIC", "IMAGE", "TEXT", "NTEXT", "BINARY", 
      "VARBINARY", "VARIANT", "UNIQUEIDENTIFIER", "BIT"
    };

    //Array of SQL data types from the RenverelType, 
    //where position of each value is corelated to 
    //the list m_pszMSAProvTypes.
    private static short[] m_psMSAType =
    {
      (short)RenverelType.Int16,
      (short)RenverelType.Int32,
      (short)RenverelType.Int64,
      (short)RenverelType.Single,
      (short)RenverelType.Double,
      (short)RenverelType.String,
      (short)RenverelType.String,
      (short)RenverelType.DateTime,
      (short)RenverelType.Date,
      (short)RenverelType.Time,
      (short)RenverelType.Decimal,
      (short)RenverelType.Blob,
      (short)RenverelType.Blob,
      (short)RenverelType.Blob,
      (short)RenverelType.VarBytes,
      (short)RenverelType.VarBytes,
      (short)RenverelType.VarBytes,
      (short)RenverelType.Guid,
      (short)RenverelType.Boolean

    };

    /// <summary>
    /// m_pszMSAProvTypes, m_psMSAType and this array are parallel: the index of a provider type
    /// name selects both its RenverelType and its subtype, so all three must keep the same 19
    /// entries in the same order. For example TEXT sits at index 12, giving Blob with subtype
    /// BlobText, and CHAR at index 5 gives String with StringFixed.
    /// </summary>
    private static short[] m_psMSASubType =
    {
      (short)RenverelType.Unknown,
      (short)RenverelType.Unknown,
      (short)RenverelType.Unknown,
      (short)RenverelType.Unknown,
      (short)RenverelType.Unknown,
      (short)RenverelType.StringFixed,
      (short)RenverelType.Unknown,
      (short)RenverelType.Unknown,
      (short)RenverelType.Unknown,
      (short)RenverelType.Unknown,
      (short)RenverelType.Unknown,
      (short)RenverelType.stBinary,
      (short)RenverelType.BlobText,
      (short)RenverelType.BlobText,
      (short)RenverelType.Unknown,
      (short)RenverelType.Unknown,
      (short)RenverelType.Unknown,
      (short)RenverelType.Unknown,
      (short)RenverelType.Unknown
    };
    
    /// <summary>
    /// The connection is kept for later GetSQLCommand calls, and InitData runs after it so every
    /// setting starts from its default.
    /// </summary>
    public MSAMetaData(MSAConnection conn)
    {
      m_conn = conn;
      InitData();
    }
 
    /// <summary>
    /// Stores one setting; catalog and schema names set here apply to every later list call until
    /// changed. Values are cast directly, so a value of the wrong type throws InvalidCastException,
    /// and null throws for the isolation level and the boolean flag because those are unboxed.
    /// Properties without a case here are ignored without error.
    /// </summary>
    public void SetProperty(MetaDataProps eMetaProp, object Value)
    {
      switch (eMetaProp)
      {
        case MetaDataProps.CatalogName:
          m_sCatName = ((string)Value);
          break;
        case MetaDataProps.SchemaName:
          // A null schema name is ignored and the previous name kept, whereas a null catalog or
          // object name is stored as null.
          if (null != Value)
          {
            m_sSchemaName = ((string)Value);
          }
          break;
        case MetaDataProps.ObjectName:
          m_sName = ((string)Value);
          break;
        case MetaDataProps.TransactionIsoLevel:
          m_iIsolation = ((RenverelIsolation)Value);
          break;
        case MetaDataProps.ConnectionString:
          m_connectionString = ((string)Value);
          break;
        case MetaDataProps.CommandText:
          m_sSqlCommandText = ((string)Value);
          break;
        case MetaDataProps.LongStringsAsDataReader:
          m_bLongStringsAsDataReader = ((bool)Value);
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Returns a stored setting, a constant, or a value derived from the command text; properties
    /// without a case give null.
    /// </summary>
    public void GetProperty(MetaDataProps eMetaProp, out object Value)
    {
      switch (eMetaProp)
      {
        case MetaDataProps.CatalogName://Returns CatName passed in Meta Data call.
          Value = m_sCatName;
          break;
        case MetaDataProps.SchemaName://Returns Owner Name passed in Meta Data call.
          Value = m_sSchemaName;
          break;
        case MetaDataProps.ObjectName://Returns Object Name passed in Meta Data call.
          Value = m_sName;
          break;
        case MetaDataProps.UserName:
          Value = m_sUid;
          break;
        case MetaDataProps.TransactionIsoLevel://Returns the default isolation level.
          Value = m_iIsolation;
          break;
        case MetaDataProps.ReadOnly:
          Value = m_bReadOnly;
          break;
        case MetaDataProps.PacketSize://Returns PacketSize passed in
          // the connection string.
          Value = m_nPacketSize;
          break;
        case MetaDataProps.LockTimeout://Returns LockTimeout passed in
          // the connection string.
          Value = m_nLockTimeout;
          break;
        case MetaDataProps.OpenTimeout://Returns ConnectinTimeout passed in
          // the connection string.
          Value = m_nConnectTimeout;
          break;
        case MetaDataProps.AttachDBTimeout://Returns AttachDBTimetout passed in
          // the connection string.
          Value = m_nAttachDBTimeout;
          break;
        case MetaDataProps.CommandTimeout://Returns CommandTimeout passed in
          // the connection string.
          Value = m_nCommandTimeout;
          break;
        case MetaDataProps.ColQuote:
          Value = m_sQuotedIdentifier;
          break;
        case MetaDataProps.EndColQuote:
          // The closing quote is fixed rather than stored, matching the '[' that InitData puts in
          // m_sQuotedIdentifier.
          Value = "]";
          break;
        case MetaDataProps.LongStringsAsDataReader:
          Value = m_bLongStringsAsDataReader;
          break;
        case MetaDataProps.SelectString:
          Value = m_sSelectString;
          break;
        case MetaDataProps.AutoIncservertype:
          Value = m_bAutoIncField;
          break;
        case MetaDataProps.AutoIncservertype2: 
          Value = m_bAutoIncField2;
          break;
        case MetaDataProps.AutoIncservertype4: 
          Value = m_bAutoIncField4;
          break;
        case MetaDataProps.ConnectionString:
          Value = m_connectionString;
          break;
        case MetaDataProps.CommandText:
          Value = m_sSqlCommandText;
          break;
        case MetaDataProps.StoredProcName:
          // Strips double quotes from both ends of the command text only, leaving inner quotes
          // alone: MyProc wrapped in double quotes becomes MyProc, and an empty command text gives
          // an empty name.
          string szProcQuote = "\"";
          m_sStoredProcName = "";
          StringBuilder sbProcName = new StringBuilder();
          string szProcName = "";
          if( m_sSqlCommandText.Length > 0 )
          {
            szProcName = m_sSqlCommandText.Trim( szProcQuote.ToCharArray() );
            sbProcName.Append( szProcName );
          }
          m_sStoredProcName = sbProcName.ToString();
          Value = m_sStoredProcName;
          break;
        case MetaDataProps.FormedSql:
          // Trims double quotes the same way and wraps what is left in square brackets, so Orders
          // in double quotes becomes [Orders]; an empty command text gives an empty string with no
          // brackets.
          string szSqlQuote = "\"";
          m_sFormedSql = "";
          StringBuilder sb = new StringBuilder();
          string szSql = "";
          if( m_sSqlCommandText.Length > 0 )
          {
            szSql = m_sSqlCommandText.Trim( szSqlQuote.ToCharArray() );
            sb.Append( "[" );
            sb.Append( szSql );
            sb.Append( "]" );
          }
          m_sFormedSql = sb.ToString();
          Value = m_sFormedSql;
          break;
        default:
          Value = null;
          break;
      }
    }

    //GetObjectList retrieves the list of objects available in a database.
    public DataTable GetObjectList(ObjectType eObj)
    {
      // NOTE: This function is obsoleted, so, throw an exception.
      throw new RenverelException(RenverelResources.GetString("GetObjectList"));
    }

    //GetTables retrieves a list of tables available
    //Passed:
    //  CatName  
    //  OwnerName
    //  TableName - Supports *, ?, and similar wildcard characters
    // Returns:
    //  RecNo (unique per order returned)
    //  CatalogName
    //  SchemaName
    //  TableName
    //  TableType
    public DataTable GetTables(string szTableName, TableType eTable)
    {
      // Runs one schema query per requested kind, in the fixed order table, view, system table,
      // synonym, and appends all results to one DataTable. RecNo keeps counting across the passes,
      // so with 3 tables and 2 views the views get RecNo 4 and 5. Bits of eTable other than these
      // four start no query.
      string constraint = "";
      int hr = 0;
      ISQLCursor pSQLCursor;
      DataRow dr;
      DataTable pTable = RenverelMetaDataHelper.CreateTableTable();
      // One command serves all four passes and is released only after the last one.
      MSACommand pSQLCommand = (MSACommand)m_conn.GetSQLCommand();
      int nRecCount = 0;

      // Each pass runs only if its bit is set in eTable, so Table | View gives two queries and two
      // groups of rows.
      if (( (int)eTable & (int)TableType.Table) != 0)
      {
        // The constraint argument stays empty, and the single kind value passed last narrows the
        // cursor to that kind of object.
        hr = pSQLCommand.GetSchema(MetaDataType.Tables, m_sCatName, m_sSchemaName, szTableName, constraint,  (int)TableType.Table, out pSQLCursor );
        if (hr == RenverelErrorCode.RENVEREL_SOK)
        {
          MSACursor cursor = (MSACursor)pSQLCursor;
          // Ordinals 1 to 4 of each cursor row hold catalog, schema, name and type text; a nonzero
          // flag after a read leaves that column of the DataRow unset.
          while (cursor.Next() == RenverelErrorCode.RENVEREL_SOK)
          {
            nRecCount++;
            dr = pTable.NewRow();
            dr["RecNo"] = nRecCount;
            string szInfo = "";
            int nFlag = 0;
            
            // Every read result goes to RenverelCheck before the flag is looked at.
            hr = cursor.GetString(1,ref szInfo,ref nFlag);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nFlag == 0)
              dr["CatalogName"] = szInfo;

            hr = cursor.GetString(2, ref szInfo, ref nFlag);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nFlag == 0)
              dr["SchemaName"] = szInfo;
            
            hr = cursor.GetString(3, ref szInfo, ref nFlag);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nFlag == 0)
              dr["TableName"] = szInfo;
            
            hr = cursor.GetString(4, ref szInfo, ref nFlag);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            // The type text is compared case-sensitively against fixed strings; SYSTEM VIEW is
            // reported as View, and text matching none of them leaves TableType unset.
            if (nFlag == 0)
            {
              if (String.Compare(szInfo,"TABLE")==0)
                dr["TableType"] = (int)TableType.Table;
              if (String.Compare(szInfo,"VIEW")==0)
                dr["TableType"] = (int)TableType.View;
              if (String.Compare(szInfo,"SYSTEM VIEW")==0)
                dr["TableType"] = (int)TableType.View;
              if (String.Compare(szInfo,"SYSTEM TABLE")==0)
                dr["TableType"] = (int)TableType.SystemTable;
              if (String.Compare(szInfo,"SYNONYM")==0)
                dr["TableType"] = (int)TableType.Synonym;
              if (String.Compare(szInfo, "GLOBAL TEMPORARY") == 0)
                dr["TableType"] = (int)TableType.TempTable;
              if (String.Compare(szInfo, "LOCALL TEMPORARY") == 0)
                dr["TableType"] = (int)TableType.Local;
            }
            pTable.Rows.Add(dr);
          }
          // The cursor is released before the next pass opens its own.
          cursor.Release();
        }
        else
        {
          // A failing GetSchema code is handed to RenverelCheck together with the command, and
          // this pass adds no rows.
          RenverelErrorCode.RenverelCheck(pSQLCommand, hr);
        }
      }

      // The view pass reads the same four ordinals and applies the same type mapping as the table
      // pass; only the kind passed to GetSchema differs.
      if (( (int)eTable & (int)TableType.View ) != 0)
      {
        hr = pSQLCommand.GetSchema(MetaDataType.Tables, m_sCatName, m_sSchemaName, szTableName, constraint,  (int)TableType.View, out pSQLCursor );
        if (hr == RenverelErrorCode.RENVEREL_SOK)
        {
          MSACursor cursor = (MSACursor)pSQLCursor;
          while (cursor.Next() == RenverelErrorCode.RENVEREL_SOK)
          {
            nRecCount++;
            dr = pTable.NewRow();
            dr["RecNo"] = nRecCount;
            string szInfo = "";
            int nFlag = 0;
            
            hr = cursor.GetString(1,ref szInfo,ref nFlag);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nFlag == 0)
              dr["CatalogName"] = szInfo;

            hr = cursor.GetString(2, ref szInfo, ref nFlag);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nFlag == 0)
              dr["SchemaName"] = szInfo;
            
            hr = cursor.GetString(3, ref szInfo, ref nFlag);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nFlag == 0)
              dr["TableName"] = szInfo;
            
            hr = cursor.GetString(4, ref szInfo, ref nFlag);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nFlag == 0)
            {
              if (String.Compare(szInfo,"TABLE")==0)
                dr["TableType"] = (int)TableType.Table;
              if (String.Compare(szInfo,"VIEW")==0)
                dr["TableType"] = (int)TableType.View;
              if (String.Compare(szInfo,"SYSTEM VIEW")==0)
                dr["TableType"] = (int)TableType.View;
              if (String.Compare(szInfo,"SYSTEM TABLE")==0)
                dr["TableType"] = (int)TableType.SystemTable;
              if (String.Compare(szInfo,"SYNONYM")==0)
                dr["TableType"] = (int)TableType.Synonym;
              if (String.Compare(szInfo, "GLOBAL TEMPORARY") == 0)
                dr["TableType"] = (int)TableType.TempTable;
              if (String.Compare(szInfo, "LOCALL TEMPORARY") == 0)
                dr["TableType"] = (int)TableType.Local;
            }
            pTable.Rows.Add(dr);
          }
          cursor.Release();
        }
        else
        {
          RenverelErrorCode.RenverelCheck(pSQLCommand, hr);
        }
      }

      // The system table pass repeats the same reading with its own kind value, continuing the
      // shared RecNo count.
      if (( (int)eTable & (int)TableType.SystemTable ) != 0)
      {
        hr = pSQLCommand.GetSchema(MetaDataType.Tables, m_sCatName, m_sSchemaName, szTableName, constraint,  (int)TableType.SystemTable, out pSQLCursor );
        if (hr == RenverelErrorCode.RENVEREL_SOK)
        {
          MSACursor cursor = (MSACursor)pSQLCursor;
          while (cursor.Next() == RenverelErrorCode.RENVEREL_SOK)
          {
            nRecCount++;
            dr = pTable.NewRow();
            dr["RecNo"] = nRecCount;
            string szInfo = "";
            int nFlag = 0;
            
            hr = cursor.GetString(1,ref szInfo,ref nFlag);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nFlag == 0)
              dr["CatalogName"] = szInfo;

            hr = cursor.GetString(2, ref szInfo, ref nFlag);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nFlag == 0)
              dr["SchemaName"] = szInfo;
            
            hr = cursor.GetString(3, ref szInfo, ref nFlag);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nFlag == 0)
              dr["TableName"] = szInfo;
            
            hr = cursor.GetString(4, ref szInfo, ref nFlag);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nFlag == 0)
            {
              if (String.Compare(szInfo,"TABLE")==0)
                dr["TableType"] = (int)TableType.Table;
              if (String.Compare(szInfo,"VIEW")==0)
                dr["TableType"] = (int)TableType.View;
              if (String.Compare(szInfo,"SYSTEM VIEW")==0)
                dr["TableType"] = (int)TableType.View;
              if (String.Compare(szInfo,"SYSTEM TABLE")==0)
                dr["TableType"] = (int)TableType.SystemTable;
              if (String.Compare(szInfo,"SYNONYM")==0)
                dr["TableType"] = (int)TableType.Synonym;
              if (String.Compare(szInfo, "GLOBAL TEMPORARY") == 0)
                dr["TableType"] = (int)TableType.TempTable;
              if (String.Compare(szInfo, "LOCALL TEMPORARY") == 0)
                dr["TableType"] = (int)TableType.Local;
            }
            pTable.Rows.Add(dr);
          }
          cursor.Release();
        }
        else
        {
          RenverelErrorCode.RenverelCheck(pSQLCommand, hr);
        }
      }
      // The synonym pass is the last; afterwards the command is released and the collected table
      // returned, empty if no bit matched or no rows came back.
      if (( (int)eTable & (int)TableType.Synonym ) != 0)
      {
        hr = pSQLCommand.GetSchema(MetaDataType.Tables, m_sCatName, m_sSchemaName, szTableName, constraint,  (int)TableType.Synonym, out pSQLCursor );
        if (hr == RenverelErrorCode.RENVEREL_SOK)
        {
          MSACursor cursor = (MSACursor)pSQLCursor;
          while (cursor.Next() == RenverelErrorCode.RENVEREL_SOK)
          {
            nRecCount++;
            dr = pTable.NewRow();
            dr["RecNo"] = nRecCount;
            string szInfo = "";
            int nFlag = 0;
            
            hr = cursor.GetString(1,ref szInfo,ref nFlag);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nFlag == 0)
              dr["CatalogName"] = szInfo;

            hr = cursor.GetString(2, ref szInfo, ref nFlag);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nFlag == 0)
              dr["SchemaName"] = szInfo;
            
            hr = cursor.GetString(3, ref szInfo, ref nFlag);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nFlag == 0)
              dr["TableName"] = szInfo;
            
            hr = cursor.GetString(4, ref szInfo, ref nFlag);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nFlag == 0)
            {
              if (String.Compare(szInfo,"TABLE")==0)
                dr["TableType"] = (int)TableType.Table;
              if (String.Compare(szInfo,"VIEW")==0)
                dr["TableType"] = (int)TableType.View;
              if (String.Compare(szInfo,"SYSTEM VIEW")==0)
                dr["TableType"] = (int)TableType.View;
              if (String.Compare(szInfo,"SYSTEM TABLE")==0)
                dr["TableType"] = (int)TableType.SystemTable;
              if (String.Compare(szInfo,"SYNONYM")==0)
                dr["TableType"] = (int)TableType.Synonym;
              if (String.Compare(szInfo, "GLOBAL TEMPORARY") == 0)
                dr["TableType"] = (int)TableType.TempTable;
              if (String.Compare(szInfo, "LOCALL TEMPORARY") == 0)
                dr["TableType"] = (int)TableType.Local;
            }
            pTable.Rows.Add(dr);
          }
          cursor.Release();
        }
        else
        {
          RenverelErrorCode.RenverelCheck(pSQLCommand, hr);
        }
      }
      pSQLCommand.Release();
      return pTable;
    }

    //GetColumns retrieves a list of columns for the 
    //specified parameters using a table name.
    //Passed:
    //  CatName  
    //  OwnerName
    //  TableName - Supports *, ?, and similar wildcard characters
    //  ColumnName - Supports *, ?, and similar wildcard characters
    // Returns:
    //  CatalogName
    //  SchemaName
    //  TableName
    //  ColumnName
    //  ColumnType
    //  ColumnDataType
    //  ColumnTypeName
    //  ColumnSubType
    //  ColumnPrecision
    //  ColumnScale
    //  ColumnLength
    //  ColumnNullable
    //  ColumnPosition
    public DataTable GetColumns(string szTableName, string szColumnName, ColumnType eCol)
    {
      // Makes one Columns schema query with both name patterns and the requested column kind, then
      // fills one row per cursor row with RecNo counting from 1.
      int hr = 0;
      ISQLCursor pSQLCursor;
      DataTable pTable = RenverelMetaDataHelper.CreateColumnTable();
      MSACommand pSQLCommand = (MSACommand)m_conn.GetSQLCommand();
      hr = pSQLCommand.GetSchema(MetaDataType.Columns, m_sCatName, m_sSchemaName, szTableName, szColumnName,  (int)eCol, out pSQLCursor );

      if (hr == RenverelErrorCode.RENVEREL_SOK)
      {
        MSACursor cursor = (MSACursor)pSQLCursor;

        int nRecCount = 0;
        // Ordinals read per row: 1 to 4 names, 7 position, 12 type code, 10 column flags, 16
        // precision, 17 scale, 14 length and 11 nullability.
        while (cursor.Next() == RenverelErrorCode.RENVEREL_SOK)
        {
          DataRow dr = pTable.NewRow();
          dr["RecNo"] = ++nRecCount;
          int hr2;
          string szInfo = "";
          string szType = "";
          uint uiFlags = 0;
          int nFlag = 0;
          int nInfo = 0;
          short nShortType = 0;
          short nShortInfo = 0;
          short nPrecision = 0;
          short nScale = 0;
          short nIsNullable = 0;

          hr2 = cursor.GetString(1,ref szInfo,ref nFlag);
          RenverelErrorCode.RenverelCheck(cursor, hr2);
          if (nFlag == 0)
            dr["CatalogName"] = szInfo;

          hr2 = cursor.GetString(2, ref szInfo, ref nFlag);
          RenverelErrorCode.RenverelCheck(cursor, hr2);
          if (nFlag == 0)
            dr["SchemaName"] = szInfo;

          hr2 = cursor.GetString(3, ref szInfo, ref nFlag);
          RenverelErrorCode.RenverelCheck(cursor, hr2);
          if (nFlag == 0)
            dr["TableName"] = szInfo;

          hr2 = cursor.GetString(4, ref szInfo, ref nFlag);
          RenverelErrorCode.RenverelCheck(cursor, hr2);
          if (nFlag == 0)
            dr["ColumnName"] = szInfo;

          hr2 = cursor.GetShort(7, ref nShortInfo, ref nFlag);
          RenverelErrorCode.RenverelCheck(cursor, hr2);
          if (nFlag == 0)
            dr["ColumnPosition"] = nShortInfo;

          // ColumnType starts as Base so the row has a kind even when the type code or the flags
          // read as null.
          dr["ColumnType"] = ColumnType.Base;

          // Data type, subtype and column kind are set only when both the type code and the flags
          // are present, since all three depend on the flags. For example type code 130 with the
          // ISLONG bit 0x80 set gives Blob with subtype BlobText.
          hr2 = cursor.GetShort(12, ref nShortType, ref nFlag);
          RenverelErrorCode.RenverelCheck(cursor, hr2);
          if (nFlag == 0)
          {
            hr2 = cursor.GetLong(10, ref nInfo, ref nFlag);
            RenverelErrorCode.RenverelCheck(cursor, hr2);
            if (nFlag == 0)
            {
              uiFlags = (uint)nInfo;
              dr["ColumnDataType"] = RenverelTypeFromProviderType((DBTYPEENUM)nShortType, uiFlags);
              dr["ColumnSubType"] = RenverelSubTypeFromProviderType((DBTYPEENUM)nShortType, uiFlags);
              dr["ColumnType"] = RenverelColumnTypeFromProviderType((ColumnType)dr["ColumnType"], uiFlags);
            }
            dr["ColumnTypeName"] = szType;
          }

          hr2 = cursor.GetShort(16, ref nPrecision, ref nFlag);
          RenverelErrorCode.RenverelCheck(cursor, hr2);
          if (nFlag == 0)
            dr["ColumnPrecision"] = nPrecision;

          hr2 = cursor.GetShort(17, ref nScale, ref nFlag);
          RenverelErrorCode.RenverelCheck(cursor, hr2);
          if (nFlag == 0)
            dr["ColumnScale"] = nScale;

          // The length arrives as an int but is stored as a short; in the default unchecked
          // context a length above 32767 wraps, so 65535 would be stored as -1.
          hr2 = cursor.GetLong(14, ref nInfo, ref nFlag);
          RenverelErrorCode.RenverelCheck(cursor, hr2);
          if (nFlag == 0)
            dr["ColumnLength"] = (short)nInfo;

          // Only a value of exactly 1 counts as nullable; any other present value stores 0, and a
          // null flag leaves the column unset.
          hr2 = cursor.GetShort(11, ref nIsNullable, ref nFlag);
          RenverelErrorCode.RenverelCheck(cursor, hr2);
          if (nFlag == 0)
          {
            if (nIsNullable == 1)
            {
              dr["ColumnNullable"] = 1;
            }
            else
            {
              dr["ColumnNullable"] = 0;
            }
          }
          pTable.Rows.Add(dr);
        }
        cursor.Release();
      }
      else
      {
        // On a failing query the code goes to RenverelCheck, and the table is returned with no
        // rows if that call returns.
        RenverelErrorCode.RenverelCheck(pSQLCommand, hr);
      }
      pSQLCommand.Release();
    return pTable;
    }

    //GetIndices retrieves a list of indices with or without
    //the columns that make up the index.
    //Passed:
    //  CatName  
    //  OwnerName 
    //  TableName - Supports *, ?, and similar wildcard characters
    //  IndexType (flags: primary key, unique, non-unique)
    // Returns:
    //  CatalogName
    //  SchemaName
    //  TableName
    //  IndexName
    //  ColumnName
    //  ColumnPosition
    //  IndexType
    //  PKeyName
    //  SortOrder
    //  Filter
    public DataTable GetIndices(string szTableName, IndexType uIndexType)
    {
      // An empty table name becomes the wildcard %, so an empty argument lists indices of every
      // table; a null name throws on the Length check.
      int hr = 0;
      if (szTableName.Length == 0)
        szTableName = "%";
      ISQLCursor pSQLCursor, pColCursor;
      DataTable pTable = RenverelMetaDataHelper.CreateIndexTable();
      MSACommand pSQLCommand = (MSACommand)m_conn.GetSQLCommand();
      // RecNo is shared by the primary key pass and the index pass, so index rows number on from
      // the last key row.
      int nRecCount = 0;

      // Primary key rows come from a separate PrimaryKeys query with the column pattern %, and
      // each one is marked PrimaryKey.
      if (( (int)uIndexType & (int)IndexType.PrimaryKey ) != 0)
      {
        hr = pSQLCommand.GetSchema(MetaDataType.PrimaryKeys, m_sCatName, m_sSchemaName, szTableName, "%", (int)IndexType.PrimaryKey, out pSQLCursor );
        if (hr == RenverelErrorCode.RENVEREL_SOK)
        {
          MSACursor cursor = (MSACursor)pSQLCursor;
          DataRow dr;
          string szInfo = "";
          short nShortInfo = 0;
          int nInfo = 0;
          while (cursor.Next() == RenverelErrorCode.RENVEREL_SOK)
          {
            nRecCount++;
            dr = pTable.NewRow();
            dr["RecNo"] = nRecCount;

            // In the key cursor, ordinals 1 to 3 give the names, 4 the column, 7 its position in
            // the key and 8 the key name; nInfo serves as the null flag for every read.
            hr = cursor.GetString(1, ref szInfo, ref nInfo);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nInfo == 0)
              dr["CatalogName"] = szInfo;
            
            hr = cursor.GetString(2, ref szInfo, ref nInfo);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nInfo == 0)
              dr["SchemaName"] = szInfo;

            hr = cursor.GetString(3, ref szInfo, ref nInfo);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nInfo == 0)
              dr["TableName"] = szInfo;

            dr["IndexType"] = IndexType.PrimaryKey;

            hr = cursor.GetString(4, ref szInfo, ref nInfo);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nInfo == 0)
              dr["ColumnName"] = szInfo;

            hr = cursor.GetShort(7, ref nShortInfo, ref nInfo);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nInfo == 0)
              dr["ColumnPosition"] = nShortInfo;

            // An empty key name is treated like a null one and leaves PKeyName unset.
            hr = cursor.GetString(8, ref szInfo, ref nInfo);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if ((nInfo == 0)&&(szInfo.Length != 0))
              dr["PKeyName"] = szInfo;

            pTable.Rows.Add(dr);
          }
          cursor.Release();
        }
        else
        {
          RenverelErrorCode.RenverelCheck(pSQLCommand, hr);
        }
      }
      // The first command is released and a fresh one taken, so the index query runs on its own
      // command.
      pSQLCommand.Release();
      pSQLCommand = (MSACommand)m_conn.GetSQLCommand();
      // Either Unique or NonUnique starts one Indices query that asks for both kinds, and rows are
      // added without checking them against uIndexType.
      if (( (int)uIndexType & (int)IndexType.Unique ) != 0 || 
        ( (int)uIndexType & (int)IndexType.NonUnique ) != 0)
      {
        hr = pSQLCommand.GetSchema(MetaDataType.Indices, m_sCatName, m_sSchemaName, szTableName, "", (int)(IndexType.Unique | IndexType.NonUnique), out pColCursor );
        if (hr == RenverelErrorCode.RENVEREL_SOK) 
        {
          MSACursor cursor = (MSACursor)pColCursor;
          DataRow dr;
          string szInfo = "";
          short nShortInfo = 0;
          short nShortInfo2 = 0;
          int nInfo = 0;
          IndexType iType = IndexType.Undefined;

          while (cursor.Next() == RenverelErrorCode.RENVEREL_SOK)
          {
            nRecCount++;
            dr = pTable.NewRow();
            dr["RecNo"] = nRecCount;

            // In this cursor the names sit at different ordinals: 4 catalog, 5 schema, 3 table, 6
            // index, 18 column, 17 position, 8 uniqueness, 21 sort order and 24 filter.
            hr = cursor.GetString(4, ref szInfo, ref nInfo);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nInfo == 0)
              dr["CatalogName"] = szInfo;
            
            hr = cursor.GetString(5, ref szInfo, ref nInfo);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nInfo == 0)
              dr["SchemaName"] = szInfo;

            hr = cursor.GetString(3, ref szInfo, ref nInfo);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nInfo == 0)
              dr["TableName"] = szInfo;

            hr = cursor.GetString(6, ref szInfo, ref nInfo);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nInfo == 0)
              dr["IndexName"] = szInfo;

            hr = cursor.GetString(18, ref szInfo, ref nInfo);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nInfo == 0)
              dr["ColumnName"] = szInfo;

            hr = cursor.GetShort(17, ref nShortInfo, ref nInfo);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nInfo == 0)
              dr["ColumnPosition"] = nShortInfo;

            hr = cursor.GetShort(8, ref nShortInfo, ref nInfo);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nInfo == 0)
            {
              iType = IndexType.Undefined;
              // A value of 1 in column 8 marks the index unique and 0 marks it non-unique; any
              // other value leaves the IndexType Undefined.
              if (nShortInfo == 1)
                iType |= IndexType.Unique;
              if (nShortInfo == 0)
                iType |= IndexType.NonUnique;
              dr["IndexType"] = iType;
            }
            
            // A sort value of 1 gives "A"; every other present value, including 0, gives "D".
            hr = cursor.GetShort(21, ref nShortInfo2, ref nInfo);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nInfo == 0) 
            {
              if (nShortInfo2 == 1)
                dr["SortOrder"] = "A";
              else
                dr["SortOrder"] = "D";
            }

            hr = cursor.GetString(24, ref szInfo, ref nInfo);
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nInfo == 0)
              dr["Filter"] = szInfo;

            pTable.Rows.Add(dr);
          }
          cursor.Release();
        }
        else
        {
          RenverelErrorCode.RenverelCheck(pSQLCommand, hr);
        }
      }
      // The second command is released whether or not the index query ran.
      pSQLCommand.Release();
    return pTable;
    }

    //GetProcedures retrieves a list of procedures matching parameters
    //Passed:
    //  CatName  
    //  OwnerName 
    //  ProcName - Supports *, ?, and similar wildcard characters
    // Returns:
    //  CatalogName
    //  SchemaName
    //  ProcName
    //  ProcType
    public DataTable GetProcedures(string szProcName, ProcedureType eProc)
    {
      // An empty name becomes %, so every procedure is listed; eProc goes to GetSchema as given,
      // and rows are not filtered again here.
      int hr = 0;
      if (szProcName.Length == 0)
        szProcName = "%";
      ISQLCursor pSQLCursor;
      DataTable pTable;
      pTable = RenverelMetaDataHelper.CreateProcedureTable();
      MSACommand pSQLCommand = (MSACommand)m_conn.GetSQLCommand();
      hr = pSQLCommand.GetSchema(MetaDataType.Procedures, m_sCatName, m_sSchemaName, szProcName, "", (int)eProc, out pSQLCursor );
      if (hr == RenverelErrorCode.RENVEREL_SOK)
      {
        MSACursor cursor = (MSACursor)pSQLCursor;
        int nRecCount = 0;
        // One StringBuilder is passed by reference to every string read, and its text is copied
        // with ToString right after each read, before the next read reuses it.
        StringBuilder szInfo = new StringBuilder(100);
        while (cursor.Next() == RenverelErrorCode.RENVEREL_SOK)
        {
          DataRow dr;
          nRecCount++;
          dr = pTable.NewRow();
          dr["RecNo"] = nRecCount;
          int nFlag = 0;
          short nShortInfo = 0;

          hr = cursor.GetString(1,ref szInfo,ref nFlag);
          RenverelErrorCode.RenverelCheck(cursor, hr);
          if (nFlag == 0)
            dr["CatalogName"] = szInfo.ToString();

          hr = cursor.GetString(2, ref szInfo, ref nFlag);
          RenverelErrorCode.RenverelCheck(cursor, hr);
          if (nFlag == 0)
            dr["SchemaName"] = szInfo.ToString();

          hr = cursor.GetString(3, ref szInfo, ref nFlag);
          RenverelErrorCode.RenverelCheck(cursor, hr);
          if (nFlag == 0)
            dr["ProcName"] = szInfo.ToString();

          // Ordinal 4 holds the provider's procedure kind as a short.
          hr = cursor.GetShort(4, ref nShortInfo, ref nFlag);
          RenverelErrorCode.RenverelCheck(cursor, hr);
          if (nFlag == 0)
          {
            // Provider kind 2 maps to StoredProcedure and 3 to Function; any other value leaves
            // ProcType unset.
            if (nShortInfo == 2)
              dr["ProcType"] = (int)ProcedureType.Procedure;

            if (nShortInfo == 3)
              dr["ProcType"] = (int)ProcedureType.Function;
          }

          pTable.Rows.Add(dr);
        }
        cursor.Release();
      }
      else
      {
        RenverelErrorCode.RenverelCheck(pSQLCommand, hr);
      }
      pSQLCommand.Release();
      return pTable;
    }

    //GetProcedureParams retrieves a list of procedure parameters
    //Passed:
    //  CatName
    //  OwnerName
    //  ProcName - Supports *, ?, and similar wildcard characters
    //  ParamName - Supports *, ?, and similar wildcard characters or NULL
    // Returns:
    //  CatalogName
    //  SchemaName
    //  ProcName
    //  ParamName
    //  ParamType
    //  ParamDataType
    //  ParamTypeName
    //  ParamPrecision
    //  ParamScale
    //  ParamLength
    //  ParamNullable
    //  ParamPosition
    public DataTable GetProcedureParams(string szProcName, string szParamName)
    {
      // An empty procedure name becomes %; the parameter name pattern is passed unchanged and the
      // kind argument is always 0.
      int hr = 0;
      if (szProcName.Length == 0)
        szProcName = "%";
      ISQLCursor pSQLCursor;
      DataTable pTable;
      pTable = RenverelMetaDataHelper.CreateProcedureParamsTable();
      MSACommand pSQLCommand = (MSACommand)m_conn.GetSQLCommand();
      hr = pSQLCommand.GetSchema(MetaDataType.ProcedureColumns, m_sCatName, m_sSchemaName, szProcName, szParamName, 0, out pSQLCursor );
      if (hr == RenverelErrorCode.RENVEREL_SOK)
      {
        MSACursor cursor = (MSACursor)pSQLCursor;
        int nRecCount = 0;
        // Buffers and number holders are declared once outside the loop and reused for every row,
        // so a value from an earlier row stays in a holder until the next read overwrites it.
        StringBuilder szInfo = new StringBuilder(100);
        StringBuilder szInfo2 = new StringBuilder(100);
        short nShortInfo = 0;
        short nShortType = 0;
        short nShortInfo2 = 0;
        short nShortInfo3 = 0;
        int nInfo = 0;
        int nInfo2 = 0;
        short nShortInfo4 = 0;
        uint uiFlags = 0;
        while (cursor.Next() == RenverelErrorCode.RENVEREL_SOK)
        {
          DataRow dr;
          nRecCount++;
          dr = pTable.NewRow();
          dr["RecNo"] = nRecCount;

          // Unlike the other lists, this cursor is read from ordinal 0: 0 to 3 names, 4 position,
          // 5 direction, 9 type code, 12 precision, 13 scale, 11 length and 8 nullability.
          hr = cursor.GetString(0,ref szInfo,ref nInfo);
          RenverelErrorCode.RenverelCheck(cursor, hr);
          if (nInfo == 0)
            dr["CatalogName"] = szInfo.ToString();

          hr = cursor.GetString(1,ref szInfo,ref nInfo);
          RenverelErrorCode.RenverelCheck(cursor, hr);
          if (nInfo == 0)
            dr["SchemaName"] = szInfo.ToString();

          hr = cursor.GetString(2, ref szInfo, ref nInfo);
          RenverelErrorCode.RenverelCheck(cursor, hr);
          if (nInfo == 0)
            dr["ProcName"] = szInfo.ToString();

          hr = cursor.GetString(3, ref szInfo, ref nInfo);
          RenverelErrorCode.RenverelCheck(cursor, hr);
          if (nInfo == 0)
            dr["ParamName"] = szInfo.ToString();

          hr = cursor.GetShort(4, ref nShortInfo, ref nInfo);
          RenverelErrorCode.RenverelCheck(cursor, hr);
          if (nInfo == 0)
            dr["ParamPosition"] = nShortInfo;

          // Direction codes 1 to 4 map to Input, InputOutput, Output and ReturnValue; a null
          // direction gives Unknown, while any other present code leaves ParamType unset.
          hr = cursor.GetShort(5, ref nShortInfo2, ref nInfo);
          RenverelErrorCode.RenverelCheck(cursor, hr);
          if (nInfo == 0)
          {
            if (nShortInfo2 == 1)
              dr["ParamType"] = RenverelParamType.Input;
            if (nShortInfo2 == 2)
              dr["ParamType"] = RenverelParamType.InputOutput;
            if (nShortInfo2 == 3)
              dr["ParamType"] = RenverelParamType.Output;
            if (nShortInfo2 == 4)
              dr["ParamType"] = RenverelParamType.ReturnValue;
          }
          else
            dr["ParamType"] = RenverelParamType.Unknown;

          hr = cursor.GetShort(9, ref nShortType, ref nInfo);
          RenverelErrorCode.RenverelCheck(cursor, hr);
          if (nInfo == 0)
          {
            // No flags are read from this cursor, so the flags stay 0 and the ISLONG test never
            // fires: string codes map to String and byte codes to VarBytes, never Blob, and the
            // subtype is always 0.
            uiFlags = 0;
            RenverelErrorCode.RenverelCheck(cursor, hr);
            if (nInfo == 0)
            {
              dr["ParamDataType"] = RenverelTypeFromProviderType((DBTYPEENUM)nShortType, uiFlags);
              dr["ParamSubType"] = 0;
            }
            dr["ParamTypeName"] = szInfo2;
          }

          hr = cursor.GetShort(12, ref nShortInfo3, ref nInfo);
          RenverelErrorCode.RenverelCheck(cursor, hr);
          if (nInfo == 0)
            dr["ParamPrecision"] = nShortInfo3;

          hr = cursor.GetShort(13, ref nShortInfo4, ref nInfo);
          RenverelErrorCode.RenverelCheck(cursor, hr);
          if (nInfo == 0)
            dr["ParamScale"] = nShortInfo4;

          // As with column lengths, the int length is narrowed to short and wraps above 32767.
          hr = cursor.GetLong(11, ref nInfo2, ref nInfo);
          RenverelErrorCode.RenverelCheck(cursor, hr);
          if (nInfo == 0)
            dr["ParamLength"] = (short)nInfo2;

          // Exactly 1 marks the parameter nullable; any other present value stores 0.
          hr = cursor.GetShort(8, ref nShortInfo, ref nInfo);
          RenverelErrorCode.RenverelCheck(cursor, hr);
          if (nInfo == 0)
          {
            if (nShortInfo == 1)
              dr["ParamNullable"] = 1;
            else
              dr["ParamNullable"] = 0;
          }
          // No Information available for this data,
          // since blob cannot be passed as a input parameters to procedures.
          else
            dr["ParamNullable"] = 0;

          pTable.Rows.Add(dr);
        }
        cursor.Release();
      }
      else
      {
        RenverelErrorCode.RenverelCheck(pSQLCommand, hr);
      }
      pSQLCommand.Release();
      return pTable;
    }

    // GetSchemaTable retrieves a ADO.Net SchemaTable from the 
    // column meta data for the purposes of Filling data sets.
    public DataTable GetSchemaTable( IDataReader reader, IDbCommand command )
    {
      // Builds the schema table for the single table named in the command text, taking the name
      // from RenverelMetaDataHelper.GetTableName.
      DataTable gettablename = RenverelMetaDataHelper.CreateSchemaTable();
      
      // Get table name.
      string szTableName = RenverelMetaDataHelper.GetTableName( command.CommandText, command.CommandType );
      // Get rid of surrounding brackets.
      szTableName = szTableName.Replace("[",null);
      // Replace with a null new value deletes the matches, so every [ and ] is removed, inside the
      // name as well as around it: [Order Details] becomes Order Details.
      szTableName = szTableName.Replace("]",null);

      // BuildSchemaTable fills the empty table created above in place.
      BuildSchemaTable(reader, szTableName, gettablename);
      return gettablename;
    }

    #region Helper Functions

    /// <summary>
    /// Looks up a provider type name by exact, case-sensitive match in m_pszMSAProvTypes and
    /// returns the RenverelType at the same index as a short. BIGINT gives Int64, while bigint, an
    /// unknown name or an empty string give -1; a null name throws on the Length check.
    /// </summary>
    private short ProvTypeToSQLType(String strPrvType)
    {
      int nIndex = 0;
      short nSQLType =  -1;
      
      if (strPrvType.Length != 0)
      {
        nIndex = Array.IndexOf(m_pszMSAProvTypes, strPrvType);
        if (nIndex != -1)
          nSQLType = m_psMSAType[nIndex];
      }
      return nSQLType;
    }

    /// <summary>
    /// Same lookup as ProvTypeToSQLType but reads the subtype array, so IMAGE gives stBinary and a
    /// listed name without a subtype gives Unknown; -1 still marks an empty or unlisted name.
    /// </summary>
    private short ProvTypeToSQLSubType(String strPrvType)
    {
      int nIndex = 0;
      short nSQLType =  -1;
      
      if (strPrvType.Length != 0)
      {
        nIndex = Array.IndexOf(m_pszMSAProvTypes, strPrvType);
        if (nIndex != -1)
          nSQLType = m_psMSASubType[nIndex];
      }
      return nSQLType;
    }
    
    //Set additional column type if column is of long type or auto inc..
    private ColumnType RenverelColumnTypeFromProviderType(ColumnType eColumnType, uint uiFlags)
    {
      // Decides the column kind from the flags alone: the RowVersion bit 0x200 is tested first,
      // then the RowId bit 0x100, then an exact flags value of 90 gives AutoIncrement, and
      // anything else gives Base. Because 90 is compared for equality, 90 plus any further bit
      // falls through to Base.
      ColumnType eNewType = ColumnType.Base;
      if ((uiFlags & (uint)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISROWVER) != 0)
        return ColumnType.RowVersion;
      if ((uiFlags & (uint)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISROWID) != 0)
        return ColumnType.RowId;

      if( uiFlags == 90 )
        return ColumnType.AutoIncrement;

      return eNewType;
    }

    //Convert from Oledb client provider types to RenverelType.
    private RenverelType RenverelTypeFromProviderType(DBTYPEENUM nShortType, uint uiFlags)
    {
      // Maps an OLE DB type code to a RenverelType; for string and byte codes the ISLONG bit 0x80
      // picks Blob over String or VarBytes. For example code 129 with flags 0x80 gives Blob and
      // with flags 0 gives String, while codes with no case, such as DBTYPE_BSTR or DBTYPE_I1,
      // give Unknown.
      switch (nShortType)
      {
        case DBTYPEENUM.DBTYPE_STR:        // A string value
        case DBTYPEENUM.DBTYPE_WSTR:       // A null-terminated Unicode character string
          if ((uiFlags & (uint)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISLONG) != 0)
            return RenverelType.Blob;
          else
            return RenverelType.String;
        // Unsigned codes share the signed RenverelType of the same width here, and below the one-
        // and two-byte unsigned codes both give Int16.
        case DBTYPEENUM.DBTYPE_I4:         // An integer value
        case DBTYPEENUM.DBTYPE_UI4:        // An unsigned integer value
          return RenverelType.Int32;
        case DBTYPEENUM.DBTYPE_I8:         // A 64-bit integer value
        case DBTYPEENUM.DBTYPE_UI8:        // An unsigned 64-bit integer value
          return RenverelType.Int64;
        case DBTYPEENUM.DBTYPE_I2:         // An short value
        case DBTYPEENUM.DBTYPE_UI1:        // An unsigned short value
        case DBTYPEENUM.DBTYPE_UI2:        // An unsigned short value
          return RenverelType.Int16;
        case DBTYPEENUM.DBTYPE_R4:         // An float value
          return RenverelType.Single;
        case DBTYPEENUM.DBTYPE_R8:         // An double value
          return RenverelType.Double;
        case DBTYPEENUM.DBTYPE_CY:         // Currency
        case DBTYPEENUM.DBTYPE_NUMERIC:    // Fixed precision and scale numeric value
          return RenverelType.Decimal;
        case DBTYPEENUM.DBTYPE_DBDATE:     // A date value (yyyymmdd)
          return RenverelType.Date;   
        case DBTYPEENUM.DBTYPE_DBTIME:     // A time value
          return RenverelType.Time;
        case DBTYPEENUM.DBTYPE_DATE:       // A date and time value (yyyymmdd hhmmss)
        case DBTYPEENUM.DBTYPE_DBTIMESTAMP:// A date/time stamp (yyyymmddhhmmssnnnnnnnnn)
          return RenverelType.DateTime;
        case DBTYPEENUM.DBTYPE_BYTES:      // A binary value
          if ((uiFlags & (uint)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISLONG) != 0)
            return RenverelType.Blob;
          else
            return RenverelType.VarBytes;
        case DBTYPEENUM.DBTYPE_GUID:       // A globally unique identifier (GUID)
          return RenverelType.Guid;  
        case DBTYPEENUM.DBTYPE_BOOL:
          return RenverelType.Boolean;
        // VARIANT values are reported as VarBytes, the same as the VARIANT entry in the provider
        // name table.
        case DBTYPEENUM.DBTYPE_VARIANT:    // A VARIANT value
          return RenverelType.VarBytes;
        default:
          return RenverelType.Unknown;
      }
    }

    private RenverelType RenverelSubTypeFromProviderType(DBTYPEENUM nShortType, uint uiFlags)
    {
      // Only string and byte codes get a subtype. For strings ISLONG is tested before
      // ISFIXEDLENGTH, so flags 0x90 (both bits) give BlobText, 0x10 gives StringFixed and 0 gives
      // Unknown; long byte columns give stBinary.
      RenverelType eSubType = RenverelType.Unknown;

      switch (nShortType)
      {
        case DBTYPEENUM.DBTYPE_STR:        // A string value
        case DBTYPEENUM.DBTYPE_WSTR:       // A null-terminated Unicode character string
          if ((uiFlags & (uint)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISLONG) != 0)
            eSubType = RenverelType.BlobText;
          else if ((uiFlags & (uint)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISFIXEDLENGTH) != 0)
            eSubType = RenverelType.StringFixed;
          break;
        case DBTYPEENUM.DBTYPE_BYTES:      // A binary value
          if ((uiFlags & (uint)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISLONG) != 0)
            eSubType = RenverelType.stBinary;
          break;
        default:
          eSubType = RenverelType.Unknown;
          break;
      }
      return eSubType;
    }

    //Returns the .NET type used for a RenverelType.
    private Type TypeFromRenverelType(int nType)
    {
      // Core type names are resolved with Type.GetType; Date, Time and DateTime all give DateTime,
      // and Bytes, VarBytes and Blob all give a byte array.
      Type type;
      switch ((RenverelType)nType)
      {
        case RenverelType.String:
          type = Type.GetType("System.String");
          break;
        case RenverelType.Boolean:
          type = Type.GetType("System.Boolean");
          break;
        case RenverelType.Int16:
          type = Type.GetType("System.Int16");
          break;
        case RenverelType.Int32:
          type = Type.GetType("System.Int32");
          break;
        case RenverelType.Int64:
          type = Type.GetType("System.Int64");
          break;
        case RenverelType.Single:
          type = Type.GetType("System.Single");
          break;
        case RenverelType.Double:
          type = Type.GetType("System.Double");
          break;
        case RenverelType.Decimal:
          type = Type.GetType("System.Decimal");
          break;
        case RenverelType.Date:
        case RenverelType.Time:
        case RenverelType.DateTime:
          type = Type.GetType("System.DateTime");
          break;
        case RenverelType.Bytes:
        case RenverelType.VarBytes:
        case RenverelType.Blob:
          type = Type.GetType("System.Byte[]");
          break;
        default:
          // RenverelType values with no mapping, including Guid and Boolean-like unknowns, give
          // typeof(DBNull) instead of throwing.
          type = typeof(DBNull);
          break;
      }
      return type;
    }

    //Fills the schema table from the column and index meta data of the table.
    private void BuildSchemaTable(IDataReader reader, string szTableName, DataTable schemaTable)
    {
      // Every column of the table is fetched, but only columns that IsProjectedColumn finds in the
      // reader get a schema row; ColumnOrdinal copies the metadata position from GetColumns.
      DataTable columnTable = GetColumns(szTableName, "", ColumnType.Base);
      DataRow schemaRow;
      int nDataType;
      ColumnType eColType;
      foreach (DataRow columnRow in columnTable.Rows)
      {
        if (RenverelMetaDataHelper.IsProjectedColumn(reader, columnRow["ColumnName"].ToString()))
        {
          schemaRow = schemaTable.NewRow();
          schemaRow["ColumnName"] = columnRow["ColumnName"];
          schemaRow["ColumnOrdinal"] = columnRow["ColumnPosition"];
          schemaRow["ColumnSize"] = columnRow["ColumnLength"];
          schemaRow["NumericPrecision"] = columnRow["ColumnPrecision"];
          schemaRow["NumericScale"] = columnRow["ColumnScale"];
          // ColumnDataType is unboxed as a short, and that number drives both DataType and the
          // IsLong test, which is true only for Blob.
          nDataType = (short)columnRow["ColumnDataType"];
          schemaRow["DataType"] = TypeFromRenverelType(nDataType);
          schemaRow["ProviderType"] = columnRow["ColumnDataType"];
          schemaRow["IsLong"] = (nDataType == (int)RenverelType.Blob);
          // AllowDBNull receives the 0 or 1 that GetColumns stored.
          schemaRow["AllowDBNull"] = (short)columnRow["ColumnNullable"];
          schemaRow["IsReadOnly"] = false;
          schemaRow["IsRowVersion"] = false;
          eColType = (ColumnType)columnRow["ColumnType"];
          // ReadOnly or RowId kinds make the column read-only, and an AutoIncrement kind below
          // also forces IsReadOnly; IsUnique and IsKeyColumn start false and are set only in the
          // index pass.
          if (((int)eColType & (int)ColumnType.ReadOnly) != 0 || ((int)eColType & (int)ColumnType.RowId) != 0)
            schemaRow["IsReadOnly"] = true;
          if (((int)eColType & (int)ColumnType.RowVersion) != 0)
            schemaRow["IsRowVersion"] = true;
          schemaRow["IsUnique"] = false;
          schemaRow["IsKeyColumn"] = false;
          if (((int)eColType & (int)ColumnType.AutoIncrement) != 0)
          {
            schemaRow["IsAutoIncrement"] = true;
            schemaRow["IsReadOnly"] = true;
          }
          else
            schemaRow["IsAutoIncrement"] = false;
          schemaRow["BaseSchemaName"] = columnRow["SchemaName"];
          schemaRow["BaseCatalogName"] = columnRow["CatalogName"];
          schemaRow["BaseTableName"] = columnRow["TableName"];
          schemaRow["BaseColumnName"] = columnRow["ColumnName"];
          schemaTable.Rows.Add(schemaRow);
          // AcceptChanges after each add leaves every row Unchanged, so the edits made in the
          // index pass are the only pending changes.
          schemaTable.AcceptChanges();
        }
      }

      string szIndexType;
      // NonUnique together with PrimaryKey runs both the key pass and the unique/non-unique pass
      // of GetIndices.
      DataTable indexTable = GetIndices(szTableName, IndexType.NonUnique | IndexType.PrimaryKey);
      DataRow[] foundRows;
      foreach (DataRow indexRow in indexTable.Rows)
      {
        // Each index row is matched to a schema row by the value in column 5 of the index table,
        // with single quotes doubled so a name containing an apostrophe stays a valid filter
        // literal; index rows for columns not in the schema table are skipped.
        foundRows = schemaTable.Select("ColumnName='" + indexRow[5].ToString().Replace("'", "''") + "'");
        if (foundRows.Length == 0)
          continue;
        // The IndexType value is compared in its string form: "4" sets IsKeyColumn and "2" sets
        // IsUnique, on the first matching row only, and any other form changes nothing.
        szIndexType = indexRow["IndexType"].ToString();
        if (szIndexType.Equals("4"))
        {
          foundRows[0].BeginEdit();
          foundRows[0]["IsKeyColumn"] = true;
          foundRows[0].EndEdit();
        }
        if (szIndexType.Equals("2"))
        {
          foundRows[0].BeginEdit();
          foundRows[0]["IsUnique"] = true;
          foundRows[0].EndEdit();
        }
      }
    }

    #endregion

    /// <summary>
    /// Column flag bits as read from the Columns cursor; the helpers test ISFIXEDLENGTH, ISLONG,
    /// ISROWID and ISROWVER.
    /// </summary>
    private enum DBCOLUMNFLAGSENUM
    {
      DBCOLUMNFLAGS_ISBOOKMARK = 0x1,
      DBCOLUMNFLAGS_MAYDEFER = 0x2,
      DBCOLUMNFLAGS_WRITE = 0x4,
      DBCOLUMNFLAGS_WRITEUNKNOWN = 0x8,
      DBCOLUMNFLAGS_ISFIXEDLENGTH = 0x10,
      DBCOLUMNFLAGS_ISNULLABLE = 0x20,
      DBCOLUMNFLAGS_MAYBENULL = 0x40,
      DBCOLUMNFLAGS_ISLONG = 0x80,
      DBCOLUMNFLAGS_ISROWID = 0x100,
      DBCOLUMNFLAGS_ISROWVER = 0x200,
      DBCOLUMNFLAGS_CACHEDEFERRED = 0x1000
    }

    /// <summary>
    /// Type codes as read from the schema cursors, cast from short before the mapping switches;
    /// ARRAY, BYREF and VECTOR are modifier bits, so a code combined with one of them matches no
    /// case and maps to Unknown.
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
      DBTYPE_ARRAY = 0x2000,
      DBTYPE_BYREF = 0x4000,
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
      DBTYPE_DBTIMESTAMP = 135
    }
  }
}
