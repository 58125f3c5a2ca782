/*
 * Reads column metadata and the values of the current row from the result held by an ORACommand.
 * Every method forwards to that command, and the returned int is its status, which the code here
 * treats as success only when it is 0. Value getters look up the Column and take the command's
 * buffered record block. They then read a 4-byte null indicator at the column's null offset.
 * Unless that indicator is -1, they decode the bytes at the column's value offset, either in
 * managed code or through a native RenverelORA call. Integer and floating-point getters first
 * fetch the value as decimal text and then parse it.
 */
using System;
using System.Data;
using System.Text;
using System.Runtime.InteropServices;
using Elrevia.Data.Common;

namespace Elrevia.Data.Oracle
{
    public partial class ORACursor : ISQLCursor
    {

        /// <summary>
        /// Every cursor method goes through this command, so the cursor keeps no row data of its
        /// own.
        /// </summary>
        private ORACommand command = null;

        //Variable declarations
        private bool      flag = false;


        private void Clear()
        {
            //Clear DataSource
            command = null;
            flag = false;

        }

        public ORACursor(ORACommand ORAComm)
        {

            // Clear resets both fields first, so the command assigned next is the only state a new
            // cursor starts with.
            Clear();

            //Initialize the OraCommand pointer to the DataSource
            this.command = ORAComm;

        }

        /// <summary>
        /// The count written into lRowsAffected and the returned status both come unchanged from
        /// the command.
        /// </summary>
        public int GetRowsAffected(ref int lRowsAffected)
        {
            return this.command.GetRowsAffected(ref lRowsAffected);

        }

        /// <summary>
        /// Getters call GetBufferedBlock again on each read rather than caching it here.
        /// </summary>
        public int Next()
        {
            return this.command.GetRecord();

        }

        /// <summary>
        /// The new cursor and its result column count are both produced by the command.
        /// </summary>
        public int GetNextResult(out ISQLCursor SQLCur, ref short nResultCols)
        {
            return this.command.GetNextCursor(out SQLCur, ref nResultCols);
        }

        /// <summary>
        /// Close is called on the command this cursor was built with, not on a separate cursor
        /// object.
        /// </summary>
        public int Release()
        {
            return this.command.Close();

        }

        public short GetColumnCount()
        {
            return this.command.GetResultColCount();
        }

        /// <summary>
        /// Shared pattern of the metadata getters: the status from GetColumn is returned as is, and
        /// the ref output is written only when that status is 0 and a Column came back. Otherwise
        /// the caller's value stays as passed in.
        /// </summary>
        public int GetColumnName(short uCol, ref string szColName)
        {
            int result = 0;
            Column col = null;

            result = this.command.GetColumn(uCol, out col);
            if ((result == 0) && (col != null))
                szColName = col.szColName;

            return result;
        }

        public int GetColumnTypeName(short uCol, ref string szTypeName)
        {
            int result = 0;
            Column col = null;
            result = this.command.GetColumn(uCol, out col);
            if ((result == 0) && (col != null))
                szTypeName = col.szColTypeName;

            return result;
        }

        /// <summary>
        /// The logical type and subtype are copied together, so on failure neither one changes.
        /// </summary>
        public int GetColumnType(short uCol, ref short uType, ref short uSubType)
        {
            int result = 0;
            Column col = null;


            result = this.command.GetColumn(uCol, out col);
            if ((result == 0) && (col != null))
            {
                uType = col.uLogType;
                uSubType = col.uLogSubType;
            }

            return result;

        }

        /// <summary>
        /// The column's logical length is cast to int before it is stored.
        /// </summary>
        public int GetColumnLength(short uCol, ref int ulLength)
        {
            int result = 0;
            Column col = null;


            result = this.command.GetColumn(uCol, out col);

            if ((result == 0) && (col != null))
                ulLength = (int)col.uLogLength;

            return result;

        }

