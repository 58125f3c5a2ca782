/*
 * Answers catalog queries for one DB2 connection. Each Get method takes a new command from the
 * stored connection, asks it for a schema cursor narrowed by the current catalog and schema names,
 * copies the cursor's rows into a DataTable laid out by RenverelMetaDataHelper, and then releases
 * the cursor and the command. The catalog, schema, user, table and procedure names given through
 * SetProperty are state that every query reads, and GetSchemaTable can overwrite the schema.
 * Native DB2 type names become Renverel type and subtype codes through three parallel lookup
 * arrays. GetSchemaTable combines GetColumns and GetIndices to describe the columns a data reader
 * returns.
 */
using System;
using System.Data;
using Elrevia.Data.Schema;
using Elrevia.Data.Common;

namespace Elrevia.Data.Db2
{
	/// <summary>
	/// Implements ISQLMetaData on top of one DB2Connection; instances hold per-object name state,
	/// so queries on one instance see whatever catalog and schema the last SetProperty or
	/// GetSchemaTable left.
	/// </summary>
	public class DB2MetaData : ISQLMetaData
	{
		/// <summary>
		/// Catalog and schema are passed to every GetSchema call, so setting them narrows all later
		/// table, column, index and procedure queries.
		/// </summary>
		private string m_szDB;
		private string m_szSchema;
		private string m_szUserName;
		/// <summary>
		/// SetProperty has no case for the password, SSL, pool, packet, timeout, quote, read-only,
		/// global-transaction or transaction-mode fields, so GetProperty always reports the values
		/// InitLocalValues gives them.
		/// </summary>
		private string m_szPassword;
		private RenverelIsolation m_uIsolationLevel;
		private bool m_fUseSSL;
		private int m_iMinPoolSize;
		private int m_iMaxPoolSize;
		private int m_iMinPacketSize;
		private int m_iMaxPacketSize;
		private int m_iConnTimeout;
		private string m_szIdQuotePrefix;
		private string m_szIdQuoteSuffix;
		private bool m_IsReadOnly;
		private bool m_IsGlobalTransaction;
		private bool m_IsTransactionMode;
		private string m_szTableName;
		private string m_szProcName;
		/// <summary>
		/// Both are rebuilt from scratch on every GetProperty request for them, so they only hold
		/// the most recently built name.
		/// </summary>
		private string m_szConnStr;
		private string m_szLongConnStr;
		private bool m_fUserDefined;
		/// <summary>
		/// Source of a new DB2Command for each metadata query; the constructor stores it without a
		/// null check, so a null connection fails at the first query.
		/// </summary>
		private DB2Connection m_SourceConnection;

		/// <summary>
		/// Indexed in step with m_iTLNativeType and m_iTLNativeSubType: entry i of each describes
		/// the same native type, so all three arrays must keep the same length (23) and order.
		/// Lookups are exact, case-sensitive matches on the whole name.
		/// </summary>
		private string[] m_szNativeType = {"BIGINT",                         
											  "BLOB",                           
											  "CHAR",								
											  "CHAR FOR BIT DATA",		        
											  "CLOB",					        
											  "DATE",					        
											  "DBCLOB",				            
											  "DECIMAL",				        
											  "DOUBLE",				            
											  "FLOAT",                          
											  "GRAPHIC",			            
											  "INTEGER",				        
											  "LONG VARCHAR",                   
											  "LONG VARCHAR FOR BIT DATA",      
											  "LONG VARGRAPHIC",                
											  "NUMERIC",                        
											  "REAL",				            
											  "SMALLINT",				        
											  "TIME",				            
											  "TIMESTAMP",                      
											  "VARCHAR",                        
											  "VARCHAR () FOR BIT DATA",        
											  "VARGRAPHIC"		};              

		/// <summary>
		/// A -1 entry means the native type has no Renverel type; GetColumns and GetProcedureParams
		/// then leave the data-type column at DBNull. For example "DBCLOB" (index 6) yields -1,
		/// while "DECIMAL" (index 7) yields BCD.
		/// </summary>
		private short[] m_iTLNativeType = {(short)RenverelType.Int64,			
										  (short)RenverelType.Blob,				
										  (short)RenverelType.String,           
										  (short)RenverelType.Bytes,  	        
										  (short)RenverelType.Blob,				
										  (short)RenverelType.DateTime,    		
										   -1,								
									      (short)RenverelType.BCD, 			
										  (short)RenverelType.Double,		
										  (short)RenverelType.Single,			
										   -1,								
									      (short)RenverelType.Int32,			    
										  (short)RenverelType.String,		    
										   -1,								
										   -1,							    
									      (short)RenverelType.BCD,			    
										  (short)RenverelType.Single,			
										  (short)RenverelType.Int16,			    
										  (short)RenverelType.Time,			    
										  (short)RenverelType.DateTime,         
										  (short)RenverelType.String,		    
										  (short)RenverelType.Bytes,			
										   -1,								
									};

		/// <summary>
		/// Subtype per native type, with -1 meaning no subtype column value. For example "BLOB"
		/// (index 1) gives 52 and "CHAR FOR BIT DATA" (index 3) gives -1, so its subtype stays
		/// DBNull even though its type maps to Bytes.
		/// </summary>
		private short[] m_iTLNativeSubType = {(short)RenverelSubType.NotSet,		
											 52,  	
											 51,			
											 -1,				
											 53,	
											 (short)RenverelSubType.NotSet,			
											  -1,									
											 (short)RenverelSubType.NotSet,       
											 (short)RenverelSubType.NotSet,		
											 (short)RenverelSubType.NotSet,		
											  -1,									
											 (short)RenverelSubType.NotSet,		
											 (short)RenverelSubType.NotSet,	   
											  -1,									
											  -1,									
											 (short)RenverelSubType.NotSet,		
											 (short)RenverelSubType.NotSet,		
											 (short)RenverelSubType.NotSet,		
											 (short)RenverelSubType.NotSet,		
											 (short)RenverelSubType.NotSet,		
											 (short)RenverelSubType.NotSet,		
											 (short)RenverelSubType.NotSet,			
											  -1,									
										   };


