/*
 * Wraps one native SQL Server statement handle for the driver layer: MSSConnection.GetSQLCommand
 * creates it and sets BlobSize, then callers prepare SQL, load parameters with SetParameter, run
 * Execute and read results through the MSSCursor that OpenCursor returns. Parameter values live in
 * unmanaged buffers held in ParamList from SetParameter until the next parameter set begins, and
 * Execute binds them to the statement just before running it. Column descriptions are built once
 * per result set by DescribeColumns and shared with the cursor through a, e and h. Close ends the
 * current cursor but keeps the statement for reuse, while Release frees the statement itself.
 */
using System;
using System.Collections;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Data.Common;
using Elrevia.Data.Schema;

namespace Elrevia.Data.MSSQL
{
	/// <remarks>
	/// The SQL Server driver's command, in the shape of the Access driver's: it owns one native
	/// statement, its parameter buffers and its result column descriptions. MSSCursor reaches the
	/// columns through a, the next row through e and the column count through h.
	/// </remarks>
	public unsafe class MSSCommand : ISQLCommand
	{
		/// <summary>
		/// Indicator marking a parameter as null; GetParameter also treats -1 from the driver as
		/// null.
		/// </summary>
		private const short NullIndicator = -1;
		/// <summary>
		/// Option codes for SQLSetStatementOption: the blob-parameter flag that SetParameter sets
		/// for Blob values, the procedure flag that PrepareProc sets, and the size that BlobSize
		/// sets.
		/// </summary>
		private const int StmtOptBlobParam = 0;
		private const int StmtOptIsProcedure = 19;
		private const int StmtOptBlobSize = 36;

		/// <summary>
		/// Native statement handle, allocated in the constructor and set to null only after Release
		/// frees it successfully; Release checks it, so a second call does nothing.
		/// </summary>
		private void* hstmt;
		private MSSConnection MSSConn;
		/// <summary>
		/// Column count of the current result set, stored by OpenCursor; DescribeColumns sizes Cols
		/// from it, and a and h read it.
		/// </summary>
		private int nResultCols;
		private Column[] Cols;
		/// <summary>
		/// Param objects for the current parameter set, in the order SetParameter added them;
		/// GetParameter indexes this list by the caller's zero-based number.
		/// </summary>
		private ArrayList ParamList = new ArrayList();
		/// <summary>
		/// Running total of 8 + ulLength per parameter. Each parameter's uNullOffset is the total
		/// before it was added, and Execute passes the final total with every binding. For example,
		/// lengths 4 and 11 give offsets 0 and 12 and a total of 31.
		/// </summary>
		private uint ulParamBufferLen;
		private int _blobSize;
		/// <summary>
		/// Keeps Close from freeing the cursor twice.
		/// </summary>
		private bool _cursorClosed;
		/// <summary>
		/// Tells SetParameter whether a previous run's cursor must be closed before a new parameter
		/// set is loaded.
		/// </summary>
		private bool _executed;

		/// <summary>
		/// Allocates the statement on the connection's handle; unlike the other methods, a failure
		/// here throws instead of returning a code.
		/// </summary>
		public MSSCommand(MSSConnection MSSConn)
		{
			int ret;
			this.MSSConn = MSSConn;
			// The field's address is pinned while the native call writes the new handle into it.
			fixed (void** ptr = &hstmt)
				ret = RenverelMSS.SQLGetStatement(MSSConn.Getdbc(), ptr);
			if (ret != ResultCodes.Success)
				throw new RenverelException(RenverelResources.GetString("CommandFailed"));
		}

		public int BlobSize
		{
			get { return _blobSize; }
			// The setter passes the value straight to the native statement as well as storing it;
			// the getter returns only the stored copy.
			set
			{
				_blobSize = value;
				RenverelMSS.SQLSetStatementOption(hstmt, StmtOptBlobSize, _blobSize);
			}
		}

		#region "ISQLCommand methods"
		public int Prepare(string szSQL, short iParamCount)
		{
			return RenverelMSS.SQLPrepare(hstmt, szSQL, iParamCount);
		}

