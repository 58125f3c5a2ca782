/*
 * Runs the database components against new embedded database files. IBFile creates a file in the
 * temp folder through TIBDatabase, reattaches with name=value parameters and adds an ITEMS table;
 * its helpers return transactions that are not started and statements that are not run, all on
 * that connection. Each test class holds an IBFile in a field, and xUnit makes a new class
 * instance per test and disposes it after, so every test gets its own file, deleted when it ends.
 * The classes cover connecting and parameter blocks, transaction endings and conflicts,
 * parameters, typed values and blobs, and the SQL monitor's delivery of traced text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Elrevia.Delphi.System;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBSQL;
using Elrevia.Vcl.IBSQLMonitor;
using Xunit;

// Firebird's embedded engine can hang when test classes attach and detach their files at once: one class at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Elrevia.Vcl.IB.Tests
{
    /// <summary>A new database file, created and attached through TIBDatabase, with one table.</summary>
    public sealed class IBFile : IDisposable
    {
        /// <summary>
        /// A Guid in its 32-digit form gives each instance its own file, so no two tests share a
        /// database.
        /// </summary>
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ibx-" + Guid.NewGuid().ToString("N") + ".fdb");
        public readonly TIBDatabase Db;

        public IBFile()
        {
            Db = new TIBDatabase(null) { DatabaseName = Path };
            // Creation reads its parameters in a different form from the name=value lines Open
            // uses, so the file is closed after CreateDatabase and reopened with new Params.
            Db.Params.Text = "USER 'SYSDBA' PASSWORD 'masterkey' DEFAULT CHARACTER SET NONE";
            Db.CreateDatabase();
            Db.Close();
            Db.Params.Text = "user_name=SYSDBA\npassword=masterkey";
            Db.Open();
            // The table is made in its own committed transaction, so each test starts from an
            // empty ITEMS table whose columns cover integer, text, fixed-point, 64-bit, timestamp,
            // date and text blob values.
            TIBTransaction tr = NewTransaction();
            tr.StartTransaction();
            Exec(tr, "CREATE TABLE ITEMS (ID INTEGER NOT NULL PRIMARY KEY, NAME VARCHAR(40), PRICE NUMERIC(12,2), QTY BIGINT, ADDED TIMESTAMP, DAY_ DATE, NOTE BLOB SUB_TYPE TEXT)");
            tr.Commit();
        }

        /// <summary>
        /// The transaction is returned unstarted. With the default lines, nowait makes a write that
        /// meets another's uncommitted change fail at once, and read_committed lets an open
        /// transaction see others' commits; the transaction tests rely on both.
        /// </summary>
        public TIBTransaction NewTransaction(string Params = "read_committed\nrec_version\nnowait")
        {
            TIBTransaction tr = new TIBTransaction(null) { DefaultDatabase = Db };
            tr.Params.Text = Params;
            return tr;
        }

        public TIBSQL Sql(TIBTransaction tr, string text)
        {
            TIBSQL q = new TIBSQL(null) { Database = Db, Transaction = tr };
            q.SQL.Text = text;
            return q;
        }

        /// <summary>
        /// Runs the statement and leaves it open; passing false for paramCheck stops the text being
        /// scanned for parameters.
        /// </summary>
        public void Exec(TIBTransaction tr, string text, bool paramCheck = true)
        {
            TIBSQL q = Sql(tr, text);
            q.ParamCheck = paramCheck;
            q.ExecQuery();
        }

        /// <summary>
        /// where follows the table name, so an empty one counts every row; tr must already be
        /// started, and the cursor is closed before the count is returned.
        /// </summary>
        public int Count(TIBTransaction tr, string where = "")
        {
            TIBSQL q = Sql(tr, "SELECT COUNT(*) FROM ITEMS " + where);
            q.ExecQuery();
            int n = q.get_Fields(0).AsInteger;
            q.Close();
            return n;
        }

        /// <summary>
        /// Closes only while still connected, since a test may have closed the database itself,
        /// then deletes the file.
        /// </summary>
        public void Dispose()
        {
            if (Db.Connected) Db.Close();
            File.Delete(Path);
        }
    }

    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// Each test's new class instance makes its own database, which Dispose removes.
        /// </summary>
        readonly IBFile file = new IBFile();
        public void Dispose() => file.Dispose();

        [Fact]
        public void CreatedFileIsConnectedWithItsDialectAndDisconnects()
        {
            Assert.True(File.Exists(file.Path));
            Assert.True(file.Db.Connected);
            Assert.True(file.Db.TestConnected());
            // A created file reports SQL dialect 3; after Close, Connected and TestConnected both
            // read false.
            Assert.Equal(3, file.Db.DBSQLDialect);
            file.Db.Close();
            Assert.False(file.Db.Connected);
            Assert.False(file.Db.TestConnected());
        }

        [Fact]
        public void DisconnectEndsOpenTransactionsAndStatementsAndReconnects()
        {
            TIBTransaction tr = file.NewTransaction();
            tr.StartTransaction();
            TIBSQL q = file.Sql(tr, "SELECT ID FROM ITEMS");
            q.ExecQuery();
            // Closing the database under an active transaction and an open cursor ends both: the
            // transaction is inactive and the statement closed and unprepared.
            file.Db.Close();
            Assert.False(tr.InTransaction);
            Assert.False(q.Open);
            Assert.False(q.Prepared);
            // The same transaction object starts again after reconnecting and sees an empty table.
            file.Db.Open();
            tr.StartTransaction();
            Assert.Equal(0, file.Count(tr));
            tr.Commit();
        }

        [Fact]
        public void BadPathIsRefusedWithTheEnginesMessage()
        {
            TIBDatabase bad = new TIBDatabase(null) { DatabaseName = "/nonexistent/dir/x.fdb" };
            bad.Params.Text = "user_name=SYSDBA";
            // The folder does not exist: Open fails with the engine code isc_io_error, the message
            // names the path, and the database stays disconnected.
            EIBInterBaseError e = Assert.Throws<EIBInterBaseError>(() => bad.Open());
            Assert.Equal(Elrevia.Vcl.IBErrorCodes.Unit.isc_io_error, e.IBErrorCode);
            Assert.Contains("/nonexistent/dir/x.fdb", e.Message);
            Assert.False(bad.Connected);
        }

        [Fact]
        public void ParametersAreCheckedAgainstTheBlockNames()
        {
            TIBDatabase db = new TIBDatabase(null) { DatabaseName = file.Path };
            // An unknown parameter name and a known but unsupported one give two different client
            // error codes; a database with no name cannot be opened at all.
            db.Params.Text = "user_name=SYSDBA\nno_such_option=1";
            EIBClientError unknown = Assert.Throws<EIBClientError>(() => db.Open());
            Assert.Equal((int)TIBClientError.ibxeDPBConstantUnknown, unknown.SQLCode);
            db.Params.Text = "user_name=SYSDBA\nisc_dpb_journal=1";
            EIBClientError unsupported = Assert.Throws<EIBClientError>(() => db.Open());
            Assert.Equal((int)TIBClientError.ibxeDPBConstantNotSupported, unsupported.SQLCode);
            Assert.Throws<EIBClientError>(() => new TIBDatabase(null).Open());
        }

        [Fact]
        public void ParameterBlocksAreEncodedByName()
        {
            string dpb = null, tpb = null;
            short dpbLength = 0, tpbLength = 0;
            var sl = new Elrevia.Vcl.Classes.TStringList();
            // Names are taken with the isc_dpb_ prefix or without it. Each expected string is the
            // exact encoded block, and each length out parameter must equal its string's length.
            sl.Text = "user_name=SYSDBA\nisc_dpb_sql_dialect=3\nnum_buffers=75";
            Elrevia.Vcl.IBDatabase.Unit.GenerateDPB(sl, ref dpb, ref dpbLength);
            Assert.Equal("\u0001\u001c\u0006SYSDBA\u003f\u0001\u0003\u0005\u0001K", dpb);
            Assert.Equal(dpb.Length, dpbLength);
            sl.Text = "read_committed\n\nrec_version\nlock_read=ITEMS\nnowait";
            Elrevia.Vcl.IBDatabase.Unit.GenerateTPB(sl, ref tpb, ref tpbLength);
            Assert.Equal("\u0003\u000f\u0011\u000a\u0005ITEMS\u0007", tpb);
            Assert.Equal(tpb.Length, tpbLength);
        }
    }

    public class TransactionTests : IDisposable
    {
        readonly IBFile file = new IBFile();
        public void Dispose() => file.Dispose();

        /// <summary>
        /// Rollback discards row 1. CommitRetaining commits row 2 but keeps tr active, so a second
        /// transaction sees row 2, while row 3, inserted after, stays unseen until the final
        /// Commit.
        /// </summary>
        [Fact]
        public void CommitKeepsRollbackDiscardsAndRetainingStaysOpen()
        {
            TIBTransaction tr = file.NewTransaction(), other = file.NewTransaction();
            tr.StartTransaction();
            Assert.True(tr.InTransaction);
            file.Exec(tr, "INSERT INTO ITEMS (ID) VALUES (1)");
            tr.Rollback();
            Assert.False(tr.InTransaction);

            tr.StartTransaction();
            file.Exec(tr, "INSERT INTO ITEMS (ID) VALUES (2)");
            tr.CommitRetaining();
            Assert.True(tr.InTransaction);
            other.StartTransaction();
            Assert.Equal(1, file.Count(other, "WHERE ID = 2"));
            file.Exec(tr, "INSERT INTO ITEMS (ID) VALUES (3)");
            Assert.Equal(0, file.Count(other, "WHERE ID = 3"));
            tr.Commit();
            Assert.False(tr.InTransaction);
            // other is still the same transaction, yet it sees row 3 once tr commits, as
            // read_committed reads each commit; row 1 was rolled back and never appears.
            Assert.Equal(1, file.Count(other, "WHERE ID = 3"));
            Assert.Equal(0, file.Count(other, "WHERE ID = 1"));
            other.Commit();
        }

        [Fact]
        public void EndingOrStartingTwiceAndEmptyTransactionsAreRefused()
        {
            TIBTransaction tr = file.NewTransaction();
            // Commit before any start, a second StartTransaction while active, and a start with no
            // default database are each refused with EIBClientError.
            Assert.Throws<EIBClientError>(() => tr.Commit());
            tr.StartTransaction();
            Assert.Throws<EIBClientError>(() => tr.StartTransaction());
            tr.Rollback();
            Assert.Throws<EIBClientError>(() => new TIBTransaction(null).StartTransaction());
        }

        [Fact]
        public void ConcurrentWritesConflictWithoutWaiting()
        {
            TIBTransaction a = file.NewTransaction(), b = file.NewTransaction();
            a.StartTransaction();
            file.Exec(a, "INSERT INTO ITEMS (ID) VALUES (7)");
            // Row 7 is committed first, so both transactions see the same row.
            a.Commit();
            a.StartTransaction();
            b.StartTransaction();
            file.Exec(a, "UPDATE ITEMS SET NAME = 'a' WHERE ID = 7");
            // b's update of the row a changed but has not committed fails straight away, because
            // of nowait, with SQLCode -913 instead of waiting for a.
            EIBInterBaseError e = Assert.Throws<EIBInterBaseError>(() => file.Exec(b, "UPDATE ITEMS SET NAME = 'b' WHERE ID = 7"));
            Assert.Equal(-913, e.SQLCode);
            // Both transactions end, so none is left open when Dispose closes the database.
            a.Commit();
            b.Rollback();
        }
    }

    public class SQLTests : IDisposable
    {
        readonly IBFile file = new IBFile();
        public void Dispose() => file.Dispose();

        [Fact]
        public void ParametersGoInAndTypedValuesAndNullsComeBack()
        {
            TIBTransaction tr = file.NewTransaction();
            tr.StartTransaction();
            // One statement runs twice: first with a value of each type, then with new values for
            // ID, NAME, PRICE and QTY.
            TIBSQL insert = file.Sql(tr, "INSERT INTO ITEMS (ID, NAME, PRICE, QTY, ADDED, DAY_) VALUES (:ID, :NAME, :PRICE, :QTY, :ADDED, :DAY_)");
            insert.ParamByName("ID").AsInteger = 1;
            insert.ParamByName("NAME").AsString = "tea";
            insert.ParamByName("PRICE").AsCurrency = 12.34m;
            // Beyond the 32-bit range, so only a full 64-bit round trip returns this value.
            insert.ParamByName("QTY").AsInt64 = 5000000000L;
            insert.ParamByName("ADDED").AsDateTime = new TDateTime(2024, 3, 5, 10, 30, 15, 0);
            insert.ParamByName("DAY_").AsDate = new TDateTime(2024, 2, 29, 0, 0, 0, 0);
            insert.ExecQuery();
            Assert.Equal(1, insert.RowsAffected);
            insert.ParamByName("ID").AsInteger = 2;
            // NAME is made null through IsNull and PRICE through DBNull; QTY gets a plain int
            // through Value.
            insert.ParamByName("NAME").IsNull = true;
            insert.ParamByName("PRICE").Value = DBNull.Value;
            insert.ParamByName("QTY").Value = 7;
            insert.ExecQuery();

            TIBSQL select = file.Sql(tr, "SELECT ID, NAME, PRICE, QTY, ADDED, DAY_ FROM ITEMS ORDER BY ID");
            select.ExecQuery();
            Assert.Equal(TIBSQLTypes.SQLSelect, select.SQLType);
            Assert.Equal("ITEMS", select.UniqueRelationName);
            Assert.Equal(1, select.FieldByName("ID").AsInteger);
            Assert.Equal("tea", select.FieldByName("NAME").AsString);
            Assert.Equal(12.34m, (decimal)select.FieldByName("PRICE").AsCurrency);
            Assert.Equal(5000000000L, select.FieldByName("QTY").AsInt64);
            Assert.Equal(new TDateTime(2024, 3, 5, 10, 30, 15, 0), select.FieldByName("ADDED").AsDateTime);
            Assert.Equal(new TDateTime(2024, 2, 29, 0, 0, 0, 0), select.FieldByName("DAY_").AsDate);
            Assert.False(select.FieldByName("NAME").IsNull);
            select.Next();
            Assert.True(select.FieldByName("NAME").IsNull);
            // A null NAME reads as an empty string through AsString while IsNull stays true;
            // through AsVariant a null is DBNull and the BIGINT QTY comes back as a long.
            Assert.Equal("", select.FieldByName("NAME").AsString);
            Assert.Equal(DBNull.Value, select.FieldByName("PRICE").AsVariant);
            Assert.Equal(7L, select.FieldByName("QTY").AsVariant);
            // Next past the last row returns null and sets Eof; a further Next throws.
            Assert.Null(select.Next());
            Assert.True(select.Eof);
            Assert.Throws<EIBClientError>(() => select.Next());
            select.Close();
            tr.Commit();
        }

        [Fact]
        public void ARepeatedParameterTakesOneValueAndUpdatesCountTheirRows()
        {
            TIBTransaction tr = file.NewTransaction();
            tr.StartTransaction();
            TIBSQL insert = file.Sql(tr, "INSERT INTO ITEMS (ID, PRICE) VALUES (:ID, :PRICE)");
            for (int i = 1; i <= 4; i++)
            {
                insert.ParamByName("ID").AsInteger = i;
                insert.ParamByName("PRICE").AsInteger = i;
                insert.ExecQuery();
            }
            TIBSQL update = file.Sql(tr, "UPDATE ITEMS SET PRICE = :P WHERE ID > :P");
            // :P is written twice and Params counts both places, yet one ParamByName sets both.
            // With P = 2, rows 3 and 4 get PRICE 2, so RowsAffected is 2; with row 2 already at 2,
            // three rows hold that price.
            Assert.Equal(2, update.Params.Count);
            update.ParamByName("P").AsInteger = 2;
            update.ExecQuery();
            Assert.Equal(2, update.RowsAffected);
            Assert.Equal(3, file.Count(tr, "WHERE PRICE = 2"));
            // A ? placeholder is reached by index; ID <> 1 removes rows 2 to 4, three rows.
            TIBSQL delete = file.Sql(tr, "DELETE FROM ITEMS WHERE ID <> ?");
            delete.Params[0].AsInteger = 1;
            delete.ExecQuery();
            Assert.Equal(3, delete.RowsAffected);
            tr.Rollback();
        }

        [Fact]
        public void BlobsAreWrittenAndReadInSegments()
        {
            TIBTransaction tr = file.NewTransaction();
            tr.StartTransaction();
            // 40,003 characters with a change of letter halfway and a distinct ending, so a
            // dropped or repeated part shows in the comparison.
            string text = new string('a', 20000) + new string('b', 20000) + "end";
            TIBSQL insert = file.Sql(tr, "INSERT INTO ITEMS (ID, NOTE) VALUES (1, :NOTE)");
            insert.ParamByName("NOTE").AsString = text;
            insert.ExecQuery();
            TIBSQL select = file.Sql(tr, "SELECT NOTE, CHAR_LENGTH(NOTE) FROM ITEMS");
            select.ExecQuery();
            // CHAR_LENGTH is counted by the server, so it checks what was stored apart from how
            // the client reads it back.
            Assert.Equal(40003, select.get_Fields(1).AsInteger);
            Assert.Equal(text, select.get_Fields(0).AsString);
            select.Close();
            tr.Commit();
        }

        [Fact]
        public void ABlobSavedAfterOtherBytesKeepsThemAll()
        {
            TIBTransaction tr = file.NewTransaction();
            tr.StartTransaction();
            file.Exec(tr, "INSERT INTO ITEMS (ID, NOTE) VALUES (1, 'blob text')");
            TIBSQL select = file.Sql(tr, "SELECT NOTE FROM ITEMS");
            select.ExecQuery();
            var target = new Elrevia.Vcl.Classes.TMemoryStream();
            // The stream already holds five bytes and its position is after them; SaveToStream
            // must append the blob there, and the check reads all Size bytes.
            target.WriteBuffer(System.Text.Encoding.UTF8.GetBytes("head:"), 5);
            select.get_Fields(0).SaveToStream(target);
            Assert.Equal("head:blob text", System.Text.Encoding.UTF8.GetString(target.Memory, 0, (int)target.Size));
            select.Close();
            tr.Commit();
        }

        [Fact]
        public void ABlobIsAssignedFromAnotherBlobOrText()
        {
            TIBTransaction tr = file.NewTransaction();
            tr.StartTransaction();
            string text = new string('a', 20000) + "end";
            TIBSQL insert = file.Sql(tr, "INSERT INTO ITEMS (ID, NOTE) VALUES (:ID, :NOTE)");
            insert.ParamByName("ID").AsInteger = 1;
            insert.ParamByName("NOTE").AsString = text;
            insert.ExecQuery();
            TIBSQL select = file.Sql(tr, "SELECT NOTE FROM ITEMS WHERE ID = 1");
            select.ExecQuery();
            insert.ParamByName("ID").AsInteger = 2;
            // Assign copies row 1's blob field into the NOTE parameter, so row 2 gets the same
            // long text.
            insert.ParamByName("NOTE").Assign(select.get_Fields(0));
            insert.ExecQuery();
            select.Close();
            select.SQL.Text = "SELECT NAME FROM ITEMS WHERE ID = 1";
            // NAME is set only now, before the select runs again, so row 3's note comes from a
            // VARCHAR field holding "tea leaves".
            file.Exec(tr, "UPDATE ITEMS SET NAME = 'tea leaves' WHERE ID = 1");
            select.ExecQuery();
            insert.ParamByName("ID").AsInteger = 3;
            insert.ParamByName("NOTE").Assign(select.get_Fields(0));
            insert.ExecQuery();
            select.Close();
            select.SQL.Text = "SELECT NOTE FROM ITEMS WHERE ID > 1 ORDER BY ID";
            select.ExecQuery();
            Assert.Equal(text, select.get_Fields(0).AsString);
            select.Next();
            Assert.Equal("tea leaves", select.get_Fields(0).AsString);
            select.Close();
            tr.Commit();
        }

        [Fact]
        public void BadStatementsAreRefused()
        {
            TIBTransaction tr = file.NewTransaction();
            TIBSQL q = file.Sql(tr, "SELECT * FROM NO_SUCH_TABLE");
            // With the transaction unstarted, running is refused by the client; after
            // StartTransaction the same text reaches the engine, fails there with -204 naming the
            // table, and leaves the statement unprepared.
            Assert.Throws<EIBClientError>(() => q.ExecQuery());
            tr.StartTransaction();
            EIBInterBaseError e = Assert.Throws<EIBInterBaseError>(() => q.ExecQuery());
            Assert.Equal(-204, e.SQLCode);
            Assert.Contains("NO_SUCH_TABLE", e.Message);
            Assert.False(q.Prepared);
            q.SQL.Text = " ";
            Assert.Throws<EIBClientError>(() => q.Prepare());
            // The colon sits inside a string literal, so no parameter is found and the statement
            // runs with Params empty.
            q.SQL.Text = "SELECT ID FROM ITEMS WHERE NAME = ':NOT_A_PARAM'";
            q.ExecQuery();
            Assert.Equal(0, q.Params.Count);
            // Running it again while it is still open is refused; Close comes after.
            Assert.Throws<EIBClientError>(() => q.ExecQuery());
            q.Close();
            tr.Commit();
        }

        [Fact]
        public void MonitorSeesTheStatementsOfTracedDatabases()
        {
            var seen = new List<string>();
            TIBSQLMonitor monitor = new TIBSQLMonitor(null);
            // The list is locked in the callback and when read, and the test polls, because
            // entries arrive apart from the calls that log them.
            monitor.OnSQL = (text, time) => { lock (seen) seen.Add(text); };
            monitor.Enabled = true;
            try
            {
                // Only execution and transaction events are traced while these flags are set;
                // clearing them before the delete and the commit keeps both out of the log.
                file.Db.TraceFlags = TTraceFlags.tfQExecute | TTraceFlags.tfTransact;
                TIBTransaction tr = file.NewTransaction();
                tr.Name = "Work";
                tr.StartTransaction();
                TIBSQL q = file.Sql(tr, "INSERT INTO ITEMS (ID, NAME) VALUES (:ID, :NAME)");
                q.Name = "AddItem";
                q.ParamByName("ID").AsInteger = 9;
                q.ParamByName("NAME").AsString = "traced";
                q.ExecQuery();
                file.Db.TraceFlags = 0;
                file.Exec(tr, "DELETE FROM ITEMS WHERE ID = 0");
                tr.Commit();
                // Waits up to 100 times 50 ms for the two traced entries, then 200 ms more, so any
                // entry from the untraced delete or commit would have arrived before the
                // DoesNotContain checks.
                for (int i = 0; i < 100 && seen.Count < 2; i++) Thread.Sleep(50);
                Thread.Sleep(200);
                string all;
                lock (seen) all = string.Join("\n", seen);
                Assert.Contains("Work: [Start transaction]", all);
                Assert.Contains("AddItem: [Execute] INSERT INTO ITEMS", all);
                Assert.Contains("NAME = traced", all);
                Assert.DoesNotContain("DELETE FROM ITEMS WHERE ID = 0", all);
                Assert.DoesNotContain("Work: [Commit", all);
            }
            finally
            {
                // Disabling in finally stops this monitor receiving after the test, even one that
                // fails.
                monitor.Enabled = false;
            }
        }

        [Fact]
        public void MonitorKeepsSeeingStatementsAfterAnotherMonitorIsReleased()
        {
            var seen = new List<string>();
            TIBSQLMonitor released = new TIBSQLMonitor(null);
            released.Enabled = true;
            TIBSQLMonitor monitor = new TIBSQLMonitor(null);
            monitor.OnSQL = (text, time) => { lock (seen) seen.Add(text); };
            monitor.Enabled = true;
            try
            {
                file.Db.TraceFlags = TTraceFlags.tfTransact;
                TIBTransaction tr = file.NewTransaction();
                tr.Name = "Before";
                tr.StartTransaction();
                tr.Commit();
                // One monitor is freed between the two transactions; the entries named After show
                // the other still receives.
                released.Free();
                tr.Name = "After";
                tr.StartTransaction();
                tr.Commit();
                file.Db.TraceFlags = 0;
                string all = "";
                for (int i = 0; i < 100 && !all.Contains("After: [Commit"); i++)
                {
                    Thread.Sleep(50);
                    lock (seen) all = string.Join("\n", seen);
                }
                Assert.Contains("Before: [Start transaction]", all);
                Assert.Contains("After: [Start transaction]", all);
                Assert.Contains("After: [Commit", all);
            }
            finally
            {
                monitor.Enabled = false;
            }
        }

        [Fact]
        public void MonitorSeesEveryTraceLoggedWhileTheWriterSendsTheQueue()
        {
            var seen = new HashSet<string>();
            TIBSQLMonitor monitor = new TIBSQLMonitor(null);
            monitor.OnSQL = (text, time) => { lock (seen) seen.Add(text); };
            monitor.Enabled = true;
            try
            {
                // 20,000 texts go straight through the monitor hook before any waiting, so many
                // are queued while earlier ones are still being sent.
                IIBSQLMonitorHook hook = Elrevia.Vcl.IBSQLMonitor.Unit.MonitorHook();
                for (int i = 0; i < 20000; i++)
                    hook.SendMisc("trace " + i);
                // The HashSet counts each distinct text once; polling stops at 20,000 or after 400
                // waits of 50 ms.
                int count = 0;
                for (int i = 0; i < 400 && count < 20000; i++)
                {
                    Thread.Sleep(50);
                    lock (seen) count = seen.Count;
                }
                Assert.Equal(20000, count);
            }
            finally
            {
                monitor.Enabled = false;
            }
        }
    }
}
