/*
 * Runs the shared driver jobs of MSDriverJobs against the MSAccess driver, which the two overrides
 * supply as the connection string and the driver connection. Three tests of its own follow: the
 * SQL its resolver writes for a schema of ID and NAME, null binary parameters sent through a
 * stored procedure, and the editing of its connection string.
 */
using System;
using System.Data;
using Elrevia.Data.Common;
using Elrevia.Data.MSAccess;
using Elrevia.Data.Provider;
using Elrevia.Data.Schema;
using Xunit;

public class MSAccessTests : MSDriverJobs
{
	protected override RenverelConnectionString NewConnectionString() { return new MSAConnectionString(); }
	protected override ISQLConnection NewDriverConnection() { return new MSAConnection(); }

	[Fact]
	public void Resolver_WritesTheStatementsThatSaveADataSet()
	{
		DataRowCollection schema = SchemaOfIdAndName();
		ISQLResolver res = conn.GetResolver();
		RenverelCommand ins = new RenverelCommand("", conn);
		// Only NAME goes into the insert, and the command gets exactly one parameter for it.
		Assert.Equal("INSERT INTO T (NAME) VALUES (?)", res.GetInsertSQL(conn, ins, schema, "T"));
		Assert.Single(ins.Parameters);
		// WhereKey puts just the ID column in the WHERE clause.
		Assert.Equal("DELETE FROM T WHERE ID = ?", res.GetDeleteSQL(conn, new RenverelCommand("", conn), schema, "T", RenverelUpdateMode.WhereKey));
		Assert.Equal("SELECT ID, NAME FROM T", res.GetSelectSQL(conn, schema, "T"));
		// With QuoteObjects set, the resolver writes object names in brackets, as in [T].
		RenverelConnection quoted = Open(path, "QuoteObjects=true");
		Assert.StartsWith("UPDATE [T] SET ", quoted.GetResolver().GetUpdateSQL(quoted, new RenverelCommand("", quoted), schema, "T", RenverelUpdateMode.WhereAll));
		quoted.Close();
	}

	[Fact]
	public void NullInOutBinaryParametersGoAndComeBackAsNull()
	{
		// The procedure's body selects its two parameters back by position, so each InputOutput
		// parameter gets its own value back.
		Exec("INSERT INTO SYS_PROCEDURES VALUES ('ECHO', 'SELECT ?1, ?2')");
		RenverelCommand cmd = new RenverelCommand("ECHO", conn);
		cmd.CommandType = CommandType.StoredProcedure;
		RenverelParameter bin = cmd.Parameters.Add(new RenverelParameter("bin", RenverelType.VarBytes) { Direction = ParameterDirection.InputOutput, Size = 10, Value = DBNull.Value });
		RenverelParameter pic = cmd.Parameters.Add(new RenverelParameter("pic", RenverelType.Blob) { Direction = ParameterDirection.InputOutput, Size = 10, Value = DBNull.Value });
		cmd.ExecuteNonQuery();
		Assert.Equal(DBNull.Value, bin.Value);
		Assert.Equal(DBNull.Value, pic.Value);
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
		// The blob size goes into the options, not into the connection string.
		Assert.Equal("Blob Size=16", cs.ConnectionOptions);
		RenverelConnection c = new RenverelConnection(cs.ConnectionString, cs.ConnectionOptions);
		c.Open();
		Assert.Equal(ConnectionState.Open, c.State);
		c.Close();
	}
}
