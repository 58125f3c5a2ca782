/*
 * Wraps a driver cursor, the command that opened it and the cursor's column count as an
 * IDataReader, and passes the status of each column call through Check. GetValue asks IsDBNull
 * first and returns DBNull.Value before any typed getter runs. Blobs are read in one piece by
 * GetBlob, cut to the connection's BlobSize limit, and decoded to strings when their subtype is
 * text. NextResult swaps in the next cursor and its column count, so every later getter reads the
 * new result set. Close releases whichever cursor is current, once, and also closes the connection
 * when the command ran with CommandBehavior.CloseConnection.
 */
namespace Elrevia.Data.Provider
{
	using System;
	using System.Data;
	using System.Globalization;
	using System.Text;
	using Elrevia.Data.Common;

	/// <summary>
	/// Reads the rows of a driver cursor; each typed getter calls the cursor's getter of that type
	/// and GetValue picks the getter by the column's RenverelType.
	/// </summary>
	public class RenverelDataReader : MarshalByRefObject, IDataReader
	{
		/// <summary>
		/// Used only for its Connection: the blob size limit, the schema metadata and, on Close,
		/// the connection itself.
		/// </summary>
		private RenverelCommand command;
		/// <summary>
		/// Replaced by NextResult, which releases the previous cursor first; Close releases the one
		/// current at that time.
		/// </summary>
		private ISQLCursor cursor;
		/// <summary>
		/// Column count of the current result set; zero makes Read return false without touching
		/// the cursor.
		/// </summary>
		private short columns;
		/// <summary>
		/// Close tests only the CloseConnection flag of these behaviors.
		/// </summary>
		private CommandBehavior behavior;
		/// <summary>
		/// Set by the first Close so a second Close or Dispose neither releases the cursor again
		/// nor closes the connection twice.
		/// </summary>
		private bool closed;

		internal RenverelDataReader(RenverelCommand command, ISQLCursor cursor, short columns, CommandBehavior behavior)
		{
			this.command = command;
			this.cursor = cursor;
			this.columns = columns;
			this.behavior = behavior;
		}

		/// <summary>
		/// The status and cursor go to RenverelErrorCode.RenverelCheck, which decides what a status
		/// other than success does.
		/// </summary>
		private static void Check(ISQLCursor cursor, int status)
		{
			RenverelErrorCode.RenverelCheck(cursor, status);
		}

		public int Depth { get { return 0; } }

		public bool IsClosed { get { return closed; } }

		public int RecordsAffected
		{
			get
			{
				int rows = 0;
				// The driver's status is not checked here, so the count is whatever the driver
				// wrote, or 0 if it wrote nothing.
				cursor.GetRowsAffected(ref rows);
				return rows;
			}
		}

		public int FieldCount { get { return columns; } }

		public bool Read()
		{
			// A statement with no columns never calls Next. Any status other than RENVEREL_SOK,
			// the end of the rows included, ends reading.
			return columns > 0 && cursor.Next() == RenverelErrorCode.RENVEREL_SOK;
		}

		public bool NextResult()
		{
			ISQLCursor next;
			short n = 0;
			// On a failed call or a null cursor, the current cursor and column count stay as they
			// are and the reader can still be read.
			if (cursor.GetNextResult(out next, ref n) != RenverelErrorCode.RENVEREL_SOK || next == null) return false;
			cursor.Release();
			cursor = next;
			columns = n;
			return true;
		}

		public void Close()
		{
			// The flag is set before the release, so a repeat call returns here even if the first
			// release or connection close threw.
			if (closed) return;
			closed = true;
			cursor.Release();
			if ((behavior & CommandBehavior.CloseConnection) != 0)
				command.Connection.Close();
		}

		public void Dispose()
		{
			Close();
		}

		/// <summary>
		/// The driver's schema table of the command's table; a text blob, which the drivers give
		/// as a blob's byte array, has the type the reader returns for it (a string).
		/// </summary>
		public DataTable GetSchemaTable()
		{
			// A text blob is reported as byte[] by the metadata but returned as a string by
			// GetValue. For example, a Blob column with subtype BlobText has its DataType changed
			// to string. The lookup by ColumnName goes through GetOrdinal, which ignores case.
			DataTable schema = command.Connection.GetMetaData().GetSchemaTable(this, command);
			foreach (DataRow row in schema.Rows)
				if (typeof(byte[]).Equals(row["DataType"]) && GetFieldType(GetOrdinal(row["ColumnName"].ToString())) == typeof(string))
					row["DataType"] = typeof(string);
			return schema;
		}

		public string GetName(int i)
		{
			string s = "";
			Check(cursor, cursor.GetColumnName((short)i, ref s));
			return s;
		}

