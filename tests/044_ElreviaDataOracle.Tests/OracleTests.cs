/*
 * Runs the shared driver jobs against the Oracle driver, with table T built from ten Oracle column
 * definitions. The overrides supply the connection string, the raw connection, a full row and the
 * catalogue checks. Some facts hand shared jobs their Oracle expectations. Others cover NUMBER,
 * DATE, RAW, LONG and TIMESTAMP columns, surplus parameters, table-type filters, two-column keys
 * and resolver updates, all through conn, the connection the base opens for each test.
 */
using System;
using System.Data;
using Elrevia.Data.Common;
using Elrevia.Data.Oracle;
using Elrevia.Data.Provider;
using Elrevia.Data.Schema;
using Xunit;

public class OracleTests : DriverJobs
{
	/// <summary>
	/// Ordinals run from ID 0 to NOTE 9, ten columns, which CheckMetaData expects. There is no
	/// REAL, date-only or time column, so D is the one floating column.
	/// </summary>
	public OracleTests() : base("ID NUMBER(10) PRIMARY KEY, NAME VARCHAR2(20) NOT NULL, SHORTV NUMBER(5), BIGV NUMBER(19), " +
		"D NUMBER, AMT NUMBER(10,2), WHEN_ DATE, BIN RAW(10), PIC BLOB, NOTE CLOB") {}

	protected override RenverelConnectionString NewConnectionString() { return new OracleConnectionString(); }
	protected override ISQLConnection NewDriverConnection() { return new ORAConnection(); }

	protected override void InsertRow(int id, string name)
	{
		// BIGV and AMT are bound as BCD. The two large objects are named parameters typed Blob
		// with a subtype: a long binary for PIC, and for NOTE a long national-character text
		// carrying a string.
		Exec("INSERT INTO T(ID, NAME, SHORTV, BIGV, D, AMT, WHEN_, BIN, PIC, NOTE) VALUES (?,?,?,?,?,?,?,?,?,?)",
			P(id, RenverelType.Int32), P(name, RenverelType.String), P((short)-7, RenverelType.Int16),
			P(1099511627776L, RenverelType.BCD), P(2.25, RenverelType.Double), P(12.34m, RenverelType.BCD),
			P(new DateTime(2024, 5, 6, 7, 8, 9), RenverelType.DateTime), P(new byte[] { 1, 2, 3 }, RenverelType.Bytes),
			new RenverelParameter("pic", RenverelType.Blob) { Value = new byte[] { 9, 8, 7, 6 }, RenverelSubType = RenverelType.OLELongVarBinary },
			new RenverelParameter("note", RenverelType.Blob) { Value = "long text", RenverelSubType = RenverelType.OLELongVarNChar });
	}

