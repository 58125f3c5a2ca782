/*
 * Declares entry points of the native bdpmss15.dll as static extern methods, each returning an int
 * status code. Strings are marshaled as ANSI, and handles are passed as raw void pointers, so most
 * declarations require an unsafe context. SQLAllocConnection writes a connection handle through
 * its void** argument, and that handle is the first argument of the connection, option and
 * transaction routines. SQLGetStatement takes that connection handle and writes a statement handle
 * through its own void** argument. The statement handle is then passed to the option, query, copy,
 * describe, bind, parameter and catalog routines.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace Elrevia.Data.MSSQL
{
  public class RenverelMSS
  {
    /************************ ENVIRONMENT ALLOCATION AND RELEASE ROUTINES *********************/

    [DllImport ("bdpmss15.dll", EntryPoint="SQLInit", CharSet=CharSet.Ansi)]
    public static extern int SQLInit(string szVendorLib, string szResource);

    [DllImport ("bdpmss15.dll", EntryPoint="SQLExit", CharSet=CharSet.Ansi)]
    public static extern int SQLExit();
    
    /// <summary>
    /// The caller passes the address of a void* variable, and the native side stores the new
    /// connection handle in it.
    /// </summary>
    [DllImport ("bdpmss15.dll", EntryPoint="SQLAllocConnection", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLAllocConnection(void * * pphdbc);    

    /// <summary>
    /// The database, user and password strings are each converted to an ANSI char pointer for the
    /// length of the call.
    /// </summary>
    [DllImport ("bdpmss15.dll", EntryPoint="SQLGetConnection", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLGetConnection(void * phdbc, string szDatabase, string szUser, string szPasswd);

    [DllImport ("bdpmss15.dll", EntryPoint="SQLDisConnect", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLDisConnect(void * phdbc);
    
    [DllImport ("bdpmss15.dll", EntryPoint="SQLFreeConnection", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLFreeConnection(void * phdbc);

    /***********************************CONNECTION "Get"/"Set" OPTION ROUTINES ************************************/
    [DllImport ("bdpmss15.dll", EntryPoint="SQLGetConnectionOption", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLGetConnectionOption(void * phdbc, int eOption, int* piLen, int* piValue);

    /// <summary>
    /// This overload and the next bind the same native export. Here the third argument travels as a
    /// 32-bit integer, while the next overload passes a pointer to an ANSI string in that same
    /// slot.
    /// </summary>
    [DllImport ("bdpmss15.dll", EntryPoint="SQLSetConnectionOption", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLSetConnectionOption(void * phdbc, int eOption, int iValue);

    [DllImport ("bdpmss15.dll", EntryPoint="SQLSetConnectionOption", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLSetConnectionOption(void * phdbc, int eOption, string Value);

    /**********************************************TRANSACTION ROUTINES *******************************************/
    [DllImport ("bdpmss15.dll", EntryPoint="SQLTransact", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLTransact(void * phdbc, int eTCmd);

    /*********************************************STATEMENT ROUTINES **********************************************/
    [DllImport ("bdpmss15.dll", EntryPoint="SQLGetStatement", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLGetStatement(void * phdbc, void **pphstmt);

    [DllImport ("bdpmss15.dll", EntryPoint="SQLFreeStatement", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLFreeStatement(void * phstmt, int STMTFreeType);

    /**********************************STATEMENT "Get/Set" OPTION ROUTINES ***************************************/
    [DllImport ("bdpmss15.dll", EntryPoint="SQLGetStatementOption", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLGetStatementOption(void * phstmt, int eOption, int *piLen, int *piValue);

    [DllImport ("bdpmss15.dll", EntryPoint="SQLSetStatementOption", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLSetStatementOption(void * phstmt, int eOption, int iValue);

    /*********************************** QUERY PROCESSING ROUTINES *************************************/
    [DllImport ("bdpmss15.dll", EntryPoint="SQLPrepare", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLPrepare(void * phstmt, string szSQL, int ParamCount);

    /// <summary>
    /// The number of result columns is written through piResultCols. SQLGetNextCursor and the
    /// catalog routines return their column counts the same way.
    /// </summary>
    [DllImport ("bdpmss15.dll", EntryPoint="SQLExecute", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLExecute(void * phstmt, short* piResultCols);

    [DllImport ("bdpmss15.dll", EntryPoint="SQLRowsAffected", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLRowsAffected(void * phstmt, int *plRowsAffected);

    [DllImport ("bdpmss15.dll", EntryPoint="SQLGetNextCursor", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLGetNextCursor(void * phstmt, short *piResultCols);

    /// <summary>
    /// The StringBuilder is marshaled as a writable ANSI buffer and copied back after the call.
    /// lErrBuffSize tells the native side the buffer size, and the length of the message comes back
    /// through piLen.
    /// </summary>
    [DllImport ("bdpmss15.dll", EntryPoint="SQLGetError", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLGetError(void * phdbc, void * phstmt, StringBuilder szNativeError, 
                                                int lErrBuffSize, short *piLen);

    /// <summary>
    /// SQLCopyString and SQLCopyData bind the same native export, SQLCopyData. This one hands over
    /// a StringBuilder as the destination, while the next passes a raw pointer. In both, iLen gives
    /// the destination size and pInd receives the indicator.
    /// </summary>
    [DllImport ("bdpmss15.dll", EntryPoint="SQLCopyData", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLCopyString(void * phstmt, short uColumn, short uPhyType, 
                                                  StringBuilder pDest, int iLen, int *pInd);
    
    [DllImport ("bdpmss15.dll", EntryPoint="SQLCopyData", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLCopyData(void * phstmt, short uColumn, short uPhyType, 
                                                void * pDest, int iLen, int *pInd);
    
    /// <summary>
    /// SQLCopyParamData and SQLCopyParamString likewise share one export, differing only in whether
    /// the destination is a raw pointer or a StringBuilder buffer.
    /// </summary>
    [DllImport ("bdpmss15.dll", EntryPoint="SQLCopyParamData", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLCopyParamData(void * phstmt, short uColumn, short uPhyType, 
                                                     void *pDest, int iLen, int *pInd);
    
    [DllImport ("bdpmss15.dll", EntryPoint="SQLCopyParamData", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLCopyParamString(void * phstmt, short uColumn, short uPhyType, 
                                                       StringBuilder pDest, int iLen, int *pInd);
    
    [DllImport ("bdpmss15.dll", EntryPoint="SQLGetRecord", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLGetRecord(void *phstmt);

    /// <summary>
    /// The blob's length and its indicator come back through the two int pointers for the given
    /// column and physical type.
    /// </summary>
    [DllImport ("bdpmss15.dll", EntryPoint="SQLGetBlobLength", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLGetBlobLength(void * phstmt, short uColumn, short uPhyType, int* pulLength, int *pInd);

    /// <summary>
    /// This routine takes no handle and works only on the two raw buffers passed to it.
    /// </summary>
    [DllImport ("bdpmss15.dll", EntryPoint="SQLPutTimeStamp", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLPutTimeStamp(void *pSrc, void * pParamBuffer);

    /// <summary>
    /// szColName is filled up to iColNameLen, and its actual length comes back through
    /// piColNameLen. The type, length, precision, scale and nullability each come back through
    /// their own short pointer, and szTblName is also filled as an output buffer.
    /// </summary>
    [DllImport ("bdpmss15.dll", EntryPoint="SQLDescribeCol", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLDescribeCol(void * phstmt, short uColumn, 
                                        StringBuilder szColName, short iColNameLen, short* piColNameLen, 
                                        short* puPHYType, short* puSubType, short* puLength, short* piPrecision, 
                                        short* piScale, short* piNullable, StringBuilder szTblName);

    /// <summary>
    /// The column is bound to a caller-supplied buffer of iLength bytes, with a separate raw
    /// pointer for the length value.
    /// </summary>
    [DllImport ("bdpmss15.dll", EntryPoint="SQLBindCol", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLBindCol(void * phstmt, short uColumn, short uPHYType,
                                                     void * pBuff, int iLength, void * piLength);
         
    /// <summary>
    /// The lengths, offset and buffer size are marshaled as unsigned 32-bit values. pData and piInd
    /// are raw pointers to the caller's value and its short indicator.
    /// </summary>
    [DllImport ("bdpmss15.dll", EntryPoint="SQLSetParameter", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLSetParameter(void * phstmt, short uColumn, string szName, 
                                         short uPhyType, short uSubType, int uPrecision, 
                                         short iScale, uint ulLength, uint uOffset, uint uParamBufferSize, 
                                         void *pData, short* piInd, int STMTParamType);

    /// <summary>
    /// The managed name differs from the native export: EntryPoint maps SQLGetTables to
    /// SQLObjGetTables. The catalog declarations below are mapped to their SQLObjGet exports in the
    /// same way.
    /// </summary>
    [DllImport ("bdpmss15.dll", EntryPoint="SQLObjGetTables", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLGetTables(void * phstmt, string szCatalogName,
                                    string szOwnerName, string szTableName, int uType, short* piResultCols);

    [DllImport ("bdpmss15.dll", EntryPoint="SQLObjGetColumns", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLGetColumns(void * phstmt, string szCatalogName,
                                    string szOwnerName, string szTableName, string szColumnName, short* piResultCols);

    [DllImport ("bdpmss15.dll", EntryPoint="SQLObjGetProc", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLGetProc(void * phstmt, string szCatalogName,
                                    string szOwnerName, string szTableName, short* piResultCols);

    [DllImport ("bdpmss15.dll", EntryPoint="SQLObjGetProcColumns", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLGetProcColumns(void * phstmt, string szCatalogName,
                                    string szOwnerName, string szProcName, string szParamName, short* piResultCols);

    [DllImport ("bdpmss15.dll", EntryPoint="SQLObjGetIndices", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLGetIndices(void * phstmt, string szCatalogName,
                                     string szOwnerName, string szTableName, short* piResultCols);

    [DllImport ("bdpmss15.dll", EntryPoint="SQLObjGetPrimaryKeys", CharSet=CharSet.Ansi)]
    public unsafe static extern int SQLGetPrimaryKeys(void * phstmt, string szCatalogName,
                                     string szOwnerName, string szTableName, short* piResultCols);
  }
}
