/*
 * Drives TADONETConnector over in-memory DataTables. Depts and Emps build small tables and accept
 * their rows, so every row starts Unchanged. Open binds a table, sets IndexFieldNames and opens
 * the connector, and Names walks the records from First to Eof collecting NAME. The tests cover
 * navigation and typed reads, Locate and Lookup, sorting and filtering, edits and the row states
 * they leave in the DataTable, required fields, errors, master-detail linking, and ApplyUpdates
 * through a RenverelAdapter on a temporary file database.
 */
using System;
using System.Data;
using System.IO;
using Elrevia.Data.Common;
using Elrevia.Data.Provider;
using Elrevia.Vcl.ADONETDb;
using Elrevia.Vcl.ADONETDb.Example;
using Elrevia.Vcl.Db;
using Xunit;

public class ConnectorTests
{
	// Departments and their employees, as the jobs use them.
	static DataTable Depts()
	{
		// ID does not allow null. The master-detail test links EMPS.DEPT_ID to this column.
		DataTable t = new DataTable("DEPTS");
		t.Columns.Add("ID", typeof(int)).AllowDBNull = false;
		t.Columns.Add("NAME", typeof(string));
		t.Rows.Add(1, "Sales");
		t.Rows.Add(2, "Research");
		t.Rows.Add(3, "Support");
		t.AcceptChanges();
		return t;
	}

	static DataTable Emps()
	{
		DataTable t = new DataTable("EMPS");
		t.Columns.Add("ID", typeof(int));
		t.Columns.Add("DEPT_ID", typeof(int));
		// A non-nullable NAME shows up as a Required field. The second row's SALARY and HIRED are
		// null, to test IsNull and DBNull.
		t.Columns.Add("NAME", typeof(string)).AllowDBNull = false;
		t.Columns.Add("SALARY", typeof(decimal));
		t.Columns.Add("HIRED", typeof(DateTime));
		t.Rows.Add(10, 1, "Ada", 5200.5m, new DateTime(2019, 3, 1));
		t.Rows.Add(11, 1, "Brian", null, null);
		t.Rows.Add(12, 2, "Chen", 6300.25m, new DateTime(2015, 7, 20));
		t.AcceptChanges();
		return t;
	}

	/// <summary>
	/// The default index ID orders the records by ID. Pass "" to keep table order, or "NAME DESC"
	/// to sort by name descending.
	/// </summary>
	static TADONETConnector Open(DataTable table, string index = "ID")
	{
		TADONETConnector c = new TADONETConnector(null);
		c.DataTable = table;
		c.IndexFieldNames = index;
		c.Open();
		return c;
	}

	static string Names(TDataSet ds)
	{
		string s = "";
		// Leaves the cursor at Eof, and returns "" for an empty dataset.
		for (ds.First(); !ds.Eof; ds.Next()) s += (s == "" ? "" : ",") + ds.FieldByName("NAME").AsString;
		return s;
	}

	[Fact]
	public void Open_NavigatesAndReadsTypedValuesAndNulls()
	{
		TADONETConnector c = Open(Emps());
		Assert.Equal(3, c.RecordCount);
		// A decimal column maps to ftBCD.
		Assert.Equal(TFieldType.ftBCD, c.FieldByName("SALARY").DataType);
		Assert.Equal("Ada", c.FieldByName("NAME").AsString);
		c.Next();
		Assert.Equal(11, c.FieldByName("ID").AsInteger);
		Assert.True(c.FieldByName("SALARY").IsNull);
		Assert.True(c.FieldByName("HIRED").Value is DBNull);
		c.Last();
		Assert.Equal(6300.25, c.FieldByName("SALARY").AsFloat);
		Assert.Equal(new DateTime(2015, 7, 20), c.FieldByName("HIRED").AsDateTime.ToDateTime());
		c.Prior();
		// RecNo is 1-based: Last moves to record 3, and Prior to record 2.
		Assert.Equal(2, c.RecNo);
		c.Next();
		c.Next();
		Assert.True(c.Eof);
		// A case-insensitive partial search finds "ad" in the first row, while with options 0 the
		// same search fails. For several fields, give a semicolon list with an object array of
		// values.
		Assert.True(c.Locate("NAME", "ad", TLocateOptions.loCaseInsensitive | TLocateOptions.loPartialKey));
		Assert.Equal(10, c.FieldByName("ID").AsInteger);
		Assert.False(c.Locate("NAME", "ad", 0));
		Assert.True(c.Locate("DEPT_ID;NAME", new object[] { 2, "Chen" }, 0));
		Assert.Equal(12, c.FieldByName("ID").AsInteger);
	}

