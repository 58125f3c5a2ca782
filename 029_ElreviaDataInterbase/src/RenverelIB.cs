using System;
using System.Text;
using System.Runtime.InteropServices;
using Elrevia.Data.Common;

namespace Elrevia.Data.Interbase
{
    /// <summary>
    /// P/Invoke declarations for the native driver library. Every call returns an int status code;
    /// the cursor treats 0 as success.
    /// </summary>
    [CLSCompliant(false)]
    public class RenverelIB
    {
        #region External methods declaration for Libs_Card

        /// <summary>
        /// Loads the vendor client library named by szVendorLib. It must run before any connection
        /// is allocated, and SQLExit pairs with it.
        /// </summary>
        [DllImport("bdpint15.dll")]
        public static extern int SQLInit(string szVendorLib, string szResource);

        [DllImport("bdpint15.dll")]
        public static extern int SQLExit();

        /// <summary>
        /// Handle lifetime runs in order: SQLAllocConnection, then SQLGetConnection, then
        /// SQLDisConnect, then SQLFreeConnection. Statements come from SQLGetStatement on a
        /// connected handle and are freed with SQLFreeStatement.
        /// </summary>
        [DllImport("bdpint15.dll")]
        // Returns a new connection context handle
        public static unsafe extern int SQLAllocConnection(void** pphdbc);

        [DllImport("bdpint15.dll")]        // Connects to your backend db server
        public static unsafe extern int SQLGetConnection(void* phdbc, string szDatabase, string szUser, string szPasswd);

        [DllImport("bdpint15.dll")]        // Disconnects from the server
        public static unsafe extern int SQLDisConnect(void* phdbc);

        [DllImport("bdpint15.dll")]
        public static unsafe extern int SQLFreeConnection(void* phdbc);

        [DllImport("bdpint15.dll")]        // Returns VENDOR specific connection options
        public static unsafe extern int SQLGetConnectionOption(void* phdbc, int eOption, int* piLen, int* piValue);

        /// <summary>
        /// This overload takes an integer option value. The next overload takes a string, and the
        /// overload is chosen by the argument type.
        /// </summary>
        [DllImport("bdpint15.dll")]
        public static unsafe extern int SQLSetConnectionOption(void* phdbc, int eOption, int iValue);

        [DllImport("bdpint15.dll")]        // Sets VENDOR specitic connection options
        public static unsafe extern int SQLSetConnectionOption(void* phdbc, int eOption, string Value);

        [DllImport("bdpint15.dll")]        // Use to either commit or rollback a local transaction
        public static unsafe extern int SQLTransact(void* phdbc, int eTCmd, int ulTranID, int uGID, int eXILType);


        [DllImport("bdpint15.dll")]        // Allocated a serverside command handle
        public static unsafe extern int SQLGetStatement(void* phdbc, void** pphstmt);

        [DllImport("bdpint15.dll")]
        public static unsafe extern int SQLFreeStatement(void* phstmt, int STMTFreeType);

        [DllImport("bdpint15.dll")]            // Gets the Vendor specific options
        public static unsafe extern int SQLGetStatementOption(void* phstmt, int eOption, int* piLen, int* piValue);

        [DllImport("bdpint15.dll")]
        public static unsafe extern int SQLSetStatementOption(void* phstmt, int eOption, int iValue);

        [DllImport("bdpint15.dll")]            // Prepares the statement
        public static unsafe extern int SQLPrepare(void* phstmt, string szSQL);

        [DllImport("bdpint15.dll")]            // Executes the prepared statement
        public static unsafe extern int SQLExecute(void* phstmt, short* piResultCols);

        [DllImport("bdpint15.dll")]            // Returns the number of rows affected by SQL operation
        public static unsafe extern int SQLRowsAffected(void* phstmt, int* plRowsAffected);

        /// <summary>
        /// lErrBuffSize must not exceed the capacity of szNativeError. piLen receives the length of
        /// the message.
        /// </summary>
        [DllImport("bdpint15.dll")]            // Returns the last error number, error message and function name
        public static unsafe extern int SQLGetError(void* phdbc, StringBuilder szNativeError, int lErrBuffSize, short* piLen);

        /// <summary>
        /// The first call also executes the statement, so calling SQLExecute beforehand is not
        /// required for fetching.
        /// </summary>
        [DllImport("bdpint15.dll")]            // Reads the next row (implicitly executes statement on first call)
        public static unsafe extern int SQLGetRecord(void* phstmt);

        [DllImport("bdpint15.dll")]            // Return a timestamp value from the rowbuffer
        public static unsafe extern int SQLGetTimeStamp(void* pRecBuffer, void* pDest);

        [DllImport("bdpint15.dll")]            // Return a time value from the row buffer
        public static unsafe extern int SQLGetTime(void* pRecBuffer, void* pDest);

        [DllImport("bdpint15.dll")]            // Return a date value from the Vendor specific row buffer
        public static unsafe extern int SQLGetDate(void* pRecBuffer, void* pDest);

