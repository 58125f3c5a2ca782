/*
 * Maps decimal attributes to a DB2 DECIMAL column with scale 2, passing values through unchanged
 * both ways and comparing with MappingUtils.SingleEquals.
 */
using System;
using System.Data;

namespace Elrevia.Eco.Persistence.Db2
{
	public class DecimalAsDecimal: Elrevia.Eco.Persistence.Default.AbstractNumericSingleColumnAttribute, ISingleColumnAttributemapping
	{
		#region ISingleColumnAttributemapping Members

		public string ColumnType(int length)
		{
			// Precision is capped at 31: length 40 gives DECIMAL(31,2), and length 10 gives
			// DECIMAL(10,2).
			return string.Format("DECIMAL({0:d},2)", Math.Min(length, 31));
		}

		public void ValueToParameter(object value, IDataParameter parameter)
		{
			parameter.DbType = DbType.Decimal;
			parameter.Value = value;
		}

		public object ColumnToValue(object columnValue)
		{
			return columnValue;
		}

		public bool IsEqual(object value, object columnValue)
		{
			return Elrevia.Eco.Persistence.Default.MappingUtils.SingleEquals(value, columnValue);
		}
		#endregion
	}
}