	[Fact]
	public void Lookup_GivesTheFirstMatchsFieldsWithoutMoving_AndAGuidIsFoundByItsText()
	{
		TADONETConnector c = Open(Emps());
		c.Last();
		// Lookup returns the NAME of the first match, or DBNull when nothing matches, and leaves
		// the cursor on the last record.
		Assert.Equal("Ada", c.Lookup("DEPT_ID", 1, "NAME"));
		Assert.True(c.Lookup("ID", 99, "NAME") is DBNull);
		Assert.Equal("Chen", c.FieldByName("NAME").AsString);

		DataTable tokens = new DataTable("TOKENS");
		tokens.Columns.Add("TOKEN", typeof(Guid));
		Guid token = Guid.NewGuid();
		tokens.Rows.Add(Guid.NewGuid());
		tokens.Rows.Add(token);
		c = Open(tokens, "");
		// A Guid column matches its value from text, in both the plain form and the braced
		// upper-case form. The token is in record 2.
		Assert.True(c.Locate("TOKEN", token.ToString(), 0));
		Assert.Equal(2, c.RecNo);
		c.First();
		Assert.True(c.Locate("TOKEN", token.ToString("B").ToUpper(), 0));
		Assert.Equal(2, c.RecNo);
	}

	[Fact]
	public void KeyFields_AreThePrimaryKeyOfTheTable()
	{
		DataTable emps = Emps();
		// PSGetKeyFields is null while the DataTable has no primary key, and names the key column
		// once one is set. Each call opens a new connector on the same table.
		Assert.Null(((IProviderSupport)Open(emps)).PSGetKeyFields());
		emps.PrimaryKey = new[] { emps.Columns["ID"] };
		Assert.Equal("ID", ((IProviderSupport)Open(emps)).PSGetKeyFields());
	}

	[Fact]
	public void SortAndFilter_OrderAndNarrowTheRecords()
	{
		// Sorting is descending by name, and the filter expression then keeps only salaries above
		// 6000. Setting FilterOptions on the open connector raises EDatabaseError.
		TADONETConnector c = Open(Emps(), "NAME DESC");
		Assert.Equal("Chen,Brian,Ada", Names(c));
		c.Filter = "SALARY > 6000";
		c.Filtered = true;
		Assert.Equal("Chen", Names(c));
		Assert.Throws<EDatabaseError>(() => c.FilterOptions = TFilterOptions.foCaseInsensitive);
	}

	[Fact]
	public void OnFilterRecord_HidesTheRecordsItRefuses()
	{
		TADONETConnector c = Open(Emps());
		c.Filter = "ID < 12";
		c.Filtered = true;
		// OnFilterRecord applies on top of Filter. ID < 12 keeps 10 and 11, and the handler then
		// refuses 11, so only 10 remains and Locate cannot reach the hidden row. Clearing Filter
		// leaves 10 and 12.
		c.OnFilterRecord = (TDataSet ds, ref bool accept) => accept = ds.FieldByName("NAME").AsString != "Brian";
		Assert.Equal("Ada", Names(c));
		Assert.False(c.Locate("NAME", "Brian", 0));
		c.Filter = "";
		Assert.Equal("Ada,Chen", Names(c));
	}