		public int PrepareProc(string szSQL, short iParamCount)
		{
			// The statement is marked as a procedure only after a successful prepare; a failed
			// prepare returns its code with the option left unset.
			int ret = RenverelMSS.SQLPrepare(hstmt, szSQL, iParamCount);
			if (ret == ResultCodes.Success)
				ret = RenverelMSS.SQLSetStatementOption(hstmt, StmtOptIsProcedure, 1);
			return ret;
		}

		/// <remarks>
		/// Rewrites the procedure name into the call escape, e.g. " { ? = CALL P(?,?)}".
		/// </remarks>
		public int GetStoredProcedureSQL(StringBuilder SQL, ArrayList ParamList)
		{
			// On entry the builder holds only the procedure name; it is read here and then cleared
			// so the call escape can be written in its place.
			string szName = SQL.ToString();
			bool bIsReturn = false;
			StringBuilder args = new StringBuilder();
			SQL.Remove(0, SQL.Length);
			SQL.Append(" {");
			// Only one ReturnValue parameter may come before CALL, and a second one throws. Every
			// other parameter becomes one ? in list order. With no parameters, a name Q becomes "
			// {CALL Q}".
			foreach (RenverelSPParam SPParam in ParamList)
			{
				if (SPParam.Direction == ParameterDirection.ReturnValue)
				{
					if (bIsReturn)
						throw new RenverelException(RenverelResources.GetString("ReturnParamInvalid"));
					bIsReturn = true;
					SQL.Append(" ? = ");
				}
				else
					args.Append(args.Length == 0 ? "?" : ",?");
			}
			SQL.Append("CALL ").Append(szName);
			if (args.Length > 0)
				SQL.Append("(").Append(args.ToString()).Append(")");
			SQL.Append("}");
			return ResultCodes.Success;
		}

