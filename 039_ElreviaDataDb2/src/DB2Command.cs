/*
 * Wraps one DB2 CLI statement handle taken from a DB2Connection and drives it through prepare,
 * parameter binding, execution, row fetching and release. SetParameter turns each managed value
 * into an unmanaged buffer plus a NULL indicator and binds both, with parameter number 0
 * discarding every buffer from the previous binding. Execute runs the statement and, when result
 * columns exist, has them described and bound at offsets inside one unmanaged record buffer. Next
 * fetches a row into that buffer and copies it to a managed byte array that the cursor reads
 * through GetRecord and GetColumn. Close frees the record buffer and closes the cursor, and
 * Release drops the handle.
 */
using System;
using System.Collections;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.Globalization;
using Elrevia.Data.Common;

namespace Elrevia.Data.Db2
{
	/// <summary>
	/// Implementation of our command object.
	/// </summary>
	public partial class DB2Command : ISQLCommand
	{
        //Handle to the statement
        unsafe private void* m_pStmtHandle;
        //Handle to the connection
        private DB2Connection m_DB2Conn;
        //Count of the columns in the result set
        private int m_iParamCount;
        //Describe columns
        private Column[] m_pColumns;
        //Count of the bound parameters
        private int m_wParams;

        //List containing the bound parameters
        ArrayList m_hParams;

        //Byte array where the record is to be stored
        private byte[] m_pbRecord;
        //Pointer to the record
        IntPtr m_pRecord;
        //Length allocated for the record
        private uint m_dwMaxRecLen;

        //String builder for holding common commands
        private StringBuilder m_sbCommand;

        //function to perform data member initialization
        unsafe private void Init()
		{
			//Initializations
			m_pStmtHandle = null;
			m_DB2Conn = null;
			m_wParams = 0;
			m_pColumns = null;
			m_wParams = 0;
			// The list starts empty here, and SetParameter empties it again each time parameter
			// number 0 arrives.
			m_hParams = new ArrayList();
			
			// Record information
			m_pbRecord = null;
			// No record buffer exists until columns are described, so Close tests m_pRecord
			// against zero before freeing it.
			m_dwMaxRecLen = 0;
			m_pRecord = IntPtr.Zero;

			//Initialize the command string
			m_sbCommand = new StringBuilder(1024);
		}

		/// <summary>
		/// Constructor for DB2Command
		/// </summary>
		/// <param name="DB2Conn">a reference to the DB2 Connection</param>
		unsafe public DB2Command(DB2Connection DB2Conn)
		{
			// Receives the driver's return code for the handle request.
			int i = 0;

			// Init must run before the connection is stored, because it resets m_DB2Conn to null.
			Init();
			//Create a statement handle for this connection handle
			m_DB2Conn = DB2Conn;
			// fixed pins the field so the driver can write the new statement handle into
			// m_pStmtHandle. Any code other than SQL_SUCCESS throws, so a constructed command
			// holds a handle the driver accepted.
			fixed(void **phStmt = &m_pStmtHandle)
				i = RenverelDB2.SQLGetStatement(m_DB2Conn.GetHandle(), phStmt);
			//Did we succeed or fail
			if (i != (int)RenverelDB2.returnCode.SQL_SUCCESS)
				throw new RenverelException(RenverelResources.GetString("CommandFailed"));
			//We are successful
		}

		#region ISQLCommand Members

		/// <summary>
		/// Passes the SQL text to the driver unchanged and returns the driver's code; iParamCount
		/// is not read.
		/// </summary>
		unsafe public int Prepare(string szSQL, short iParamCount)
		{
			//Give it to the driver
            return RenverelDB2.SQLPrepare(m_pStmtHandle, szSQL);
		}

		/// <summary>
		/// Prepares the same way as Prepare, then sets one extra statement option.
		/// </summary>
		unsafe public int PrepareProc(string szSQL, short iParamCount)
		{
			//Give it to the driver
            int		iRetCode = 0;
            
            iRetCode = RenverelDB2.SQLPrepare(m_pStmtHandle, szSQL);
			if (iRetCode == (int)RenverelDB2.returnCode.SQL_SUCCESS)
			{
				// Statement option 19 is set to 1 only after a successful prepare; if prepare
				// fails, its code is returned and the option call is skipped.
				iRetCode = RenverelDB2.SQLSetStatementOption(m_pStmtHandle, 19, 1);
			}
			return iRetCode;
		}