	[Fact]
	public void Editing_InsertsEditsDeletesAndCancels()
	{
		DataTable emps = Emps();
		TADONETConnector c = Open(emps);
		// A posted append appears in the DataTable as an Added row.
		c.Append();
		c.FieldByName("ID").AsInteger = 13;
		c.FieldByName("NAME").AsString = "Dora";
		c.FieldByName("SALARY").AsFloat = 4000;
		c.Post();
		Assert.Equal(4, c.RecordCount);
		Assert.Equal(13, c.FieldByName("ID").AsInteger);
		Assert.Equal(DataRowState.Added, emps.Rows[3].RowState);

		c.Locate("NAME", "Brian", 0);
		c.Edit();
		// Edits write through to the DataTable row (AsFloat 3500.5 is stored as decimal 3500.5m).
		// Cancel restores the field and leaves the row untouched.
		c.FieldByName("SALARY").AsFloat = 3500.5;
		c.Post();
		Assert.Equal(3500.5m, emps.Rows[1]["SALARY"]);
		c.Edit();
		c.FieldByName("NAME").AsString = "Bert";
		Assert.Equal("Bert", c.FieldByName("NAME").AsString);
		c.Cancel();
		Assert.Equal("Brian", c.FieldByName("NAME").AsString);
		Assert.Equal("Brian", emps.Rows[1]["NAME"]);

		// Delete marks the row Deleted rather than removing it, so emps.Rows[1] still exists while
		// the dataset skips it.
		c.Delete();
		Assert.Equal("Ada,Chen,Dora", Names(c));
		Assert.Equal(DataRowState.Deleted, emps.Rows[1].RowState);
	}

	[Fact]
	public void Post_RefusesAnEmptyRequiredField()
	{
		DataTable emps = Emps();
		TADONETConnector c = Open(emps);
		Assert.True(c.FieldByName("NAME").Required);
		c.Append();
		c.FieldByName("ID").AsInteger = 13;
		// Posting an append with NAME unset fails the Required check. After Cancel the DataTable
		// still holds its three rows.
		EDatabaseError e = Assert.Throws<EDatabaseError>(() => c.Post());
		Assert.Equal("Elrevia.Vcl.DBConsts:SFieldRequired", e.Message);
		c.Cancel();
		Assert.Equal(3, emps.Rows.Count);
	}

	[Fact]
	public void Errors_OfTheConnector()
	{
		TADONETConnector c = new TADONETConnector(null);
		// Opening without a DataTable raises SNoDataTable, and writing a field outside Edit or
		// Insert raises SNotEditing.
		Assert.Equal(Elrevia.Vcl.ADONETDb.Unit.SNoDataTable, Assert.Throws<EDatabaseError>(() => c.Open()).Message);
		c = Open(Emps());
		Assert.Equal("Elrevia.Vcl.DBConsts:SNotEditing", Assert.Throws<EDatabaseError>(() => c.FieldByName("NAME").AsString = "X").Message);
		// A bookmark to a deleted row becomes invalid, and GotoBookmark on it raises
		// SRowNotInTable. The bookmark must still be freed. Replacing DataTable on the open
		// connector raises.
		nint mark = c.GetBookmark();
		c.Delete();
		Assert.False(c.BookmarkValid(mark));
		Assert.Equal(Elrevia.Vcl.ADONETDb.Unit.SRowNotInTable, Assert.Throws<EDatabaseError>(() => c.GotoBookmark(mark)).Message);
		c.FreeBookmark(ref mark);
		Assert.Throws<EDatabaseError>(() => c.DataTable = Depts());
	}

	[Fact]
	public void MasterDetail_ShowsAndKeysTheMastersRecords()
	{
		TADONETConnector depts = Open(Depts());
		TDataSource source = new TDataSource(null);
		source.DataSet = depts;
		DataTable emps = Emps();
		TADONETConnector detail = new TADONETConnector(null);
		detail.DataTable = emps;
		// The detail index leads with DEPT_ID, which is matched to the master's ID. Moving the
		// master changes the detail's records: department 1 gives two names, department 2 one, and
		// department 3 none.
		detail.IndexFieldNames = "DEPT_ID, NAME";
		detail.MasterFields = "ID";
		detail.MasterSource = source;
		detail.Open();
		Assert.Equal("Ada,Brian", Names(detail));
		depts.Next();
		Assert.Equal("Chen", Names(detail));
		depts.Next();
		Assert.Equal(0, detail.RecordCount);
		// A record appended while department 3 is current gets DEPT_ID 3 from the master without
		// setting it.
		detail.Append();
		detail.FieldByName("NAME").AsString = "Dora";
		detail.Post();
		Assert.Equal(3, emps.Rows[3]["DEPT_ID"]);
		detail.AppendRecord(new object[] { 14, 3, "Eve" });
		Assert.Equal("Dora,Eve", Names(detail));
		depts.First();
		Assert.Equal("Ada,Brian", Names(detail));
	}

