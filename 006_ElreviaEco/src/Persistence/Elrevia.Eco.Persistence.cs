using System.Data;
namespace Elrevia.Eco.Persistence
{
	/// <summary>
	/// Defines the mapping between a value and one or 
	/// more database columns.
	/// </summary>
	public interface IAttributemapping
	{
		/// <summary>
		/// The arrays from ColumnNames, ColumnTypes and DefaultDbValues should line up with the
		/// parameters and column values, one entry per column.
		/// </summary>
		string[] ColumnNames(string name);

		string[] ColumnTypes(int length);

		string[] DefaultDbValues(string modeledValue);

		/// <summary>
		/// Fills one parameter per mapped column, in the same order as ColumnNames.
		/// </summary>
		void ValueToParameters(object value, IDataParameter[] parameters);

		object ColumnsToValue(object[] columnValues);

		/// <summary>
		/// Compares an in-memory value with stored columns without building a new value.
		/// </summary>
		bool IsEqual(object value, object[] columnValues);
	}
	/// <summary>
	/// Defines the mapping between a value and a single
	/// database column.
	/// </summary>
	public interface ISingleColumnAttributemapping
	{
		string ColumnName(string name);

		string ColumnType(int length);

		string DefaultDbValue(string modeledValue);

		void ValueToParameter(object value, IDataParameter parameter);

		object ColumnToValue(object columnValue);

		bool IsEqual(object value, object columnValue);
	}

	/// <summary>
	/// Denotes an implementation of mapping a boolean value to a 
	/// store that uses some other type.
	/// </summary>
	public interface INonBooleanBooleanMapping
	{
		/// <summary>
		/// The stored value that means true in the non-boolean store.
		/// </summary>
		string TrueString { get; }
	}
}
