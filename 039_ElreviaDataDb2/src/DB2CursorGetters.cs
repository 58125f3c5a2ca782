using System;
using Elrevia.Data.Common;

namespace Elrevia.Data.Db2 {

	/// <summary>
	/// The getters of DB2Cursor for 64-bit numbers, dates and times, and the size of a large
	/// object, in the pattern of the others: iInd is 1 for a NULL column, else 0.
	/// </summary>
	public partial class DB2Cursor {

		public unsafe int GetInt64(short uColumn, ref long Data, ref int iInd) {
			int iRet = 0;
			byte[] pRecord;
			Column drColumn;
			iInd = 0;

			iRet = cmdDB2.GetColumn(uColumn, out drColumn);
			if (iRet == 0 && drColumn != null) {
				pRecord = cmdDB2.GetRecord();
				if (pRecord != null) {
					if (IsNull(pRecord, drColumn))
						iInd = 1;
					else
						fixed (byte *pSrc = &pRecord[drColumn.uOffset])
						fixed (long *pDest = &Data)
							iRet = RenverelDB2.SQLGetInt64((void*)pSrc, (void*)pDest, drColumn.iPrecision, drColumn.iScale);
				}
			}
			return iRet;
		}

		/// <summary>
		/// Dates and times come as their own records and are widened to a timestamp.
		/// </summary>
		public unsafe int GetTimeStamp(short uColumn, ref DateTime Data, ref int iInd) {
			int iRet = 0;
			byte[] pRecord;
			Column drColumn;
			RenverelTimeStamp ts = new RenverelTimeStamp();
			iInd = 0;

			iRet = cmdDB2.GetColumn(uColumn, out drColumn);
			if (iRet == 0 && drColumn != null) {
				pRecord = cmdDB2.GetRecord();
				if (pRecord != null) {
					if (IsNull(pRecord, drColumn))
						iInd = 1;
					else {
						fixed (byte *pSrc = &pRecord[drColumn.uOffset]) {
							if (drColumn.uPhyType == DB2Types.fldDB2DATE)
								iRet = RenverelDB2.SQLGetDate((void*)pSrc, &ts);
							else if (drColumn.uPhyType == DB2Types.fldDB2TIME)
								iRet = RenverelDB2.SQLGetTime((void*)pSrc, &ts);
							else
								iRet = RenverelDB2.SQLGetTimeStamp((void*)pSrc, &ts);
						}
						if (iRet == 0)
							Data = ts.ToDateTime();
					}
				}
			}
			return iRet;
		}

		/// <summary>
		/// The record holds a locator, so the size is asked of the connection.
		/// </summary>
		public unsafe int GetBlobSize(short uColumn, ref long lBlobSize, ref int iInd) {
			int iRet = 0;
			byte[] pRecord;
			Column drColumn;
			int iLength = 0;
			iInd = 0;

			iRet = cmdDB2.GetColumn(uColumn, out drColumn);
			if (iRet == 0 && drColumn != null) {
				pRecord = cmdDB2.GetRecord();
				if (pRecord != null) {
					if (IsNull(pRecord, drColumn))
						iInd = 1;
					else {
						fixed (byte *pSrc = &pRecord[drColumn.uOffset])
							iRet = RenverelDB2.SQLGetBlobLength(cmdDB2.GetConnectionHandle(), (void*)pSrc, &iLength);
						lBlobSize = iLength;
					}
				}
			}
			return iRet;
		}

		private static unsafe bool IsNull(byte[] pRecord, Column drColumn) {
			fixed (byte* pByte = &pRecord[drColumn.uNullOffset])
				return *((int *) pByte) == -1;
		}
	}
}
