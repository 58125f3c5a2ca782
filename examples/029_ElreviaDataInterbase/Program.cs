/*
 * Creates a new database file and drives the driver through connections built from
 * `IBConnectionString`. It shows a failing connect, a script split on blank lines, inserts with
 * typed values, nulls and blobs, a reader, and a stored procedure with output parameters. It also
 * covers explicit transactions, metadata tables and resolver-generated SQL that saves a changed
 * `DataSet`, and ends on a connection with a role. `Exec` and `Scalar` each build one command on a
 * connection and close it after use. `ITEMS`, "Mixed Case" and `ADD_QTY` must exist after the
 * script has run.
 */
using System;
using System.Data;
using System.IO;
using Elrevia.Data.Common;
using Elrevia.Data.Interbase;
using Elrevia.Data.Provider;
using Elrevia.Data.Schema;

namespace Elrevia.Data.Interbase.Example
{
	/// <summary>
	/// Runs the Interbase driver's jobs through the provider on a database file it creates:
	/// usage: ElreviaDataInterbase.Example.exe [database file] [script]
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Opens the connection before returning it, so a bad path fails here and is caught by the
		/// caller.
		/// </summary>
		static RenverelConnection Connect(IBConnectionString cs)
		{
			RenverelConnection conn = new RenverelConnection(cs.ConnectionString, cs.ConnectionOptions);
			conn.Open();
			return conn;
		}

		/// <summary>
		/// Adds values in order as unnamed parameters for "?" markers. A value that is already a
		/// `RenverelParameter` is added as-is, keeping its type settings. Returns the affected row
		/// count.
		/// </summary>
		static int Exec(RenverelConnection conn, string sql, params object[] values)
		{
			RenverelCommand cmd = new RenverelCommand(sql, conn);
			foreach (object v in values)
				cmd.Parameters.Add(v is RenverelParameter ? (RenverelParameter)v : new RenverelParameter("", v));
			int n = cmd.ExecuteNonQuery();
			cmd.Close();
			return n;
		}

		/// <summary>
		/// Returns what `ExecuteScalar` gives: the first column of the first row.
		/// </summary>
		static object Scalar(RenverelConnection conn, string sql)
		{
			RenverelCommand cmd = new RenverelCommand(sql, conn);
			object v = cmd.ExecuteScalar();
			cmd.Close();
			return v;
		}

		/// <summary>
		/// Prints the named columns of every row, one line per row.
		/// </summary>
		static void Print(string title, DataTable dt, params string[] columns)
		{
			Console.WriteLine(title);
			foreach (DataRow r in dt.Rows)
			{
				string line = " ";
				foreach (string c in columns) line += " " + c + "=" + r[c];
				Console.WriteLine(line);
			}
		}

		public static int Main(string[] args)
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			string path = Path.GetFullPath(args.Length > 0 ? args[0] : "example.fdb");
			string script = args.Length > 1 ? args[1] : Path.Combine(dir, "example.sql");
			if (File.Exists(path)) File.Delete(path);
			// The driver only attaches, so the file is created through the client library first.
			FirebirdFile.Create(path, "SYSDBA", "masterkey");
			Console.WriteLine("created " + path);

			// the connection string, edited through IBConnectionString
			IBConnectionString cs = new IBConnectionString();
			cs.Database = path;
			cs.UserName = "SYSDBA";
			cs.SQLDialect = 3;
			cs.WaitOnLocks = true;
			cs.RoleName = "";
			// These options go into `ConnectionOptions`, separate from `ConnectionString`; both
			// are printed.
			cs.OptionsDictionary["TransactionIsolation"] = "ReadCommitted";
			cs.OptionsDictionary["QuoteObjects"] = "True";
			cs.OptionsDictionary["BlobSize"] = "1";
			Console.WriteLine("connection string: " + cs.ConnectionString);
			Console.WriteLine("options: " + cs.ConnectionOptions);

			// a bad path is reported with the driver's own error
			IBConnectionString bad = new IBConnectionString();
			bad.Database = Path.Combine(dir, "no-such-dir", "none.fdb");
			try { Connect(bad); }
			catch (RenverelException e) { Console.WriteLine("bad path: " + e.Message.Split('\n')[0]); }

