using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldPMDefs;

namespace Elrevia.Eco.Internal.BoldDBInterfaces {
    /// <summary>
    /// Contract for a database connection: transactions, opening and closing, and lending out query
    /// objects.
    /// </summary>
    public interface IBoldDataBase {
        // turning a transaction on
        void StartTransaction();

        // stores the data and turns the transaction off
        void Commit();

        // "undo" a portion of db functions, keeps transaction on
        void RollBack();

        // connect to the database
        void Open();

        // disconnect from the database
        void Close();

        // whether a transaction is open
        bool InTransaction { get; }

        // useful for checking "state" being on top system or leaf system
        [Browsable(false)]
        bool IsSqlBased { get; }

        // create a new query object
        IBoldQuery GetQuery();

        // release a query object
        void ReleaseQuery(ref IBoldQuery Query);

        // create an execQuery
        IBoldExecQuery GetExecQuery();

        // release an execQuery
        void ReleaseExecQuery(ref IBoldExecQuery Query);

        // Ask the underlying component to release cached data, such as TQuery query plans.
        void ReleaseCachedObjects();

        // check if a table exists in the DB
        bool TableExists([In] string TableName);

        // Given a table, return a string containing all columns which
        // are part of that table's primary index. 
        string GetPrimaryIndexColumnsForTable(string TableName);

        // Given a table return a result set for the database index definitions for that table.
        DataTable GetIndexDefsForTable(string TableName);
    }

    /// <summary>
    /// Forward-only cursor over a query result. Call Open before First and Next.
    /// </summary>
    public interface IBoldDataSet {
        // close a query after fetch.
        void Close();

        // find a field in the table
        IBoldField FieldByName([In] string FieldName);

        // find a field in the table (if none, return nil)
        IBoldField FindField([In] string FieldName);

        // go to first row in the result, used after a fetch
        void First();

        // go to next row in the result, used after First
        void Next();

        // activate a query
        void Open();

        // Skip rows in the table
        int MoveBy(int Distance);

        // whether the rows are all read
        bool Eof { get; }

        // a column of the current row by its position
        [System.Runtime.CompilerServices.IndexerName("Fields")]
        IBoldField this[int Index] { get; }
    }

    /// <summary>
    /// IBoldExecQuery is used for DATA-MANIPULATION-LANGUAGE, (INSERT, UPDATE, DELETE)
    /// Do not use it for any kind of fetching of records: Select, Show Tables etc.
    /// I.e it should not return a cursor
    /// </summary>
    public interface IBoldExecQuery {
        /// <summary>
        /// Marks the start of a group of statements run as a batch. End the batch with either
        /// EndSQLBatch or FailSQLBatch.
        /// </summary>
        void StartSQLBatch();
        /// <summary>
        /// Ends a batch that succeeded.
        /// </summary>
        void EndSQLBatch();
        /// <summary>
        /// Ends a batch after a failure.
        /// </summary>
        void FailSQLBatch();

        // activate a query
        void ExecSQL();

        // set the a new SQL statement
        void AssignSQLText(string SQL);

        // remove all parameter values
        void ClearParams();

        // find a parameter with a name
        IDataParameter ParamByName([In] string Value, DbType FieldType);
    }

    /// <summary>
    /// Parameter handling shared by query objects.
    /// </summary>
    public interface IBoldParameterized {
        // remove all parameter values
        void ClearParams();

        // find a parameter with a name
        IDataParameter ParamByName([In] string Value, DbType FieldType);

        /// <summary>
        /// Creates a parameter with the given type, name, direction and size.
        /// </summary>
        IDataParameter Createparam(DbType FldType, [In] string ParamName, TParamType ParamType, int Size);
    }

    /// <summary>
    /// A query that returns rows. Use IBoldExecQuery for statements that do not return a cursor.
    /// </summary>
    public interface IBoldQuery : IBoldDataSet {
        // set the a new SQL statement
        void AssignSQLText(string SQL);

        // remove all parameter values
        void ClearParams();

        // find a parameter with a name
        IDataParameter ParamByName([In] string Value, DbType FieldType);
    }

    /// <summary>
    /// Callback that supplies the database when it is needed.
    /// </summary>
    /// <summary>A column of the current row of a data set.</summary>
    public interface IBoldField {
        string FieldName { get; }
        bool IsNull { get; }
        object Value { get; }
        short AsInt16 { get; }
        int AsInt32 { get; }
    }

    public delegate IBoldDataBase TBoldGetDatabaseEvent();
}
