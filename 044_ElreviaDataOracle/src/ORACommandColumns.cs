using System;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Data.Common;

namespace Elrevia.Data.Oracle
{
  public partial class ORACommand
  {
    /// <summary>
    /// Describes the result columns and lays out the row buffer from them: per column a 4-byte
    /// indicator at uNullOffset, then the value at uOffset, uLength bytes long, so that BindCols can
    /// bind each column into rcBufPtr and GetRecord can copy rowSize bytes into recordBlock.
    /// </summary>
    unsafe internal int GetResultCols()
    {
      int iRet = RenverelORA.RENVEREL_SUCCESS;
      uint uOffset = 0;

      Columns = new Column[iResultCols];
      for (short i = 0; (iRet == RenverelORA.RENVEREL_SUCCESS) && (i < iResultCols); i++)
      {
	StringBuilder szName = new StringBuilder(256);
	StringBuilder szTable = new StringBuilder(256);
	short iNameLen = 0, uPhyType = 0, uSubType = 0, uLength = 0, iPrecision = 0, iScale = 0, iNullable = 0;
	iRet = RenverelORA.SQLDescribeCol(hstmt, (short)(i + 1), szName, 256, &iNameLen, &uPhyType, &uSubType,
	  &uLength, &iPrecision, &iScale, &iNullable, szTable);
	Column col = new Column();
	col.uColNum = (short)(i + 1);
	col.szColName = szName.ToString();
	col.szTblName = szTable.ToString();
	col.uPhyType = uPhyType;
	col.uLength = uLength;
	col.iPrecision = iPrecision;
	col.iScale = iScale;
	col.uAttribute = iNullable;
	if (iRet == RenverelORA.RENVEREL_SUCCESS)
	  iRet = AssignColumnString(ref col);
	if (col.uLogType == (short)RenverelType.String) // the buffer takes UTF-8's bytes, up to four a character
	  col.uLength = (short)Math.Min(uLength * 4 + 1, short.MaxValue);
	col.uNullOffset = uOffset;
	col.uOffset = uOffset + 4;
	uOffset = (uint)((col.uOffset + col.uLength + 7) & ~7);
	Columns[i] = col;
      }
      if (rcBufPtr != IntPtr.Zero)
	Marshal.FreeHGlobal(rcBufPtr);
      rowSize = uOffset;
      rcBufPtr = Marshal.AllocHGlobal((int)Math.Max(rowSize, 1));
      recordBlock = new byte[rowSize];
      return iRet;
    }

    unsafe public int GetErrorMessage(ref StringBuilder ErrorMessage)
    {
      short len = 0;
      return RenverelORA.SQLGetError(ORAConnObj.GetHandle(), hstmt, ErrorMessage, ErrorMessage.Capacity, &len);
    }

    /// <summary>
    /// Reads an output parameter back from its buffer, in the layout it was bound with: numbers
    /// as text, dates in the 7-byte form, RAW after a 2-byte length, LOBs after a 4-byte length.
    /// </summary>
    unsafe public int GetParameter(short uParamNumber, short uChildPos, ref object Value, ref bool bIsNull)
    {
      int iRet = RenverelORA.RENVEREL_SUCCESS;
      Param parm = (Param)paramList[uParamNumber];
      bIsNull = (parm.pData == IntPtr.Zero);
      if (bIsNull)
	return iRet;
      byte* pData = (byte*)parm.pData.ToPointer();
      // A NULL comes back as an empty buffer: no digits, no date.
      bIsNull = (pData[0] == 0) && ((RenverelType)parm.uLogType != RenverelType.String);
      if (bIsNull)
	return iRet;
      switch ((RenverelType)parm.uLogType)
      {
	case RenverelType.String:
	  Value = Marshal.PtrToStringAnsi(parm.pData);
	  break;
	case RenverelType.Int16:
	  Value = Convert.ToInt16(Marshal.PtrToStringAnsi(parm.pData));
	  break;
	case RenverelType.Int32:
	  Value = Convert.ToInt32(Marshal.PtrToStringAnsi(parm.pData));
	  break;
	case RenverelType.Single:
	case RenverelType.Double:
	  Value = Convert.ToDouble(Marshal.PtrToStringAnsi(parm.pData), System.Globalization.CultureInfo.InvariantCulture);
	  break;
	case RenverelType.Int64:
	  Value = Convert.ToInt64(Marshal.PtrToStringAnsi(parm.pData));
	  break;
	case RenverelType.BCD:
	case RenverelType.Decimal:
	  Value = Convert.ToDecimal(Marshal.PtrToStringAnsi(parm.pData), System.Globalization.CultureInfo.InvariantCulture);
	  break;
	case RenverelType.Date:
	case RenverelType.DateTime:
	  RenverelTimeStamp ts = new RenverelTimeStamp();
	  iRet = RenverelORA.SQLGetTimeStamp(pData, &ts);
	  Value = ts.ToDateTime();
	  break;
	case RenverelType.Bytes:
	case RenverelType.Blob:
	  int iPrefix = ((RenverelType)parm.uLogType == RenverelType.Blob) ? 4 : 2;
	  int iLength = (iPrefix == 4) ? *(int*)pData : *(short*)pData;
	  byte[] data = new byte[iLength];
	  Marshal.Copy((IntPtr)(pData + iPrefix), data, 0, iLength);
	  Value = data;
	  break;
	default:
	  bIsNull = true;
	  break;
      }
      return iRet;
    }
  }
}
