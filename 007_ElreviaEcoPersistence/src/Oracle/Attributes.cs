/*
 * Supplies mappings for Oracle column types such as VARCHAR2, NUMBER, CLOB and DATE, alongside
 * overriding versions of some default mappings. The numeric mappings expect column values as boxed
 * decimals, so most ColumnToValue methods unbox a decimal and then narrow it to the .NET type. The
 * LOB mappings set provider-specific blob settings on a RenverelParameter and move text as char
 * arrays.
 */
using System;
using System.Data;

namespace Elrevia.Eco.Persistence.Oracle
{
	using Elrevia.Data.Common;
	using Elrevia.Eco.PersistenceMapping;
	using Elrevia.Eco.Persistence.Default;

    
	public class StringAsVarChar2 : AbstractStringSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return string.Format( "VARCHAR2({0:d})", length );
		}				

		public void ValueToParameter( object value, IDataParameter parameters ) 
		{
			parameters.DbType = DbType.String;
			parameters.Value = value;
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

	public class Int32AsNumber : AbstractNumericSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			// Ten digits with no scale are enough for any Int32 value.
			return "NUMBER(10,0)";
		}

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.Int32;
			parameter.Value = value;
		}

		public object ColumnToValue( object columnValue ) 
		{
			// A boxed decimal has to be unboxed as decimal before it can be narrowed, so 42m
			// becomes 42, and any other boxed type throws InvalidCastException.
			return (int)(decimal)columnValue;
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			return MappingUtils.SingleEquals( value, columnValue );
		}
	}

	public class Int16AsNumber : AbstractNumericSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			// Five digits cover the full Int16 range.
			return "NUMBER(5,0)";
		}

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.Int16;
			parameter.Value = value;
		}

		/// <summary>
		/// Accepts the boxed numeric types the column may come back as and narrows them to short.
		/// Doubles and decimals are rounded with Math.Round's default to-even rule, so 2.5 gives 2
		/// and 3.5 gives 4. Any other type throws with a message that names the value.
		/// </summary>
		private short GetShortValue(object value)
		{
			if (value is short)
				return (short)value;
			// Out-of-range ints wrap in an unchecked context, so 70000 becomes 4464.
			if (value is int)
				return (short)(int)value;
			if (value is double)
				return (short)Math.Round((double)value);
			// The conversion from decimal to short throws OverflowException outside the short
			// range.
			if (value is decimal) 
				return (short)Math.Round((decimal)value);
			throw new Exception( String.Format( PersistenceResources.GetString("sInt16AsNumber_CannotConvert")
				, value.ToString() ) );
		}
		public object ColumnToValue( object columnValue ) 
		{
			// Null and DBNull are both reported as DBNull before GetShortValue runs, since its
			// throw path would call ToString on null.
			if(columnValue == null || columnValue == DBNull.Value) 
				return DBNull.Value ;
            else
			return GetShortValue(columnValue);
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			return MappingUtils.SingleEquals( value, columnValue );
		}
	}

	public class DoubleAsNumber : AbstractNumericSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "NUMBER";
		}

		public void ValueToParameter( object value, IDataParameter parameters ) 
		{
			parameters.DbType = DbType.Double;
			parameters.Value = value;
		}

		public object ColumnToValue( object columnValue ) 
		{
			// Unboxes the decimal and then converts it to double; the second double cast has no
			// further effect.
			return (double)(double)(decimal)columnValue;
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			return MappingUtils.SingleEquals( value, columnValue );
		}
	}

	public class ByteArrayAsBlob : AbstractSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "BLOB";
		}
		
		public string DefaultDbValue( string modeledValue )
		{
			return modeledValue;
		}

		/// <summary>
		/// The cast to RenverelParameter requires the Elrevia Data Provider; any other IDataParameter
		/// throws.
		/// </summary>
		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.Binary;
			((RenverelParameter)parameter).RenverelType = RenverelType.Blob ;
			((RenverelParameter)parameter).RenverelSubType = (RenverelType)Elrevia.Data.Common.BlobSubType.Binary ;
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

	public class StringAsClob : AbstractSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "CLOB";
		}

		public string DefaultDbValue( string modeledValue )
		{
			return modeledValue;
		}

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			// The text is passed as a char array with the Text blob subtype, and a null string
			// throws NullReferenceException.
			parameter.Value = ((string)value).ToCharArray();
			((RenverelParameter)parameter).RenverelType = RenverelType.Blob ;
			((RenverelParameter)parameter).RenverelSubType = (RenverelType)Elrevia.Data.Common.BlobSubType.Text;
		}

		public object ColumnToValue( object columnValue ) 
		{
			// Expects the column as a char array, so DBNull fails the cast.
			return new string((char[])columnValue);
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			// The raw column value, a char[], is compared as the string it holds.
			return MappingUtils.SingleEquals( value, columnValue is char[] ? ColumnToValue( columnValue ) : columnValue );
		}
	}

	public class StringAsNClob : AbstractSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "NCLOB";
		}

		public string DefaultDbValue( string modeledValue )
		{
			return modeledValue;
		}

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			// Uses the same char-array handling as StringAsClob, for the NCLOB column.
			parameter.Value = ((string)value).ToCharArray();
			
			((RenverelParameter)parameter).RenverelType = RenverelType.Blob ;
			((RenverelParameter)parameter).RenverelSubType = (RenverelType)Elrevia.Data.Common.BlobSubType.Text;
		}

		public object ColumnToValue( object columnValue ) 
		{
			return new string((char[])columnValue);
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			return MappingUtils.SingleEquals( value, columnValue is char[] ? ColumnToValue( columnValue ) : columnValue );
		}
	}

    

	public class DateTimeAsDate : AbstractSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "DATE";
		}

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
			// Values under two seconds apart count as equal, so 08:00:00 and 08:00:01.9 match; the
			// casts fail on DBNull.
			TimeSpan dif = ((DateTime)columnValue).Subtract( (DateTime)value );
			if ( dif.Ticks < 0 )
				dif = dif.Negate();
			return dif < new TimeSpan( 0, 0, 2 );
		}
	}

    public class DateTimeAsTime : AbstractSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "TIME";
		}

		public string DefaultDbValue( string modeledValue )
		{
			return modeledValue;
		}

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			// A TIME column is filled from a full DateTime parameter, and the comparison below
			// applies the two-second tolerance to the whole DateTime.
			parameter.DbType = DbType.DateTime;
			parameter.Value = value;
		}

		public object ColumnToValue( object columnValue ) 
		{
			return columnValue;
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			TimeSpan dif = ((DateTime)columnValue).Subtract( (DateTime)value );
			if ( dif.Ticks < 0 )
				dif = dif.Negate();
			return dif < new TimeSpan( 0, 0, 2 );
		}
	}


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
			// DBNull is handled before the bool cast, which would throw on it.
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
				// Unlike the default mapping, this one unboxes the column value as decimal, and
				// any nonzero value, such as 2m, reads as true.
				if ((decimal)columnValue == 0)
					return false;
				else
					return true;
			}
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			// Converting first makes a bool compare with a bool, since a raw decimal 1m would
			// never equal true.
			return  MappingUtils.SingleEquals( value , this.ColumnToValue(columnValue));
		}

		/// <summary>
		/// Matches the 1 written for true.
		/// </summary>
		public string TrueString { get { return "1";} }
	}

	public class DecimalAsDecimal : AbstractNumericSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			// Precision is capped at 38, so a length of 50 gives DECIMAL(38,2) and 12 gives
			// DECIMAL(12,2).
			return string.Format( "DECIMAL({0:d},2)", Math.Min(length, 38) );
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
			// The decimal is unboxed and then converted to float, losing digits beyond float
			// precision.
			return (float)(float)(decimal)columnValue;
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
			// The value is unboxed as byte and widened to short for the Int16 parameter, so byte 7
			// is sent as short 7.
			parameter.Value = (short)(byte)value;
		}

		public object ColumnToValue( object columnValue ) 
		{
			// The conversion from decimal to byte throws OverflowException outside 0 to 255, so
			// 256m cannot be read.
			return (byte)(decimal)columnValue;
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			return MappingUtils.SingleEquals( (short)(byte)value, columnValue );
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
			parameter.DbType = DbType.Int64;
			parameter.Value = value;
		}

		public object ColumnToValue( object columnValue ) 
		{
			return (long)(decimal)columnValue;
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			// Only a decimal column value is converted to long, while DBNull and other types are
			// compared unchanged.
			return MappingUtils.SingleEquals( value, columnValue is decimal ? ColumnToValue( columnValue ) : columnValue );
		}
	}

}
