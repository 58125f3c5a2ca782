/*
 * Implements ISQLCursor on top of a single DB2Command. Row movement, the row count, error text and
 * closing are passed straight to that command. Column metadata comes from the Column object that
 * GetColumn returns. Each typed getter fetches the command's current record as a byte array and
 * reads a 32-bit indicator at the column's uNullOffset. An indicator of -1 sets iInd to 1 to mean
 * null; otherwise the getter converts the bytes at uOffset, in most cases through a RenverelDB2
 * native call. Each getter returns the status from GetColumn, or the converter's status when a
 * conversion ran.
 */
using System;
using Elrevia.Data.Common;
using System.Data;
using System.Text;

namespace Elrevia.Data.Db2 {

	public partial class DB2Cursor : ISQLCursor {

		/// <summary>
		/// Every member dereferences this field without a null check, so the cursor must be built
		/// with a non-null command.
		/// </summary>
		private DB2Command     cmdDB2;

		#region Construction
		private void Clear () {
			cmdDB2		= null;
		}

		public DB2Cursor(DB2Command DB2Comm) {
			Clear();
			this.cmdDB2 = DB2Comm;
		}
		#endregion

		public int GetRowsAffected(ref int lRowsAffected) {
			return this.cmdDB2.GetRowsAffected(ref lRowsAffected);
		}

		public int Next() {
			return this.cmdDB2.Next();
		}

		public int GetNextResult(out ISQLCursor SQLCur, ref Int16 nResultCols) {
			SQLCur = null;
			return -1;
		}

		/// <summary>
		/// The cursor holds no resources of its own, so releasing it just closes the shared command
		/// and returns the Close status.
		/// </summary>
		public int Release() {
			return this.cmdDB2.Close();
		}

		public short GetColumnCount() {
			return this.cmdDB2.GetColumnCount();
		}

		/// <summary>
		/// When GetColumn fails, or succeeds but yields a null Column, szColName keeps its incoming
		/// value. In the second case the method still returns 0, so callers cannot tell from the
		/// status alone that nothing was written.
		/// </summary>
		public int GetColumnName(short uCol, ref string szColName) {
			int iRet = 0;
			Column drColumn;

			iRet = cmdDB2.GetColumn (uCol, out drColumn);

			if (iRet == 0 && drColumn != null) {
				szColName = drColumn.szColName;
			}

			return iRet;
		}

		public int GetColumnTypeName(short uCol, ref string szTypeName) {
			int iRet = 0;
			Column drColumn;

			iRet = cmdDB2.GetColumn (uCol, out drColumn);

			if (iRet == 0 && drColumn != null) {
				szTypeName = drColumn.szColTypeName;
			}

			return iRet;
		}

		/// <summary>
		/// These are the logical type codes from the Column. The converters below use the physical
		/// uPhyType or precision and scale instead.
		/// </summary>
		public int GetColumnType(short uCol, ref short uType, ref short uSubType) {
			int iRet = 0;
			Column drColumn;

			iRet = cmdDB2.GetColumn(uCol, out drColumn);

			if (iRet == 0 && drColumn != null) {
				uType 		= drColumn.uLogType;
				uSubType 	= drColumn.uLogSubType;
			}

			return iRet;
		}

		/// <summary>
		/// uLogLength is narrowed to int with an unchecked cast, so a value above int.MaxValue
		/// would come out negative.
		/// </summary>
		public int GetColumnLength(short uCol, ref int ulLength) {
			int iRet = 0;
			Column drColumn;

			iRet = cmdDB2.GetColumn(uCol, out drColumn);

			if (iRet == 0 && drColumn != null) {
				ulLength = (int)drColumn.uLogLength;
			}

			return iRet;
		}

		public int GetErrorMessage(ref StringBuilder ErrorMessage) {
			return this.cmdDB2.GetErrorMessage(ref ErrorMessage);
		}