        /// <summary>
        /// Rewrites SQL in place from a procedure name into call text. Example: SQL "P" with
        /// ReturnValue, Input and Output parameters yields "[?=] CALL P(?,?)". A name with no
        /// parameters yields "CALL P", and a name with only a return value yields "[?=] CALL P".
        /// More than one ReturnValue parameter throws. On any other path it returns SQL_SUCCESS.
        /// </summary>
        public int GetStoredProcedureSQL(
            StringBuilder   SQL,
            ArrayList       ParamList
			)
		{
            string CallStr = "CALL " ;
            bool bRetData = false;
            bool bFirstParam = true;
            int iNumParamReqd=ParamList.Count;

            // The name is copied out first because the same builder is both input and output and
            // is cleared on the next line.
            string s=SQL.ToString();
            SQL.Remove(0,SQL.Length); 
            // Scan the parameter values for the return type, since it has to be the first
			// place holder instead of appearing in the appropriate order in the list.
			for ( int i=0; (ParamList != null) && (i < ParamList.Count); i++ )
			{
				RenverelSPParam param = (RenverelSPParam)ParamList[i];
				// The return placeholder always goes at the very front, whatever the parameter's
				// position in the list, and it does not count toward the placeholders inside the
				// parentheses.
				if ( param.Direction == ParameterDirection.ReturnValue )
				{
					if ( bRetData )
						throw new RenverelException(RenverelResources.GetString("ReturnParamInvalid"));
					bRetData = true;
					const string RetStr = "[?=] ";
					SQL.Insert(0, RetStr);
					iNumParamReqd--;
				}
			}
			SQL.Insert(SQL.Length, CallStr);
            SQL.Insert(SQL.Length, s);            
            // Parentheses are written only when at least one non-return parameter remains after
            // the return value is subtracted.
            if ( iNumParamReqd > 0 )
            {
               SQL.Insert(SQL.Length,"(");
			   for ( int i=0; (ParamList != null) && (i < ParamList.Count); i++ )
			   {
				  RenverelSPParam param = (RenverelSPParam)ParamList[i];
				  if ( param.Direction == ParameterDirection.Input ||
						param.Direction == ParameterDirection.InputOutput ||
						param.Direction == ParameterDirection.Output )
	              {
					   // A comma goes before every placeholder except the first, so three
					   // parameters give "(?,?,?)".
					   if ( ! bFirstParam )
						   SQL.Insert(SQL.Length,",");
					   SQL.Insert(SQL.Length,"?");
					   bFirstParam = false;
				   }
				   
				   }
				   SQL.Insert(SQL.Length,")");
				}
                   
            return (int)RenverelDB2.returnCode.SQL_SUCCESS;
        }