		/// <remarks>
		/// Parameter number 0 starts a new set. Each value goes into a native buffer in the layout
		/// of its physical type: text with a terminating zero, numbers as they are, binary data
		/// after a 2-byte length, blobs after a 4-byte length.
		/// </remarks>
		public int SetParameter(short uParamNumber, short uChildPos, ParameterDirection eParamDir, RenverelType uType,
			RenverelType subType, int lMaxPrecision, int lMaxScale, int Length, object Value, bool bIsNull)
		{
			int ret = 0;
			// Number 0 frees the previous set's native buffers and resets the offset total. If the
			// statement has run before, its cursor is closed next, and a failing Close returns its
			// code without adding this parameter.
			if (uParamNumber == 0)
			{
				foreach (Param pOld in ParamList)
					if (pOld.pData != IntPtr.Zero)
						Marshal.FreeHGlobal(pOld.pData);
				ParamList.Clear();
				ulParamBufferLen = 0;
				if (_executed && (ret = Close()) != 0)
					return ret;
			}
			Param p = new Param();
			ParamList.Add(p);
			p.iInd = bIsNull ? NullIndicator : (short)0;
			p.eParamType = eParamDir == ParameterDirection.Output ? RenverelParamType.Output :
				eParamDir == ParameterDirection.InputOutput ? RenverelParamType.InputOutput :
				eParamDir == ParameterDirection.ReturnValue ? RenverelParamType.ReturnValue : RenverelParamType.Input;
			// Native parameter numbers are one-based, but GetParameter still indexes ParamList by
			// the zero-based number.
			p.uParamNumber = (short)(uParamNumber + 1);
			p.uLogType = (short)uType;
			p.uSubType = (short)subType;
			p.lMaxPrecision = lMaxPrecision;
			p.lMaxScale = lMaxScale;
			bool isOutput = p.eParamType != RenverelParamType.Input;
			// A null flag, a null reference or DBNull all leave the buffer at the type's default
			// (empty text, zero or empty bytes); only bIsNull sets the null indicator.
			bool hasValue = !bIsNull && Value != null && Value != DBNull.Value;
			byte[] data = null;
			switch (uType)
			{
				case RenverelType.String:
				case RenverelType.Guid:
				case RenverelType.Decimal:
					p.uPhyType = uType == RenverelType.Guid ? MSSTypes.fldMSSGUID : uType == RenverelType.Decimal ? MSSTypes.fldMSSDECIMAL :
						p.uSubType == (short)RenverelSubType.FixedChar ? MSSTypes.fldMSSCHAR : MSSTypes.fldMSSVARCHAR;
					// A string output parameter's buffer is sized only from its precision, so a
					// precision of 0 is refused; Decimal and Guid outputs get at least 50 bytes.
					if (isOutput && uType == RenverelType.String && lMaxPrecision == 0)
						throw new RenverelException(RenverelResources.GetString("InvalidMaxPrecision"));
					string str = hasValue ? Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture) : "";
					data = Encoding.Default.GetBytes(str);
					p.ulLength = (uint)data.Length;
					// An output buffer takes the largest of the value's length, lMaxPrecision and,
					// for non-strings, 50. For example, an output Decimal holding "1.5" with
					// precision 10 gets ulLength 50. The resize adds one byte for the terminating
					// zero.
					if (isOutput)
						p.ulLength = (uint)Math.Max(data.Length, Math.Max(lMaxPrecision, uType == RenverelType.String ? 0 : 50));
					Array.Resize(ref data, (int)p.ulLength + 1);
					break;
				case RenverelType.Boolean:
				case RenverelType.Int16:
					p.uPhyType = uType == RenverelType.Boolean ? MSSTypes.fldMSSBIT : MSSTypes.fldMSSSMALLINT;
					// Boolean travels as a 2-byte short, matching the short that GetParameter
					// reads back for BIT.
					data = BitConverter.GetBytes(hasValue ? Convert.ToInt16(Value) : (short)0);
					break;
				case RenverelType.Int32:
					p.uPhyType = MSSTypes.fldMSSINTEGER;
					data = BitConverter.GetBytes(hasValue ? Convert.ToInt32(Value) : 0);
					break;
				case RenverelType.Int64:
					p.uPhyType = MSSTypes.fldMSSBIGINT;
					data = BitConverter.GetBytes(hasValue ? Convert.ToInt64(Value) : 0L);
					break;
				case RenverelType.Single:
					p.uPhyType = MSSTypes.fldMSSREAL;
					data = BitConverter.GetBytes(hasValue ? Convert.ToSingle(Value) : 0f);
					break;
				case RenverelType.Double:
					p.uPhyType = MSSTypes.fldMSSDOUBLE;
					data = BitConverter.GetBytes(hasValue ? Convert.ToDouble(Value) : 0d);
					break;
				case RenverelType.Date:
				case RenverelType.Time:
				case RenverelType.DateTime:
					p.uPhyType = MSSTypes.fldMSSDATETIME;
					// Date, Time and DateTime are all sent as DATETIME; the native call packs the
					// timestamp into the buffer, and its result becomes the return code.
					RenverelTimeStamp ts = hasValue ? new RenverelTimeStamp(Convert.ToDateTime(Value)) : new RenverelTimeStamp();
					data = new byte[sizeof(RenverelTimeStamp)];
					fixed (byte* pd = data)
						ret = RenverelMSS.SQLPutTimeStamp(&ts, pd);
					break;
				case RenverelType.Bytes:
				case RenverelType.VarBytes:
				case RenverelType.Binary:
				case RenverelType.VarBinary:
				case RenverelType.Blob:
					bool isBlob = uType == RenverelType.Blob;
					p.uPhyType = !isBlob ? MSSTypes.fldMSSVARBINARY : p.uSubType == (short)RenverelSubType.Memo ? MSSTypes.fldMSSTEXT : MSSTypes.fldMSSIMAGE;
					// Byte arrays go as they are, and char arrays and strings are encoded with the
					// system default encoding; any other value type throws.
					byte[] bytes = !hasValue ? new byte[0] : Value is byte[] ? (byte[])Value :
						Value is char[] ? Encoding.Default.GetBytes((char[])Value) :
						Value is string ? Encoding.Default.GetBytes((string)Value) : null;
					if (bytes == null)
						throw new RenverelException(RenverelResources.GetString("InvalidBlobData"));
					// Blob data gets a 4-byte length prefix and other binary data a 2-byte one.
					// For example, 5 input bytes for a VarBinary make a 7-byte buffer that starts
					// with the short 5. Output buffers are widened to lMaxPrecision, but the
					// prefix still holds the actual value length.
					int prefix = isBlob ? 4 : 2;
					data = new byte[prefix + (isOutput ? Math.Max(bytes.Length, lMaxPrecision) : bytes.Length)];
					Array.Copy(isBlob ? BitConverter.GetBytes(bytes.Length) : BitConverter.GetBytes((short)bytes.Length), data, prefix);
					Array.Copy(bytes, 0, data, prefix, bytes.Length);
					if (isBlob && ret == 0)
						ret = RenverelMSS.SQLSetStatementOption(hstmt, StmtOptBlobParam, 1);
					break;
				default:
					throw new RenverelException(RenverelResources.GetString("InvalidRenverelType"));
			}
			// Only String, Guid and Decimal set ulLength above; every other type takes the size of
			// its buffer, including any length prefix.
			if (p.ulLength == 0)
				p.ulLength = (uint)data.Length;
			// Native memory is allocated only for inputs that have a value and for outputs;
			// otherwise pData stays zero, and Execute binds a null data pointer.
			if (hasValue || isOutput)
			{
				p.pData = Marshal.AllocHGlobal(data.Length);
				Marshal.Copy(data, 0, p.pData, data.Length);
			}
			p.uNullOffset = ulParamBufferLen;
			ulParamBufferLen += 8 + p.ulLength;
			return ret;
		}

