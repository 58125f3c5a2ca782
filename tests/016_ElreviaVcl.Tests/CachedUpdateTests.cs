/*
 * Tests cached updates and batch moves on a new ShopDb for each test. Posted edits wait in a
 * cursor's cache, where UpdatesPending counts them and UpdateRecordTypes selects which kinds are
 * shown. RevertRecord or CancelUpdates undo them, and ApplyUpdates writes them before
 * CommitUpdates clears the cache. Batch moves report how many rows they wrote, refused by key,
 * refused as problems and changed, and put those rows into side tables when their names are set.
 */
using System;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBTables;
using Xunit;

/// <summary>
/// The engine's count of a cursor's cached updates, a query's rows after its cached updates are committed,
/// and a batch move's count of the rows it wrote and its key-violation, problem and changed tables.
/// </summary>
public class CachedUpdateTests
{
	[Fact]
	public void UpdatesPendingCountsTheCursorsCachedUpdates()
	{
		using (var db = new ShopDb()) {
			TTable t = db.Table();
			t.CachedUpdates = true;
			t.Open();
			// A freshly opened cursor has nothing cached.
			Assert.False(t.UpdatesPending);
			t.Edit();
			t.FieldByName("QTY").AsInteger = 7;
			t.Post();
			Assert.True(t.UpdatesPending);
			t.CancelUpdates();
			// CancelUpdates drops the single cached edit, so nothing remains pending.
			Assert.False(t.UpdatesPending);
		}
	}

	[Fact]
	public void QueryShowsItsCommittedUpdates()
	{
		using (var db = new ShopDb()) {
			var update = new TUpdateSQL(null);
			// Each statement keys on :OLD_ID, the ID before the edit, and the query's three
			// columns feed all three statements.
			update.ModifySQL.Text = "UPDATE ITEMS SET NAME = :NAME, QTY = :QTY WHERE ID = :OLD_ID";
			update.InsertSQL.Text = "INSERT INTO ITEMS (ID, NAME, QTY) VALUES (:ID, :NAME, :QTY)";
			update.DeleteSQL.Text = "DELETE FROM ITEMS WHERE ID = :OLD_ID";
			TQuery q = db.Query("SELECT ID, NAME, QTY FROM ITEMS ORDER BY ID");
			q.CachedUpdates = true;
			q.UpdateObject = update;
			q.Open();
			q.Edit();
			q.FieldByName("NAME").AsString = "Bolt-b";
			q.FieldByName("QTY").AsInteger = 7;
			q.Post();
			q.Append();
			q.FieldByName("ID").AsInteger = 9;
			q.FieldByName("NAME").AsString = "Gear";
			q.FieldByName("QTY").AsInteger = 5;
			q.Post();
			// With default options, Locate matches ID 3 exactly, so Washer is the record deleted.
			q.Locate("ID", 3, default(TLocateOptions));
			q.Delete();
			// After ApplyUpdates and again after CommitUpdates, the cursor shows the same rows:
			// the edit, the appended Gear at the end, and no Washer.
			q.ApplyUpdates();
			Assert.Equal("1 Bolt-b 7, 2 Nut 250, 4 Hinge 12, 9 Gear 5", ShopDb.Rows(q));
			q.CommitUpdates();
			Assert.Equal("1 Bolt-b 7, 2 Nut 250, 4 Hinge 12, 9 Gear 5", ShopDb.Rows(q));
			Assert.False(q.UpdatesPending);
		}
	}

	[Fact]
	public void UpdateRecordTypesShowsTheChosenKindsOfCachedRecords()
	{
		using (var db = new ShopDb()) {
			TTable t = db.Table();
			t.CachedUpdates = true;
			t.Open();
			// The default record types leave out rtDeleted, so a deleted record drops out of view.
			Assert.Equal(TUpdateRecordTypes.rtModified | TUpdateRecordTypes.rtInserted | TUpdateRecordTypes.rtUnmodified, t.UpdateRecordTypes);
			t.Locate("ID", 3, default(TLocateOptions));
			t.Delete();
			// Showing only rtDeleted leaves just Washer, and its UpdateStatus is usDeleted.
			t.UpdateRecordTypes = TUpdateRecordTypes.rtDeleted;
			Assert.Equal("3 Washer 40", ShopDb.Rows(t));
			Assert.Equal(TUpdateStatus.usDeleted, t.UpdateStatus());
			// Restoring the default set hides Washer again, while its delete is still cached.
			t.UpdateRecordTypes = TUpdateRecordTypes.rtModified | TUpdateRecordTypes.rtInserted | TUpdateRecordTypes.rtUnmodified;
			Assert.Equal("1 Bolt 100, 2 Nut 250, 4 Hinge 12", ShopDb.Rows(t));
		}
	}

