// Example of 016: plays the BDE administrator (an alias SHOP naming the database file given on the command
// line, whose tables example.sql creates), then runs each job through the BDE components on the engine's
// stand-in (stubs/native/idapi32): a table opened over the alias, navigated, a range set, a key found and a
// record edited; a query with a parameter; a stored procedure with input and output parameters; a filter;
// cached updates applied through TUpdateSQL; a batch move into a new table; a blob written and read; and
// an unknown table, an unknown procedure and a mistyped alias ending in the engine's errors.
using System;
using System.IO;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBTables;
using DBTablesUnit = Elrevia.Vcl.DBTables.Unit;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 1) {
			Console.WriteLine("usage: Elrevia.Vcl.DBTables.Example.exe <database file>");
			return 1;
		}
		// Deleting the file first lets the statements of example.sql run on a fresh database;
		// File.Delete does nothing when the file is absent.
		File.Delete(args[0]);
		var alias = new TStringList();
		alias.Add("DATABASE NAME=" + args[0]);
		TSession session = DBTablesUnit.Session;
		session.AddAlias("SHOP", "SQLITE", alias);
		var db = new TDatabase(null) { DatabaseName = "ShopDb", AliasName = "SHOP", LoginPrompt = false };
		db.Open();
		// Each non-empty line of example.sql is run as one statement, so a statement has to fit on
		// a single line.
		foreach (string sql in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "example.sql")))
			if (sql.Trim().Length > 0) db.Execute(sql, null, false, IntPtr.Zero);

		var table = new TTable(null) { DatabaseName = "ShopDb", TableName = "ITEMS" };
		table.Open();
		Console.WriteLine("table: " + Rows(table));
		table.Last();
		// The cursor is already on the last record, so Prior steps back to the one before it and
		// leaves the cursor there.
		Console.WriteLine("last: " + table.FieldByName("NAME").AsString + ", back one: " + Prior(table));
		// The bounds are values of the current index's key fields, and the range stays in force
		// until CancelRange.
		table.SetRange(new object[] { 2 }, new object[] { 4 });
		Console.WriteLine("range 2..4: " + Rows(table));
		table.CancelRange();
		table.IndexName = "IX_ITEMS_NAME";
		// FindKey searches the current index, so the index is switched to names first; the
		// concatenation runs left to right, so Rows is done before FindKey moves the cursor and ID
		// is read from the record found.
		Console.WriteLine("by name: " + Rows(table) + "; FindKey(Nut): " + table.FindKey(new object[] { "Nut" }) + " -> ID " + table.FieldByName("ID").AsInteger);
		table.Edit();
		table.FieldByName("QTY").AsInteger = 260;
		table.Post();
		table.Insert();
		table.FieldByName("ID").AsInteger = 6;
		table.FieldByName("NAME").AsString = "Rivet";
		table.FieldByName("QTY").AsInteger = 75;
		table.Post();
		// The result of FindKey is not checked here, and Delete removes whatever record is
		// current.
		table.FindKey(new object[] { "Washer" });
		table.Delete();
		Console.WriteLine("edited: " + Rows(table));

		var query = new TQuery(null) { DatabaseName = "ShopDb" };
		query.SQL.Text = "SELECT NAME, QTY FROM ITEMS WHERE QTY > :MINQTY ORDER BY QTY";
		query.ParamByName("MINQTY").AsInteger = 100;
		query.Open();
		Console.WriteLine("query QTY > 100: " + Rows(query));
		query.Close();

		var proc = new TStoredProc(null) { DatabaseName = "ShopDb", StoredProcName = "STOCK_VALUE" };
		// The parameters are set after Prepare, and TOTAL and N are read back from the same list
		// after ExecProc.
		proc.Prepare();
		proc.ParamByName("MINQTY").AsInteger = 50;
		proc.ExecProc();
		Console.WriteLine("procedure STOCK_VALUE(50): TOTAL " + proc.ParamByName("TOTAL").AsFloat + ", N " + proc.ParamByName("N").AsInteger);

		table.IndexName = "";
		table.Filter = "QTY < 100 or NAME = 'Bolt'";
		table.Filtered = true;
		Console.WriteLine("filter '" + table.Filter + "': " + Rows(table));
		table.Filtered = false;
		table.Close();

		var update = new TUpdateSQL(null);
		update.ModifySQL.Text = "UPDATE ITEMS SET QTY = :QTY WHERE ID = :OLD_ID";
		// With cached updates the edit is held until ApplyUpdates, which runs ModifySQL with
		// :OLD_ID bound to the record's original ID; CommitUpdates then clears the cache.
		var cached = new TTable(null) { DatabaseName = "ShopDb", TableName = "ITEMS", CachedUpdates = true, UpdateObject = update };
		cached.Open();
		cached.First();
		cached.Edit();
		cached.FieldByName("QTY").AsInteger = 99;
		cached.Post();
		cached.ApplyUpdates();
		cached.CommitUpdates();
		cached.Close();
		// The table is reopened so the rows shown are read back after the cached update was
		// applied.
		table.Open();
		Console.WriteLine("cached update applied: " + Rows(table));

		var copy = new TTable(null) { DatabaseName = "ShopDb", TableName = "ITEMS_COPY" };
		var move = new TBatchMove(null) { Source = table, Destination = copy, Mode = TBatchMode.batCopy };
		move.Execute();
		copy.Open();
		Console.WriteLine("batch move: " + move.MovedCount + " rows into ITEMS_COPY: " + Rows(copy));
		copy.Close();

		// The blob stream is disposed before Post, so the written bytes are in the field when the
		// record is posted; closing and reopening the table reads them back.
		table.First();
		table.Edit();
		var notes = (TBlobField)table.FieldByName("NOTES");
		using (var stream = table.CreateBlobStream(notes, TBlobStreamMode.bmWrite)) {
			byte[] text = System.Text.Encoding.ASCII.GetBytes("Zinc plated, M6");
			stream.Write(text, 0, text.Length);
		}
		table.Post();
		table.Close();
		table.Open();
		Console.WriteLine("blob: " + table.FieldByName("NOTES").AsString);
		table.Close();

		Refused("unknown table", () => new TTable(null) { DatabaseName = "ShopDb", TableName = "NO_SUCH_TABLE" }.Open());
		Refused("unknown procedure", () => new TStoredProc(null) { DatabaseName = "ShopDb", StoredProcName = "NO_SUCH_PROC" }.ExecProc());
		Refused("mistyped alias", () => new TDatabase(null) { DatabaseName = "ShopDb2", AliasName = "SHOPP", LoginPrompt = false }.Open());
		// This reports whether opening the mistyped alias left a file named ShopDb2 in the working
		// directory.
		Console.WriteLine("file ShopDb2 made: " + File.Exists("ShopDb2"));
		db.Close();
		return 0;
	}

	/// <summary>
	/// Only EDBEngineError is caught, so any other exception propagates, and a job that succeeds
	/// prints nothing.
	/// </summary>
	static void Refused(string what, Action job)
	{
		try {
			job();
		}
		catch (EDBEngineError e) {
			// e[0] is the first entry of the engine error, and newlines are replaced so each
			// refusal stays on one line.
			Console.WriteLine(what + ": " + e.GetType().Name + " " + e[0].ErrorCode + ": " + e.Message.Replace('\n', ' '));
		}
	}

	/// <summary>
	/// Each record prints as its first two or three field values joined by spaces, with commas
	/// between records; the dataset is left at Eof.
	/// </summary>
	static string Rows(TDataSet ds)
	{
		var s = new System.Text.StringBuilder();
		ds.First();
		while (!ds.Eof) {
			if (s.Length > 0) s.Append(", ");
			s.Append(ds.Fields[0].AsString).Append(' ').Append(ds.Fields[1].AsString);
			if (ds.FieldCount > 2) s.Append(' ').Append(ds.Fields[2].AsString);
			ds.Next();
		}
		return s.ToString();
	}

	static string Prior(TDataSet ds)
	{
		ds.Prior();
		return ds.FieldByName("NAME").AsString;
	}
}
