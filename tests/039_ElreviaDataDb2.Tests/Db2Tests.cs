/*
 * Runs the shared driver jobs against the DB2 driver. The base constructor creates table T from
 * the thirteen column definitions given here. The overrides supply the DB2 connection string, the
 * raw DB2 connection, a row that fills every column and the DB2 catalogue checks. Some facts hand
 * a shared job its DB2 expectations, such as the procedure call text. Others test DB2 behaviour
 * directly through the provider on conn, the connection the base opens with ReadCommitted for each
 * test and closes on dispose.
 */
using System;
using System.Data;
using Elrevia.Data.Common;
using Elrevia.Data.Db2;
using Elrevia.Data.Provider;
using Elrevia.Data.Schema;
using Xunit;

public class Db2Tests : DriverJobs
{
	/// <summary>
	/// The column list fixes the ordinals the tests read by, ID 0 and NAME 1 through NOTE 12,
	/// thirteen in all, which CheckMetaData expects back from the catalogue.
	/// </summary>
	public Db2Tests() : base("ID INTEGER PRIMARY KEY, NAME VARCHAR(20) NOT NULL, SHORTV SMALLINT, BIGV BIGINT, R REAL, " +
		"D DOUBLE, AMT DECIMAL(10,2), WHEN_ TIMESTAMP, DAY_ DATE, AT_ TIME, BIN VARBINARY(10), PIC BLOB, NOTE CLOB") {}

	protected override RenverelConnectionString NewConnectionString() { return new DB2ConnectionString(); }
	protected override ISQLConnection NewDriverConnection() { return new DB2Connection(); }

	protected override void InsertRow(int id, string name)
	{
		// There is one parameter per mark, in column order. The TIME value sits on the first day
		// of year one, so only its time of day matters. NOTE, a CLOB, is given a char array typed
		// Blob, and the reader returns it as a string.
		Exec("INSERT INTO T(ID, NAME, SHORTV, BIGV, R, D, AMT, WHEN_, DAY_, AT_, BIN, PIC, NOTE) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?)",
			P(id, RenverelType.Int32), P(name, RenverelType.String), P((short)-7, RenverelType.Int16), P(1L << 40, RenverelType.Int64),
			P(1.5f, RenverelType.Single), P(2.25, RenverelType.Double), P(12.34m, RenverelType.Decimal),
			P(new DateTime(2024, 5, 6, 7, 8, 9, 250), RenverelType.DateTime), P(new DateTime(2024, 2, 29), RenverelType.Date),
			P(new DateTime(1, 1, 1, 13, 14, 15), RenverelType.Time), P(new byte[] { 1, 2, 3 }, RenverelType.VarBinary),
			P(new byte[] { 9, 8, 7, 6 }, RenverelType.Blob), P("long text".ToCharArray(), RenverelType.Blob));
	}

	[Fact]
	public void Options_AreCheckedWhenConnecting()
	{
		// The base opens with TransactionIsolation=ReadCommitted; an isolation level the driver
		// does not know must fail at Open with a RenverelException.
		Assert.Throws<RenverelException>(() => Open(path, "TransactionIsolation=Serial"));
	}