		/// <summary>
		/// Binds one parameter per call. Numbers are zero-based, and 0 starts a new set. The method
		/// records the NULL indicator and direction and picks the physical type from uType and
		/// subType. It then fills an unmanaged data buffer through a Conv routine, allocates the
		/// indicator and calls the driver. It returns the first non-zero code, and an unknown
		/// RenverelType throws.
		/// </summary>
		unsafe public int SetParameter(short uParamNumber, short uChildPos, ParameterDirection eParamDir, 
				RenverelType uType, RenverelType subType, int lMaxPrecision, int lMaxScale, int Length, object Value, bool bIsNull)
		{
			int				iRetCode=0;
            RenverelParamType  eParamType=0;
			Param            pParam=null;

			//If this is the first parameter, free everything so that we have a clean slate
			if (uParamNumber == 0)
			{
				// Every data and indicator buffer allocated by the previous set of calls is freed
				// here, because the list holds the only references to them.
				foreach (Param par in m_hParams) //Release all the malloc'ed buffers
				{
					if (par.pData != IntPtr.Zero)
					{
						Marshal.FreeHGlobal(par.pData);
						par.pData = IntPtr.Zero;
					}
					if (par.pInd != IntPtr.Zero)
						Marshal.FreeHGlobal(par.pInd);
				}
				m_wParams =0;
				m_hParams.Clear();
			}
			//Increment the counter
			m_wParams++;
			//Create space in the list
			pParam = new Param();
            m_hParams.Add(pParam);

            // An indicator of -1 marks the value as NULL for the driver, and 0 marks a value that
            // is present.
            if (bIsNull)
            {
                pParam.iInd = -1;
            }
            else
            {
                pParam.iInd = 0;
            } 
            //determine the as parameter type
			switch (eParamDir)
			{
				case ParameterDirection.Input:
					eParamType = RenverelParamType.Input;
					break;
				case ParameterDirection.InputOutput:
					eParamType = RenverelParamType.InputOutput;
					break;
				case ParameterDirection.Output:
					eParamType = RenverelParamType.Output;
					break;
				case ParameterDirection.ReturnValue:
					eParamType = RenverelParamType.ReturnValue;
					break;
			}
			//Allocate the temp buffer depending on the type
            pParam.uParamNumber = (short)(uParamNumber + 1);
            //The DB2 parameter numbering is from 1
            pParam.eParamType = eParamType;
            pParam.uLogType = (short)uType;
            pParam.lMaxPrecision = lMaxPrecision;
            pParam.lMaxScale = lMaxScale;
            pParam.uSubType = (short)subType;

            switch (uType)
            {

                case RenverelType.String:
                    // The string subtype chooses between two physical type codes; every other
                    // string subtype gets 12.
                    if (pParam.uSubType == 51)
                    {
                        pParam.uPhyType = 1;
                    }
                    else
                    {
                        pParam.uPhyType = 12;
                    }
                    // Conversion runs for non-null values, and also for Output and InputOutput
                    // parameters even when null, so those always get a buffer the driver can write
                    // results into. A null Input skips conversion and keeps pData at zero.
                    if ((iRetCode == 0) && (pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output ||
                        pParam.eParamType == RenverelParamType.InputOutput))
                    {
                        iRetCode = ConvVarchar(ref pParam, Value, Length);
                    }
                    break;
                case RenverelType.Int16:
                    pParam.uPhyType = 5;
                    if ((iRetCode == 0) && (pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output ||
                        pParam.eParamType == RenverelParamType.InputOutput))
                    {
                        iRetCode = ConvShort(ref pParam, Value, Length);
                    }
                    break;
                case RenverelType.Int32:
                    pParam.uPhyType = 4;
                    if ((iRetCode == 0) && (pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output ||
                        pParam.eParamType == RenverelParamType.InputOutput))
                    {
                        iRetCode = ConvInt(ref pParam, Value, Length);
                    }
                    break;
                case RenverelType.Single:
                    pParam.uPhyType = 7;
                    if ((iRetCode == 0) && (pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output ||
                        pParam.eParamType == RenverelParamType.InputOutput))
                    {
                        iRetCode = ConvFloat(ref pParam, Value, Length);
                    }
                    break;
                case RenverelType.Int64:
                    pParam.uPhyType = -5;
                    if ((iRetCode == 0) && (pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output ||
                        pParam.eParamType == RenverelParamType.InputOutput))
                    {
                        iRetCode = ConvInt64(ref pParam, Value, Length);
                    }
                    break;
                case RenverelType.Double:
                    pParam.uPhyType = 8;
                    if ((iRetCode == 0) && (pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output ||
                        pParam.eParamType == RenverelParamType.InputOutput))
                    {
                        iRetCode = ConvDouble(ref pParam, Value, Length);
                    }
                    break;

                // Decimal and BCD share one physical type and are sent as text produced by
                // ConvChar.
                case RenverelType.Decimal:
                case RenverelType.BCD: // the schema table's type of a DECIMAL, which the resolver copies
                   pParam.uPhyType = 3;
                    if ((iRetCode == 0) && (pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output ||
                        pParam.eParamType == RenverelParamType.InputOutput))
                    {
                        iRetCode = ConvChar(ref pParam, Value, Length);
                    }
                    break;

                case RenverelType.DateTime:
                    pParam.uPhyType = 93;
                    if ((iRetCode == 0) && (pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output ||
                        pParam.eParamType == RenverelParamType.InputOutput))
                    {
                        iRetCode = ConvTimestamp(ref pParam, Value, Length);
                    }
                    break;

                case RenverelType.Date:
                    pParam.uPhyType = 91;
                    if ((iRetCode == 0) && (pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output ||
                        pParam.eParamType == RenverelParamType.InputOutput))
                    {
                        iRetCode = ConvDate(ref pParam, Value, Length);
                    }
                    break;

                case RenverelType.Time:
                    pParam.uPhyType = 92;
                    if ((iRetCode == 0) && (pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output ||
                        pParam.eParamType == RenverelParamType.InputOutput))
                    {
                        iRetCode = ConvTime(ref pParam, Value, Length);
                    }
                    break;

                case RenverelType.Blob:
                    // Subtype 53 selects one physical code and every other blob subtype selects
                    // the other. Both use the four-byte length-prefixed buffer built by
                    // ConvLongVarBinary.
                    if (pParam.uSubType == 53)
                    {
                        pParam.uPhyType = -99;
                    }
                    else
                    {
                        pParam.uPhyType = -98;
                    }

                    if ((iRetCode == 0) && (pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output ||
                        pParam.eParamType == RenverelParamType.InputOutput))
                    {
                        iRetCode = ConvLongVarBinary(ref pParam, Value, Length);
                    }

                    if (iRetCode == 0)
                    {
                        // After a blob converts successfully, statement option 0 is set to 1 on
                        // this handle; the option stays set for later parameters and executions.
                        iRetCode = RenverelDB2.SQLSetStatementOption(m_pStmtHandle, 0, 1);
                    }

					break;

                // Binary and VarBinary share one physical type and the two-byte length-prefixed
                // layout of ConvVarBinary.
                case RenverelType.Binary:
                case RenverelType.VarBinary:
                    pParam.uPhyType = -3;
                    if ((iRetCode == 0) && (pParam.iInd != -1 || pParam.eParamType == RenverelParamType.Output ||
                        pParam.eParamType == RenverelParamType.InputOutput))
                    {
                        iRetCode = ConvVarBinary(ref pParam, Value, Length);
                    }
                    break;

                // The Param created above stays in m_hParams and counted in m_wParams when this
                // throws.
                default:
                    throw new RenverelException(RenverelResources.GetString("InvalidRenverelType"));
            }

            //Set the parameter for: All the multi-bytes are doing their own allocation and hence should not be rebound
            if (iRetCode == (int)RenverelDB2.returnCode.SQL_SUCCESS)
            {
                // Bind the unmanaged buffer when one was allocated. A null input skips conversion
                // and leaves pData zero, so only the indicator of -1 tells the driver the value is
                // NULL. The driver reads the indicator at execute, so it goes to unmanaged memory
                // that stays put.
                pParam.pInd = Marshal.AllocHGlobal(2);
                Marshal.WriteInt16(pParam.pInd, pParam.iInd);
                short* ind = (short*)pParam.pInd.ToPointer();
                if (pParam.pData != IntPtr.Zero)
                {
                    byte* pByteArray = (byte *)(pParam.pData).ToPointer();
						// ulLength, set by the conversion routine, gives the driver the buffer
						// size in bytes, and precision is narrowed to short for the call.
						iRetCode = RenverelDB2.SQLSetParameter (m_pStmtHandle,
                        pParam.uParamNumber,null,
                        pParam.uPhyType, pParam.uSubType,
                        (short)pParam.lMaxPrecision, 0,
                        (int)pParam.ulLength, pByteArray,
                        ind,
                        (int)pParam.eParamType);
                }
                else
                {
						iRetCode = RenverelDB2.SQLSetParameter (m_pStmtHandle,
						pParam.uParamNumber,null,
						pParam.uPhyType, pParam.uSubType,
						(short)pParam.lMaxPrecision, 0,
						(int)pParam.ulLength, null,
						ind,
						(int)pParam.eParamType);
                }
            }

			return iRetCode;
		}

