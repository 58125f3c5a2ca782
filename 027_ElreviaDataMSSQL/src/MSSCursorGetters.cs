/*
 * Reads the current row's columns from the native statement behind command, with one getter per
 * .NET type. Each getter passes a physical type code from MSSTypes and a destination to the native
 * copy routines, and shifts the 0-based column to the 1-based number they take. Fixed-size values
 * are written straight into the caller's pinned ref variable. Strings, decimals and bytes go
 * through a StringBuilder or byte array. Guid and timestamp values are built on GetString and
 * Copy, and are assigned only when the copy returned 0 and the value is not null.
 */
using System;
using System.Text;
using Elrevia.Data.Common;

namespace Elrevia.Data.MSSQL
{
	/// <summary>
	/// The typed getters of MSSCursor. Each copies the column of the current row from the native
	/// statement in the requested form; an indicator of -1 marks a null value, 0 any other.
	/// </summary>
	public partial class MSSCursor
	{
		/// <summary>
		/// Shared by the fixed-size getters. Any indicator other than -1, such as a length, is
		/// folded to 0, so callers only learn null or not null; the native status comes back
		/// unchanged.
		/// </summary>
		private unsafe int Copy(Int16 uColumn, short uPhyType, void* pDest, int iLen, ref Int32 iInd)
		{
			int ind = 0;
			int iRet = RenverelMSS.SQLCopyData(command.GetHandle(), (short)(uColumn + 1), uPhyType, pDest, iLen, &ind);
			iInd = (ind == -1) ? -1 : 0;
			return iRet;
		}

		public unsafe int GetIsNull(Int16 uColumn, ref Int32 iInd)
		{
			// Passes a null destination of length 0 just to get the indicator, then reverses the
			// sense used elsewhere: null becomes 1 and anything else 0.
			int iRet = Copy(uColumn, MSSTypes.fldMSSVARCHAR, null, 0, ref iInd);
			iInd = (iInd == -1) ? 1 : 0;
			return iRet;
		}

		public unsafe int GetString(Int16 uColumn, ref StringBuilder Data, ref Int32 iInd)
		{
			int ind = 0;
			// the buffer takes the value's bytes, more than its characters past ASCII
			RenverelMSS.SQLCopyData(command.GetHandle(), (short)(uColumn + 1), MSSTypes.fldMSSVARCHAR, null, 0, &ind);
			// Asks for one slot beyond the length the probe reported, so a 10-byte value needs
			// capacity 11. A null probe (-1) asks for 0, which leaves the existing capacity as it
			// is.
			Data.EnsureCapacity(ind + 1);
			// Passes the builder's actual capacity, which can exceed what was asked for. The
			// indicator from this second call is the one reported.
			int iRet = RenverelMSS.SQLCopyString(command.GetHandle(), (short)(uColumn + 1), MSSTypes.fldMSSVARCHAR, Data, Data.Capacity, &ind);
			iInd = (ind == -1) ? -1 : 0;
			return iRet;
		}

		public unsafe int GetShort(Int16 uColumn, ref Int16 Data, ref Int32 iInd)
		{
			// Pinning lets the native layer write straight into the caller's variable; the byte
			// count matches the type's size.
			fixed (Int16* p = &Data)
				return Copy(uColumn, MSSTypes.fldMSSSMALLINT, p, 2, ref iInd);
		}

		public unsafe int GetLong(Int16 uColumn, ref Int32 Data, ref Int32 iInd)
		{
			fixed (Int32* p = &Data)
				return Copy(uColumn, MSSTypes.fldMSSINTEGER, p, 4, ref iInd);
		}

		public unsafe int GetInt64(Int16 uColumn, ref Int64 Data, ref Int32 iInd)
		{
			fixed (Int64* p = &Data)
				return Copy(uColumn, MSSTypes.fldMSSBIGINT, p, 8, ref iInd);
		}

		public unsafe int GetFloat(Int16 uColumn, ref Single Data, ref Int32 iInd)
		{
			fixed (Single* p = &Data)
				return Copy(uColumn, MSSTypes.fldMSSREAL, p, 4, ref iInd);
		}

		public unsafe int GetDouble(Int16 uColumn, ref double Data, ref Int32 iInd)
		{
			fixed (double* p = &Data)
				return Copy(uColumn, MSSTypes.fldMSSDOUBLE, p, 8, ref iInd);
		}

		public unsafe int GetDecimalAsString(Int16 uColumn, StringBuilder Data, ref Int32 iInd)
		{
			int ind = 0;
			// There is no length probe here, so the caller's existing capacity bounds the text.
			// Data is not ref, so the caller's own builder is filled.
			int iRet = RenverelMSS.SQLCopyString(command.GetHandle(), (short)(uColumn + 1), MSSTypes.fldMSSDECIMAL, Data, Data.Capacity, &ind);
			iInd = (ind == -1) ? -1 : 0;
			return iRet;
		}

		public unsafe int GetGuid(Int16 uColumn, ref Guid Data, ref Int32 iInd)
		{
			StringBuilder MyData = new StringBuilder(39);
			int iRet = GetString(uColumn, ref MyData, ref iInd);
			// On failure or null, Data keeps its earlier value. Text that is not in a Guid format
			// makes the Guid constructor throw.
			if (iRet == 0 && iInd != -1)
				Data = new Guid(MyData.ToString());
			return iRet;
		}

		public unsafe int GetTimeStamp(Int16 uColumn, ref DateTime Data, ref Int32 iInd)
		{
			RenverelTimeStamp ts = new RenverelTimeStamp();
			int iRet = Copy(uColumn, MSSTypes.fldMSSDATETIME, &ts, sizeof(RenverelTimeStamp), ref iInd);
			if (iRet == 0 && iInd != -1)
				Data = ts.ToDateTime();
			return iRet;
		}

		public unsafe int GetBlobSize(Int16 uColumn, ref Int64 lBlobSize, ref Int32 iInd)
		{
			int len = 0, ind = 0;
			// The int length is widened into lBlobSize, which is set even when the call fails.
			int iRet = RenverelMSS.SQLGetBlobLength(command.GetHandle(), (short)(uColumn + 1), MSSTypes.fldMSSIMAGE, &len, &ind);
			lBlobSize = len;
			iInd = (ind == -1) ? -1 : 0;
			return iRet;
		}

		public unsafe int GetBlob(Int16 uColumn, ref byte[] buffer, ref Int32 iInd, Int32 iLength)
		{
			// iLength is the room the native layer is told it has, so it must not exceed
			// buffer.Length.
			fixed (byte* p = buffer)
				return Copy(uColumn, MSSTypes.fldMSSIMAGE, p, iLength, ref iInd);
		}

		/// <summary>
		/// The buffer handed back is cut to the length of the value.
		/// </summary>
		public unsafe int GetVarBytes(Int16 uColumn, ref byte[] buffer, ref Int32 iInd, Int32 iLength)
		{
			int ind = 0, iRet;
			fixed (byte* p = buffer)
				iRet = RenverelMSS.SQLCopyData(command.GetHandle(), (short)(uColumn + 1), MSSTypes.fldMSSVARBINARY, p, iLength, &ind);
			// Example: a 100-byte buffer holding a 40-byte value is cut to 40. A value that fills
			// the buffer, or a null, leaves it untouched.
			if (iRet == 0 && ind >= 0 && ind < buffer.Length)
				Array.Resize(ref buffer, ind);
			iInd = (ind == -1) ? -1 : 0;
			return iRet;
		}
	}
}
