using System;
using Elrevia.Data.Common;

namespace Elrevia.Data.MSSQL
{
	/// <summary>
	/// Physical type codes of the native layer, one per name, consecutively from 1537.
	/// </summary>
	internal class MSSTypes
	{
		public const short fldMSSCHAR		= 1537;
		public const short fldMSSVARCHAR	= 1538;
		public const short fldMSSNUMERIC	= 1539;
		public const short fldMSSDECIMAL	= 1540;
		public const short fldMSSSMALLINT	= 1541;
		public const short fldMSSINTEGER	= 1542;
		public const short fldMSSREAL		= 1543;
		public const short fldMSSFLOAT		= 1544;
		public const short fldMSSDOUBLE		= 1545;
		public const short fldMSSBIT		= 1546;
		public const short fldMSSTINYINT	= 1547;
		public const short fldMSSBIGINT		= 1548;
		public const short fldMSSBINARY		= 1549;
		public const short fldMSSVARBINARY	= 1550;
		public const short fldMSSDATE		= 1551;
		public const short fldMSSTIME		= 1552;
		public const short fldMSSDATETIME	= 1553;
		public const short fldMSSMONEY		= 1554;
		public const short fldMSSIMAGE		= 1555;
		public const short fldMSSTEXT		= 1556;
		public const short fldMSSGUID		= 1557;
		public const short fldMSSVARIANT	= 1558;
		public const short fldMSSNCHAR		= 1559;
		public const short fldMSSNVARCHAR	= 1560;
		public const short fldMSSNTEXT		= 1561;
	}

	/// <summary>
	/// Status codes of the native calls.
	/// </summary>
	internal class ResultCodes
	{
		public const int Success = 0;
		public const int Error = -1;
		public const int NoData = 100;
	}

	/// <summary>
	/// Describes one result column: the logical fields for callers, the physical ones as the
	/// native layer reports them.
	/// </summary>
	internal class Column
	{
		public short	uColNum;
		public string	szColName = "";
		public string	szColTypeName = "";
		public string	szTblName = "";
		public short	uLogType;
		public short	uLogSubType;
		public short	iLogPrecision;
		public short	iLogScale;
		public uint		uLogLength;
		public short	uPhyType;
		public short	iPrecision;
		public short	iScale;
		public short	uLength;
		public short	iNullable;
	}

	/// <summary>
	/// Describes one command parameter and its native buffer.
	/// </summary>
	internal class Param
	{
		public short	uParamNumber;
		public RenverelParamType	eParamType;
		public short	uLogType;
		public short	uPhyType;
		public short	uSubType;
		public int		lMaxPrecision;
		public int		lMaxScale;
		public IntPtr	pData = IntPtr.Zero;
		public uint		ulLength;
		public uint		uNullOffset;
		public short	iInd;
	}
}
