/*
 * Holds one statement parameter as public fields: number, name, RenverelParamType, logical and
 * physical types with precision and scale, a data pointer with length, and an indicator kept both
 * as a value and in unmanaged memory.
 */
using System;
using Elrevia.Data.Common;
namespace Elrevia.Data.Db2
{
	internal class Param
	{
		public short			uParamNumber;
		public string			szName;

		public RenverelParamType		eParamType;
		public short			uLogType;
		public short			uPhyType;
		public short			uSubType;
		public int				lMaxPrecision;
		public int				lMaxScale;

		public IntPtr			pData;
		public uint				ulLength;

		public short			iInd;
		// The indicator the driver is handed, in unmanaged memory: it reads it at execute.
		public IntPtr			pInd;
		public short			bBound;

		/// <summary>
		/// Zeroes every field, and both pointers start as IntPtr.Zero.
		/// </summary>
		internal Param()
		{
			this.uParamNumber		= 0;
			this.szName				= "";
			this.eParamType			= 0;
			this.uLogType			= 0;
			this.uPhyType			= 0;
			this.uSubType			= 0;
			this.lMaxPrecision		= 0;
			this.lMaxScale			= 0;
			this.pData				= IntPtr.Zero;
			this.ulLength			= 0;
			this.iInd				= 0;
			this.pInd				= IntPtr.Zero;
			this.bBound				= 0;
		}

	}
}