		/// <summary>
		/// Binds every parameter in list order and returns at the first failing binding without
		/// executing. After a successful run, OpenCursor builds the cursor. Both flags are set even
		/// when execution fails, so the next Close and the next parameter set still reach the
		/// driver.
		/// </summary>
		public int Execute(out ISQLCursor SQLCur, ref short nResultCols)
		{
			int ret = 0;
			SQLCur = null;
			foreach (Param p in ParamList)
			{
				// Pins the indicator field while its address is handed to the native binding.
				fixed (short* pInd = &p.iInd)
					ret = RenverelMSS.SQLSetParameter(hstmt, p.uParamNumber, null, p.uPhyType, p.uSubType, p.lMaxPrecision,
						(short)p.lMaxScale, p.ulLength, p.uNullOffset, ulParamBufferLen, p.pData.ToPointer(), pInd, (int)p.eParamType);
				if (ret != 0)
					return ret;
			}
			fixed (short* ptr = &nResultCols)
				ret = RenverelMSS.SQLExecute(hstmt, ptr);
			if (ret == ResultCodes.Success)
				ret = OpenCursor(out SQLCur, nResultCols);
			_cursorClosed = false;
			_executed = true;
			return ret;
		}

		public int GetRowsAffected(ref int lRowsAffected)
		{
			fixed (int* ptr = &lRowsAffected)
				return RenverelMSS.SQLRowsAffected(hstmt, ptr);
		}

		/// <summary>
		/// Reports errors for this statement on its connection; the builder's capacity bounds the
		/// text copied in.
		/// </summary>
		public int GetErrorMessage(ref StringBuilder ErrorMessage)
		{
			short len = 0;
			return RenverelMSS.SQLGetError(MSSConn.Getdbc(), hstmt, ErrorMessage, ErrorMessage.Capacity, &len);
		}

		/// <remarks>
		/// Closes the open cursor but keeps the statement.
		/// </remarks>
		public int Close()
		{
			int ret = 0;
			if (!_cursorClosed)
			{
				ret = RenverelMSS.SQLFreeStatement(hstmt, 0);
				_cursorClosed = true;
			}
			return ret;
		}