		/// <summary>
		/// Keeps the connection and puts every field at its default so the string fields are
		/// non-null before any SetProperty call.
		/// </summary>
		public DB2MetaData(DB2Connection conn)
		{
			m_SourceConnection = conn;
			InitLocalValues();
		}

		/// <summary>
		/// Strings start empty rather than null because GetProperty tests their Length when
		/// building the dotted names.
		/// </summary>
		private void InitLocalValues()
		{
			m_szDB = "";
			m_szSchema = "";
			m_szUserName = "";
			m_szPassword = "";
			m_uIsolationLevel = RenverelIsolation.ReadCommitted;
			m_fUseSSL = false;
			m_iMinPoolSize = 0;
			m_iMaxPoolSize = 0;
			m_iMinPacketSize = 0;
			m_iMaxPacketSize = 0;
			m_iConnTimeout = 0;
			m_szIdQuotePrefix = "\"";
			m_szIdQuoteSuffix = "";
			m_IsReadOnly = false;
			m_IsGlobalTransaction = false;
			m_IsTransactionMode = false;
			m_szTableName = "";
			m_szProcName = "";
			m_szConnStr = "";
			m_szLongConnStr = "";
			m_fUserDefined = false;
		}

		/// <summary>
		/// Only seven properties are settable; any other MetaDataProps value falls through the
		/// switch and is ignored. A value of the wrong type throws on its cast, and a null
		/// isolation level throws when unboxed.
		/// </summary>
		public void SetProperty(MetaDataProps eMetaProp, object Value)   
		{
			switch(eMetaProp)
			{ 
				case MetaDataProps.CatalogName: 
					// A null here is stored as is; the ConnectionString cases read m_szDB.Length,
					// so the catalog must be non-null before those are requested.
					m_szDB = (string)Value;
					break;

				// A null schema takes the user name held at that moment, so CurrentUserName must
				// be set first for the fallback to work; otherwise the schema becomes the empty
				// default.
				case MetaDataProps.SchemaName: 
					if(Value != null)
						m_szSchema = (string)Value;
					else
						m_szSchema = m_szUserName;
					break;

				case MetaDataProps.CurrentUserName: 
					m_szUserName = (string)Value;
					break;

				case MetaDataProps.TransactionIsoLevel: 
					m_uIsolationLevel = (RenverelIsolation)Value;
					break;

				case MetaDataProps.TableName: 
					m_szTableName = (string)Value;
					break;

				case MetaDataProps.ProcName: 
					m_szProcName = (string)Value;
					break;

				case MetaDataProps.IsUserDefined: 
					m_fUserDefined = (bool)Value;
					break;
			}
		}

		/// <summary>
		/// Most cases return a field as it stands; the two name cases build a dotted string, and
		/// unknown properties give null.
		/// </summary>
		public void GetProperty(MetaDataProps eMetaProp, out object Value)
		{
			string szDelimiter;
			System.Text.StringBuilder sb;
			string szAppend;

            switch (eMetaProp)
			{
				case MetaDataProps.CatalogName: 
					Value = m_szDB;
					break;

				case MetaDataProps.SchemaName: 
					Value = m_szSchema;
					break;

				case MetaDataProps.CurrentUserName: 
					Value = m_szUserName;
					break;

				case MetaDataProps.Password: 
					Value = m_szPassword;
					break;

				case MetaDataProps.TransactionIsoLevel: 
					Value = m_uIsolationLevel;
					break;

				case MetaDataProps.EnableSSL: 
					Value = m_fUseSSL;				
					break;

				case MetaDataProps.MinPoolSize: 
					Value = m_iMinPoolSize;			
					break;

				case MetaDataProps.MaxPoolSize: 
					Value = m_iMaxPoolSize;		
					break;

				case MetaDataProps.MinPacketSize: 
					Value = m_iMinPacketSize;	
					break;

				case MetaDataProps.MaxPacketSize: 
					Value = m_iMaxPacketSize;		
					break;

				case MetaDataProps.ConnectionTimeout: 
					Value = m_iConnTimeout;		
					break;

				case MetaDataProps.IdQuotePrefix: 
					Value = m_szIdQuotePrefix;		
					break;

				// Reports the same prefix as IdQuotePrefix; both read one field.
				case MetaDataProps.IdentifierQuoteString: 
					Value = m_szIdQuotePrefix;		
					break;

				case MetaDataProps.IdQuoteSuffix: 
					Value = m_szIdQuoteSuffix;		
					break;

				case MetaDataProps.IsReadOnly: 
					Value = m_IsReadOnly;			
					break;

				case MetaDataProps.IsGlobalTransaction: 
					Value = m_IsGlobalTransaction; 
					break;

				case MetaDataProps.TableName: 
					Value = m_szTableName;		
					break;

				case MetaDataProps.ProcName: 
					Value = m_szProcName;		
					break;

				case MetaDataProps.IsUserDefined: 
					Value = m_fUserDefined;		
					break;

				// Joins catalog, schema and procedure with dots, leaving out each empty part and
				// trimming leading and trailing double quotes from each. Example: catalog
				// "\"SAMPLE\"", schema "ADMIN", procedure "P1" give "SAMPLE.ADMIN.P1"; with an
				// empty procedure the result is "SAMPLE.ADMIN.", keeping the trailing dot.
				case MetaDataProps.ConnectionString: 
					szDelimiter = "\"";
					m_szConnStr = "";
					sb = new System.Text.StringBuilder();
					szAppend = "";					    
					if(m_szDB.Length > 0)
					{
						szAppend = m_szDB.Trim(szDelimiter.ToCharArray());				
						sb.Append(szAppend);
						sb.Append(".");
					}
					if(m_szSchema.Length > 0)
					{
						szAppend = m_szSchema.Trim(szDelimiter.ToCharArray());				
						sb.Append(szAppend);
						sb.Append(".");
					}
					if(m_szProcName.Length > 0)
					{
						szAppend = m_szProcName.Trim(szDelimiter.ToCharArray());				
						sb.Append(szAppend);
					}
					m_szConnStr = sb.ToString();
					Value = m_szConnStr; 
					break;

				// Same parts as above, but each is stripped of its outer quotes and then wrapped
				// in exactly one pair, so "SAMPLE", "ADMIN", "P1" give
				// "\"SAMPLE\".\"ADMIN\".\"P1\"" whether or not the stored names were already
				// quoted.
				case MetaDataProps.LongConnectionString: 
					szDelimiter = "\"";
					m_szLongConnStr = "";
					sb = new System.Text.StringBuilder();
					szAppend = ""; 
					if(m_szDB.Length > 0)
					{ 
						szAppend = m_szDB.Trim(szDelimiter.ToCharArray());						
						sb.Append("\"");
						sb.Append(szAppend);
						sb.Append("\"");
						sb.Append("."); 
					}
					if(m_szSchema.Length > 0)
					{ 
						szAppend = m_szSchema.Trim(szDelimiter.ToCharArray());						
						sb.Append("\"");
						sb.Append(szAppend);
						sb.Append("\"");
						sb.Append("."); 
					}
					if(m_szProcName.Length > 0)
					{ 
						szAppend = m_szProcName.Trim(szDelimiter.ToCharArray());						
						sb.Append("\"");
						sb.Append(szAppend);
						sb.Append("\"");
					}
					m_szLongConnStr = sb.ToString();
					Value = m_szLongConnStr; 
					break;

				case MetaDataProps.IsTransactionMode: 
					Value = m_IsTransactionMode;     
					break;

				default: 
					Value = null; 
					break;
			}
		}

