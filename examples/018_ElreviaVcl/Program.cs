// Example of 018 (dbExpress): plays the program that uses the components. Points the shipped connection
// settings at the database file given on the command line (TConnectionAdmin), creates the file and runs
// example.sql on it, then connects through the named connection and with parameters set in code, and runs
// queries with parameters, a table, a stored procedure with output parameters, the metadata lists and
// transactions, with a TSQLMonitor tracing the statements.
using System;
using System.IO;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.DBConnAdmin;
using Elrevia.Vcl.DBXpress;
using Elrevia.Vcl.SqlExpr;

public static class Program
{
	public static int Main(string[] args)
	{
		// The program accepts exactly one argument, the database file; any other count prints the
		// usage and exits with code 1.
		if (args.Length != 1) {
			Console.WriteLine("usage: Elrevia.Vcl.SqlExpr.Example.exe <database file>");
			return 1;
		}
		string database = Path.GetFullPath(args[0]);

		// The connection settings: list them, point the connection at the file, add and drop one.
		IConnectionAdmin admin = Elrevia.Vcl.DBConnAdmin.Unit.GetConnectionAdmin();
		// This one list is refilled by every Get call below, for drivers, connections and each
		// metadata list.
		var names = new TStringList();
		admin.GetDriverNames(names);
		Console.WriteLine("drivers: " + names.CommaText);
		var settings = new TStringList();
		// Reads the named connection's settings, replaces their Database value with the full path
		// and writes them back, so connecting by that name later opens this file.
		admin.GetConnectionParams("SQLiteConnection", settings);
		settings.set_Values("Database", database);
		admin.ModifyConnection("SQLiteConnection", settings);
		// Scratch exists only between these calls, so it appears in the connection list printed
		// below and is then removed.
		admin.AddConnection("Scratch", "SQLite");
		admin.GetConnectionNames(names, "");
		Console.WriteLine("connections: " + names.CommaText);
		admin.DeleteConnection("Scratch");
		((IDisposable)admin).Dispose();

		// An empty file is written so that the script runs on a fresh database.
		File.WriteAllBytes(database, new byte[0]);
		// LoadParamsOnConnect makes the connection pick up the settings just modified for
		// SQLiteConnection when it connects.
		var connection = new TSQLConnection(null) { ConnectionName = "SQLiteConnection", LoadParamsOnConnect = true, LoginPrompt = false };
		var monitor = new TSQLMonitor(null) { SQLConnection = connection };
		// The monitor is activated before connecting, so the trace printed at the end also holds
		// the script's statements.
		monitor.Active = true;
		connection.Connected = true;
		Console.WriteLine("connected through SQLiteConnection: " + connection.Params.get_Values("Database"));
		string script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "example.sql"));
		// Each statement must end in a semicolon followed by a line feed. Pieces that are only
		// whitespace, such as the text after the last statement, are skipped.
		foreach (string statement in script.Split(new[] { ";\n" }, StringSplitOptions.RemoveEmptyEntries))
			if (statement.Trim().Length > 0)
				connection.ExecuteDirect(statement);

		var query = new TSQLQuery(null) { SQLConnection = connection };
		query.SQL.Text = "SELECT ID, NAME, BALANCE FROM CUSTOMER WHERE BALANCE >= :MINIMUM ORDER BY ID";
		// The SQL text naming :MINIMUM is assigned first, so ParamByName can find that parameter.
		query.ParamByName("MINIMUM").AsFloat = 50;
		query.Open();
		while (!query.Eof) {
			Console.WriteLine("query: {0} {1} {2}", query.FieldByName("ID").AsInteger, query.FieldByName("NAME").AsString, query.FieldByName("BALANCE").AsFloat);
			query.Next();
		}
		query.Close();
		query.SQL.Text = "UPDATE CUSTOMER SET BALANCE = BALANCE + :AMOUNT WHERE CITY <> :CITY";
		query.ParamByName("AMOUNT").AsFloat = 10;
		query.ParamByName("CITY").AsString = "Paris";
		// ExecSQL returns the number of rows the update changed.
		Console.WriteLine("update: {0} rows", query.ExecSQL());

		var table = new TSQLTable(null) { SQLConnection = connection, TableName = "CUSTOMER", IndexFieldNames = "NAME" };
		table.Open();
		for (; !table.Eof; table.Next())
			Console.WriteLine("table: {0} {1} {2}", table.FieldByName("NAME").AsString, table.FieldByName("CITY").AsString, table.FieldByName("BALANCE").AsFloat);
		table.Close();

		var procedure = new TSQLStoredProc(null) { SQLConnection = connection, StoredProcName = "CUSTOMER_COUNT" };
		procedure.ParamByName("CITY").AsString = "London";
		procedure.ExecProc();
		Console.WriteLine("procedure: {0} customers, balance {1}", procedure.ParamByName("TOTAL").AsInteger, procedure.ParamByName("BALANCE").AsFloat);

		connection.GetTableNames(names, false);
		Console.WriteLine("tables: " + names.CommaText);
		connection.GetFieldNames("CUSTOMER", names);
		Console.WriteLine("fields: " + names.CommaText);
		connection.GetIndexNames("CUSTOMER", names);
		Console.WriteLine("indexes: " + names.CommaText);
		connection.GetProcedureNames(names);
		Console.WriteLine("procedures: " + names.CommaText);

		// One descriptor serves both transactions. The DELETE is rolled back and the INSERT
		// committed, so the count below keeps the existing customers and adds Dora.
		var transaction = new TTransactionDesc { TransactionID = 1, IsolationLevel = TTransIsolationLevel.xilREADCOMMITTED };
		connection.StartTransaction(transaction);
		connection.ExecuteDirect("DELETE FROM CUSTOMER");
		connection.Rollback(transaction);
		connection.StartTransaction(transaction);
		connection.ExecuteDirect("INSERT INTO CUSTOMER (ID, NAME, CITY) VALUES (4, 'Dora', 'Rome')");
		connection.Commit(transaction);
		query.SQL.Text = "SELECT COUNT(*) AS N FROM CUSTOMER";
		query.Open();
		Console.WriteLine("after rollback and commit: {0} customers", query.FieldByName("N").AsInteger);
		query.Close();
		connection.Connected = false;

		// This connection uses no stored settings; the driver, the libraries and the database are
		// all given in code.
		var direct = new TSQLConnection(null) { DriverName = "SQLite", LibraryName = "DbxIntf.dll", VendorLib = "libsqlite3.so.0", LoginPrompt = false };
		direct.Params.set_Values("Database", database);
		direct.Connected = true;
		Console.WriteLine("connected with parameters set in code: " + direct.Connected);
		direct.Connected = false;
		// Points the connection at a file that does not exist. The catch prints the resulting
		// error with its line breaks turned into slashes, keeping it on one line.
		direct.Params.set_Values("Database", database + ".missing");
		try {
			direct.Connected = true;
		}
		catch (Exception e) {
			Console.WriteLine("wrong database refused: " + e.Message.Replace("\r\n", " / "));
		}

		Console.WriteLine("trace:");
		// The trace list holds the statements the monitor recorded since it was activated.
		for (int i = 0; i < monitor.get_TraceList().Count; i++)
			Console.WriteLine("  " + monitor.get_TraceList().get_Strings(i));
		return 0;
	}
}
