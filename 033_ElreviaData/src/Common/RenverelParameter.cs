/*
 * Holds the parameters a RenverelCommand binds, and the list that keeps them in binding order. A
 * parameter carries two type descriptions: the ADO.NET DbType, and the driver's RenverelType with
 * a subtype. The DbType setter derives the driver type, and the command reads it when binding. In
 * the collection, a parameter's position decides which statement marker it fills; names serve only
 * for lookups.
 */
namespace Elrevia.Data.Common
{
	using System;
	using System.Collections;
	using System.Data;

	/// <summary>
	/// A parameter of a RenverelCommand. Setting DbType sets RenverelType and RenverelSubType;
	/// either may be set after it for what DbType can't say, such as a text blob.
	/// </summary>
	public class RenverelParameter : MarshalByRefObject, IDbDataParameter, ICloneable
	{
		/// <summary>
		/// The defaults agree with each other: DbType.Object maps to RenverelType.Unknown, which
		/// the command resolves from the value's runtime type at bind time.
		/// </summary>
		private DbType dbType = DbType.Object;
		private RenverelType renverelType = RenverelType.Unknown;
		private RenverelType renverelSubType = RenverelType.Unknown;
		private ParameterDirection direction = ParameterDirection.Input;
		private bool isNullable;
		private string parameterName = "";
		private string sourceColumn = "";
		private DataRowVersion sourceVersion = DataRowVersion.Current;
		private object value;
		private byte precision;
		private byte scale;
		private int size;

		public RenverelParameter() {}

		public RenverelParameter(string name, object value)
		{
			parameterName = name;
			this.value = value;
		}

		/// <summary>
		/// Sets only the driver type; DbType keeps its default Object, so setting DbType afterwards
		/// would overwrite this type.
		/// </summary>
		public RenverelParameter(string name, RenverelType type)
		{
			parameterName = name;
			renverelType = type;
		}

		public DbType DbType
		{
			get { return dbType; }
			set
			{
				dbType = value;
				// The subtype is cleared first, so a subtype set before DbType is lost; set
				// RenverelType or RenverelSubType after DbType to override the mapping.
				renverelSubType = RenverelType.Unknown;
				switch (value)
				{
					case DbType.AnsiString:
					case DbType.String: renverelType = RenverelType.String; break;
					case DbType.AnsiStringFixedLength:
					case DbType.StringFixedLength: renverelType = RenverelType.String; renverelSubType = RenverelType.StringFixed; break;
					// Small and unsigned integers map to a driver integer at least as wide: Byte
					// and SByte to Int16, UInt16 to Int32, UInt32 and UInt64 to Int64.
					case DbType.Byte:
					case DbType.SByte:
					case DbType.Int16: renverelType = RenverelType.Int16; break;
					case DbType.UInt16:
					case DbType.Int32: renverelType = RenverelType.Int32; break;
					case DbType.UInt32:
					case DbType.UInt64:
					case DbType.Int64: renverelType = RenverelType.Int64; break;
					case DbType.Single: renverelType = RenverelType.Single; break;
					case DbType.Double: renverelType = RenverelType.Double; break;
					case DbType.Currency:
					case DbType.VarNumeric:
					case DbType.Decimal: renverelType = RenverelType.Decimal; break;
					case DbType.Boolean: renverelType = RenverelType.Boolean; break;
					case DbType.Date: renverelType = RenverelType.Date; break;
					case DbType.Time: renverelType = RenverelType.Time; break;
					case DbType.DateTime: renverelType = RenverelType.DateTime; break;
					case DbType.Binary: renverelType = RenverelType.Blob; renverelSubType = RenverelType.stBinary; break;
					case DbType.Guid: renverelType = RenverelType.Guid; break;
					// Any other DbType, such as Object or Xml, leaves the type Unknown, so the
					// value decides it at bind time.
					default: renverelType = RenverelType.Unknown; break;
				}
			}
		}

		/// <summary>
		/// Setting this leaves DbType unchanged, so the two can disagree; the command binds with
		/// this value.
		/// </summary>
		public RenverelType RenverelType
		{
			get { return renverelType; }
			set { renverelType = value; }
		}

		public RenverelType RenverelSubType
		{
			get { return renverelSubType; }
			set { renverelSubType = value; }
		}

		public ParameterDirection Direction
		{
			get { return direction; }
			set { direction = value; }
		}

		public bool IsNullable
		{
			get { return isNullable; }
			set { isNullable = value; }
		}

		public string ParameterName
		{
			get { return parameterName; }
			set { parameterName = value; }
		}

		public string SourceColumn
		{
			get { return sourceColumn; }
			set { sourceColumn = value; }
		}

		public DataRowVersion SourceVersion
		{
			get { return sourceVersion; }
			set { sourceVersion = value; }
		}

		public object Value
		{
			get { return value; }
			set { this.value = value; }
		}

		public byte Precision
		{
			get { return precision; }
			set { precision = value; }
		}

		public byte Scale
		{
			get { return scale; }
			set { scale = value; }
		}

		/// <summary>
		/// When nonzero, the command sends Size in place of Precision as the precision argument of
		/// the driver call.
		/// </summary>
		public int Size
		{
			get { return size; }
			set { size = value; }
		}

		/// <summary>
		/// MemberwiseClone copies the fields shallowly, so the copy and the original share a
		/// reference-type Value.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone();
		}

		public override string ToString()
		{
			return parameterName;
		}
	}

	/// <summary>
	/// The parameters of a RenverelCommand, bound to the statement's markers by position.
	/// </summary>
	public class RenverelParameterCollection : ArrayList, IDataParameterCollection
	{
		public RenverelParameter Add(RenverelParameter p)
		{
			base.Add(p);
			return p;
		}

		public RenverelParameter Add(string name, RenverelType type)
		{
			return Add(new RenverelParameter(name, type));
		}

		public new RenverelParameter this[int index]
		{
			get { return (RenverelParameter)base[index]; }
			set { base[index] = value; }
		}

		public RenverelParameter this[string name]
		{
			// A name not in the list makes IndexOf return -1, which the ArrayList indexer rejects
			// with ArgumentOutOfRangeException.
			get { return this[IndexOf(name)]; }
			set { this[IndexOf(name)] = value; }
		}

		object IDataParameterCollection.this[string name]
		{
			get { return this[name]; }
			set { this[name] = (RenverelParameter)value; }
		}

		public bool Contains(string name)
		{
			return IndexOf(name) >= 0;
		}

		public int IndexOf(string name)
		{
			// Matches ignore case and the first one wins, so of two parameters whose names differ
			// only in case, the second can't be reached by name.
			for (int i = 0; i < Count; i++)
				if (string.Compare(this[i].ParameterName, name, true) == 0) return i;
			return -1;
		}

		public void RemoveAt(string name)
		{
			RemoveAt(IndexOf(name));
		}
	}
}