	[Fact]
	public void RevertRecordUndoesTheCurrentRecordsCachedEdit()
	{
		using (var db = new ShopDb()) {
			TTable t = db.Table();
			t.CachedUpdates = true;
			t.Open();
			t.Edit();
			t.FieldByName("QTY").AsInteger = 7;
			t.Post();
			t.Next();
			t.Edit();
			t.FieldByName("NAME").AsString = "NUT";
			t.Post();
			// RevertRecord undoes only the current record, Nut, while Bolt's cached QTY of 7 stays
			// and is written by ApplyUpdates.
			t.RevertRecord();
			Assert.Equal("Nut", t.FieldByName("NAME").AsString);
			Assert.Equal(TUpdateStatus.usUnmodified, t.UpdateStatus());
			t.ApplyUpdates();
			t.CommitUpdates();
			TQuery q = db.Query("SELECT ID, NAME, QTY FROM ITEMS ORDER BY ID");
			q.Open();
			Assert.Equal("1 Bolt 7, 2 Nut 250, 3 Washer 40, 4 Hinge 12", ShopDb.Rows(q));
		}
	}

	[Fact]
	public void BatchMoveCountsOnlyTheRowsWritten()
	{
		using (var db = new ShopDb()) {
			// The UNION adds ID 7, which ITEMS lacks. The third column carries QTY plus one and
			// lands in QTY, as the 101 shows.
			TQuery source = db.Query("SELECT ID, NAME, QTY + 1 FROM ITEMS UNION ALL SELECT 7, 'Cog', 3");
			TTable items = db.Table();
			var move = new TBatchMove(null) { Source = source, Destination = items, Mode = TBatchMode.batUpdate, AbortOnKeyViol = false };
			// batUpdate writes only rows whose key already exists, so IDs 1 to 4 count and ID 7
			// does not: MovedCount is 4.
			move.Execute();
			Assert.Equal(4, move.MovedCount);
			items.Open();
			Assert.Equal("1 Bolt 101, 2 Nut 251, 3 Washer 41, 4 Hinge 13", ShopDb.Rows(items));
			move.Mode = TBatchMode.batAppend;
			// In batAppend, IDs 1 to 4 now clash with existing keys while ID 7 is new, giving 4
			// key violations and 1 row moved.
			move.Execute();
			Assert.Equal(4, move.KeyViolCount);
			Assert.Equal(1, move.MovedCount);
		}
	}

	[Fact]
	public void BatchMovePutsRefusedCutAndChangedRowsInTheirTables()
	{
		using (var db = new ShopDb()) {
			// NAME holds five characters, so Washer is too long for BEDS, and ID 2 already holds
			// Rose.
			db.Database.Execute("CREATE TABLE BEDS (ID INTEGER PRIMARY KEY, NAME VARCHAR(5) NOT NULL, QTY SMALLINT)", null, false, IntPtr.Zero);
			db.Database.Execute("INSERT INTO BEDS VALUES (2, 'Rose', 7)", null, false, IntPtr.Zero);
			TTable items = db.Table(), beds = db.Table("BEDS");
			var move = new TBatchMove(null) { Source = items, Destination = beds, Mode = TBatchMode.batAppend, AbortOnKeyViol = false };
			// Bolt is appended first. Nut's key clash is tolerated because AbortOnKeyViol is
			// false. Washer's problem still aborts the move with this error, leaving Bolt and
			// Rose.
			var e = Assert.Throws<EDBEngineError>(() => move.Execute());
			Assert.Equal(12812, e[0].ErrorCode);
			beds.Open();
			Assert.Equal("1 Bolt 100, 2 Rose 7", ShopDb.Rows(beds));
			beds.Close();
			// Bolt is removed so that the second run can append it again.
			db.Database.Execute("DELETE FROM BEDS WHERE ID = 1", null, false, IntPtr.Zero);
			move.AbortOnProblem = false;
			move.KeyViolTableName = "KV_APPEND";
			move.ProblemTableName = "PROBLEMS";
			move.Execute();
			// Bolt and Hinge are written, Nut goes to KV_APPEND and Washer to PROBLEMS: 2, 1 and
			// 1.
			Assert.Equal(new[] { 2, 1, 1 }, new[] { move.MovedCount, move.KeyViolCount, move.ProblemCount });
			TTable kv = db.Table("KV_APPEND"), problems = db.Table("PROBLEMS");
			kv.Open();
			problems.Open();
			Assert.Equal("2 Nut 250", ShopDb.Rows(kv));
			Assert.Equal("3 Washer 40", ShopDb.Rows(problems));
			// The problem table keeps the whole source row, including PRICE, which BEDS lacks.
			Assert.Equal(0.05, problems.FieldByName("PRICE").AsFloat);
			move.Source = db.Query("SELECT ID, 'Ivy' AS NAME, 3 AS QTY FROM ITEMS WHERE ID > 1");
			move.Mode = TBatchMode.batUpdate;
			move.ChangedTableName = "CHANGED";
			// The query offers IDs 2, 3 and 4. Only 2 and 4 exist in BEDS, so their old rows go to
			// CHANGED and both become Ivy 3, while ID 3 is skipped.
			move.Execute();
			TTable changed = db.Table("CHANGED");
			changed.Open();
			Assert.Equal("2 Rose 7, 4 Hinge 12", ShopDb.Rows(changed));
			Assert.Equal(2, move.ChangedCount);
			beds.Open();
			Assert.Equal("1 Bolt 100, 2 Ivy 3, 4 Ivy 3", ShopDb.Rows(beds));
		}
	}
}