		/// <summary>
		/// Closes the cursor first and frees the statement only if that succeeded. hstmt is cleared
		/// only on success, so a failed Release can be called again.
		/// </summary>
		public int Release()
		{
			int ret = 0;
			if (hstmt != null)
			{
				ret = Close();
				if (ret == 0)
					ret = RenverelMSS.SQLFreeStatement(hstmt, 1);
				if (ret == 0)
					hstmt = null;
			}
			return ret;
		}

		/// <remarks>
		/// Reads back an output parameter in the form of its logical type.
		/// </remarks>
		public int GetParameter(short uParamNumber, short uChildPos, ref object Value, ref bool bIsNull)
		{
			// uParamNumber is the zero-based ParamList index here, while the native calls receive
			// the stored p.uParamNumber, which is one higher.
			int ret, ind = 0;
			Param p = (Param)ParamList[uParamNumber];
			RenverelType type = (RenverelType)p.uLogType;
			if (type == RenverelType.String || type == RenverelType.Decimal || type == RenverelType.Guid)
			{
				StringBuilder sb = new StringBuilder((int)p.ulLength + 1);
				ret = RenverelMSS.SQLCopyParamString(hstmt, p.uParamNumber, p.uPhyType, sb, sb.Capacity, &ind);
				// A null text output still yields a string, while a null Decimal or Guid yields a
				// null Value; Decimal text is parsed with the invariant culture, matching how
				// SetParameter wrote it.
				Value = type == RenverelType.String ? (object)sb.ToString() : ind == -1 ? null :
					type == RenverelType.Guid ? (object)new Guid(sb.ToString()) :
					Decimal.Parse(sb.ToString(), System.Globalization.CultureInfo.InvariantCulture);
			}
			else
			{
				// Gives the fixed-size reads below at least 16 bytes even when ulLength is
				// smaller; the copy itself still asks for only ulLength.
				byte[] buffer = new byte[Math.Max(p.ulLength, 16)];
				fixed (byte* pb = buffer)
				{
					ret = RenverelMSS.SQLCopyParamData(hstmt, p.uParamNumber, p.uPhyType, pb, (int)p.ulLength, &ind);
					switch (type)
					{
						case RenverelType.Boolean: Value = *(short*)pb != 0; break;
						case RenverelType.Int16: Value = *(short*)pb; break;
						case RenverelType.Int32: Value = *(int*)pb; break;
						case RenverelType.Int64: Value = *(long*)pb; break;
						case RenverelType.Single: Value = *(float*)pb; break;
						case RenverelType.Double: Value = *(double*)pb; break;
						case RenverelType.Date:
						case RenverelType.Time:
						case RenverelType.DateTime: Value = (*(RenverelTimeStamp*)pb).ToDateTime(); break;
						default:
							// For binary results the indicator is taken as the byte count. The
							// buffer is cut to that count when it is within range and left whole
							// otherwise, for example at -1 for null.
							if (ind >= 0 && ind < buffer.Length)
								Array.Resize(ref buffer, ind);
							Value = buffer;
							break;
					}
				}
			}
			// The null flag comes from the indicator for every type, independently of what Value
			// was decoded to.
			bIsNull = (ind == -1);
			return ret;
		}
		#endregion

		#region "Cursor related internal methods"
		/// <summary>
		/// A cursor is returned in every case; columns are described only when there are some.
		/// </summary>
		internal int OpenCursor(out ISQLCursor SQLCur, short nResultCols)
		{
			int ret = 0;
			// Stored before the cursor is created, so the cursor sees the new count through h.
			this.nResultCols = nResultCols;
			SQLCur = new MSSCursor(this);
			if (nResultCols > 0)
				ret = DescribeColumns();
			return ret;
		}

