/*
 * Tests the engine-backed dataset classes against a new SQLite file for each test. ShopDb creates
 * the file and adds an alias for it to the default session. It then opens a TDatabase through that
 * alias and seeds the ITEMS table and the STOCK procedure. Each test builds tables, queries,
 * stored procedures, update objects or batch moves that find that database by its name.
 * ShopDb.Rows flattens a dataset's first three columns into one string, so an assertion can
 * compare a whole result set. The last tests work on sessions themselves: aliases in the default
 * session and a session that fails to start.
 */
using System;
using System.IO;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBTables;
using Xunit;

/// <summary>
/// A database file of its own behind an alias of its own, with the ITEMS table and a stored procedure,
/// opened as a TDatabase of the default session.
/// </summary>
public class ShopDb : IDisposable
{
	/// <summary>
	/// Path is the database file; Name is the database name that the tables, queries and procedures
	/// below use to reach this TDatabase.
	/// </summary>
	public readonly string Path, Name;
	public readonly TDatabase Database;

	public ShopDb()
	{
		// Eight hex characters of a new GUID keep the file, the alias and the database name apart
		// from those of every other ShopDb, so tests that share the default session never touch
		// each other's data.
		string id = Guid.NewGuid().ToString("N").Substring(0, 8);
		Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bde-" + id + ".db");
		Name = "DB" + id;
		var alias = new TStringList();
		alias.Add("DATABASE NAME=" + Path);
		// The alias carries the file's path as its DATABASE NAME parameter for the SQLITE driver,
		// and the TDatabase below reaches the file only through this alias.
		Elrevia.Vcl.DBTables.Unit.Session.AddAlias("A" + id, "SQLITE", alias);
		Database = new TDatabase(null) { DatabaseName = Name, AliasName = "A" + id, LoginPrompt = false };
		Database.Open();
		// Seeds IDs 1 to 4, which the tests count on, with NOTES left null. STOCK is registered as
		// a query with one input ?1, and its two output parameters follow the query's two result
		// columns, as the stored procedure test shows.
		foreach (string sql in new[] {
			"CREATE TABLE ITEMS (ID INTEGER PRIMARY KEY, NAME VARCHAR(20) NOT NULL, QTY SMALLINT, PRICE DOUBLE, NOTES TEXT)",
			"CREATE UNIQUE INDEX IX_NAME ON ITEMS (NAME)",
			"INSERT INTO ITEMS VALUES (1, 'Bolt', 100, 0.25, NULL)",
			"INSERT INTO ITEMS VALUES (2, 'Nut', 250, 0.1, NULL)",
			"INSERT INTO ITEMS VALUES (3, 'Washer', 40, 0.05, NULL)",
			"INSERT INTO ITEMS VALUES (4, 'Hinge', 12, 3.5, NULL)",
			"INSERT INTO SYS_PROCEDURES VALUES ('STOCK', 'SELECT SUM(QTY), MAX(NAME) FROM ITEMS WHERE QTY >= ?1')",
			"INSERT INTO SYS_PROCEDURE_PARAMS VALUES ('STOCK', 'MINQTY', 1, 'IN', 'INTEGER')",
			"INSERT INTO SYS_PROCEDURE_PARAMS VALUES ('STOCK', 'TOTAL', 2, 'OUT', 'INTEGER')",
			"INSERT INTO SYS_PROCEDURE_PARAMS VALUES ('STOCK', 'LAST_NAME', 3, 'OUT', 'VARCHAR(20)')" })
			Database.Execute(sql, null, false, IntPtr.Zero);
	}

	/// <summary>
	/// Each call gives a new, unopened TTable bound by database name, on ITEMS unless another table
	/// is named.
	/// </summary>
	public TTable Table(string name = "ITEMS") => new TTable(null) { DatabaseName = Name, TableName = name };

	public TQuery Query(string sql)
	{
		var q = new TQuery(null) { DatabaseName = Name };
		// The query is returned unopened, so the caller can set its parameters before Open or
		// ExecSQL.
		q.SQL.Text = sql;
		return q;
	}

