/*
 * Maps decimal attributes to a SQL Server DECIMAL column with scale 2, passing values through
 * unchanged both ways and comparing with MappingUtils.SingleEquals.
 */
using System;
using System.Data;

namespace Elrevia.Eco.Persistence.SqlServer
{
	public class DecimalAsDecimal: Elrevia.Eco.Persistence.Default.AbstractNumericSingleColumnAttribute, ISingleColumnAttributemapping
	{
		#region ISingleColumnAttributemapping Members

		public string ColumnType(int length)
		{
			// Precision is capped at 38: length 50 gives DECIMAL(38,2), and length 12 gives
			// DECIMAL(12,2).
			return string.Format("DECIMAL({0:d},2)", Math.Min(length, 38));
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
