/*
 * Reads one column of the command's current row at a time, converted to the physical type each
 * getter asks for, and reports nullness through iInd. Most getters go through Copy, which turns
 * the caller's zero-based column into the native one-based number and reduces the indicator to -1
 * for null or 0 otherwise. GetString, GetDecimalAsString, GetBlobSize and GetVarBytes call the
 * native functions directly so they can size or trim their buffers.
 */
using System;
using System.Text;
using Elrevia.Data.Common;

namespace Elrevia.Data.MSAccess
{
	/// <summary>
	/// The typed getters of MSACursor. Each copies the column of the current row from the native
	/// statement in the requested form; an indicator of -1 marks a null value, 0 any other.
	/// </summary>
	public partial class MSACursor
	{
		private unsafe int Copy(Int16 uColumn, short uPhyType, void* pDest, int iLen, ref Int32 iInd)
		{
			int ind = 0;
			int iRet = RenverelMSA.SQLCopyData(m_MSAComm.GetHandle(), (short)(uColumn + 1), uPhyType, pDest, iLen, &ind);
			iInd = (ind == -1) ? -1 : 0;
			return iRet;
		}

		public unsafe int GetIsNull(Int16 uColumn, ref Int32 iInd)
		{
			// A copy with a null buffer and zero length only reads the indicator; the result is
			// then 1 for null and 0 otherwise, not the -1 the other getters use.
			int iRet = Copy(uColumn, MSATypes.fldMSAVARCHAR, null, 0, ref iInd);
			iInd = (iInd == -1) ? 1 : 0;
			return iRet;
		}

		public unsafe int GetString(Int16 uColumn, ref StringBuilder Data, ref Int32 iInd)
		{
			int ind = 0;
			// the buffer takes the value's bytes, more than its characters past ASCII
			RenverelMSA.SQLCopyData(m_MSAComm.GetHandle(), (short)(uColumn + 1), MSATypes.fldMSAVARCHAR, null, 0, &ind);
			// The first call only measured the value, so ind holds its byte length; one more is
			// added for the terminator, so 10 bytes give a capacity of at least 11.
			Data.EnsureCapacity(ind + 1);
			int iRet = RenverelMSA.SQLCopyString(m_MSAComm.GetHandle(), (short)(uColumn + 1), MSATypes.fldMSAVARCHAR, Data, Data.Capacity, &ind);
			iInd = (ind == -1) ? -1 : 0;
			return iRet;
		}

		public unsafe int GetShort(Int16 uColumn, ref Int16 Data, ref Int32 iInd)
		{
			fixed (Int16* p = &Data)
				return Copy(uColumn, MSATypes.fldMSASMALLINT, p, 2, ref iInd);
		}

		public unsafe int GetLong(Int16 uColumn, ref Int32 Data, ref Int32 iInd)
		{
			fixed (Int32* p = &Data)
				return Copy(uColumn, MSATypes.fldMSAINTEGER, p, 4, ref iInd);
		}

		public unsafe int GetInt64(Int16 uColumn, ref Int64 Data, ref Int32 iInd)
		{
			fixed (Int64* p = &Data)
				return Copy(uColumn, MSATypes.fldMSABIGINT, p, 8, ref iInd);
		}

		public unsafe int GetFloat(Int16 uColumn, ref Single Data, ref Int32 iInd)
		{
			fixed (Single* p = &Data)
				return Copy(uColumn, MSATypes.fldMSAREAL, p, 4, ref iInd);
		}

		public unsafe int GetDouble(Int16 uColumn, ref double Data, ref Int32 iInd)
		{
			fixed (double* p = &Data)
				return Copy(uColumn, MSATypes.fldMSADOUBLE, p, 8, ref iInd);
		}

		public unsafe int GetDecimalAsString(Int16 uColumn, StringBuilder Data, ref Int32 iInd)
		{
			int ind = 0;
			// Unlike GetString, the caller's builder is not grown first; its capacity is passed as
			// the buffer size as it stands.
			int iRet = RenverelMSA.SQLCopyString(m_MSAComm.GetHandle(), (short)(uColumn + 1), MSATypes.fldMSADECIMAL, Data, Data.Capacity, &ind);
			iInd = (ind == -1) ? -1 : 0;
			return iRet;
		}

		public unsafe int GetGuid(Int16 uColumn, ref Guid Data, ref Int32 iInd)
		{
			StringBuilder MyData = new StringBuilder(39);
			int iRet = GetString(uColumn, ref MyData, ref iInd);
			// Data keeps its old value when the column is null or the copy fails; GetString grows
			// the 39-character builder if the text needs more.
			if (iRet == 0 && iInd != -1)
				Data = new Guid(MyData.ToString());
			return iRet;
		}

		public unsafe int GetTimeStamp(Int16 uColumn, ref DateTime Data, ref Int32 iInd)
		{
			RenverelTimeStamp ts = new RenverelTimeStamp();
			int iRet = Copy(uColumn, MSATypes.fldMSADATETIME, &ts, sizeof(RenverelTimeStamp), ref iInd);
			if (iRet == 0 && iInd != -1)
				Data = ts.ToDateTime();
			return iRet;
		}

		public unsafe int GetBlobSize(Int16 uColumn, ref Int64 lBlobSize, ref Int32 iInd)
		{
			int len = 0, ind = 0;
			int iRet = RenverelMSA.SQLGetBlobLength(m_MSAComm.GetHandle(), (short)(uColumn + 1), MSATypes.fldMSAIMAGE, &len, &ind);
			// The native length arrives as an int and is widened into lBlobSize.
			lBlobSize = len;
			iInd = (ind == -1) ? -1 : 0;
			return iRet;
		}

		public unsafe int GetBlob(Int16 uColumn, ref byte[] buffer, ref Int32 iInd, Int32 iLength)
		{
			fixed (byte* p = buffer)
				return Copy(uColumn, MSATypes.fldMSAIMAGE, p, iLength, ref iInd);
		}

		/// <summary>
		/// The buffer handed back is cut to the length of the value.
		/// </summary>
		public unsafe int GetVarBytes(Int16 uColumn, ref byte[] buffer, ref Int32 iInd, Int32 iLength)
		{
			int ind = 0, iRet;
			fixed (byte* p = buffer)
				iRet = RenverelMSA.SQLCopyData(m_MSAComm.GetHandle(), (short)(uColumn + 1), MSATypes.fldMSAVARBINARY, p, iLength, &ind);
			// The cut happens only on success and when the value is shorter than the buffer: a
			// 256-byte buffer with ind 17 comes back as 17 bytes, while ind 256 or more leaves it
			// whole.
			if (iRet == 0 && ind >= 0 && ind < buffer.Length)
				Array.Resize(ref buffer, ind);
			iInd = (ind == -1) ? -1 : 0;
			return iRet;
		}
	}
}