		/// <summary>
		/// iInd starts at 0 and stays 0 if GetRecord returns null, so a missing record is reported
		/// as non-null with GetColumn's status. For example, an indicator of -1 gives iInd 1, while
		/// 0 or any positive length gives iInd 0.
		/// </summary>
		public unsafe int GetIsNull(short uColumn, ref int iInd) {
			int iRet = 0;
			byte[] pRecord;
			Column drColumn;
			int iNullInd = 0;
			iInd = 0;

			iRet = cmdDB2.GetColumn(uColumn, out drColumn);

			if (iRet == 0 && drColumn != null) {
				pRecord = cmdDB2.GetRecord();

				if (pRecord != null) {
					// fixed pins the record so the raw pointer stays valid during the read. Array
					// indexing checks only that uNullOffset is in range, but the int read also
					// needs uNullOffset + 4 bytes to fit in the record.
					fixed  (byte* pByte = &pRecord[drColumn.uNullOffset]) {
						iNullInd = *((int *) pByte);
					}

					if (iNullInd != -1) {
						iInd = 0;		
					}
					else {
						// return the fetch null
						iInd = 1;
					}
				}				
			}

			return iRet;
		}

		public int GetByte(short uColumn, ref byte Data, ref int iInd) {
			return 0;
		}

		public int GetChar(short uColumn, ref char Data, ref int iInd) {
			return 0;
		}

		/// <summary>
		/// On the non-null path, iRet is replaced by the native converter's status. That call
		/// receives the column's precision and scale along with the source and destination
		/// pointers.
		/// </summary>
		public unsafe int GetShort(short uColumn, ref short Data, ref int iInd) {
			int iRet = 0;
			byte[] pRecord;
			Column drColumn;
			int iNullInd = 0;
			iInd = 0;

			iRet = cmdDB2.GetColumn(uColumn, out drColumn);

			if (iRet == 0 && drColumn != null) {
				pRecord = cmdDB2.GetRecord();

				if (pRecord != null) {
					fixed  (byte* pByte = &pRecord[drColumn.uNullOffset]) {
						iNullInd = *((int *) pByte);
					}

					if (iNullInd != -1) {
						iInd = 0;		

						// Pinning the ref parameter lets the native call write the converted value
						// straight into the caller's variable.
						fixed (byte *pSrc = &pRecord[drColumn.uOffset]) {						
						fixed (short *pDest = &Data) {
							iRet = RenverelDB2.SQLGetShort( (void*)pSrc,(void*)pDest ,drColumn.iPrecision , drColumn.iScale);
						}
						}
					}
					else {
						// return the fetch null
						iInd = 1;
					}
				}				
			}

			return iRet;
		}

		public unsafe int GetLong(short uColumn, ref int Data, ref int iInd) {
			int iRet = 0;
			byte[] pRecord;
			Column drColumn;
			int iNullInd = 0;
			iInd = 0;

			iRet = cmdDB2.GetColumn(uColumn, out drColumn);

			if (iRet == 0 && drColumn != null) {
				pRecord = cmdDB2.GetRecord();

				if (pRecord != null) {
					fixed  (byte* pByte = &pRecord[drColumn.uNullOffset]) {
						iNullInd = *((int *) pByte);
					}

					if (iNullInd != -1) {
						iInd = 0;		

						fixed (byte *pSrc = &pRecord[drColumn.uOffset]) {						
						fixed (int *pDest = &Data) {
							iRet = RenverelDB2.SQLGetLong( (void*)pSrc,(void*)pDest ,drColumn.iPrecision , drColumn.iScale);
						}
						}
					}
					else {
						// return the fetch null
						iInd = 1;
					}
				}				
			}

			return iRet;
		}

		public int GetGuid(short uColumn, ref Guid Data, ref int iInd) {
			return 0;
		}

