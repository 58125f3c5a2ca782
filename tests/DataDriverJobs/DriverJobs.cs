using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using Elrevia.Data.Common;
using Elrevia.Data.Provider;
using Elrevia.Data.Schema;
using Xunit;

/// <summary>
/// The jobs the Access, SQL Server, DB2 and Oracle drivers share, run through the provider on a
/// database file each test creates with table T (ID, NAME, ...) and a unique index on NAME.
/// </summary>
public abstract class DriverJobs : IDisposable
{
	protected string path = Path.Combine(Path.GetTempPath(), "drv" + Guid.NewGuid().ToString("N") + ".db");
	protected RenverelConnection conn;

	protected DriverJobs(string tableColumns)
	{
		File.WriteAllBytes(path, new byte[0]);
		conn = Open(path, "TransactionIsolation=ReadCommitted");
		Exec("CREATE TABLE T(" + tableColumns + ")");
		Exec("CREATE UNIQUE INDEX IX_T_NAME ON T(NAME)");
	}

	public void Dispose()
	{
		conn.Close();
		File.Delete(path);
	}

	protected abstract RenverelConnectionString NewConnectionString();
	protected abstract ISQLConnection NewDriverConnection();
	protected abstract void InsertRow(int id, string name);

	protected RenverelConnection Open(string db, string options)
	{
		RenverelConnectionString cs = NewConnectionString();
		cs.PropertyDictionary["Database"] = db;
		cs.UserName = "scott";
		RenverelConnection c = new RenverelConnection(cs.ConnectionString, options);
		c.Open();
		return c;
	}

	protected int Exec(string sql, params RenverelParameter[] ps)
	{
		RenverelCommand cmd = new RenverelCommand(sql, conn);
		foreach (RenverelParameter p in ps) cmd.Parameters.Add(p);
		return cmd.ExecuteNonQuery();
	}

	protected static RenverelParameter P(object value, RenverelType type)
	{
		return new RenverelParameter("p", type) { Value = value };
	}

	protected static object[] Column(DataTable t, string name)
	{
		object[] values = new object[t.Rows.Count];
		for (int i = 0; i < values.Length; i++) values[i] = t.Rows[i][name];
		return values;
	}

	[Fact]
	public void Connect_ReportsDriverErrorForMissingDatabase()
	{
		RenverelException e = Assert.Throws<RenverelException>(() => Open(Path.Combine(path, "none.db"), ""));
		Assert.Contains("Cannot open database", e.Message);
	}

	[Fact]
	public void StoredProcedures_FillOutputParametersOrReturnRows()
	{
		InsertRow(1, "a");
		InsertRow(2, "b");
		Exec("INSERT INTO SYS_PROCEDURES VALUES ('DOUBLEIT', 'SELECT ?1 * 2, ''got '' || ?1, ?1 / 8.0, ?1 << 32, ''2024-02-29 00:00:00''')");
		Exec("INSERT INTO SYS_PROCEDURES VALUES ('NAMESFROM', 'SELECT NAME FROM T WHERE ID >= ?1 ORDER BY ID')");
		RenverelCommand cmd = new RenverelCommand("DOUBLEIT", conn);
		cmd.CommandType = CommandType.StoredProcedure;
		cmd.Parameters.Add(P(21, RenverelType.Int32));
		RenverelParameter twice = cmd.Parameters.Add(new RenverelParameter("twice", RenverelType.Int32) { Direction = ParameterDirection.Output });
		RenverelParameter text = cmd.Parameters.Add(new RenverelParameter("text", RenverelType.String) { Direction = ParameterDirection.Output, Size = 20 });
		RenverelParameter eighth = cmd.Parameters.Add(new RenverelParameter("eighth", RenverelType.Decimal) { Direction = ParameterDirection.Output, Size = 20 });
		RenverelParameter shifted = cmd.Parameters.Add(new RenverelParameter("shifted", RenverelType.Int64) { Direction = ParameterDirection.Output });
		RenverelParameter day = cmd.Parameters.Add(new RenverelParameter("day", RenverelType.Date) { Direction = ParameterDirection.Output });
		cmd.ExecuteNonQuery();
		Assert.Equal(42, twice.Value);
		Assert.Equal("got 21", text.Value);
		Assert.Equal(2.625m, eighth.Value);
		Assert.Equal(21L << 32, shifted.Value);
		Assert.Equal(new DateTime(2024, 2, 29), day.Value);
		text.Size = 0;
		Assert.Throws<RenverelException>(() => cmd.ExecuteNonQuery());

		cmd = new RenverelCommand("NAMESFROM", conn);
		cmd.CommandType = CommandType.StoredProcedure;
		cmd.Parameters.Add(P(2, RenverelType.Int32));
		using (RenverelDataReader r = cmd.ExecuteReader())
		{
			Assert.True(r.Read());
			Assert.Equal("b", r.GetString(0));
			Assert.False(r.Read());
		}
		cmd = new RenverelCommand("MISSING", conn);
		cmd.CommandType = CommandType.StoredProcedure;
		Assert.Contains("not found", Assert.Throws<RenverelException>(() => cmd.ExecuteNonQuery()).Message);
	}