		public int GetOrdinal(string name)
		{
			// Linear scan that compares names ignoring case. With duplicate names the first column
			// wins, and an unknown name throws IndexOutOfRangeException carrying the name.
			for (int i = 0; i < columns; i++)
				if (string.Compare(GetName(i), name, true) == 0) return i;
			throw new IndexOutOfRangeException(name);
		}

		public string GetDataTypeName(int i)
		{
			string s = "";
			Check(cursor, cursor.GetColumnTypeName((short)i, ref s));
			return s;
		}

		private RenverelType GetRenverelType(int i, out RenverelType subType)
		{
			short type = 0, sub = 0;
			// The driver gives type and subtype as shorts, which are cast straight to
			// RenverelType; an unlisted value falls to the default branches below.
			Check(cursor, cursor.GetColumnType((short)i, ref type, ref sub));
			subType = (RenverelType)sub;
			return (RenverelType)type;
		}

		/// <summary>
		/// The four subtypes that turn a Blob column into a string, both in GetFieldType and in
		/// GetValue.
		/// </summary>
		private static bool IsText(RenverelType subType)
		{
			return subType == RenverelType.BlobText || subType == RenverelType.BlobTextUnicode
				|| subType == RenverelType.OLELongVarNChar || subType == RenverelType.OLELongVarNCharCLOBLocator;
		}

		public Type GetFieldType(int i)
		{
			RenverelType sub;
			switch (GetRenverelType(i, out sub))
			{
				case RenverelType.Int16: return typeof(short);
				case RenverelType.Int32: return typeof(int);
				case RenverelType.Int64: return typeof(long);
				case RenverelType.Single: return typeof(float);
				case RenverelType.Double: return typeof(double);
				case RenverelType.Decimal:
				case RenverelType.BCD: return typeof(decimal);
				case RenverelType.Boolean: return typeof(bool);
				case RenverelType.Date:
				case RenverelType.Time:
				case RenverelType.DateTime: return typeof(DateTime);
				case RenverelType.Guid: return typeof(Guid);
				// Only Blob looks at the subtype; the binary types below are byte[] whatever their
				// subtype.
				case RenverelType.Blob: return IsText(sub) ? typeof(string) : typeof(byte[]);
				case RenverelType.Binary:
				case RenverelType.VarBinary:
				case RenverelType.Bytes:
				case RenverelType.VarBytes: return typeof(byte[]);
				// Any type not listed above, unknown values included, is read as a string.
				default: return typeof(string);
			}
		}

		public bool IsDBNull(int i)
		{
			int ind = 0;
			Check(cursor, cursor.GetIsNull((short)i, ref ind));
			// The driver's null indicator counts as null when it is nonzero.
			return ind != 0;
		}

		public object GetValue(int i)
		{
			// Checked before the switch, so no typed getter ever runs on a null column here.
			if (IsDBNull(i)) return DBNull.Value;
			RenverelType sub;
			switch (GetRenverelType(i, out sub))
			{
				case RenverelType.Int16: return GetInt16(i);
				case RenverelType.Int32: return GetInt32(i);
				case RenverelType.Int64: return GetInt64(i);
				case RenverelType.Single: return GetFloat(i);
				case RenverelType.Double: return GetDouble(i);
				case RenverelType.Decimal:
				case RenverelType.BCD: return GetDecimal(i);
				case RenverelType.Boolean: return GetBoolean(i);
				case RenverelType.Date:
				case RenverelType.Time:
				case RenverelType.DateTime: return GetDateTime(i);
				case RenverelType.Guid: return GetGuid(i);
				case RenverelType.Blob:
					byte[] blob = GetBlob(i);
					// Text blobs are decoded with Encoding.Default, the process's default
					// encoding, so the result depends on the machine running it.
					return IsText(sub) ? (object)Encoding.Default.GetString(blob) : blob;
				case RenverelType.Binary:
				case RenverelType.VarBinary:
				case RenverelType.Bytes:
				case RenverelType.VarBytes:
					int length = 0;
					// The column length sizes the buffer exactly, and the same length is passed as
					// the read limit.
					Check(cursor, cursor.GetColumnLength((short)i, ref length));
					byte[] buffer = new byte[length];
					int ind = 0;
					Check(cursor, cursor.GetVarBytes((short)i, ref buffer, ref ind, length));
					return buffer;
				default: return GetString(i);
			}
		}

		public int GetValues(object[] values)
		{
			// Fills the smaller of the two counts. For example, an array of 10 with 4 columns gets
			// 4 values, returns 4, and keeps slots 4 to 9 as they were.
			int n = Math.Min(values.Length, columns);
			for (int i = 0; i < n; i++) values[i] = GetValue(i);
			return n;
		}

		public object this[int i] { get { return GetValue(i); } }

		public object this[string name] { get { return GetValue(GetOrdinal(name)); } }

