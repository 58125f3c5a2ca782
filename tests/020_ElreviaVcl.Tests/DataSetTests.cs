/*
 * Drives the InterBase dataset components against a database file. It covers datasets with their
 * own SQL, cached updates through an update object, tables, a stored procedure, generators, Locate
 * and Lookup, blob and memo parameters, a six-place numeric, and record filters. xUnit builds a
 * new instance for each test, so each test gets its own IBFile and a fresh seeding by the
 * constructor, and Dispose releases the file afterwards. The constructor adds a generator and a
 * procedure, then fills ITEMS with rows 1 to 3 priced 1.5, 2.5 and 3.5. Every test works through
 * the one transaction tr. Tests that alter the schema start and commit tr around the DDL before
 * touching data.
 */
using System;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBCustomDataSet;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBQuery;
using Elrevia.Vcl.IBSQL;
using Elrevia.Vcl.IBStoredProc;
using Elrevia.Vcl.IBTable;
using Elrevia.Vcl.IBUpdateSQL;
using Xunit;

namespace Elrevia.Vcl.IB.Tests
{
    public class DataSetTests : IDisposable
    {
        /// <summary>
        /// A new file for every test instance, made by the field initializer before the constructor
        /// runs.
        /// </summary>
        readonly IBFile file = new IBFile();
        readonly TIBTransaction tr;

        public DataSetTests()
        {
            // The DDL is committed in a transaction of its own before any row is inserted, so the
            // generator and the procedure exist for the data work.
            tr = file.NewTransaction();
            tr.StartTransaction();
            file.Exec(tr, "CREATE GENERATOR GEN_ITEMS");
            // TOTAL counts the items from FROM_ID up and returns the sum of their prices times
            // FACTOR.
            file.Exec(tr, "CREATE PROCEDURE TOTAL (FROM_ID INTEGER, FACTOR NUMERIC(6,2)) RETURNS (ITEMS INTEGER, AMOUNT NUMERIC(12,2)) AS BEGIN SELECT COUNT(*), SUM(PRICE) * :FACTOR FROM ITEMS WHERE ID >= :FROM_ID INTO :ITEMS, :AMOUNT; END", false);
            tr.Commit();
            tr.StartTransaction();
            // The insert is prepared once, then re-run with new parameter values for each of the
            // three rows.
            TIBSQL insert = file.Sql(tr, "INSERT INTO ITEMS (ID, NAME, PRICE) VALUES (:ID, :NAME, :PRICE)");
            for (int i = 1; i <= 3; i++)
            {
                insert.ParamByName("ID").AsInteger = i;
                insert.ParamByName("NAME").AsString = "item " + i;
                // Prices are i + 0.5, giving 1.5, 2.5 and 3.5 for IDs 1 to 3.
                insert.ParamByName("PRICE").AsCurrency = i + 0.5m;
                insert.ExecQuery();
            }
            tr.Commit();
        }

        public void Dispose() => file.Dispose();

        /// <summary>
        /// The dataset has no owner, so each test closes it itself. ModifySQL and DeleteSQL find
        /// the row by OLD_ID, the ID as it was before the edit, so a changed key still finds its
        /// row.
        /// </summary>
        TIBDataSet Items()
        {
            TIBDataSet ds = new TIBDataSet(null) { Database = file.Db, Transaction = tr };
            ds.SelectSQL.Text = "SELECT ID, NAME, PRICE, NOTE FROM ITEMS WHERE ID >= :FROM_ID ORDER BY ID";
            ds.InsertSQL.Text = "INSERT INTO ITEMS (ID, NAME, PRICE, NOTE) VALUES (:ID, :NAME, :PRICE, :NOTE)";
            ds.ModifySQL.Text = "UPDATE ITEMS SET ID = :ID, NAME = :NAME, PRICE = :PRICE, NOTE = :NOTE WHERE ID = :OLD_ID";
            ds.DeleteSQL.Text = "DELETE FROM ITEMS WHERE ID = :OLD_ID";
            ds.RefreshSQL.Text = "SELECT NAME, PRICE FROM ITEMS WHERE ID = :ID";
            return ds;
        }