		internal int DescribeColumns()
		{
			int ret = 0;
			// Describes columns one by one, numbering them from 1 for the driver, and stops at the
			// first failure. The failing column is still stored, and later slots stay null, which
			// a then returns.
			Cols = new Column[nResultCols];
			for (short i = 0; ret == 0 && i < nResultCols; i++)
			{
				StringBuilder name = new StringBuilder(256);
				StringBuilder table = new StringBuilder(256);
				Column c = new Column();
				short nameLen = 0, phyType = 0, subType = 0, length = 0, precision = 0, scale = 0, nullable = 0;
				ret = RenverelMSS.SQLDescribeCol(hstmt, (short)(i + 1), name, 256, &nameLen, &phyType, &subType,
					&length, &precision, &scale, &nullable, table);
				c.uPhyType = phyType;
				c.uLength = length;
				c.iPrecision = precision;
				c.iScale = scale;
				c.iNullable = nullable;
				c.uColNum = (short)(i + 1);
				c.szColName = name.ToString();
				c.szTblName = table.ToString();
				if (ret == 0)
					ret = setLogicalType(c);
				// Binds each column with its physical type and length but with no buffer pointer.
				if (ret == 0)
					ret = RenverelMSS.SQLBindCol(hstmt, c.uColNum, c.uPhyType, null, c.uLength, null);
				Cols[i] = c;
			}
			return ret;
		}

		/// <summary>
		/// Maps the physical type to the logical one; uLogLength is the room a value needs.
		/// </summary>
		internal int setLogicalType(Column c)
		{
			// Defaults come from the physical description, and Set then overwrites the type, type
			// name and room. Text and decimal columns reserve one extra byte for the terminator,
			// so a VARCHAR of length 20 gets uLogLength 21, and blobs get 0. An unmapped physical
			// type returns an error.
			c.iLogPrecision = c.uLength;
			c.iLogScale = c.iScale;
			c.uLogLength = (uint)c.uLength;
			c.uLogSubType = (short)RenverelSubType.NotSet;
			switch (c.uPhyType)
			{
				case MSSTypes.fldMSSSMALLINT:
				case MSSTypes.fldMSSTINYINT: Set(c, RenverelType.Int16, "SMALLINT", 2); break;
				case MSSTypes.fldMSSINTEGER: Set(c, RenverelType.Int32, "INT", 4); break;
				case MSSTypes.fldMSSBIGINT: Set(c, RenverelType.Int64, "BIGINT", 8); break;
				case MSSTypes.fldMSSREAL: Set(c, RenverelType.Single, "REAL", 4); break;
				case MSSTypes.fldMSSFLOAT:
				case MSSTypes.fldMSSDOUBLE: Set(c, RenverelType.Double, "FLOAT", 8); break;
				case MSSTypes.fldMSSBIT: Set(c, RenverelType.Boolean, "BIT", 2); break;
				case MSSTypes.fldMSSCHAR:
				case MSSTypes.fldMSSNCHAR:
					Set(c, RenverelType.String, "CHAR", c.uLength + 1);
					c.uLogSubType = (short)RenverelSubType.FixedChar;
					break;
				case MSSTypes.fldMSSVARCHAR:
				case MSSTypes.fldMSSNVARCHAR: Set(c, RenverelType.String, "VARCHAR", c.uLength + 1); break;
				case MSSTypes.fldMSSNUMERIC:
				case MSSTypes.fldMSSDECIMAL:
				case MSSTypes.fldMSSMONEY:
					Set(c, RenverelType.Decimal, "DECIMAL", c.uLength + 1);
					// Decimal precision comes from the described precision rather than the length.
					c.iLogPrecision = c.iPrecision;
					break;
				case MSSTypes.fldMSSDATE: Set(c, RenverelType.Date, "DATE", sizeof(RenverelTimeStamp)); break;
				case MSSTypes.fldMSSTIME: Set(c, RenverelType.Time, "TIME", sizeof(RenverelTimeStamp)); break;
				case MSSTypes.fldMSSDATETIME: Set(c, RenverelType.DateTime, "DATETIME", sizeof(RenverelTimeStamp)); break;
				case MSSTypes.fldMSSGUID: Set(c, RenverelType.Guid, "UNIQUEIDENTIFIER", 39); break;
				case MSSTypes.fldMSSBINARY:
				case MSSTypes.fldMSSVARBINARY:
				case MSSTypes.fldMSSVARIANT: Set(c, RenverelType.VarBytes, "VARBINARY", c.uLength); break;
				case MSSTypes.fldMSSIMAGE:
					Set(c, RenverelType.Blob, "IMAGE", 0);
					c.uLogSubType = (short)RenverelSubType.Binary;
					break;
				case MSSTypes.fldMSSTEXT:
				case MSSTypes.fldMSSNTEXT:
					Set(c, RenverelType.Blob, c.uPhyType == MSSTypes.fldMSSTEXT ? "TEXT" : "NTEXT", 0);
					c.uLogSubType = (short)RenverelSubType.Memo;
					break;
				default:
					return ResultCodes.Error;
			}
			return ResultCodes.Success;
		}