	/// <summary>The rows of an open dataset as "field0 field1 field2" separated by commas.</summary>
	public static string Rows(TDataSet ds)
	{
		var s = new System.Text.StringBuilder();
		// The loop starts at First, so the dataset's current record is lost and the dataset ends
		// at Eof; an empty dataset gives "".
		for (ds.First(); !ds.Eof; ds.Next()) {
			if (s.Length > 0) s.Append(", ");
			// At most three fields are written, and a null field prints as empty, which leaves a
			// trailing space: ID 5 named Anchor with no QTY gives "5 Anchor ".
			for (int i = 0; i < Math.Min(3, ds.FieldCount); i++) s.Append(i > 0 ? " " : "").Append(ds.Fields[i].AsString);
		}
		return s.ToString();
	}

	public void Dispose()
	{
		// The database is closed first, so the file is no longer open when it is deleted.
		Database.Close();
		File.Delete(Path);
	}
}

public class BdeJobTests
{
	[Fact]
	public void TableOverAnAliasNavigatesRangesFindsAndEdits()
	{
		using (var db = new ShopDb()) {
			TTable t = db.Table();
			t.Open();
			Assert.Equal(4, t.RecordCount);
			t.Last();
			Assert.Equal("Hinge", t.FieldByName("NAME").AsString);
			t.Prior();
			Assert.Equal("Washer", t.FieldByName("NAME").AsString);
			// With no IndexName the range runs on the primary key, and both ends are included: 2
			// to 3 keeps Nut and Washer.
			t.SetRange(new object[] { 2 }, new object[] { 3 });
			Assert.Equal("2 Nut 250, 3 Washer 40", ShopDb.Rows(t));
			t.CancelRange();
			// After switching to IX_NAME, FindKey matches its value against NAME instead of ID.
			t.IndexName = "IX_NAME";
			Assert.True(t.FindKey(new object[] { "Nut" }));
			Assert.Equal(2, t.FieldByName("ID").AsInteger);
			// A failed FindKey leaves the cursor on Nut, so the Edit below changes Nut, as the
			// final 260 shows.
			Assert.False(t.FindKey(new object[] { "Gear" }));
			t.Edit();
			t.FieldByName("QTY").AsInteger = 260;
			t.Post();
			// Anchor is posted without a QTY, so its row in the final check ends in a blank.
			t.Insert();
			t.FieldByName("ID").AsInteger = 5;
			t.FieldByName("NAME").AsString = "Anchor";
			t.Post();
			t.FindKey(new object[] { "Washer" });
			t.Delete();
			t.Close();
			// IndexName is cleared before reopening, so the final check reads in ID order and
			// holds the edit, the insert and the delete of Washer.
			t.IndexName = "";
			t.Open();
			Assert.Equal("1 Bolt 100, 2 Nut 260, 4 Hinge 12, 5 Anchor ", ShopDb.Rows(t));
		}
	}

	[Fact]
	public void QueryTakesItsParameters()
	{
		using (var db = new ShopDb()) {
			// QTY above 30 and not Bolt leaves Nut 250 and Washer 40, highest first; raising
			// MINQTY to 200 later leaves only Nut.
			TQuery q = db.Query("SELECT NAME, QTY FROM ITEMS WHERE QTY > :MINQTY AND NAME <> :SKIP ORDER BY QTY DESC");
			q.ParamByName("MINQTY").AsInteger = 30;
			q.ParamByName("SKIP").AsString = "Bolt";
			q.Open();
			Assert.Equal("Nut 250, Washer 40", ShopDb.Rows(q));
			// The query is closed before the parameter changes, and reopening runs it again with
			// the new value.
			q.Close();
			q.ParamByName("MINQTY").AsInteger = 200;
			q.Open();
			Assert.Equal("Nut 250", ShopDb.Rows(q));
			q.Close();
			// Only Washer 40 and Hinge 12 are under 50, so the update touches two rows.
			TQuery u = db.Query("UPDATE ITEMS SET QTY = QTY + 1 WHERE QTY < :LIMIT");
			u.ParamByName("LIMIT").AsInteger = 50;
			u.ExecSQL();
			Assert.Equal(2, u.RowsAffected);
		}
	}

