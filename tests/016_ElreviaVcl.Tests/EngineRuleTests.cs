/*
 * Tests engine rules on a new ShopDb for each test. Cached edits are seen by the cursor but not
 * the table until applied. NOT NULL columns become required fields. Transactions roll back or
 * commit. Locate, bookmarks and FindNearest find rows, closing a database closes its datasets, and
 * dates keep their day. A range on a descending index can exclude its start key. Count reads the
 * table through a separate query, so it sees only what has reached the table.
 */
using System;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBTables;
using Xunit;

/// <summary>
/// The engine's rules that the jobs rest on: cached edits stay in the cursor until applied, transactions,
/// locating and bookmarks, descending and exclusive ranges.
/// </summary>
public class EngineRuleTests
{
	/// <summary>
	/// Each call opens and closes a new query, so the count never comes from a cursor's cache.
	/// </summary>
	static int Count(ShopDb db, string where)
	{
		TQuery q = db.Query("SELECT COUNT(*) FROM ITEMS WHERE " + where);
		q.Open();
		int n = q.Fields[0].AsInteger;
		q.Close();
		return n;
	}

	[Fact]
	public void CachedEditsStayInTheCursorUntilTheEngineAppliesThem()
	{
		using (var db = new ShopDb()) {
			TTable t = db.Table();
			t.CachedUpdates = true;
			t.Open();
			t.Insert();
			t.FieldByName("ID").AsInteger = 9;
			t.FieldByName("NAME").AsString = "Gear";
			t.Post();
			Assert.Equal(TUpdateStatus.usInserted, t.UpdateStatus());
			t.First();
			t.Delete();
			// The cursor shows Gear added and Bolt gone, while the table, counted below, still has
			// ID 1 and no ID 9.
			Assert.Equal("2 Nut 250, 3 Washer 40, 4 Hinge 12, 9 Gear ", ShopDb.Rows(t));
			Assert.Equal(0, Count(db, "ID = 9"));
			Assert.Equal(1, Count(db, "ID = 1"));
			// CancelUpdates drops both cached changes, so the cursor is back to four records.
			t.CancelUpdates();
			Assert.Equal(4, t.RecordCount);
			t.First();
			t.Delete();
			// This time the delete is applied and committed, so the table loses ID 1 and the
			// cursor holds 3 records.
			t.ApplyUpdates();
			t.CommitUpdates();
			Assert.Equal(0, Count(db, "ID = 1"));
			Assert.Equal(3, t.RecordCount);
		}
	}

	[Fact]
	public void NotNullColumnsAreRequiredFields()
	{
		using (var db = new ShopDb()) {
			TTable t = db.Table();
			t.Open();
			// NAME is NOT NULL in ITEMS, so its field is required, while QTY is not.
			Assert.Equal("NAME True QTY False", "NAME " + t.FieldByName("NAME").Required + " QTY " + t.FieldByName("QTY").Required);
			Assert.True(t.FieldDefs.Find("NAME").Required);
			t.Insert();
			t.FieldByName("ID").AsInteger = 9;
			// Posting a record with no NAME raises EDatabaseError whose message names
			// SFieldRequired.
			Assert.Equal("Elrevia.Vcl.DBConsts:SFieldRequired", Assert.Throws<EDatabaseError>(() => t.Post()).Message);
			t.Cancel();
			t.Close();
			TTable notes = db.Table("NOTES");
			notes.FieldDefs.Add("ID", TFieldType.ftInteger);
			// The fourth argument marks DESCR required, and the table created from these field
			// defs reopens with DESCR still required.
			notes.FieldDefs.Add("DESCR", TFieldType.ftString, 30, true);
			notes.CreateTable();
			notes.Open();
			Assert.Equal("ID False DESCR True", "ID " + notes.FieldByName("ID").Required + " DESCR " + notes.FieldByName("DESCR").Required);
		}
	}

	[Fact]
	public void RolledBackTransactionLeavesTheTable()
	{
		using (var db = new ShopDb()) {
			db.Database.StartTransaction();
			Assert.True(db.Database.InTransaction);
			// The delete removes Washer 40 and Hinge 12. After the rollback all 4 rows remain, and
			// after the commit 2 do.
			db.Query("DELETE FROM ITEMS WHERE QTY < 50").ExecSQL();
			db.Database.Rollback();
			Assert.Equal(4, Count(db, "1 = 1"));
			db.Database.StartTransaction();
			db.Query("DELETE FROM ITEMS WHERE QTY < 50").ExecSQL();
			db.Database.Commit();
			Assert.Equal(2, Count(db, "1 = 1"));
		}
	}