		/// <summary>
		/// Pins nResultCols so the driver writes the result column count straight into the caller's
		/// variable. Only on success does the internal overload build the cursor, so on failure
		/// SQLCur stays null.
		/// </summary>
		unsafe public int Execute(out ISQLCursor SQLCur, ref short nResultCols)
		{
			int		iRetCode;
            SQLCur = null; //Ensure that the cursor is null
            fixed (short* cols = &nResultCols)
				iRetCode = RenverelDB2.SQLExecute(m_pStmtHandle, cols);

            if (iRetCode == (int)RenverelDB2.returnCode.SQL_SUCCESS)
            {
                iRetCode = Execute(out SQLCur, nResultCols);
            }
			return iRetCode;
		}

        /// <summary>
        /// Stores the column count and always creates a DB2Cursor over this command, even for
        /// statements without a result set. With columns, it describes and then binds them,
        /// returning the first code that is not success.
        /// </summary>
        internal int Execute(out ISQLCursor SQLCur , short nResultCols)
		{
			int iRetCode = 0;

			m_iParamCount = nResultCols;

			//if there are columns in the result set bind them
            if (nResultCols > 0)
            {
                //Create a cursor and pass this as a parameter to the cursor
                SQLCur = new DB2Cursor(this);
            
			    // Describing must come first, because Bind reads each column's offsets from
			    // m_pColumns and addresses inside m_pRecord.
			    iRetCode = GetDescribeCols();
                //Have the result fields bound to buffers
                if (iRetCode == (int)RenverelDB2.returnCode.SQL_SUCCESS)
				    iRetCode = Bind();
            }
            else
            {
                SQLCur = new DB2Cursor(this);
            }

			return iRetCode;
		}

		/// <summary>
		/// The driver writes the count through a pointer to the pinned caller variable, and its
		/// return code is passed back unchanged.
		/// </summary>
		unsafe public int GetRowsAffected(ref int lRowsAffected)
		{
			int iRetCode=0;
			
			fixed (int * affectedrows =&lRowsAffected)
				iRetCode =	RenverelDB2.SQLRowsAffected(m_pStmtHandle, affectedrows);
			
            return iRetCode;
		}

		/// <summary>
		/// Frees the record buffer and asks the driver to close the open cursor with SQL_CLOSE. The
		/// statement handle stays valid for another execution, while Release drops it.
		/// </summary>
		unsafe public int Close()
		{
			//Release the record buffer if any
			if (m_pRecord != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(m_pRecord);
				m_pRecord = IntPtr.Zero;
			}
			//Give this to the driver
			return RenverelDB2.SQLFreeStatement(m_pStmtHandle, (int)RenverelDB2.freeStatementOption.SQL_CLOSE);
		}

		/// <summary>
		/// Drops the handle with SQL_DROP. The field is nulled only on success, so a failed drop
		/// leaves the handle for another attempt, and a call after a successful drop returns 0
		/// without calling the driver.
		/// </summary>
		unsafe public int Release()
		{
			int		iRetCode = 0;

			//Give up this handle
			if (m_pStmtHandle != null)
			{
				iRetCode = RenverelDB2.SQLFreeStatement(m_pStmtHandle, (int)RenverelDB2.freeStatementOption.SQL_DROP);
				if (iRetCode == (int)RenverelDB2.returnCode.SQL_SUCCESS)
					m_pStmtHandle = null;
			}

			return iRetCode;
		}
		#endregion

		#region "Our workspace functions"
		