	/// <summary>
	/// The call text the driver writes for a return value and two parameters; a second return
	/// value is refused, by an exception or a failing status.
	/// </summary>
	protected void ProcedureCallText(string expected, bool throws)
	{
		ISQLConnection c = NewDriverConnection();
		c.SetOptions("");
		Assert.Equal(0, c.Connect(path, "scott", "", ""));
		ISQLCommand cmd = c.GetSQLCommand();
		StringBuilder sql = new StringBuilder("P");
		ArrayList ps = new ArrayList();
		ps.Add(new RenverelSPParam("r", ParameterDirection.ReturnValue));
		ps.Add(new RenverelSPParam("a", ParameterDirection.Input));
		ps.Add(new RenverelSPParam("b", ParameterDirection.Output));
		Assert.Equal(0, cmd.GetStoredProcedureSQL(sql, ps));
		Assert.Equal(expected, sql.ToString());
		ps.Add(new RenverelSPParam("r2", ParameterDirection.ReturnValue));
		if (throws)
			Assert.Throws<RenverelException>(() => cmd.GetStoredProcedureSQL(new StringBuilder("P"), ps));
		else
			Assert.NotEqual(0, cmd.GetStoredProcedureSQL(new StringBuilder("P"), ps));
		cmd.Release();
		c.Disconnect();
		c.FreeConnect();
	}

	/// <summary>
	/// An insert with a null bound as an in-out parameter, a collection and more allocation before
	/// it runs; the column must come back null.
	/// </summary>
	protected void NullBoundBeforeACollection()
	{
		ISQLConnection c = NewDriverConnection();
		c.SetOptions("");
		Assert.Equal(0, c.Connect(path, "scott", "", ""));
		ISQLCommand cmd = c.GetSQLCommand();
		Assert.Equal(0, cmd.Prepare("INSERT INTO T(ID, NAME, SHORTV) VALUES (?, ?, ?)", 3));
		Assert.Equal(0, cmd.SetParameter(0, 0, ParameterDirection.Input, RenverelType.Int32, RenverelType.Unknown, 0, 0, 0, 1, false));
		Assert.Equal(0, cmd.SetParameter(1, 0, ParameterDirection.Input, RenverelType.String, RenverelType.Unknown, 0, 0, 4, "name", false));
		Assert.Equal(0, cmd.SetParameter(2, 0, ParameterDirection.InputOutput, RenverelType.Int16, RenverelType.Unknown, 0, 0, 0, null, true));
		GC.Collect();
		for (int i = 0; i < 10000; i++) GC.KeepAlive(new byte[1000]);
		ISQLCursor cursor;
		short cols = 0;
		Assert.Equal(0, cmd.Execute(out cursor, ref cols));
		cmd.Release();
		c.Disconnect();
		c.FreeConnect();
		Assert.Equal(DBNull.Value, new RenverelCommand("SELECT SHORTV FROM T WHERE ID = 1", conn).ExecuteScalar());
	}

	/// <summary>
	/// The type a driver takes a variable binary parameter as.
	/// </summary>
	protected virtual RenverelType VarBinaryType { get { return RenverelType.Bytes; } }

	/// <summary>
	/// An in/out binary parameter shorter than its size goes to the procedure as its own bytes.
	/// </summary>
	[Fact]
	public void AnInOutBinaryParameterGoesAtItsOwnLength()
	{
		Exec("INSERT INTO SYS_PROCEDURES VALUES ('ECHO', 'SELECT ?1, LENGTH(?1)')");
		RenverelCommand cmd = new RenverelCommand("ECHO", conn);
		cmd.CommandType = CommandType.StoredProcedure;
		RenverelParameter bin = cmd.Parameters.Add(new RenverelParameter("bin", VarBinaryType) { Direction = ParameterDirection.InputOutput, Size = 10, Value = new byte[] { 1, 2, 3 } });
		RenverelParameter len = cmd.Parameters.Add(new RenverelParameter("len", RenverelType.Int32) { Direction = ParameterDirection.Output });
		cmd.ExecuteNonQuery();
		Assert.Equal(3, len.Value);
		Assert.Equal(new byte[] { 1, 2, 3 }, bin.Value);
	}

