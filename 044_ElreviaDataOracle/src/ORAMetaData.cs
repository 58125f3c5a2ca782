/*
 * Answers schema questions for an Oracle connection by building SQL text against the SYS.ALL_*
 * dictionary views, running it through commands taken from the ORAConnection, and copying each
 * cursor row into a DataTable shaped by RenverelMetaDataHelper. Callers store filters with
 * SetProperty before querying: the value set under META_OBJNAME becomes the owner filter of the
 * table, column, index and procedure queries, and the package name narrows GetProcedures. The
 * query methods share one cycle: Prepare, Execute, read rows while Next returns 0, check return
 * codes with RenverelErrorCode.RenverelCheck, then release the cursor and the command. Oracle type
 * names become Renverel type codes through three parallel arrays. GetSchemaTable combines the
 * column and index queries into an ADO.NET schema table for a command's target table, and filter
 * strings are spliced into SQL as literals after EscapeLiteral doubles their single quotes.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;

using Elrevia.Data.Common;
using Elrevia.Data.Schema;

namespace Elrevia.Data.Oracle
{
	public class ORAMetaData : ISQLMetaData
	{
		/// <summary>
		/// Owner part of the qualified names that GetProperty builds for ObjectName and
		/// QuotedObjectName; stored as given, and surrounding double quotes are trimmed only when a
		/// name is built.
		/// </summary>
		string strObjOwner;
		/// <summary>
		/// Set upper-cased through META_OBJNAME; besides being the middle part of the qualified
		/// names, it is compared with OWNER in GetTables, GetColumns, GetIndices and GetProcedures,
		/// and GetSchemaTable overwrites it with an owner found in the command text.
		/// </summary>
		string strObjName;
		string strCreateOwner;
		string dominantTable;
		/// <summary>
		/// Stored and returned unchanged under TransactionIsoLevel; the shown methods do not act on
		/// it otherwise.
		/// </summary>
		RenverelIsolation IsolationLevel;
		bool bLocatorSupport;
		int nMaxNameLen;
		int nMaxIndexCols;
		int nMaxRowSize;
		int nMaxStatLen;
		int nActiveStatements;
		string QuoteString;
		string parameterMarker;
		bool bSortByIndex;
		bool bMetadataTracking;
		bool bIncludeDescription;
		/// <summary>
		/// Package filter for GetProcedures, set through META_HAS_QUALIFIER; when empty, packaged
		/// subprograms are excluded unless the Package flag is requested.
		/// </summary>
		string m_packageName;
		/// <summary>
		/// Last part of the qualified names built by GetProperty; set through META_HAS_OBJECTNAME.
		/// </summary>
		string m_objectName;
		/// <summary>
		/// Written only while GetProperty builds ObjectName or QuotedObjectName and returned at
		/// once, so each request recomputes the name from the current owner and name fields.
		/// </summary>
		string strObjFull;
		string strObjFullQuoted;
		bool m_fastMetadataMode;

		/// <summary>
		/// Source of every SQL command this class prepares; each query method takes a fresh command
		/// from it and releases that command at the end.
		/// </summary>
		ORAConnection m_oConnection;

		/// <summary>
		/// Puts every field back to its empty, zero or false default; the constructor calls it, so
		/// a new instance has no owner or name filter yet.
		/// </summary>
		void InitData()
		{
			strObjOwner			=		"";
			strObjName			=		"";
			strCreateOwner		=		"";
			dominantTable		=		"";
			IsolationLevel		=		default(RenverelIsolation);
			bLocatorSupport		=		false;
			nMaxNameLen			=		0;
			nMaxIndexCols		=		0;
			nMaxRowSize			=		0;
			nMaxStatLen			=		0;
			nActiveStatements	=		0;
			// The only non-empty default: a double quote, returned for both META_QUOTESTR and
			// META_IDENTIFIER_QUOTECHAR.
			QuoteString			=		"\"";
			parameterMarker		=		"";
			bSortByIndex		=		false;
			bMetadataTracking	=		false;
			bIncludeDescription	=		false;
			m_packageName		=		"";
			m_objectName		=		"";
			strObjFull			=		"";
			strObjFullQuoted	=		"";
			m_fastMetadataMode	=		false;
		}

        /// <summary>
        /// Oracle type names as DATA_TYPE reports them. GetType and GetSubType find a name here by
        /// exact, case-sensitive match and use its index in typeCodes and typeExtended, so the
        /// three arrays must keep the same length and order. GetObjectList also lists these names
        /// for ObjectType.DataType.
        /// </summary>
        String[] typeNames = 
        {
             "NUMBER",   
             "FLOAT",
             "DECIMAL",
             "CHAR",
             "NCHAR",
             "VARCHAR",
             "VARCHAR2",
             "NVARCHAR2",
             "DATE",
             "BLOB",
             "LONG RAW",
             "CLOB",
             "NCLOB",
             "LONG",
             "BFILE",
             "RAW",
             "ADT",
             "VARRAY",
             "REF",
             "NESTED TABLE"
        };
  
         /// <summary>
         /// Renverel base type for the typeNames entry at the same index, e.g. index 6 VARCHAR2
         /// maps to AnsiString and index 15 RAW to VaryingBytes; GetNetType later turns these codes
         /// into .NET types.
         /// </summary>
         short[] typeCodes = 
        {
             (short)RenverelType.Decimal,
             (short)RenverelType.Decimal,
             (short)RenverelType.Decimal,
             (short)RenverelType.AnsiString,
             (short)RenverelType.AnsiString,
             (short)RenverelType.AnsiString, 
             (short)RenverelType.AnsiString,
             (short)RenverelType.AnsiString,
             (short)RenverelType.Date,
             (short) RenverelType.Bytes,
             (short) RenverelType.Bytes,
             (short) RenverelType.Bytes,
             (short) RenverelType.Bytes,
             (short) RenverelType.Bytes,
             (short) RenverelType.Bytes,
             (short) RenverelType.VaryingBytes,
             (short) RenverelType.ADT,
             (short) RenverelType.Dataset,
             (short) RenverelType.Reference,
             (short) RenverelType.DatasetRef
        };

        /// <summary>
        /// Subtype for the typeNames entry at the same index; e.g. CLOB at index 11 gives
        /// NonUnicodeTextLob while its base code is Bytes, and the plain numeric and character
        /// types use Default.
        /// </summary>
        short[] typeExtended =
        { 
             (short)RenverelTypeExtended.Default,
             (short)RenverelTypeExtended.Default,
             (short)RenverelTypeExtended.Default,
             (short)RenverelTypeExtended.VaryingExtended,
             (short)RenverelTypeExtended.VaryingExtended,
             (short)RenverelTypeExtended.Default,
             (short)RenverelTypeExtended.Default,
             (short)RenverelTypeExtended.Default,
             (short)RenverelTypeExtended.Default,
             (short)RenverelTypeExtended.BinaryLob,
             (short)RenverelTypeExtended.LongBinary,
             (short)RenverelTypeExtended.NonUnicodeTextLob,
             (short)RenverelTypeExtended.NonUnicodeTextLob,
             (short)RenverelTypeExtended.LongText,
             (short)RenverelTypeExtended.ExternalFile,
             (short)RenverelTypeExtended.Default,
             (short)RenverelTypeExtended.Default,  
             (short)RenverelTypeExtended.Default,  
             (short)RenverelTypeExtended.Default,  
             (short)RenverelTypeExtended.Default                            
        };

		/// <summary>
		/// Keeps the connection for later commands and resets all state through InitData; no SQL
		/// runs until a Get method is called.
		/// </summary>
		public ORAMetaData(ORAConnection conn)
		{
			m_oConnection = conn;
			InitData();
		}

		/// <summary>
		/// This function is part of the ISQLMetaData interface
		/// </summary>
		public void SetProperty(MetaDataProps eMetaProp, object Value	)
		{
			// Stores a filter or setting. Any property without a case, as well as META_HAS_OWNER,
			// ObjectName and QuotedObjectName, leaves every field unchanged.
			switch(eMetaProp)
			{
				case MetaDataProps.META_OBJOWNER:
					// Stored as given, with no case change or quote trimming; a non-string value
					// makes the cast throw InvalidCastException.
					strObjOwner = (string)Value;
					break;

				case MetaDataProps.META_OBJNAME:
					// A null name leaves the previous value in place; otherwise the name is
					// upper-cased, so lower-case input still matches the upper-case OWNER values
					// Oracle stores for unquoted identifiers.
					if (Value == null)
						return;

					strObjName = ((string)Value).ToUpper();

					break;

				case MetaDataProps.META_CREATEOWNER:
					strCreateOwner = (string)Value;

					break;

				case MetaDataProps.TransactionIsoLevel:
					// Value is unboxed as RenverelIsolation; an incompatible boxed type throws
					// InvalidCastException.
					IsolationLevel = (RenverelIsolation)Value;
					break;

				case MetaDataProps.META_HAS_QUALIFIER:
					m_packageName = (string)Value;
					break;

				case MetaDataProps.META_HAS_OBJECTNAME:
					m_objectName = (string)Value;
					break;

				case MetaDataProps.META_USE_FAST_MODE:
					// Unboxed as bool, so a null Value throws NullReferenceException here.
					m_fastMetadataMode = (bool)Value;
					break;

				case MetaDataProps.META_HAS_OWNER:
				case MetaDataProps.ObjectName:
				case MetaDataProps.QuotedObjectName:
					break;

			}
		}

		/// <summary>
		/// This function is part of the ISQLMetaData interface
		/// </summary>
		public void GetProperty(MetaDataProps eMetaProp, out object Value)
		{
			string strQuote;
			StringBuilder qualifiedNameBuilder;
			string Name;
			StringBuilder quotedNameBuilder;
			string quotedName;

			// Plain properties return the stored field; ObjectName and QuotedObjectName are
			// computed from the owner, strObjName and m_objectName, and any property without a
			// case yields null.
			switch(eMetaProp)
			{
				case MetaDataProps.META_OBJOWNER:
					Value = strObjOwner;
					break;

				case MetaDataProps.META_OBJNAME:
					Value = strObjName;
					break;

				case MetaDataProps.META_CREATEOWNER:
					Value = strCreateOwner;
					break;

				case MetaDataProps.META_HAS_OWNER:
					Value = dominantTable;
					break;

				case MetaDataProps.TransactionIsoLevel:
					Value = IsolationLevel;
					break;

				case MetaDataProps.META_KEYSETLVEL:
					Value = bLocatorSupport;
					break;

				case MetaDataProps.MaxObjectNameLength:
					Value = nMaxNameLen;
					break;
 
				case MetaDataProps.META_MAXINDEXCOLS:
					Value = nMaxIndexCols;
					break;
					
				case MetaDataProps.MaxRowSize:
					Value = nMaxRowSize;
					break;
					
				case MetaDataProps.MaxSQLLength:
					Value = nMaxStatLen;
					break;
					
				case MetaDataProps.META_ACTSTAT:
					Value = nActiveStatements;
					break;
					
				case MetaDataProps.META_QUOTESTR:
					Value = QuoteString;
					break;

				case MetaDataProps.META_IDENTIFIER_QUOTECHAR:
					Value = QuoteString;
					break;

				case MetaDataProps.META_PARAMMRKR:
					Value = parameterMarker;
					break;
					
				case MetaDataProps.META_SORTBYINDEX:
					Value = bSortByIndex;
					break;
					
				case MetaDataProps.META_METADATATRACKING:
					Value = bMetadataTracking;
					break;

				case MetaDataProps.META_INCLUDE_DESCRIPTION:
					Value = bIncludeDescription;
					break;

				case MetaDataProps.META_HAS_QUALIFIER:
					Value = m_packageName;
					break;

				case MetaDataProps.META_HAS_OBJECTNAME:
					Value = m_objectName;
					break;

				case MetaDataProps.META_USE_FAST_MODE:
					Value = m_fastMetadataMode;
					break;

				// Joins the non-empty parts with dots after trimming double quotes from their
				// ends: owner "APP" (quoted), name PKG and object RUN give APP.PKG.RUN, and with
				// an empty owner, PKG and RUN give PKG.RUN.
				case MetaDataProps.ObjectName:
					strQuote = "\"";
					strObjFull = "";

					qualifiedNameBuilder = new StringBuilder();
					Name = "";
					if (strObjOwner.Length > 0)
					{
						// Trim removes double quotes only at the ends of the string, so a quote
						// inside the name stays.
						Name    = strObjOwner.Trim(strQuote.ToCharArray());
						qualifiedNameBuilder.Append(Name);
						qualifiedNameBuilder.Append(".");
					}

					if (strObjName.Length > 0)
					{
						Name    = strObjName.Trim(strQuote.ToCharArray());
						qualifiedNameBuilder.Append(Name);
						qualifiedNameBuilder.Append(".");
					}

					if (m_objectName.Length > 0)
					{
						Name = m_objectName.Trim(strQuote.ToCharArray());
						qualifiedNameBuilder.Append(Name);
					}

					strObjFull = qualifiedNameBuilder.ToString();
					Value = strObjFull;
					break;

				// Same parts as ObjectName, but each is wrapped in double quotes after trimming
				// any it already had, so a pre-quoted owner is not quoted twice: APP, PKG and RUN
				// give "APP"."PKG"."RUN".
				case MetaDataProps.QuotedObjectName:

					strQuote = "\"";
					strObjFullQuoted = "";

					quotedNameBuilder = new StringBuilder();
					quotedName = "";

					if (strObjOwner.Length > 0)
					{
						quotedName = strObjOwner.Trim(strQuote.ToCharArray());
						quotedNameBuilder.Append("\"");
						quotedNameBuilder.Append(quotedName);
						quotedNameBuilder.Append("\"");
						quotedNameBuilder.Append(".");
					}

					if (strObjName.Length > 0)
					{
						quotedName = strObjName.Trim(strQuote.ToCharArray());
						quotedNameBuilder.Append("\"");
						quotedNameBuilder.Append(quotedName);
						quotedNameBuilder.Append("\"");
						quotedNameBuilder.Append(".");

					}

					if (m_objectName.Length > 0)
					{
						quotedName = m_objectName.Trim(strQuote.ToCharArray());
						quotedNameBuilder.Append("\"");
						quotedNameBuilder.Append(quotedName);
						quotedNameBuilder.Append("\"");
					}

					strObjFullQuoted = quotedNameBuilder.ToString();
					Value = strObjFullQuoted;
					break;

				default:
					Value = null;
					break;
			}
		}

		/// <summary>
		/// This function is part of the ISQLMetaData interface
		/// </summary>
		public DataTable GetObjectList(ObjectType eObj)
		{
			// Each query below returns four columns, of which only position 2 (owner) and position
			// 3 (object name) are read; the leading 0 and '' fill positions 0 and 1.
			DataTable retTable = RenverelMetaDataHelper.CreateObjectTable();
			StringBuilder strQuery = new StringBuilder();
			bool options = false;
			int nCode = 0;
			int nRecNo = 0;
			ORACommand  oraCommand   = null; 

			switch(eObj)
			{
				case ObjectType.Synonym:
				case ObjectType.AllSynonyms:
					
					// Synonym and AllSynonyms run the same query over every synonym visible to the
					// user; rows are ordered by the target object's TABLE_NAME, not by the synonym
					// name.
					strQuery.Append("SELECT 0, '', A.OWNER, A.SYNONYM_NAME ");
					strQuery.Append("FROM SYS.ALL_SYNONYMS A ");
					strQuery.Append("ORDER BY A.TABLE_NAME");
					
					break;

				case ObjectType.UDT:
					// Oracle treats an empty string literal as NULL, so for UDT, User and Role the
					// owner column reads as null and SchemaName stays DBNull.
					strQuery.Append("SELECT 0, '', '', A.TYPE_NAME ");
					strQuery.Append("FROM SYS.ALL_TYPES A ");
					strQuery.Append("ORDER BY A.TYPE_NAME");

					break;

				case ObjectType.Package:
					strQuery.Append("SELECT 0, '', A.OWNER, A.OBJECT_NAME FROM SYS.ALL_OBJECTS A ");
					// The STATUS filter keeps invalid objects out of the package, view and
					// procedure lists.
					strQuery.Append("WHERE (A.STATUS <> 'INVALID') AND A.OBJECT_TYPE = 'PACKAGE' ");
					strQuery.Append("ORDER BY A.OBJECT_NAME");
					break;

				case ObjectType.DataType:
					// No SQL runs for data types; the list comes from typeNames in the branch
					// below.
					options = true;
					break;

				case ObjectType.Table:
					strQuery.Append("SELECT 0, '', A.OWNER, A.TABLE_NAME ");
					strQuery.Append("FROM SYS.ALL_TABLES A ");
					strQuery.Append("ORDER BY A.TABLE_NAME");
					break;

				case ObjectType.View:
					strQuery.Append("SELECT 0, '', A.OWNER, A.OBJECT_NAME FROM SYS.ALL_OBJECTS A ");
					strQuery.Append("WHERE (A.STATUS <> 'INVALID') AND A.OBJECT_TYPE = 'VIEW' ");
					strQuery.Append("ORDER BY A.OBJECT_NAME");
					break;

				case ObjectType.Procedure:
					strQuery.Append("SELECT 0, '', A.OWNER, A.OBJECT_NAME FROM SYS.ALL_OBJECTS A ");
					strQuery.Append("WHERE (A.STATUS <> 'INVALID') AND A.OBJECT_TYPE = 'PROCEDURE' ");
					strQuery.Append("ORDER BY A.OBJECT_NAME");
					break;

				case ObjectType.User:
					strQuery.Append("SELECT 0, '', '', A.USERNAME FROM SYS.ALL_USERS A ");
					strQuery.Append("ORDER BY A.USERNAME");
					break;
				
				case ObjectType.Role:
					// ROLE_SYS_PRIVS has one row per role and granted system privilege, so
					// DISTINCT is needed to list each role once.
					strQuery.Append("SELECT DISTINCT 0, '', '', ROLE from SYS.ROLE_SYS_PRIVS A ");
					strQuery.Append("ORDER BY A.ROLE");
					break;
			}
			// Data-type rows carry only RecNo, numbered from 1, and the type name; SchemaName and
			// Category are left null.
			if (options == true)
			{
				foreach (string datatype in typeNames)
				{
					nRecNo++;
					DataRow newRow = retTable.NewRow();
					newRow["RecNo"] = nRecNo;
					newRow["SchemaName"] = null;
					newRow["Category"] = null;
					newRow["ObjectName"] = datatype;
					retTable.Rows.Add(newRow);
				}

			}
			else
			{
				// An ObjectType with no case above arrives here with an empty query text.
				oraCommand = (ORACommand)m_oConnection.GetSQLCommand();

				nCode = oraCommand.Prepare( strQuery.ToString(), 0 );

				short cols = 0;

				ISQLCursor oraCursor;		
				nCode = oraCommand.Execute(out oraCursor, ref cols);
				RenverelErrorCode.RenverelCheck(oraCommand, nCode);

				ORACursor cursor = (ORACursor)oraCursor;

				string strColumn = "";
				int nColumnIsNull = 0;

				// Next returns 0 while a row is available; RecNo numbers rows from 1 in cursor
				// order.
				while(cursor.Next() == 0)
				{
					nRecNo++;
					DataRow newRow = retTable.NewRow();
					newRow["RecNo"] = nRecNo;

					nCode = cursor.GetString(2, ref strColumn, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);

					// A null owner leaves SchemaName as DBNull in the new row.
					if (nColumnIsNull == 0)
					{
						newRow["SchemaName"] = strColumn;
					}

					newRow["Category"] = null;
					nCode = cursor.GetString(3, ref strColumn, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);

					if (nColumnIsNull == 0)
					{
						newRow["ObjectName"] = strColumn;
					}

					strColumn = "";
					
					retTable.Rows.Add(newRow);

				}
				// The cursor is released before the command that produced it.
				cursor.Release();

				nCode = oraCommand.Release();
				RenverelErrorCode.RenverelCheck(oraCommand, nCode);
			}

			return retTable;
		}

		/// <summary>
		/// This function is part of the ISQLMetaData interface
		/// </summary>
		public DataTable GetTables(string szTableName, TableType eTable)
		{
			// The base query lists every valid object; whereClause narrows OBJECT_TYPE from the
			// TableType flags and is ANDed in as one parenthesised group.
			DataTable retTable = RenverelMetaDataHelper.CreateTableTable();
			StringBuilder strQuery = new StringBuilder("SELECT A.OWNER, A.OBJECT_NAME, A.OBJECT_TYPE ");
			strQuery.Append("FROM SYS.ALL_OBJECTS A WHERE (A.STATUS <> 'INVALID') ");
			StringBuilder whereClause = new StringBuilder();

			// Table and Dba together list all tables, Dba alone only SYS and SYSTEM tables, Table
			// alone all others. With eTable = Table | View the group becomes (A.OBJECT_TYPE =
			// 'TABLE') AND (A.OWNER <> 'SYS') AND (A.OWNER <> 'SYSTEM') OR (A.OBJECT_TYPE =
			// 'VIEW'); AND binds tighter than OR, so the owner tests limit only the tables.
			if ( ((((eTable & TableType.Table) != 0)) || 
				  (((eTable & TableType.Dba) != 0)))) 
			{
			  if ( ((eTable & TableType.Table) != 0) && ((eTable & TableType.Dba) != 0) )
				whereClause.Append("(A.OBJECT_TYPE = 'TABLE')");
			  else
				if ( ((eTable & TableType.Dba) != 0) )
				  whereClause.Append("(A.OBJECT_TYPE = 'TABLE') AND (A.OWNER = 'SYS' OR A.OWNER = 'SYSTEM')");
				else
				  whereClause.Append("(A.OBJECT_TYPE = 'TABLE') AND (A.OWNER <> 'SYS') AND (A.OWNER <> 'SYSTEM')");
                // OR is appended only when a later part will follow, so the group never ends in a
                // dangling OR.
                if ( (((eTable & TableType.View) != 0)) || (((eTable & TableType.Synonym) != 0)) )
					whereClause.Append(" OR ");
			}

			//Views
			if ( ((eTable & TableType.View) != 0)) 
			{
		  		whereClause.Append("(A.OBJECT_TYPE = 'VIEW')");
			
		  		if ( ((eTable & TableType.Synonym) != 0) )
					whereClause.Append(" OR ");
			} // TT_VIEW

			//Synonyms
			if ( ((eTable & TableType.Synonym) != 0)) 
			{
              whereClause.Append("(A.OBJECT_TYPE = 'SYNONYM')");
			} // TT_SYNONYM

			// With no Table, Dba, View or Synonym flag, whereClause stays empty and every valid
			// object type in ALL_OBJECTS is returned.
			if ( whereClause.Length > 0 )
			{
		  		strQuery.Append(" AND (");
				strQuery.Append(whereClause);
				strQuery.Append(") ");
			}

			// szTableName is a LIKE pattern, so % and _ act as wildcards; an empty string skips
			// the filter and null throws NullReferenceException at Length.
			if (szTableName.Length != 0)
			{
		  		strQuery.Append(" AND A.OBJECT_NAME LIKE '");
		  		strQuery.Append(EscapeLiteral(szTableName));
		  		strQuery.Append("' ");
			}

			// The META_OBJNAME value is matched exactly against OWNER.
			if (strObjName.Length != 0)
			{
		  		strQuery.Append(" AND A.OWNER = '");
		  		strQuery.Append(EscapeLiteral(strObjName));
		  		strQuery.Append("' ");
			}

			strQuery.Append("ORDER BY A.OWNER, A.OBJECT_NAME");

			int nCode = 0;
			int nRecNo = 0;

			ORACommand oraCommand = (ORACommand)m_oConnection.GetSQLCommand();

			nCode = oraCommand.Prepare( strQuery.ToString(), 0 );
            RenverelErrorCode.RenverelCheck(oraCommand, nCode);

            ISQLCursor oraCursor;
            short cols = 0;
			nCode = oraCommand.Execute(out oraCursor, ref cols);
            RenverelErrorCode.RenverelCheck(oraCommand, nCode);

			ORACursor cursor = (ORACursor)oraCursor;

			string strValue = "";
			int nValueIsNull = 0;

			while(cursor.Next() == 0)
			{
				nRecNo++;
				DataRow newRow = retTable.NewRow();
				newRow["RecNo"] = nRecNo;

				newRow["CatalogName"] = null;

				nCode = cursor.GetString(0, ref strValue, ref nValueIsNull);
				RenverelErrorCode.RenverelCheck(cursor, nCode);

				if (nValueIsNull == 0)
				{
					newRow["SchemaName"] = strValue;
					// Only the owner SYS, not SYSTEM, is marked Dba here, and the mark is
					// overwritten below whenever OBJECT_TYPE is TABLE, VIEW or SYNONYM, because
					// column 2 is read after column 0.
					if (String.Compare(strValue, "SYS") == 0)
						newRow["TableType"] = (int)TableType.Dba;
				}

				nCode = cursor.GetString(1, ref strValue, ref nValueIsNull);
				RenverelErrorCode.RenverelCheck(cursor, nCode);
				if (nValueIsNull == 0)
					newRow["TableName"] = strValue;

				nCode = cursor.GetString(2, ref strValue, ref nValueIsNull);
				RenverelErrorCode.RenverelCheck(cursor, nCode);
				if (nValueIsNull == 0)
				{
					if (String.Compare(strValue, "TABLE") == 0)
						newRow["TableType"] = (int)TableType.Table;

					if (String.Compare(strValue, "VIEW") == 0)
						newRow["TableType"] = (int)TableType.View;

					if (String.Compare(strValue, "SYNONYM") == 0)
						newRow["TableType"] = (int)TableType.Synonym;
				}
				retTable.Rows.Add(newRow);
			}
			cursor.Release();

			nCode = oraCommand.Release();
			RenverelErrorCode.RenverelCheck(oraCommand, nCode);

			return retTable;
		}

		/// <summary>
		/// This function is part of the ISQLMetaData interface
		/// </summary>
		public DataTable GetColumns(string szTableName, string szColumnName, ColumnType eCol)
		{
			// Select-list positions read below: 0 TABLE_NAME, 1 COLUMN_NAME, 2 COLUMN_ID, 3
			// DATA_TYPE, 5 DATA_LENGTH, 6 DATA_PRECISION, 7 DATA_SCALE, 8 NULLABLE, 11 OWNER;
			// positions 4, 9 and 10 are fetched but not read.
			DataTable retTable = RenverelMetaDataHelper.CreateColumnTable();
			StringBuilder strQuery = new StringBuilder();

			strQuery.Append("SELECT A.TABLE_NAME, A.COLUMN_NAME, A.COLUMN_ID, A.DATA_TYPE, ");
			strQuery.Append("A.DATA_TYPE_MOD, A.DATA_LENGTH,  A.DATA_PRECISION, ");
			strQuery.Append("A.DATA_SCALE, A.NULLABLE, A.LOW_VALUE, A.HIGH_VALUE, A.OWNER ");
			strQuery.Append("FROM SYS.ALL_TAB_COLUMNS A WHERE ");

			// The table clause is the one placed directly after WHERE; the column and owner
			// clauses each begin with AND, and both name filters are LIKE patterns.
			if (szTableName.Length != 0)
			{
				strQuery.Append("(A.TABLE_NAME LIKE '");
				strQuery.Append(EscapeLiteral(szTableName));
				strQuery.Append("') ");
			}

			if (szColumnName.Length != 0)
			{
				strQuery.Append("AND (A.COLUMN_NAME LIKE '");
				strQuery.Append(EscapeLiteral(szColumnName));
				strQuery.Append("') ");
			}

			if (strObjName.Length != 0)
			{
				strQuery.Append("AND A.OWNER ='");
				strQuery.Append(EscapeLiteral(strObjName));
				strQuery.Append("' ");
			}

			// Columns come grouped by table and in COLUMN_ID order, an order
			// GetRenverelSchemaTable keeps.
			strQuery.Append("ORDER BY  A.TABLE_NAME, A.COLUMN_ID");

			int nCode = 0;
			int nRecNo = 0;

			ORACommand oraCommand = (ORACommand)m_oConnection.GetSQLCommand();

			nCode = oraCommand.Prepare( strQuery.ToString(), 0 );
            RenverelErrorCode.RenverelCheck(oraCommand, nCode);

            ISQLCursor oraCursor;
            short cols = 0;
			nCode = oraCommand.Execute(out oraCursor, ref cols);
            RenverelErrorCode.RenverelCheck(oraCommand, nCode);

			ORACursor cursor = (ORACursor)oraCursor;

			string value = "";
			string dataType = "";
			StringBuilder builder = new StringBuilder();
			short ColumnPosition		= 0;
			short ColumnDataType		= 0;
			short ColumnSubType			= 0;
			short ColumnPrecision		= 0;
			short ColumnScale			= 0;
			short ColumnLength			= 0;
			int nColumnIsNull			= 0;

			// Rows are read only when Execute reports at least one result column; the cursor is
			// released either way.
			if ( cols > 0 )
			{
				while(cursor.Next() == 0)
				{
					nRecNo++;
					DataRow newRow = retTable.NewRow();
					newRow["RecNo"] = nRecNo;
					newRow["CatalogName"] = null;

					nCode = cursor.GetString(11, ref value, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						newRow["SchemaName"] = value;
					}

					nCode = cursor.GetString(0, ref value, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						newRow["TableName"] = value;
					}

					nCode = cursor.GetString(1, ref value, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						newRow["ColumnName"] = value;
					}

					// Numbers arrive as decimal text; Convert.ToInt16 parses them and throws
					// OverflowException above 32767, and Replace with null then empties the
					// builder so the next numeric read starts from an empty buffer.
					nCode = cursor.GetDecimalAsString(2, builder, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						ColumnPosition = Convert.ToInt16(builder.ToString());
						builder.Replace(builder.ToString(), null);
						newRow["ColumnPosition"] = ColumnPosition;
					}

					// Every column row is tagged ColumnType.DefaultValue.
					newRow["ColumnType"] = ColumnType.DefaultValue;

					nCode = cursor.GetString(3, ref dataType, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						newRow["ColumnTypeName"] = dataType;
					}

					// Type names missing from typeNames, such as a TIMESTAMP(6) column, give -1
					// and leave ColumnDataType and ColumnSubType as DBNull.
					if (dataType.Length != 0)
					{
						ColumnDataType = GetType(dataType);
						if (ColumnDataType != -1)
						{
							newRow["ColumnDataType"] = ColumnDataType;
						}

						ColumnSubType  = GetSubType(dataType);
						if (ColumnSubType  != -1)
						{
							newRow["ColumnSubType"] = ColumnSubType;
						}
					}

					// Precision is read before length: column 6 is DATA_PRECISION, 7 DATA_SCALE
					// and 5 DATA_LENGTH; a null precision or scale, as for character columns,
					// leaves the cell DBNull.
					nCode = cursor.GetDecimalAsString(6, builder, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						ColumnPrecision = Convert.ToInt16(builder.ToString());
						builder.Replace(builder.ToString(), null);
						newRow["ColumnPrecision"] = ColumnPrecision;
					}

					nCode = cursor.GetDecimalAsString(7, builder, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						ColumnScale = Convert.ToInt16(builder.ToString());
						builder.Replace(builder.ToString(), null);
						newRow["ColumnScale"] = ColumnScale;
					}

					nCode = cursor.GetDecimalAsString(5, builder, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						ColumnLength = Convert.ToInt16(builder.ToString());
						builder.Replace(builder.ToString(), null);
						newRow["ColumnLength"] = ColumnLength;
					}

					nCode = cursor.GetString(8, ref value, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					// NULLABLE holds Y or N; Y gives 1 and anything else 0.
					if (nColumnIsNull == 0)
					{
						if (String.Compare(value, "Y") == 0)
							newRow["ColumnNullable"] = 1;
						else
							newRow["ColumnNullable"] = 0;
					}
					retTable.Rows.Add(newRow);
				}

			}

			cursor.Release();

			nCode = oraCommand.Release();
			RenverelErrorCode.RenverelCheck(oraCommand, nCode);

			return retTable;
        }

		/// <summary>
		/// Index query joining index columns, indexes, constraints and table columns in one
		/// statement. Unlike GetIndices, it takes the primary-key mark from an outer join rather
		/// than a second query per index, and its ColumnPosition is the column's COLUMN_ID in the
		/// table rather than its position in the index.
		/// </summary>
		public DataTable GetIndices_old(string szTableName, IndexType uIndexType)
		{
			DataTable retTable = RenverelMetaDataHelper.CreateIndexTable();
			StringBuilder strQuery = new StringBuilder();
			StringBuilder strBuilder = new StringBuilder();

			strQuery.Append("SELECT A.INDEX_OWNER, A.TABLE_NAME, A.INDEX_NAME, A.COLUMN_NAME, T.COLUMN_ID, ");
			strQuery.Append("C.CONSTRAINT_NAME, I.UNIQUENESS, A.DESCEND, C.CONSTRAINT_TYPE FROM ");
			strQuery.Append("SYS.ALL_IND_COLUMNS A, SYS.ALL_INDEXES I, SYS.ALL_CONSTRAINTS C, SYS.ALL_TAB_COLUMNS T ");
			strQuery.Append("WHERE ");
			if( strObjName.Length != 0 )
			{
				strQuery.Append("A.INDEX_OWNER = '");
				strQuery.Append(EscapeLiteral(strObjName));
				strQuery.Append("' ");
			}
			else
				strQuery.Append("A.INDEX_OWNER = '%' ");

			if( szTableName.Length != 0 )
			{
				strQuery.Append("AND A.TABLE_NAME LIKE '");
				strQuery.Append(EscapeLiteral(szTableName));
				strQuery.Append("' ");
			}
			else
				strQuery.Append("AND A.TABLE_NAME LIKE '%' ");

			strQuery.Append("AND A.INDEX_NAME LIKE '%' ");
			// PrimaryKey tests the constraint type while Unique and NonUnique test UNIQUENESS, and
			// the chosen tests are ORed: PrimaryKey | NonUnique gives AND ( C.CONSTRAINT_TYPE =
			// 'P'  OR I.UNIQUENESS = 'NONUNIQUE' ). With none of the three flags no such filter is
			// added.
			if( ((uIndexType & IndexType.Unique) != 0 ) || ((uIndexType & IndexType.NonUnique) != 0 ) ||
				((uIndexType & IndexType.PrimaryKey) != 0) )
			{
				if( ((uIndexType & IndexType.PrimaryKey) != 0) )
				{
					strBuilder.Append("C.CONSTRAINT_TYPE = 'P' ");
					if( ((uIndexType & IndexType.Unique) != 0 ) || ((uIndexType & IndexType.NonUnique) != 0) )
						strBuilder.Append(" OR ");
				}
		  
				if( (uIndexType & IndexType.Unique) != 0)
				{
					strBuilder.Append("I.UNIQUENESS = 'UNIQUE' ");
					if( (uIndexType & IndexType.NonUnique) != 0)
						strBuilder.Append(" OR ");
				}
		  
				if( (uIndexType & IndexType.NonUnique) != 0)
				{
					strBuilder.Append("I.UNIQUENESS = 'NONUNIQUE' ");
				}
				strQuery.Append("AND ( ");
				strQuery.Append(strBuilder.ToString());
				strQuery.Append(")");
			}

			strQuery.Append(" AND A.INDEX_OWNER = I.OWNER AND I.OWNER = T.OWNER");
			strQuery.Append(" AND A.TABLE_NAME = I.TABLE_NAME AND I.TABLE_NAME = T.TABLE_NAME");
			strQuery.Append(" AND A.INDEX_NAME = I.INDEX_NAME AND T.COLUMN_NAME = A.COLUMN_NAME");
			// (+) is Oracle's outer-join mark: indexes with no constraint of the same name still
			// appear, with null constraint columns.
			strQuery.Append(" AND C.CONSTRAINT_NAME(+) = A.INDEX_NAME ");
			strQuery.Append("ORDER BY ");
			// Ordering by COLUMN_POSITION keeps each index's columns adjacent and in key order.
			strQuery.Append("A.INDEX_OWNER, A.TABLE_NAME, A.INDEX_NAME, A.COLUMN_POSITION");

			int nCode = 0;
			int nRecNo = 0;

			ORACommand oraCommand = (ORACommand)m_oConnection.GetSQLCommand();

			nCode = oraCommand.Prepare( strQuery.ToString(), 0 );
			RenverelErrorCode.RenverelCheck(oraCommand, nCode);

			ISQLCursor oraCursor;
			short cols = 0;
			nCode = oraCommand.Execute(out oraCursor, ref cols);
			RenverelErrorCode.RenverelCheck(oraCommand, nCode);

			if( cols > 0 )
			{
				ORACursor cursor = (ORACursor)oraCursor;
				string		struName		=		"";
				StringBuilder decimalBuilder	=		new StringBuilder();
				short ColumnPosition		=		0;
				int nColumnIsNull			=		0;
				IndexType indexType = 0;

				while(cursor.Next() == 0)
				{
					nRecNo++;
					DataRow newRow = retTable.NewRow();
					newRow["RecNo"] = nRecNo;
					newRow["CatalogName"] = null;

					nCode = cursor.GetString(0, ref struName, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						newRow["SchemaName"] = struName;
					}
			  
					nCode = cursor.GetString(1, ref struName, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						newRow["TableName"] = struName;
					}

					nCode = cursor.GetString(2, ref struName, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						newRow["IndexName"] = struName;
					}

					nCode = cursor.GetString(3, ref struName, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						newRow["ColumnName"] = struName;
					}

					nCode = cursor.GetDecimalAsString(4, decimalBuilder, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						ColumnPosition = Convert.ToInt16(decimalBuilder.ToString());
						decimalBuilder.Replace(decimalBuilder.ToString(), null);
						newRow["ColumnPosition"] = ColumnPosition;
					}

					// Position 5 is the constraint name from the outer join; a null or empty value
					// leaves PKeyName unset.
					nCode = cursor.GetString(5, ref struName, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0 && struName.Length != 0)
					{
						newRow["PKeyName"] = struName;
					}

					// IndexType is built only when UNIQUENESS is present: Unique or NonUnique,
					// plus PrimaryKey when the joined constraint type is P, so a primary key's
					// index gives Unique | PrimaryKey.
					nCode = cursor.GetString(6, ref struName, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						indexType = 0;

						if (String.Compare(struName, "UNIQUE") == 0)
							indexType |= IndexType.Unique;

						if (String.Compare(struName, "NONUNIQUE") == 0)
							indexType |= IndexType.NonUnique;

						cursor.GetString(8, ref struName, ref nColumnIsNull);
						RenverelErrorCode.RenverelCheck(cursor, nCode);
						if (nColumnIsNull == 0 && String.Compare(struName, "P") == 0)
						{
							indexType |= IndexType.PrimaryKey;
						}

						newRow["IndexType"] = indexType;
					}

					// DESCEND holds ASC or DESC; any value other than ASC is recorded as D.
					nCode = cursor.GetString(7, ref struName, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						if (String.Compare(struName, "ASC") == 0)
							newRow["SortOrder"] = "A";
						else
							newRow["SortOrder"] = "D";
					}

					newRow["Filter"] = null;

					retTable.Rows.Add(newRow);
				}
				cursor.Release();
			}

			nCode = oraCommand.Release();
			RenverelErrorCode.RenverelCheck(oraCommand, nCode);

			return retTable;
		}

		public DataTable GetIndices(string szTableName, IndexType uIndexType)
		{
			// Select-list positions: 0 owner, 1 table, 2 index name, 3 column, 4 position within
			// the index, 5 UNIQUENESS, 6 DESCEND. Primary-key status is not part of this query; it
			// is found per index with a second query on ALL_CONSTRAINTS.
			DataTable retTable = RenverelMetaDataHelper.CreateIndexTable();
			StringBuilder strQuery = new StringBuilder();
			StringBuilder strBuilder = new StringBuilder();

			strQuery.Append("SELECT A.OWNER, B.TABLE_NAME, B.INDEX_NAME, B.COLUMN_NAME, B.COLUMN_POSITION, A.UNIQUENESS, B.DESCEND ");
			strQuery.Append("FROM SYS.ALL_INDEXES A, SYS.ALL_IND_COLUMNS B ");
			strQuery.Append("WHERE ");
			// An empty owner filter becomes LIKE '%', which matches every owner, so the later
			// clauses can always begin with AND.
			if( strObjName.Length != 0 )
			{
				strQuery.Append("A.OWNER = '");
				strQuery.Append(EscapeLiteral(strObjName));
				strQuery.Append("' ");
			}
			else
				strQuery.Append("A.OWNER LIKE '%' ");


			if( szTableName.Length != 0 )
			{
				strQuery.Append("AND A.TABLE_NAME LIKE '");
				strQuery.Append(EscapeLiteral(szTableName));
				strQuery.Append("' ");
			}
			else
				strQuery.Append("AND A.TABLE_NAME LIKE '%' ");

			// Primary keys are matched through UNIQUENESS = 'UNIQUE', so PrimaryKey and Unique
			// produce the same filter: PrimaryKey | Unique gives AND ( A.UNIQUENESS = 'UNIQUE' ),
			// and adding NonUnique turns it into UNIQUE OR NONUNIQUE.
			if( ((uIndexType & IndexType.Unique) != 0) || ((uIndexType & IndexType.NonUnique) != 0 ) ||
				((uIndexType & IndexType.PrimaryKey) != 0) )
			{
				if ((uIndexType & IndexType.PrimaryKey) != 0 || (uIndexType & IndexType.Unique) != 0)
				{
					strBuilder.Append("A.UNIQUENESS = 'UNIQUE' ");
					if( ((uIndexType & IndexType.NonUnique) != 0) )
						strBuilder.Append(" OR ");
				}
		  
				if( (uIndexType & IndexType.NonUnique) != 0)
				{
					strBuilder.Append("A.UNIQUENESS = 'NONUNIQUE' ");
				}
				strQuery.Append("AND ( ");
				strQuery.Append(strBuilder.ToString());
				strQuery.Append(")");
			}

			// Joins each index to its columns by owner and index name.
			strQuery.Append(" AND A.OWNER = B.INDEX_OWNER AND A.INDEX_NAME = B.INDEX_NAME ");
			strQuery.Append("ORDER BY B.INDEX_OWNER, B.TABLE_NAME, B.INDEX_NAME, B.COLUMN_POSITION");

			int nCode = 0;
			int nRecNo = 0;

			ORACommand oraCommand = (ORACommand)m_oConnection.GetSQLCommand();

			nCode = oraCommand.Prepare( strQuery.ToString(), 0 );
            RenverelErrorCode.RenverelCheck(oraCommand, nCode);

			ISQLCursor oraCursor;
			short cols = 0;
            nCode = oraCommand.Execute(out oraCursor, ref cols);
            RenverelErrorCode.RenverelCheck(oraCommand, nCode);

			if( cols > 0 )
			{
				ORACursor cursor = (ORACursor)oraCursor;
				string		struName		=		"";
                // constName holds the current row's index name and PKConstName the index whose
                // primary-key lookup ran last; indexFirstRow is that index's first row, whose
                // values the later rows copy.
                string      constName       =       "";
				string      PKConstName  =       "";
				StringBuilder decimalBuilder	=		new StringBuilder();
				short ColumnPosition		=		0;
				int nColumnIsNull			=		0;
				IndexType indexType = 0;
				DataRow indexFirstRow = null;

				while(cursor.Next() == 0)
				{
					nRecNo++;
					DataRow newRow = retTable.NewRow();
					newRow["RecNo"] = nRecNo;
					newRow["CatalogName"] = null;

					nCode = cursor.GetString(0, ref struName, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						newRow["SchemaName"] = struName;
					}
			  
					nCode = cursor.GetString(1, ref struName, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						newRow["TableName"] = struName;
					}

					// Read into constName rather than struName because it decides below whether a
					// new index has started.
					nCode = cursor.GetString(2, ref constName, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						newRow["IndexName"] = constName;
					}

					nCode = cursor.GetString(3, ref struName, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						newRow["ColumnName"] = struName;
					}

					nCode = cursor.GetDecimalAsString(4, decimalBuilder, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						ColumnPosition = Convert.ToInt16(decimalBuilder.ToString());
						decimalBuilder.Replace(decimalBuilder.ToString(), null);
						newRow["ColumnPosition"] = ColumnPosition;
					}

					nCode = cursor.GetString(5, ref struName, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					// IndexType from UNIQUENESS may be replaced below when the index backs a
					// primary key.
					if (nColumnIsNull == 0)
					{
						indexType = 0;

						if (String.Compare(struName, "UNIQUE") == 0)
							indexType |= IndexType.Unique;

						if (String.Compare(struName, "NONUNIQUE") == 0)
							indexType |= IndexType.NonUnique;

						newRow["IndexType"] = indexType;
					}
					nCode = cursor.GetString(6, ref struName, ref nColumnIsNull);
					RenverelErrorCode.RenverelCheck(cursor, nCode);
					if (nColumnIsNull == 0)
					{
						if (String.Compare(struName, "ASC") == 0)
							newRow["SortOrder"] = "A";
						else
							newRow["SortOrder"] = "D";
					}
					// Rows arrive ordered by owner, table, index name and column position, so all
					// columns of one index are adjacent. The primary-key lookup therefore runs
					// once per index, on its first column row; later rows of the same index take
					// the key name and IndexType of that first row.
					if (constName != PKConstName)
					{
						PKConstName = constName;
						indexFirstRow = newRow;
						// The lookup matches a primary-key constraint whose name equals the index
						// name; the name is escaped because it is spliced in as a literal.
						StringBuilder PKQuery = new StringBuilder();
						//Find if the Constraint (Index) is part of a Primary Key
						PKQuery.Append("SELECT OWNER, CONSTRAINT_NAME, CONSTRAINT_TYPE, TABLE_NAME FROM SYS.ALL_CONSTRAINTS ");
						PKQuery.Append("WHERE CONSTRAINT_TYPE = 'P' AND CONSTRAINT_NAME ='");
						PKQuery.Append(EscapeLiteral(constName));
						PKQuery.Append("'");
						ORACommand PKCommand = (ORACommand)m_oConnection.GetSQLCommand();
						nCode = PKCommand.Prepare( PKQuery.ToString(), 0 );
						RenverelErrorCode.RenverelCheck(PKCommand, nCode);

						ISQLCursor PKCursor;
						short PKCols = 0;
						nCode = PKCommand.Execute(out PKCursor, ref PKCols);
						RenverelErrorCode.RenverelCheck(PKCommand, nCode);

						if( cols > 0 )
						{
							ORACursor PKOraCursor = (ORACursor)PKCursor;
							// Only the first matching constraint row is used. A match sets
							// PKeyName and replaces IndexType with PrimaryKey alone, so the Unique
							// bit taken from UNIQUENESS is not kept.
							if (PKOraCursor.Next() == 0)
							{
								nCode = PKOraCursor.GetString(1, ref struName, ref nColumnIsNull);
								RenverelErrorCode.RenverelCheck(PKOraCursor, nCode);
								if (nColumnIsNull == 0 && struName.Length != 0)
								{
									newRow["PKeyName"] = struName;
								}
								newRow["IndexType"] = IndexType.PrimaryKey;
							}
							// The inner cursor and command are released for each index, before the
							// outer loop moves on.
							PKOraCursor.Release();
						}
						nCode = PKCommand.Release();
						RenverelErrorCode.RenverelCheck(PKCommand, nCode);
					}
					else
					{
						// Later columns of the same index inherit the first row's key name and
						// type, which keeps PKeyName DBNull when no primary key was found.
						newRow["PKeyName"] = indexFirstRow["PKeyName"];
						newRow["IndexType"] = indexFirstRow["IndexType"];
					}
					
					newRow["Filter"] = null;

					retTable.Rows.Add(newRow);
				}
				cursor.Release();
			}

			nCode = oraCommand.Release();
			RenverelErrorCode.RenverelCheck(oraCommand, nCode);

			return retTable;
		}

		/// <summary>
		/// This function is part of the ISQLMetaData interface
		/// </summary>
		public DataTable GetProcedures(string szProcName, ProcedureType eProc)
		{
			// One row per owner, package and subprogram name: position 0 owner, 1 name, 2 COUNT(*)
			// of its ALL_ARGUMENTS rows, 3 package name, which is selected but not read.
			// ALL_OBJECTS supplies the validity and object-type filters.
			DataTable retTable = RenverelMetaDataHelper.CreateProcedureTable();
			StringBuilder strQuery = new StringBuilder();
			StringBuilder strBuilder = new StringBuilder();

			strQuery.Append("SELECT A.OWNER, A.OBJECT_NAME, COUNT(*), A.PACKAGE_NAME ");
			strQuery.Append("FROM SYS.ALL_ARGUMENTS A, SYS.ALL_OBJECTS O ");
			strQuery.Append("WHERE O.OBJECT_ID = A.OBJECT_ID AND O.STATUS <> 'INVALID' ");

			if (strObjName.Length != 0)
			{
				strQuery.Append("AND A.OWNER= '");
				strQuery.Append(EscapeLiteral(strObjName));
				strQuery.Append("' ");
			}

			if (szProcName.Length != 0)
			{
				strQuery.Append("AND A.OBJECT_NAME LIKE '");
				strQuery.Append(EscapeLiteral(szProcName));
				strQuery.Append("' ");
			}

		 
			// The package name is a LIKE pattern; without one, packaged subprograms are excluded
			// unless the Package flag is set. The PACKAGE_NAME = OBJECT_NAME case keeps rows whose
			// package and subprogram share a name.
			if (m_packageName.Length != 0)
			{
				strQuery.Append("AND (A.PACKAGE_NAME LIKE '");
				strQuery.Append(EscapeLiteral(m_packageName));
				strQuery.Append("') ");
			}
			else
				if ((eProc & ProcedureType.Package) == 0)
				strQuery.Append(" AND (A.PACKAGE_NAME IS NULL OR A.PACKAGE_NAME = A.OBJECT_NAME) ");

 
			// SysProcedure narrows owners to SYS and SYSTEM; it is ANDed with the type filter
			// below, not ORed to it.
			if ((eProc & ProcedureType.SysProcedure) != 0)
			{
				strQuery.Append("AND (A.OWNER = 'SYS' OR A.OWNER = 'SYSTEM') ");
			}

			// OBJECT_TYPE tests are ORed; for a packaged subprogram ALL_ARGUMENTS.OBJECT_ID is the
			// package's id, so only the PACKAGE test matches it. Procedure | Function gives AND
			// (O.OBJECT_TYPE = 'PROCEDURE' OR O.OBJECT_TYPE = 'FUNCTION' ).
			if( ((eProc & ProcedureType.Procedure) != 0 ) || ((eProc & ProcedureType.Function) != 0 ) ||
				((eProc & ProcedureType.Package) != 0) )
			{
				if( ((eProc & ProcedureType.Procedure) != 0) )
				{
					strBuilder.Append("O.OBJECT_TYPE = 'PROCEDURE' ");
					if( ((eProc & ProcedureType.Function) != 0 ) || ((eProc & ProcedureType.Package) != 0) )
						strBuilder.Append("OR ");
				}
		  
				if((eProc & ProcedureType.Function) != 0)
				{
					strBuilder.Append("O.OBJECT_TYPE = 'FUNCTION' ");
					if( (eProc & ProcedureType.Package) != 0)
						strBuilder.Append("OR ");
				}
		  
				if( (eProc & ProcedureType.Package) != 0)
				{
					strBuilder.Append("O.OBJECT_TYPE = 'PACKAGE' ");
				}
				strQuery.Append("AND (");
				strQuery.Append(strBuilder.ToString());
				strQuery.Append(") ");
			}
			
			// Grouping by package keeps same-named subprograms of different packages apart;
			// overloads inside one package fall into one group and their argument rows are counted
			// together.
			strQuery.Append("GROUP BY A.OWNER, A.PACKAGE_NAME, A.OBJECT_NAME ");
			strQuery.Append("ORDER BY A.OWNER, A.PACKAGE_NAME, A.OBJECT_NAME");

			int nCode = 0;
			int nRecNo = 0;
			ORACommand oraCommand = (ORACommand)m_oConnection.GetSQLCommand();

			nCode = oraCommand.Prepare(strQuery.ToString(), 0);
            RenverelErrorCode.RenverelCheck(oraCommand, nCode);

			ISQLCursor oraCursor;
			short cols = 0;
			nCode = oraCommand.Execute(out oraCursor, ref cols);
			RenverelErrorCode.RenverelCheck(oraCommand, nCode);

			ORACursor cursor = (ORACursor)oraCursor;
			StringBuilder builder = new StringBuilder();
			string struName					=		"";
			short nInparams							=		0;
			short nOutparams						=		0;
			int nColumnIsNull						=		0;

			while (cursor.Next() == 0)
			{
				nRecNo++;
				DataRow newRow = retTable.NewRow();
				newRow["RecNo"] = nRecNo;
				newRow["CatalogName"] = null;

				nCode = cursor.GetString(0, ref struName, ref nColumnIsNull);
				RenverelErrorCode.RenverelCheck(cursor, nCode);
				if (nColumnIsNull == 0)
				{
					newRow["SchemaName"] = struName;
				}
			  
				nCode = cursor.GetString(1, ref struName, ref nColumnIsNull);
				RenverelErrorCode.RenverelCheck(cursor, nCode);
				if (nColumnIsNull == 0)
				{
					newRow["ProcName"] = struName;
				}

				// Every row is typed Procedure, whichever OBJECT_TYPE matched.
				newRow["ProcType"] = (int)ProcedureType.Procedure;

				// COUNT(*) counts every ALL_ARGUMENTS row in the group; a null count is stored as
				// 0.
				nCode = cursor.GetDecimalAsString(2, builder, ref nColumnIsNull);
				RenverelErrorCode.RenverelCheck(cursor, nCode);
				if (nColumnIsNull == 0)
				{
					nInparams = Convert.ToInt16(builder.ToString());
					builder.Replace(builder.ToString(), null);
					newRow["InParams"] = nInparams;
				}
				else
					newRow["InParams"] = 0;

				// This reads column 2 again, so OutParams holds the same count as InParams.
				nCode = cursor.GetDecimalAsString(2, builder, ref nColumnIsNull);
				RenverelErrorCode.RenverelCheck(cursor, nCode);

				if (nColumnIsNull == 0)
				{
					nOutparams = Convert.ToInt16(builder.ToString());
					builder.Replace(builder.ToString(), null);
					newRow["OutParams"] = nOutparams;
				}
				else
					newRow["OutParams"] = 0;

				retTable.Rows.Add(newRow);
			}

			cursor.Release();

			nCode = oraCommand.Release();
			RenverelErrorCode.RenverelCheck(oraCommand, nCode);

			return retTable;
		}

		/// <summary>
		/// This function is part of the ISQLMetaData interface
		/// </summary>
		public DataTable GetProcedureParams(string szProcName, string szParamName)
		{
			// Positions: 0 owner, 1 subprogram, 2 argument name, 3 POSITION, 4 IN_OUT, 5
			// DATA_TYPE, 6 DATA_LENGTH, 7 DATA_PRECISION, 8 DATA_SCALE; TYPE_NAME at 9 is not
			// read. DATA_LEVEL = 0 keeps top-level arguments and drops the attribute rows of
			// composite types.
			DataTable retTable = RenverelMetaDataHelper.CreateProcedureParamsTable();
			StringBuilder strQuery = new StringBuilder();

			strQuery.Append("SELECT A.OWNER, A.OBJECT_NAME, A.ARGUMENT_NAME, A.POSITION, A.IN_OUT, A.DATA_TYPE, ");
			strQuery.Append("A.DATA_LENGTH, A.DATA_PRECISION,  A.DATA_SCALE,  A.TYPE_NAME ");
			strQuery.Append("FROM SYS.ALL_ARGUMENTS A WHERE (A.DATA_LEVEL = 0) AND ");

			// Even the default LIKE '%' is not true for a NULL ARGUMENT_NAME, so unnamed rows,
			// such as a function's return value, are left out.
			if( szParamName.Length != 0 )
			{
				strQuery.Append("A.ARGUMENT_NAME LIKE '");
				strQuery.Append(EscapeLiteral(szParamName));
				strQuery.Append("' AND ");
			}
			else
				strQuery.Append("A.ARGUMENT_NAME LIKE '%' AND ");

			// The subprogram name is compared with =, not LIKE, so it is not a pattern; this
			// method adds no owner filter.
			if( szProcName.Length != 0 )
			{
				strQuery.Append("A.OBJECT_NAME = '");
				strQuery.Append(EscapeLiteral(szProcName));
				strQuery.Append("' AND ");
			}
			else
				strQuery.Append("A.OBJECT_NAME LIKE '%' AND ");

			// Only standalone subprograms qualify, and with no ORDER BY the rows come in whatever
			// order the server returns.
			strQuery.Append("(A.PACKAGE_NAME IS NULL OR A.PACKAGE_NAME = A.OBJECT_NAME) ");

			int nCode = 0;
			int nRecNo = 0;

			ORACommand oraCommand = (ORACommand)m_oConnection.GetSQLCommand();

			nCode = oraCommand.Prepare( strQuery.ToString(), 0 );
            RenverelErrorCode.RenverelCheck(oraCommand, nCode);

            ISQLCursor oraCursor;
            short cols = 0;
			nCode = oraCommand.Execute(out oraCursor, ref cols);
            RenverelErrorCode.RenverelCheck(oraCommand, nCode);

			ORACursor cursor = (ORACursor)oraCursor;

            StringBuilder builder = new StringBuilder();
            string value = "";
            string dataType = "";
			short ParamPosition			=	0;
			short ParamPrecision		=	0;
			short ParamScale			=	0;
            int ParamLength			=	0;
			short ParamDataType  = 0;
			short ParamSubType   = 0;
			int nColumnIsNull		=		0;



			while(cursor.Next() == 0)
			{
				nRecNo++;
				DataRow newRow = retTable.NewRow();
				newRow["RecNo"] = nRecNo;
				newRow["CatalogName"] = null;

				nCode = cursor.GetString(0, ref value, ref nColumnIsNull);
				RenverelErrorCode.RenverelCheck(cursor, nCode);
				if (nColumnIsNull == 0)
				{
					newRow["SchemaName"] = value;
				}

				nCode = cursor.GetString(1, ref value, ref nColumnIsNull);
				RenverelErrorCode.RenverelCheck(cursor, nCode);
				if (nColumnIsNull == 0)
				{
					newRow["ProcName"] = value;
				}

				nCode = cursor.GetString(2, ref value, ref nColumnIsNull);
				RenverelErrorCode.RenverelCheck(cursor, nCode);
				if (nColumnIsNull == 0)
				{
					newRow["ParamName"] = value;
				}

				// A null POSITION is stored as 0.
				nCode = cursor.GetDecimalAsString(3, builder, ref nColumnIsNull);
				RenverelErrorCode.RenverelCheck(cursor, nCode);
				if (nColumnIsNull == 0)
				{
					ParamPosition = Convert.ToInt16(builder.ToString());
					builder.Replace(builder.ToString(), null);
					newRow["ParamPosition"] = ParamPosition;
				}
				else 
				    newRow["ParamPosition"] = 0;     

				nCode = cursor.GetString(4, ref value, ref nColumnIsNull);
				RenverelErrorCode.RenverelCheck(cursor, nCode);
				// Oracle reports IN, OUT or IN/OUT; any other value leaves ParamType DBNull.
				if (nColumnIsNull == 0)
				{
					if (String.Compare(value, "IN") == 0)
					newRow["ParamType"] = RenverelParamType.Input;
					if (String.Compare(value, "IN/OUT") == 0)
					newRow["ParamType"] = RenverelParamType.InputOutput;
					if (String.Compare(value, "OUT") == 0)
					newRow["ParamType"] = RenverelParamType.Output;

				}

				nCode = cursor.GetString(5, ref dataType, ref nColumnIsNull);
                RenverelErrorCode.RenverelCheck(cursor, nCode);
				// The type name goes through the same typeNames lookup as in GetColumns; unknown
				// names leave the type cells DBNull.
				if (nColumnIsNull == 0 && dataType.Length != 0)
				{
					newRow["ParamTypeName"] = dataType;
			
					ParamDataType = GetType(dataType);
					if (ParamDataType != -1)
					{
						newRow["ParamDataType"] = ParamDataType;
					}

					ParamSubType  = GetSubType(dataType);
					if (ParamSubType  != -1)
					{
						newRow["ParamSubtype"] = ParamSubType;
					}
				}	

				nCode = cursor.GetDecimalAsString(7, builder, ref nColumnIsNull);
				RenverelErrorCode.RenverelCheck(cursor, nCode);
				if (nColumnIsNull == 0)
				{
					ParamPrecision = Convert.ToInt16(builder.ToString());
					builder.Replace(builder.ToString(), null);
					newRow["ParamPrecision"] = ParamPrecision;
				}

				nCode = cursor.GetDecimalAsString(8, builder, ref nColumnIsNull);
				RenverelErrorCode.RenverelCheck(cursor, nCode);
				if (nColumnIsNull == 0)
				{
					ParamScale = Convert.ToInt16(builder.ToString());
					builder.Replace(builder.ToString(), null);
					newRow["ParamScale"] = ParamScale;
				}

				// Length is parsed with ToInt32, unlike the Int16 fields, so large DATA_LENGTH
				// values still fit.
				nCode = cursor.GetDecimalAsString(6, builder, ref nColumnIsNull);
				RenverelErrorCode.RenverelCheck(cursor, nCode);
				if (nColumnIsNull == 0)
				{
					ParamLength = Convert.ToInt32(builder.ToString());
					builder.Replace(builder.ToString(), null);
					newRow["ParamLength"] = ParamLength;
				}

				// Nullability is always reported as 0 for parameters.
				newRow["ParamNullable"] = 0;
			  
				retTable.Rows.Add(newRow);
			}

			cursor.Release();

			nCode = oraCommand.Release();
			RenverelErrorCode.RenverelCheck(oraCommand, nCode);

			return retTable;

		}

		/// <summary>
		/// The table name comes from the command text, stripped of double quotes and split on dots:
		/// "APP"."ORDERS" becomes APP.ORDERS, then strObjName is APP and szTable is ORDERS. A name
		/// with one or three parts is passed on whole and strObjName keeps its earlier value.
		/// </summary>
		public DataTable GetSchemaTable(System.Data.IDataReader reader, System.Data.IDbCommand command)
		{
			DataTable schemaTable = RenverelMetaDataHelper.CreateSchemaTable();

			string szTable = RenverelMetaDataHelper.GetTableName(command.CommandText, command.CommandType);
			szTable = szTable.Replace("\"", null);
			string[] splitNames = szTable.Split('.');
			if (splitNames.Length == 2)
			{
				// This owner stays in strObjName after the call, so it also filters later
				// GetTables, GetColumns, GetIndices and GetProcedures calls; unlike SetProperty,
				// it is not upper-cased.
				strObjName = splitNames[0];
				szTable = splitNames[1];
			}

			GetRenverelSchemaTable(reader, szTable, schemaTable);

			return schemaTable;
		}

		/// <summary>
		/// Fills dt with one row per table column that the reader projects, then marks key and
		/// unique columns from the index list.
		/// </summary>
		private void GetRenverelSchemaTable(IDataReader dr, string szTableName, DataTable dt)
		{
			// szTableName is used as a LIKE pattern with an empty column filter; the owner filter
			// is whatever strObjName holds at this point.
			DataTable metaDataCol = GetColumns(szTableName, "", 0);
			foreach (DataRow oneCol in metaDataCol.Rows)
			{
				// Columns absent from the reader's result are skipped, so dt holds only projected
				// columns, in table column order.
				if (!RenverelMetaDataHelper.IsProjectedColumn(dr, oneCol["ColumnName"].ToString()))
					continue;

				DataRow dataRow = dt.NewRow();

				dataRow["ColumnName"] = oneCol["ColumnName"];
				dataRow["ColumnOrdinal"] = oneCol["ColumnPosition"];
				dataRow["ColumnSize"] = oneCol["ColumnLength"];
				dataRow["NumericPrecision"] = oneCol["ColumnPrecision"];
				dataRow["NumericScale"] = oneCol["ColumnScale"];

				// The ColumnDataType cell is empty for a type name not in typeNames.
				int colType = oneCol["ColumnDataType"] != DBNull.Value ? (short)oneCol["ColumnDataType"] : (int)RenverelType.Unknown;
				dataRow["DataType"] = GetNetType(colType);
				dataRow["ProviderType"] = oneCol["ColumnDataType"];
				// IsLong is true for every Bytes code, which typeCodes assigns to BLOB, LONG RAW,
				// CLOB, NCLOB, LONG and BFILE.
				dataRow["IsLong"] = (colType == (int)RenverelType.Bytes);

				dataRow["AllowDBNull"] = (short)oneCol["ColumnNullable"];
				dataRow["IsReadOnly"] = false;
				dataRow["IsRowVersion"] = false;
				dataRow["IsUnique"] = false;
				dataRow["IsKeyColumn"] = false;
				dataRow["BaseSchemaName"] = oneCol["SchemaName"];
				dataRow["BaseCatalogName"] = null;
				dataRow["BaseTableName"] = oneCol["TableName"];
				dataRow["BaseColumnName"] = oneCol["ColumnName"];
				dataRow["ProviderSubType"] = oneCol["ColumnSubType"];

				dt.Rows.Add(dataRow);
				// AcceptChanges runs after each added row, so the rows end up Unchanged.
				dt.AcceptChanges();
			}

			// Asks GetIndices for PrimaryKey | Unique, which its SQL turns into UNIQUENESS =
			// 'UNIQUE'.
			DataTable dtMetaDataIndex = GetIndices(szTableName, IndexType.PrimaryKey | IndexType.Unique);
			DataRow[] dtRowArr;
			foreach (DataRow oneIndex in dtMetaDataIndex.Rows)
			{
				// The index row's cell at ordinal 5 is matched against ColumnName through a
				// DataTable.Select filter; doubling single quotes keeps a quote in the name inside
				// the filter literal. Only the first matching schema row is updated.
				dtRowArr = dt.Select("ColumnName='" + EscapeLiteral(oneIndex[5].ToString()) + "'");
				if (dtRowArr.Length > 0)
				{
					short indexType = (short)oneIndex["IndexType"];
					dtRowArr[0].BeginEdit();
					// Because GetIndices replaces the type of a primary-key index with PrimaryKey
					// alone, those columns get IsKeyColumn, while columns of other unique indexes
					// get IsUnique.
					if ((indexType & (int)IndexType.PrimaryKey) != 0)
					{
						dtRowArr[0]["IsKeyColumn"] = true;
					}

					if ((indexType & (int)IndexType.Unique) != 0)
					{
						dtRowArr[0]["IsUnique"] = true;
					}
					dtRowArr[0].EndEdit();
				}
			}
		}

		/// <summary>
		/// Returns the typeCodes entry for an exact, case-sensitive match in typeNames, or -1 for
		/// an empty or unknown name; NUMBER gives Decimal and number gives -1.
		/// </summary>
		private short GetType(string columnType)
		{
			int index = 0;
			short renverelType = -1;
			if (columnType.Length != 0)
			{
				index = Array.IndexOf(typeNames, columnType);
				if (index != -1)
				{
					renverelType = typeCodes[index];
				}
			}
			return renverelType;
		}

		/// <summary>
		/// Same lookup into typeExtended; LONG gives LongText, and an unknown name gives -1.
		/// </summary>
		private short GetSubType(string columnType)
		{
			int index = 0;
			short renverelType = -1;
			if (columnType.Length != 0)
			{
				index = Array.IndexOf(typeNames, columnType);
				if (index != -1)
				{
					renverelType = typeExtended[index];
				}
			}
			return renverelType;
		}

		/// <summary>
		/// Maps a Renverel code to the .NET type placed in the schema table's DataType column; any
		/// code without a case gives typeof(DBNull).
		/// </summary>
		private System.Type GetNetType(int columnType)
		{
			System.Type retType;
			switch (columnType)
			{
				case (int)RenverelType.AnsiString:
					retType = System.Type.GetType("System.String");
					break;
				case (int)RenverelType.Boolean:
					retType = System.Type.GetType("System.Boolean");
					break;
				case (int)RenverelType.Int16:
					retType = System.Type.GetType("System.Int16");
					break;
				case (int)RenverelType.Int32:
					retType = System.Type.GetType("System.Int32");
					break;
				case (int)RenverelType.Int64:
					retType = System.Type.GetType("System.Int64");
					break;
				case (int)RenverelType.Single:
					retType = System.Type.GetType("System.Single");
					break;
				case (int)RenverelType.Double:
					retType = System.Type.GetType("System.Double");
					break;
				case (int)RenverelType.Decimal:
					retType = System.Type.GetType("System.Decimal");
					break;
				case (int)RenverelType.Date:
				case (int)RenverelType.Time:
				case (int)RenverelType.DateTime:
					retType = System.Type.GetType("System.DateTime");
					break;
				case (int)RenverelType.Bytes:
				case (int)RenverelType.FixedBytes:
				case (int)RenverelType.VaryingBytes:
					// Type.GetType accepts the array name System.Byte[] and returns
					// typeof(byte[]).
					retType = System.Type.GetType("System.Byte[]");
					break;
				default:
					retType = typeof(System.DBNull);
					break;
			}
			return retType;
		}

		/// <summary>
		/// Doubles each single quote so the value stays one SQL or DataTable filter literal, e.g.
		/// it's becomes it''s; null is returned as null. LIKE wildcards % and _ are left untouched,
		/// so callers' name filters still act as patterns.
		/// </summary>
		private static string EscapeLiteral(string value)
		{
			if (value == null)
				return value;
			return value.Replace("'", "''");
		}

    }




}