        public int GetErrorMessage(ref StringBuilder ErrorMessage)
        {
            return this.command.GetErrorMessage(ref ErrorMessage);
        }

        /// <summary>
        /// iInd is cleared first, so a failed lookup or an absent buffer reports not-null while
        /// still returning GetColumn's status.
        /// </summary>
        public int GetIsNull(short uColumn, ref int iInd)
        {
            int result = 0;
            byte[] pRecBuffer = null;
            Column col = null;
            int iInd1 = 0;

            iInd = 0;

            result = this.command.GetColumn(uColumn, out col);

            if ((result == 0) && (col != null))
            {
                pRecBuffer = this.command.GetBufferedBlock();
                if (pRecBuffer != null)
                {
                    unsafe
                    {
                        // fixed pins the array while the pointer is read. Four bytes starting at
                        // uNullOffset are read as one int in the machine's byte order.
                        fixed (byte* pInd = &pRecBuffer[col.uNullOffset])
                        {
                            iInd1 = *(int*)pInd;
                        }
                    }
                    // Only -1 marks NULL. For example, bytes FF FF FF FF give -1 and iInd becomes
                    // 1, while any other value, such as 0 or 12, gives iInd 0.
                    if (iInd1 != -1)
                        iInd = 0;
                    else
                        iInd = 1;
                }
            }

            return result;
        }

        public int GetByte(short uColumn, ref byte Data, ref int iInd)
        {
            return 0;
        }

        public int GetChar(short uColumn, ref char Data, ref int iInd)
        {
            return 0;
        }

        /// <summary>
        /// When the column is NULL or the status is nonzero, Data is left unchanged. Otherwise the
        /// text is parsed with the current culture. For example, "123" gives 123, while "40000" is
        /// beyond Int16 and ends in the RenverelException below.
        /// </summary>
        public int GetShort(short uColumn, ref short Data, ref int iInd)
        {
            int result = 0;
            StringBuilder temp = new StringBuilder(100);
            result = GetDecimalAsString(uColumn, temp, ref iInd);
            if((result == 0) && (iInd == 0))
                try
                {
                    Data = Convert.ToInt16(temp.ToString());
                }
                catch(OverflowException)
                {
                    // Only overflow is turned into a RenverelException; text that is not an integer,
                    // such as "1.5", raises FormatException from Convert instead.
                    throw new RenverelException(String.Format(RenverelResources.GetString("OverflowOccured"), temp.ToString()) );
                }
            return result;
        }

        /// <summary>
        /// Same flow as GetShort with Int32 bounds: "2147483648" overflows and is rethrown as
        /// RenverelException.
        /// </summary>
        public int GetLong(short uColumn, ref System.Int32 Data, ref int iInd)
        {
            int result = 0;
            StringBuilder temp = new StringBuilder(100);
            result = GetDecimalAsString(uColumn, temp, ref iInd);
            if((result == 0) && (iInd == 0))
                try
                {
                    Data = Convert.ToInt32(temp.ToString());
                }
                catch(OverflowException)
                {
                    throw new RenverelException(String.Format(RenverelResources.GetString("OverflowOccured"), temp.ToString()) );
                }
            return result;
        }

        /// <summary>
        /// Same flow with Int64 bounds: "9223372036854775807" parses, but "9223372036854775808"
        /// overflows.
        /// </summary>
        public int GetInt64(short uColumn, ref System.Int64 Data, ref int iInd)
        {
            int result = 0;
            StringBuilder temp = new StringBuilder(100);
            result = GetDecimalAsString(uColumn, temp, ref iInd);
            if((result == 0) && (iInd == 0))
                try
                {
                    Data = Convert.ToInt64(temp.ToString());
                }
                catch(OverflowException)
                {
                    throw new RenverelException(String.Format(RenverelResources.GetString("OverflowOccured"), temp.ToString()) );
                }
            return result;
        }

        public int GetGuid(short uColumn, ref System.Guid Data, ref int iInd)
        {
            return 0;
        }