		/// <summary>
		/// No object list is supported here; every call throws with the resource text.
		/// </summary>
		public System.Data.DataTable GetObjectList(ObjectType eObj)
		{
            throw new RenverelException(RenverelResources.GetString("GetObjectList"));
		}

		/// <summary>
		/// Lists tables matching szTableName within the current catalog and schema; szTableName
		/// must not be null, as its Length is read first.
		/// </summary>
		public System.Data.DataTable GetTables(string szTableName, TableType eTable)
		{
			// Passed as the fourth GetSchema argument, so that filter always matches everything.
			string szTableCond = "%";
			int  iRet = 0; 

			// An empty name becomes the "%" wildcard so that all tables in the schema are listed.
			if(szTableName.Length == 0)
				szTableName = "%";

			ISQLCursor spCursor = null;
			System.Data.DataTable dtTables = RenverelMetaDataHelper.CreateTableTable();
			DB2Command dcSource = (DB2Command)m_SourceConnection.GetSQLCommand();
			// Any result other than MD_SUCCESS skips the cursor and goes to RenverelCheck on the
			// command.
			iRet = dcSource.GetSchema(MetaDataType.Tables, m_szDB, m_szSchema, 
				szTableName, szTableCond, (int)eTable, out spCursor);

			if (iRet == (int)Elrevia.Data.Common.RenverelError.ErrCodes.MD_SUCCESS) 
			{				
				// Create a Table Cursor Object out of the cursor object returned for GetTables
				DB2Cursor tableCursor = (DB2Cursor) spCursor;

				int           ColumnNum = 0 ;
				System.Data.DataRow row;
				string szName = "";
				int    iLen = 0;


				// Rows are read until Next reports anything but MD_SUCCESS; each row gets a
				// 1-based RecNo in cursor order.
				while (tableCursor.Next() == (int)Elrevia.Data.Common.RenverelError.ErrCodes.MD_SUCCESS)
				{
					ColumnNum++;
					row = dtTables.NewRow();
					row["RecNo"] = ColumnNum;
				
					// A nonzero length indicator from a read leaves that field at DBNull; only a
					// zero indicator copies the value.
					iRet = tableCursor.GetString(0, ref szName, ref iLen);    
					RenverelErrorCode.RenverelCheck(tableCursor, iRet);	
					if(iLen == 0)row["CatalogName"]  = szName;	
				
					iRet = tableCursor.GetString(1, ref szName, ref iLen);    
					RenverelErrorCode.RenverelCheck(tableCursor, iRet);	
					if(iLen == 0)row["SchemaName"]  = szName;	
				
					iRet = tableCursor.GetString(2, ref szName, ref iLen);    
					RenverelErrorCode.RenverelCheck(tableCursor, iRet);	
					if(iLen == 0)row["TableName"] = szName;	

					iRet = tableCursor.GetString(3, ref szName, ref iLen);    
					RenverelErrorCode.RenverelCheck(tableCursor, iRet);
					// Type names are compared exactly; "INOPERATIVE VIEW" is reported as a view,
					// and any name not listed leaves TableType at DBNull.
					if(iLen == 0)
					{
						if(string.Compare(szName,"TABLE")==0)
							row["TableType"] = ((int)RenverelTableType.eTABLE);
						if(string.Compare(szName,"VIEW")==0)
							row["TableType"] = ((int)RenverelTableType.eVIEW);
						if(string.Compare(szName,"SYSTEM TABLE")==0)
							row["TableType"] = ((int)RenverelTableType.eSYSTEM_TABLE);
						if(string.Compare(szName,"SYNONYM")==0)
							row["TableType"] = ((int)RenverelTableType.eSYNONYM);
						if(string.Compare(szName,"INOPERATIVE VIEW")==0)
							row["TableType"] = ((int)RenverelTableType.eVIEW);
					}
					dtTables.Rows.Add(row);			
				}
				// The cursor is released only on the success path. If RenverelCheck throws in the
				// middle of the loop, neither this cursor nor dcSource is released.
				tableCursor.Release();
			}
			else
			{		 
				// Lets RenverelCheck report the failing GetSchema code; the empty table is
				// returned if it does not throw.
				RenverelErrorCode.RenverelCheck(dcSource, iRet);
			}

			// The command is released on both the success and the error path once no exception has
			// escaped.
			dcSource.Release();
			return dtTables;
		}// end of getTable

