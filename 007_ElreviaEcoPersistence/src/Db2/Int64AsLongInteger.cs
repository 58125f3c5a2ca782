/*
 * Stores 64-bit integers in a DB2 NUMERIC(18,0) column, sending them typed as Int64 and reading
 * them back as decimal converted to long.
 */
using System;
using System.Data;

namespace Elrevia.Eco.Persistence.Db2
{
	public class Int64AsLongInteger: Elrevia.Eco.Persistence.Default.AbstractNumericSingleColumnAttribute, ISingleColumnAttributemapping
	{
		#region ISingleColumnAttributemapping Members

		public string ColumnType(int length)
		{
			return "NUMERIC(18,0)";
		}

		public void ValueToParameter(object value, IDataParameter parameter)
		{
			parameter.DbType = DbType.Int64;
			parameter.Value = value;
		}

		public object ColumnToValue(object columnValue)
		{
			// Unboxing must name the exact boxed type, so decimal comes first; any other column
			// type throws InvalidCastException.
			return (long)(decimal)columnValue;
		}

		public bool IsEqual(object value, object columnValue)
		{
			// Converting first means model value 5L is compared with 5L rather than with the
			// stored 5m.
			return Elrevia.Eco.Persistence.Default.MappingUtils.SingleEquals(value, columnValue is decimal ? ColumnToValue(columnValue) : columnValue);
		}
		#endregion
	}
}