        [Fact]
        public void DataSetOpensNavigatesAndPostsThroughItsSQL()
        {
            TIBDataSet ds = Items();
            // A FROM_ID of 2 selects items 2 and 3.
            ds.Params.ByName("FROM_ID").AsInteger = 2;
            ds.Open();
            Assert.Equal(2, ds.RecordCount);
            Assert.Equal(2, ds.FieldByName("ID").AsInteger);
            Assert.Equal("item 2", ds.FieldByName("NAME").AsString);
            Assert.Equal(2.5, ds.FieldByName("PRICE").AsFloat);
            Assert.True(ds.FieldByName("NOTE").IsNull);
            ds.Next();
            Assert.Equal(3, ds.FieldByName("ID").AsInteger);
            ds.Next();
            Assert.True(ds.Eof);

            ds.First();
            ds.Edit();
            ds.FieldByName("NAME").AsString = "renamed";
            ds.FieldByName("NOTE").AsString = "a long note";
            // Without cached updates, each Post runs ModifySQL or InsertSQL at once in tr. That is
            // why the counts below, in the same transaction, already see the changes.
            ds.Post();
            ds.Append();
            ds.FieldByName("ID").AsInteger = 10;
            ds.FieldByName("NAME").AsString = "new";
            ds.Post();
            ds.First();
            // First lands on item 2, so item 2 is deleted and items 3 and 10 remain.
            ds.Delete();
            Assert.Equal(2, ds.RecordCount);
            Assert.Equal(1, file.Count(tr, "WHERE ID = 10 AND NAME = 'new'"));
            Assert.Equal(0, file.Count(tr, "WHERE ID = 2"));
            // Item 3 is changed behind the dataset's back. Only the Refresh that follows can show
            // the new name.
            file.Exec(tr, "UPDATE ITEMS SET NAME = 'changed' WHERE ID = 3");
            ds.First();
            ds.Refresh();
            Assert.Equal("changed", ds.FieldByName("NAME").AsString);
            ds.Close();
            tr.Commit();
        }

        [Fact]
        public void CachedUpdatesAreAppliedThroughTheUpdateObject()
        {
            // CachedUpdates holds every change in the dataset until ApplyUpdates. The update
            // object supplies the SQL for each kind of change.
            TIBQuery q = new TIBQuery(null) { Database = file.Db, Transaction = tr, CachedUpdates = true };
            q.SQL.Text = "SELECT ID, NAME, PRICE FROM ITEMS WHERE PRICE > :MINPRICE ORDER BY ID";
            TIBUpdateSQL upd = new TIBUpdateSQL(null);
            upd.ModifySQL.Text = "UPDATE ITEMS SET NAME = :NAME, PRICE = :PRICE WHERE ID = :OLD_ID";
            upd.InsertSQL.Text = "INSERT INTO ITEMS (ID, NAME, PRICE) VALUES (:ID, :NAME, :PRICE)";
            upd.DeleteSQL.Text = "DELETE FROM ITEMS WHERE ID = :OLD_ID";
            q.UpdateObject = upd;
            q.GeneratorField.Field = "ID";
            q.GeneratorField.Generator = "GEN_ITEMS";
            // The generator starts at 0 in a fresh file, so stepping by 100 gives 100.
            q.GeneratorField.IncrementBy = 100;
            // Every price is above 1, so all three items are selected.
            q.ParamByName("MINPRICE").AsFloat = 1;
            q.Open();
            Assert.Equal(3, q.RecordCount);
            q.Edit();
            q.FieldByName("PRICE").AsFloat = 9.25;
            q.Post();
            q.Insert();
            // The ID is already filled by Insert, before Post.
            Assert.Equal(100, q.FieldByName("ID").AsInteger);
            q.FieldByName("NAME").AsString = "generated";
            q.Post();
            q.Last();
            q.Delete();
            Assert.True(q.UpdatesPending);
            // Nothing reaches the database while changes are pending.
            Assert.Equal(0, file.Count(tr, "WHERE ID = 100"));
            q.ApplyUpdates();
            // ApplyUpdates runs the cached statements, and CommitUpdates then clears the cache, so
            // UpdatesPending turns false.
            q.CommitUpdates();
            Assert.False(q.UpdatesPending);
            Assert.Equal(1, file.Count(tr, "WHERE ID = 100 AND NAME = 'generated'"));
            Assert.Equal(1, file.Count(tr, "WHERE ID = 1 AND PRICE = 9.25"));
            // Last had landed on item 3, which is gone now.
            Assert.Equal(0, file.Count(tr, "WHERE ID = 3"));

            q.Edit();
            q.FieldByName("NAME").AsString = "dropped";
            q.Post();
            // CancelUpdates drops the cached rename, so no change is pending.
            q.CancelUpdates();
            Assert.False(q.UpdatesPending);

            // a change the database refuses (a key that exists) fails, or is skipped by OnUpdateError
            q.Append();
            q.FieldByName("ID").AsInteger = 2;
            // ID 2 already exists, so the cached insert will break the primary key when applied.
            q.Post();
            // Without a handler the failed insert raises. It stays in the cache, so the next apply
            // tries it again.
            Assert.Throws<EIBInterBaseError>(() => q.ApplyUpdates());
            var errors = new System.Collections.Generic.List<TUpdateKind>();
            // The handler records each kind of failed change and asks to skip it, so ApplyUpdates
            // returns instead of raising.
            q.OnUpdateError = (TDataSet ds, EDatabaseError e, TUpdateKind kind, ref TIBUpdateAction action) => { errors.Add(kind); action = TIBUpdateAction.uaSkip; };
            q.ApplyUpdates();
            // Exactly one change failed, and it was the insert.
            Assert.Equal(new[] { TUpdateKind.ukInsert }, errors.ToArray());
            q.Close();
            tr.Commit();
        }
    
