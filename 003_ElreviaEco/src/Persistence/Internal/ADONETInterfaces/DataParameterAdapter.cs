using System;
using System.Data;

namespace Elrevia.Eco.Persistence.Internal.ADONETInterfaces
{
	/// <summary>
	/// A command's parameter as the mappers set it: a null value (null or DBNull) is handed to the provider as
	/// DBNull, and the connection adapter first makes the parameter nullable, as its provider needs. Written from
	/// its callers, the command adapter's ParamByName and Createparam.
	/// </summary>
	public class DataParameterAdapter : IDataParameter
	{
		readonly IDataParameter parameter;
		readonly AbstractDbConnectionAdapter connectionAdapter;

		public DataParameterAdapter(IDataParameter Parameter, AbstractDbCommandAdapter CommandAdapter, AbstractDbConnectionAdapter ConnectionAdapter)
		{
			parameter = Parameter;
			connectionAdapter = ConnectionAdapter;
		}

		public IDataParameter DataParameter => parameter;

		public object Value
		{
			get { return parameter.Value; }
			set
			{
				if (value == null || value == DBNull.Value)
				{
					connectionAdapter.MakeParameterNullable(parameter);
					parameter.Value = DBNull.Value;
				}
				else
					parameter.Value = value;
			}
		}

		public DbType DbType { get { return parameter.DbType; } set { parameter.DbType = value; } }
		public ParameterDirection Direction { get { return parameter.Direction; } set { parameter.Direction = value; } }
		public bool IsNullable => parameter.IsNullable;
		public string ParameterName { get { return parameter.ParameterName; } set { parameter.ParameterName = value; } }
		public string SourceColumn { get { return parameter.SourceColumn; } set { parameter.SourceColumn = value; } }
		public DataRowVersion SourceVersion { get { return parameter.SourceVersion; } set { parameter.SourceVersion = value; } }
	}
}
