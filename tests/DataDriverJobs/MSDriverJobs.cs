/*
 * Supplies the thirteen-column table definition, the seed row and the driver-specific assertions
 * that the Access and SQL Server test classes share. The constructor hands the column list to
 * DriverJobs. InsertRow fills every column with a typed parameter, and the round-trip test reads
 * each value back by position. CheckMetaData is called from the base class with the metadata
 * rowsets.
 */
using System;
using System.Data;
using Elrevia.Data.Common;
using Elrevia.Data.Provider;
using Elrevia.Data.Schema;
using Xunit;

/// <summary>
/// The jobs of the Access and SQL Server drivers, which read and write the same column types and
/// write the same call text.
/// </summary>
public abstract class MSDriverJobs : DriverJobs
{
	/// <summary>
	/// The column order fixes ordinals 0 to 12, which the round-trip test reads by position. Their
	/// count is the 13 that CheckMetaData expects.
	/// </summary>
	protected MSDriverJobs() : base("ID INTEGER PRIMARY KEY, NAME VARCHAR(20) NOT NULL, SHORTV SMALLINT, BIGV BIGINT, R REAL, " +
		"D DOUBLE, AMT DECIMAL(10,2), FLAG BIT, WHEN_ DATETIME, G GUID, BIN VARBINARY(10), PIC IMAGE, NOTE TEXT") {}

	protected override void InsertRow(int id, string name)
	{
		// The GUID is passed as a braced string but read back with GetGuid. NOTE is bound as a
		// char array typed Blob and read back as the string "long text".
		Exec("INSERT INTO T(ID, NAME, SHORTV, BIGV, R, D, AMT, FLAG, WHEN_, G, BIN, PIC, NOTE) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?)",
			P(id, RenverelType.Int32), P(name, RenverelType.String), P((short)-7, RenverelType.Int16), P(1L << 40, RenverelType.Int64),
			P(1.5f, RenverelType.Single), P(2.25, RenverelType.Double), P(12.34m, RenverelType.Decimal), P(true, RenverelType.Boolean),
			P(new DateTime(2024, 5, 6, 7, 8, 9, 250), RenverelType.DateTime), P("{0f8fad5b-d9cb-469f-a165-70867728950e}", RenverelType.String),
			P(new byte[] { 1, 2, 3 }, RenverelType.VarBytes), P(new byte[] { 9, 8, 7, 6 }, RenverelType.Blob), P("long text".ToCharArray(), RenverelType.Blob));
	}

	[Fact]
	public void Options_AreCheckedWhenConnecting()
	{
		// Both an unknown isolation name and a negative blob size must fail in Open, not on first
		// use.
		Assert.Throws<RenverelException>(() => Open(path, "TransactionIsolation=Serial"));
		Assert.Throws<RenverelException>(() => Open(path, "BlobSize=-1"));
	}

	[Fact]
	public void TypedParameters_RoundTripThroughEveryGetter()
	{
		InsertRow(1, "first");
		// This row sets only ID and NAME, so the loop below expects columns 2 onward to be null.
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
			Assert.True(r.GetBoolean(7));
			Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9, 250), r.GetDateTime(8));
			Assert.Equal(new Guid("0f8fad5b-d9cb-469f-a165-70867728950e"), r.GetGuid(9));
			Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])r.GetValue(10));
			Assert.Equal(new byte[] { 9, 8, 7, 6 }, (byte[])r.GetValue(11));
			Assert.Equal("long text", r.GetValue(12));
			// AMT is declared DECIMAL(10,2), so its field type must be decimal, not double.
			Assert.Equal(typeof(decimal), r.GetFieldType(6));
			Assert.True(r.Read());
			for (int i = 2; i < r.FieldCount; i++)
				Assert.True(r.IsDBNull(i));
			// A null IMAGE column yields DBNull.Value from GetValue, not null or an empty array.
			Assert.Equal(DBNull.Value, r.GetValue(11));
			Assert.False(r.Read());
		}
	}

	[Fact]
	public void ProcedureCall_PutsTheReturnValueFirstAndRefusesASecond()
	{
		ProcedureCallText(" { ? = CALL P(?,?)}", true);
	}

	/// <summary>
	/// The index rowset marks a unique index unique and a plain one not; the procedure rowset
	/// tells a function from a stored procedure.
	/// </summary>
	[Fact]
	public void MetaData_TellsUniqueIndicesAndFunctionsApart()
	{
		Exec("CREATE INDEX IX_T_D ON T(D)");
		// Or-ing both flags returns unique and non-unique indices in one table.
		DataTable idx = conn.GetMetaData().GetIndices("T", IndexType.Unique | IndexType.NonUnique);
		Assert.Equal((short)IndexType.Unique, idx.Select("IndexName = 'IX_T_NAME'")[0]["IndexType"]);
		Assert.Equal((short)IndexType.NonUnique, idx.Select("IndexName = 'IX_T_D'")[0]["IndexType"]);
		ProceduresAndFunctionsListedByKind();
	}

	protected override void CheckMetaData(DataTable tables, DataTable cols, DataTable idx, DataTable pars)
	{
		// Row 1 of cols is NAME, declared NOT NULL, so it reports nullable 0 and type String.
		// Rowset codes are compared as short, while TableType is compared as int.
		Assert.Equal((int)TableType.View, tables.Rows[1]["TableType"]);
		Assert.Equal(13, cols.Rows.Count);
		Assert.Equal((short)0, cols.Rows[1]["ColumnNullable"]);
		Assert.Equal((short)(int)RenverelType.String, cols.Rows[1]["ColumnDataType"]);
		Assert.Equal((short)IndexType.Unique, idx.Rows[1]["IndexType"]);
		Assert.Equal((short)RenverelParamType.Input, pars.Rows[0]["ParamType"]);
		Assert.Equal((short)1, pars.Rows[0]["ParamNullable"]);
	}
}