	[Fact]
	public void ProviderStatementHandsBackItsRows()
	{
		using (var db = new ShopDb()) {
			// This SQL is never opened. PSExecuteStatement runs the text it is handed, binds the ?
			// to ID 2 from p and returns the result in rows as a dataset, which is why the check
			// sees NAME and QTY.
			TQuery q = db.Query("SELECT NAME FROM ITEMS");
			var p = new TParams();
			p.CreateParam(TFieldType.ftInteger, "ID", TParamType.ptInput).AsInteger = 2;
			object rows = null;
			((IProviderSupport)q).PSExecuteStatement("SELECT NAME, QTY FROM ITEMS WHERE ID = ?", p, ref rows);
			Assert.Equal("Nut 250", ShopDb.Rows((TDataSet)rows));
		}
	}

	[Fact]
	public void StoredProcedureReturnsItsOutputParameters()
	{
		using (var db = new ShopDb()) {
			// Prepare reads STOCK's three parameters from the rows ShopDb added to
			// SYS_PROCEDURE_PARAMS: MINQTY as input, TOTAL and LAST_NAME as output.
			var p = new TStoredProc(null) { DatabaseName = db.Name, StoredProcName = "STOCK" };
			p.Prepare();
			Assert.Equal(3, p.Params.Count);
			Assert.Equal(TParamType.ptOutput, p.ParamByName("TOTAL").ParamType);
			p.ParamByName("MINQTY").AsInteger = 40;
			// MINQTY 40 keeps Bolt 100, Nut 250 and Washer 40, so TOTAL is 100 + 250 + 40 = 390
			// and the greatest name is Washer.
			p.ExecProc();
			Assert.Equal(390, p.ParamByName("TOTAL").AsInteger);
			Assert.Equal("Washer", p.ParamByName("LAST_NAME").AsString);
			// No row reaches 1000, so SUM yields NULL and TOTAL reads as null rather than 0.
			p.ParamByName("MINQTY").AsInteger = 1000;
			p.ExecProc();
			Assert.True(p.ParamByName("TOTAL").IsNull);
		}
	}

	[Fact]
	public void FilterIsEvaluatedByTheEngine()
	{
		using (var db = new ShopDb()) {
			TTable t = db.Table();
			t.Open();
			// Bolt passes by its name and Nut and Washer by price under 0.2, while Hinge fails QTY
			// >= 40.
			t.Filter = "QTY >= 40 and (PRICE < 0.2 or NAME = 'Bolt')";
			t.Filtered = true;
			Assert.Equal("1 Bolt 100, 2 Nut 250, 3 Washer 40", ShopDb.Rows(t));
			// A trailing * matches a prefix, and foCaseInsensitive, set while the filter is
			// active, lets 'w' match Washer.
			t.Filter = "NAME = 'w*'";
			t.FilterOptions = TFilterOptions.foCaseInsensitive;
			Assert.Equal("3 Washer 40", ShopDb.Rows(t));
			// NAME is NOT NULL, so only the IN list selects, giving Nut 250 and Hinge 12.
			t.Filter = "QTY IN (12, 250) or NAME IS NULL";
			Assert.Equal("2 Nut 250, 4 Hinge 12", ShopDb.Rows(t));
			t.Filtered = false;
			Assert.Equal(4, t.RecordCount);
		}
	}