		/// <summary>
		/// Builds a text buffer in the default code page. Input allocates bytes+1, copies and
		/// null-terminates, binds the length without the terminator, and sets precision to that
		/// length: "abc" gives 4 bytes, ulLength 3, precision 3. Other directions throw when
		/// precision is 0. InputOutput sizes to max(bytes, precision)+1: "abc" with precision 10
		/// gives 11 bytes and ulLength 10. Output gets precision+1 unfilled bytes.
		/// </summary>
		unsafe internal int ConvVarchar(ref Param sdP, object Value, int Length)
		{			
			int iRetCode=(int)RenverelDB2.returnCode.SQL_SUCCESS;
            int iLength=0;
            
			// if its of input type we need to create enough space
			// for null termination so we add extra byte
			if (sdP.eParamType == RenverelParamType.Input)
			{
              string szStr = Convert.ToString(Value);
              byte[] byteArray = Encoding.Default.GetBytes(szStr);
			  iLength = Encoding.Default.GetByteCount(szStr);

			  sdP.pData = Marshal.AllocHGlobal(iLength +1);
			  Marshal.Copy(byteArray, 0, sdP.pData, iLength);
              byte * pByteArray = (byte*)sdP.pData.ToPointer();
			  // Append the Null term
			  pByteArray[iLength]=0;

			  // Since we are binding with lgth - we need to miss the terminating null.
              //this is according to DB2 docs
            
			  sdP.ulLength = (uint)(iLength);
			  sdP.lMaxPrecision = iLength;
			}
			else
			{
				if (sdP.lMaxPrecision == 0 )
				{
					throw new RenverelException(RenverelResources.GetString("InvalidMaxPrecision"));
				}
				else
				{
				   if(sdP.eParamType == RenverelParamType.InputOutput)
				   {
					 string szStr = Convert.ToString(Value);
					 byte[] byteArray = Encoding.Default.GetBytes(szStr);
					 iLength = Encoding.Default.GetByteCount(szStr);	
					 iLength = (iLength > sdP.lMaxPrecision)?iLength:sdP.lMaxPrecision;
                   
					 sdP.pData = Marshal.AllocHGlobal(iLength +1);
					 Marshal.Copy(byteArray, 0, sdP.pData, byteArray.Length);
                     byte * pByteArray = (byte *)sdP.pData.ToPointer();
    				 // Append the Null term
					 pByteArray[byteArray.Length]=0;
					 pByteArray[iLength]=0;

					 // Since we are binding with lgth - we need to miss the terminating null.

					 sdP.ulLength = (uint)(iLength);
                   
					}
					else
					{
					  sdP.pData = Marshal.AllocHGlobal(sdP.lMaxPrecision +1);
					  sdP.ulLength = (uint)(sdP.lMaxPrecision );
					}

				}

			}

			return iRetCode;

		}

		/// <summary>
		/// A null or DBNull value writes 0 into the 2-byte buffer, which gives an Output parameter
		/// a defined starting value.
		/// </summary>
		unsafe internal int ConvShort(ref Param sdP, object Value, int Length)
		{
            short iValue = 0;
			int iRetCode=0; //SQL_SUCCESS
			if ((Value != null) && (Value != DBNull.Value))
				iValue = Convert.ToInt16(Value);
			sdP.pData = Marshal.AllocHGlobal(2);
			Marshal.WriteInt16(sdP.pData,iValue);
			sdP.ulLength = 2;
			return iRetCode;
		}

		/// <summary>
		/// Same pattern as ConvShort with a 4-byte int; null or DBNull becomes 0.
		/// </summary>
		unsafe internal int ConvInt (ref Param sdP, object Value, int Length)
		{
			int iValue = 0, iRetCode=0;
			if ((Value != null) && (Value != DBNull.Value))
				iValue = Convert.ToInt32(Value);
			sdP.pData = Marshal.AllocHGlobal(4);
            
			Marshal.WriteInt32(sdP.pData,iValue);
			sdP.ulLength = 4;
			return iRetCode;
        }

		/// <summary>
		/// Same pattern with an 8-byte long; null or DBNull becomes 0.
		/// </summary>
		unsafe internal int ConvInt64(ref Param sdP, object Value, int Length)
		{
			long lValue = 0;
			int iRetCode=0;
			if ((Value != null) && (Value != DBNull.Value))
				lValue = Convert.ToInt64(Value);
			sdP.pData = Marshal.AllocHGlobal(8);
			Marshal.WriteInt64(sdP.pData,lValue);
			sdP.ulLength = 8;
			return iRetCode;
		}

		/// <summary>
		/// BitConverter lays out the float in the machine's byte order; null or DBNull becomes 0.
		/// </summary>
		unsafe internal int ConvFloat(ref Param sdP, object Value, int Length)
		{
			float fValue=0;
			int iRetCode=(int)RenverelDB2.returnCode.SQL_SUCCESS;
			if ((Value != null) && (Value != DBNull.Value))
				fValue = Convert.ToSingle(Value);
			sdP.pData = Marshal.AllocHGlobal(4);

			Byte [] btByte=new byte[4]; 
			btByte=BitConverter.GetBytes(fValue);
			Marshal.Copy(btByte,0,sdP.pData,btByte.Length);
            
			sdP.ulLength = 4;
			return iRetCode;
			
		}