	[Fact]
	public void ApplyUpdates_SavesThroughTheAdapterAndHandsOnRefusedRows()
	{
		// An empty file is written first, and the connection's Database entry points at it. The
		// finally block closes the connection and deletes the file.
		string path = Path.Combine(Path.GetTempPath(), "adonet_" + Guid.NewGuid().ToString("N") + ".db");
		File.WriteAllBytes(path, new byte[0]);
		RenverelConnectionString cs = new Elrevia.Data.MSAccess.MSAConnectionString();
		cs.PropertyDictionary["Database"] = path;
		RenverelConnection conn = new RenverelConnection(cs.ConnectionString, cs.ConnectionOptions);
		conn.Open();
		try
		{
			new RenverelCommand("CREATE TABLE T (ID INTEGER PRIMARY KEY, NAME VARCHAR(20) NOT NULL)", conn).ExecuteNonQuery();
			new RenverelCommand("INSERT INTO T VALUES (1, 'one')", conn).ExecuteNonQuery();
			new RenverelCommand("INSERT INTO T VALUES (2, 'two')", conn).ExecuteNonQuery();
			// An adapter over T's ID and NAME columns. Fill loads rows 1 and 2, and ApplyUpdates
			// saves through the adapter assigned to DataAdapter.
			RenverelAdapter adapter = new RenverelAdapter(conn, "T", "ID, NAME");
			DataTable t = new DataTable("T");
			adapter.Fill(t);
			TADONETConnector c = Open(t);
			c.DataAdapter = adapter;
			int before = 0, after = 0;
			c.BeforeApplyUpdates += ds => before++;
			c.AfterApplyUpdates += ds => after++;
			// Another user's row takes the key the table would give next: the database's key is read back.
			new RenverelCommand("INSERT INTO T VALUES (3, 'tres')", conn).ExecuteNonQuery();
			// The appended row is posted without an ID. Since 3 is already taken in the database,
			// it ends up with 4, read back after ApplyUpdates.
			c.Append();
			c.FieldByName("NAME").AsString = "three";
			c.Post();
			c.First();
			c.Edit();
			c.FieldByName("NAME").AsString = "uno";
			c.Post();
			// A single ApplyUpdates writes both changes and raises each before and after event
			// once. It then accepts the changes, so GetChanges returns null.
			c.ApplyUpdates();
			Assert.Equal(1, before);
			Assert.Equal(1, after);
			Assert.Equal("uno", new RenverelCommand("SELECT NAME FROM T WHERE ID = 1", conn).ExecuteScalar());
			Assert.Equal(4, Convert.ToInt32(new RenverelCommand("SELECT COUNT(*) FROM T", conn).ExecuteScalar()));
			Assert.True(c.Locate("NAME", "three", 0));
			Assert.Equal(4, c.FieldByName("ID").AsInteger);
			Assert.Null(t.GetChanges());

			// The database lost row 2 meanwhile: the update finds nothing.
			new RenverelCommand("DELETE FROM T WHERE ID = 2", conn).ExecuteNonQuery();
			TUpdateKind kind = TUpdateKind.ukDelete;
			// The handler records which kind of update failed and asks to revert. The row then
			// shows its old NAME again, and no error is left on the table.
			c.BeforeUpdateError += (TDataSet ds, DataRow row, TUpdateKind k, ref TBeforeUpdateAction action, ref bool clear) =>
			{
				kind = k;
				action = TBeforeUpdateAction.buaRevert;
			};
			c.Locate("ID", 2, 0);
			c.Edit();
			c.FieldByName("NAME").AsString = "dos";
			c.Post();
			c.ApplyUpdates();
			Assert.Equal(TUpdateKind.ukModify, kind);
			Assert.Equal("two", c.FieldByName("NAME").AsString);
			Assert.False(t.HasErrors);

			// Without a handler the refusal is raised.
			c.set_BeforeUpdateError(null);
			// After the revert, row 2 still exists locally, so editing it again and applying
			// raises EDatabaseError.
			c.Edit();
			c.FieldByName("NAME").AsString = "dos";
			c.Post();
			Assert.Throws<EDatabaseError>(() => c.ApplyUpdates());
		}
		finally
		{
			conn.Close();
			File.Delete(path);
		}
	}
}