        [DllImport("bdpint15.dll")]            // Converts a Decimal/numeric value to a character string
        public static unsafe extern int SQLGetDecimalAsString(void* pRecBuffer, StringBuilder pDest, short uPhyType,
            short uPrecision, short scale);

        /// <summary>
        /// The first argument is the record or connection handle, not the row slot. pRecBuffer
        /// points at the blob reference inside the row.
        /// </summary>
        [DllImport("bdpint15.dll")]            // Gets a blob/image/text from the appropiate row buffer
        public static unsafe extern int SQLGetBlob(void* phdbc, void* pRecBuffer, void* pDest, int Length);

        /// <summary>
        /// ulLength is a byte count from the row buffer, not a character count.
        /// </summary>
        [DllImport("bdpint15.dll")]            // Retrives the character string datatypes from the row buffer
        public static unsafe extern int SQLGetString(void* pRecBuffer, StringBuilder pDest, int ulLength);

        [DllImport("bdpint15.dll")]            // Retrieves a small int from a raw row buffer
        public static unsafe extern int SQLGetShort(void* pRecBuffer, void* pDest, short uPrecision, short scale);

        [DllImport("bdpint15.dll")]            // Retrieves an int32 from a raw row buffer
        public static unsafe extern int SQLGetLong(void* pRecBuffer, void* pDest, short uPrecision, short scale);

        [DllImport("bdpint15.dll")]            // Retrieves a float from a raw row buffer
        public static unsafe extern int SQLGetFloat(void* pRecBuffer, void* pDest, int ulLength);

        [DllImport("bdpint15.dll")]            // Retrieves a double from a raw row buffer
        public static unsafe extern int SQLGetDouble(void* pRecBuffer, void* pDest, int ulLength);

        [DllImport("bdpint15.dll")]            // Retrives the length of a Blob, image or text datatype from a raw row buffer
        public static unsafe extern int SQLGetBlobLength(void* phdbc, void* pRecBuffer, int* pulLength);

        [DllImport("bdpint15.dll")]            // Type conversion
        public static unsafe extern int SQLTranslateData(short uSrcType, void* pSrc, short uSrcLen, short uDstType, void* pDst, short uDstLen);

        [DllImport("bdpint15.dll")]            // Used by the parameters to store datetime params
        public static unsafe extern int SQLPutTimeStamp(void* pSrc, void* pParamBuffer);

        [DllImport("bdpint15.dll")]            // Called by the parameter's SetDate
        public static unsafe extern int SQLPutDate(void* pSrc, void* pParamBuffer);

        [DllImport("bdpint15.dll")]            // Called by the parameter's SetTime
        public static unsafe extern int SQLPutTime(void* pSrc, void* pParamBuffer);

        [DllImport("bdpint15.dll")]            // Returns column information
        public static unsafe extern int SQLDescribeCol(
            void* phstmt,                          // Statement to produce a resultset
            short uColumn,                          // one-based column number, 0 will get bookmark info
            StringBuilder szColName,                // return column name, returns "" if no name
            short iColNameLen,                      // supplies length of column name buffer
            short* piColNameLen,                    // real length of column
            short* puPHYType,                       // Logical datatype enumerated
            short* puSubType,                       // datatype sub type for enumeration bignum etc (not used Interbase)
            short* puLength,                        // Logical length in <bytes>
            short* piPrecision,                     // defines the precision of the numeric data type
            short* piScale,                         // defines the scale of the numeric data type
            short* piNullable,                      // is the column nullable?
            StringBuilder szTblName                 // null terminated string containing the table name
            );

        /// <summary>
        /// pBuff must stay at a fixed address for as long as rows are fetched into it, because the
        /// provider writes each row there.
        /// </summary>
        [DllImport("bdpint15.dll")]            // Informs the provider of the row buffer to use
        public static unsafe extern int SQLBindCol(void* phstmt,		// Statement handle
            short uColumn,		// One-based column number, 0 bind the bookmark column
            short uPHYType,		// Physical type to return the data as 
            void* pBuff,			// Address of the buffer
            int iLength,			// Length of the DATA BUFFER, it's ignored for fixed length types
            void* piLength		// length return the driver actually returns; may or may not be null
            );

        /// <summary>
        /// piInd points to a short. The ulLength and piInd values are used for LONG bindings only,
        /// as their comments state.
        /// </summary>
        [DllImport("bdpint15.dll")]            // Sets a parameters values & type
        public static unsafe extern int SQLSetParameter(void* phstmt,			// Statement handle
            short uColumn,			// One-based column number, 0 bind the bookmark column
            string szName,			// Name of the parameter as it appears in the sql text
            short uPhyType,			// Physical type that the parameter is
            short uSubType,			// Is this an INPUT==1, OUTPUT==2 or INPUT_OUTPUT==3 Parameter
            short iScale,			// Scale to use for the parameter eg. (xx.yy)
            int ulLength,			// Length of the parameter to be used in the query binds ( LONG ONLY)
            void* pData,			// Data buffer that Includes the data
            short* piInd,			// Length of parameter buffer to be used in the query binds ( LONG ONLY )
            int STMTParamType		// Statement parameter type
            );
        #endregion
    }
}
