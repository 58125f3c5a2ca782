namespace Elrevia.Data.Common
{
	using System;
	using System.Text;

	/// <summary>
	/// The SQLCursor object to get data/resultset information from the Database.  
	/// </summary>
	public interface ISQLCursor 
	{
		//tells how many columns would the query return in this cursor
		[CLSCompliant(false)]
		short GetColumnCount();
		
		/// <summary>
		/// Column numbers here are ordinals, each a short, in the range 0 up to but not including
		/// GetColumnCount.
		/// </summary>
		[CLSCompliant(false)]
		int GetColumnName(	short uCol,
									ref String szColName);
		/// <summary>
		/// Returns the provider's own type name. GetColumnType returns the numeric type and
		/// subtype.
		/// </summary>
		[CLSCompliant(false)]
		int GetColumnTypeName(	short uCol,
							ref String szTypeName);

		//return type information for a given column number (ordinal number)
		[CLSCompliant(false)]
		int GetColumnType(	short uCol,
									ref short uType, 
									ref short uSubType);
				
		/// <summary>
		/// ulLength is the column's declared length. For large columns, use GetBlobSize to learn
		/// the real size.
		/// </summary>
		[CLSCompliant(false)]
		int GetColumnLength(		short uCol,
									ref int ulLength);

		/// <summary>
		/// Gives the provider message for the last failing call on this cursor. The int results of
		/// the other calls only carry a status code.
		/// </summary>
		[CLSCompliant(false)]
		int GetErrorMessage(ref StringBuilder ErrorMessage);
				

				
		//returns the number of rows affected by the last query
		[CLSCompliant(false)]
		int GetRowsAffected(ref int lRowsAffected);


		//to set the cursor to the next row, returns RENVEREL ERROR CODE if at the end of the
		//result set.  If a select query then at beginning of the resultset 
		//can be called repeatedly fetching evry BlockSize rows.
	
		int Next();
		
		/// <summary>
		/// Moves on to the next result set of a batch or procedure. SQLCur receives the new cursor,
		/// and nResultCols receives its column count.
		/// </summary>
		[CLSCompliant(false)]
		int GetNextResult(	out ISQLCursor SQLCur,
							ref short nResultCols);
		
		//base class overload or ref counter
		//releases the context.
		int Release();
		
		////Column Data Accessors returns null if a null value
		//////Column Data Accessors?  Similar to EBX will use the row cache and
		//////the column count.  Will convert the type depending on the
		//////conversion requested.  setting BindType is important over binding to the
		//////internal data format every time an axcessor is called.

		//////variable length results it is possible to 
		////size, row, column, what type this method should return, pointer
		////to the data.
		[CLSCompliant(false)]
		int GetIsNull(		short uColumn,
								ref int iInd);

		/// <summary>
		/// iInd is the null or length indicator and may be -1, which marks a null value. Check it
		/// before reading Data.
		/// </summary>
		[CLSCompliant(false)]
		int GetString(	short uColumn,
								ref StringBuilder Data,
								ref Int32 iInd);  //Could be -1

		/// <summary>
		/// Every typed accessor takes the same indicator. Data is only meaningful when iInd does
		/// not mark a null.
		/// </summary>
		[CLSCompliant(false)]
		int GetFloat(		short uColumn,
								ref Single Data,
								ref Int32 iInd);

		/// <summary>
		/// GetDouble follows the same pattern as GetFloat, with a 64-bit value.
		/// </summary>
		[CLSCompliant(false)]
		int GetDouble(	short uColumn,
								ref double Data,
								ref Int32 iInd);

		/// <summary>
		/// GetShort reads a 16-bit column.
		/// </summary>
		[CLSCompliant(false)]
		int GetShort(		short uColumn,
								ref Int16 Data,
								ref Int32 iInd);

		/// <summary>
		/// Despite its name, GetLong returns an Int32. Use GetInt64 for 64-bit values.
		/// </summary>
		[CLSCompliant(false)]
		int GetLong(		short uColumn,
								ref Int32 Data,
								ref Int32 iInd);

		/// <summary>
		/// GetInt64 reads 64-bit integer columns.
		/// </summary>
		[CLSCompliant(false)]
		int GetInt64(		short uColumn,
								ref Int64 Data,
								ref Int32 iInd);

		/// <summary>
		/// GetGuid fills Data with a Guid value.
		/// </summary>
		[CLSCompliant(false)]
		int GetGuid(		short uColumn,
								ref Guid Data,
								ref Int32 iInd);

		/// <summary>
		/// GetTimeStamp returns the timestamp as a DateTime.
		/// </summary>
		[CLSCompliant(false)]
		int GetTimeStamp(	short uColumn,
								ref DateTime Data,
								ref Int32 iInd);

		//to get binary data from the database.  For long fields this should fetch incremental
		//sizes and get the data but the binary stream object should manage the size in the wrapper.
		//no bindtypes.

		//returns the full size of the blob in the column

		[CLSCompliant(false)]
		int GetDecimalAsString(short uColumn,
								StringBuilder Data,
								ref Int32 iInd);

		/// <summary>
		/// Call GetBlobSize first, so the buffer handed to GetBlob is large enough.
		/// </summary>
		[CLSCompliant(false)]
		int GetBlobSize(short uColumn,
								ref Int64 lBlobSize,
								ref Int32 iInd);
		
		/// <summary>
		/// iLength is the number of bytes requested. Because buffer is passed by reference, the
		/// provider may hand back a different array, so always use the returned reference.
		/// </summary>
		[CLSCompliant(false)]
		int GetBlob(	short uColumn,
								ref byte[] buffer,		//buffer is passed in and a refrence is returned
								ref Int32 iInd,
								Int32 iLength);
		
		/// <summary>
		/// GetVarBytes works like GetBlob but is meant for variable-length binary columns.
		/// </summary>
		[CLSCompliant(false)]
		int GetVarBytes(	short uColumn,
								ref byte[] buffer,		//buffer is passed in and a refrence is returned
								ref Int32 iInd,
								Int32 iLength);
		

		/// <summary>
		/// GetByte reads a single-byte column.
		/// </summary>
		[CLSCompliant(false)]
		int GetByte(		short uColumn,
							ref  byte Data,
							ref  Int32 iInd);
		/// <summary>
		/// GetChar reads a single-character column.
		/// </summary>
		[CLSCompliant(false)]
		int GetChar(		short uColumn,
								ref Char Data,
								ref Int32 iInd);
	}	
}