	/// <summary>A character past ASCII takes two to four bytes: each name is found whole, and a prefix counts its bytes.</summary>
	[Fact]
	public void FilterFindsTextPastAscii()
	{
		using (var db = new ShopDb()) {
			// The new rows have no QTY, so each one found prints with a trailing blank.
			db.Database.Execute("INSERT INTO ITEMS (ID, NAME) VALUES (5, 'Grünstraße'), (6, 'Łódź'), (7, 'São Paulo €5'), (8, 'Zürich')", null, false, IntPtr.Zero);
			TTable t = db.Table();
			t.Open();
			t.Filtered = true;
			string found = "";
			// 'Zä*' and 'Zü*' share their first letter and differ only in a character past ASCII.
			// The empty entry between two semicolons in the expected string shows the prefix is
			// compared on that character's full bytes.
			foreach (string filter in new[] { "NAME = 'Grünstraße'", "NAME = 'Łódź'", "NAME = 'São Paulo €5'", "NAME = 'Zä*'", "NAME = 'Zü*'" }) {
				t.Filter = filter;
				found += ShopDb.Rows(t) + ";";
			}
			Assert.Equal("5 Grünstraße ;6 Łódź ;7 São Paulo €5 ;;8 Zürich ;", found);
		}
	}

	[Fact]
	public void CachedUpdatesAreAppliedThroughTheUpdateObject()
	{
		using (var db = new ShopDb()) {
			var update = new TUpdateSQL(null);
			// ModifySQL appends " (checked)" to NAME, so a row that ends in it was written by this
			// statement; :OLD_ID is the record's ID before the edit.
			update.ModifySQL.Text = "UPDATE ITEMS SET QTY = :QTY, NAME = :NAME || ' (checked)' WHERE ID = :OLD_ID";
			TTable t = db.Table();
			t.CachedUpdates = true;
			t.UpdateObject = update;
			t.Open();
			t.Edit();
			t.FieldByName("QTY").AsInteger = 7;
			t.Post();
			Assert.Equal(7, t.FieldByName("QTY").AsInteger);
			TQuery q = db.Query("SELECT QTY FROM ITEMS WHERE ID = 1");
			q.Open();
			// The edit is held in the cursor's cache, so a separate query still reads 100 until
			// ApplyUpdates.
			Assert.Equal(100, q.Fields[0].AsInteger);
			q.Close();
			// ApplyUpdates writes the cached edit through ModifySQL, and CommitUpdates then clears
			// the cache.
			t.ApplyUpdates();
			t.CommitUpdates();
			q.SQL.Text = "SELECT NAME, QTY FROM ITEMS WHERE ID = 1";
			q.Open();
			Assert.Equal("Bolt (checked) 7", ShopDb.Rows(q));
		}
	}

	[Fact]
	public void UpdateErrorReachesOnUpdateError()
	{
		using (var db = new ShopDb()) {
			var update = new TUpdateSQL(null);
			// Adding 100 to the old ID makes the WHERE match no row, so applying the modify fails.
			update.ModifySQL.Text = "UPDATE ITEMS SET QTY = :QTY WHERE ID = :OLD_ID + 100";
			TTable t = db.Table();
			t.CachedUpdates = true;
			t.UpdateObject = update;
			// kind starts as ukDelete, so the assertion holds only if the handler ran and reported
			// a modify.
			TUpdateKind kind = TUpdateKind.ukDelete;
			string message = null;
			// Setting uaSkip lets ApplyUpdates go on without raising the failure.
			t.OnUpdateError += (TDataSet ds, EDatabaseError e, TUpdateKind k, ref TUpdateAction action) => {
				kind = k;
				message = e.Message;
				action = TUpdateAction.uaSkip;
			};
			t.Open();
			t.Edit();
			t.FieldByName("QTY").AsInteger = 7;
			t.Post();
			t.ApplyUpdates();
			Assert.Equal(TUpdateKind.ukModify, kind);
			Assert.Contains("SUpdateFailed", message);

			// With no handler, the same failing statement raises EDBEngineError out of
			// ApplyUpdates.
			t.set_OnUpdateError(null);
			t.CommitUpdates();
			t.Edit();
			t.FieldByName("QTY").AsInteger = 8;
			t.Post();
			Assert.Throws<EDBEngineError>(() => t.ApplyUpdates());
			// Neither update reached the table, and CancelUpdates brings the cursor back to the
			// stored 100.
			t.CancelUpdates();
			Assert.Equal(100, t.FieldByName("QTY").AsInteger);
		}
	}

