/*
 * Maps individual .NET values to single database columns, with one class for each pairing of a
 * .NET type and an SQL column type. Each class names its column type in ColumnType and prepares a
 * command parameter in ValueToParameter. ColumnToValue turns a value read back from the database
 * into the .NET value. IsEqual decides whether a held value still matches a column value, mostly
 * through MappingUtils.SingleEquals. Default literals come from the abstract base classes or from
 * a class's own DefaultDbValue.
 */
using System;
using System.Data;
using Elrevia.Eco.PersistenceMapping;

namespace Elrevia.Eco.Persistence.Default
{
	

    /// <summary>
    /// Stores a single char in a one-character fixed column, writing it as a string and reading
    /// back its first character.
    /// </summary>
    public class CharAsChar : AbstractStringSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "CHAR(1)";
		}				

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.StringFixedLength;
			// The value must be a boxed char; it is wrapped as a one-character string for the
			// parameter.
			parameter.Value = new string( (char)value, 1 );
		}
		
		public object ColumnToValue( object columnValue ) 
		{
			// An empty string from the column throws IndexOutOfRangeException, and a DBNull column
			// value fails the cast.
			return ((string)columnValue)[0];
		}

		/// <summary>
		/// Compares the char as a one-character string with the raw column value, a string, so
		/// the two match in type.
		/// </summary>
		public bool IsEqual( object value, object columnValue ) 
		{
			return MappingUtils.SingleEquals( new string( (char)value, 1 ), columnValue );
		}
	}

    public class CharAsNChar : AbstractStringSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "NCHAR(1)";
		}				

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.StringFixedLength;
			parameter.Value = new string( (char)value, 1 );
		}
		
		public object ColumnToValue( object columnValue ) 
		{
			return ((string)columnValue)[0];
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			return MappingUtils.SingleEquals( new string( (char)value, 1 ), columnValue );
		}
	}

    
	public class StringAsChar : AbstractStringSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			// The length fills in the SQL type, so 20 yields CHAR(20).
			return string.Format( "CHAR({0:d})", length );
		}				

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			// The parameter is typed StringFixedLength to go with the CHAR column, and the string
			// is passed as is, with no padding added.
			parameter.DbType = DbType.StringFixedLength;
			parameter.Value = value;
		}
		
		public object ColumnToValue( object columnValue ) 
		{
			return columnValue;
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			return MappingUtils.SingleEquals( value, columnValue );
		}
	}

    
	public class StringAsNChar : AbstractStringSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return string.Format( "NCHAR({0:d})", length );
		}				

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.StringFixedLength;
			parameter.Value = value;
		}
		
		public object ColumnToValue( object columnValue ) 
		{
			return columnValue;
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			return MappingUtils.SingleEquals( value, columnValue );
		}
	}



	public class StringAsVarChar : AbstractStringSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return string.Format( "VARCHAR({0:d})", length );
		}				

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.String;
			parameter.Value = value;
		}

		public object ColumnToValue( object columnValue ) 
		{
			return columnValue;
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			return MappingUtils.SingleEquals( value, columnValue );
		}
	}

	public class StringAsNVarChar : AbstractStringSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return string.Format( "NVARCHAR({0:d})", length );
		}				

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.String;
			parameter.Value = value;
		}

		public object ColumnToValue( object columnValue ) 
		{
			return columnValue;
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			return MappingUtils.SingleEquals( value, columnValue );
		}
	}

	public class Int32AsInteger : AbstractNumericSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "INTEGER";
		}

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.Int32;
			parameter.Value = value;
		}

		public object ColumnToValue( object columnValue ) 
		{
			return columnValue;
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			return MappingUtils.SingleEquals( value, columnValue );
		}
	}

	public class DecimalAsDecimal : AbstractNumericSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			// The length becomes the precision with a fixed scale of two, so 10 yields
			// DECIMAL(10,2).
			return string.Format( "DECIMAL({0:d},2)", length );
		}

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.Decimal;
			parameter.Value = value;
		}

		public object ColumnToValue( object columnValue ) 
		{
			return columnValue;
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			return MappingUtils.SingleEquals( value, columnValue );
		}
	}

	public class Int64AsLongInteger : AbstractNumericSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "NUMERIC(18,0)";
		}

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			// The parameter is typed Int64 to match the NUMERIC(18,0) column, which holds 64-bit
			// values.
			parameter.DbType = DbType.Int64;
			parameter.Value = value;
		}

		public object ColumnToValue( object columnValue ) 
		{
			// DBNull passes through, and anything else goes through Convert.ToInt64, so a decimal
			// such as 42m read from the NUMERIC column becomes the long 42.
			if (columnValue == System.DBNull.Value)
				return columnValue;
			return Convert.ToInt64( columnValue );
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			// The column value is converted first because a boxed long only equals another boxed
			// long, so comparing 42L with a raw 42m would give false.
			return MappingUtils.SingleEquals( value, this.ColumnToValue(columnValue) );
		}
	}

    /// <summary>
    /// Stores a bool as 0 or 1 in an INTEGER column and keeps DBNull as DBNull in both directions.
    /// </summary>
    public class BooleanAsInteger : AbstractSingleColumnAttribute, ISingleColumnAttributemapping, INonBooleanBooleanMapping
	{
		public string ColumnType( int length )
		{
			return "INTEGER";
		}

		public string DefaultDbValue( string modeledValue )
		{
			if ( modeledValue == null || modeledValue.Length == 0 )
				return "0";
			return modeledValue;
		}

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.Int32;
			// DBNull is checked before the cast to bool, which would throw on it.
			if (value == System.DBNull.Value)
				parameter.Value = System.DBNull.Value;
			else if ((bool)value)
				parameter.Value = 1;
			else
				parameter.Value = 0;
		}

		public object ColumnToValue( object columnValue ) 
		{
			if (columnValue == System.DBNull.Value)
				return System.DBNull.Value;
			else
			{
				// The unbox needs a boxed Int32, and any nonzero value, such as 5, reads back as
				// true.
				if ((int)columnValue == 0)
					return false;
				else
					return true;
			}
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			// Both sides are compared as bool, or as DBNull when the column is null.
			return  MappingUtils.SingleEquals( value , this.ColumnToValue(columnValue));
		}

		/// <summary>
		/// Matches the 1 that ValueToParameter writes for true.
		/// </summary>
		public string TrueString { get { return "1";} }
	}

	public class Int16AsSmallint : AbstractNumericSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "SMALLINT";
		}

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.Int16;
			parameter.Value = value;
		}

		public object ColumnToValue( object columnValue ) 
		{
			return columnValue;
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			return MappingUtils.SingleEquals( value, columnValue );
		}
	}

    public class ByteAsSmallInt : AbstractNumericSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "SMALLINT";
		}

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.Int16;
			// Unboxing needs the exact type, so the value is unboxed as byte and then widened; a
			// byte 200 is sent as the short 200.
			parameter.Value = (short)(byte)value;
		}

		public object ColumnToValue( object columnValue ) 
		{
			// The column is expected as a boxed short, and narrowing keeps only the low byte in an
			// unchecked context, so 300 would read back as 44.
			return (byte)(short)columnValue;
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			// The byte is widened to short so it compares equal to a raw short column value, since
			// a boxed byte and a boxed short never match.
			return MappingUtils.SingleEquals( (short)(byte)value, columnValue );
		}
	}

	public class DoubleAsDouble : AbstractNumericSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "DOUBLE PRECISION";
		}

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.Double;
			parameter.Value = value;
		}

		public object ColumnToValue( object columnValue ) 
		{
			return columnValue;
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			return MappingUtils.SingleEquals( value, columnValue );
		}
	}

	public class SingleAsSingle : AbstractNumericSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "FLOAT";
		}

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.Double;
			parameter.Value = value;
		}

		public object ColumnToValue( object columnValue ) 
		{
			if (columnValue == System.DBNull.Value)
				return columnValue;
			// Converts whatever numeric type the provider returns, such as a double, to float so
			// that IsEqual compares float with float.
			return Convert.ToSingle( columnValue );
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			return MappingUtils.SingleEquals( value, this.ColumnToValue(columnValue) );
		}
	}

	public class DateTimeAsTimeStamp : AbstractSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "TIMESTAMP";
		}
		
		/// <summary>
		/// The modeled default is returned unchanged, with no quoting, unlike the string mappings.
		/// </summary>
		public string DefaultDbValue( string modeledValue )
		{
			return modeledValue;
		}

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.DateTime;
			parameter.Value = value;
		}

		public object ColumnToValue( object columnValue ) 
		{
			return columnValue;
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			// A difference under two seconds counts as equal, so 10:00:00 against 10:00:01.5
			// matches while values exactly two seconds apart do not. Neither side may be DBNull,
			// because the casts would throw.
			TimeSpan dif = ((DateTime)columnValue).Subtract( (DateTime)value );
			if ( dif.Ticks < 0 )
				dif = dif.Negate();
			return dif < new TimeSpan( 0, 0, 2 );
		}
	}

    
	public class TimeSpanAsTimeStamp : AbstractSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "TIMESTAMP";
		}
		
		public string DefaultDbValue( string modeledValue )
		{
			return modeledValue;
		}

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.Time;
			parameter.Value = value;
		}

		public object ColumnToValue( object columnValue ) 
		{
			return columnValue;
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			// Uses the same two-second tolerance as DateTimeAsTimeStamp, applied to TimeSpan
			// values.
			TimeSpan dif = ((TimeSpan)columnValue).Subtract( (TimeSpan)value );
			if ( dif.Ticks < 0 )
				dif = dif.Negate();
			return dif < new TimeSpan( 0, 0, 2 );
		}
	}

}