        [Fact]
        public void TableIsEditedThroughItsPrimaryKey()
        {
            TIBTable t = new TIBTable(null) { Database = file.Db, Transaction = tr, TableName = "items" };
            // Exists is expected to find ITEMS even though the name is given in lower case.
            Assert.True(t.Exists());
            t.Open();
            Assert.Equal(3, t.RecordCount);
            // The table has seven columns, more than the four that Items() selects.
            Assert.Equal(7, t.FieldCount);
            // Next moves to item 2. Its key becomes 20, and the Delete then removes the same
            // record under its new key.
            t.Next();
            t.Edit();
            t.FieldByName("ID").AsInteger = 20;
            t.FieldByName("PRICE").AsFloat = 1;
            t.Post();
            t.Delete();
            t.Close();
            Assert.Equal(0, file.Count(tr, "WHERE ID IN (2, 20)"));
            // Count without a condition counts every row: items 1 and 3.
            Assert.Equal(2, file.Count(tr));
            Assert.False(new TIBTable(null) { Database = file.Db, Transaction = tr, TableName = "NO_SUCH" }.Exists());
            tr.Commit();
        }

        [Fact]
        public void StoredProcTakesInputsAndGivesOutputs()
        {
            TIBStoredProc sp = new TIBStoredProc(null) { Database = file.Db, Transaction = tr, StoredProcName = "TOTAL" };
            sp.Prepare();
            // Prepare reads the procedure's two inputs and two outputs, four parameters in all.
            Assert.Equal(4, sp.Params.Count);
            sp.ParamByName("FROM_ID").Value = 2;
            sp.ParamByName("FACTOR").Value = 2;
            sp.ExecProc();
            Assert.Equal(2, System.Convert.ToInt32(sp.ParamByName("ITEMS").Value));
            // Items 2 and 3 cost 2.5 + 3.5 = 6, and a factor of 2 gives 12, over 2 items.
            Assert.Equal(12m, System.Convert.ToDecimal(sp.ParamByName("AMOUNT").Value));
            Assert.Equal(TParamType.ptOutput, sp.ParamByName("AMOUNT").ParamType);
            tr.Commit();
        }