        /// <summary>
        /// Invariant culture makes "." the decimal separator whatever the thread culture is, so
        /// "1.5" reads as 1.5 even where "," is the local separator.
        /// </summary>
        public int GetDouble(short uColumn, ref double Data, ref int iInd)
        {
            int result = 0;
            StringBuilder temp = new StringBuilder(100);
            result = GetDecimalAsString(uColumn, temp, ref iInd);
            if((result == 0) && (iInd == 0))
                Data = Convert.ToDouble(temp.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            return result;
        }

        /// <summary>
        /// Parsed like GetDouble, then stored at single precision. For example, "0.1" becomes the
        /// nearest float, not exactly 0.1.
        /// </summary>
        public int GetFloat(short uColumn, ref float Data, ref int iInd)
        {
            int result = 0;
            StringBuilder temp = new StringBuilder(100);
            result = GetDecimalAsString(uColumn, temp, ref iInd);
            if((result == 0) && (iInd == 0))
                Data = Convert.ToSingle(temp.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            return result;
        }

        public int GetString(short uColumn, ref StringBuilder Data, ref int iInd)
        {
            int result = 0;
            byte[] pRecBuffer = null;
            Column col = null;
            int iInd1 = 0;

            iInd = 0;
            result = this.command.GetColumn(uColumn, out col);

            if ((result == 0) && (col != null))
            {
                pRecBuffer = this.command.GetBufferedBlock();
                if (pRecBuffer != null)
                {
                    unsafe
                    {
                        fixed (byte* pInd = &pRecBuffer[col.uNullOffset])
                        {
                            iInd1 = *(int*)pInd;
                        }
                    }
                    // A non-null indicator also holds the value's byte length. It sets Data's
                    // capacity and is the length handed to the native copy.
                    if (iInd1 != -1)
                    {
                        iInd = 0;
                        // For example, an indicator of 5 makes the capacity at least 6, and
                        // SQLGetString is told 5.
                        Data.EnsureCapacity(iInd1 + 1); // bytes, more than characters past ASCII
                        unsafe
                        {
                            fixed( byte* iRecBuffer = &pRecBuffer[col.uOffset] )
                            {
                                // Here the status returned is the native copy's, and it replaces
                                // the 0 from GetColumn.
                                result = RenverelORA.SQLGetString((void*)iRecBuffer, Data, iInd1);
                            }
                        }
                    }
                    else
                        iInd = 1;
                }
            }

            return result;
        }

        /// <summary>
        /// Unlike the StringBuilder overload, this one decodes in managed code with no native call.
        /// Encoding.Default depends on the platform: the system ANSI code page on .NET Framework
        /// and UTF-8 on .NET Core.
        /// </summary>
        public int GetString(short uColumn, ref string Data, ref int iInd)
        {

            int result = 0;

            byte[]  pRecBuffer = null;
            Column  col        = null;
            int     iInd1      = 0;

            iInd = 0;

            result = this.command.GetColumn(uColumn, out col);


            if ((result == 0) && (col != null))
            {
                pRecBuffer = this.command.GetBufferedBlock();


                if (pRecBuffer  != null)
                {
                    unsafe
                    {
                        fixed (byte* pInd = &pRecBuffer[col.uNullOffset])
                        {
                            iInd1 = *(int*)pInd;
                        }

                    }

                    if (iInd1 != -1)
                    {

                        iInd = 0;

                        // The indicator is used as a byte count. For example, 3 decodes the bytes
                        // at uOffset, uOffset+1 and uOffset+2.
                        Data = Encoding.Default.GetString(pRecBuffer, (int)col.uOffset, iInd1);

                    }
                    else
                        iInd = 1;
                }
            }

            return result;
        }

        /// <summary>
        /// The native call formats the raw value bytes as text, using the column's physical type,
        /// precision and scale. Data is supplied by the caller, and the numeric getters above pass
        /// one with capacity 100.
        /// </summary>
        public int GetDecimalAsString(short uColumn, StringBuilder Data, ref int iInd)
        {
            int result   = 0;
            byte[] pRecBuffer = null;
            Column col = null;
            int iInd1 = 0;

            iInd = 0;

            result = this.command.GetColumn(uColumn, out col);

            if ((result == 0) && (col != null))
            {
                pRecBuffer = this.command.GetBufferedBlock();

                if (pRecBuffer != null)
                {
                    unsafe
                    {
                        fixed (byte* pInd = &pRecBuffer[col.uNullOffset])
                        {
                            iInd1 = *(int*)pInd;
                        }
                    }
                    if (iInd1 != -1)
                    {
                        iInd = 0;

                        unsafe
                        {
                            fixed (byte* iRecBuffer = &pRecBuffer[col.uOffset])
                            {
                                result = RenverelORA.SQLGetDecimalAsString((void*)iRecBuffer, Data, col.uPhyType, col.iPrecision, col.iScale);
                            }
                        }
                    }
                    else
                        iInd = 1;
                }
            }

            return result;
        }


        /// <summary>
        /// Besides the raw record bytes, this read needs the connection and statement handles. Both
        /// are fetched from the command before the null check.
        /// </summary>
        public unsafe int GetBlob(short uColumn, ref byte[] buffer,ref int iInd, int iLength)
        {
            int result = 0;
            byte[] pRecBuffer = null;
            Column col = null;
            int iInd1 = 0;
            void* hdbc = null;
            void* hstmt = null;

            iInd = 0;


            result = this.command.GetColumn(uColumn, out col);


            if ((result == 0) && (col != null))
            {
                pRecBuffer = this.command.GetBufferedBlock();
                hdbc = this.command.getConnection();
                hstmt = this.command.getStatement();

                if (pRecBuffer != null)
                {
                    unsafe
                    {
                        fixed (byte* pInd = &pRecBuffer[col.uNullOffset])
                        {
                            iInd1 = *(int*)pInd;
                        }
                    }

                    if (iInd1 != -1)
                    {
                        iInd = 0;

                        unsafe
                        {
                            // Both arrays stay pinned for the whole native call. The native column
                            // number is uColumn + 1, so column 0 here is passed as 1, and iLength
                            // bounds the copy into buffer.
                            fixed( byte* iRecBuffer = &pRecBuffer[col.uOffset] )
                                fixed( byte* iData = &buffer[0] )
                                    result = RenverelORA.SQLGetBlob(hdbc, hstmt, (short)(uColumn + 1), col.uPhyType,(void*) iRecBuffer,(void*) iData, iLength);


                        }
                    }
                    else
                        iInd = 1;
                }
            }

            return result;
        }


        /// <summary>
        /// Works like GetBlob but copies only from the record buffer by physical type, with no
        /// connection or statement handle and no column number.
        /// </summary>
        public int GetVarBytes(short uColumn, ref byte[] buffer,ref int iInd, int iLength)
        {
            int result = 0;

            byte[] pRecBuffer = null;
            Column col = null;
            int iInd1 = 0;

            iInd = 0;

            result = this.command.GetColumn(uColumn, out col);


            if ((result == 0) && (col != null))
            {
                pRecBuffer = this.command.GetBufferedBlock();
                if (pRecBuffer != null)
                {
                    unsafe
                    {
                        fixed (byte* pInd = &pRecBuffer[col.uNullOffset])
                        {
                            iInd1 = *(int*)pInd;
                        }
                    }
                    if (iInd1 != -1)
                    {
                        iInd = 0;

                        unsafe
                        {
                            fixed( byte* iRecBuffer = &pRecBuffer[col.uOffset] )
                                fixed( byte* iData = &buffer[0] )
                                    result = RenverelORA.SQLGetBytes((void*)iRecBuffer, (void*)iData, col.uPhyType,iLength);
                        }

                    }
                    else
                        iInd = 1;
                }
            }

            return result;

        }


    }

}