	/// <summary>
	/// A decimal, a 64-bit integer, a date and a byte array, typed by DbType or by their values,
	/// go into the driver's columns.
	/// </summary>
	[Fact]
	public void ParametersOfEveryDbTypeGoIntoTheColumns()
	{
		DateTime day = new DateTime(2024, 2, 29);
		const string insert = "INSERT INTO T(ID, NAME, BIGV, AMT, WHEN_, PIC) VALUES (?,?,?,?,?,?)";
		Exec(insert, P(1, RenverelType.Int32), P("typed", RenverelType.String), new RenverelParameter("", 1L << 40) { DbType = DbType.Int64 },
			new RenverelParameter("", 12.34m) { DbType = DbType.Decimal }, new RenverelParameter("", day) { DbType = DbType.Date },
			new RenverelParameter("", new byte[] { 9, 8 }) { DbType = DbType.Binary });
		Exec(insert, P(2, RenverelType.Int32), P("untyped", RenverelType.String), new RenverelParameter("", 1L << 40),
			new RenverelParameter("", 12.34m), new RenverelParameter("", day), new RenverelParameter("", new byte[] { 9, 8 }));
		using (RenverelDataReader r = new RenverelCommand("SELECT BIGV, AMT, WHEN_, PIC FROM T ORDER BY ID", conn).ExecuteReader())
			for (int i = 0; i < 2; i++)
			{
				Assert.True(r.Read());
				Assert.Equal(1L << 40, Convert.ToInt64(r.GetValue(0)));
				Assert.Equal(12.34m, r.GetDecimal(1));
				Assert.Equal(day, r.GetDateTime(2));
				Assert.Equal(new byte[] { 9, 8 }, (byte[])r.GetValue(3));
			}
	}

	[Fact]
	public void A64BitAggregateComesBackWhole()
	{
		Exec("INSERT INTO T(ID, NAME, BIGV) VALUES (?,?,?)", P(1, RenverelType.Int32), P("big", RenverelType.String), new RenverelParameter("", 5000000000003L));
		Assert.Equal(5000000000003L, Convert.ToInt64(new RenverelCommand("SELECT MAX(BIGV) FROM T", conn).ExecuteScalar()));
	}

	/// <summary>
	/// Text past ASCII, two bytes a character, reads back whole from a VARCHAR(10) and a CHAR(8) it fits in characters.
	/// </summary>
	[Fact]
	public void TextPastAsciiReadsBackWhole()
	{
		Exec("CREATE TABLE CITY(V VARCHAR(10), C CHAR(8))");
		Exec("INSERT INTO CITY(V, C) VALUES (?, ?)", P("Ελλάδα", RenverelType.String), P("Ελλάδα", RenverelType.String));
		Exec("INSERT INTO CITY(V, C) VALUES (?, ?)", P("Grünstraße", RenverelType.String), P("Łódź", RenverelType.String));
		using (RenverelDataReader r = new RenverelCommand("SELECT V, C FROM CITY ORDER BY V", conn).ExecuteReader())
		{
			Assert.True(r.Read());
			Assert.Equal("Grünstraße", r.GetString(0));
			Assert.Equal("Łódź", r.GetString(1));
			Assert.True(r.Read());
			Assert.Equal("Ελλάδα", r.GetString(0));
			Assert.Equal("Ελλάδα", r.GetString(1));
		}
	}

	class Adapter : DbDataAdapter {}

	/// <summary>
	/// An adapter over the resolver's statements (as 015's example sets its rows) fills a table
	/// with the schema table's types and keys (a text blob a string, as the reader reads it) and saves a changed row.
	/// </summary>
	[Fact]
	public void AnAdapterFillsWithTheSchemaAndUpdatesARow()
	{
		InsertRow(1, "a");
		RenverelCommand select = new RenverelCommand("SELECT ID, NAME, AMT, NOTE FROM T", conn), update = new RenverelCommand("", conn);
		DataTable schema, t = new DataTable();
		using (RenverelDataReader r = select.ExecuteReader())
			schema = r.GetSchemaTable();
		WriteUpdate(update, schema);
		Adapter a = new Adapter { MissingSchemaAction = MissingSchemaAction.AddWithKey };
		((IDbDataAdapter)a).SelectCommand = select;
		((IDbDataAdapter)a).UpdateCommand = update;
		a.Fill(t);
		Assert.Equal("long text", t.Rows[0]["NOTE"]);
		t.Rows[0]["NAME"] = "b";
		t.Rows[0]["NOTE"] = "a long-time buyer";
		Assert.Equal(1, a.Update(t));
		Assert.Equal("b", new RenverelCommand("SELECT NAME FROM T", conn).ExecuteScalar());
		Assert.Equal("a long-time buyer", new RenverelCommand("SELECT NOTE FROM T", conn).ExecuteScalar());
	}

