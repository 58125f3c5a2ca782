/*
 * Describes a statement's result columns and lays them out in one record buffer, which it
 * allocates both as unmanaged memory and as a managed byte array. It also writes date and time
 * parameters into unmanaged buffers, runs catalogue queries and opens a cursor through Execute,
 * fetches the native error text, and reads output parameters back by their logical type. The
 * shared state is m_pStmtHandle, m_pColumns, m_pRecord, m_pbRecord, m_dwMaxRecLen and m_hParams.
 * Column offsets are fixed when the statement is described, and the record is laid out from them.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Data.Common;
using Elrevia.Data.Schema;

namespace Elrevia.Data.Db2
{
	/// <summary>
	/// The members of DB2Command that Execute, the cursor and the metadata call: the column
	/// descriptions and the record buffer laid out from them, the date and time parameters, the
	/// catalogue result sets, output parameters and the native error text.
	/// </summary>
	public partial class DB2Command
	{
		/// <summary>
		/// Describes the result columns and lays out the record buffer: per column a four-byte
		/// indicator at uNullOffset, then the value at uOffset, uLength bytes long. Exact numbers
		/// arrive as text, large objects as four-byte locators.
		/// </summary>
		unsafe internal int GetDescribeCols()
		{
			int iRetCode = 0;
			// Running byte offset of the next column's indicator within the record; the final
			// value is the record length.
			uint uOffset = 0;

			m_pColumns = new Column[m_iParamCount];
			// The loop runs m_iParamCount times. After a nonzero return it stops, but the failed
			// column is still built and stored first; the slots after it stay null.
			for (short i = 0; iRetCode == 0 && i < m_iParamCount; i++)
			{
				StringBuilder szName = new StringBuilder(256);
				StringBuilder szTable = new StringBuilder(256);
				short iNameLen = 0, uPhyType = 0, uSubType = 0, uLength = 0, iPrecision = 0, iScale = 0, iNullable = 0;
				// The driver numbers columns from 1, hence i + 1.
				iRetCode = RenverelDB2.SQLDescribeCol(m_pStmtHandle, (short)(i + 1), szName, 256, &iNameLen, &uPhyType,
					&uSubType, &uLength, &iPrecision, &iScale, &iNullable, szTable);
				Column c = new Column();
				c.uColNum = (short)(i + 1);
				c.szColName = szName.ToString();
				c.szTblName = szTable.ToString();
				c.uPhyType = uPhyType;
				c.uLength = uLength;
				c.iPrecision = iPrecision;
				c.iScale = iScale;
				c.uAttribute = iNullable;
				// A reported precision of zero falls back to the length, so precision 0 with
				// length 10 gives a logical precision of 10.
				c.iLogPrecision = (iPrecision != 0) ? iPrecision : uLength;
				c.iLogScale = iScale;
				c.uLogSubType = (short)RenverelSubType.NotSet;
				switch (uPhyType)
				{
					case DB2Types.fldDB2CHAR:
					case DB2Types.fldDB2GRAPHIC:
						// For strings this bound length is replaced below by the UTF-8 size;
						// uLogLength keeps uLength + 1.
						SetLogical(c, RenverelType.String, "CHAR", uLength + 1);
						c.uLogSubType = (short)RenverelSubType.FixedChar;
						break;
					case DB2Types.fldDB2VARCHAR:
					case DB2Types.fldDB2LONGVARCHAR:
					case DB2Types.fldDB2VARGRAPHIC:
					case DB2Types.fldDB2LONGVARGRAPHIC:
						SetLogical(c, RenverelType.String, "VARCHAR", uLength + 1);
						break;
					case DB2Types.fldDB2SMALLINT:
					case DB2Types.fldDB2TINYINT:
					case DB2Types.fldDB2BIT:
						SetLogical(c, RenverelType.Int16, "SMALLINT", 8);
						break;
					case DB2Types.fldDB2INTEGER:
						SetLogical(c, RenverelType.Int32, "INTEGER", 13);
						break;
					case DB2Types.fldDB2BIGINT:
						SetLogical(c, RenverelType.Int64, "BIGINT", 22);
						break;
					case DB2Types.fldDB2DECIMAL:
					case DB2Types.fldDB2NUMERIC:
						// DECIMAL(10,2), for example, takes 10 + 3 = 13 bytes.
						SetLogical(c, RenverelType.Decimal, "DECIMAL", c.iLogPrecision + 3);
						break;
					case DB2Types.fldDB2REAL:
						SetLogical(c, RenverelType.Single, "REAL", 4);
						break;
					case DB2Types.fldDB2FLOAT:
					case DB2Types.fldDB2DOUBLE:
						SetLogical(c, RenverelType.Double, "DOUBLE", 8);
						break;
					case DB2Types.fldDB2DATE:
						SetLogical(c, RenverelType.Date, "DATE", 6);
						break;
					case DB2Types.fldDB2TIME:
						SetLogical(c, RenverelType.Time, "TIME", 6);
						break;
					case DB2Types.fldDB2TIMESTAMP:
						SetLogical(c, RenverelType.DateTime, "TIMESTAMP", sizeof(RenverelTimeStamp));
						break;
					case DB2Types.fldDB2BINARY:
					case DB2Types.fldDB2VARBINARY:
						SetLogical(c, RenverelType.VarBytes, "VARCHAR () FOR BIT DATA", uLength);
						break;
					case DB2Types.fldDB2BLOB:
					case DB2Types.fldDB2LONGVARBINARY:
						// The record keeps only a four-byte locator; GetBlobSize in the cursor
						// asks the connection for the real size.
						SetLogical(c, RenverelType.Blob, "BLOB", 4);
						c.uLogSubType = (short)RenverelType.stBinary;
						break;
					case DB2Types.fldDB2CLOB:
					case DB2Types.fldDB2DBCLOB:
						SetLogical(c, RenverelType.Blob, "CLOB", 4);
						c.uLogSubType = (short)RenverelType.BlobText;
						break;
					default:
						// The throw leaves m_pColumns already replaced by the new, partly filled
						// array, while the old record buffer stays allocated.
						throw new RenverelException(RenverelResources.GetString("InvalidFieldType"));
				}
				if (c.uLogType == (short)RenverelType.String) // the buffer takes UTF-8's bytes, up to four a character
					c.uLength = (short)Math.Min(uLength * 4 + 1, short.MaxValue);
				c.uNullOffset = uOffset;
				c.uOffset = uOffset + 4;
				// Rounds the next offset up to a multiple of 8. An INTEGER first column has its
				// indicator at 0 and its value at 4 with 13 bytes, so (4 + 13 + 7) & ~7 = 24.
				uOffset = (uint)((c.uOffset + c.uLength + 7) & ~7);
				m_pColumns[i] = c;
			}
			// The old buffer is freed so that describing again does not leak it.
			if (m_pRecord != IntPtr.Zero)
				Marshal.FreeHGlobal(m_pRecord);
			m_dwMaxRecLen = uOffset;
			// The Max gives a one-byte block when there are no columns; the managed array may be
			// empty.
			m_pRecord = Marshal.AllocHGlobal((int)Math.Max(m_dwMaxRecLen, 1));
			m_pbRecord = new byte[m_dwMaxRecLen];
			return iRetCode;
		}

		/// <summary>
		/// Sets the logical type and the bound length; large objects report no length of their own.
		/// </summary>
		private static void SetLogical(Column c, RenverelType eType, string szTypeName, int iLength)
		{
			c.uLogType = (short)eType;
			c.szColTypeName = szTypeName;
			c.uLength = (short)iLength;
			c.uLogLength = (eType == RenverelType.Blob) ? 0 : (uint)iLength;
		}

		unsafe internal int ConvTimestamp(ref Param sdP, object Value, int Length)
		{
			RenverelTimeStamp ts = TimeStampOf(Value);
			// The parameter keeps the unmanaged buffer in pData; the native call fills it from ts.
			sdP.pData = Marshal.AllocHGlobal(sizeof(RenverelTimeStamp));
			sdP.ulLength = (uint)sizeof(RenverelTimeStamp);
			return RenverelDB2.SQLPutTimeStamp(&ts, sdP.pData.ToPointer());
		}

		unsafe internal int ConvDate(ref Param sdP, object Value, int Length)
		{
			RenverelTimeStamp ts = TimeStampOf(Value);
			// Dates and times use six-byte buffers, the same size GetDescribeCols reserves for
			// DATE and TIME columns.
			sdP.pData = Marshal.AllocHGlobal(6);
			sdP.ulLength = 6;
			return RenverelDB2.SQLPutDate(&ts, sdP.pData.ToPointer());
		}

		unsafe internal int ConvTime(ref Param sdP, object Value, int Length)
		{
			RenverelTimeStamp ts = TimeStampOf(Value);
			sdP.pData = Marshal.AllocHGlobal(6);
			sdP.ulLength = 6;
			return RenverelDB2.SQLPutTime(&ts, sdP.pData.ToPointer());
		}

		private static RenverelTimeStamp TimeStampOf(object Value)
		{
			// A TimeSpan becomes a time on the first day of DateTime.MinValue, so 13:30 becomes
			// 0001-01-01 13:30.
			if (Value is TimeSpan)
				return new RenverelTimeStamp(DateTime.MinValue + (TimeSpan)Value);
			// Other values go through Convert.ToDateTime, which throws for ones it cannot convert.
			// Null and DBNull give a default timestamp.
			if ((Value != null) && (Value != DBNull.Value))
				return new RenverelTimeStamp(Convert.ToDateTime(Value));
			return new RenverelTimeStamp();
		}

		/// <summary>
		/// Runs the catalogue result set for eType and opens a cursor over it. szName is the table
		/// or procedure, szSubName the column or parameter name, iFlags the table kinds.
		/// </summary>
		unsafe internal int GetSchema(MetaDataType eType, string szCatalog, string szSchema, string szName,
			string szSubName, int iFlags, out ISQLCursor SQLCur)
		{
			int iRetCode = 0;
			short nCols = 0;
			SQLCur = null;
			// Empty names are passed as null. szCatalog is passed unchanged.
			if (szName == "") szName = null;
			if (szSubName == "") szSubName = null;
			if (szSchema == "") szSchema = null;
			// An eType not listed leaves iRetCode 0 and nCols 0, so Execute still runs with no
			// columns.
			switch (eType)
			{
				case MetaDataType.Tables:
					iRetCode = RenverelDB2.SQLGetTables(m_pStmtHandle, szCatalog, szSchema, szName, iFlags, &nCols); break;
				case MetaDataType.Columns:
					iRetCode = RenverelDB2.SQLGetColumns(m_pStmtHandle, szCatalog, szSchema, szName, szSubName, &nCols); break;
				case MetaDataType.Procedures:
					iRetCode = RenverelDB2.SQLGetProc(m_pStmtHandle, szCatalog, szSchema, szName, &nCols); break;
				case MetaDataType.ProcedureColumns:
					iRetCode = RenverelDB2.SQLGetProcColumns(m_pStmtHandle, szCatalog, szSchema, szName, szSubName, &nCols); break;
				case MetaDataType.Indices:
					iRetCode = RenverelDB2.SQLGetIndices(m_pStmtHandle, szCatalog, szSchema, szName, &nCols); break;
				case MetaDataType.PrimaryKeys:
					iRetCode = RenverelDB2.SQLGetPrimaryKeys(m_pStmtHandle, szCatalog, szSchema, szName, &nCols); break;
			}
			// The cursor is opened only on success. Otherwise SQLCur stays null and the driver's
			// code is returned.
			if (iRetCode == (int)RenverelDB2.returnCode.SQL_SUCCESS)
				iRetCode = Execute(out SQLCur, nCols);
			return iRetCode;
		}

		unsafe public int GetErrorMessage(ref StringBuilder ErrorMessage)
		{
			short len = 0;
			// The builder's Capacity bounds the text, so the caller must size the builder before
			// calling.
			return RenverelDB2.SQLGetError(m_DB2Conn.GetHandle(), m_pStmtHandle, ErrorMessage, ErrorMessage.Capacity, &len);
		}

		/// <summary>
		/// Reads an output parameter back from its buffer, which the driver filled at execute
		/// time in the layout the parameter was bound with.
		/// </summary>
		unsafe public int GetParameter(short uParamNumber, short uChildPos, ref object Value, ref bool bIsNull)
		{
			int iRetCode = 0;
			Param p = (Param)m_hParams[uParamNumber];
			// A parameter without a buffer is reported as NULL and Value is left as it was.
			bIsNull = (p.pData == IntPtr.Zero);
			if (bIsNull)
				return iRetCode;
			RenverelTimeStamp ts = new RenverelTimeStamp();
			switch ((RenverelType)p.uLogType)
			{
				case RenverelType.String:
					Value = Marshal.PtrToStringAnsi(p.pData);
					break;
				case RenverelType.Decimal:
					// Decimals come back as text. Invariant culture makes '.' the separator
					// whatever the current locale.
					Value = Decimal.Parse(Marshal.PtrToStringAnsi(p.pData), System.Globalization.CultureInfo.InvariantCulture);
					break;
				case RenverelType.Int16:
					Value = Marshal.ReadInt16(p.pData);
					break;
				case RenverelType.Int32:
					Value = Marshal.ReadInt32(p.pData);
					break;
				case RenverelType.Single:
					Value = *(float*)p.pData.ToPointer();
					break;
				case RenverelType.Int64:
					Value = Marshal.ReadInt64(p.pData);
					break;
				case RenverelType.Double:
					Value = *(double*)p.pData.ToPointer();
					break;
				case RenverelType.DateTime:
					// Value is assigned from ts even when the conversion returns a nonzero code.
					iRetCode = RenverelDB2.SQLGetTimeStamp(p.pData.ToPointer(), &ts);
					Value = ts.ToDateTime();
					break;
				case RenverelType.Date:
					iRetCode = RenverelDB2.SQLGetDate(p.pData.ToPointer(), &ts);
					Value = ts.ToDateTime();
					break;
				case RenverelType.Time:
					iRetCode = RenverelDB2.SQLGetTime(p.pData.ToPointer(), &ts);
					Value = ts.ToDateTime();
					break;
				default:
					// Every remaining type is read as length-prefixed bytes: blobs carry a
					// four-byte length, others a two-byte one. A two-byte prefix of 5 copies bytes
					// 2 through 6.
					int iPrefix = ((RenverelType)p.uLogType == RenverelType.Blob) ? 4 : 2;
					int iLen = (iPrefix == 4) ? Marshal.ReadInt32(p.pData) : Marshal.ReadInt16(p.pData);
					byte[] data = new byte[iLen];
					Marshal.Copy((IntPtr)((byte*)p.pData.ToPointer() + iPrefix), data, 0, iLen);
					Value = data;
					break;
			}
			return iRetCode;
		}
	}
}