		/// <summary>
		/// Builds one row per column of the tables matching szTableName, with szColumnName passed
		/// through as the column pattern; szTableName must not be null.
		/// </summary>
		public System.Data.DataTable GetColumns(string szTableName, string szColumnName, ColumnType eCol )
		{
			int  iRet = 0; 

			if(szTableName.Length == 0)
				szTableName = "%";

			ISQLCursor spCursor = null;
			System.Data.DataTable dtCols = RenverelMetaDataHelper.CreateColumnTable();
			DB2Command dcSource = (DB2Command)m_SourceConnection.GetSQLCommand();
		
			iRet = dcSource.GetSchema(MetaDataType.Columns, m_szDB, m_szSchema, 
				szTableName, szColumnName, (int)eCol, out spCursor);

			if (iRet == (int)Elrevia.Data.Common.RenverelError.ErrCodes.MD_SUCCESS) 
			{				
				// Create a Table Cursor Object out of the cursor object returned for GetColumns
				DB2Cursor colCursor = (DB2Cursor) spCursor;

				int  iColumnNum = 0 ;
				System.Data.DataRow row;
				string szName = "";
				string szNativeType = "";
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				short sTLType = 0;
				short sTLSubType = 0;
				short sTemp = 0;
				int iTemp = 0;
				int iLen = 0;
				int iLen1=0;

				while (colCursor.Next() == (int)Elrevia.Data.Common.RenverelError.ErrCodes.MD_SUCCESS)
				{
					iColumnNum++;
					row = dtCols.NewRow();
					row["RecNo"] = iColumnNum;
				
					// The catalog is never read from the cursor here, unlike GetTables, and is
					// always stored as null.
					row["CatalogName"]  = null;				
					iRet = colCursor.GetString(1, ref szName, ref iLen1);    
					RenverelErrorCode.RenverelCheck(colCursor, iRet);			
					if(iLen1 == 0)row["SchemaName"]  = szName;				
					iRet = colCursor.GetString(2, ref szName, ref iLen1);    
					RenverelErrorCode.RenverelCheck(colCursor, iRet);			
					if(iLen1 == 0)row["TableName"]  = szName;				
					iRet = colCursor.GetString(3, ref szName, ref iLen1);    
					RenverelErrorCode.RenverelCheck(colCursor, iRet);			
					if(iLen1 == 0)row["ColumnName"]  = szName;
					
					// Two length indicators are used: iLen1 for string reads and iLen for numeric
					// ones, each tested right after its own read.
					iRet = colCursor.GetShort(16, ref sTemp, ref iLen);    
					RenverelErrorCode.RenverelCheck(colCursor, iRet);		
					if(iLen == 0)row["ColumnPosition"]  = sTemp;

					// Every column row is marked as a base column whatever eCol asked for.
					row["ColumnType"]  = (ColumnType.Base);
					iRet = colCursor.GetString(5, ref szNativeType, ref iLen1);    
					RenverelErrorCode.RenverelCheck(colCursor, iRet);		
					if(iLen1 == 0)row["ColumnTypeName"]  = szNativeType;

					// Type mapping runs whenever a type name was read, even if its indicator was
					// nonzero. Example: "INTEGER" gives Int32 and NotSet; "GRAPHIC" gives -1 for
					// both, leaving ColumnDataType and ColumnSubType at DBNull.
					if(szNativeType.Length != 0)
					{
						sTLType = GetTLType(szNativeType);
						if(sTLType != (-1))row["ColumnDataType"]  = sTLType; 

						sTLSubType = GetTLSubType(szNativeType);
						if(sTLSubType != (-1))row["ColumnSubType"]  = sTLSubType;
					}

					// Precision, scale and length come from three separate cursor columns;
					// PopulateSchemaTable later copies ColumnLength into ColumnSize and
					// ColumnPrecision into NumericPrecision.
					iRet = colCursor.GetLong(6, ref iTemp, ref iLen);    
					RenverelErrorCode.RenverelCheck(colCursor, iRet);		
					if(iLen == 0)row["ColumnPrecision"]  = iTemp;
				
					iRet = colCursor.GetShort(8, ref sTemp, ref iLen);    
					RenverelErrorCode.RenverelCheck(colCursor, iRet);		
					if(iLen == 0)row["ColumnScale"]  = sTemp;

					iRet = colCursor.GetLong(7, ref iTemp, ref iLen);    
					RenverelErrorCode.RenverelCheck(colCursor, iRet);		
					if(iLen == 0)row["ColumnLength"]  = iTemp;

					iRet = colCursor.GetString(17, ref szName, ref iLen1);    
					RenverelErrorCode.RenverelCheck(colCursor, iRet);	
					if(iLen1 == 0)
					{
						// Only the exact text "YES" counts as nullable; any other non-null text,
						// such as "NO" or an empty string, becomes eNO_NULLS.
						if(string.Compare(szName,"YES")==0)
							row["ColumnNullable"] = ((int)RenverelNullable.eNULLABLE);
						else
							row["ColumnNullable"] = ((int)RenverelNullable.eNO_NULLS);
					}
					dtCols.Rows.Add(row);			
				}
				colCursor.Release();
			}
			else
			{		 
				RenverelErrorCode.RenverelCheck(dcSource, iRet);
			}

			dcSource.Release();
			return dtCols;
		}// end of get_Columns

