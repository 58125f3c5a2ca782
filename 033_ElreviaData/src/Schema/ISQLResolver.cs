using System.Data;
using Elrevia.Data.Common;
namespace Elrevia.Data.Schema {

	/// <summary>
	/// The ISQLResolver Service is used to create an update sql for
	/// updates through a DataSet
	/// </summary>
	public interface ISQLResolver 
	{
    /// <summary>
    /// The quote prefix and suffix wrap object names in the generated SQL.
    /// </summary>
    string QuotePrefix {get; set;}
    string QuoteSuffix {get; set;}
    /// <summary>
    /// Columns named in ReadOnly and ExcludeFilter are left out of the generated statements.
    /// </summary>
    string[] ReadOnly {get; set;}
    string[] ExcludeFilter {get; set;}
    /// <summary>
    /// Row is the row currently being resolved into a statement.
    /// </summary>
    DataRow Row {get; set;}
    string GetInsertSQL(IDbConnection Conn, IDbCommand Command, DataRowCollection columns, string TableName);
    /// <summary>
    /// UpdateMode controls how the WHERE clause locates the original row.
    /// </summary>
    string GetUpdateSQL(IDbConnection Conn, IDbCommand Command, DataRowCollection columns, string TableName, RenverelUpdateMode UpdateMode);
    string GetDeleteSQL(IDbConnection Conn, IDbCommand Command, DataRowCollection columns, string TableName, RenverelUpdateMode UpdateMode);
    /// <summary>
    /// Unlike the other builders, GetSelectSQL takes no command, because it binds no parameters.
    /// </summary>
    string GetSelectSQL(IDbConnection Conn, DataRowCollection columns, string TableName);
	}		
}