		/// <summary>
		/// Same as ConvFloat for an 8-byte double.
		/// </summary>
		unsafe internal int ConvDouble(ref Param sdP, object Value, int Length)
		{
			double dValue=0;
			int iRetCode=(int)RenverelDB2.returnCode.SQL_SUCCESS;
			if ((Value != null) && (Value != DBNull.Value))
				dValue = Convert.ToDouble(Value);
			sdP.pData = Marshal.AllocHGlobal(8);

			Byte [] btByte=new byte[8]; 
			btByte=BitConverter.GetBytes(dValue);
			Marshal.Copy(btByte,0,sdP.pData,btByte.Length);

			sdP.ulLength = 8;
			return iRetCode;
		}

		/// <summary>
		/// Sends decimals as invariant-culture ASCII text, so the separator is always '.'. For
		/// Input, 12.5m becomes "12.5", 5 bytes with a terminator, and ulLength is 5, so unlike
		/// ConvVarchar the length includes the terminator. Other directions get a fixed 50-byte
		/// length plus one byte, and InputOutput copies the text into it.
		/// </summary>
		unsafe internal int ConvChar(ref Param sdP, object Value, int Length)
		{			
			int iRetCode=(int)RenverelDB2.returnCode.SQL_SUCCESS;
			string str=null;

			if (sdP.eParamType == RenverelParamType.Input)
			{

				str = Convert.ToString(Value, CultureInfo.InvariantCulture);
				sdP.pData = Marshal.AllocHGlobal(str.Length+ 1);

				Byte [] bBytes = Encoding.ASCII.GetBytes(str);

				Marshal.Copy(bBytes,0,sdP.pData,bBytes.Length) ;
                byte * pData = (byte *)sdP.pData.ToPointer();
                pData[str.Length] = 0;
				//Append the Null term
				sdP.ulLength = (uint)(str.Length+1); 
			} 
			else
			{
				sdP.ulLength = 50;

			
				sdP.pData = Marshal.AllocHGlobal((int)sdP.ulLength+ 1);
				
				if (sdP.eParamType == RenverelParamType.InputOutput)
			    {
					str = Convert.ToString(Value, CultureInfo.InvariantCulture);
					Byte [] bBytes =Encoding.ASCII.GetBytes(str);
					Marshal.Copy(bBytes,0,sdP.pData,bBytes.Length);
                    
                    byte * pData = (byte *)sdP.pData.ToPointer();
					pData[str.Length] = 0;
			    }
			}
			return iRetCode;
		}

		/// <summary>
		/// Output gets precision+2 unfilled bytes, with room for the two-byte length prefix the
		/// driver fills. Input and InputOutput build the prefixed buffer from the value itself.
		/// </summary>
		unsafe internal int ConvVarBinary(ref Param sdP, object Value, int Length)
		{
			int	iRetCode=(int)RenverelDB2.returnCode.SQL_SUCCESS;
			
			//[2_bytes:len] + [len * byte_size]
			if ( sdP.eParamType == RenverelParamType.Input || sdP.eParamType == RenverelParamType.InputOutput)
			{
				iRetCode = ConvVarBinary(ref sdP, Value);
			}
			else
			{
				int iDataSize = sdP.lMaxPrecision + 2;
				sdP.pData = Marshal.AllocHGlobal(iDataSize);
				
				sdP.ulLength = (uint)iDataSize;
			}
            return iRetCode;
		}

