using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using Elrevia.Data.Common;
using Elrevia.Data.Oracle;
using Elrevia.Data.Provider;
using Elrevia.Data.Schema;
using Xunit;

public class OracleTests : IDisposable
{
	string path = Path.Combine(Path.GetTempPath(), "ora" + Guid.NewGuid().ToString("N") + ".db");
	RenverelConnection conn;

	public OracleTests()
	{
		File.WriteAllBytes(path, new byte[0]);
		conn = Open(path, "TransactionIsolation=ReadCommitted");
		Exec("CREATE TABLE T(ID NUMBER(10) PRIMARY KEY, NAME VARCHAR2(20) NOT NULL, SHORTV NUMBER(5), BIGV NUMBER(19), " +
			"D NUMBER, AMT NUMBER(10,2), WHEN_ DATE, BIN RAW(10), PIC BLOB, NOTE CLOB)");
		Exec("CREATE UNIQUE INDEX IX_T_NAME ON T(NAME)");
	}

	public void Dispose()
	{
		conn.Close();
		File.Delete(path);
	}

	static RenverelConnection Open(string db, string options)
	{
		OracleConnectionString cs = new OracleConnectionString();
		cs.PropertyDictionary["Database"] = db;
		cs.UserName = "scott";
		RenverelConnection c = new RenverelConnection(cs.ConnectionString, options);
		c.Open();
		return c;
	}

	int Exec(string sql, params RenverelParameter[] ps)
	{
		RenverelCommand cmd = new RenverelCommand(sql, conn);
		foreach (RenverelParameter p in ps) cmd.Parameters.Add(p);
		return cmd.ExecuteNonQuery();
	}

	static RenverelParameter P(object value, RenverelType type)
	{
		return new RenverelParameter("p", type) { Value = value };
	}

	void InsertRow(int id, string name)
	{
		Exec("INSERT INTO T(ID, NAME, SHORTV, BIGV, D, AMT, WHEN_, BIN, PIC, NOTE) VALUES (?,?,?,?,?,?,?,?,?,?)",
			P(id, RenverelType.Int32), P(name, RenverelType.String), P((short)-7, RenverelType.Int16),
			P(1099511627776L, RenverelType.BCD), P(2.25, RenverelType.Double), P(12.34m, RenverelType.BCD),
			P(new DateTime(2024, 5, 6, 7, 8, 9), RenverelType.DateTime), P(new byte[] { 1, 2, 3 }, RenverelType.Bytes),
			new RenverelParameter("pic", RenverelType.Blob) { Value = new byte[] { 9, 8, 7, 6 }, RenverelSubType = RenverelType.OLELongVarBinary },
			new RenverelParameter("note", RenverelType.Blob) { Value = "long text", RenverelSubType = RenverelType.OLELongVarNChar });
	}

	[Fact]
	public void Connect_ReportsDriverErrorForMissingDatabase()
	{
		RenverelException e = Assert.Throws<RenverelException>(() => Open(Path.Combine(path, "none.db"), ""));
		Assert.Contains("Cannot open database", e.Message);
	}

