/*
 * Declares the native entry points of bdpora15.dll that the Oracle provider calls through
 * P/Invoke. Each function returns an int status. Connections and statements are opaque void*
 * handles, created by calls that write through a void** and then passed as void* to later calls.
 * Row values are read from a raw record-buffer pointer together with a physical type code. Text
 * comes back in StringBuilder buffers whose capacity must cover what the native side writes.
 * Because no CharSet is given, string arguments marshal as ANSI.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Data.Common;

namespace Elrevia.Data.Oracle
{
    [CLSCompliant(false)]

    public partial class RenverelORA {

        /// <summary>
        /// Takes a vendor library name and a resource string, both marshaled as ANSI text.
        /// </summary>
        [DllImport("bdpora15.dll")]
        public static extern int SQLInit( string szVendorLib,string szResource);

        [DllImport("bdpora15.dll")]
        public static extern int SQLExit();

        /// <summary>
        /// Callers pass the address of a void* variable, which receives the new connection handle.
        /// </summary>
        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLAllocConnection(void** pphdbc);

        //Establish A Database connection
        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLGetConnection(void* phdbc,string szDatabase,string szUser,string szPasswd);

        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLDisConnect(void* phdbc);

        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLFreeConnection(void* phdbc);

        /// <summary>
        /// The length and value of the option are written through the caller's int pointers.
        /// </summary>
        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLGetConnectionOption(void* phdbc,int eOption,int* piLen,int* piValue);

        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLSetConnectionOption(void* phdbc,int eOption,int iValue);

        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLTransact(void* phdbc,int eTCmd,int ulTranID,int uGID,int eXILType);

        /// <summary>
        /// The statement handle for the given connection is written through pphstmt.
        /// </summary>
        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLGetStatement(void* phdbc, void** pphstmt);

        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLFreeStatement(void* phstmt,int STMTFreeType);

        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLGetStatementOption(void* phstmt,int eOption,int* piLen,int* piValue);

        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLSetStatementOption(void* phstmt,int eOption,int iValue);

        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLPrepare(void* phstmt, string szSQL);

        /// <summary>
        /// The number of result columns is written through piResultCols, and SQLGetNextCursor does
        /// the same for the next result.
        /// </summary>
        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLExecute(void* phstmt,short* piResultCols);

        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLRowsAffected(void* phstmt,int* plRowsAffected);

        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLGetNextCursor(void* phstmt,short* piResultCols);

        /// <summary>
        /// lErrBuffSize should not exceed szNativeError's capacity, and the length of the message
        /// is written through piLen.
        /// </summary>
        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLGetError(void* phdbc,void* phstmt,
                                                    StringBuilder szNativeError,
                                                    int lErrBuffSize,short* piLen);
        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLGetRecord(void* phstmt);

        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLGetTimeStamp(void* pRecBuffer,void* pDest);

        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLGetDate(void* pRecBuffer,void* pDest);

        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLGetDecimalAsString(void* pRecBuffer, StringBuilder pDest, short uPhyType, short uPrecision, short scale);

        /// <summary>
        /// Needs both handles plus the column number and physical type, alongside the record-buffer
        /// pointer and destination.
        /// </summary>
        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLGetBlob(void* phdbc,void* phstmt,
                                                    short uColumn,short uPHyType,
                                                    void* pRecBuffer,void* pDest,
                                                    int Length);
        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLGetBytes(void* pRecBuffer,void* pDest,short uPHYType,int Length);


        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLGetString(void* pRecBuffer,StringBuilder pDest,int ulLength);

        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLGetBlobLength(void* phdbc,void* phstmt,short uCol,void* pRecBuffer,int* pulLength);

        /// <summary>
        /// iColNameLen gives the size of szColName, and every described attribute comes back
        /// through its own short pointer.
        /// </summary>
        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLDescribeCol(void* phstmt,short uColumn,
                                                        StringBuilder szColName,short iColNameLen,short* piColNameLen,
                                                        short* puPHYType,short* puSubType,short* puLength,
                                                        short* piPrecision,short* piScale,short* piNullable,
                                                        StringBuilder szTblName);

        /// <summary>
        /// pBuff and piLength are raw addresses. If they point into managed memory, that memory
        /// must stay pinned for as long as the native side uses it.
        /// </summary>
        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLBindCol(void* phstmt,short uColumn,short uPHYType,
                                                    void* pBuff,int iLength,void* piLength);

        /// <summary>
        /// Takes parameter data and its indicator as raw pointers, with type, subtype, precision,
        /// scale and length passed by value.
        /// </summary>
        [DllImport("bdpora15.dll")]
        public static extern unsafe int SQLSetParameter(void* phstmt,short uColumn,
                                                    string szName,short uPhyType,
                                                    short uSubType,int iPrecision,short iScale,
                                                    int ulLength,void* pData,short* piInd,int STMTParamType);


    }
}