	[Fact]
	public void LocateAndBookmarksFindTheirRows()
	{
		using (var db = new ShopDb()) {
			TTable t = db.Table();
			t.Open();
			// The partial, case-insensitive "wash" matches Washer, record 3 in primary key order.
			Assert.True(t.Locate("NAME", "wash", TLocateOptions.loCaseInsensitive | TLocateOptions.loPartialKey));
			Assert.Equal(3, t.FieldByName("ID").AsInteger);
			Assert.Equal(3, t.RecNo);
			var mark = t.GetBookmark();
			t.First();
			t.GotoBookmark(mark);
			Assert.Equal("Washer", t.FieldByName("NAME").AsString);
			// An option set of 0 asks for an exact match, and no row is named Gear.
			Assert.False(t.Locate("NAME", "Gear", 0));
			t.Close();
			db.Database.Execute("CREATE INDEX IX_NAME_QTY ON ITEMS (NAME, QTY)", null, false, IntPtr.Zero);
			t.IndexName = "IX_NAME_QTY";
			t.Open();
			Assert.True(t.Locate("NAME", "Wa", TLocateOptions.loPartialKey));
			Assert.Equal(3, t.FieldByName("ID").AsInteger);
			// In NAME order (Bolt, Hinge, Nut, Washer), "O" sorts after Nut, so the nearest key at
			// or above it is Washer.
			t.FindNearest(new object[] { "O" });
			Assert.Equal("Washer", t.FieldByName("NAME").AsString);
		}
	}

	[Fact]
	public void ClosingTheDatabaseClosesItsDataSets()
	{
		using (var db = new ShopDb()) {
			TTable t = db.Table();
			TQuery q = db.Query("SELECT * FROM ITEMS");
			t.Open();
			q.Open();
			// The database counts its open datasets, and closing the query drops that count to 1.
			Assert.Equal(2, db.Database.DataSetCount);
			q.Close();
			Assert.Equal(1, db.Database.DataSetCount);
			// Closing the database also closes the table that is still open on it.
			db.Database.Close();
			Assert.False(t.Active);
		}
	}

	[Fact]
	public void DatesAndTimeStampsKeepTheirDays()
	{
		using (var db = new ShopDb()) {
			db.Database.Execute("CREATE TABLE EVENTS (ID INTEGER PRIMARY KEY, DAY DATE, AT TIMESTAMP)", null, false, IntPtr.Zero);
			db.Database.Execute("INSERT INTO EVENTS VALUES (1, '2024-03-15', '1999-12-31 23:59:58')", null, false, IntPtr.Zero);
			TTable t = db.Table("EVENTS");
			t.Open();
			Assert.Equal("3/15/2024", t.FieldByName("DAY").AsString);
			Assert.Equal("12/31/1999 11:59:58 PM", t.FieldByName("AT").AsString);
			t.Edit();
			// The timestamp is written into the DATE field, and reading DAY back as text gives
			// only its date part.
			t.FieldByName("DAY").AsDateTime = t.FieldByName("AT").AsDateTime;
			t.Post();
			TQuery q = db.Query("SELECT DAY || '' FROM EVENTS");
			q.Open();
			Assert.Equal("1999-12-31", q.Fields[0].AsString);
		}
	}

	[Fact]
	public void RangeEndsAreExclusiveWhenAsked()
	{
		using (var db = new ShopDb()) {
			db.Database.Execute("CREATE INDEX IX_QTY ON ITEMS (QTY DESC)", null, false, IntPtr.Zero);
			TTable t = db.Table();
			t.IndexName = "IX_QTY";
			t.Open();
			// IX_QTY sorts QTY in descending order, so the range below runs from the higher key to
			// the lower one.
			Assert.Equal("2 Nut 250, 1 Bolt 100, 3 Washer 40, 4 Hinge 12", ShopDb.Rows(t));
			t.SetRangeStart();
			t.FieldByName("QTY").AsInteger = 250;
			// KeyExclusive is set while the start key is being edited, so it excludes 250. The end
			// key 40 stays included, leaving Bolt 100 and Washer 40.
			t.KeyExclusive = true;
			t.SetRangeEnd();
			t.FieldByName("QTY").AsInteger = 40;
			t.ApplyRange();
			Assert.Equal("1 Bolt 100, 3 Washer 40", ShopDb.Rows(t));
		}
	}
}