		private static void Set(Column c, RenverelType type, string name, int length)
		{
			c.uLogType = (short)type;
			c.szColTypeName = name;
			c.uLogLength = (uint)length;
		}

		/// <remarks>
		/// Runs the native schema rowset for eType and opens a cursor on it.
		/// </remarks>
		internal int GetSchema(MetaDataType eType, string szCatName, string szSchemaName, string szObjName,
			string szSubName, int iFlags, out ISQLCursor SQLCur)
		{
			// Empty object and sub-object names become null before the native call, while catalog
			// and schema pass unchanged. An eType not listed leaves ret and cols at 0, so an empty
			// cursor is still returned.
			int ret = 0;
			short cols = 0;
			SQLCur = null;
			if (szObjName == "") szObjName = null;
			if (szSubName == "") szSubName = null;
			switch (eType)
			{
				case MetaDataType.Tables:
					ret = RenverelMSS.SQLGetTables(hstmt, szCatName, szSchemaName, szObjName, iFlags, &cols); break;
				case MetaDataType.Columns:
					ret = RenverelMSS.SQLGetColumns(hstmt, szCatName, szSchemaName, szObjName, szSubName, &cols); break;
				case MetaDataType.Procedures:
					ret = RenverelMSS.SQLGetProc(hstmt, szCatName, szSchemaName, szObjName, &cols); break;
				case MetaDataType.ProcedureColumns:
					ret = RenverelMSS.SQLGetProcColumns(hstmt, szCatName, szSchemaName, szObjName, szSubName, &cols); break;
				case MetaDataType.Indices:
					ret = RenverelMSS.SQLGetIndices(hstmt, szCatName, szSchemaName, szObjName, &cols); break;
				case MetaDataType.PrimaryKeys:
					ret = RenverelMSS.SQLGetPrimaryKeys(hstmt, szCatName, szSchemaName, szObjName, &cols); break;
			}
			if (ret == 0)
				ret = OpenCursor(out SQLCur, cols);
			_cursorClosed = false;
			return ret;
		}

		/// <summary>
		/// Moves to the next result set. A cursor is created only when the move succeeds and the
		/// set has columns, so SQLCur stays null for a set with no columns.
		/// </summary>
		public int GetNextCursor(out ISQLCursor SQLCur, ref short nResultCols)
		{
			int ret;
			SQLCur = null;
			fixed (short* ptr = &nResultCols)
				ret = RenverelMSS.SQLGetNextCursor(hstmt, ptr);
			if (ret == ResultCodes.Success && nResultCols > 0)
				ret = OpenCursor(out SQLCur, nResultCols);
			return ret;
		}

		/// <summary>
		/// The column at index i, or null when i is out of range.
		/// </summary>
		internal int a(short i, out Column c)
		{
			// Cols is filled only by DescribeColumns; with 0 columns every index gives null.
			c = (i >= 0 && i < nResultCols) ? Cols[i] : null;
			return ResultCodes.Success;
		}

		/// <summary>
		/// Fetches the next row.
		/// </summary>
		internal int e()
		{
			return RenverelMSS.SQLGetRecord(hstmt);
		}

		internal short h()
		{
			return (short)nResultCols;
		}

		/// <summary>
		/// Returns the raw statement handle, which is null after a successful Release.
		/// </summary>
		internal void* GetHandle()
		{
			return hstmt;
		}
		#endregion
	}
}