	[Fact]
	public void BatchMoveCopiesATableIntoANewOne()
	{
		using (var db = new ShopDb()) {
			TTable source = db.Table(), copy = db.Table("ITEMS_COPY");
			source.Open();
			// batCopy creates ITEMS_COPY from the source's structure and fills it, keeping NAME a
			// string field.
			var move = new TBatchMove(null) { Source = source, Destination = copy, Mode = TBatchMode.batCopy };
			move.Execute();
			Assert.Equal(4, move.MovedCount);
			copy.Open();
			Assert.Equal("1 Bolt 100, 2 Nut 250, 3 Washer 40, 4 Hinge 12", ShopDb.Rows(copy));
			Assert.Equal(TFieldType.ftString, copy.FieldByName("NAME").DataType);
		}
	}

	/// <summary>
	/// Text past ASCII longer than its field in bytes is cut on a character boundary as a row is loaded and a field is set,
	/// and nothing broken is written back or copied by a batch move.
	/// </summary>
	[Fact]
	public void TextLongerThanItsFieldInBytesIsCutOnACharacterBoundary()
	{
		using (var db = new ShopDb()) {
			db.Database.Execute("CREATE TABLE CITIES (ID INTEGER PRIMARY KEY, CITY VARCHAR(10), LAND CHAR(8))", null, false, IntPtr.Zero);
			db.Database.Execute("INSERT INTO CITIES VALUES (1, 'Grünstraße', 'Ελλάδα')", null, false, IntPtr.Zero);
			TTable t = db.Table("CITIES"), copy = db.Table("CITIES_COPY");
			t.Open();
			// Grünstraße is 12 UTF-8 bytes. "Grünstra" is 9, and adding the two-byte ß would make
			// 11, past VARCHAR(10). Ελλάδα is 12 bytes, and Ελλά fills CHAR(8) exactly.
			Assert.Equal("1 Grünstra Ελλά", ShopDb.Rows(t));
			t.Edit();
			// Łódź is 7 bytes, so it fits CHAR(8) whole.
			t.FieldByName("LAND").AsString = "Łódź";
			t.Post();
			t.Insert();
			t.FieldByName("ID").AsInteger = 2;
			// "Müller-L" is 9 bytes, and the next ü would make 11, so the cut falls before it.
			t.FieldByName("CITY").AsString = "Müller-Lüdenscheidt";
			t.Post();
			new TBatchMove(null) { Source = t, Destination = copy, Mode = TBatchMode.batCopy }.Execute();
			// Concatenating '' reads the stored text of both tables as expression columns. The
			// copy rows match the source, so the batch move carried the cut values.
			TQuery q = db.Query("SELECT ID, CITY || '', LAND || '' FROM CITIES UNION ALL SELECT ID, CITY || '', LAND || '' FROM CITIES_COPY");
			q.Open();
			Assert.Equal("1 Grünstra Łódź, 2 Müller-L , 1 Grünstra Łódź, 2 Müller-L ", ShopDb.Rows(q));
		}
	}

