/*
 * Supplies SQL Server mappings for DATETIME, IMAGE and TEXT columns. The date mapping raises
 * values earlier than SqlDateTime can hold and compares with a two-second tolerance. The IMAGE and
 * TEXT mappings set blob settings on a RenverelParameter, so any other parameter type makes the
 * cast throw.
 */
using System;
using System.Data;
using System.Data.SqlTypes;

namespace Elrevia.Eco.Persistence.SqlServer
{
	using Elrevia.Data.Common;
	using Elrevia.Eco.PersistenceMapping;
	using Elrevia.Eco.Persistence.Default;

	public class DateTimeAsDateTime : AbstractSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "DATETIME";
		}

		public string DefaultDbValue( string modeledValue )
		{
			return modeledValue;
		}

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			parameter.DbType = DbType.DateTime;
			// Any DateTime earlier than SqlDateTime.MinValue, such as DateTime.MinValue, is sent
			// as SqlDateTime.MinValue.Value instead, and later values pass unchanged.
			if ( (DateTime)value < SqlDateTime.MinValue.Value ) 
				// Min 1/1-1753
				parameter.Value = SqlDateTime.MinValue.Value;
			else
				parameter.Value = value;
		}

		public object ColumnToValue( object columnValue ) 
		{
			return columnValue;
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			// Values under two seconds apart count as equal, and both sides must be DateTime, so
			// DBNull throws.
			TimeSpan dif = ((DateTime)columnValue).Subtract( (DateTime)value );
			if ( dif.Ticks < 0 )
				dif = dif.Negate();
			return dif < new TimeSpan( 0, 0, 2 );
		}
	}

	public class ByteArrayAsImage : AbstractSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "IMAGE";
		}

		public string DefaultDbValue( string modeledValue )
		{
			return modeledValue;
		}

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			// The cast requires RenverelParameter; the Binary subtype sends the bytes unchanged.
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
	public class StringAsText : AbstractSingleColumnAttribute, ISingleColumnAttributemapping
	{
		public string ColumnType( int length )
		{
			return "TEXT";
		}

		public string DefaultDbValue( string modeledValue )
		{
			return modeledValue;
		}

		public void ValueToParameter( object value, IDataParameter parameter ) 
		{
			// The string is sent as a char array with the Text subtype, and a null string throws
			// from ToCharArray.
			parameter.Value = ((string)value).ToCharArray();
			((RenverelParameter)parameter).RenverelType = RenverelType.Blob ;
			((RenverelParameter)parameter).RenverelSubType = (RenverelType)Elrevia.Data.Common.BlobSubType.Text;
		}

		public object ColumnToValue( object columnValue ) 
		{
			// Expects the column back as a char array and rebuilds the string from it.
			return new string((char[])columnValue);
		}

		public bool IsEqual( object value, object columnValue ) 
		{
			return MappingUtils.SingleEquals( value, columnValue );
		}
	}

}
