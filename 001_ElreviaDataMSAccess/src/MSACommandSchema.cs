/*
 * Turns the native statement's results into the command's managed view, all through the statement
 * handle hstmt. DescribeColumns builds Cols from per-column descriptions, and GetSchema runs a
 * catalog call on the statement and opens a cursor over its result. GetParameter reads output
 * parameters back by their logical type, and SetRenverelTimestampParam packs a date into an
 * unmanaged block held by the parameter. The methods pass back native status codes, with 0 treated
 * as success.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Data.Common;
using Elrevia.Data.Schema;

namespace Elrevia.Data.MSAccess
{
	/// <remarks>
	/// The members of MSACommand that its cursor and the metadata call: fetching, describing the
	/// result columns, the schema rowsets, output parameters and the native error text.
	/// </remarks>
	public unsafe partial class MSACommand
	{
		internal int Next()
		{
			return SetRecord();
		}

		/// <remarks>
		/// Fills Cols from the native column descriptions and maps each to its logical type.
		/// </remarks>
		internal int DescribeColumns()
		{
			int ret = 0;
			Cols = new Column[nResultCols];
			// The loop stops at the first nonzero status, so later entries of Cols stay at their
			// default; for 3 columns with a describe failure on the second, only Cols[0] is filled
			// and that error code is returned.
			for (short i = 0; ret == 0 && i < nResultCols; i++)
			{
				StringBuilder name = new StringBuilder(256);
				StringBuilder table = new StringBuilder(256);
				short nameLen = 0, phyType = 0, subType = 0, length = 0, precision = 0, scale = 0, nullable = 0;
				// Native column numbers start at 1, so index i describes column i + 1, the number
				// also kept in uColNum.
				ret = RenverelMSA.SQLDescribeCol(hstmt, (short)(i + 1), name, 256, &nameLen, &phyType, &subType,
					&length, &precision, &scale, &nullable, table);
				if (ret == 0)
				{
					Column c = new Column();
					c.uColNum = (short)(i + 1);
					c.szColName = name.ToString();
					c.szTblName = table.ToString();
					c.uPhyType = phyType;
					c.uLength = length;
					c.iPrecision = precision;
					c.iScale = scale;
					c.uAttribute = nullable;
					ret = setLogicalType(ref c);
					Cols[i] = c;
				}
			}
			return ret;
		}

		/// <remarks>
		/// Runs the native schema rowset for eType and opens a cursor on it. szObjName is the table
		/// or procedure, szSubName the column or parameter name, iFlags the table kinds.
		/// </remarks>
		internal int GetSchema(MetaDataType eType, string szCatName, string szSchemaName, string szObjName,
			string szSubName, int iFlags, out ISQLCursor SQLCur)
		{
			int ret = 0;
			short cols = 0;
			SQLCur = null;
			// Empty object and sub names reach the native call as null, while catalog and schema
			// names go through unchanged.
			if (szObjName == "")
				szObjName = null;
			if (szSubName == "")
				szSubName = null;
			// Each catalog call sets cols to the column count of its result set, which sizes the
			// cursor; a type not listed leaves ret and cols at 0, so a cursor with no columns is
			// opened.
			switch (eType)
			{
				case MetaDataType.Tables:
					ret = RenverelMSA.SQLGetTables(hstmt, szCatName, szSchemaName, szObjName, iFlags, &cols);
					break;
				case MetaDataType.Columns:
					ret = RenverelMSA.SQLGetColumns(hstmt, szCatName, szSchemaName, szObjName, szSubName, &cols);
					break;
				case MetaDataType.Procedures:
					ret = RenverelMSA.SQLGetProc(hstmt, szCatName, szSchemaName, szObjName, &cols);
					break;
				case MetaDataType.ProcedureColumns:
					ret = RenverelMSA.SQLGetProcColumns(hstmt, szCatName, szSchemaName, szObjName, szSubName, &cols);
					break;
				case MetaDataType.Indices:
					ret = RenverelMSA.SQLGetIndices(hstmt, szCatName, szSchemaName, szObjName, &cols);
					break;
				case MetaDataType.PrimaryKeys:
					ret = RenverelMSA.SQLGetPrimaryKeys(hstmt, szCatName, szSchemaName, szObjName, &cols);
					break;
			}
			if (ret == 0)
				ret = OpenCursor(out SQLCur, cols);
			_cursorClosed = false;
			return ret;
		}

		/// <remarks>
		/// Set timestamp parameter
		/// </remarks>
		internal int SetRenverelTimestampParam(ref Param pParam, object val, int nLen)
		{
			// A null or DBNull value keeps the default timestamp, so the parameter still gets a
			// block of the full struct size.
			RenverelTimeStamp ts = new RenverelTimeStamp();
			if (val != null && val != DBNull.Value)
				ts = new RenverelTimeStamp(Convert.ToDateTime(val));
			pParam.pData = Marshal.AllocHGlobal(sizeof(RenverelTimeStamp));
			pParam.ulLength = (uint)sizeof(RenverelTimeStamp);
			return RenverelMSA.SQLPutTimeStamp(&ts, pParam.pData.ToPointer());
		}

		public int GetErrorMessage(ref StringBuilder ErrorMessage)
		{
			short len = 0;
			// The builder's capacity is passed as the buffer size, so the caller sizes the message
			// through the capacity it supplies.
			return RenverelMSA.SQLGetError(MSAConn.Getdbc(), hstmt, ErrorMessage, ErrorMessage.Capacity, &len);
		}

		/// <remarks>
		/// Reads back an output parameter from the native statement, in the form of its logical
		/// type.
		/// </remarks>
		public int GetParameter(short uParamNumber, short uChildPos, ref object Value, ref bool bIsNull)
		{
			int ret = 0, ind = 0;
			// ParamList is indexed by uParamNumber, but the native calls use the number stored on
			// the entry.
			Param p = (Param)ParamList[uParamNumber];
			short n = p.uParamNumber;
			switch ((RenverelType)p.uLogType)
			{
				case RenverelType.String:
				case RenverelType.Decimal:
				case RenverelType.Guid:
					// The text buffer holds at least 50 characters plus a terminator:
					// lMaxPrecision 10 gives 51, and 200 gives 201.
					StringBuilder sb = new StringBuilder(Math.Max(p.lMaxPrecision, 50) + 1);
					ret = RenverelMSA.SQLCopyParamString(hstmt, n, p.uPhyType, sb, sb.Capacity, &ind);
					if ((RenverelType)p.uLogType == RenverelType.Decimal)
						Value = Decimal.Parse(sb.ToString(), System.Globalization.CultureInfo.InvariantCulture);
					else if ((RenverelType)p.uLogType == RenverelType.Guid)
						Value = ind == -1 ? Guid.Empty : new Guid(sb.ToString());
					else
						Value = sb.ToString();
					break;
				case RenverelType.Int16:
				case RenverelType.Boolean:
					short s = 0;
					ret = RenverelMSA.SQLCopyParamData(hstmt, n, p.uPhyType, &s, 2, &ind);
					Value = (RenverelType)p.uLogType == RenverelType.Boolean ? (object)(s != 0) : s;
					break;
				case RenverelType.Int32:
					int i = 0;
					ret = RenverelMSA.SQLCopyParamData(hstmt, n, p.uPhyType, &i, 4, &ind);
					Value = i;
					break;
				case RenverelType.Int64:
					long l = 0;
					ret = RenverelMSA.SQLCopyParamData(hstmt, n, p.uPhyType, &l, 8, &ind);
					Value = l;
					break;
				case RenverelType.Single:
					float f = 0;
					ret = RenverelMSA.SQLCopyParamData(hstmt, n, p.uPhyType, &f, 4, &ind);
					Value = f;
					break;
				case RenverelType.Double:
					double d = 0;
					ret = RenverelMSA.SQLCopyParamData(hstmt, n, p.uPhyType, &d, 8, &ind);
					Value = d;
					break;
				case RenverelType.DateTime:
				case RenverelType.Date:
					RenverelTimeStamp ts = new RenverelTimeStamp();
					ret = RenverelMSA.SQLCopyParamData(hstmt, n, p.uPhyType, &ts, sizeof(RenverelTimeStamp), &ind);
					// A null date comes back as DateTime.MinValue, with bIsNull telling it apart
					// from a real value.
					Value = ind == -1 ? DateTime.MinValue : ts.ToDateTime();
					break;
				default:
					// Other types are read as bytes into a buffer of at least one byte; a shorter
					// copied length cuts the array, so lMaxPrecision 100 and ind 40 give 40 bytes.
					byte[] buffer = new byte[Math.Max(p.lMaxPrecision, 1)];
					fixed (byte* pb = buffer)
						ret = RenverelMSA.SQLCopyParamData(hstmt, n, p.uPhyType, pb, buffer.Length, &ind);
					if (ind >= 0 && ind < buffer.Length)
						Array.Resize(ref buffer, ind);
					Value = buffer;
					break;
			}
			bIsNull = (ind == -1);
			return ret;
		}
	}
}
