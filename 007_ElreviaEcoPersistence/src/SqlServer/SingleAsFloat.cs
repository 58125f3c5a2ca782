/*
 * Stores float attributes in a SQL Server FLOAT column: values go out typed as Double and come
 * back as Double narrowed to float.
 */
using System;
using System.Data;

namespace Elrevia.Eco.Persistence.SqlServer
{
	public class SingleAsFloat: Elrevia.Eco.Persistence.Default.AbstractNumericSingleColumnAttribute, ISingleColumnAttributemapping
	{
		#region ISingleColumnAttributemapping Members

		public string ColumnType(int length)
		{
			return "FLOAT";
		}

		public void ValueToParameter(object value, IDataParameter parameter)
		{
			parameter.DbType = DbType.Double;
			parameter.Value = value;
		}

		public object ColumnToValue(object columnValue)
		{
			// Unbox as Double, then narrow to float, dropping the extra precision.
			return (float)(Double)columnValue;
		}

		public bool IsEqual(object value, object columnValue)
		{
			// Converting Double column values first makes the comparison float against float.
			return Elrevia.Eco.Persistence.Default.MappingUtils.SingleEquals(value, columnValue is Double ? ColumnToValue(columnValue) : columnValue);
		}
		#endregion
	}
}
