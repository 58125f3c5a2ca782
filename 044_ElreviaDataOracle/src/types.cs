/*
 * Defines the integer codes for Oracle logical field types and two data holders: one describes a
 * result column, the other a bound statement parameter. The holders expose public fields that
 * callers fill and read directly. Their constructors start every number at zero, every string
 * empty and every pointer at IntPtr.Zero.
 */
namespace Elrevia.Data.Oracle
{
	using System;
	using Elrevia.Data.Common;

	/// <summary>
	/// The logical type codes are consecutive, from fldORACHAR at 1281 to fldORABFILE at 1297,
	/// seventeen values in all.
	/// </summary>
	internal class ORATypes 
	{
		/* Logical field types */
		public const int fldORACHAR      = 1281 ;
		public const int fldORARAW       = 1282 ;
		public const int fldORALONG      = 1283 ;
		public const int fldORALONGRAW   = 1284 ;
		public const int fldORADATE      = 1285 ;
		public const int fldORANUMBER    = 1286 ;
		public const int fldORAFLOAT     = 1287 ;
		public const int fldORAVARCHAR2  = 1288 ;
		public const int fldORAVARCHAR   = 1289 ;
		public const int fldORACURSOR    = 1290 ;
		public const int fldORABLOB      = 1291 ;
		public const int fldORACLOB      = 1292 ;
		public const int fldORAADT       = 1293 ;
		public const int fldORAREF       = 1294 ;
		public const int fldORAVARRAY    = 1295 ;
		public const int fldORANESTED    = 1296 ;
		public const int fldORABFILE     = 1297 ;
	}

	internal class Column  
	{
		public short	uColNum ;
		public string	szColName ;
		public string	szColTypeName ;
		public string	szTblName ;
		public short	uLogType ;
		public short	uLogSubType ;
		public short	iLogPrecision ;
		public short	iLogScale ;
		public uint	uLogLength ;
		public short	uPhyType ;
		public short	iPrecision ;
		public short	iScale ;
		public uint	uOffset ;
		public short	uLength ;
		public uint	uNullOffset ;
		public int	uAttribute ;

		/// <summary>
		/// Strings start empty rather than null, so names can be compared or concatenated before
		/// any column data is filled in.
		/// </summary>
		internal	Column()
		{
			uColNum	= 0 ;
			szColName = "" ;
			szColTypeName = "" ;
			szTblName = "" ;
			uLogType = 0 ;
			uLogSubType = 0 ;
			iLogPrecision = 0 ;
			iLogScale = 0 ;
			uLogLength	= 0 ;
			uPhyType = 0 ;
			iPrecision = 0 ;
			iScale = 0 ;
			uOffset	= 0 ;
			uLength = 0 ;
			uNullOffset	= 0 ;
			uAttribute = 0 ;
		}
	}

	 
	internal class Param
	{
		public short	   uParamNumber ;	// Order of 'bind' in SQL statement
		public string       szName ;		// For named parameters

		public RenverelParamType eParamType ;
		public short	   uLogType ;
		public short	   uPhyType ;
		public short	   uSubType;	
		public int	   lMaxPrecision ;
		public int	   lMaxScale ;

		public IntPtr	   pData ;
		public uint	   ulLength ;
		public short	   iInd ;
		public IntPtr	   pInd ;		// The indicator the native side is handed, in unmanaged memory: it reads it at execute
		public short	   bBound ;

		/// <summary>
		/// The constructor allocates no memory: pData and pInd stay IntPtr.Zero, bBound is 0 and
		/// eParamType starts as Unknown.
		/// </summary>
		internal Param()
		{
			uParamNumber	= 0 ;
			szName			= "" ;
			eParamType		= RenverelParamType.Unknown ;
			uLogType		= 0 ;
			uPhyType		= 0 ;
			uSubType		= 0 ;
			lMaxPrecision	= 0 ;
			lMaxScale		= 0 ;
			pData			= IntPtr.Zero ;
			ulLength		= 0 ;
			iInd			= 0 ;
			pInd			= IntPtr.Zero ;
			bBound			= 0 ;
		}
	}
}