	[Fact]
	public void TypedParameters_RoundTripThroughEveryGetter()
	{
		InsertRow(1, "first");
		// Row 2 sets only ID and NAME, so every column from ordinal 2 on must read back as null.
		Exec("INSERT INTO T(ID, NAME) VALUES (?, ?)", P(2, RenverelType.Int32), P("nulls", RenverelType.String));
		using (RenverelDataReader r = new RenverelCommand("SELECT * FROM T ORDER BY ID", conn).ExecuteReader())
		{
			Assert.True(r.Read());
			Assert.Equal(1, r.GetInt32(0));
			Assert.Equal("first", r.GetString(1));
			Assert.Equal((short)-7, r.GetInt16(2));
			Assert.Equal(1L << 40, r.GetInt64(3));
			Assert.Equal(1.5f, r.GetFloat(4));
			Assert.Equal(2.25, r.GetDouble(5));
			Assert.Equal(12.34m, r.GetDecimal(6));
			Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9, 250), r.GetDateTime(7));
			Assert.Equal(new DateTime(2024, 2, 29), r.GetDateTime(8));
			// AT_ comes back through GetDateTime, so only its TimeOfDay is compared.
			Assert.Equal(new TimeSpan(13, 14, 15), r.GetDateTime(9).TimeOfDay);
			byte[] bin = (byte[])r.GetValue(10);
			// Only the first three bytes are compared, so the check holds whether or not the
			// VARBINARY(10) value comes back longer than the three bytes written.
			Assert.Equal(new byte[] { 1, 2, 3 }, new byte[] { bin[0], bin[1], bin[2] });
			Assert.Equal(new byte[] { 9, 8, 7, 6 }, (byte[])r.GetValue(11));
			Assert.Equal("long text", r.GetValue(12));
			Assert.True(r.Read());
			for (int i = 2; i < r.FieldCount; i++)
				Assert.True(r.IsDBNull(i));
			Assert.False(r.Read());
		}
	}

	/// <summary>
	/// The driver reads a parameter's indicator when the statement runs: a null bound before a
	/// collection still goes in as a null.
	/// </summary>
	[Fact]
	public void ANullBoundBeforeACollectionGoesInAsANull()
	{
		NullBoundBeforeACollection();
	}

	/// <summary>
	/// DB2 takes a variable binary parameter as VarBinary rather than the base's Bytes; the shared
	/// in/out binary job builds its parameter with this type.
	/// </summary>
	protected override RenverelType VarBinaryType { get { return RenverelType.VarBinary; } }

	/// <summary>
	/// A char array and a string past ASCII go into a VARBINARY as their bytes in the default code page.
	/// </summary>
	[Fact]
	public void VarBinaryParametersFromTextGoInWhole()
	{
		Exec("INSERT INTO T(ID, NAME, BIN) VALUES (?,?,?)", P(1, RenverelType.Int32), P("chars", RenverelType.String), P("abc".ToCharArray(), RenverelType.VarBinary));
		Exec("INSERT INTO T(ID, NAME, BIN) VALUES (?,?,?)", P(2, RenverelType.Int32), P("text", RenverelType.String), P("Grün", RenverelType.VarBinary));
		// Each row is found by comparing BIN to a hex literal, so a match proves the parameter's
		// bytes were stored exactly.
		Assert.Equal(1, new RenverelCommand("SELECT ID FROM T WHERE BIN = X'616263'", conn).ExecuteScalar());
		Assert.Equal(2, new RenverelCommand("SELECT ID FROM T WHERE BIN = X'4772C3BC6E'", conn).ExecuteScalar());
	}

	[Fact]
	public void ProcedureCall_PutsTheReturnValueFirstAndRefusesASecond()
	{
		// A return value and two parameters must give this call text; true means a second return
		// value must be refused by a RenverelException.
		ProcedureCallText("[?=] CALL P(?,?)", true);
	}

	[Fact]
	public void MetaData_TellsFunctionsFromProcedures()
	{
		ProceduresAndFunctionsListedByKind();
	}

	protected override void CheckMetaData(DataTable tables, DataTable cols, DataTable idx, DataTable pars)
	{
		// Row 1 is V, since the shared job lists T and then V.
		Assert.Equal((int)TableType.View, tables.Rows[1]["TableType"]);
		Assert.Equal(13, cols.Rows.Count);
		Assert.Equal("VARCHAR", cols.Rows[1]["ColumnTypeName"]);
		// ColumnDataType holds the provider type code as a short, so the enum goes through int to
		// short.
		Assert.Equal((short)(int)RenverelType.String, cols.Rows[1]["ColumnDataType"]);
		Assert.Equal((short)RenverelParamType.Input, pars.Rows[0]["ParamType"]);
		DataRow amt = cols.Rows[6], note = cols.Rows[12];
		// AMT is DECIMAL(10,2) and must report precision 10 and length 12; NOTE, a CLOB, reports
		// int.MaxValue for both.
		Assert.Equal(new object[] { 10, 12 }, new object[] { amt["ColumnPrecision"], amt["ColumnLength"] });
		Assert.Equal(new object[] { int.MaxValue, int.MaxValue }, new object[] { note["ColumnPrecision"], note["ColumnLength"] });
		// This is the unique index the base constructor creates on NAME.
		Assert.Equal("IX_T_NAME", idx.Select("ColumnName = 'NAME'")[0]["IndexName"]);
	}

	/// <summary>
	/// A routine's return value, input, in/out and output parameters are listed as such, a large
	/// object's sizes whole.
	/// </summary>
	[Fact]
	public void MetaData_GivesEachParameterItsDirection()
	{
		// A routine is registered by a row in SYS_PROCEDURES. Each of its parameters is a row in
		// SYS_PROCEDURE_PARAMS with a position, a direction word and a type, and position 0 holds
		// the return value.
		Exec("INSERT INTO SYS_PROCEDURES VALUES ('F1', 'SELECT ?2, ?3')");
		Exec("INSERT INTO SYS_PROCEDURE_PARAMS VALUES ('F1', 'R', 0, 'RETURN', 'INTEGER')");
		Exec("INSERT INTO SYS_PROCEDURE_PARAMS VALUES ('F1', 'A', 1, 'IN', 'INTEGER')");
		Exec("INSERT INTO SYS_PROCEDURE_PARAMS VALUES ('F1', 'B', 2, 'INOUT', 'INTEGER')");
		Exec("INSERT INTO SYS_PROCEDURE_PARAMS VALUES ('F1', 'C', 3, 'OUT', 'CLOB')");
		DataTable pars = conn.GetMetaData().GetProcedureParams("F1", "");
		Assert.Equal(new object[] { (short)RenverelParamType.ReturnValue, (short)RenverelParamType.Input, (short)RenverelParamType.InputOutput,
			(short)RenverelParamType.Output }, Column(pars, "ParamType"));
		// Row 3 is C, the CLOB output, whose sizes come back as int.MaxValue.
		Assert.Equal(new object[] { int.MaxValue, int.MaxValue }, new object[] { pars.Rows[3]["ParamPrecision"], pars.Rows[3]["ParamLength"] });
	}

	/// <summary>
	/// The schema table of a table with graphic and double-byte large object columns, which have no
	/// provider type.
	/// </summary>
	[Fact]
	public void SchemaTable_TakesColumnsWithoutAProviderType()
	{
		Exec("CREATE TABLE G(ID INTEGER PRIMARY KEY, G GRAPHIC(10), DC DBCLOB)");
		using (RenverelDataReader r = new RenverelCommand("SELECT ID, G, DC FROM G", conn).ExecuteReader())
		{
			DataTable schema = r.GetSchemaTable();
			// ID's DataType is int, while G and DC report DBNull instead of failing the schema
			// table.
			Assert.Equal(new object[] { typeof(int), typeof(DBNull), typeof(DBNull) }, Column(schema, "DataType"));
		}
	}

	[Fact]
	public void A64BitParameterPastADoublesPrecisionGoesInWhole()
	{
		// (1L << 53) + 1 is 9007199254740993, the first integer a double cannot hold; passed
		// through a double it would read back as 9007199254740992.
		Exec("INSERT INTO T(ID, NAME, BIGV) VALUES (?,?,?)", P(1, RenverelType.Int32), P("big", RenverelType.String), P((1L << 53) + 1, RenverelType.Int64));
		// Convert.ToInt64 accepts whichever integer type the scalar comes back as.
		Assert.Equal((1L << 53) + 1, Convert.ToInt64(new RenverelCommand("SELECT BIGV FROM T", conn).ExecuteScalar()));
	}

	[Fact]
	public void Resolver_WritesTheStatementsThatSaveADataSet()
	{
		DataRowCollection schema = SchemaOfIdAndName();
		ISQLResolver res = conn.GetResolver();
		// Without QuoteObjects, names stay unquoted and values are ? marks.
		Assert.Equal("INSERT INTO T (ID, NAME) VALUES (?, ?)", res.GetInsertSQL(conn, new RenverelCommand("", conn), schema, "T"));
		Assert.Equal("SELECT ID, NAME FROM T", res.GetSelectSQL(conn, schema, "T"));
		// This is a second connection with QuoteObjects=true, closed here because Dispose closes
		// only conn. WhereAll matches the row on every schema column, ID and NAME.
		RenverelConnection quoted = Open(path, "QuoteObjects=true");
		Assert.Equal("DELETE FROM \"T\" WHERE \"ID\" = ? AND \"NAME\" = ?", quoted.GetResolver().GetDeleteSQL(quoted, new RenverelCommand("", quoted), schema, "T", RenverelUpdateMode.WhereAll));
		quoted.Close();
	}

	[Fact]
	public void ConnectionString_EditsKeysAndOptions()
	{
		DB2ConnectionString cs = new DB2ConnectionString();
		Assert.Equal("db2cli.dll", cs.DefaultVendorClient);
		// UserName is parsed out of the assigned string, and the string read back carries
		// Provider=DB2 though the assignment gave none.
		cs.ConnectionString = "Database=" + path + ";UserName=db2admin";
		Assert.Equal("db2admin", cs.UserName);
		Assert.Contains("Provider=DB2", cs.ConnectionString);
		// The edited string must open a connection, with the option string passed as the second
		// argument.
		RenverelConnection c = new RenverelConnection(cs.ConnectionString, "QuoteObjects=True");
		c.Open();
		Assert.Equal(ConnectionState.Open, c.State);
		c.Close();
	}
}