        [Fact]
        public void GeneratorOnPostFillsTheNullKeyBeforeTheRequiredFieldsAreChecked()
        {
            TIBDataSet ds = Items();
            ds.GeneratorField.Field = "ID";
            ds.GeneratorField.Generator = "GEN_ITEMS";
            ds.GeneratorField.IncrementBy = 100;
            // With gamOnPost the generator runs at Post, not at Append, so the ID stays NULL while
            // the record is being filled.
            ds.GeneratorField.ApplyEvent = TIBGeneratorApplyEvent.gamOnPost;
            ds.Params.ByName("FROM_ID").AsInteger = 1;
            ds.Open();
            ds.Append();
            Assert.True(ds.FieldByName("ID").IsNull);
            ds.FieldByName("NAME").AsString = "planet";
            ds.Post();
            // The generator starts at 0 in a fresh file, so stepping by 100 gives 100.
            Assert.Equal(100, ds.FieldByName("ID").AsInteger);
            Assert.Equal(1, file.Count(tr, "WHERE ID = 100 AND NAME = 'planet'"));
            ds.Close();
            tr.Commit();
        }
   
        [Fact]
        public void LocateAndLookupFindRowsOfTablesAndQueries()
        {
            TIBTable t = new TIBTable(null) { Database = file.Db, Transaction = tr, TableName = "ITEMS" };
            t.Open();
            // A case-insensitive match lets "ITEM 2" find "item 2".
            Assert.True(t.Locate("NAME", "ITEM 2", TLocateOptions.loCaseInsensitive));
            t.Edit();
            t.FieldByName("QTY").AsInteger = 70;
            t.Post();
            Assert.Equal(1, file.Count(tr, "WHERE ID = 2 AND QTY = 70"));
            // QTY must be NULL and NAME must start with "item". Item 2 now has a QTY of 70, so
            // item 1 is the first match.
            Assert.True(t.Locate("QTY;NAME", new object[] { DBNull.Value, "item" }, TLocateOptions.loPartialKey));
            Assert.Equal(1, t.FieldByName("ID").AsInteger);
            Assert.False(t.Locate("NAME", "item 9", default(TLocateOptions)));
            // A failed Locate leaves the cursor where it was, on item 1.
            Assert.Equal(1, t.FieldByName("ID").AsInteger);
            TIBQuery q = new TIBQuery(null) { Database = file.Db, Transaction = tr };
            q.SQL.Text = "SELECT ID, NAME FROM ITEMS ORDER BY ID";
            q.Open();
            Assert.True(q.Locate("ID", 3, default(TLocateOptions)));
            Assert.Equal("item 2", q.Lookup("ID", 2, "NAME"));
            // Lookup returns the value without moving the cursor, which stays on item 3 from the
            // Locate.
            Assert.Equal(3, q.FieldByName("ID").AsInteger);
            // No item has ID 9, so Lookup returns DBNull.
            Assert.IsType<DBNull>(q.Lookup("ID", 9, "NAME"));
            tr.Commit();
        }

        [Fact]
        public void QueryParametersStoreABlobsBytesAndAMemosText()
        {
            tr.StartTransaction();
            // SUB_TYPE 0 makes PIC a binary blob. The ALTER is committed before a new transaction
            // uses the column.
            file.Exec(tr, "ALTER TABLE ITEMS ADD PIC BLOB SUB_TYPE 0");
            tr.Commit();
            tr.StartTransaction();
            TIBQuery q = new TIBQuery(null) { Database = file.Db, Transaction = tr };
            q.SQL.Text = "UPDATE ITEMS SET NOTE = :NOTE, PIC = :PIC WHERE ID = 1";
            q.ParamByName("NOTE").AsMemo = "Grünstraße Ελλάδα";
            // Each character of the string stands for one byte, as the hex check shows with eight
            // bytes.
            q.ParamByName("PIC").AsBlob = "\0\u007F\u0080\u00FF\u00C3(\u00E2\u0082";
            q.ExecSQL();
            TIBSQL check = file.Sql(tr, "SELECT NOTE, PIC FROM ITEMS WHERE ID = 1");
            check.ExecQuery();
            Assert.Equal("Grünstraße Ελλάδα", check.get_Fields(0).AsString);
            var picture = new Elrevia.Vcl.Classes.TMemoryStream();
            check.get_Fields(1).SaveToStream(picture);
            // SaveToStream writes the blob into the memory stream. Size bounds the bytes read from
            // its buffer.
            Assert.Equal("00-7F-80-FF-C3-28-E2-82", BitConverter.ToString(picture.Memory, 0, (int)picture.Size));
            check.Close();
            tr.Commit();
        }

