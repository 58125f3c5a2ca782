/*
 * Wraps one native statement handle, taken from the connection's handle, and drives it through
 * preparing, staging parameters, executing, binding result columns and freeing. SetParameter turns
 * each managed value into an unmanaged buffer held by a Param in ParamList and gives it running
 * offsets. Execute hands those staged buffers to the native layer through MSASetParameter just
 * before the native execute, then OpenCursor wraps the result in an MSACursor and, when columns
 * exist, calls DescribeColumns and binds each entry of Cols. Callers start each parameter set with
 * number zero, which frees the previous buffers. Close ends the current result, and Release then
 * frees the handle itself.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Data;
using System.Text;
using Elrevia.Data.Common;

namespace Elrevia.Data.MSAccess
{	
	/// <remarks>
	/// Summary description for MSACommand.
	/// </remarks>
	public unsafe partial class MSACommand : ISQLCommand
	{
		/// <summary>
		/// Stored in Param.iInd to mark a null parameter, where 0 marks a present value;
		/// MSASetParameter passes the address of iInd to the native call so the indicator travels
		/// with the data.
		/// </summary>
		private const short NullIndicator = -1;

		/// <summary>
		/// Statement option codes passed to SQLSetStatementOption: the first is set to 1 after a
		/// Blob parameter is staged, the second is set to 1 by PrepareProc, and the third carries
		/// the BlobSize value.
		/// </summary>
		private const int StmtOptBlobParam = 0;
		private const int StmtOptIsProcedure = 19;
		private const int StmtOptBlobSize = 36;

		/// <summary>
		/// Physical type codes: SetParameter picks one per parameter from its logical type,
		/// setLogicalType maps a described column's code back to a logical type, and Bind passes
		/// the column's code to SQLBindCol; a code with no case in setLogicalType makes it return
		/// non-zero.
		/// </summary>
		private const short PhyChar = 1537;
		private const short PhyVarchar = 1538;
		private const short PhyNumeric = 1539;
		private const short PhyDecimal = 1540;
		private const short PhySmallInt = 1541;
		private const short PhyInteger = 1542;
		private const short PhyReal = 1543;
		private const short PhyFloat = 1544;
		private const short PhyDouble = 1545;
		private const short PhyBit = 1546;
		private const short PhyTinyInt = 1547;
		private const short PhyBigInt = 1548;
		private const short PhyBinary = 1549;
		private const short PhyVarBinary = 1550;
		private const short PhyDate = 1551;
		private const short PhyTime = 1552;
		private const short PhyTimestamp = 1553;
		private const short PhyImage = 1555;
		private const short PhyText = 1556;
		private const short PhyGuid = 1557;
		private const short PhyVariant = 1558;
		private const short PhyNText = 1561;

		/// <summary>
		/// Native statement handle written by the constructor through a pinned pointer; every
		/// native call in this class passes it, and Release sets it back to null once the native
		/// free succeeds.
		/// </summary>
		private void * hstmt;
		private MSAConnection MSAConn;
		/// <summary>
		/// Column count of the current result, set by OpenCursor; it bounds the loop in Bind and
		/// the index check in GetColumn.
		/// </summary>
		private int nResultCols;
		/// <summary>
		/// One entry per result column, indexed from 0, while native column numbers start at 1, so
		/// Bind reads Cols[i-1] for column i.
		/// </summary>
		private Column [] Cols;
		/// <summary>
		/// Number of parameters staged since the last SetParameter call with number zero; Execute
		/// binds parameters only when it is above zero.
		/// </summary>
		private int nParamCount;
		/// <summary>
		/// Param entries in the order SetParameter received them; each may own an unmanaged buffer
		/// in pData that is freed when a new set starts with parameter number zero.
		/// </summary>
		private ArrayList ParamList;
		/// <summary>
		/// Running total of every staged parameter's 8-byte null slot plus its data length; each
		/// new Param takes its offsets from it, and MSASetParameter passes the final total on every
		/// native call.
		/// </summary>
		private uint ulParamBufferLen;
		private uint ulParamDataLen;
		private StringBuilder _sqlText;
		/// <summary>
		/// Holds the last value given to BlobSize; the getter returns this copy and does not read
		/// the option back from the statement.
		/// </summary>
		private int _blobSize;
		/// <summary>
		/// Close skips the native call while _cursorClosed is true, and SetParameter closes the
		/// previous result only when _executed is true; Execute sets both.
		/// </summary>
		private bool _cursorClosed;
		private bool _executed;

        /// <remarks>
        /// Initialize private variables
        /// </remarks> 
        private void Initialize()
        {
            // Gives every field a known empty value; the constructor runs it first, before asking
            // the connection for a statement handle.
            hstmt = null;
            MSAConn = null;
            nParamCount = 0;
            Cols = null;
            nParamCount = 0;
            ParamList = new ArrayList();
            ulParamDataLen = 0;
            _sqlText = new StringBuilder(1024);
            _cursorClosed = false;
            _executed = false;
            _blobSize = 0;
        }	
	
		// Constructor
		public MSACommand (MSAConnection MSAConn)
		{
			// Holds the native status; 0 means success, the convention every native call in this
			// class follows.
			int ret = 0;

			Initialize();
			this.MSAConn = MSAConn;
            // Pins the hstmt field so the native call can write the new handle straight into it;
            // the pin ends with the block.
            fixed (void** ptr = &hstmt)
            {
                ret = RenverelMSA.SQLGetStatement(this.MSAConn.Getdbc(), ptr);
            }
			// Any non-zero status means no statement handle was made, so construction fails with
			// the resource message instead of leaving a command with a null handle.
			if( ret != 0)
			{
				throw new RenverelException(RenverelResources.GetString("CommandFailed"));
			}
		}

        public int BlobSize
        {
            get
            {
                return _blobSize;
            }
            set
            {
                // The value is stored first and then pushed to the statement as the blob-size
                // option, so it applies to later executions on this handle.
                _blobSize = value;
                RenverelMSA.SQLSetStatementOption(hstmt, StmtOptBlobSize, _blobSize);
            }
        }

		#region "ISQLCommand methods"
        /// <remarks>
        /// Set prepare SQL and parameter count
        /// </remarks>
        public int Prepare(string szSQL, short iParamCount)
        {
            // Passes the text and expected parameter count straight to the native prepare and
            // returns its status unchanged.
            return RenverelMSA.SQLPrepare(hstmt, szSQL, iParamCount);
        }

        /// <remarks>
        /// Prepare sql and set it as a procedure
        /// </remarks>
        public int PrepareProc(string szSQL, short iParamCount)
        {
            // The procedure option is set only after a successful prepare; a failing prepare
            // status is returned as is and the option call is skipped.
            int ret = 0;

            ret = RenverelMSA.SQLPrepare(hstmt, szSQL, iParamCount);
            if(ret == 0)
            {
                ret = RenverelMSA.SQLSetStatementOption(hstmt, StmtOptIsProcedure, 1);            
            }	
            return ret;
        }

        /// <remarks>
        /// Gives stored procedure sql text with the Param List
        /// </remarks>
        public int GetStoredProcedureSQL(StringBuilder SQL, ArrayList ParamList)
        {
            // Rewrites the builder in place from a bare procedure name into call-escape syntax;
            // the ParamList argument hides the field of the same name and its items must be
            // RenverelSPParam.
            string szRenverelProcedureSyntax = "CALL ";
            bool bISReturn = false;
            bool bFirstParam = true;
            int nParamCnt = ParamList.Count;
            // Keeps the procedure name before the builder is emptied, so it can be appended again
            // after the return-value marker.
            string szTmp = SQL.ToString();

            SQL.Remove(0, SQL.Length);
            SQL.Insert(0, " {");
            // First pass only looks for a return-value parameter; it writes " ? = " once and takes
            // that parameter out of the count used for the argument list.
            for (int i = 0; ParamList != null && i < ParamList.Count; ++i)
            {
                RenverelSPParam SPParam = (RenverelSPParam)ParamList[i];
                if (SPParam.Direction == ParameterDirection.ReturnValue)/*Return Parameter*/
                {
                    // A second ReturnValue parameter throws, since the call syntax has room for
                    // only one result marker.
                    if( bISReturn == true)
                    {
                       throw new RenverelException(RenverelResources.GetString("ReturnParamInvalid"));
                    }
                    else
                    {
                        bISReturn = true;
                        SQL.Insert(SQL.Length, " ? = ");
                        --nParamCnt;
                    }
                }
            }

            // Example: name MyProc with parameters ReturnValue, Input, Output gives " { ? = CALL
            // MyProc(?,?)}"; with no parameters it gives " {CALL MyProc}".
            SQL.Insert(SQL.Length,szRenverelProcedureSyntax);
            SQL.Insert(SQL.Length,szTmp); 
            // The parentheses are written only when a parameter other than the return value
            // remains, so a procedure with only a return value gets no empty "()".
            if(nParamCnt > 0)
            { 
                SQL.Insert(SQL.Length,"(");
                for (int i = 0; ParamList != null && i < ParamList.Count; ++i)
                {
                    RenverelSPParam SPParam = (RenverelSPParam)ParamList[i];
                    // Second pass writes one "?" per Input, Output or InputOutput parameter,
                    // separated by commas, skipping the return value already placed before CALL.
                    if (SPParam.Direction == ParameterDirection.Input ||
                        SPParam.Direction == ParameterDirection.Output ||
                        SPParam.Direction == ParameterDirection.InputOutput)
                    {
                        if (bFirstParam == false)
                        {
                            SQL.Insert(SQL.Length, ",");
                        }
                        SQL.Insert(SQL.Length, "?");
                        bFirstParam = false;
                    }
                }
                SQL.Insert(SQL.Length, ")");
            }
            SQL.Insert(SQL.Length, "}");

            // Returns 0 on every path that finishes; the only failure is the thrown exception for
            // a repeated return value.
            return 0;
        }
		
        /// <remarks>Sets a prepared procedure parameter</remarks>
        public int SetParameter( short uParamNumber,
                                 short uChildPos,
                                 ParameterDirection eParamDir,
                                 RenverelType uType,
                                 RenverelType subType,
                                 int lMaxPrecision,
                                 int lMaxScale,
                                 int Length,
                                 object Value,
                                 bool bIsNull)
        {
            int ret = 0;
            RenverelParamType ParamType = default(RenverelParamType);
            Param    pParam = null;

            // Parameter number zero starts a new set: every buffer owned by the old Params is
            // freed, the list, count and buffer total are cleared, and a result left open by an
            // earlier Execute is closed.
            if (uParamNumber == 0)
            {
                foreach (Param pTmpParam in ParamList)
                {
                    if (pTmpParam.pData != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(pTmpParam.pData);
                        pTmpParam.pData = IntPtr.Zero;
                    }
                }
                nParamCount = 0;
                ParamList.Clear();
                ulParamBufferLen = 0; 
                // If closing the earlier result fails, that status is returned before the new
                // Param is created, so nothing is added for this call.
                if (_executed)
                {
                    ret = Close();
                    if (ret != 0)
                    {
                        return ret;
                    }
                }
            }

            // Params are appended in call order, so callers pass numbers 0, 1, 2 and so on in
            // sequence; the native parameter number stored below is the given number plus one.
            ++nParamCount;
            pParam = new Param();
            ParamList.Add(pParam);
            //Set NULL indicator
            if (bIsNull == true)
            {
                pParam.iInd = NullIndicator;
            }
            else
            {
                pParam.iInd = 0;
            }

            // Any direction not listed here leaves ParamType at its default value.
            switch (eParamDir)
            {
                case System.Data.ParameterDirection.Input:
                    ParamType = RenverelParamType.Input;
                    break;
                case System.Data.ParameterDirection.Output:
                    ParamType = RenverelParamType.Output;
                    break;
                case System.Data.ParameterDirection.InputOutput : 
                    ParamType = RenverelParamType.InputOutput;
                    break;
                case System.Data.ParameterDirection.ReturnValue : 
                    ParamType = RenverelParamType.ReturnValue;
                    break;
            }

            pParam.uParamNumber = (Int16)(uParamNumber + 1);
            pParam.eParamType = ParamType;
            pParam.uLogType = (Int16)uType;
            pParam.lMaxPrecision = lMaxPrecision;
            pParam.lMaxScale = lMaxScale;
            pParam.uSubType = (Int16)subType;
            // Each case picks a physical type code and calls a writer that allocates pData and
            // sets ulLength; writers run for every non-null value and for every Output,
            // InputOutput or ReturnValue parameter, null or not.
            switch (uType)
            {
                // FixedChar subtype strings go as the fixed-length character code; every other
                // string subtype goes as the variable-length code.
                case RenverelType.String :
                    if (pParam.uSubType == (Int16)RenverelSubType.FixedChar)
                    {
                        pParam.uPhyType = PhyChar;
                    }
                    else
                    {
                        pParam.uPhyType = PhyVarchar;
                    }
                    if(pParam.iInd != NullIndicator ||
                        pParam.eParamType != RenverelParamType.Input)
                    {
                        ret = SetStringParam(ref pParam, Value, Length);
                    }					
                    break;
                case RenverelType.Bytes : 
                case RenverelType.VarBytes : 
                    pParam.uPhyType = PhyVarBinary;
                    if (pParam.iInd != NullIndicator || 
                        pParam.eParamType != RenverelParamType.Input)
                    {
                        ret = SetVarBinaryParam(ref pParam, Value, Length);
                    }
                    break;
                case RenverelType.Boolean:
                    pParam.uPhyType = PhyBit;
                    if (pParam.iInd != NullIndicator || 
                        pParam.eParamType != RenverelParamType.Input)
                    {
                        ret = SetBooleanParam(ref pParam, Value, Length);
                    }
                    break;
                case RenverelType.Int16 : 
                    pParam.uPhyType = PhySmallInt;
                    if( pParam.iInd != NullIndicator ||
                        pParam.eParamType != RenverelParamType.Input)
                    {
                        ret = SetIntParam(ref pParam, Value, Length);
                    }
                    break;
                case RenverelType.Int32 : 
                    pParam.uPhyType = PhyInteger;
                    if( pParam.iInd != NullIndicator ||
                        pParam.eParamType != RenverelParamType.Input)
                    {
                        // Int32 values go through SetRealParam, which writes a 4-byte integer, not
                        // a floating-point value.
                        ret = SetRealParam(ref pParam, Value, Length);
                    }
                    break;
                case RenverelType.Int64:
                    pParam.uPhyType = PhyBigInt;
                    if (pParam.iInd != NullIndicator ||
                        pParam.eParamType != RenverelParamType.Input)
                    {
                        ret = SetBigIntParam(ref pParam, Value, Length);
                    }
                    break;
                case RenverelType.Single:
                    pParam.uPhyType = PhyReal;
                    if (pParam.iInd != NullIndicator || 
                        pParam.eParamType != RenverelParamType.Input)
                    {
                        ret = SetSingleParam(ref pParam, Value, Length);
                    }
                    break;
                case RenverelType.Double:
                    pParam.uPhyType = PhyDouble;
                    if (pParam.iInd != NullIndicator || 
                        pParam.eParamType != RenverelParamType.Input)
                    {
                        ret = SetDoubleParam(ref pParam, Value, Length);
                    }
                    break;
                case RenverelType.Decimal : 
                    pParam.uPhyType = PhyDecimal;
                    if (pParam.iInd != NullIndicator || 
                        pParam.eParamType != RenverelParamType.Input)
                    {
                        // Decimal values are sent as text, built by SetADOStringParam.
                        ret = SetADOStringParam(ref pParam, Value, Length);
                    }
                    break;
                case RenverelType.DateTime : 
                // a date goes as the timestamp that all date kinds are read into
                case RenverelType.Date:
                    // Date and DateTime parameters both use the timestamp code and the same
                    // timestamp writer.
                    pParam.uPhyType = PhyTimestamp;
                    if (pParam.iInd != NullIndicator || 
                        pParam.eParamType != RenverelParamType.Input)
                    {
                        ret = SetRenverelTimestampParam(ref pParam, Value, Length);
                    }
                    break;
                case RenverelType.Blob: 
                    // The Memo subtype chooses the text code; every other Blob subtype chooses the
                    // image code, and both use the 4-byte length-prefixed writer.
                    if (pParam.uSubType == (Int16)RenverelSubType.Memo)
                    {
                        pParam.uPhyType = PhyText;
                    }
                    else
                    {
                        pParam.uPhyType = PhyImage;
                    }
                    if(pParam.iInd != NullIndicator || 
                        pParam.eParamType != RenverelParamType.Input)
                    {
                        ret = SetVarBinaryParamInput(ref pParam, Value, Length);
                    }
                    // The blob option is set on the statement whenever the writer succeeded or was
                    // skipped, so a null Input Blob also turns it on.
                    if(ret == 0)
                    {
                        ret = RenverelMSA.SQLSetStatementOption(hstmt,
                                                           StmtOptBlobParam,
                                                           1);
                    }		
                    break;
                default : 
                    throw new RenverelException(RenverelResources.GetString("InvalidRenverelType"));
            }
            // Each Param gets an 8-byte null slot followed by its data. Example: an Int32 first
            // gives null offset 0, data offset 8 and total 12; a following Input string "abc" of 3
            // bytes gets null offset 12, data offset 20 and total 23.
            if(ret == 0)
            {
                pParam.uNullOffset = ulParamBufferLen;
                pParam.uOffset = ulParamBufferLen + 8;
                ulParamBufferLen = ulParamBufferLen + 8 + pParam.ulLength; 
            }
            return ret;
        }

        /// <remarks>
        /// Executes the command
        /// </remarks>
        /// <param name="SQLCur"></param>
        /// <param name="nResultCols"></param>
        /// <returns></returns>
        public int Execute(out ISQLCursor SQLCur, ref short nResultCols)
        {
            int ret = 0;

            SQLCur = null;            
            // Staged parameters are handed to the native layer only here, so every SetParameter
            // call for this execution must come before Execute.
            if( nParamCount > 0 )
            {
                ret = MSASetParameter();
                if (ret != 0)
                {
                    return ret;
                }
            }
            // Pins the caller's count so the native execute can write the number of result columns
            // into it directly.
            fixed (short* ptr = &nResultCols)
            {
                ret = RenverelMSA.SQLExecute(hstmt, ptr);
            }
            // A cursor is opened only after a successful execute; on failure SQLCur stays null and
            // the native status is returned.
            if(ret == 0)
            {
                ret = OpenCursor(out SQLCur, nResultCols);
            }
            // Both flags are set even when execution or opening the cursor failed, so a later
            // Close still frees the result and a new parameter set closes it first.
            _cursorClosed = false;	
            _executed = true;
            return ret;
        }

        internal int OpenCursor(out ISQLCursor SQLCur, short nResultCols)
        {
            int ret = 0;

            this.nResultCols = nResultCols;
            // Only a result with columns is described and bound; a result without columns still
            // gets an MSACursor so callers always receive an object after a successful execute.
            if (nResultCols > 0)
            {
                SQLCur = new MSACursor(this);
                ret = DescribeColumns();
                if(ret == 0)
                {
                    ret = Bind();
                }	
            }
            else
            {
                // If DescribeColumns or Bind fails above, SQLCur is still assigned and the
                // non-zero status tells the caller the cursor is not usable.
                SQLCur = new MSACursor(this);
            }

            return ret;
        }
		/// <remarks>
		/// Returns rows affected
		/// </remarks>
        public int GetRowsAffected(ref int lRowsAffected)
        {
            int ret = 0;

            // Pins the caller's variable so the native call can write the affected row count into
            // it; the status is returned unchanged.
            fixed (int* ptr = &lRowsAffected)
            {
                ret = RenverelMSA.SQLRowsAffected(hstmt, ptr);
            }
            return ret;
        }
		/// <remarks>
		/// Just close opened cursors if any. Does not free command.
		/// </remarks>
		public int Close()
		{
			int ret = 0;
			
			// The flag keeps the native free from being called twice for the same result; option 0
			// frees the open result but keeps the statement handle.
			if (!_cursorClosed)
			{
				ret = RenverelMSA.SQLFreeStatement(hstmt, 0);
				// The flag is set even when the native call reports an error, so a second Close
				// will not retry it.
				_cursorClosed = true;
			}
			return ret;
		}

		/// Free the command
		public int Release()
		{
			int ret = 0;
			
			// Does nothing and returns 0 once the handle is already null, so calling Release again
			// after success makes no native calls.
			if (hstmt != (void*)0)
			{
				ret = Close();
				if(ret == 0)
				{
					// Option 1 frees the handle itself and runs only after the open result was
					// closed without error.
					ret = RenverelMSA.SQLFreeStatement(hstmt, 1);
					if(ret == 0)
					{
						// The handle is cleared only when the native free succeeds, so after a
						// failure the handle stays set and Release can be called again.
						hstmt = null;
					}
				}
			}
			return ret;
		}
		#endregion
	
        /// <remarks>
        /// Internal methods to set different types of values
        /// </remarks>
        #region "SetParameter Methods"
        /// <remarks>
        /// Set Input string parameter 
        /// </remarks>
        internal int SetStringParam(ref Param pParam, object val, int nLen)
        {
            uint ret = 0;
            int iLen = 0;

            // Input strings are encoded with Encoding.Default and copied into a buffer one byte
            // longer than the encoded length, which receives a terminating zero.
            if (pParam.eParamType == RenverelParamType.Input)
            {
                String str = Convert.ToString(val);
                Byte[] StrBytes = System.Text.Encoding.Default.GetBytes(str);
                iLen = System.Text.Encoding.Default.GetByteCount(str);
                pParam.pData = Marshal.AllocHGlobal(iLen + 1);
                Marshal.Copy(StrBytes, 0, pParam.pData, iLen);
                byte* dest = (byte*)((IntPtr)pParam.pData).ToPointer();
                dest[iLen] = 0;
                // Example: "abc" gives 3 bytes, a 4-byte buffer, ulLength 3 and lMaxPrecision 3;
                // the length excludes the terminator and the precision is replaced by the actual
                // byte count.
                pParam.ulLength = (uint)iLen;
                pParam.lMaxPrecision = iLen;
            }
            else
            {
                // Output and InputOutput strings need a declared maximum precision, since it sizes
                // the buffer the native call writes back into.
                if (pParam.lMaxPrecision == 0)
                {
                    throw new RenverelException(RenverelResources.GetString("InvalidMaxPrecision"));
                }
                if (pParam.eParamType == RenverelParamType.InputOutput)
                {
                    String str = Convert.ToString(val);
                    Byte[] StrBytes = System.Text.Encoding.Default.GetBytes(str);
                    iLen = System.Text.Encoding.Default.GetByteCount(str);
                    // The buffer is the larger of the value's byte count and the declared
                    // precision. Example: "abc" with precision 10 allocates 11 bytes, copies 3,
                    // writes a zero at index 3 and sets ulLength 10.
                    iLen = (iLen > pParam.lMaxPrecision) ? iLen : pParam.lMaxPrecision;
                    pParam.pData = Marshal.AllocHGlobal(iLen + 1);
                    Marshal.Copy(StrBytes, 0, pParam.pData, StrBytes.Length);
                    byte* dest = (byte*)((IntPtr)pParam.pData).ToPointer();
                    dest[StrBytes.Length] = 0;
                    pParam.ulLength = (uint)iLen;
                }
                else
                {
                    // Pure Output and ReturnValue strings get an uninitialised buffer of precision
                    // plus one byte, with ulLength equal to the precision.
                    pParam.pData = Marshal.AllocHGlobal(pParam.lMaxPrecision + 1);
                    pParam.ulLength = (uint)(pParam.lMaxPrecision);
                }
            }
            return ((int)ret);
        }

        /// <remarks>
        /// Set input integer parameter
        /// </remarks>
        internal int SetIntParam(ref Param pParam, object val, int nLen)
        {
            Int16 i16val = 0;
            uint ret = 0;
            // A null or DBNull value writes 0 while the null indicator carries the null itself;
            // Output parameters reach here as well and get the same 2-byte buffer.
            if (val != null && val != DBNull.Value)
            {
                i16val = Convert.ToInt16(val);
            }
            // Convert.ToInt16 throws OverflowException for numbers outside the Int16 range before
            // anything is allocated.
            pParam.pData = Marshal.AllocHGlobal(2);
            Marshal.WriteInt16(pParam.pData, i16val);
            pParam.ulLength = 2;
            return ((int)ret);
        }

        internal int SetBooleanParam(ref Param pParam, object val, int nLen)
        {
            Int16 i16val = 0;
            uint ret = 0;
            if (val != null && val != DBNull.Value)
            {
                // Booleans are stored as a 2-byte integer, so true becomes 1 and false 0, matching
                // the bit code set by SetParameter.
                i16val = Convert.ToInt16(val);
            }
            pParam.pData = Marshal.AllocHGlobal(2);
            Marshal.WriteInt16(pParam.pData, i16val);
            pParam.ulLength = 2;
            return ((int)ret);
        }

        /// <remarks>
        /// Set 32-bit integer parameter
        /// </remarks>
        internal int SetRealParam(ref Param pParam, object val, int nLen)
        {
            Int32 i32val = 0;
            uint ret = 0;
            if (val != null && val != DBNull.Value)
            {
                // Null or DBNull becomes 0 in a 4-byte buffer; the indicator set by SetParameter
                // decides whether the native side treats it as null.
                i32val = Convert.ToInt32(val);
            }
            pParam.pData = Marshal.AllocHGlobal(4);
            Marshal.WriteInt32(pParam.pData, i32val);
            pParam.ulLength = 4;
            return ((int)ret);
        }

        /// <remarks>
        /// Set 64-bit integer parameter
        /// </remarks>
        internal int SetBigIntParam(ref Param pParam, object val, int nLen)
        {
            Int64 i64val = 0;
            uint ret = 0;
            if (val != null && val != DBNull.Value)
            {
                i64val = Convert.ToInt64(val);
            }
            pParam.pData = Marshal.AllocHGlobal(8);
            Marshal.WriteInt64(pParam.pData, i64val);
            pParam.ulLength = 8;
            return ((int)ret);

        }

        internal int SetSingleParam(ref Param pParam, object val, int nLen)
        {
            Single sval = 0;
            uint ret = 0;
            if (val != null && val != DBNull.Value)
                sval = Convert.ToSingle(val);
            pParam.pData = Marshal.AllocHGlobal(4);
            Byte[] SglBits = new Byte[4];
            // BitConverter gives the four bytes in machine byte order, the same order
            // Marshal.WriteInt32 would use for an integer.
            SglBits = BitConverter.GetBytes(sval);
            Marshal.Copy(SglBits, 0, pParam.pData, SglBits.Length);
            pParam.ulLength = 4;
            return ((int)ret);
        }

        internal int SetDoubleParam(ref Param pParam, object val, int nLen)
        {
            double dval = 0;
            uint ret = 0;
            if (val != null && val != DBNull.Value)
                dval = Convert.ToDouble(val);
            pParam.pData = Marshal.AllocHGlobal(8);
            Byte[] DblBits = new Byte[8];
            DblBits = BitConverter.GetBytes(dval);
            Marshal.Copy(DblBits, 0, pParam.pData, DblBits.Length);
            pParam.ulLength = 8;
            return ((int)ret);

        }

        /// <remarks>
        /// Set ADO string parameter
        /// </remarks>
        internal int SetADOStringParam(ref Param pParam, object val, int nLen)
        {
            uint ret = 0;
            String str = null;
            if (pParam.eParamType == RenverelParamType.Input)
            {
                // Decimal text is encoded as ASCII and ends with a terminating zero; unlike
                // SetStringParam, ulLength here counts that terminator, so "12.50" gives a 6-byte
                // buffer and ulLength 6.
                str = Convert.ToString(val);
                pParam.pData = Marshal.AllocHGlobal(str.Length + 1);
                byte[] srcdata = System.Text.Encoding.ASCII.GetBytes(str);
                Marshal.Copy(srcdata, 0, pParam.pData, srcdata.Length);
                byte* dest = (byte*)((IntPtr)pParam.pData).ToPointer();
                dest[str.Length] = 0;
                pParam.ulLength = (uint)(str.Length + 1);
            }
            else
            {
                // Output and InputOutput decimals get at least 50 characters of room: a declared
                // precision of 18 is raised to 50, allocating 51 bytes with ulLength 50.
                if (pParam.lMaxPrecision < 50)
                {
                    pParam.lMaxPrecision = 50;
                }
                pParam.pData = Marshal.AllocHGlobal(pParam.lMaxPrecision + 1);
                pParam.ulLength = (uint)(pParam.lMaxPrecision);
                // InputOutput copies the current value into the reserved buffer and ends it with a
                // zero; pure Output leaves the buffer uninitialised.
                if (pParam.eParamType == RenverelParamType.InputOutput)
                {
                    str = Convert.ToString(val);
                    byte[] srcdata = System.Text.Encoding.ASCII.GetBytes(str);
                    Marshal.Copy(srcdata, 0, pParam.pData, srcdata.Length);
                    byte* dest = (byte*)((IntPtr)pParam.pData).ToPointer();
                    dest[str.Length] = 0;
                }
            }
            return ((int)ret);
        }

        /// <remarks>
        /// Set input string value
        /// </remarks>
        internal int SetVarBinaryParam(ref Param pParam, object val, int nLen)
        {
            int ret = 0;
            if (pParam.eParamType == RenverelParamType.Input || 
                (pParam.eParamType == RenverelParamType.InputOutput && val != null && val != DBNull.Value))
            {
                // Input and non-null InputOutput values go through the 2-byte length-prefixed writer.
                // Output buffers only reserve space.
                ret = SetVarBinaryParam(ref pParam, val);
            }
            else //Output and return type
            {
                // Reserves the declared precision plus two bytes for the 2-byte length prefix,
                // while ulLength is the precision alone.
                pParam.pData = Marshal.AllocHGlobal(pParam.lMaxPrecision + 2);
                pParam.ulLength = (uint)(pParam.lMaxPrecision);
            }
            return ret;
        }

        /// <remarks>
        /// Set input string value
        /// </remarks>
        internal int SetVarBinaryParam(ref Param pParam, object val)
        {
            int ret = 0;
            int Len = 0;

            // Buffer layout is a 2-byte length followed by the bytes; strings are encoded with
            // Encoding.Default before copying.
            if ( val.GetType() == typeof(String) )
            {
                String str = Convert.ToString(val);
                Byte[] StrBytes = System.Text.Encoding.Default.GetBytes(str);
                Len = System.Text.Encoding.Default.GetByteCount(str);
                if (pParam.eParamType == RenverelParamType.InputOutput)
                {
                    // For InputOutput the buffer grows to the declared precision when the value is
                    // shorter, leaving room for a longer value to come back.
                    Len = (Len > pParam.lMaxPrecision) ? Len : pParam.lMaxPrecision;
                }
                pParam.pData = Marshal.AllocHGlobal(Len + 2);
                pParam.ulLength = (uint)(Len + 2);
                Byte[] LenBytes;
                // For InputOutput too, the prefix holds the value's own byte count, not the
                // padded capacity.
                LenBytes = BitConverter.GetBytes((Int16)StrBytes.Length);
                Marshal.Copy(LenBytes, 0, pParam.pData, LenBytes.Length);
                // The data starts right after the 2-byte prefix, at pData plus LenBytes.Length.
                Marshal.Copy(StrBytes, 0, (IntPtr)((byte*)((IntPtr)pParam.pData).ToPointer()+LenBytes.Length), StrBytes.Length);
            }
            else // Blob data
            {
                Byte[] blob = null;
                // Only byte[] and char[] are accepted as binary data; char arrays are encoded with
                // Encoding.Default and any other type throws InvalidBlobData.
                if (val.GetType() == typeof(Byte[]))
                {
                    blob = (Byte[])val;
                    Len = blob.Length;
                }
                else if (val.GetType() == typeof(Char[]))
                {
                    Char [] chars = (Char[])val;
                    blob = System.Text.Encoding.Default.GetBytes(chars);
                    Len = System.Text.Encoding.Default.GetByteCount(chars);

                }
                else
                {
                    throw new RenverelException(RenverelResources.GetString("InvalidBlobData"));
                }
                if (pParam.eParamType == RenverelParamType.InputOutput)
                {
                    Len = (Len > pParam.lMaxPrecision) ? Len : pParam.lMaxPrecision;
                }
                pParam.pData = Marshal.AllocHGlobal(Len + 2);
                pParam.ulLength = (uint)(Len + 2);
                Byte[] LenBytes;
                // Example: byte[] {1,2,3} as Input allocates 5 bytes, writes prefix 3 and sets
                // ulLength 5; as InputOutput with precision 10 it allocates 12 bytes, still writes
                // prefix 3 and sets ulLength 12.
                LenBytes = BitConverter.GetBytes((Int16)blob.Length);
                Marshal.Copy(LenBytes, 0, pParam.pData, LenBytes.Length);
                Marshal.Copy(blob, 0, (IntPtr)((byte*)((IntPtr)pParam.pData).ToPointer() + LenBytes.Length), blob.Length);
            }
            return ret;
        }

        /// <remarks>
        /// Allocate memory space for input string and blob parameter
        /// </remarks>
        internal int SetVarBinaryParamInput(ref Param pParam, object val, int nLen)
        {
            int ret = 0;
            // Same choice as SetVarBinaryParam, but for Blob parameters: Input and non-null
            // InputOutput values are copied with a 4-byte length prefix, all others only get room
            // reserved.
            if (pParam.eParamType == RenverelParamType.Input || 
                (pParam.eParamType == RenverelParamType.InputOutput && val != null && val != DBNull.Value))
            {
                ret = SetLongVarBinaryParam(ref pParam, val);
            }
            else //Output and return type
            {
                // Reserves the declared precision plus four bytes for the 4-byte length prefix,
                // with ulLength set to the precision alone.
                pParam.pData = Marshal.AllocHGlobal(pParam.lMaxPrecision + 4);
                pParam.ulLength = (uint)(pParam.lMaxPrecision);
            }
            return ret;
        }
        /// <remarks>
        /// Set input string value
        /// </remarks>
        internal int SetLongVarBinaryParam(ref Param pParam, object val)
        {
            int ret = 0;
            int Len = 0;

            // Same layout as the 2-byte writer but with a 4-byte Int32 length, so values longer
            // than 32767 bytes keep their full length in the prefix.
            if (val.GetType() == typeof(String))
            {
                String str = Convert.ToString(val);
                Byte[] StrBytes = System.Text.Encoding.Default.GetBytes(str);
                Len = System.Text.Encoding.Default.GetByteCount(str);
                if (pParam.eParamType == RenverelParamType.InputOutput)
                {
                    Len = (Len > pParam.lMaxPrecision) ? Len : pParam.lMaxPrecision;
                }
                pParam.pData = Marshal.AllocHGlobal(Len + 4);
                pParam.ulLength = (uint)(Len + 4);
                Byte[] LenBytes;
                // The prefix holds the encoded byte count of the value, not the padded buffer size
                // used for InputOutput.
                LenBytes = BitConverter.GetBytes(StrBytes.Length);
                Marshal.Copy(LenBytes, 0, pParam.pData, LenBytes.Length);
                Marshal.Copy(StrBytes, 0, (IntPtr)((byte*)((IntPtr)pParam.pData).ToPointer() + LenBytes.Length), StrBytes.Length);
            }
            else // Blob data
            {
                Byte[] blob = null;

                if (val.GetType() == typeof(Byte[]))
                {
                    blob = (Byte[])val;
                    Len = blob.Length;
                }
                else if (val.GetType() == typeof(Char[]))
                {
                    Char [] chars = (Char[])val;
                    blob = System.Text.Encoding.Default.GetBytes(chars);
                    Len = System.Text.Encoding.Default.GetByteCount(chars);
                }
                else
                {
                    throw new RenverelException(RenverelResources.GetString("InvalidBlobData"));
                }
                if (pParam.eParamType == RenverelParamType.InputOutput)
                {
                    Len = (Len > pParam.lMaxPrecision) ? Len : pParam.lMaxPrecision;
                }
                pParam.pData = Marshal.AllocHGlobal(Len + 4);
                pParam.ulLength = (uint)(Len + 4);
                Byte[] LenBytes;
                // Example: a 100-byte array as Input allocates 104 bytes, writes prefix 100 and
                // sets ulLength 104.
                LenBytes = BitConverter.GetBytes(blob.Length);
                Marshal.Copy(LenBytes, 0, pParam.pData, LenBytes.Length);
                Marshal.Copy(blob, 0, (IntPtr)((byte*)((IntPtr)pParam.pData).ToPointer() + LenBytes.Length), blob.Length);
            }
            return ret;
        }
        #endregion

        #region "Cursor related internal methods"
        internal int setLogicalType(ref Column c)
        {
            int ret = 0;
            // Logical precision, scale and length start from the physical values; each case below
            // overrides only what its type needs, so Numeric and the Blob kinds keep these
            // defaults.
            c.iLogPrecision = c.uLength;
            c.iLogScale	= c.iScale;
            c.uLogLength = (UInt32)c.uLength;

            switch (c.uPhyType)
            {
                case PhySmallInt:
                case PhyTinyInt:
                    c.uLogType = (Int16)RenverelType.Int16;
                    c.uLogSubType = (Int16)RenverelSubType.NotSet;
                    c.szColTypeName	= "SMALLINT";
                    c.iLogPrecision = 2;
                    c.uLength = 2;
                    c.uLogLength= (UInt32)c.uLength;
                    c.iLogScale = 0;
                    break;
                case PhyInteger:
                    c.uLogType = (Int16)RenverelType.Int32;
                    c.uLogSubType = (Int16)RenverelSubType.NotSet;
                    c.szColTypeName = "INTEGER";
                    c.iLogPrecision = 4;
                    c.uLength = 4;
                    c.uLogLength= (UInt32)c.uLength;
                    c.iLogScale = 0;
                    break;
                case PhyBigInt:
                    c.uLogType = (Int16)RenverelType.Int64;
                    c.uLogSubType = (Int16)RenverelSubType.NotSet;
                    c.szColTypeName = "BIGINT";
                    c.iLogPrecision = 8;
                    c.uLength = 8;
                    c.uLogLength= (UInt32)c.uLength;
                    c.iLogScale = 0;
                    break;
                case PhyReal:
                    c.uLogType = (Int16)RenverelType.Single;
                    c.uLogSubType = (Int16)RenverelSubType.NotSet;
                    c.iLogPrecision = 4;
                    c.uLength = 4;
                    c.uLogLength= 4;
                    c.szColTypeName = "REAL";
                    c.iLogScale = 0;
                    break;
                case PhyFloat:
                case PhyDouble:
                    c.uLogType = (Int16)RenverelType.Double;
                    c.uLogSubType = (Int16)RenverelSubType.NotSet;
                    c.iLogPrecision = 8;
                    c.uLength = 8;
                    c.uLogLength= 8;
                    c.szColTypeName = "DOUBLE";
                    c.iLogScale = 0;
                    break;
                case PhyChar:
                    c.uLogType = (Int16)RenverelType.String;
                    c.uLogSubType = (Int16)RenverelSubType.FixedChar;
                    c.iLogPrecision = c.uLength;
                    c.iLogScale = 0;
                    // Character columns get one more byte for a terminating zero. Example: a
                    // VARCHAR of length 50 keeps iLogPrecision 50 while uLength and uLogLength
                    // become 51.
                    c.uLogLength = (UInt32)(c.uLength = (short)(c.uLength + 1));
                    c.szColTypeName	= "CHAR";
                    break;
                case PhyVarchar:
                    c.uLogType = (Int16)RenverelType.String;
                    c.uLogSubType = (Int16)RenverelSubType.NotSet;
                    c.iLogPrecision = c.uLength;
                    c.iLogScale = 0;
                    c.uLogLength = (UInt32)(c.uLength = (short)(c.uLength + 1));
                    c.szColTypeName	= "VARCHAR";
                    break;
        
                case PhyTimestamp:
                    c.uLogType = (Int16)RenverelType.DateTime;
                    c.uLogSubType = (Int16)RenverelSubType.NotSet;
                    // Timestamp, date and time columns all use the size of RenverelTimeStamp as
                    // their logical length, while uLength keeps the described physical value.
                    c.uLogLength = (UInt32)(sizeof(RenverelTimeStamp));
                    c.szColTypeName	= "DATETIME";
                    break;
                case PhyDate:
                    c.uLogType = (Int16)RenverelType.Date;
                    c.uLogSubType = (Int16)RenverelSubType.NotSet;
                    c.uLogLength = (UInt32)(sizeof(RenverelTimeStamp));
                    c.szColTypeName	= "DATE";
                    break;
                case PhyTime:
                    c.uLogType = (Int16)RenverelType.Time;
                    c.uLogSubType = (Int16)RenverelSubType.NotSet;
                    c.uLogLength = (UInt32)(sizeof(RenverelTimeStamp));
                    c.szColTypeName	= "TIME";
                    break;
                // Numeric and decimal columns keep the precision, scale and length copied from the
                // physical description at the top.
                case PhyNumeric:
                case PhyDecimal:
                    c.uLogType = (Int16)RenverelType.Decimal;
                    c.uLogSubType = (Int16)RenverelSubType.NotSet;
                    c.szColTypeName	= "NUMERIC";
                    break;
                
                case PhyImage:
                    c.uLogType = (Int16)RenverelType.Blob;
                    c.uLogSubType = (Int16)RenverelSubType.Binary;
                    c.szColTypeName	= "IMAGE";
                    break;
                case PhyText:
                    c.uLogType = (Int16)RenverelType.Blob;
                    c.uLogSubType = (Int16)RenverelSubType.Memo;
                    c.szColTypeName	= "TEXT";
                    break;
                case PhyNText:
                    c.uLogType = (Int16)RenverelType.Blob;
                    c.uLogSubType = (Int16)RenverelSubType.Memo;
                    c.szColTypeName	= "NTEXT";
                    break;
                case PhyBinary:
                    c.uLogType = (Int16)RenverelType.VarBytes;
                    c.uLogSubType = (Int16)RenverelSubType.NotSet;
                    c.iLogPrecision = c.uLength;
                    c.iLogScale = 0;
                    // Binary kinds add 2 to the logical length for a length prefix while uLength
                    // stays the physical size: a length of 16 gives uLogLength 18.
                    c.uLogLength = (UInt32)(c.uLength + 2);
                    c.szColTypeName	= "BINARY";
                    break;
                case PhyVarBinary:
                    c.uLogType = (Int16)RenverelType.VarBytes;
                    c.uLogSubType = (Int16)RenverelSubType.NotSet;
                    c.iLogPrecision = c.uLength;
                    c.iLogScale = 0;
                    c.uLogLength = (UInt32)(c.uLength + 2);
                    c.szColTypeName	= "VARBINARY";
                    break;
                case PhyVariant:
                    c.uLogType = (Int16)RenverelType.VarBytes;
                    c.uLogSubType = (Int16)RenverelSubType.NotSet;
                    c.iLogPrecision = c.uLength;
                    c.iLogScale = 0;
                    c.uLogLength = (UInt32)(c.uLength + 2);
                    c.szColTypeName	= "VARIANT";
                    break;
                case PhyGuid:
                    c.uLogType = (Int16)RenverelType.Guid;
                    c.uLogSubType = (Int16)RenverelSubType.NotSet;
                    // GUID columns get a fixed precision of 38 and a length of 39.
                    c.iLogPrecision = 38;
                    c.uLength = 39;
                    c.iLogScale = 0;
                    c.uLogLength = (UInt32)c.uLength;
                    c.szColTypeName	= "UNIQUEIDENTIFIER";
                    break;
                case PhyBit:
                    c.uLogType = (Int16)RenverelType.Boolean;
                    c.uLogSubType = (Int16)RenverelSubType.NotSet;
                    c.iLogPrecision = c.uLength;
                    c.iLogScale = 0;
                    c.uLogLength = (UInt32)c.uLength;
                    c.szColTypeName	= "BIT";
                    break;
                // An unknown physical code returns 2; by then the default precision, scale and
                // length above have already been written to the column.
                default:
                    ret = 2;
                    break;
            }
            return ret;
        }
        /// <remarks>
        /// Bind the columns of the result set
        /// </remarks>
        internal unsafe int Bind()
        {
            int     ret = 0;
            short   i = 0;

            if( nResultCols != 0)
            {
                // Native column numbers run from 1 to nResultCols, so each column i reads
                // Cols[i-1]; the loop stops at the first non-zero status and returns it.
                for (i = 1; ret == 0 && i <= nResultCols; i++)
                {
                    // Each column is bound with its physical type code and uLength, which
                    // setLogicalType may have widened; null is passed for both pointer arguments.
                    ret = RenverelMSA.SQLBindCol(hstmt,
                                            i,
                                            Cols[i-1].uPhyType,
                                            null,
                                            Cols[i-1].uLength,
                                            null
                                            );
                }
            }
            return ret;
        }

        /// <remarks>Binds the prepared parameters to the statement</remarks>
        internal unsafe int MSASetParameter()
        {
            int ret = 0;
            UInt32 ulParamNullDataOffset = 0;

            foreach (Param pParam in ParamList)
            {
                // Every call gets this Param's null-slot offset and the total buffer length built
                // up by SetParameter; the data offset stored in uOffset is not passed here.
                ulParamNullDataOffset = pParam.uNullOffset;

                // A null Input parameter never got a buffer, so its pData is zero and the native
                // call receives a null data pointer together with the null indicator.
                if (pParam.pData != IntPtr.Zero)
                {
                    byte* pbyteData = (byte*)(((IntPtr)pParam.pData).ToPointer());
                    fixed (short* pIndPtr = &(pParam.iInd))
                    {
                        ret = RenverelMSA.SQLSetParameter(
                            hstmt,
                            pParam.uParamNumber,
                            null,
                            pParam.uPhyType,
                            pParam.uSubType,
                            (short)pParam.lMaxPrecision,
                            0,
                            pParam.ulLength,
                            ulParamNullDataOffset,
                            ulParamBufferLen,
                            (void*)pbyteData,
                            pIndPtr,
                            (Int32)pParam.eParamType);
                    }
                }
                else
                {
                    // The indicator field of the Param object is pinned only for the duration of
                    // this native call.
                    fixed (short* pIndPtr = &(pParam.iInd))
                    {
                        ret = RenverelMSA.SQLSetParameter(
                            hstmt,
                            pParam.uParamNumber,
                            null,
                            pParam.uPhyType,
                            pParam.uSubType,
                            (short)pParam.lMaxPrecision,
                            0,
                            pParam.ulLength,
                            ulParamNullDataOffset,
                            ulParamBufferLen,
                            null,
                            pIndPtr,
                            (Int32)pParam.eParamType);
                    }
                }
                // The first failing parameter stops the loop and its status becomes the result of
                // Execute.
                if (ret != 0)
                {
                    break;
                }
            }
            return ret;
        }
        /// <remarks>Gets a record to the cursors columns</remarks>
        internal unsafe int SetRecord()
        {
            // Returns the native status of fetching the next record for the bound columns, without
            // checking it here.
            return RenverelMSA.SQLGetRecord(hstmt);
        }
        public int GetNextCursor(out ISQLCursor SQLCur, ref short nResultCols)
        {
            SQLCur = null;
            // Always reports -1 with a null cursor: this command never hands out a further result
            // set.
            return -1;
        }

        internal int GetColumn(Int16 i, out Column c)
        {
            int ret = 0;
            c = null;
            // An index outside 0 to nResultCols-1 leaves c null but still returns 0, so callers
            // must check the column for null rather than the status.
            if ((i >= 0) && (i < nResultCols))
            {
                c = Cols[i];
            }
            return ret;
        }

        internal unsafe void* GetMdac()
        {
            // Returns the connection's native handle as given by Getdbc, not this command's
            // statement handle.
            return MSAConn.Getdbc();
        }
        internal unsafe void* GetHandle()
        {
            // Returns the statement handle, which is null after a successful Release.
            return hstmt;
        }

        internal Int16 GetColumnCount()
        {
            // The count is cast to short, matching the Int16 column index used by GetColumn.
            return (Int16)nResultCols;
        }

        #endregion
        //end of unsafe class MSACommand
	}
}