		/// <summary>
		/// The floating-point getters pass the column's uLength to the native side rather than its
		/// precision and scale.
		/// </summary>
		public unsafe int GetDouble(short uColumn, ref double Data, ref int iInd) {
			int iRet = 0;
			byte[] pRecord;
			Column drColumn;
			int iNullInd = 0;
			iInd = 0;

			iRet = cmdDB2.GetColumn(uColumn, out drColumn);

			if (iRet == 0 && drColumn != null) {
				pRecord = cmdDB2.GetRecord();

				if (pRecord != null) {
					fixed  (byte* pByte = &pRecord[drColumn.uNullOffset]) {
						iNullInd = *((int *) pByte);
					}

					if (iNullInd != -1) {
						iInd = 0;		

						fixed (byte *pSrc = &pRecord[drColumn.uOffset]) {						
						fixed (double *pDest = &Data) {
							iRet = RenverelDB2.SQLGetDouble( (void*)pSrc,(void*)pDest ,drColumn.uLength);
						}
						}
					}
					else {
						// return the fetch null
						iInd = 1;
					}
				}				
			}

			return iRet;
		}

		public unsafe int GetFloat(short uColumn, ref float Data, ref int iInd) {
			int iRet = 0;
			byte[] pRecord;
			Column drColumn;
			int iNullInd = 0;
			iInd = 0;

			iRet = cmdDB2.GetColumn(uColumn, out drColumn);

			if (iRet == 0 && drColumn != null) {
				pRecord = cmdDB2.GetRecord();

				if (pRecord != null) {
					fixed  (byte* pByte = &pRecord[drColumn.uNullOffset]) {
						iNullInd = *((int *) pByte);
					}

					if (iNullInd != -1) {
						iInd = 0;		

						fixed (byte *pSrc = &pRecord[drColumn.uOffset]) {						
						fixed (float *pDest = &Data) {
							iRet = RenverelDB2.SQLGetFloat( (void*)pSrc,(void*)pDest ,drColumn.uLength);
						}
						}
					}
					else {
						// return the fetch null
						iInd = 1;
					}
				}				
			}

			return iRet;
		}


		/// <summary>
		/// Here a non-null indicator is a byte count of the data at uOffset. For example, an
		/// indicator of 5 makes the builder hold at least 6 characters, and the native call
		/// receives 5 as the length. Data must be non-null because EnsureCapacity is called on it.
		/// </summary>
		public unsafe int GetString(short uColumn, ref StringBuilder Data, ref int iInd) {
			int iRet = 0;
			byte[] pRecord;
			Column drColumn;
			int iNullInd = 0;
			iInd = 0;

			iRet = cmdDB2.GetColumn(uColumn, out drColumn);

			if (iRet == 0 && drColumn != null) {
				pRecord = cmdDB2.GetRecord();

				if (pRecord != null) {
					fixed  (byte* pByte = &pRecord[drColumn.uNullOffset]) {
						iNullInd = *((int *) pByte);
					}

					if (iNullInd != -1) {
						iInd = 0;		

						Data.EnsureCapacity(iNullInd + 1); // bytes, more than characters past ASCII
						fixed (byte *pSrc = &pRecord[drColumn.uOffset]) {
							iRet = RenverelDB2.SQLGetString( (void*)pSrc, Data, iNullInd);
						}
					}
					else {
						// return the fetch null
						iInd = 1;
					}
				}				
			}

			return iRet;
		}

		/// <summary>
		/// This overload decodes the bytes in managed code with Encoding.Default and makes no
		/// native call, so iRet remains GetColumn's status. For example, an indicator of 3 decodes
		/// 3 bytes starting at uOffset. Encoding.Default is the ANSI code page on .NET Framework
		/// and UTF-8 on .NET Core, so results can differ between runtimes.
		/// </summary>
		public unsafe int GetString(short uColumn, ref string Data, ref int iInd) {
			int iRet = 0;
			byte[] pRecord;
			Column drColumn;
			int iNullInd = 0;
			iInd = 0;

			iRet = cmdDB2.GetColumn(uColumn, out drColumn);

			if (iRet == 0 && drColumn != null) {
				pRecord = cmdDB2.GetRecord();

				if (pRecord != null) {
					fixed  (byte* pByte = &pRecord[drColumn.uNullOffset]) {
						iNullInd = *((int *) pByte);
					}

					if (iNullInd != -1) {
						iInd = 0;		

						Data = Encoding.Default.GetString (pRecord, (int)drColumn.uOffset, (int)iNullInd);
					}
					else {
						// return the fetch null
						iInd = 1;
					}
				}				
			}

			return iRet;
		}