	[Fact]
	public void TypedParameters_RoundTripThroughEveryGetter()
	{
		InsertRow(1, "first");
		Exec("INSERT INTO T(ID, NAME) VALUES (?, ?)", P(2, RenverelType.Int32), P("nulls", RenverelType.String));
		RenverelCommand cmd = new RenverelCommand("SELECT * FROM T ORDER BY ID", conn);
		using (RenverelDataReader r = cmd.ExecuteReader())
		{
			Assert.True(r.Read());
			Assert.Equal(1, r.GetInt32(0));
			Assert.Equal("first", r.GetString(1));
			Assert.Equal((short)-7, r.GetInt16(2));
			Assert.Equal(1099511627776L, r.GetInt64(3));
			Assert.Equal(2.25, r.GetDouble(4));
			Assert.Equal(2.25f, r.GetFloat(4));
			Assert.Equal(12.34m, r.GetValue(5));
			Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), r.GetDateTime(6));
			byte[] bin = (byte[])r.GetValue(7);
			Assert.Equal(new byte[] { 1, 2, 3 }, new byte[] { bin[0], bin[1], bin[2] });
			Assert.Equal(new byte[] { 9, 8, 7, 6 }, (byte[])r.GetValue(8));
			Assert.Equal("long text", Encoding.Default.GetString((byte[])r.GetValue(9)));
			Assert.True(r.Read());
			for (int i = 2; i < r.FieldCount; i++)
				Assert.True(r.IsDBNull(i));
			Assert.False(r.Read());
		}
		Assert.Equal("X", new RenverelCommand("SELECT DUMMY FROM DUAL", conn).ExecuteScalar());
	}

	[Fact]
	public void StoredProcedures_FillOutputParametersOrReturnRows()
	{
		InsertRow(1, "a");
		InsertRow(2, "b");
		Exec("INSERT INTO SYS_PROCEDURES VALUES ('DOUBLEIT', 'SELECT ?1 * 2, ''got '' || ?1')");
		Exec("INSERT INTO SYS_PROCEDURES VALUES ('NAMESFROM', 'SELECT NAME FROM T WHERE ID >= ?1 ORDER BY ID')");
		RenverelCommand cmd = new RenverelCommand("DOUBLEIT", conn);
		cmd.CommandType = CommandType.StoredProcedure;
		cmd.Parameters.Add(P(21, RenverelType.Int32));
		RenverelParameter twice = cmd.Parameters.Add(new RenverelParameter("twice", RenverelType.Int32) { Direction = ParameterDirection.Output });
		RenverelParameter text = cmd.Parameters.Add(new RenverelParameter("text", RenverelType.String) { Direction = ParameterDirection.Output, Size = 20 });
		cmd.ExecuteNonQuery();
		Assert.Equal(42, twice.Value);
		Assert.Equal("got 21", text.Value);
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
	}

	[Fact]
	public void ProcedureCall_PutsTheReturnValueFirstAndRefusesASecond()
	{
		ORAConnection c = new ORAConnection();
		c.SetOptions("");
		Assert.Equal(0, c.Connect(path, "scott", "", ""));
		ISQLCommand cmd = c.GetSQLCommand();
		StringBuilder sql = new StringBuilder("P");
		ArrayList ps = new ArrayList();
		ps.Add(new RenverelSPParam("r", ParameterDirection.ReturnValue));
		ps.Add(new RenverelSPParam("a", ParameterDirection.Input));
		ps.Add(new RenverelSPParam("b", ParameterDirection.Output));
		Assert.Equal(0, cmd.GetStoredProcedureSQL(sql, ps));
		Assert.Equal("BEGIN :1 := P(:2,:3); END;", sql.ToString());
		ps.Add(new RenverelSPParam("r2", ParameterDirection.ReturnValue));
		Assert.Equal(-1, cmd.GetStoredProcedureSQL(new StringBuilder("P"), ps));
		cmd.Release();
		c.Disconnect();
		c.FreeConnect();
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
		Assert.Equal(1m, new RenverelCommand("SELECT COUNT(*) FROM T", conn).ExecuteScalar());
		Assert.Throws<RenverelException>(() => conn.BeginTransaction(IsolationLevel.Serializable));
	}

	[Fact]
	public void MetaData_ReadsTheCatalogueViews()
	{
		Exec("CREATE VIEW V AS SELECT ID FROM T");
		Exec("INSERT INTO SYS_PROCEDURES VALUES ('P1', 'SELECT ?1')");
		Exec("INSERT INTO SYS_PROCEDURE_PARAMS VALUES ('P1', 'X', 1, 'IN', 'NUMBER(10)')");
		ISQLMetaData md = conn.GetMetaData();
		DataTable tables = md.GetTables("", TableType.Table | TableType.View);
		Assert.Equal(new object[] { "T", "V" }, Column(tables, "TableName"));
		Assert.Equal("SCOTT", tables.Rows[0]["SchemaName"]);
		DataTable cols = md.GetColumns("T", "", ColumnType.Unknown);
		Assert.Equal(10, cols.Rows.Count);
		Assert.Equal("NAME", cols.Rows[1]["ColumnName"]);
		DataTable idx = md.GetIndices("T", IndexType.PrimaryKey | IndexType.Unique);
		Assert.Contains("NAME", Column(idx, "ColumnName"));
		Assert.Contains("ID", Column(idx, "ColumnName"));
		DataTable procs = md.GetProcedures("", ProcedureType.Procedure);
		Assert.Equal(new object[] { "P1" }, Column(procs, "ProcName"));
		DataTable pars = md.GetProcedureParams("P1", "");
		Assert.Equal("X", pars.Rows[0]["ParamName"]);
	}

	static object[] Column(DataTable t, string name)
	{
		object[] values = new object[t.Rows.Count];
		for (int i = 0; i < values.Length; i++) values[i] = t.Rows[i][name];
		return values;
	}

	[Fact]
	public void Resolver_WritesTheStatementsThatSaveADataSet()
	{
		InsertRow(1, "a");
		RenverelCommand cmd = new RenverelCommand("SELECT ID, NAME FROM T", conn);
		DataTable schema;
		using (RenverelDataReader r = cmd.ExecuteReader())
			schema = r.GetSchemaTable();
		ISQLResolver res = conn.GetResolver();
		Assert.Equal("INSERT INTO T (ID, NAME) VALUES (:ID, :NAME)", res.GetInsertSQL(conn, new RenverelCommand("", conn), schema.Rows, "T"));
		Assert.Equal("SELECT ID, NAME FROM T", res.GetSelectSQL(conn, schema.Rows, "T"));
		RenverelConnection quoted = Open(path, "QuoteObjects=true");
		Assert.StartsWith("DELETE FROM \"T\" WHERE ", quoted.GetResolver().GetDeleteSQL(quoted, new RenverelCommand("", quoted), schema.Rows, "T", RenverelUpdateMode.WhereAll));
		quoted.Close();
	}

	[Fact]
	public void ConnectionString_EditsKeysAndOptions()
	{
		OracleConnectionString cs = new OracleConnectionString();
		Assert.Equal("oci.dll", cs.DefaultVendorClient);
		cs.ConnectionString = "Database=" + path + ";UserName=scott;OsAuthentication=True";
		Assert.True(cs.OSAuthentication);
		Assert.Contains("Provider=Oracle", cs.ConnectionString);
		RenverelConnection c = new RenverelConnection(cs.ConnectionString, "");
		c.Open();
		Assert.Equal(ConnectionState.Open, c.State);
		c.Close();
	}
}
