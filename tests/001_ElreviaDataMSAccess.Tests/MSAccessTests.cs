using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using Elrevia.Data.Common;
using Elrevia.Data.MSAccess;
using Elrevia.Data.Provider;
using Elrevia.Data.Schema;
using Xunit;

public class MSAccessTests : IDisposable
{
	string path = Path.Combine(Path.GetTempPath(), "msa" + Guid.NewGuid().ToString("N") + ".mdb");
	RenverelConnection conn;

	public MSAccessTests()
	{
		File.WriteAllBytes(path, new byte[0]);
		conn = Open(path, "TransactionIsolation=ReadCommitted;BlobSize=64");
		Exec("CREATE TABLE T(ID INTEGER PRIMARY KEY, NAME VARCHAR(20) NOT NULL, SHORTV SMALLINT, BIGV BIGINT, " +
			"R REAL, D DOUBLE, AMT DECIMAL(10,2), FLAG BIT, WHEN_ DATETIME, G GUID, BIN VARBINARY(10), PIC IMAGE, NOTE TEXT)");
		Exec("CREATE UNIQUE INDEX IX_T_NAME ON T(NAME)");
	}

	public void Dispose()
	{
		conn.Close();
		File.Delete(path);
	}

	static RenverelConnection Open(string db, string options)
	{
		MSAConnectionString cs = new MSAConnectionString();
		cs.Database = db;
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

	static RenverelParameter P(object value, DbType type)
	{
		RenverelParameter p = new RenverelParameter("p", value);
		p.DbType = type;
		return p;
	}

	void InsertRow(int id, string name)
	{
		Exec("INSERT INTO T(ID, NAME, SHORTV, BIGV, R, D, AMT, FLAG, WHEN_, G, BIN, PIC, NOTE) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?)",
			P(id, DbType.Int32), P(name, DbType.String), P((short)-7, DbType.Int16), P(1L << 40, DbType.Int64),
			P(1.5f, DbType.Single), P(2.25, DbType.Double), P(12.34m, DbType.Decimal), P(true, DbType.Boolean),
			P(new DateTime(2024, 5, 6, 7, 8, 9, 250), DbType.DateTime), P("{0f8fad5b-d9cb-469f-a165-70867728950e}", DbType.String),
			new RenverelParameter("bin", new byte[] { 1, 2, 3 }) { RenverelType = RenverelType.VarBytes },
			new RenverelParameter("pic", new byte[] { 9, 8, 7, 6 }), new RenverelParameter("note", "long text".ToCharArray()));
	}

	[Fact]
	public void Connect_ReportsDriverErrorForMissingDatabase()
	{
		RenverelException e = Assert.Throws<RenverelException>(() => Open(Path.Combine(path, "none.mdb"), ""));
		Assert.Contains("Cannot open database", e.Message);
		Assert.Throws<RenverelException>(() => Open(path, "TransactionIsolation=Serial"));
		Assert.Throws<RenverelException>(() => Open(path, "BlobSize=-1"));
	}

	[Fact]
	public void TypedParameters_RoundTripThroughEveryGetter()
	{
		InsertRow(1, "first");
		Exec("INSERT INTO T(ID, NAME) VALUES (?, ?)", P(2, DbType.Int32), P("nulls", DbType.String));
		RenverelCommand cmd = new RenverelCommand("SELECT * FROM T ORDER BY ID", conn);
		using (RenverelDataReader r = cmd.ExecuteReader())
		{
			Assert.True(r.Read());
			Assert.Equal(1, r.GetInt32(0));
			Assert.Equal("first", r.GetString(1));
			Assert.Equal((short)-7, r.GetInt16(2));
			Assert.Equal(1L << 40, r.GetInt64(3));
			Assert.Equal(1.5f, r.GetFloat(4));
			Assert.Equal(2.25, r.GetDouble(5));
			Assert.Equal(12.34m, r.GetDecimal(6));
			Assert.True(r.GetBoolean(7));
			Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9, 250), r.GetDateTime(8));
			Assert.Equal(new Guid("0f8fad5b-d9cb-469f-a165-70867728950e"), r.GetGuid(9));
			Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])r.GetValue(10));
			Assert.Equal(new byte[] { 9, 8, 7, 6 }, (byte[])r.GetValue(11));
			Assert.Equal("long text", r.GetValue(12));
			Assert.Equal(typeof(decimal), r.GetFieldType(6));
			Assert.True(r.Read());
			Assert.False(r.IsDBNull(1));
			for (int i = 2; i < r.FieldCount; i++)
				Assert.True(r.IsDBNull(i));
			Assert.Equal(DBNull.Value, r.GetValue(11));
			Assert.False(r.Read());
		}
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
		cmd.Parameters.Add(P(21, DbType.Int32));
		RenverelParameter twice = cmd.Parameters.Add(new RenverelParameter("twice", RenverelType.Int32) { Direction = ParameterDirection.Output });
		RenverelParameter text = cmd.Parameters.Add(new RenverelParameter("text", RenverelType.String) { Direction = ParameterDirection.Output, Size = 20 });
		cmd.ExecuteNonQuery();
		Assert.Equal(42, twice.Value);
		Assert.Equal("got 21", text.Value);
		text.Size = 0;
		Assert.Throws<RenverelException>(() => cmd.ExecuteNonQuery());

		cmd = new RenverelCommand("NAMESFROM", conn);
		cmd.CommandType = CommandType.StoredProcedure;
		cmd.Parameters.Add(P(2, DbType.Int32));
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

	[Fact]
	public void ProcedureCall_PutsTheReturnValueFirstAndRefusesASecond()
	{
		MSAConnection c = new MSAConnection();
		c.SetOptions("");
		Assert.Equal(0, c.Connect(path, "scott", "", ""));
		ISQLCommand cmd = c.GetSQLCommand();
		StringBuilder sql = new StringBuilder("P");
		ArrayList ps = new ArrayList();
		ps.Add(new RenverelSPParam("r", ParameterDirection.ReturnValue));
		ps.Add(new RenverelSPParam("a", ParameterDirection.Input));
		ps.Add(new RenverelSPParam("b", ParameterDirection.Output));
		Assert.Equal(0, cmd.GetStoredProcedureSQL(sql, ps));
		Assert.Equal(" { ? = CALL P(?,?)}", sql.ToString());
		ps.Add(new RenverelSPParam("r2", ParameterDirection.ReturnValue));
		Assert.Throws<RenverelException>(() => cmd.GetStoredProcedureSQL(new StringBuilder("P"), ps));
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
		t = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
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
		Assert.Equal((int)TableType.View, tables.Rows[1]["TableType"]);
		DataTable cols = md.GetColumns("T", "", ColumnType.Unknown);
		Assert.Equal(13, cols.Rows.Count);
		Assert.Equal("NAME", cols.Rows[1]["ColumnName"]);
		Assert.Equal((short)0, cols.Rows[1]["ColumnNullable"]);
		Assert.Equal((short)(int)RenverelType.String, cols.Rows[1]["ColumnDataType"]);
		DataTable idx = md.GetIndices("T", IndexType.PrimaryKey | IndexType.Unique);
		Assert.Equal(new object[] { "ID", "NAME" }, Column(idx, "ColumnName"));
		Assert.Equal((short)IndexType.Unique, idx.Rows[1]["IndexType"]);
		DataTable procs = md.GetProcedures("", ProcedureType.Procedure);
		Assert.Equal(new object[] { "P1" }, Column(procs, "ProcName"));
		DataTable pars = md.GetProcedureParams("P1", "");
		Assert.Equal("X", pars.Rows[0]["ParamName"]);
		Assert.Equal((short)RenverelParamType.Input, pars.Rows[0]["ParamType"]);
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
		RenverelCommand ins = new RenverelCommand("", conn);
		Assert.Equal("INSERT INTO T (NAME) VALUES (?)", res.GetInsertSQL(conn, ins, schema.Rows, "T"));
		Assert.Equal(1, ins.Parameters.Count);
		Assert.Equal("DELETE FROM T WHERE ID = ?", res.GetDeleteSQL(conn, new RenverelCommand("", conn), schema.Rows, "T", RenverelUpdateMode.WhereKey));
		Assert.Equal("SELECT ID, NAME FROM T", res.GetSelectSQL(conn, schema.Rows, "T"));
		RenverelConnection quoted = Open(path, "QuoteObjects=true");
		Assert.StartsWith("UPDATE [T] SET ", quoted.GetResolver().GetUpdateSQL(quoted, new RenverelCommand("", quoted), schema.Rows, "T", RenverelUpdateMode.WhereAll));
		quoted.Close();
	}

	[Fact]
	public void ConnectionString_EditsKeysAndOptions()
	{
		MSAConnectionString cs = new MSAConnectionString();
		Assert.Equal(1024, cs.BlobSize);
		cs.ConnectionString = "Database=" + path;
		cs.BlobSize = 16;
		Assert.Equal(path, cs.Database);
		Assert.Contains("Provider=MSAccess", cs.ConnectionString);
		Assert.Equal("Blob Size=16", cs.ConnectionOptions);
		RenverelConnection c = new RenverelConnection(cs.ConnectionString, cs.ConnectionOptions);
		c.Open();
		Assert.Equal(ConnectionState.Open, c.State);
		c.Close();
	}
}