	[Fact]
	public void BlobIsWrittenAndReadThroughTheBlobStream()
	{
		using (var db = new ShopDb()) {
			TTable t = db.Table();
			t.Open();
			// The write stream is opened while the record is in edit, and its bytes reach the
			// table on Post.
			t.Edit();
			var notes = (TBlobField)t.FieldByName("NOTES");
			byte[] text = System.Text.Encoding.ASCII.GetBytes("Zinc plated");
			using (var s = t.CreateBlobStream(notes, TBlobStreamMode.bmWrite))
				s.Write(text, 0, text.Length);
			t.Post();
			t.Close();
			t.Open();
			var read = new byte[64];
			int n;
			// Up to 64 bytes are read, and n holds the count actually read, 11 here.
			using (var s = t.CreateBlobStream(t.FieldByName("NOTES"), TBlobStreamMode.bmRead))
				n = s.Read(read, 0, read.Length);
			Assert.Equal("Zinc plated", System.Text.Encoding.ASCII.GetString(read, 0, n));
			// The second row never had notes, so its NOTES stays null.
			t.Next();
			Assert.True(t.FieldByName("NOTES").IsNull);
		}
	}

	[Fact]
	public void EngineErrorsAreRaisedThroughCheck()
	{
		using (var db = new ShopDb()) {
			// Each failure is checked as an EDBEngineError, pinned by the code of its first error
			// entry; only the syntax error is checked by its text.
			var e = Assert.Throws<EDBEngineError>(() => db.Table("NO_SUCH_TABLE").Open());
			Assert.Equal(10024, e[0].ErrorCode);
			e = Assert.Throws<EDBEngineError>(() => db.Query("SELEKT * FROM ITEMS").Open());
			Assert.Contains("syntax error", e.Message);
			TTable t = db.Table();
			t.Open();
			// ID 1 already exists, so this post breaks the primary key.
			t.Insert();
			t.FieldByName("ID").AsInteger = 1;
			t.FieldByName("NAME").AsString = "Again";
			e = Assert.Throws<EDBEngineError>(() => t.Post());
			Assert.Equal(9729, e[0].ErrorCode);
			var proc = new TStoredProc(null) { DatabaseName = db.Name, StoredProcName = "NO_SUCH_PROC" };
			e = Assert.Throws<EDBEngineError>(() => proc.ExecProc());
			Assert.Equal(8712, e[0].ErrorCode);
			var mistyped = new TDatabase(null) { DatabaseName = "X" + db.Name, AliasName = "NO_SUCH_ALIAS", LoginPrompt = false };
			e = Assert.Throws<EDBEngineError>(() => mistyped.Open());
			Assert.Equal(10242, e[0].ErrorCode);
			// The failed open leaves no file named after the database.
			Assert.False(File.Exists(mistyped.DatabaseName));
		}
	}

	[Fact]
	public void MistypedDatabaseNameThroughTheSessionGivesTheEngineError()
	{
		// Opening a name no alias or database knows raises an error, and FindDatabase then returns
		// null, so the failure leaves nothing registered in the shared session.
		var e = Assert.Throws<EDBEngineError>(() => Elrevia.Vcl.DBTables.Unit.Session.OpenDatabase("NO_SUCH_DB"));
		Assert.Equal(10242, e[0].ErrorCode);
		Assert.Null(Elrevia.Vcl.DBTables.Unit.Session.FindDatabase("NO_SUCH_DB"));
	}

	[Fact]
	public void MemoAndBlobParametersAreStoredAsGiven()
	{
		using (var db = new ShopDb()) {
			db.Database.Execute("CREATE TABLE BEDS (ID INTEGER PRIMARY KEY, CARE TEXT, PHOTO BLOB)", null, false, IntPtr.Zero);
			// A line break and 300 dots make the memo text long and multi-line, and it must come
			// back unchanged.
			string care = "purple,\r\nfragrant" + new string('.', 300);
			TQuery insert = db.Query("INSERT INTO BEDS VALUES (1, :CARE, :PHOTO)");
			insert.ParamByName("CARE").AsMemo = care;
			// Four bytes, one of them zero, are given with their length, and AsString returns one
			// character per byte.
			insert.ParamByName("PHOTO").SetBlobData(new byte[] { 0, 1, 127, 16 }, 4);
			insert.ExecSQL();
			TTable beds = db.Table("BEDS");
			beds.Open();
			Assert.Equal(care, beds.FieldByName("CARE").AsString);
			Assert.Equal("\0\u0001\u007f\u0010", beds.FieldByName("PHOTO").AsString);
		}
	}