		/// <summary>
		/// uIndexType is a flag set: the primary-key pass and the index pass run independently, and
		/// both add rows to the same table.
		/// </summary>
		public System.Data.DataTable GetIndices(string szTableName, IndexType uIndexType)
		{
			int  iRet = 0; 

			if(szTableName.Length == 0)
				szTableName = "%";

			ISQLCursor spCursor = null, spCursor1=null;
			System.Data.DataTable dtIndex = RenverelMetaDataHelper.CreateIndexTable();
			DB2Command dcSource = (DB2Command)m_SourceConnection.GetSQLCommand();

			// Shared by both passes, so RecNo keeps counting from the primary-key rows into the
			// index rows instead of restarting at 1.
			int  iCounter = 0 ;

			if(((int)uIndexType & (int)IndexType.PrimaryKey) != 0)
			{

				// All columns of the primary keys are requested with a "%" pattern; the flag value
				// is passed as the type argument.
				iRet = dcSource.GetSchema(MetaDataType.PrimaryKeys, m_szDB, m_szSchema, 
					szTableName, "%", (int)IndexType.PrimaryKey, out spCursor);
				if (iRet == (int)RenverelError.ErrCodes.MD_SUCCESS) 
				{				
					// Create a Table Cursor Object out of the cursor object returned for the primary keys
					DB2Cursor indexCursor = (DB2Cursor) spCursor;

					System.Data.DataRow row;
					string szName = "";
					short sTemp = 0;
					int iLen = 0;

					while (indexCursor.Next() == (int)RenverelError.ErrCodes.MD_SUCCESS)
					{
						iCounter++;
						row = dtIndex.NewRow();
						row["RecNo"] = iCounter;
				
						row["CatalogName"]  = null;				
					
						iRet = indexCursor.GetString(1, ref szName, ref iLen);    
						RenverelErrorCode.RenverelCheck(indexCursor, iRet);			
						if(iLen == 0)row["SchemaName"]  = szName;				
				
						iRet = indexCursor.GetString(2, ref szName, ref iLen);    
						RenverelErrorCode.RenverelCheck(indexCursor, iRet);			
						if(iLen == 0)row["TableName"]  = szName;				
				
						iRet = indexCursor.GetString(3, ref szName, ref iLen);    
						RenverelErrorCode.RenverelCheck(indexCursor, iRet);	
						if(iLen == 0)row["ColumnName"]  = szName;
					
						iRet = indexCursor.GetShort(4, ref sTemp, ref iLen);    
						RenverelErrorCode.RenverelCheck(indexCursor, iRet);		
						if(iLen == 0)row["ColumnPosition"]  = sTemp;	

						iRet = indexCursor.GetString(5, ref szName, ref iLen);    
						RenverelErrorCode.RenverelCheck(indexCursor, iRet);	
				
						// An empty key name is treated like a null one, leaving PKeyName at
						// DBNull.
						if(iLen == 0 && szName.Length != 0)
							row["PKeyName"]  = szName;	
					
						row["IndexType"]  = (IndexType.PrimaryKey);

						dtIndex.Rows.Add(row);			
					}
					indexCursor.Release();
				}
				else
				{		 
					RenverelErrorCode.RenverelCheck(dcSource, iRet);
				}
			}
			// The first command is released after the primary-key pass, and the index pass takes a
			// new one from the connection.
			dcSource.Release();

			// Asking for either Unique or NonUnique runs one query that asks for both kinds, so
			// the result can hold non-unique indexes even when only Unique was requested.
			if(((int)uIndexType & (int)IndexType.Unique) != 0 || ((int)uIndexType & (int)IndexType.NonUnique) != 0)			
			{

				dcSource = (DB2Command)m_SourceConnection.GetSQLCommand();
				iRet = dcSource.GetSchema(MetaDataType.Indices, m_szDB, m_szSchema, 
					szTableName, "", (int)(IndexType.Unique | IndexType.NonUnique), out spCursor1);
				if (iRet == (int)RenverelError.ErrCodes.MD_SUCCESS) 
				{				
					// Create a Table Cursor Object out of the cursor object returned for the indexes
					DB2Cursor indexCursor = (DB2Cursor) spCursor1;

					System.Data.DataRow row;
					string szName = "";
					short sTemp = 0;
					short sOrder = 0;
					int iLen=0;
					IndexType eType = 0;

					// Each index row stands for one column of one index, so an index over three
					// columns gives three rows with the same IndexName.
					while (indexCursor.Next() == (int)RenverelError.ErrCodes.MD_SUCCESS)
					{
						iCounter++;
						row = dtIndex.NewRow();
						row["RecNo"] = iCounter;
				
						row["CatalogName"]  = null;			
					
						iRet = indexCursor.GetString(1, ref szName, ref iLen);    
						RenverelErrorCode.RenverelCheck(indexCursor, iRet);			
						if(iLen == 0)row["SchemaName"]  = szName;				
					
						iRet = indexCursor.GetString(2, ref szName, ref iLen);    
						RenverelErrorCode.RenverelCheck(indexCursor, iRet);			
						if(iLen == 0)row["TableName"]  = szName;				
						
						iRet = indexCursor.GetString(5, ref szName, ref iLen);    
						RenverelErrorCode.RenverelCheck(indexCursor, iRet);			
						if(iLen == 0)row["IndexName"]  = szName;				
						
						iRet = indexCursor.GetString(8, ref szName, ref iLen);    
						RenverelErrorCode.RenverelCheck(indexCursor, iRet);			
						if(iLen == 0)row["ColumnName"]  = szName;				
						
						iRet = indexCursor.GetShort(7, ref sTemp, ref iLen);    
						RenverelErrorCode.RenverelCheck(indexCursor, iRet);		
						if(iLen == 0)row["ColumnPosition"]  = sTemp;
					
						// A value of 0 marks the index unique and 1 non-unique; any other value
						// stores an IndexType of 0, with neither flag set.
						iRet = indexCursor.GetShort(3, ref sOrder, ref iLen);    
						RenverelErrorCode.RenverelCheck(indexCursor, iRet);		
						if(iLen == 0)
						{
							eType = 0;
							if(sOrder == 0)eType |= IndexType.Unique;
							if(sOrder == 1)eType |= IndexType.NonUnique;
							row["IndexType"]  = (eType);
						}

						iRet = indexCursor.GetString(9, ref szName, ref iLen);    
						RenverelErrorCode.RenverelCheck(indexCursor, iRet);		
						if(iLen == 0)
						{
							// Only "A" or "D" are copied; any other sort text leaves SortOrder at
							// DBNull.
							if(string.Compare(szName,"A")==0)
								row["SortOrder"]  = "A";
							if(string.Compare(szName,"D")==0)
								row["SortOrder"]  = "D";
						}

						iRet = indexCursor.GetString(12, ref szName, ref iLen);    
						RenverelErrorCode.RenverelCheck(indexCursor, iRet);		
						if(iLen == 0)row["Filter"]  = szName;

						dtIndex.Rows.Add(row);	
					}		
					indexCursor.Release();	
				}
				else
				{		 
					RenverelErrorCode.RenverelCheck(dcSource, iRet);
				}
			}
			dcSource.Release();
			return dtIndex;		
		}// end of get_Indexes