	/// <summary>
	/// The statement that saves a changed row of "SELECT ID, NAME, AMT, NOTE FROM T": the resolver's, which
	/// finds the row by all its values.
	/// </summary>
	protected virtual void WriteUpdate(RenverelCommand update, DataTable schema)
	{
		update.CommandText = conn.GetResolver().GetUpdateSQL(conn, update, schema.Rows, "T", RenverelUpdateMode.WhereAll);
	}

	[Fact]
	public void ARowWhoseParentIsMissingIsRefused()
	{
		Exec("CREATE TABLE CHILD(ID INTEGER NOT NULL PRIMARY KEY, T_ID INTEGER REFERENCES T(ID))");
		InsertRow(1, "parent");
		Exec("INSERT INTO CHILD(ID, T_ID) VALUES (?, ?)", P(1, RenverelType.Int32), P(1, RenverelType.Int32));
		Assert.Contains("FOREIGN KEY constraint failed", Assert.Throws<RenverelException>(() =>
			Exec("INSERT INTO CHILD(ID, T_ID) VALUES (?, ?)", P(2, RenverelType.Int32), P(77, RenverelType.Int32))).Message);
	}

	[Fact]
	public void Transactions_CommitKeepsAndRollbackDrops()
	{
		RenverelTransaction t = conn.BeginTransaction();
		InsertRow(1, "kept");
		t.Commit();
		t = conn.BeginTransaction(IsolationLevel.RepeatableRead);
		InsertRow(2, "dropped");
		t.Rollback();
		Assert.Equal(1, Convert.ToInt32(new RenverelCommand("SELECT COUNT(*) FROM T", conn).ExecuteScalar()));
		Assert.Throws<RenverelException>(() => conn.BeginTransaction(IsolationLevel.Serializable));
	}

	[Fact]
	public void MetaData_ListsTablesColumnsIndicesAndProcedures()
	{
		Exec("CREATE VIEW V AS SELECT ID FROM T");
		Exec("INSERT INTO SYS_PROCEDURES VALUES ('P1', 'SELECT ?1')");
		Exec("INSERT INTO SYS_PROCEDURE_PARAMS VALUES ('P1', 'X', 1, 'IN', 'INTEGER')");
		ISQLMetaData md = conn.GetMetaData();
		DataTable tables = md.GetTables("", TableType.Table | TableType.View);
		Assert.Equal(new object[] { "T", "V" }, Column(tables, "TableName"));
		DataTable cols = md.GetColumns("T", "", ColumnType.Unknown);
		Assert.Equal("NAME", cols.Rows[1]["ColumnName"]);
		DataTable idx = md.GetIndices("T", IndexType.PrimaryKey | IndexType.Unique);
		Assert.Contains("ID", Column(idx, "ColumnName"));
		Assert.Contains("NAME", Column(idx, "ColumnName"));
		DataTable procs = md.GetProcedures("", ProcedureType.Procedure | ProcedureType.Function);
		Assert.Equal(new object[] { "P1" }, Column(procs, "ProcName"));
		DataTable pars = md.GetProcedureParams("P1", "");
		Assert.Equal("X", pars.Rows[0]["ParamName"]);
		CheckMetaData(tables, cols, idx, pars);
	}

	/// <summary>
	/// A routine with a return value is listed as a function, one without as a stored procedure.
	/// </summary>
	protected void ProceduresAndFunctionsListedByKind()
	{
		Exec("INSERT INTO SYS_PROCEDURES VALUES ('P1', 'SELECT ?1')");
		Exec("INSERT INTO SYS_PROCEDURES VALUES ('F1', 'SELECT ?1')");
		Exec("INSERT INTO SYS_PROCEDURE_PARAMS VALUES ('F1', 'R', 0, 'RETURN', 'INTEGER')");
		DataTable procs = conn.GetMetaData().GetProcedures("", ProcedureType.Procedure | ProcedureType.Function);
		Assert.Equal(new object[] { "F1", "P1" }, Column(procs, "ProcName"));
		Assert.Equal(new object[] { (int)ProcedureType.Function, (int)ProcedureType.Procedure }, Column(procs, "ProcType"));
	}

	/// <summary>
	/// What each driver makes of the catalogue beyond the names.
	/// </summary>
	protected abstract void CheckMetaData(DataTable tables, DataTable cols, DataTable idx, DataTable pars);

	/// <summary>
	/// The schema table of "SELECT ID, NAME FROM T", which the resolver writes its statements from.
	/// </summary>
	protected DataRowCollection SchemaOfIdAndName()
	{
		InsertRow(1, "a");
		RenverelCommand cmd = new RenverelCommand("SELECT ID, NAME FROM T", conn);
		using (RenverelDataReader r = cmd.ExecuteReader())
			return r.GetSchemaTable().Rows;
	}
}