	[Fact]
	public void TypedParameters_RoundTripThroughEveryGetter()
	{
		InsertRow(1, "first");
		Exec("INSERT INTO T(ID, NAME) VALUES (?, ?)", P(2, RenverelType.Int32), P("nulls", RenverelType.String));
		using (RenverelDataReader r = new RenverelCommand("SELECT * FROM T ORDER BY ID", conn).ExecuteReader())
		{
			Assert.True(r.Read());
			Assert.Equal(1, r.GetInt32(0));
			Assert.Equal("first", r.GetString(1));
			Assert.Equal((short)-7, r.GetInt16(2));
			// 1099511627776 is 1L << 40, the value InsertRow binds as BCD.
			Assert.Equal(1099511627776L, r.GetInt64(3));
			Assert.Equal(2.25, r.GetDouble(4));
			// D, a NUMBER, reads through both GetDouble and GetFloat, and 2.25 is exact in both.
			Assert.Equal(2.25f, r.GetFloat(4));
			// GetValue must return a decimal, since a boxed 12.34m equals only a boxed decimal.
			Assert.Equal(12.34m, r.GetValue(5));
			// The inserted time has no milliseconds, so a DATE column can return it whole.
			Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), r.GetDateTime(6));
			byte[] bin = (byte[])r.GetValue(7);
			Assert.Equal(new byte[] { 1, 2, 3 }, new byte[] { bin[0], bin[1], bin[2] });
			Assert.Equal(new byte[] { 9, 8, 7, 6 }, (byte[])r.GetValue(8));
			Assert.Equal("long text", r.GetValue(9));
			// A CLOB's field type is string, matching what GetValue returned.
			Assert.Equal(typeof(string), r.GetFieldType(9));
			Assert.True(r.Read());
			// Row 2 sets only ID and NAME, so columns 2 to 9 must be null.
			for (int i = 2; i < r.FieldCount; i++)
				Assert.True(r.IsDBNull(i));
			Assert.False(r.Read());
		}
	}

	/// <summary>
	/// The native side reads a parameter's indicator when the statement runs: a null bound before
	/// a collection still goes in as a null.
	/// </summary>
	[Fact]
	public void ANullBoundBeforeACollectionGoesInAsANull()
	{
		NullBoundBeforeACollection();
	}

	[Fact]
	public void ALongColumnReadsAsItsText()
	{
		// LONG gets a table of its own, apart from T.
		Exec("CREATE TABLE NOTES(ID NUMBER(10), TXT LONG)");
		Exec("INSERT INTO NOTES(ID, TXT) VALUES (?, ?)", P(1, RenverelType.Int32), P("a long-time buyer", RenverelType.String));
		Assert.Equal("a long-time buyer", new RenverelCommand("SELECT TXT FROM NOTES", conn).ExecuteScalar());
	}

	/// <summary>
	/// A statement given more parameters than it has marks keeps its text after the last mark.
	/// </summary>
	[Fact]
	public void MoreParametersThanMarksKeepTheStatementWhole()
	{
		InsertRow(1, "a");
		InsertRow(2, "b");
		// There is one mark and two parameters. ID >= 1 keeps both rows and ORDER BY ID DESC puts
		// ID 2 first, so the scalar is "b" only if the text after the mark survives.
		RenverelCommand cmd = new RenverelCommand("SELECT NAME FROM T WHERE ID >= ? ORDER BY ID DESC", conn);
		cmd.Parameters.Add(P(1, RenverelType.Int32));
		cmd.Parameters.Add(P(2, RenverelType.Int32));
		Assert.Equal("b", cmd.ExecuteScalar());
	}

	[Fact]
	public void ProcedureCall_PutsTheReturnValueFirstAndRefusesASecond()
	{
		// Oracle's call text is an anonymous block with numbered binds, return value first. False
		// means a second return value is refused by a nonzero status rather than an exception.
		ProcedureCallText("BEGIN :1 := P(:2,:3); END;", false);
	}

	/// <summary>
	/// Snapshots and temporary tables add no condition of their own: asked for beside tables,
	/// views or synonyms, the list is that of the others.
	/// </summary>
	[Fact]
	public void MetaData_TablesAskedWithSnapshotsOrTempTablesAreListed()
	{
		Exec("CREATE VIEW V AS SELECT ID FROM T");
		ISQLMetaData md = conn.GetMetaData();
		// No snapshots, temporary tables or synonyms exist, so each of the first two pairs lists
		// only its table or view, and Synonym with Snapshot lists nothing.
		Assert.Equal(new object[] { "T" }, Column(md.GetTables("", TableType.Table | TableType.Snapshot), "TableName"));
		Assert.Equal(new object[] { "V" }, Column(md.GetTables("", TableType.View | TableType.TempTable), "TableName"));
		Assert.Empty(md.GetTables("", TableType.Synonym | TableType.Snapshot).Rows);
	}

	/// <summary>
	/// A column type that the driver has no type code for (a timestamp) leaves the column's
	/// provider type empty, and the schema table is still made.
	/// </summary>
	[Fact]
	public void SchemaTable_TakesAColumnOfATypeWithoutATypeCode()
	{
		Exec("CREATE TABLE STAMPS(ID NUMBER(10) PRIMARY KEY, MADE TIMESTAMP)");
		// Only the column names are checked; what matters is that the schema table gets built at
		// all.
		using (RenverelDataReader r = new RenverelCommand("SELECT ID, MADE FROM STAMPS", conn).ExecuteReader())
			Assert.Equal(new object[] { "ID", "MADE" }, Column(r.GetSchemaTable(), "ColumnName"));
	}

	/// <summary>
	/// Every column of a primary key over two columns is a key column.
	/// </summary>
	[Fact]
	public void SchemaTable_MarksEachColumnOfATwoColumnKey()
	{
		Exec("CREATE TABLE LINES(ORD NUMBER(10), POS NUMBER(5), QTY NUMBER(5), PRIMARY KEY (ORD, POS))");
		// IsKeyColumn must be true for ORD and POS and false for QTY.
		using (RenverelDataReader r = new RenverelCommand("SELECT ORD, POS, QTY FROM LINES", conn).ExecuteReader())
			Assert.Equal(new object[] { true, true, false }, Column(r.GetSchemaTable(), "IsKeyColumn"));
	}

	[Fact]
	public void ProcedureParams_GiveTheLengthOfAStringArgument()
	{
		Exec("INSERT INTO SYS_PROCEDURES VALUES ('P1', 'SELECT ?1')");
		// The length comes from the size in parentheses in the type text: VARCHAR(30) gives 30.
		Exec("INSERT INTO SYS_PROCEDURE_PARAMS VALUES ('P1', 'S', 1, 'IN', 'VARCHAR(30)')");
		Assert.Equal(30, conn.GetMetaData().GetProcedureParams("P1", "").Rows[0]["ParamLength"]);
	}

	protected override void CheckMetaData(DataTable tables, DataTable cols, DataTable idx, DataTable pars)
	{
		// The schema name is the upper-case form of scott, the user name Open connects with.
		Assert.Equal("SCOTT", tables.Rows[0]["SchemaName"]);
		Assert.Equal(10, cols.Rows.Count);
		Assert.Equal("VARCHAR2", cols.Rows[1]["ColumnTypeName"]);
	}

	[Fact]
	public void Resolver_WritesTheStatementsThatSaveADataSet()
	{
		DataRowCollection schema = SchemaOfIdAndName();
		ISQLResolver res = conn.GetResolver();
		// Oracle's insert uses named placeholders made from the column names, not ? marks.
		Assert.Equal("INSERT INTO T (ID, NAME) VALUES (:ID, :NAME)", res.GetInsertSQL(conn, new RenverelCommand("", conn), schema, "T"));
		Assert.Equal("SELECT ID, NAME FROM T", res.GetSelectSQL(conn, schema, "T"));
		RenverelConnection quoted = Open(path, "QuoteObjects=true");
		// Only the quoted start is checked, which leaves the form of the WHERE placeholders open.
		Assert.StartsWith("DELETE FROM \"T\" WHERE ", quoted.GetResolver().GetDeleteSQL(quoted, new RenverelCommand("", quoted), schema, "T", RenverelUpdateMode.WhereAll));
		quoted.Close();
	}

	[Fact]
	public void Resolver_UpdateRunsWithTheTypesOfTheSchemaTable()
	{
		// This also inserts the row with ID 1 and NAME a, which the update must find.
		DataRowCollection schema = SchemaOfIdAndName();
		DataTable t = new DataTable();
		// ID is held as decimal here though the schema table comes from a NUMBER(10) column; the
		// update must still match one row.
		t.Columns.Add("ID", typeof(decimal));
		t.Columns.Add("NAME");
		DataRow row = t.Rows.Add(1m, "a");
		// AcceptChanges makes "a" the original value, so the NAME edit leaves the row Modified
		// with both its old and new values.
		t.AcceptChanges();
		row["NAME"] = "b";
		ISQLResolver res = conn.GetResolver();
		// The resolver is given the row to save before it writes the statement.
		res.Row = row;
		RenverelCommand cmd = new RenverelCommand("", conn);
		// WhereKey finds the row by its key, ID.
		cmd.CommandText = res.GetUpdateSQL(conn, cmd, schema, "T", RenverelUpdateMode.WhereKey);
		Assert.Equal(1, cmd.ExecuteNonQuery());
		Assert.Equal("b", new RenverelCommand("SELECT NAME FROM T", conn).ExecuteScalar());
	}

	[Fact]
	public void ConnectionString_EditsKeysAndOptions()
	{
		OracleConnectionString cs = new OracleConnectionString();
		Assert.Equal("oci.dll", cs.DefaultVendorClient);
		// The key OsAuthentication, in different letter case, sets the OSAuthentication property.
		cs.ConnectionString = "Database=" + path + ";UserName=scott;OsAuthentication=True";
		Assert.True(cs.OSAuthentication);
		Assert.Contains("Provider=Oracle", cs.ConnectionString);
		// The edited string must open a connection with an empty option string.
		RenverelConnection c = new RenverelConnection(cs.ConnectionString, "");
		c.Open();
		Assert.Equal(ConnectionState.Open, c.State);
		c.Close();
	}
}