		/// <summary>
		/// Data is passed by value and its capacity is not adjusted here, so the caller must supply
		/// a builder large enough for the formatted number. The native side formats the number from
		/// uPhyType, precision and scale.
		/// </summary>
		public unsafe int GetDecimalAsString(short uColumn, StringBuilder Data, ref int iInd) {
			int iRet = 0;
			byte[] pRecord;
			Column drColumn;
			int iNullInd = 0;
			iInd = 0;

			iRet = cmdDB2.GetColumn(uColumn, out drColumn);

			if (iRet == 0 && drColumn != null) {
				pRecord = cmdDB2.GetRecord();

				if (pRecord != null) {
					fixed  (byte* pByte = &pRecord[drColumn.uNullOffset]) {
						iNullInd = *((int *) pByte);
					}

					if (iNullInd != -1) {
						iInd = 0;		
						fixed (byte *pSrc = &pRecord[drColumn.uOffset]) {
							iRet = RenverelDB2.SQLGetDecimalAsString( (void*)pSrc, Data, drColumn.uPhyType, drColumn.iPrecision, drColumn.iScale);
						}
					}
					else {
						// return the fetch null
						iInd = 1;
					}
				}				
			}

			return iRet;
		}

		/// <summary>
		/// Unlike the other getters, this one also passes the command's connection handle to native
		/// code. The length it passes is the caller's iLength rather than the indicator.
		/// </summary>
		public unsafe int GetBlob(short uColumn, ref byte[] buffer, ref int iInd, int iLength) {
			int iRet = 0;
			byte[] pRecord;
			Column drColumn;
			int iNullInd = 0;
			void* pDB2Conn = null;
			iInd = 0;

			iRet = cmdDB2.GetColumn(uColumn, out drColumn);

			if (iRet == 0 && drColumn != null) {
				pRecord = cmdDB2.GetRecord();	
				pDB2Conn = this.cmdDB2.GetConnectionHandle();			
			
				if (pRecord != null) {
					fixed  (byte* pByte = &pRecord[drColumn.uNullOffset]) {
						iNullInd = *((int *) pByte);
					}

					if (iNullInd != -1) {
						iInd = 0;		

						fixed (byte *pSrc = &pRecord[drColumn.uOffset]) {
						// &buffer[0] throws IndexOutOfRangeException on an empty array. Because
						// iLength goes to native code as the copy size, buffer must hold at least
						// iLength bytes.
						fixed (byte *pDest = &buffer[0]) {
							iRet = RenverelDB2.SQLGetBlob( (void*)pDB2Conn, (void*)pSrc, (void*)pDest , iLength);
						}
						}
					}
					else {
						// return the fetch null
						iInd = 1;
					}
				}				
			}

			return iRet;
		}

		/// <summary>
		/// The column's physical type goes to the native copy along with the capped length. As in
		/// GetBlob, an empty buffer throws before any native call is made.
		/// </summary>
		public unsafe int GetVarBytes(short uColumn, ref byte[] buffer, ref int iInd, int iLength) {
			int iRet = 0;
			byte[] pRecord;
			Column drColumn;
			int iNullInd = 0;
			
			iInd = 0;

			iRet = cmdDB2.GetColumn(uColumn, out drColumn);

			if (iRet == 0 && drColumn != null) {
				pRecord = cmdDB2.GetRecord();	
							
			
				if (pRecord != null) {
					fixed  (byte* pByte = &pRecord[drColumn.uNullOffset]) {
						iNullInd = *((int *) pByte);
					}

					if (iNullInd != -1) {
						iInd = 0;		

						fixed (byte *pSrc = &pRecord[drColumn.uOffset]) {
						fixed (byte *pDest = &buffer[0]) {
							// The copy length comes from the indicator, capped at iLength. buffer
							// must therefore hold at least iLength bytes.
							iRet = RenverelDB2.SQLGetBytes( (void*)pSrc, (void*)pDest , drColumn.uPhyType ,Math.Min(iNullInd, iLength));
						}
						}
					}
					else {
						// return the fetch null
						iInd = 1;
					}
				}				
			}

			return iRet;
		}		
	}
}
