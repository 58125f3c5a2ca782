/*
 * Holds the Access type codes, one constant per column type, in a consecutive range from 1537 to
 * 1561. It also defines two plain field holders, one describing a result column and one describing
 * a statement parameter. Their constructors start every field at zero or an empty string.
 */
using System;

namespace Elrevia.Data.MSAccess
{
	/// <summary>
	/// Summary description for MSATypes.
	/// </summary>   
	internal class MSATypes
	{
		public const int fldMSACHAR		= 1537; 
		public const int fldMSAVARCHAR	= 1538; 
		public const int fldMSADECIMAL	= 1539; 
		public const int fldMSANUMERIC	= 1540; 
		public const int fldMSASMALLINT	= 1541; 
		public const int fldMSAINTEGER	= 1542; 
		public const int fldMSAREAL		= 1543; 
		public const int fldMSAFLOAT	= 1544; 
		public const int fldMSADOUBLE	= 1545; 
		public const int fldMSABIT		= 1546; 
		public const int fldMSATINYINT	= 1547; 
		public const int fldMSABIGINT	= 1548; 
		public const int fldMSABINARY	= 1549; 
		public const int fldMSAVARBINARY= 1550; 
		public const int fldMSADATE		= 1551; 
		public const int fldMSATIME		= 1552; 
		public const int fldMSADATETIME	= 1553; 
		public const int fldMSAMONEY	= 1554; 
		public const int fldMSAIMAGE	= 1555; 
		public const int fldMSATEXT		= 1556; 
		public const int fldMSAGUID		= 1557; 
		public const int fldMSAVARIANT	= 1558; 
		public const int fldMSANCHAR	= 1559; 
		public const int fldMSANVARCHAR	= 1560; 
		public const int fldMSANTEXT	= 1561; 
	}
	
	/// <summary>
	/// Plain public fields with no checks, so callers must fill them in consistently.
	/// </summary>
	internal class Column
	{
		public short	uColNum;		
		public string	szColName;	
		public string	szColTypeName;
		public string	szTblName;	
		public short	uLogType;	
		public short	uLogSubType;
		public short	iLogPrecision;
		public short	iLogScale;
		public uint		uLogLength;
		public short	uPhyType;
		public short	iPrecision;
		public short	iScale;	
		public uint		uOffset;
		public short	uLength;
		public uint		uNullOffset;
		public int		uAttribute;

		/// <summary>
		/// Gives strings "" instead of null so callers can read names without null checks.
		/// </summary>
		internal Column()
		{
			uColNum = 0;
			szColName = "";
			szColTypeName = "";
			szTblName = "";
			uLogType = 0;
			uLogSubType = 0;
			iLogPrecision = 0;
			iLogScale = 0;
			uLogLength = 0;
			uPhyType = 0;
			iPrecision = 0;
			iScale = 0;
			uOffset = 0;
			uLength = 0;
			uNullOffset = 0;
			uAttribute = 0;	
		}
	}
	
	/// <summary>
	/// Pairs the parameter's type and size fields with an unmanaged data pointer.
	/// </summary>
	internal class Param
	{
		public short	uParamNumber;
		public string	szName;
		public Elrevia.Data.Common.RenverelParamType	eParamType;
		public short	uLogType;
		public short	uPhyType;
		public short	uSubType;
		public int		lMaxPrecision;
		public int		lMaxScale;
		public IntPtr	pData;
		public uint		ulLength;
		public uint		uOffset;
		public uint		uNullOffset;
		public short	iInd;
		public short		bBound;

		/// <summary>
		/// uOffset and uNullOffset are not assigned here and keep the C# default of 0; pData starts
		/// as IntPtr.Zero, meaning no buffer is attached.
		/// </summary>
		internal Param()
		{
			uParamNumber = 0;
			szName = "";
			eParamType = 0;
			uLogType = 0;
			uPhyType = 0;
			uSubType = 0;
			lMaxPrecision = 0;
			lMaxScale = 0;
			pData = IntPtr.Zero;
			ulLength = 0;
			iInd = 0;
			bBound = 0;
		}	
	}

}
