/*
 * Creates or empties the database file, builds a connection string for the chosen driver, and
 * opens a connection. It then runs a script, inserts typed rows in one committed and one
 * rolled-back transaction, and reads the rows back. Finally it calls two stored procedures, prints
 * metadata tables, and asks the resolver for save statements. The static driver field must be set
 * before NewConnectionString runs, because the connection string class is chosen from it.
 */
using System;
using System.Data;
using System.IO;
using Elrevia.Data.Common;
using Elrevia.Data.Provider;
using Elrevia.Data.Schema;

namespace Elrevia.Data.Drivers.Example
{
	/// <summary>
	/// Runs the jobs of the Access, SQL Server, DB2 and Oracle drivers through the provider, on a
	/// database file it creates: usage: ElreviaDataDrivers.Example.exe msaccess|mssql|db2|oracle
	/// [database file] [script]
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Main sets this from args[0] in lower case, and every NewConnectionString call reads it.
		/// </summary>
		static string driver;

		static RenverelConnectionString NewConnectionString(string database)
		{
			RenverelConnectionString cs;
			// An unknown driver name throws here, which is after Main has already created the
			// empty file.
			switch (driver)
			{
				case "msaccess": cs = new Elrevia.Data.MSAccess.MSAConnectionString(); break;
				case "mssql": cs = new Elrevia.Data.MSSQL.MSSConnectionString(); break;
				case "db2": cs = new Elrevia.Data.Db2.DB2ConnectionString(); break;
				case "oracle": cs = new Elrevia.Data.Oracle.OracleConnectionString(); break;
				default: throw new ArgumentException("driver: msaccess, mssql, db2 or oracle");
			}
			// Only the Database property and a fixed user name are set; Main adds the options
			// afterwards.
			cs.PropertyDictionary["Database"] = database;
			cs.UserName = "scott";
			return cs;
		}

		/// <summary>
		/// Parameters are added in the order given, so they bind to the "?" placeholders by
		/// position. The return value is the count that ExecuteNonQuery reports.
		/// </summary>
		static int Exec(RenverelConnection conn, string sql, params RenverelParameter[] ps)
		{
			RenverelCommand cmd = new RenverelCommand(sql, conn);
			foreach (RenverelParameter p in ps) cmd.Parameters.Add(p);
			int n = cmd.ExecuteNonQuery();
			cmd.Close();
			return n;
		}

		static RenverelParameter P(object value, RenverelType type)
		{
			// The name is left empty because binding is by position, not by name.
			RenverelParameter p = new RenverelParameter("", type);
			p.Value = value;
			// Blob parameters also get the binary subtype, so the bytes are stored as raw binary.
			if (type == RenverelType.Blob)
				p.RenverelSubType = RenverelType.stBinary;
			return p;
		}

		/// <summary>
		/// Writes every row on the title's line. The first column of a row is preceded by a space
		/// and the rest are joined with "/". For example, ITEMS with TABLE prints " ITEMS/TABLE".
		/// </summary>
		static void Print(string title, DataTable dt, params string[] columns)
		{
			Console.Write(title + ":");
			foreach (DataRow r in dt.Rows)
			{
				string s = "";
				foreach (string c in columns) s += (s == "" ? " " : "/") + r[c];
				Console.Write(s);
			}
			Console.WriteLine();
		}

		public static int Main(string[] args)
		{
			// Lower-casing lets "MSSQL" select the same driver as "mssql".
			driver = args.Length > 0 ? args[0].ToLowerInvariant() : "msaccess";
			string path = Path.GetFullPath(args.Length > 1 ? args[1] : driver + ".db");
			string script = args.Length > 2 ? args[2] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "example.sql");
			// Creates the file, or truncates an existing one to zero bytes, so the driver starts
			// from an empty database.
			File.WriteAllBytes(path, new byte[0]);
			Console.WriteLine("created " + path);

			RenverelConnectionString cs = NewConnectionString(path);
			cs.OptionsDictionary["TransactionIsolation"] = "ReadCommitted";
			cs.OptionsDictionary["QuoteObjects"] = "True";
			Console.WriteLine("connection string: " + cs.ConnectionString);
			Console.WriteLine("options: " + cs.ConnectionOptions);
			// A path under a folder that does not exist shows how a bad database is reported. Only
			// RenverelException is caught here.
			try { new RenverelConnection(NewConnectionString(path + ".missing/none.db").ConnectionString).Open(); }
			catch (RenverelException e) { Console.WriteLine("bad database: " + e.Message); }

