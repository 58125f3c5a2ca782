/*
 * Reads column values out of the current row of an IBCommand, which holds the row buffer and the
 * column descriptions; the cursor keeps nothing but that command. Next moves on by calling
 * Execute. Each typed getter then looks up the column with GetColumn, takes the raw row bytes from
 * GetData and reads the 4-byte indicator at uNullOffset. An indicator of -1 marks NULL: iInd
 * becomes 1 and Data is left as it was. For any other indicator, the bytes at uOffset are
 * converted, mostly by a RenverelIB native routine. Getters return the status of GetColumn or of
 * the native call, where 0 means success, and Release closes the command.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Elrevia.Data.Common;

namespace Elrevia.Data.Interbase
{
    public class IBCursor : ISQLCursor
    {
        /// <summary>
        /// The command that all row and column reads go through; it is set once, in the
        /// constructor.
        /// </summary>
        IBCommand _mComm;
        private void m_Init()
        {
            _mComm = null;
        }

        public IBCursor(IBCommand IBComm)
        {
            this.m_Init();
            this._mComm = IBComm;

        }

        #region ISQLCursor Members

        public int GetRowsAffected(ref int lRowsAffected)
        {
            return _mComm.GetRowsAffected(ref lRowsAffected);
        }

        /// <summary>
        /// Moving to the next row is left to the command's Execute; the getters below read whatever
        /// row the command's buffer holds after that.
        /// </summary>
        public int Next()
        {
            return _mComm.Execute();
        }

        /// <summary>
        /// Only one result set is offered: SQLCur is set to null and -1 is returned without
        /// touching the command, and nResultCols is left as it came in.
        /// </summary>
        public int GetNextResult(out ISQLCursor SQLCur, ref short nResultCols)
        {
            SQLCur = null;
            return -1;

        }


        public int Release()
        {
            return _mComm.Close();
        }

        public short GetColumnCount()
        {
            return _mComm.GetColumnCount();
        }

        /// <summary>
        /// szColName keeps its incoming value unless GetColumn returns 0 and a column; callers must
        /// check the return value before trusting it.
        /// </summary>
        public int GetColumnName(short uCol, ref string szColName)
        {
            int Ret = 0;
            Column ACol = null;
            Ret = _mComm.GetColumn(uCol, out ACol);
            if (Ret == 0 && ACol != null)
            {
                szColName = ACol.szColName;
            }
            return Ret;
        }

        public int GetColumnTypeName(short uCol, ref string szTypeName)
        {
            int Ret = 0;
            Column ACol = null;
            Ret = _mComm.GetColumn(uCol, out ACol);

            if (Ret == 0 && ACol != null)
            {
                szTypeName = ACol.szColTypeName;
            }
            return Ret;

        }

        /// <summary>
        /// Same lookup as GetColumnName. On success, the logical type and subtype come from the
        /// column description; otherwise both ref values stay unchanged.
        /// </summary>
        public int GetColumnType(short uCol, ref short uType, ref short uSubType)
        {
            int Ret = 0;
            Column ACol = null;
            Ret = _mComm.GetColumn(uCol, out ACol);
            if (Ret == 0 && ACol != null)
            // This function provides type information for the specified column .
            {
                uType = ACol.uLogType;
                uSubType = ACol.uLogSubType;
            }

            return Ret;
        }

        public int GetColumnLength(short uCol, ref int ulLength)
        {
            int Ret = 0;
            Column ACol = null;
            Ret = _mComm.GetColumn(uCol, out ACol);

            if (Ret == 0 && ACol != null)
            {
                // The logical length is cast to int for the ref value.
                ulLength = (int)ACol.uLogLength;

            }

            return Ret;
        }

        public int GetErrorMessage(ref StringBuilder ErrorMessage)
        {
            return _mComm.GetErrorMessage(ref ErrorMessage);
        }

        /// <summary>
        /// If the column lookup fails or GetData returns null, iInd stays 0 and only the lookup
        /// status tells the caller that nothing was read.
        /// </summary>
        public unsafe int GetIsNull(short uColumn, ref int iInd)
        {
            int Ret = 0;
            byte[] pData = null;
            Column pCol = null;
            int Temp = 0;
            iInd = 0;

            Ret = this._mComm.GetColumn(uColumn, out pCol);
            if (Ret == 0 && pCol != null)
            {
                pData = _mComm.GetData();
                if (pData != null)
                {
                    // Pins the row buffer so that the 4 bytes at uNullOffset can be read in place
                    // as an int indicator.
                    fixed (byte* pBuff = &pData[pCol.uNullOffset])
                    {
                        Temp = *(int*)pBuff;
                    }
                    if (Temp != -1)
                    {
                        iInd = 0;
                    }
                    else
                    {
                        iInd = 1;
                    }
                }
            }
            return Ret;
        }

        public int GetByte(short uColumn, ref byte Data, ref int iInd)
        {
            //No Provision in Interbase for byte
            return 0;
        }

        public int GetChar(short uColumn, ref char Data, ref int iInd)
        {
            //No Provision in Interbase for char
            return 0;
        }

        /// <summary>
        /// The SQLGetLong entry point is called even though an SQLGetShort entry point is declared.
        /// It writes a full int, so the value is received in an int and narrowed to a short.
        /// </summary>
        public unsafe int GetShort(short uColumn, ref short Data, ref int iInd)
        {
            int Ret = 0;
            byte[] pData = null;
            Column pCol = null;
            int Temp = 0;
            iInd = 0;

            Ret = this._mComm.GetColumn(uColumn, out pCol);
            if (Ret == 0 && pCol != null)
            {
                pData = _mComm.GetData();
                if (pData != null)
                {
                    fixed (byte* pBuff = &pData[pCol.uNullOffset])
                    {
                        Temp = *(int*)pBuff;
                    }
                    // Temp first holds the indicator. It is reused below as the 4-byte destination
                    // for SQLGetLong, which lets the full int write land in a local.
                    if (Temp != -1)
                    {
                        iInd = 0;
                        fixed (byte* pBuff = &pData[pCol.uOffset])
                        //Precision represents the precision of the column, that is, the number
                        //of significant digits used to represent values in a numeric column.
                        //For columns with a base data type that is not numeric, unused, or
                        //undefined, Precision does not apply. This value is greater than or equal to zero.
                        {
                            Ret = RenverelIB.SQLGetLong((void*)pBuff, (void*)&Temp, pCol.iPrecision, pCol.iScale);
                        }
                        // The cast keeps only the low 16 bits in the default unchecked context;
                        // for example, 70000 would come back as 4464.
                        Data = (short)Temp;

                    }
                    else
                    {
                        iInd = 1;
                    }
                }
            }
            return Ret;
        }

        public unsafe int GetLong(short uColumn, ref int Data, ref int iInd)
        {
            int Ret = 0;
            byte[] pData = null;
            Column pCol = null;
            int Temp = 0;
            iInd = 0;

            Ret = this._mComm.GetColumn(uColumn, out pCol);
            if (Ret == 0 && pCol != null)
            {
                pData = _mComm.GetData();
                if (pData != null)
                {
                    fixed (byte* pBuff = &pData[pCol.uNullOffset])
                    {
                        Temp = *(int*)pBuff;
                    }
                    if (Temp != -1)
                    {
                        iInd = 0;
                        // Both the source bytes and Data are pinned, so SQLGetLong writes the
                        // converted value straight into the caller's int, scaled by the column's
                        // precision and scale.
                        fixed (byte* pBuff = &pData[pCol.uOffset])
                        //Precision represents the precision of the column, that is, the number
                        //of significant digits used to represent values in a numeric column.
                        //For columns with a base data type that is not numeric, unused, or
                        //undefined, Precision does not apply. This value is greater than or equal to zero.
                        fixed (Int32* OutPut = &Data)
                        {
                            Ret = RenverelIB.SQLGetLong((void*)pBuff, (void*)OutPut, pCol.iPrecision, pCol.iScale);
                        }

                    }
                    else
                    {
                        iInd = 1;
                    }
                }
            }
            return Ret;
        }

        /// <summary>
        /// A 64-bit integer is kept as an exact number (the native side has no 64-bit getter), so
        /// its value is read as the number's text.
        /// </summary>
        public int GetInt64(short uColumn, ref long Data, ref int iInd)
        {
            // 32 characters hold the longest 64-bit value, 19 digits and a sign, with room to
            // spare.
            StringBuilder sb = new StringBuilder(32);
            int Ret = GetDecimalAsString(uColumn, sb, ref iInd);
            if (Ret == 0 && iInd == 0)
            {
                // The text is parsed as decimal and then cast, so text with a fraction, for
                // example "12.50", still parses and the cast drops the fraction to give 12; the
                // invariant culture makes '.' the separator whatever the thread's culture is. Data
                // changes only on success with a non-NULL value.
                Data = (long)decimal.Parse(sb.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            }
            return Ret;
        }

        public int GetGuid(short uColumn, ref Guid Data, ref int iInd)
        {
            return 0;
        }

        public unsafe int GetDouble(short uColumn, ref double Data, ref int iInd)
        {
            int Ret = 0;
            byte[] pData = null;
            Column pCol = null;
            int Temp = 0;
            iInd = 0;

            Ret = this._mComm.GetColumn(uColumn, out pCol);
            if (Ret == 0 && pCol != null)
            {
                pData = _mComm.GetData();
                if (pData != null)
                {
                    fixed (byte* pBuff = &pData[pCol.uNullOffset])
                    {
                        Temp = *(int*)pBuff;
                    }
                    if (Temp != -1)
                    {
                        iInd = 0;
                        // The native routine writes straight into the pinned Data, given the
                        // column's uLength along with the source bytes.
                        fixed (byte* pBuff = &pData[pCol.uOffset])
                        fixed (double* OutPut = &Data)
                        {
                            Ret = RenverelIB.SQLGetDouble((void*)pBuff, (void*)OutPut, pCol.uLength);
                        }


                    }
                    else
                    {
                        iInd = 1;
                    }
                }
            }
            return Ret;
        }

        public unsafe int GetFloat(short uColumn, ref float Data, ref int iInd)
        {
            int Ret = 0;
            byte[] pData = null;
            Column pCol = null;
            int Temp = 0;
            iInd = 0;

            Ret = this._mComm.GetColumn(uColumn, out pCol);
            if (Ret == 0 && pCol != null)
            {
                pData = _mComm.GetData();
                if (pData != null)
                {
                    fixed (byte* pBuff = &pData[pCol.uNullOffset])
                    {
                        Temp = *(int*)pBuff;
                    }
                    if (Temp != -1)
                    {
                        iInd = 0;
                        // Same pattern as GetDouble, with a 4-byte float destination.
                        fixed (byte* pBuff = &pData[pCol.uOffset])
                        fixed (float* OutPut = &Data)
                        {
                            Ret = RenverelIB.SQLGetFloat((void*)pBuff, (void*)OutPut, pCol.uLength);
                        }

                    }
                    else
                    {
                        iInd = 1;
                    }
                }
            }
            return Ret;
        }

        public unsafe int GetString(short uColumn, ref StringBuilder Data, ref int iInd)
        {
            int Ret = 0;
            byte[] pData = null;
            Column pCol = null;
            int Temp = 0;
            short sTemp = 0;
            iInd = 0;

            Ret = this._mComm.GetColumn(uColumn, out pCol);
            if (Ret == 0 && pCol != null)
            {
                pData = _mComm.GetData();
                if (pData != null)
                {
                    fixed (byte* pBuff = &pData[pCol.uNullOffset])
                    {
                        Temp = *(int*)pBuff;
                    }
                    if (Temp != -1)
                    {
                        iInd = 0;
                        // Fields with subtype 51 start at uOffset and take their length from the
                        // indicator value. Other fields begin with a 2-byte length prefix, so the
                        // length is read at uOffset and the text starts at uOffset + 2.
                        if (pCol.uLogSubType == 51)
                        {
                            fixed (byte* pBuff = &pData[pCol.uOffset])
                            {
                                // The native layer puts the field's length in the indicator slot.
                                Ret = RenverelIB.SQLGetString((void*)pBuff, Data, Temp);
                            }

                        }
                        else
                        {
                            fixed (byte* pBuff = &pData[pCol.uOffset])
                            {
                                sTemp = *(short*)pBuff;
                            }
                            // With a prefix of 5, the native side copies the 5 bytes from uOffset
                            // + 2 to uOffset + 6 into Data.
                            fixed (byte* pBuff = &pData[pCol.uOffset + 2])
                            {
                                Ret = RenverelIB.SQLGetString((void*)pBuff, Data, sTemp);
                            }
                        }

                    }
                    else
                    {
                        iInd = 1;
                    }
                }
            }
            return Ret;
        }

        public unsafe int GetString(short uColumn, ref string Data, ref int iInd)
        {
            int Ret = 0;
            byte[] pData = null;
            Column pCol = null;
            int Temp = 0;
            short sTemp = 0;
            iInd = 0;

            Ret = this._mComm.GetColumn(uColumn, out pCol);
            if (Ret == 0 && pCol != null)
            {
                pData = _mComm.GetData();
                if (pData != null)
                {
                    fixed (byte* pBuff = &pData[pCol.uNullOffset])
                    {
                        Temp = *(int*)pBuff;
                    }
                    if (Temp != -1)
                    {
                        iInd = 0;
                        // Decodes in managed code instead of calling SQLGetString, but it reads
                        // the same two layouts as the StringBuilder overload.
                        if (pCol.uLogSubType == 51)
                        {
                            // The indicator holds the field's length; GetString throws if uOffset
                            // plus that length runs past the end of pData.
                            Data = System.Text.Encoding.Default.GetString(pData, (int)pCol.uOffset, Temp);

                        }
                        else
                        {
                            fixed (byte* pBuff = &pData[pCol.uOffset])
                            {
                                sTemp = *(short*)pBuff;
                            }
                            int Offset = (int)pCol.uOffset + 2;
                            // Encoding.Default depends on the runtime and the machine's settings,
                            // so the same bytes can decode differently on another system. sTemp is
                            // signed, and a negative prefix makes GetString throw
                            // ArgumentOutOfRangeException.
                            Data = System.Text.Encoding.Default.GetString(pData, Offset, (int)sTemp);
                        }

                    }
                    else
                    {
                        iInd = 1;
                    }
                }
            }
            return Ret;
        }

        public unsafe int GetDecimalAsString(short uColumn, StringBuilder Data, ref int iInd)
        {
            int Ret = 0;
            byte[] pData = null;
            Column pCol = null;
            int Temp = 0;
            iInd = 0;

            Ret = this._mComm.GetColumn(uColumn, out pCol);
            if (Ret == 0 && pCol != null)
            {
                pData = _mComm.GetData();
                if (pData != null)
                {
                    fixed (byte* pBuff = &pData[pCol.uNullOffset])
                    {
                        Temp = *(int*)pBuff;
                    }
                    if (Temp != -1)
                    {
                        iInd = 0;

                        fixed (byte* pBuff = &pData[pCol.uOffset])
                        {
                            // The physical type, precision and scale all go to the native
                            // formatter, which fills the caller's StringBuilder in place; GetInt64
                            // takes its value from this text.
                            Ret = RenverelIB.SQLGetDecimalAsString((void*)pBuff, Data, pCol.uPhyType, pCol.iPrecision, pCol.iScale);
                        }
                    }
                    else
                    {
                        iInd = 1;
                    }
                }
            }
            return Ret;
        }

        /// <summary>
        /// The blob field holds a reference, not the data. SQLGetBlob needs the connection handle,
        /// which the command hands on, to fetch the contents into buffer.
        /// </summary>
        public unsafe int GetBlob(short uColumn, ref byte[] buffer, ref int iInd, int iLength)
        {
            int Ret = 0;
            byte[] pData = null;
            Column pCol = null;
            int Temp = 0;
            void* pRecBuff = null;
            iInd = 0;

            Ret = this._mComm.GetColumn(uColumn, out pCol);
            if (Ret == 0 && pCol != null)
            {
                pData = _mComm.GetData();
                pRecBuff = _mComm.GetDBHandle(); // to perform SQLGetBlob
                if (pData != null)
                {
                    fixed (byte* pBuff = &pData[pCol.uNullOffset])
                    {
                        Temp = *(int*)pBuff;
                    }
                    if (Temp != -1)
                    {
                        iInd = 0;
                        // buffer must have at least one element, because &buffer[0] is taken to
                        // pin it: an empty array throws IndexOutOfRangeException and a null one
                        // throws NullReferenceException before the native call. iLength is passed
                        // on as the destination size.
                        fixed (byte* pBuff = &pData[pCol.uOffset])
                        fixed (byte*Dest=&buffer[0])
                        {
                            Ret = RenverelIB.SQLGetBlob(pRecBuff, (void*)pBuff, (void*)Dest, iLength);
                        }
                    }
                    else
                    {
                        iInd = 1;
                    }
                }
            }
            return Ret;

        }

        public int GetVarBytes(short uColumn, ref byte[] buffer, ref int iInd, int iLength)
        {
            return 0;
        }

        /// <summary>
        /// DATE, TIME and TIMESTAMP columns are converted by the native side into a
        /// RenverelTimeStamp, which is handed back as a DateTime.
        /// </summary>
        public unsafe int GetTimeStamp(short uColumn, ref DateTime Data, ref int iInd)
        {
            int Ret = 0;
            byte[] pData = null;
            Column pCol = null;
            int Temp = 0;
            // Taking &ts needs RenverelTimeStamp to be an unmanaged struct; the native routine
            // fills it in place.
            RenverelTimeStamp ts = new RenverelTimeStamp();
            iInd = 0;

            Ret = this._mComm.GetColumn(uColumn, out pCol);
            if (Ret == 0 && pCol != null)
            {
                pData = _mComm.GetData();
                if (pData != null)
                {
                    fixed (byte* pBuff = &pData[pCol.uNullOffset])
                    {
                        Temp = *(int*)pBuff;
                    }
                    if (Temp != -1)
                    {
                        iInd = 0;
                        fixed (byte* pBuff = &pData[pCol.uOffset])
                        {
                            // uPhyType chooses the routine: fldIBDATE and fldIBTIME have their
                            // own, and every other physical type is read as a timestamp.
                            if (pCol.uPhyType == IBTypes.fldIBDATE)
                                Ret = RenverelIB.SQLGetDate((void*)pBuff, (void*)&ts);
                            else if (pCol.uPhyType == IBTypes.fldIBTIME)
                                Ret = RenverelIB.SQLGetTime((void*)pBuff, (void*)&ts);
                            else
                                Ret = RenverelIB.SQLGetTimeStamp((void*)pBuff, (void*)&ts);
                        }
                        // This runs whatever status the native call returned, so Data receives
                        // whatever ts holds after the call.
                        Data = ts.ToDateTime();
                    }
                    else
                    {
                        iInd = 1;
                    }
                }
            }
            return Ret;
        }

        /// <summary>
        /// The blob reference in the row is handed to the native side with the connection handle,
        /// which reads the blob's length.
        /// </summary>
        public unsafe int GetBlobSize(short uColumn, ref long lBlobSize, ref int iInd)
        {
            int Ret = 0;
            byte[] pData = null;
            Column pCol = null;
            int Temp = 0;
            int nLen = 0;
            iInd = 0;

            Ret = this._mComm.GetColumn(uColumn, out pCol);
            if (Ret == 0 && pCol != null)
            {
                pData = _mComm.GetData();
                if (pData != null)
                {
                    fixed (byte* pBuff = &pData[pCol.uNullOffset])
                    {
                        Temp = *(int*)pBuff;
                    }
                    if (Temp != -1)
                    {
                        iInd = 0;
                        fixed (byte* pBuff = &pData[pCol.uOffset])
                        {
                            // The connection handle is fetched from the command again here, and
                            // the blob reference at uOffset goes along with it.
                            Ret = RenverelIB.SQLGetBlobLength(_mComm.GetDBHandle(), (void*)pBuff, &nLen);
                        }
                        // The length arrives in a 32-bit int and is widened to the long out-value,
                        // so a reported size never exceeds int range.
                        lBlobSize = nLen;
                    }
                    else
                    {
                        iInd = 1;
                    }
                }
            }
            return Ret;
        }

        #endregion
    }
}
