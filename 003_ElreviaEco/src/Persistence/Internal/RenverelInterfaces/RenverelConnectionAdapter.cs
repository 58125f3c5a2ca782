/*
 * Connects the framework's abstract database layer to the Renverel provider. The connection
 * adapter lists tables and indexes from the connection metadata, marks parameters nullable, and
 * creates commands that it ties to the active transaction and counts. Each command adapter adds
 * typed parameters to its RenverelCommand and copies the parameter total into ParameterCount just
 * before a reader is opened or SQL is executed.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;

using Elrevia.Data.Common;
using Elrevia.Data.Provider;
using Elrevia.Data.Schema;
using Elrevia.Eco.Persistence.Internal.ADONETInterfaces;
using Elrevia.Eco.Persistence.Configuration;

namespace Elrevia.Eco.Persistence.Internal.RenverelInterfaces
{
  /// <summary>
  /// Adapts a RenverelConnection to the framework's abstract connection, supplying table lists, primary
  /// and non-unique index lookups, nullable parameters and transaction-bound commands.
  /// </summary>
  public class RenverelConnectionAdapter : AbstractDbConnectionAdapter
  {
    public RenverelConnectionAdapter(SqlDatabaseConfig SQLDatabaseConfig, RenverelConnection Connection)
      : base(SQLDatabaseConfig, (IDbConnection)Connection)
    {
      // Queries for this connection use question-mark placeholders for their parameters.
      ParameterMode = QueryParameterMode.pmQuestionMarks;
      connection = Connection;
    }

    protected internal override bool SupportsDefaultColumnValues() => true;

    private static void AddTableNames(ref TableListContext p, TableType Tp)
    {
      DataTable l = p.MetaData.GetTables(p.Pattern, Tp);
      for (int i = 0; i < l.Rows.Count; i++)
      {
        DataRow j = l.Rows[i];
        // Only the value at column position 3 is taken and trimmed; names are appended to whatever
        // the list already holds, with no check for duplicates.
        p.TableNameList.Add(Elrevia.Vcl.SysUtils.Unit.Trim(j[3].ToString()));
      }
    }

    protected internal override void AllTableNames(string Pattern, bool SystemTables, System.Collections.Specialized.StringCollection TableNameList)
    {
      // The context struct is passed by ref so both AddTableNames calls share one pattern, list
      // and metadata object.
      TableListContext p = default(TableListContext);
      p.TableNameList = TableNameList;
      p.Pattern = Pattern;
      // "*" is turned into an empty pattern before the metadata query. For example,
      // AllTableNames("*", true, list) queries ordinary tables with "" and then adds system tables
      // after them.
      if (p.Pattern == "*") p.Pattern = "";
      p.MetaData = Connection.GetMetaData();
      AddTableNames(ref p, TableType.Table);
      if (SystemTables) AddTableNames(ref p, TableType.SystemTable);
    }

    protected internal Elrevia.Data.Provider.RenverelConnection Connection => connection;

    protected internal override bool AlwaysReadInTransactions() => true;

    protected internal override void MakeParameterNullable(IDataParameter Parameter)
    {
      RenverelParameter renverel;
      // A hard cast, so the parameter must be a RenverelParameter, such as one made by
      // Createparam.
      renverel = (Elrevia.Data.Common.RenverelParameter)(object)Parameter;
      renverel.IsNullable = true;
    }

    protected internal override AbstractDbCommandAdapter CreateCommand()
    {
      RenverelCommand Command = new Elrevia.Data.Provider.RenverelCommand();
      Command.Connection = Connection;
      // An explicit transaction takes priority over the implicit one; with neither active, no
      // transaction is set on the command.
      if (InTransaction) Command.Transaction = CurrentTransaction;else if (InImplicitTransaction) Command.Transaction = ImplicitTransaction;
      AbstractDbCommandAdapter result = new RenverelCommandAdapter(Command, this);
      // AllocatedQueries goes up once for every command created here.
      AllocatedQueries++;
      return result;
    }

    public override string GetPrimaryIndexColumnsForTable(string TableName)
    {
      DataTable l;
      ISQLMetaData n = Connection.GetMetaData();
      l = n.GetIndices(TableName, IndexType.Primary);
      // Only the ColumnName of the first row is returned, and an empty string means the table has
      // no primary index.
      if (l.Rows.Count > 0) return l.Rows[0]["ColumnName"].ToString();else return "";
    }

    public override DataTable GetIndexDefsForTable(string TableName)
    {
      ISQLMetaData j = Connection.GetMetaData();
      return j.GetIndices(TableName, IndexType.NonUnique);
    }

    internal Elrevia.Data.Provider.RenverelConnection connection;
  }

  public class RenverelCommandAdapter : AbstractDbCommandAdapter
  {
    public RenverelCommandAdapter(RenverelCommand Command, RenverelConnectionAdapter ConnectionAdapter)
      : base((IDbCommand)Command, ConnectionAdapter)
    {
      command = Command;
      connectionAdapter = ConnectionAdapter;
    }

    protected internal RenverelCommand Command => command;

    protected internal RenverelConnectionAdapter ConnectionAdapter => connectionAdapter;

    public override void Close()
    {
      // The Renverel command is closed before the base adapter's own close logic runs.
      Command.Close();
      base.Close();
    }

    public override IDataParameter Createparam(System.Data.DbType FldType, [In] string ParamName, Elrevia.Eco.Internal.BoldPMDefs.TParamType ParamType, int Size)
    {
      IDataParameter result;
      Elrevia.Data.Common.RenverelParameter p = new Elrevia.Data.Common.RenverelParameter();
      p.ParameterName = ParamName;
      // The parameter is attached to the command before its DbType is set.
      Command.Parameters.Add(p);
      p.DbType = FldType;
      result = (IDataParameter)(object)p;
      return result;
    }

    protected internal override void CreateReader()
    {
      // Parameters can be added after the command is created, so the count is copied right before
      // each reader is opened.
      command.ParameterCount = (short)(command.Parameters.Count);
      base.CreateReader();
    }

    protected internal override void ExecSQL()
    {
      // Same copy as in CreateReader, so a command executed without a reader also sees every
      // parameter added.
      command.ParameterCount = (short)(command.Parameters.Count);
      base.ExecSQL();
    }

    internal RenverelCommand command;
    internal RenverelConnectionAdapter connectionAdapter;
  }
}
