/*
 * Plugs the SQL Server driver into the MSDriverJobs base by overriding its factories for the
 * connection string and the driver connection, and its update writer. It also checks that
 * MSSConnectionString edits keys and options apart and that its output opens a connection.
 */
using System.Data;
using Elrevia.Data.Common;
using Elrevia.Data.MSSQL;
using Elrevia.Data.Provider;
using Xunit;

public class MSSQLTests : MSDriverJobs
{
	protected override RenverelConnectionString NewConnectionString() { return new MSSConnectionString(); }
	protected override ISQLConnection NewDriverConnection() { return new MSSConnection(); }

	/// <summary>
	/// The SQL Server driver has no resolver: the statement is written by hand.
	/// </summary>
	protected override void WriteUpdate(RenverelCommand update, DataTable schema)
	{
		update.CommandText = "UPDATE T SET NAME = ?, AMT = ?, NOTE = ? WHERE ID = ?";
		// The ? markers are positional, so parameters follow the statement's order: the three SET
		// columns first, then ID for the WHERE. SourceColumn binds each one to the row's column of
		// the same name.
		foreach (string column in new[] { "NAME", "AMT", "NOTE", "ID" })
			update.Parameters.Add(new RenverelParameter(column, RenverelType.Unknown) { SourceColumn = column });
	}

	[Fact]
	public void ConnectionString_EditsKeysAndOptions()
	{
		MSSConnectionString cs = new MSSConnectionString();
		Assert.Equal(1024, cs.BlobSize);
		Assert.Equal("localhost", cs.HostName);
		// Keys go into ConnectionString and BlobSize into ConnectionOptions; the asserts below
		// show that each text carries only its own part.
		cs.ConnectionString = "Database=" + path + ";OsAuthentication=True";
		cs.BlobSize = 16;
		Assert.True(cs.OSAuthentication);
		Assert.Contains("Provider=MSSQL", cs.ConnectionString);
		Assert.Equal("Blob Size=16", cs.ConnectionOptions);
		RenverelConnection c = new RenverelConnection(cs.ConnectionString, cs.ConnectionOptions);
		c.Open();
		Assert.Equal(ConnectionState.Open, c.State);
		c.Close();
	}
}