		/// <summary>
		/// Lists procedures and functions matching szProcName in the current catalog and schema;
		/// szProcName must not be null.
		/// </summary>
		public System.Data.DataTable GetProcedures(string szProcName, ProcedureType eProc)  
		{
			int  iRet = 0; 

			if(szProcName.Length == 0)
				szProcName = "%";

			ISQLCursor spCursor = null;
			System.Data.DataTable dtProcs = RenverelMetaDataHelper.CreateProcedureTable();
			DB2Command dcSource = (DB2Command)m_SourceConnection.GetSQLCommand();

			iRet = dcSource.GetSchema(MetaDataType.Procedures, m_szDB, m_szSchema, 
				szProcName, "", (int)eProc, out spCursor);
			if (iRet == (int)RenverelError.ErrCodes.MD_SUCCESS) 
			{				
				// Create a Table Cursor Object out of the cursor object returned for GetProcedures
				DB2Cursor procCursor = (DB2Cursor) spCursor;

				int iCounter = 0;
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				System.Data.DataRow row;
				string szName="";
				short sProcType = 0;
				short iOutParams = 0;
				short iInParams = 0;
				int iLen = 0;

				while (procCursor.Next() == (int)RenverelError.ErrCodes.MD_SUCCESS)
				{
					iCounter++;
					row = dtProcs.NewRow();
					row["RecNo"] = iCounter;
				
					row["CatalogName"]  = null;			
					iRet = procCursor.GetString(1, ref szName, ref iLen);    
					RenverelErrorCode.RenverelCheck(procCursor, iRet);				
					if(iLen == 0)row["SchemaName"]  = szName;				
					iRet = procCursor.GetString(2, ref szName, ref iLen);    
					RenverelErrorCode.RenverelCheck(procCursor, iRet);		
					if(iLen == 0)row["ProcName"]  = szName;

					iRet = procCursor.GetShort(7, ref sProcType, ref iLen);    
					RenverelErrorCode.RenverelCheck(procCursor, iRet);		
					if(iLen == 0)
					{
						// A type code of 1 maps to a procedure and 2 to a function. Any other code
						// leaves ProcType at DBNull.
						if(sProcType == 1)
							row["ProcType"] = ((int)RenverelProcType.ePROCEDURE);
						if(sProcType == 2)
							row["ProcType"] = ((int)RenverelProcType.eFUNCTION);
					}

					// Unlike other fields, parameter counts never stay DBNull: a nonzero indicator
					// stores 0 instead.
					iRet = procCursor.GetShort(3, ref iInParams, ref iLen);    
					RenverelErrorCode.RenverelCheck(procCursor, iRet);
					if(iLen == 0)	 
						row["InParams"] = iInParams;
					else	
						row["InParams"] = 0;

					iRet = procCursor.GetShort(4, ref iOutParams, ref iLen);    
					RenverelErrorCode.RenverelCheck(procCursor, iRet);		
					if(iLen == 0)row["OutParams"] = iOutParams;
					else row["OutParams"] = 0;
					
					dtProcs.Rows.Add(row);			
				}
				procCursor.Release();
			}
			else
			{		 
				RenverelErrorCode.RenverelCheck(dcSource, iRet);
			}

			dcSource.Release();
			return dtProcs;
		}// end of getProcedure

