/*
 * Adds mappings for Interbase-style column types that the default set lacks or defines
 * differently. The blob mappings set the provider-specific type and subtype on a
 * RenverelParameter, so they fail with InvalidCastException for any other IDataParameter. The
 * remaining mappings adjust what comes back: they trim padding from fixed Unicode strings, cap
 * decimal precision and convert decimal results to long.
 */
using System;
using System.Data;

namespace Elrevia.Eco.Persistence.Interbase
{
	using Elrevia.Data.Common;
	using Elrevia.Eco.PersistenceMapping;
	using Elrevia.Eco.Persistence.Default;

	public class ByteArrayAsRenverelBlob : AbstractSingleColumnAttribute, ISingleColumnAttributemapping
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
		/// The Binary subtype makes the provider send the bytes unchanged; the cast requires
		/// RenverelParameter.
		/// </summary>
		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.Binary ;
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

	public class StringAsRenverelBlob : AbstractSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "BLOB SUB_TYPE 1";
		}

		public string DefaultDbValue( string modeledValue )
		{
			return modeledValue;
		}

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			// The string goes in as a char array with the Text subtype, and a null value throws
			// NullReferenceException from ToCharArray.
			parameter.Value = ((string)value).ToCharArray();
			((RenverelParameter)parameter).RenverelType = RenverelType.Blob ;
			((RenverelParameter)parameter).RenverelSubType = (RenverelType)Elrevia.Data.Common.BlobSubType.Text;
		}

		public object ColumnToValue( object columnValue ) 
		{
			// The column is expected as a char array and is rebuilt into a string.
			return new string((char[])columnValue);
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			return MappingUtils.SingleEquals( value, columnValue );
		}
	}

	public class StringAsNCharUnicode : AbstractStringSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return string.Format( "CHAR({0:d}) CHARACTER SET UNICODE_FSS", length );
		}				

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.StringFixedLength;
			parameter.Value = value;
		}

		/// <summary>
		/// The fixed-width column comes back padded with blanks to its width in bytes; the value (and
		/// what optimistic locking compares) is the string that was saved.
		/// </summary>
		public object ColumnToValue( object columnValue ) 
		{
			// Only trailing blanks are removed, so a CHAR(5) value "ab   " reads back as "ab".
			// Blanks that the saved string itself ended with are lost the same way, and DBNull
			// passes through.
			return columnValue is string ? ((string)columnValue).TrimEnd( ' ' ) : columnValue;
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			// Trimming first lets a padded column value equal the unpadded string held in memory.
			return MappingUtils.SingleEquals( value, ColumnToValue( columnValue ) );
		}
	}

	public class CharAsNCharUnicode : AbstractStringSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "NCHAR(1) CHARACTER SET UNICODE_FSS" ;
		}				

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.StringFixedLength;
			// The char is wrapped as a one-character string, as in the default CharAsChar.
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

	public class DecimalAsDecimal : AbstractNumericSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			// Precision is capped at 18, so a length of 25 yields DECIMAL(18,2) while 10 yields
			// DECIMAL(10,2).
			return string.Format( "DECIMAL({0:d},2)", Math.Min(length, 18) );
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
			parameter.DbType = DbType.Int64;
			parameter.Value = value;
		}

		public object ColumnToValue( object columnValue ) 
		{
			// The column comes back as a boxed decimal, which must be unboxed as decimal before it
			// is narrowed to long, so 42m becomes 42L.
			return (long)(decimal)columnValue;
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			// Only decimals are converted, and any other column value, such as DBNull, is compared
			// as it is.
			return MappingUtils.SingleEquals( value, columnValue is decimal ? ColumnToValue( columnValue ) : columnValue );
		}
	}

}
