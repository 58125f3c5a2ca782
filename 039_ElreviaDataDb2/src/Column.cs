/*
 * Holds the description of one result column as plain public fields: its number and names, a
 * logical type with precision, scale and length, a physical type with its own precision, scale,
 * offset and length, a null offset and an attribute word.
 */
namespace Elrevia.Data.Db2
{
	internal class Column
	{
		public short		uColNum;
		public string		szColName;
		public string		szColTypeName;
		public string		szTblName;

		public short		uLogType;
		public short		uLogSubType;
		public short		iLogPrecision;
		public short		iLogScale;
		public uint			uLogLength;

		public short		uPhyType;
		public short		iPrecision;
		public short		iScale;
		public uint			uOffset;
		public short		uLength;
		public uint			uNullOffset;

		public int			uAttribute;

		/// <summary>
		/// Gives every numeric field zero and every string field an empty string, so no field is
		/// null.
		/// </summary>
		internal Column()
		{
			this.uColNum		= 0; 
			this.szColName		= "";
			this.szColTypeName	= "";
			this.szTblName		= "";
			this.uLogType		= 0;
			this.uLogSubType	= 0;
			this.iLogPrecision	= 0;
			this.iLogScale		= 0;
			this.uLogLength		= 0;
			this.uPhyType		= 0;
			this.iPrecision		= 0;
			this.iScale			= 0;
			this.uOffset		= 0;
			this.uLength		= 0;
			this.uNullOffset	= 0;
			this.uAttribute		= 0;
		}
	}
}