		/// <summary>
		/// Builds one row per parameter of the procedures matching szProcName, narrowed by the
		/// szParamName pattern; szProcName must not be null.
		/// </summary>
		public System.Data.DataTable GetProcedureParams(string szProcName, string szParamName)
		{			
			int  iRet = 0; 

			if(szProcName.Length == 0)
				szProcName = "%";

			ISQLCursor spCursor = null;
			DB2Command dcSource = (DB2Command)m_SourceConnection.GetSQLCommand();
			System.Data.DataTable dtParams = RenverelMetaDataHelper.CreateProcedureParamsTable();
			
			// The type argument is always 0 here, so parameters of every kind are returned.
			iRet = dcSource.GetSchema(MetaDataType.ProcedureColumns, m_szDB, m_szSchema, 
				szProcName, szParamName, 0, out spCursor);
			if (iRet == (int)RenverelError.ErrCodes.MD_SUCCESS) 
			{				
				// Create a Table Cursor Object out of the cursor object returned for GetProcedureParams
				DB2Cursor params1 = (DB2Cursor) spCursor;

				int iCounter = 0;
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				System.Data.DataRow row;
				string szName = "";
				string szTypeName = "";
				int  iParamPos = 0;
				short sParamType = 0;
				int iPrecision = 0;
				short sTLType = 0;
				short sTLSubType = 0;
				short sScale = 0;
				int iLength = 0;
				int iLen = 0;

				while (params1.Next() == (int)RenverelError.ErrCodes.MD_SUCCESS)
				{
					iCounter++;
					row = dtParams.NewRow();
					row["RecNo"] = iCounter;
				
					row["CatalogName"]  = null;			
					iRet = params1.GetString(1, ref szName, ref iLen);    
					RenverelErrorCode.RenverelCheck(params1, iRet);				
					if(iLen == 0)row["SchemaName"]  = szName;				
					iRet = params1.GetString(2, ref szName, ref iLen);    
					RenverelErrorCode.RenverelCheck(params1, iRet);		
					if(iLen == 0)row["ProcName"]  = szName;				
					iRet = params1.GetString(3, ref szName, ref iLen);    
					RenverelErrorCode.RenverelCheck(params1, iRet);		
					if(iLen == 0)row["ParamName"]  = szName;

					// Read as a 32-bit value but stored narrowed to short, so a position above
					// 32767 would wrap.
					iRet = params1.GetLong(17, ref iParamPos, ref iLen);    
					RenverelErrorCode.RenverelCheck(params1, iRet);		
					if(iLen == 0)row["ParamPosition"]  = (short)iParamPos;
					
					iRet = params1.GetShort(4, ref sParamType, ref iLen);    
					RenverelErrorCode.RenverelCheck(params1, iRet);		
					if(iLen == 0)
					{
						// The call-level interface's codes: 0 unknown, 1 input, 2 input/output,
						// 3 result column, 4 output, 5 return value. A code outside 0–5 leaves
						// ParamType at DBNull.
						if(sParamType == 0)
							row["ParamType"] = (RenverelParamType.Unknown);
						if(sParamType == 1)
							row["ParamType"] = (RenverelParamType.Input);
						if(sParamType == 2)
							row["ParamType"] = (RenverelParamType.InputOutput);
						if(sParamType == 3)
							row["ParamType"] = (RenverelParamType.Result);
						if(sParamType == 4)
							row["ParamType"] = (RenverelParamType.Output);
						if(sParamType == 5)
							row["ParamType"] = (RenverelParamType.ReturnValue);
					}
				 
					// ParamTypeName is set whenever the text is non-empty, without testing the
					// indicator. Example: "VARCHAR" gives ParamDataType String and ParamSubtype
					// NotSet.
					iRet = params1.GetString(6, ref szTypeName, ref iLen);    
					RenverelErrorCode.RenverelCheck(params1, iRet);		
					if(szTypeName.Length != 0)
					{
						row["ParamTypeName"] = szTypeName;
						sTLType = GetTLType(szTypeName);
						if(sTLType != (-1))row["ParamDataType"] = sTLType;
						sTLSubType = GetTLSubType(szTypeName);
						if(sTLSubType != (-1))row["ParamSubtype"] = sTLSubType;
					} 

					iRet = params1.GetLong(7, ref iPrecision, ref iLen);    
					RenverelErrorCode.RenverelCheck(params1, iRet);		
					if(iLen == 0)row["ParamPrecision"] = iPrecision;
					
					iRet = params1.GetShort(9, ref sScale, ref iLen);    
					RenverelErrorCode.RenverelCheck(params1, iRet);				
					if(iLen == 0)row["ParamScale"] = sScale;
		
					// String parameters take their length from one cursor column and all others
					// from another, so ParamLength means a different measure depending on the
					// mapped type; sTLType here is whatever the mapping step last set.
					if(sTLType == (short)RenverelType.String)
					{						
						iRet = params1.GetLong(16, ref iLength, ref iLen);    
						RenverelErrorCode.RenverelCheck(params1, iRet);		
					}
					else
					{
						// The return value of this GetLong is not assigned, so the RenverelCheck on the
						// next line checks the earlier iRet.
						params1.GetLong(8, ref iLength, ref iLen);    
						RenverelErrorCode.RenverelCheck(params1, iRet);		
					}	
					// Tests the indicator of whichever of the two length reads ran.
					if(iLen == 0)row["ParamLength"] = iLength;

					iRet = params1.GetString(18, ref szName, ref iLen);    
					RenverelErrorCode.RenverelCheck(params1, iRet);				
					// As for columns, only the exact text "YES" counts as nullable.
					if(iLen == 0)
					{
						if(string.Compare(szName,"YES")==0)
							row["ParamNullable"] = ((int)RenverelNullable.eNULLABLE);
						else
							row["ParamNullable"] = 
								((int)RenverelNullable.eNO_NULLS);
					}
					
					dtParams.Rows.Add(row);
				}		
				params1.Release();	
			}
			else
			{		 
				RenverelErrorCode.RenverelCheck(dcSource, iRet);
			}

			dcSource.Release();
			return dtParams;
		} // end of getParams	

		/// <summary>
		/// Builds an ADO.NET-style schema table for the columns a reader returns, using the table
		/// named by the command text.
		/// </summary>
		public System.Data.DataTable GetSchemaTable(System.Data.IDataReader reader, 
											  System.Data.IDbCommand command)
		{
			var dt = RenverelMetaDataHelper.CreateSchemaTable();
			var tableName = RenverelMetaDataHelper.GetTableName(command.CommandText, command.CommandType);
			// All double quotes are removed, so "\"ADMIN\".\"EMP\"" becomes "ADMIN.EMP" before the
			// split.
			tableName = tableName.Replace("\"", null); //remove quote identifier
			var nameParts = tableName.Split('.');
			// With exactly two parts the first becomes the schema, and it stays in m_szSchema for
			// every later query on this object. Example: "ADMIN.EMP" sets schema ADMIN and table
			// EMP; a three-part "DB.ADMIN.EMP" is not split and is used whole as the table name.
			if(nameParts.Length == 2)
			{
				m_szSchema = nameParts[0];
				tableName = nameParts[1];
			}
			PopulateSchemaTable(reader, tableName, dt);
			return dt;
		}