        [Fact]
        public void NumericPastFourPlacesKeepsItsValue()
        {
            tr.StartTransaction();
            // NUMERIC(15,6) keeps six decimal places, two more than a four-place currency value
            // can hold.
            file.Exec(tr, "CREATE TABLE GAUGES (ID INTEGER NOT NULL PRIMARY KEY, NAME VARCHAR(10), RAIN NUMERIC(15,6))");
            tr.Commit();
            tr.StartTransaction();
            file.Exec(tr, "INSERT INTO GAUGES VALUES (1, 'KYIV', 1.234567)");
            TIBTable t = new TIBTable(null) { Database = file.Db, Transaction = tr, TableName = "GAUGES" };
            t.Open();
            // The compare is exact to 9 decimal places.
            Assert.Equal(1.234567, t.FieldByName("RAIN").AsFloat, 9);
            t.Edit();
            t.FieldByName("NAME").AsString = "LVIV";
            t.Post();
            // The count compares RAIN with the exact literal, so it finds the row only if the Post
            // of the new NAME left 1.234567 unchanged.
            TIBSQL q = file.Sql(tr, "SELECT COUNT(*) FROM GAUGES WHERE NAME = 'LVIV' AND RAIN = 1.234567");
            q.ExecQuery();
            Assert.Equal(1, q.get_Fields(0).AsInteger);
            q.Close();
            tr.Commit();
        }

        [Fact]
        public void OnFilterRecordNarrowsTablesAndQueriesWhileFiltered()
        {
            tr.StartTransaction();
            file.Exec(tr, "CREATE TABLE CREW (ID INTEGER NOT NULL PRIMARY KEY, NAME VARCHAR(10), DECK INTEGER)");
            tr.Commit();
            tr.StartTransaction();
            // The UNION over RDB$DATABASE, a one-row table, inserts four rows in one statement.
            // Ann and Cid are on deck 1.
            file.Exec(tr, "INSERT INTO CREW SELECT 1, 'Ann', 1 FROM RDB$DATABASE UNION ALL SELECT 2, 'Bob', 2 FROM RDB$DATABASE UNION ALL SELECT 3, 'Cid', 1 FROM RDB$DATABASE UNION ALL SELECT 4, 'Dee', 3 FROM RDB$DATABASE");
            // Walks every visible record from First and appends RecordCount in brackets, so the
            // count shows the filtered total, not the table's.
            Func<TDataSet, string> names = ds => { string s = ""; for (ds.First(); !ds.Eof; ds.Next()) s += ds.FieldByName("NAME").AsString + " "; return s + "(" + ds.RecordCount + ")"; };
            TIBTable t = new TIBTable(null) { Database = file.Db, Transaction = tr, TableName = "CREW", Filtered = true };
            t.OnFilterRecord += (TDataSet ds, ref bool accept) => accept = ds.FieldByName("DECK").AsInteger == 1;
            t.Open();
            Assert.Equal("Ann Cid (2)", names(t));
            // Bob is filtered out, so Locate cannot reach him.
            Assert.False(t.Locate("NAME", "Bob", default(TLocateOptions)));
            TIBQuery q = new TIBQuery(null) { Database = file.Db, Transaction = tr, Filtered = true };
            q.SQL.Text = "SELECT NAME, DECK FROM CREW ORDER BY ID";
            q.OnFilterRecord += (TDataSet ds, ref bool accept) => accept = ds.FieldByName("DECK").AsInteger != 1;
            q.Open();
            Assert.Equal("Bob Dee (2)", names(q));
            Assert.False(q.Locate("NAME", "Ann", default(TLocateOptions)));
            q.Filtered = false;
            // Turning the filter off puts the cursor on the first row, Ann, and all four rows
            // count again.
            Assert.Equal("Ann", q.FieldByName("NAME").AsString);
            Assert.Equal(4, q.RecordCount);
            Assert.True(q.Locate("NAME", "Cid", default(TLocateOptions)));
            tr.Commit();
        }
    }
}