		public string GetString(int i)
		{
			int length = 0, ind = 0;
			Check(cursor, cursor.GetColumnLength((short)i, ref length));
			// The builder's capacity is the column length plus one; the driver writes the text
			// into it through the ref.
			StringBuilder sb = new StringBuilder(length + 1);
			Check(cursor, cursor.GetString((short)i, ref sb, ref ind));
			return sb.ToString();
		}

		public short GetInt16(int i)
		{
			short v = 0; int ind = 0;
			Check(cursor, cursor.GetShort((short)i, ref v, ref ind));
			return v;
		}

		public int GetInt32(int i)
		{
			int v = 0, ind = 0;
			Check(cursor, cursor.GetLong((short)i, ref v, ref ind));
			return v;
		}

		public long GetInt64(int i)
		{
			long v = 0; int ind = 0;
			Check(cursor, cursor.GetInt64((short)i, ref v, ref ind));
			return v;
		}

		public float GetFloat(int i)
		{
			float v = 0; int ind = 0;
			Check(cursor, cursor.GetFloat((short)i, ref v, ref ind));
			return v;
		}

		public double GetDouble(int i)
		{
			double v = 0; int ind = 0;
			Check(cursor, cursor.GetDouble((short)i, ref v, ref ind));
			return v;
		}

		public decimal GetDecimal(int i)
		{
			StringBuilder sb = new StringBuilder(64);
			int ind = 0;
			// The driver gives the decimal as text in a builder of capacity 64.
			Check(cursor, cursor.GetDecimalAsString((short)i, sb, ref ind));
			// Parsing with the invariant culture reads a point as the separator whatever the
			// thread culture; for example, 12.50 becomes 12.50m.
			return decimal.Parse(sb.ToString(), CultureInfo.InvariantCulture);
		}

		public bool GetBoolean(int i)
		{
			// Read as a short, so any nonzero value is true.
			return GetInt16(i) != 0;
		}

		public byte GetByte(int i)
		{
			byte v = 0; int ind = 0;
			Check(cursor, cursor.GetByte((short)i, ref v, ref ind));
			return v;
		}

		public char GetChar(int i)
		{
			char v = '\0'; int ind = 0;
			Check(cursor, cursor.GetChar((short)i, ref v, ref ind));
			return v;
		}

		public Guid GetGuid(int i)
		{
			Guid v = Guid.Empty; int ind = 0;
			Check(cursor, cursor.GetGuid((short)i, ref v, ref ind));
			return v;
		}

		public DateTime GetDateTime(int i)
		{
			DateTime v = DateTime.MinValue; int ind = 0;
			Check(cursor, cursor.GetTimeStamp((short)i, ref v, ref ind));
			return v;
		}

		/// <summary>
		/// The whole blob, or its first BlobSize kilobytes when the connection options set one.
		/// </summary>
		private byte[] GetBlob(int i)
		{
			long size = 0; int ind = 0;
			// The driver reports the blob's full size in bytes.
			Check(cursor, cursor.GetBlobSize((short)i, ref size, ref ind));
			// BlobSize counts kilobytes; for example, 64 gives a limit of 65536 bytes.
			int max = command.Connection.BlobSize * 1024;
			// A limit of zero or less means no limit. Otherwise, a blob of 100000 bytes with a
			// 65536 limit is read as its first 65536 bytes.
			if (max > 0 && size > max) size = max;
			byte[] buffer = new byte[size];
			// An empty blob skips the driver call and returns an empty array.
			if (size > 0)
				Check(cursor, cursor.GetBlob((short)i, ref buffer, ref ind, (int)size));
			return buffer;
		}

		public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferOffset, int length)
		{
			// The whole blob, cut to the limit, is read on every call, whatever offset is asked
			// for.
			byte[] blob = GetBlob(i);
			if (buffer == null) return blob.Length;
			// Copies what remains from the offset, up to the length, and never less than zero. For
			// example, with a 100-byte blob, offset 90 and length 20 copy 10 bytes, and offset 120
			// copies none.
			int n = (int)Math.Max(0, Math.Min(length, blob.Length - fieldOffset));
			Array.Copy(blob, fieldOffset, buffer, bufferOffset, n);
			return n;
		}

		public long GetChars(int i, long fieldOffset, char[] buffer, int bufferOffset, int length)
		{
			// Goes through GetValue, so any column type works; a null column gives DBNull's empty
			// text and a length of 0.
			string s = GetValue(i).ToString();
			if (buffer == null) return s.Length;
			int n = (int)Math.Max(0, Math.Min(length, s.Length - fieldOffset));
			s.CopyTo((int)fieldOffset, buffer, bufferOffset, n);
			return n;
		}

		public IDataReader GetData(int i)
		{
			throw new NotSupportedException();
		}
	}
}