		/// <summary>
		/// Accepts a string or char array, both encoded in the default code page, or a byte array.
		/// The buffer starts with the byte count as a 16-bit value in machine order. Input
		/// allocates count+2. InputOutput allocates max(count, precision)+2 and still writes the
		/// real count. For bytes {1,2,3}, Input gives 5 bytes with prefix 3; InputOutput with
		/// precision 10 gives 12 bytes. Any other value type allocates nothing.
		/// </summary>
		unsafe internal int ConvVarBinary(ref Param sdP, object Value)
		{
			int	iRetCode=0;
			int iDataSize = 0;
			//[2_bytes:len] + [len * byte_size]
			if (Value.GetType()==typeof(System.String))
			{
				string sStr = Convert.ToString(Value);
				Byte [] bBytes = Encoding.Default.GetBytes(sStr);
				if(sdP.eParamType == RenverelParamType.Input)
				{
					sdP.pData = Marshal.AllocHGlobal(bBytes.Length+2);
					sdP.ulLength = (uint) (bBytes.Length+2);
				}
				else if(sdP.eParamType == RenverelParamType.InputOutput)
				{
					// For strings the size and the bytes copied both come from the
					// default-code-page encoding.
					iDataSize = (bBytes.Length > sdP.lMaxPrecision)?(bBytes.Length):sdP.lMaxPrecision;
					sdP.pData = Marshal.AllocHGlobal(iDataSize+2);
					sdP.ulLength = (uint) (iDataSize+2);
				}

				// The prefix records the encoded byte length, not the character count, so the data
				// copied after it matches.
				Byte [] bLenBytes= BitConverter.GetBytes((short)bBytes.Length) ;

				Marshal.Copy(bLenBytes,0,sdP.pData,bLenBytes.Length) ;
				Marshal.Copy(bBytes,0,(IntPtr)(((byte *)sdP.pData.ToPointer()) + bLenBytes.Length),bBytes.Length) ;
			}
			else if (Value.GetType()==typeof(System.Byte[]))
			{
				Byte [] bBytes = (Byte []) Value;
				//We got the length. Add two bytes to it to write the lenght
				if(sdP.eParamType == RenverelParamType.Input)
				{
					sdP.pData = Marshal.AllocHGlobal(bBytes.Length+2);
					sdP.ulLength = (uint) (bBytes.Length+2);
				}
				else if(sdP.eParamType == RenverelParamType.InputOutput)
				{
					iDataSize = (bBytes.Length > sdP.lMaxPrecision)?(bBytes.Length):sdP.lMaxPrecision;
					sdP.pData = Marshal.AllocHGlobal(iDataSize+2);
					sdP.ulLength = (uint) (iDataSize+2);
				}

				Byte [] bLenBytes = BitConverter.GetBytes((short)bBytes.Length);
				Marshal.Copy(bLenBytes, 0, sdP.pData, bLenBytes.Length);
				Marshal.Copy(bBytes, 0, (IntPtr)(((byte *)sdP.pData.ToPointer()) + bLenBytes.Length), bBytes.Length);
			}
			else if (Value.GetType()==typeof(System.Char[]))
			{
				Char [] cBytes = (Char []) Value ;
				Byte [] bBytes = Encoding.Default.GetBytes(cBytes);
				//We got the length. Add two bytes to it to write the lenght
				if(sdP.eParamType == RenverelParamType.Input)
				{
					sdP.pData = Marshal.AllocHGlobal(bBytes.Length+2);
					sdP.ulLength = (uint) (bBytes.Length+2);
				}
				else if(sdP.eParamType == RenverelParamType.InputOutput)
				{
					iDataSize = (bBytes.Length > sdP.lMaxPrecision)? (bBytes.Length):sdP.lMaxPrecision;
					sdP.pData = Marshal.AllocHGlobal(iDataSize+2);
					sdP.ulLength = (uint) (iDataSize+2);
				}

				Byte [] bLenBytes = BitConverter.GetBytes((short)bBytes.Length) ;
				Marshal.Copy(bLenBytes,0,sdP.pData,bLenBytes.Length) ;
				// Char arrays are encoded in the default code page, and the buffer is sized by
				// the encoded byte count.
				Marshal.Copy(bBytes,0,(IntPtr)(((byte *)sdP.pData.ToPointer()) + bLenBytes.Length),bBytes.Length) ;
			}
			return iRetCode;
		}

		/// <summary>
		/// The four-byte version of ConvVarBinary: Output gets precision+4 unfilled bytes, and the
		/// other directions build the buffer from the value.
		/// </summary>
		unsafe internal int ConvLongVarBinary(ref Param sdP, object Value, int Length)
		{
			int				iRetCode=(int)RenverelDB2.returnCode.SQL_SUCCESS;
			
			//[4_bytes:len] + [len * byte_size]
			if ( sdP.eParamType == RenverelParamType.Input || sdP.eParamType == RenverelParamType.InputOutput)
			{
                iRetCode = ConvLongVarBinary(ref sdP, Value);
			}
			else
			{
				int iDataSize = sdP.lMaxPrecision + 4;
				sdP.pData = Marshal.AllocHGlobal(iDataSize);
				
				sdP.ulLength = (uint)iDataSize;
			}
			return iRetCode;
		}
		