	[Fact]
	public void BlobParametersFromAStreamOrABufferKeepTheirBytesAndAFormattedMemoItsText()
	{
		using (var db = new ShopDb()) {
			db.Database.Execute("CREATE TABLE BEDS (ID INTEGER PRIMARY KEY, PHOTO BLOB, NOTE TEXT)", null, false, IntPtr.Zero);
			// The same eight bytes are stored once from a stream and once from a buffer, and HEX
			// compares both rows byte for byte.
			byte[] photo = { 0x00, 0x7F, 0x80, 0xFF, 0xC3, 0x28, 0xE2, 0x82 };
			var stream = new TMemoryStream();
			stream.Write(photo, photo.Length);
			TQuery insert = db.Query("INSERT INTO BEDS VALUES (:ID, :PHOTO, :NOTE)");
			var note = new TMemoryStream();
			byte[] text = System.Text.Encoding.UTF8.GetBytes("Grünstraße Ελλάδα");
			note.Write(text, text.Length);
			// TYPEOF gives text for NOTE, so a ftFmtMemo parameter is stored as text, not as a
			// blob.
			insert.ParamByName("NOTE").LoadFromStream(note, TBlobType.ftFmtMemo);
			insert.ParamByName("ID").AsInteger = 1;
			insert.ParamByName("PHOTO").LoadFromStream(stream, TBlobType.ftBlob);
			insert.ExecSQL();
			insert.ParamByName("ID").AsInteger = 2;
			insert.ParamByName("PHOTO").SetBlobData(photo, photo.Length);
			insert.ExecSQL();
			TQuery check = db.Query("SELECT ID, HEX(PHOTO), TYPEOF(NOTE) || ' ' || NOTE FROM BEDS ORDER BY ID");
			check.Open();
			Assert.Equal("1 007F80FFC328E282 text Grünstraße Ελλάδα, 2 007F80FFC328E282 text Grünstraße Ελλάδα", ShopDb.Rows(check));
		}
	}

	[Fact]
	public void ModifiedAliasTakesItsNewParametersAndADeletedAliasIsNoAlias()
	{
		TSession session = Elrevia.Vcl.DBTables.Unit.Session;
		// Both aliases get the same eight-character suffix and are added from one list, so only
		// ModifyAlias tells them apart.
		string pond = "POND" + Guid.NewGuid().ToString("N").Substring(0, 8), lake = "LAKE" + pond.Substring(4);
		var list = new TStringList();
		list.Add("PATH=/tmp/pond.db");
		session.AddAlias(pond, "SQLITE", list);
		session.AddAlias(lake, "SQLITE", list);
		// Only pond is modified, and GetAliasParams then refills the list from pond's stored
		// parameters.
		list.set_Values("PATH", "/tmp/garden.db");
		session.ModifyAlias(pond, list);
		session.GetAliasParams(pond, list);
		Assert.Equal("/tmp/garden.db", list.get_Values("PATH"));
		session.DeleteAlias(lake);
		Assert.False(session.IsAlias(lake));
		Assert.True(session.IsAlias(pond));
		// pond is deleted too, so the shared default session keeps neither alias.
		session.DeleteAlias(pond);
	}

	[Fact]
	public void SessionThatFailsToStartFreesTheEngineForOtherThreads()
	{
		// A session created with no name fails on its first use, raising EDatabaseError.
		var nameless = new TSession(null);
		Assert.Throws<EDatabaseError>(() => nameless.GetAliasNames(new TStringList()));
		// The other thread uses the default session. Join gives it five seconds and returns false,
		// failing the test, if it is still waiting then.
		var other = new System.Threading.Thread(() => Elrevia.Vcl.DBTables.Unit.Session.IsAlias("NO_SUCH_ALIAS"));
		other.Start();
		Assert.True(other.Join(5000));
		nameless.Free();
	}
}
