/*
 * Holds the shared base pieces the column mappings build on: a DBNull-aware equality test and
 * default SQL literals for numeric and string columns.
 */
using System;
using Elrevia.Eco.PersistenceMapping;

namespace Elrevia.Eco.Persistence.Default
{
	public sealed class MappingUtils
	{
		private MappingUtils()
		{}

		public static bool SingleEquals( object value1, object value2 )
		{
			// Identical references match here, including two nulls or two DBNull.Value.
			if ( value1 == value2 )
				return true;
			else if ( value1 == DBNull.Value || value2 == DBNull.Value )
				return false;
			return value1.Equals( value2 );
		}
	}

	public class AbstractSingleColumnAttribute
	{
		public string ColumnName( string name )
		{
			return name;
		}
	}


	public class AbstractNumericSingleColumnAttribute : AbstractSingleColumnAttribute
	{
		public string DefaultDbValue( string modeledValue )
		{
			if ( modeledValue == null || modeledValue.Length == 0 )
				return "0";
			return modeledValue;
		}
	}
	

	public class AbstractStringSingleColumnAttribute : AbstractSingleColumnAttribute
	{
		public string DefaultDbValue( string modeledValue )
		{
			if ( modeledValue == null || modeledValue.Length == 0 )
				return "''";
			// For example, abc becomes 'abc', while input that already starts with either quote is
			// left as is.
			if ( modeledValue[0] != '\'' && modeledValue[0] != '"' )
				return "'" + modeledValue + "'";
			return modeledValue;
		}
	}


}