			RenverelConnection conn = new RenverelConnection(cs.ConnectionString, cs.ConnectionOptions);
			conn.Open();
			// Script statements are separated by two consecutive "\n" characters. Each statement
			// is trimmed before it runs.
			foreach (string sql in File.ReadAllText(script).Split(new string[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries))
				Exec(conn, sql.Trim());
			Console.WriteLine("script run: " + script);

			// SQL with typed parameters, nulls and a blob, in a transaction that commits; then one
			// that rolls back
			const string insert = "INSERT INTO ITEMS (ID, NAME, QTY, PRICE, MADE, PICTURE) VALUES (?, ?, ?, ?, ?, ?)";
			RenverelTransaction t = conn.BeginTransaction();
			Exec(conn, insert, P(1, RenverelType.Int32), P("Bolt", RenverelType.String), P((short)5, RenverelType.Int16),
				P(2.5m, RenverelType.Decimal), P(new DateTime(2024, 5, 17, 13, 45, 30), RenverelType.DateTime), P(new byte[] { 1, 2, 3, 4 }, RenverelType.Blob));
			Exec(conn, insert, P(2, RenverelType.Int32), P("Nut", RenverelType.String), P(null, RenverelType.Int16),
				P(null, RenverelType.Decimal), P(null, RenverelType.DateTime), P(null, RenverelType.Blob));
			Exec(conn, insert, P(3, RenverelType.Int32), P("Gear", RenverelType.String), P((short)2, RenverelType.Int16),
				P(19.75m, RenverelType.Decimal), P(new DateTime(2023, 1, 2), RenverelType.DateTime), P(new byte[] { 9 }, RenverelType.Blob));
			// Commits rows 1 to 3, including the all-null "Nut" row.
			t.Commit();
			t = conn.BeginTransaction();
			Exec(conn, insert, P(4, RenverelType.Int32), P("Spring", RenverelType.String), P((short)1, RenverelType.Int16),
				P(1m, RenverelType.Decimal), P(DateTime.Now, RenverelType.DateTime), P(null, RenverelType.Blob));
			// Row 4 is rolled back, so the count below includes only the committed rows and any
			// rows the script inserted.
			t.Rollback();
			Console.WriteLine("rows after commit and rollback: " + new RenverelCommand("SELECT COUNT(*) FROM ITEMS", conn).ExecuteScalar());

			RenverelCommand select = new RenverelCommand("SELECT ID, NAME, QTY, PRICE, MADE, PICTURE FROM ITEMS ORDER BY ID", conn);
			// Only QTY is tested for null, because the rows here have QTY, PRICE, MADE and PICTURE
			// either all set or all null. GetBytes with a null buffer returns the field's length.
			using (RenverelDataReader r = select.ExecuteReader())
				while (r.Read())
					Console.WriteLine("row " + r.GetInt32(0) + ": NAME=" + r.GetString(1)
						+ (r.IsDBNull(2) ? " QTY, PRICE, MADE, PICTURE null" : " QTY=" + r.GetInt16(2) + " PRICE=" + r.GetDecimal(3)
						+ " MADE=" + r.GetDateTime(4).ToString("yyyy-MM-dd HH:mm:ss") + " PICTURE=" + r.GetBytes(5, 0, null, 0, 0) + " bytes"));

			// stored procedures: output parameters, and rows
			RenverelCommand proc = new RenverelCommand("TOTAL_OF", conn);
			proc.CommandType = CommandType.StoredProcedure;
			proc.Parameters.Add(P((short)1, RenverelType.Int16));
			RenverelParameter total = proc.Parameters.Add(P(null, RenverelType.Decimal));
			total.Direction = ParameterDirection.Output;
			// The decimal output parameter is given a size before execution. Its value is read
			// from the parameter object after ExecuteNonQuery.
			total.Size = 20;
			RenverelParameter count = proc.Parameters.Add(P(null, RenverelType.Int32));
			count.Direction = ParameterDirection.Output;
			proc.ExecuteNonQuery();
			Console.WriteLine("TOTAL_OF(1): total=" + total.Value + " count=" + count.Value);
			proc = new RenverelCommand("NAMES_FROM", conn);
			proc.CommandType = CommandType.StoredProcedure;
			proc.Parameters.Add(P(2, RenverelType.Int32));
			using (RenverelDataReader r = proc.ExecuteReader())
				while (r.Read())
					Console.WriteLine("NAMES_FROM(2): " + r.GetString(0));

			// metadata as tables
			ISQLMetaData md = conn.GetMetaData();
			// Flag values are OR-ed so that tables and views are listed together.
			Print("tables", md.GetTables("", TableType.Table | TableType.View), "TableName", "TableType");
			Print("columns of ITEMS", md.GetColumns("ITEMS", "", ColumnType.Unknown), "ColumnName", "ColumnTypeName");
			Print("indices of ITEMS", md.GetIndices("ITEMS", IndexType.PrimaryKey | IndexType.Unique), "IndexName", "ColumnName");
			Print("procedures", md.GetProcedures("", ProcedureType.Procedure | ProcedureType.Function), "ProcName");
			Print("parameters of TOTAL_OF", md.GetProcedureParams("TOTAL_OF", ""), "ParamName", "ParamType");

			// the resolver's statements for saving a DataSet of ITEMS
			ISQLResolver res = conn.GetResolver();
			// A driver may have no resolver, and then only a message is printed.
			if (res != null)
			{
				DataTable schema;
				// The schema table describes the columns of the select. The reader is disposed as
				// soon as the schema has been read.
				using (RenverelDataReader r = select.ExecuteReader())
					schema = r.GetSchemaTable();
				Console.WriteLine("insert: " + res.GetInsertSQL(conn, new RenverelCommand("", conn), schema.Rows, "ITEMS"));
				Console.WriteLine("update: " + res.GetUpdateSQL(conn, new RenverelCommand("", conn), schema.Rows, "ITEMS", RenverelUpdateMode.WhereKey));
				Console.WriteLine("delete: " + res.GetDeleteSQL(conn, new RenverelCommand("", conn), schema.Rows, "ITEMS", RenverelUpdateMode.WhereKey));
			}
			else
				Console.WriteLine("resolver: none (the driver has no resolver)");
			// The connection is closed only on this path. An exception thrown earlier leaves it
			// open.
			conn.Close();
			return 0;
		}
	}
}