		/// <summary>
		/// Same three value types as the two-byte version, with a 32-bit byte count in machine
		/// order as the prefix. InputOutput grows the data area to the precision when that is
		/// larger. A 5-byte string with precision 20 gives 24 bytes, ulLength 24 and prefix 5.
		/// </summary>
		unsafe internal int ConvLongVarBinary(ref Param sdP, object Value)
		{
			int	iRetCode=0;
			int iDataSize = 0;
			int iByteCount = 0;
			//[4_bytes:len] + [len * byte_size]
			if (Value.GetType()==typeof(System.String))
			{
				string sStr = Convert.ToString(Value) ;
				Byte [] bBytes = Encoding.Default.GetBytes(sStr);
				iByteCount = Encoding.Default.GetByteCount(sStr);
				iDataSize = iByteCount;
				if (sdP.eParamType == RenverelParamType.InputOutput)
					iDataSize = (iDataSize > sdP.lMaxPrecision)? iDataSize: sdP.lMaxPrecision;
				sdP.pData = Marshal.AllocHGlobal(iDataSize+4);
				sdP.ulLength = (uint)(iDataSize+4);
    
                Byte[] bLenBytes= BitConverter.GetBytes(iByteCount);
				Marshal.Copy(bLenBytes,0,sdP.pData,bLenBytes.Length) ;
				Marshal.Copy(bBytes,0,(IntPtr)(((byte *)sdP.pData.ToPointer()) + bLenBytes.Length), iByteCount) ;
			}
			
			else if (Value.GetType()==typeof(System.Byte[]))
			{
				Byte [] bBytes = (Byte []) Value;
				iDataSize = bBytes.Length;
				if (sdP.eParamType == RenverelParamType.InputOutput)
					iDataSize = (iDataSize > sdP.lMaxPrecision)? iDataSize: sdP.lMaxPrecision;
				sdP.pData = Marshal.AllocHGlobal(iDataSize+4);
				sdP.ulLength = (uint)(iDataSize+4);
				
                Byte [] bLenBytes= BitConverter.GetBytes(bBytes.Length) ;
				Marshal.Copy(bLenBytes,0,sdP.pData,bLenBytes.Length) ;
				Marshal.Copy(bBytes,0,(IntPtr)(((byte *)sdP.pData.ToPointer()) + bLenBytes.Length),bBytes.Length) ;
			}
			
			else if (Value.GetType()==typeof(System.Char[]))
			{
				Char [] cBytes = (Char []) Value ;
				//We got the length. Add four bytes to it to write the lenght
				Byte [] bBytes=Encoding.Default.GetBytes(cBytes);
				iDataSize = Encoding.Default.GetByteCount(cBytes);
				
				//Now defaut the precision
				if (sdP.eParamType == RenverelParamType.InputOutput)
					iDataSize = (iDataSize > sdP.lMaxPrecision)? iDataSize: sdP.lMaxPrecision;
				sdP.pData = Marshal.AllocHGlobal(iDataSize+4);
				sdP.ulLength = (uint)(iDataSize+4);
				
                Byte [] bLenBytes= BitConverter.GetBytes(bBytes.Length) ;
				Marshal.Copy(bLenBytes,0,sdP.pData,bLenBytes.Length) ;
                Marshal.Copy(bBytes,0,(IntPtr)(((byte *)sdP.pData.ToPointer()) + bLenBytes.Length),bBytes.Length); 

			}
			return iRetCode;
		}

		/// <summary>
		/// Binds each column, numbered from 1, to its data and indicator offsets inside m_pRecord.
		/// The loop stops at the first non-zero status. The driver writes into these addresses on
		/// every fetch, so m_pRecord must stay allocated until Close.
		/// </summary>
		unsafe internal int Bind()
		{
			int				iStatus=0;
			uint uColOffset=0;
			uint uNullColOffset=0;

			//Bind all the columns
			if (m_iParamCount > 0)
			{
				/*
				* Now bind the columns to the driver
				*/
				
				for (short sCol=1;((iStatus == 0) && (sCol <=m_iParamCount));sCol++)
				{
					unsafe
					{
						uColOffset = m_pColumns[sCol-1].uOffset;
						uNullColOffset = m_pColumns[sCol-1].uNullOffset;
						byte * pData = (byte *) (m_pRecord).ToPointer() + uColOffset;
						byte * pInd = (byte *) (m_pRecord).ToPointer() + uNullColOffset;
						
						iStatus = RenverelDB2.SQLBindCol (m_pStmtHandle,sCol,m_pColumns[sCol-1].uPhyType,pData,m_pColumns[sCol-1].uLength,pInd);
					}
				}
			}
			return iStatus;
		}

		/// <summary>
		/// Each successful fetch fills the unmanaged record through the column bindings, and
		/// m_dwMaxRecLen bytes are copied into m_pbRecord. On any other code the managed array
		/// keeps the previous row.
		/// </summary>
		unsafe internal int Next()
		{
			int	iRetCode=(int)RenverelDB2.returnCode.SQL_SUCCESS;
			
			//Ask the driver to fill in the buffer
			iRetCode = RenverelDB2.SQLGetRecord(m_pStmtHandle);
			//If the record got fetched then copy it into the buffer
			if (iRetCode == (int)RenverelDB2.returnCode.SQL_SUCCESS)
				Marshal.Copy(m_pRecord,m_pbRecord,0,(int)m_dwMaxRecLen);
			
			return iRetCode;
		}


		/// <summary>
		/// The index is zero-based, unlike the driver's column numbers; a value outside 0 to
		/// count-1 throws, and otherwise 0 is returned.
		/// </summary>
		internal int GetColumn(short sParam, out Column sCol)
		{
			int iRetCode = 0; //BDE_SUCCESS

			sCol = null;
			if ((sParam >= 0) && (sParam < m_iParamCount))
			{
				//It is ok to return the pointer since the caller cannot change this object
				sCol = m_pColumns[sParam];
			}
			else
			{
				throw new RenverelException(RenverelResources.GetString("OutOfRange"));
			}
			return iRetCode;
		}

		/// <summary>
		/// Returns the same array on every call; each successful Next overwrites its contents.
		/// </summary>
		internal byte[] GetRecord()
		{
			return m_pbRecord;
		}

		unsafe internal void * GetConnectionHandle()
		{
			return m_DB2Conn.GetHandle();
		}

		/// <summary>
		/// Returns the result column count stored by the last Execute.
		/// </summary>
		internal short GetColumnCount()
		{
			return (short)m_iParamCount;
		}
		#endregion
	}
}
