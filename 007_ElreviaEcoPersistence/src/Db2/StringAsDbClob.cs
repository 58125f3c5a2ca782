using System;
using System.Data;

namespace Elrevia.Eco.Persistence.Db2
{
	public class StringAsDbClob : Elrevia.Eco.Persistence.Default.AbstractSingleColumnAttribute, ISingleColumnAttributemapping
	{
		#region ISingleColumnAttributemapping Members

		/// <summary>
		/// Maps a string attribute to a DBCLOB column, so the length argument is ignored.
		/// </summary>
		public string ColumnType(int length)
		{
			return "DBCLOB";
		}

		public string DefaultDbValue(string modeledValue)
		{
			return modeledValue;
		}

		/// <summary>
		/// The value must be a non-null string and the parameter a RenverelParameter. The NText subtype
		/// is used here as well as for SQL Server.
		/// </summary>
		public void ValueToParameter(object value, IDataParameter parameter)
		{
			parameter.Value = ((string) value).ToCharArray();
			Elrevia.Data.Common.RenverelParameter p = (Elrevia.Data.Common.RenverelParameter) parameter;
			p.RenverelType = Elrevia.Data.Common.RenverelType.String;
			p.RenverelSubType = Elrevia.Data.Common.RenverelType.NText;
		}

		public object ColumnToValue(object columnValue)
		{
			// The column value is expected as a char array, mirroring how ValueToParameter writes
			// it.
			return new string((char[]) columnValue);
		}

		public bool IsEqual(object value, object columnValue)
		{
			return Elrevia.Eco.Persistence.Default.MappingUtils.SingleEquals(value, columnValue is char[] ? ColumnToValue(columnValue) : columnValue);
		}
		#endregion
	}
}
