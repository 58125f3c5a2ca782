using System.Collections.Generic;
using System.Collections.Specialized;
using Elrevia.Eco.Internal.BoldDBInterfaces;
using Elrevia.Eco.Internal.BoldPSDescriptionsSQL;
using Elrevia.Eco.Persistence.Configuration;
using EvolutorConst = Elrevia.Eco.Internal.DBEvolutorConst.Unit;

namespace Elrevia.Eco.Internal.BoldDbEvolutorScript
{
	/// <summary>
	/// The statements that evolve a database to a new model, in the order they were asked for: tables and columns
	/// added, data moved and copied, instances deleted, indexes, columns and tables dropped. Run against a database
	/// in one transaction (each statement logged), or written out as a script. A number (an object's class) goes
	/// into a statement as a parameter. Written from the database evolutor's calls.
	/// </summary>
	public class TBoldDataBaseEvolutorScript
	{
		internal readonly List<TBoldScriptOperation> fOperations = new List<TBoldScriptOperation>();
		public readonly StringCollection InternalLog = new StringCollection();

		public int Count => fOperations.Count;

		internal void Add(string LogText, string SQL, int DbType = -1)
		{
			fOperations.Add(new TBoldScriptOperation(this) { LogText = LogText, SQL = SQL, DbType = DbType });
		}

		static string Template(string Template, string TableName, string ColumnName, string IndexName) =>
			Template.Replace("<TableName>", TableName).Replace("<ColumnName>", ColumnName ?? "").Replace("<IndexName>", IndexName ?? "");

		public void AddTable(TBoldSQLTableDescription Table) => Add(EvolutorConst.sLogAddTable, Table.SQLForCreateTable());

		public void AddColumn(TBoldSQLColumnDescription Column) =>
			Add(EvolutorConst.sLogAddColumn, ((TBoldSQLTableDescription)Column.Owner).SQLForAddColumn(Column));

		public void AddSQLStatement(string SQL) => Add("", SQL);

		// A drop follows the configuration's template, filled in when the script is run or written.
		public void DropColumn(string TableName, string ColumnName) => Add(EvolutorConst.sLogDropColumn, "\u0001DropColumn\u0001" + TableName + "\u0001" + ColumnName);
		public void DropIndex(string IndexName, string TableName) => Add(EvolutorConst.sLogDropIndex, "\u0001DropIndex\u0001" + TableName + "\u0001" + IndexName);
		public void DropTable(string TableName) => Add(EvolutorConst.sLogDropTable, "\u0001DropTable\u0001" + TableName + "\u0001");

		static string KeyJoin(string KeyColumns, string Source, string Target)
		{
			string condition = "";
			foreach (string key in (KeyColumns ?? "").Split(','))
				if (key.Trim() != "")
					condition += (condition == "" ? "" : " AND ") + Source + "." + key.Trim() + " = " + Target + "." + key.Trim();
			return condition;
		}

		/// <summary>The values of a column go to a column of another table, row by row by the key columns.</summary>
		public void MoveData(string SourceTable, string DestTable, string SourceColumn, string DestColumn, string KeyColumns, int DbType) =>
			Add(EvolutorConst.sLogMoveData, "UPDATE " + DestTable + " SET " + DestColumn + " = (SELECT " + SourceColumn + " FROM " + SourceTable + " WHERE " + KeyJoin(KeyColumns, SourceTable, DestTable) + ") WHERE " + DestTable + ".BOLD_TYPE = :BoldType", DbType);

		/// <summary>A row in the new table for each object of the class that the source table holds.</summary>
		public void CopyInstances(string ClassName, string SourceTable, string DestTable, string KeyColumns, int DbType) =>
			Add(EvolutorConst.sLogAddInstances, "INSERT INTO " + DestTable + " (" + KeyColumns + ", BOLD_TYPE) SELECT " + KeyColumns + ", BOLD_TYPE FROM " + SourceTable + " WHERE BOLD_TYPE = :BoldType", DbType);

		public void DeleteInstances(string ClassName, string TableName, int DbType) =>
			Add(EvolutorConst.sLogDeleteInstances, "DELETE FROM " + TableName + " WHERE BOLD_TYPE = :BoldType", DbType);

		/// <summary>Each statement runs once: a repeat of one already in the script goes.</summary>
		public void OptimizeScript()
		{
			HashSet<string> seen = new HashSet<string>();
			fOperations.RemoveAll(operation => !seen.Add(operation.SQL + "\u0002" + operation.DbType));
		}

		internal string StatementFor(TBoldScriptOperation Operation, SqlDatabaseConfig Config)
		{
			if (!Operation.SQL.StartsWith("\u0001"))
				return Operation.SQL;
			string[] parts = Operation.SQL.Split('\u0001');
			switch (parts[1])
			{
				case "DropColumn": return Template(Config.DropColumnTemplate, parts[2], parts[3], null);
				case "DropIndex": return Template(Config.DropIndexTemplate, parts[2], null, parts[3]);
				default: return Template(Config.DropTableTemplate, parts[2], null, null);
			}
		}

		/// <summary>The statements as a script (a class's number written in place of its parameter).</summary>
		public void GenerateScript(StringCollection Script, SqlDatabaseConfig Config)
		{
			foreach (TBoldScriptOperation operation in fOperations)
				Script.Add(StatementFor(operation, Config).Replace(":BoldType", operation.DbType.ToString()));
		}

		/// <summary>Runs the statements in one transaction: all of them or, on a failure, none.</summary>
		public void UpdateDatabase(IBoldDataBase Database, SqlDatabaseConfig Config)
		{
			Database.StartTransaction();
			try
			{
				foreach (TBoldScriptOperation operation in fOperations)
				{
					string sql = StatementFor(operation, Config);
					TBoldSQLTableDescription.ExecSQL(Database, sql, sql.Contains(":BoldType") ? new object[] { "BoldType", operation.DbType } : new object[0]);
					InternalLog.Add(sql);
				}
				Database.Commit();
				if (fOperations.Count > 0)
					Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().Log(EvolutorConst.sLogCommittingChanges);
			}
			catch
			{
				Database.RollBack();
				Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().Log(EvolutorConst.sLogRollbackChanges);
				throw;
			}
		}

		public void Free() { }
	}

	public partial class TBoldScriptOperation
	{
		public string LogText;
		public string SQL;
		public int DbType;

		public class aew : __na21253d601aa31a4612b438b
		{
			public aew() { FInstanceTypeHandle = typeof(TBoldScriptOperation).TypeHandle; }
		}
	}
}