		/// <summary>
		/// Fills schemaTable in two passes: first one row per catalog column that the reader
		/// projects, then key and unique flags set from the table's indexes.
		/// </summary>
		private void PopulateSchemaTable(IDataReader reader, string tableName, System.Data.DataTable schemaTable)
		{
			// Get all columns
			System.Data.DataTable allColumns = GetColumns(tableName, "", Elrevia.Data.Schema.ColumnType.Unknown);
			// Go thru list of columns
			foreach(System.Data.DataRow colRow in allColumns.Rows)
			{
				// Select the column that is present in the select list
				if(RenverelMetaDataHelper.IsProjectedColumn(reader, colRow["ColumnName"].ToString()))
				{
					// Fields are copied from the GetColumns row of the same column, so any DBNull
					// there stays DBNull here.
					System.Data.DataRow newRow = schemaTable.NewRow();
					newRow["ColumnName"] = colRow["ColumnName"];
					newRow["ColumnOrdinal"]  = colRow["ColumnPosition"];
					newRow["ColumnSize"]  = colRow["ColumnLength"];
					// A large object's size is no numeric precision and does not fit the column.
					if(colRow["ColumnPrecision"] is int && (int)colRow["ColumnPrecision"] <= short.MaxValue)
						newRow["NumericPrecision"] = colRow["ColumnPrecision"];
					newRow["NumericScale"] = colRow["ColumnScale"];
					// ColumnDataType is DBNull for native types not in m_szNativeType; they are
					// taken as Unknown, whose .NET type is DBNull. AllowDBNull is unboxed as a
					// short, as the column table keeps ColumnNullable.
					int nTLType = colRow.IsNull("ColumnDataType") ? (int)RenverelType.Unknown : (short)colRow["ColumnDataType"];				
					newRow["DataType"] = GetNetTypeForTLType((RenverelType)nTLType);				
					newRow["ProviderType"] = colRow["ColumnDataType"];
					// Only Blob types count as long; Bytes types such as "VARCHAR () FOR BIT DATA"
					// do not.
					newRow["IsLong"] = ( nTLType == (int)RenverelType.Blob);
					newRow["AllowDBNull"]  = (short)colRow["ColumnNullable"];
					newRow["IsReadOnly"]  = false;				
					newRow["IsRowVersion"]  = false;					
					newRow["IsUnique"]  = false;					
					newRow["IsKeyColumn"]  = false;					
					newRow["BaseSchemaName"]  = colRow["SchemaName"];					
					// The catalog is null as in GetColumns, which never reads it.
					newRow["BaseCatalogName"]  = null;					
					newRow["BaseTableName"]  = colRow["TableName"];					
					newRow["BaseColumnName"]  = colRow["ColumnName"];					
					newRow["ProviderSubType"]  = colRow["ColumnSubType"];	

					schemaTable.Rows.Add(newRow);
				}
			}

			{			
				// Requests primary-key and unique flags; rows of other index kinds still come back
				// from the index query, but match neither test below and change nothing.
				System.Data.DataTable allIndices = GetIndices(tableName, IndexType.PrimaryKey|IndexType.Unique);
				System.Data.DataRow[] colRows;
				string strIndexType;
				foreach(System.Data.DataRow indexRow in allIndices.Rows)
				{
					// Looks the index's column up by name in the rows already built; indexes on
					// columns the reader does not project are skipped, and only the first matching
					// row is updated.
					colRows = schemaTable.Select("ColumnName='"+indexRow[5]+"'");
					if(colRows.Length == 0)
						continue;
					// The stored IndexType is compared as text against the integer value of each
					// flag, so a row carrying both flags at once would match neither test.
					strIndexType = indexRow["IndexType"].ToString();
					if(strIndexType.Equals(((int)IndexType.PrimaryKey).ToString()))
					{
						colRows[0].BeginEdit();
						colRows[0]["IsKeyColumn"] = true;
						colRows[0].EndEdit();
					}

					if(strIndexType.Equals(((int)IndexType.Unique).ToString()))
					{
						colRows[0].BeginEdit();
						colRows[0]["IsUnique"] = true;
						colRows[0].EndEdit();
					}
				
				}
				// Commits the edits so every row in the returned table is in the Unchanged state.
				schemaTable.AcceptChanges();
			}

		}

		/// <summary>
		/// Maps a native type name to its Renverel type code, or -1 when the name is empty or not
		/// in m_szNativeType. Example: "SMALLINT" is at index 17 and gives Int16.
		/// </summary>
		private short GetTLType(string szNativeType)
		{
			Int32 iIndex = 0;
			short shType = -1;

			if(szNativeType.Length != 0)
			{
				iIndex = System.Array.IndexOf(m_szNativeType, szNativeType);
				if(iIndex != (-1))shType = m_iTLNativeType[iIndex];
			}

			return shType;
		}

		/// <summary>
		/// Same lookup as GetTLType but reads the subtype array, so both always agree on which
		/// names are known.
		/// </summary>
		private short GetTLSubType(string szNativeType)
		{
			Int32 iIndex = 0;
			short shType = -1;

			if(szNativeType.Length != 0)
			{
				iIndex = System.Array.IndexOf(m_szNativeType, szNativeType);
				if(iIndex != (-1))shType = m_iTLNativeSubType[iIndex];
			}

			return shType;
		}

		/// <summary>
		/// Maps a Renverel type code to the .NET type reported as DataType in the schema table.
		/// </summary>
		private System.Type GetNetTypeForTLType(RenverelType tlType)
		{
			System.Type type;

			switch(tlType)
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

				case RenverelType.BCD:
					type = System.Type.GetType("System.Decimal");
					break;
				// Time values are reported as DateTime, as .NET has no separate time-of-day type
				// in this mapping.
				case RenverelType.Time:
				case RenverelType.DateTime:
					type = System.Type.GetType("System.DateTime");
					break;
				// Both fixed and large binary types are reported as byte arrays.
				case RenverelType.Bytes:
				case RenverelType.Blob:
					type = System.Type.GetType("System.Byte[]");
					break;
				// Any type without a case here, including Unknown for unmapped native types, is
				// reported as DBNull's type.
				default:
					type = typeof(System.DBNull);
					break;
			}
			return type;
		}
	}
}
