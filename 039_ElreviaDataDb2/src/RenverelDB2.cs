/*
 * Declares the entry points of one native library as static P/Invoke methods, grouped into
 * connection and statement control, error retrieval, record value readers and writers, column
 * description and binding, and catalog queries. Connections and statements are opaque void*
 * handles. They come back through void** out parameters and are passed to later calls. Most other
 * outputs are written through caller-supplied pointers or StringBuilder buffers. Every method
 * returns an int status that can be compared with the returnCode values.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Elrevia.Data.Db2 {
	/// <summary>
	/// The class is marked unsafe so the declarations can use raw pointer parameters. It holds no
	/// state of its own.
	/// </summary>
	unsafe public class RenverelDB2 {

		/// <summary>
		/// Status codes of the native calls; SQL_NO_DATA ends a fetch.
		/// </summary>
		public enum returnCode {
			SQL_SUCCESS = 0,
			SQL_ERROR = -1,
			SQL_NO_DATA = 100
		}

		/// <summary>
		/// SQLFreeStatement options: close the cursor and keep the statement, or drop it.
		/// </summary>
		public enum freeStatementOption {
			/// <summary>
			/// These values are meant for the STMTFreeType argument of SQLFreeStatement.
			/// </summary>
			SQL_CLOSE = 0,
			SQL_DROP = 1
		}

		#region Database level Methods
		/// <summary>
		/// DllImport's default CharSet is Ansi, so string arguments here and below are marshalled
		/// as ANSI text.
		/// </summary>
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjInit")]
		public static extern int SQLInit(string szVendorLib, string szResource);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjExit")]
		public static extern int SQLExit();
		/// <summary>
		/// Native code writes the new connection handle into the caller's void* variable, so pass
		/// the address of a local pointer. That handle is what SQLGetConnection, SQLDisConnect and
		/// SQLFreeConnection take.
		/// </summary>
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjAllocConnection")]
		public static extern int SQLAllocConnection(void** pphdbc);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetConnection")]
		public static extern int SQLGetConnection(void* phdbc, string szDatabase, string szUser, string szPasswd);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjDisConnect")]
		public static extern int SQLDisConnect(void* phdbc);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjFreeConnection")]
		public static extern int SQLFreeConnection(void* phdbc);
		/// <summary>
		/// Both outputs come back through pointers, which must refer to writable int storage such
		/// as stack locals.
		/// </summary>
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetConnectionOption")]
		public static extern int SQLGetConnectionOption(void* phdbc, int eOption, int * piLen, int * piValue);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjSetConnectionOption")]
		public static extern int SQLSetConnectionOption(void* phdbc, int eOption, int iValue);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjTransact")]
		public static extern int SQLTransact(void* phdbc, int eTCmd);
		/// <summary>
		/// The statement handle is produced from a connection handle and written through pphstmt.
		/// It is later passed to SQLFreeStatement with a freeStatementOption value.
		/// </summary>
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetStatement")]
		public static extern int SQLGetStatement(void* phdbc, void** pphstmt);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjFreeStatement")]
		public static extern int SQLFreeStatement(void* phstmt, int STMTFreeType);

		//Statement
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetStatementOption")]
		public static extern int SQLGetStatementOption(void* phstmt, int eOption, int * piLen, int * piValue);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjSetStatementOption")]
		public static extern int SQLSetStatementOption(void* phstmt, int eOption, int iValue);	
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjPrepare")]
		public static extern int SQLPrepare(void* phstmt, string szSQL);
		/// <summary>
		/// The number of result columns is written through piResultCols.
		/// </summary>
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjExecute")]
		public static extern int SQLExecute(void* phstmt, short* piResultCols);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjRowsAffected")]
		public static extern int SQLRowsAffected(void* phstmt, int* plRowsAffected);

		//Error
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetError")]
		public static extern int SQLGetError(void* phdbc, void* phstmt, StringBuilder szNativeError, int lErrBuffSize, short *piLen);
		#endregion

		#region Record Methods
		/// <summary>
		/// Takes only the statement handle and returns just an int status. Any record data is not
		/// handed back through this declaration.
		/// </summary>
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetRecord")]
		public static extern int SQLGetRecord(void * phstmt);

		/// <summary>
		/// For these readers, pRecBuffer points at a column's bytes inside a record, and pDest
		/// points at the caller's storage for the converted value.
		/// </summary>
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetTimeStamp")]
		public static extern int SQLGetTimeStamp(void* pRecBuffer, void* pDest);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetTime")]
		public static extern int SQLGetTime(void* pRecBuffer, void* pDest);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetDate")]
		public static extern int SQLGetDate(void* pRecBuffer, void* pDest);
		/// <summary>
		/// A StringBuilder is marshalled in and out by default. The native side writes into the
		/// builder's existing capacity, so the caller must size it first.
		/// </summary>
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetDecimalAsString")]
		public static extern int SQLGetDecimalAsString(void* pRecBuffer, StringBuilder pDest, short uPhyType, short uPrecision, short scale);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetBlob")]
		public static extern int SQLGetBlob(void* phdbc, void* pRecBuffer, void* pDest, int Length);
		/// <summary>
		/// ulLength is the number of source bytes to convert, as GetString passes the null
		/// indicator value.
		/// </summary>
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetString")]
		public static extern int SQLGetString(void* pRecBuffer, StringBuilder pDest, int ulLength);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetShort")]
		public static extern int SQLGetShort(void* pRecBuffer, void * pDest, short uPrecision, short scale);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetLong")]
		public static extern int SQLGetLong(void * pRecBuffer, void * pDest, short uPrecision, short scale);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetInt64")]
		public static extern int SQLGetInt64(void * pRecBuffer, void * pDest, short uPrecision, short scale);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetFloat")]
		public static extern int SQLGetFloat(void * pRecBuffer, void * pDest, int ulLength);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetDouble")]
		public static extern int SQLGetDouble(void * pRecBuffer, void * pDest, int ulLength);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetBytes")]
		public static extern int SQLGetBytes(void* pRecBuffer, void* pDest,int uPhyType,  int ulLength);
		/// <summary>
		/// The blob length is written through pulLength. It needs both the connection handle and
		/// the record position, as SQLGetBlob does.
		/// </summary>
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetBlobLength")]
		public static extern int SQLGetBlobLength(void* phdbc, void* pRecBuffer, int* pulLength);

		/// <summary>
		/// These writers work in the opposite direction from the readers: they copy a value from
		/// pSrc into a parameter buffer.
		/// </summary>
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjPutTimeStamp")]
		public static extern int SQLPutTimeStamp(void* pSrc, void* pParamBuffer);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjPutDate")]
		public static extern int SQLPutDate(void* pSrc, void* pParamBuffer);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjPutTime")]
		public static extern int SQLPutTime(void* pSrc, void* pParamBuffer);
		#endregion

		#region Column Methods
		/// <summary>
		/// szColName must already have room for iColNameLen characters, and the native side reports
		/// the actual name length through piColNameLen. Every short* argument must point to
		/// writable storage.
		/// </summary>
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjDescribeCol")]
		public static extern int SQLDescribeCol(void * phstmt, short uColumn, StringBuilder szColName, short iColNameLen, short * piColNameLen, 
			short * puPHYType, short * puSubType, short * puLength, short * piPrecision, short * piScale, 
			short * piNullable, StringBuilder szTblName);
		/// <summary>
		/// pBuff and piLength reach native code as raw pointers, so their memory must not move for
		/// as long as native code may use it.
		/// </summary>
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjBindCol")]
		public static extern int SQLBindCol(void *phstmt, short uColumn, short uPHYType,void *pBuff, int iLength, void* piLength);
		/// <summary>
		/// Describes one parameter by position and name, type, precision, scale and length. Its
		/// value is given by pData, and its indicator by piInd.
		/// </summary>
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjSetParameter")]
		public static extern int SQLSetParameter(void *phstmt, short uColumn, string szName, short uPhyType, short uSubType, 
			short iPrecision, short iScale, int ulLength, void *pData, short *piInd, int STMTParamType);
		#endregion

		#region Meta Methods
		/// <summary>
		/// The catalog queries run on a statement handle and report their result column count
		/// through piResultCols, as SQLExecute does.
		/// </summary>
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetTables")]
		public static extern int SQLGetTables(void *phstmt, string szCatalogName, string szOwnerName, string szTableName, 
			int uType,  short * piResultCols) ;
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetColumns")]
		public static extern int SQLGetColumns(void *phstmt, string szCatalogName, string szOwnerName, string szTableName, 
			string szColumnName, short * piResultCols);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetProc")]
		public static extern int SQLGetProc(void *phstmt, string szCatalogName, string szOwnerName, string szTableName, 
			short* piResultCols);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetProcColumns")]
		public static extern int SQLGetProcColumns(void *phstmt, string szCatalogName , string szOwnerName, string szProcName, 
			string szParamName, short* piResultCols);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetIndices")]
		public static extern int SQLGetIndices(void *phstmt, string szCatalogName, string szOwnerName, string szTableName,  
			short* piResultCols);
		[DllImport("bdpdb215.dll", EntryPoint="SQLObjGetPrimaryKeys")]
		public static extern int SQLGetPrimaryKeys(void *phstmt, string szCatalogName, string szOwnerName, string szTableName,  
			short* piResultCols);
		#endregion
	}
}