			RenverelConnection conn = Connect(cs);
			// Statements are separated by blank lines and trimmed, so no single statement may
			// contain an empty line.
			foreach (string sql in File.ReadAllText(script).Split(new string[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries))
				Exec(conn, sql.Trim());
			Console.WriteLine("script run: " + script);

			// SQL with typed parameters, nulls and blobs
			byte[] picture = new byte[3000];
			// `(byte)i` wraps at 256, so for example index 300 holds 44.
			for (int i = 0; i < picture.Length; i++) picture[i] = (byte)i;
			// The 250 milliseconds show up in `MADE`'s ".fff" output.
			DateTime made = new DateTime(2024, 5, 17, 13, 45, 30, 250);
			RenverelParameter code = new RenverelParameter("CODE", "AB");
			// Sends "AB" as a fixed-length ANSI string.
			code.DbType = DbType.AnsiStringFixedLength;
			RenverelParameter notes = new RenverelParameter("NOTES", "first note");
			notes.RenverelType = RenverelType.Blob;
			// Marks the blob parameter as text, by its subtype.
			notes.RenverelSubType = (RenverelType)BlobSubType.Text;
			// The same `DateTime` is sent twice: once as a date and once as a time.
			RenverelParameter day = new RenverelParameter("DAY_MADE", made);
			day.DbType = DbType.Date;
			RenverelParameter time = new RenverelParameter("TIME_MADE", made);
			time.DbType = DbType.Time;
			const string insert = "INSERT INTO ITEMS (ID, QTY, PRICE, WEIGHT, CODE, NAME, MADE, DAY_MADE, TIME_MADE, TOTAL, NOTES, PICTURE) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
			// `short` for `QTY` and `float` for `WEIGHT` are read back with `GetInt16` and
			// `GetFloat`.
			Exec(conn, insert, 1, (short)5, 2.5, 1.25f, code, "Bolt", made, day, time, 12.5, notes, picture);
			// Row 2 has only `ID` and `NAME` set; every other column is null.
			Exec(conn, insert, 2, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, "Nut", DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
			// Mixed-case names are double-quoted to keep their case.
			Exec(conn, "INSERT INTO \"Mixed Case\" (\"Id\", \"Label\") VALUES (?, ?)", 1, "quoted");

			RenverelCommand select = new RenverelCommand("SELECT ID, QTY, PRICE, WEIGHT, CODE, NAME, MADE, DAY_MADE, TIME_MADE, TOTAL, NOTES, PICTURE FROM ITEMS ORDER BY ID", conn);
			using (RenverelDataReader r = select.ExecuteReader())
			{
				while (r.Read())
				{
					// Row 2 is recognised by its null `QTY`, and only its nulls are printed.
					if (r.IsDBNull(1))
					{
						Console.WriteLine("row " + r.GetInt32(0) + ": NAME=" + r.GetString(5) + ", QTY, PRICE, MADE, NOTES, PICTURE are null: " + r.IsDBNull(2) + " " + r.IsDBNull(6) + " " + r.IsDBNull(10) + " " + r.IsDBNull(11));
						continue;
					}
					// `GetBytes` with a null buffer returns the blob's length rather than copying
					// it.
					Console.WriteLine("row " + r.GetInt32(0) + ": QTY=" + r.GetInt16(1) + " PRICE=" + r.GetDouble(2) + " WEIGHT=" + r.GetFloat(3)
						+ " CODE='" + r.GetString(4) + "' NAME=" + r.GetString(5) + " MADE=" + r.GetDateTime(6).ToString("yyyy-MM-dd HH:mm:ss.fff")
						+ " DAY=" + r.GetDateTime(7).ToString("yyyy-MM-dd") + " TIME=" + r.GetDateTime(8).ToString("HH:mm:ss")
						+ " TOTAL=" + r.GetDecimal(9) + " NOTES=" + r.GetValue(10) + " PICTURE=" + r.GetBytes(11, 0, null, 0, 0) + " bytes (BlobSize 1 KB)");
				}
			}
			select.Close();
			Console.WriteLine("quoted table: " + Scalar(conn, "SELECT \"Label\" FROM \"Mixed Case\""));

			// stored procedure with input and output parameters
			RenverelCommand proc = new RenverelCommand("ADD_QTY", conn);
			proc.CommandType = CommandType.StoredProcedure;
			proc.Parameters.Add(new RenverelParameter("ITEM_ID", 1));
			proc.Parameters.Add(new RenverelParameter("EXTRA", (short)3));
			// Output parameters are added with a type only; `ITEM_NAME` also needs a `Size` of 40.
			RenverelParameter newQty = proc.Parameters.Add("NEW_QTY", RenverelType.Int32);
			newQty.Direction = ParameterDirection.Output;
			RenverelParameter itemName = proc.Parameters.Add("ITEM_NAME", RenverelType.String);
			itemName.Direction = ParameterDirection.Output;
			itemName.Size = 40;
			proc.ExecuteNonQuery();
			proc.Close();
			Console.WriteLine("procedure ADD_QTY(1, 3): NEW_QTY=" + newQty.Value + " ITEM_NAME=" + itemName.Value);

			// transactions
			RenverelTransaction tx = conn.BeginTransaction();
			Exec(conn, "INSERT INTO ITEMS (ID, NAME) VALUES (?, ?)", 3, "Washer");
			// The row count printed next shows whether the uncommitted insert remained after
			// `Rollback`.
			tx.Rollback();
			Console.WriteLine("after rollback: " + Scalar(conn, "SELECT COUNT(*) FROM ITEMS") + " rows");
			tx = conn.BeginTransaction(IsolationLevel.RepeatableRead);
			Exec(conn, "INSERT INTO ITEMS (ID, NAME) VALUES (?, ?)", 3, "Washer");
			tx.Commit();
			Console.WriteLine("after commit: " + Scalar(conn, "SELECT COUNT(*) FROM ITEMS") + " rows");

			// metadata as tables
			ISQLMetaData meta = conn.GetMetaData();
			Print("tables:", meta.GetTables("", TableType.Table), "TableName", "TableType");
			Print("columns of ITEMS:", meta.GetColumns("ITEMS", "", ColumnType.Unknown), "ColumnName", "ColumnTypeName", "ColumnLength", "ColumnNullable");
			Print("procedures:", meta.GetProcedures("", ProcedureType.Procedure), "ProcName", "InParams", "OutParams");
			Print("parameters of ADD_QTY:", meta.GetProcedureParams("ADD_QTY", ""), "ParamName", "ParamType", "ParamTypeName");
			Print("indices of ITEMS:", meta.GetIndices("ITEMS", 0), "IndexName", "ColumnName", "PKeyName");

			// the resolver: statements that save a changed DataSet
			RenverelCommand read = new RenverelCommand("SELECT ID, QTY, NAME FROM ITEMS", conn);
			DataSet ds = new DataSet();
			DataTable schema;
			using (RenverelDataReader r = read.ExecuteReader())
			{
				// The schema is read before `Load` consumes the reader, because both come from the
				// same reader.
				schema = r.GetSchemaTable();
				ds.Tables.Add("ITEMS").Load(r);
			}
			read.Close();
			Print("schema table:", schema, "ColumnName", "DataType", "IsKeyColumn", "AllowDBNull");
			DataTable items = ds.Tables["ITEMS"];
			// One edit (ID 2), one delete (ID 3) and one new row (ID 4) leave three rows in
			// `GetChanges()`.
			items.Select("ID = 2")[0]["QTY"] = 7;
			items.Select("ID = 3")[0].Delete();
			items.Rows.Add(4, 1, "Screw");
			ISQLResolver resolver = conn.GetResolver();
			foreach (DataRow row in items.GetChanges().Rows)
			{
				RenverelCommand save = new RenverelCommand("", conn);
				// `Row` is set before each `Get*SQL` call, so the statement and its parameters
				// come from this row.
				resolver.Row = row;
				// Added rows get an insert, modified rows an update matched on the key, and the
				// remaining (deleted) rows a delete matched on every column.
				if (row.RowState == DataRowState.Added) save.CommandText = resolver.GetInsertSQL(conn, save, schema.Rows, "ITEMS");
				else if (row.RowState == DataRowState.Modified) save.CommandText = resolver.GetUpdateSQL(conn, save, schema.Rows, "ITEMS", RenverelUpdateMode.WhereKey);
				else save.CommandText = resolver.GetDeleteSQL(conn, save, schema.Rows, "ITEMS", RenverelUpdateMode.WhereAll);
				Console.WriteLine(save.CommandText + "  -> " + save.ExecuteNonQuery() + " row");
				save.Close();
			}
			// Reads the table back to show what the saved statements did.
			using (RenverelDataReader r = new RenverelCommand("SELECT ID, QTY, NAME FROM ITEMS ORDER BY ID", conn).ExecuteReader())
				while (r.Read()) Console.WriteLine("  saved: " + r.GetValue(0) + " " + r.GetValue(1) + " " + r.GetValue(2));
			conn.Close();

			// the role option, on a new connection
			cs.RoleName = "CLERK";
			conn = Connect(cs);
			// `Trim` removes the padding around the returned role name.
			Console.WriteLine("role: " + Scalar(conn, "SELECT CURRENT_ROLE FROM RDB$DATABASE").ToString().Trim());
			conn.Close();
			return 0;
		}
	}
}
