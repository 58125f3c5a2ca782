/*
 * Creates a new database file, then runs the components against it one after another over one
 * connection `db` and one transaction object `tr`. First come raw statements built by `Sql`. Then
 * come a script, an editable data set, a query with cached updates, a table, a stored procedure,
 * metadata extraction and database information. After `db.Close()`, the service components back
 * the file up and restore it. A monitor counts every trace that the database's flags let through.
 * The order matters: `ITEMS` is created before the inserts, `ORDERS`, `GEN_ORDERS` and
 * `ORDER_TOTAL` must exist once the script has run, and the services start only after the
 * connection is closed.
 */
using System;
using System.IO;
using System.Threading;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBSQL;
using Elrevia.Vcl.IBSQLMonitor;
using Elrevia.Vcl.IBCustomDataSet;
using Elrevia.Vcl.IBDatabaseInfo;
using Elrevia.Vcl.IBExtract;
using Elrevia.Vcl.IBQuery;
using Elrevia.Vcl.IBScript;
using Elrevia.Vcl.IBServices;
using Elrevia.Vcl.IBStoredProc;
using Elrevia.Vcl.IBTable;
using Elrevia.Vcl.IBUpdateSQL;

namespace Elrevia.Vcl.IB.Example
{
    /// <summary>
    /// Runs the Interbase components' jobs on a new database file, embedded through Firebird's
    /// client library: usage Elrevia.Vcl.IB.Example.exe [database file] [script]
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Builds a statement bound to the given database and transaction, with its text set but
        /// not executed; callers run `ExecQuery` themselves. `db` is passed both as the
        /// constructor's owner and as `Database`.
        /// </summary>
        static TIBSQL Sql(TIBDatabase db, TIBTransaction tr, string text)
        {
            TIBSQL q = new TIBSQL(db) { Database = db, Transaction = tr };
            q.SQL.Text = text;
            return q;
        }

        public static int Main(string[] args)
        {
            // A relative argument is resolved against the current directory, so every later use,
            // including the backup names derived from it, works on one absolute path.
            string path = Path.GetFullPath(args.Length > 0 ? args[0] : "/tmp/ib-example.fdb");
            // Removes a file left by an earlier run, so that `CreateDatabase` can create the file
            // anew.
            if (File.Exists(path)) File.Delete(path);

            // the monitor: every trace of the components below reaches its OnSQL
            TIBSQLMonitor monitor = new TIBSQLMonitor(null);
            // `traces` is raised through `Interlocked` inside `OnSQL`, so the callback may run on
            // another thread; the total is read only at the end, after a pause.
            int traces = 0;
            // CRLF pairs inside a traced statement become " | ", so each trace prints on one
            // console line.
            monitor.OnSQL = (text, time) => { Interlocked.Increment(ref traces); Console.WriteLine("  monitor: " + text.Trim().Replace("\r\n", " | ")); };
            monitor.Enabled = true;

            TIBDatabase db = new TIBDatabase(null) { Name = "Shop", DatabaseName = path };
            // Only prepare, execute, connect and transaction events are traced; these flags decide
            // what ever reaches the monitor's `OnSQL`.
            db.TraceFlags = TTraceFlags.tfQPrepare | TTraceFlags.tfQExecute | TTraceFlags.tfConnect | TTraceFlags.tfTransact;
            // These parameters are written as clauses of a CREATE DATABASE statement, unlike the
            // key=value lines that `Open` gets below.
            db.Params.Text = "USER 'SYSDBA' PASSWORD 'masterkey' PAGE_SIZE 8192 DEFAULT CHARACTER SET NONE";
            db.CreateDatabase();
            Console.WriteLine("created " + path + ", dialect " + db.DBSQLDialect);
            // The connection is closed after creation so that it can be reopened with attach
            // parameters instead of create parameters.
            db.Close();

            // Attach parameters go one key=value per line.
            db.Params.Text = "user_name=SYSDBA\npassword=masterkey\nsql_dialect=3";
            db.Open();
            Console.WriteLine("connected: " + db.Connected + " " + db.TestConnected());

            TIBTransaction tr = new TIBTransaction(null) { Name = "Work", DefaultDatabase = db };
            // Read committed with record versions and `nowait`: a lock conflict fails at once
            // instead of waiting.
            tr.Params.Text = "read_committed\nrec_version\nnowait";
            tr.StartTransaction();
            // The table is created in its own transaction and committed before the inserts, so it
            // exists for the next transaction.
            Sql(db, tr, "CREATE TABLE ITEMS (ID INTEGER NOT NULL PRIMARY KEY, NAME VARCHAR(40), PRICE NUMERIC(12,2), ADDED TIMESTAMP, NOTE BLOB SUB_TYPE TEXT)").ExecQuery();
            tr.Commit();

            tr.StartTransaction();
            // Prepared once and executed three times, with only the parameter values changed
            // between runs.
            TIBSQL insert = Sql(db, tr, "INSERT INTO ITEMS (ID, NAME, PRICE, ADDED, NOTE) VALUES (:ID, :NAME, :PRICE, :ADDED, :NOTE)");
            // The third entry is null, so the `IsNull` branch below is exercised for row 3.
            string[] names = { "tea", "coffee", null };
            for (int i = 0; i < names.Length; i++)
            {
                insert.ParamByName("ID").AsInteger = i + 1;
                if (names[i] == null) insert.ParamByName("NAME").IsNull = true; else insert.ParamByName("NAME").AsString = names[i];
                // `i` = 0, 1, 2 gives prices 2.50, 3.50 and 4.50.
                insert.ParamByName("PRICE").AsCurrency = 2.5m + i;
                insert.ParamByName("ADDED").AsDateTime = new Elrevia.Delphi.System.TDateTime(2024, 3, 5 + i, 10, 30, 0, 0);
                // "note " plus 0, 20000 and 40000 x's gives notes of 5, 20005 and 40005 characters
                // in the text blob.
                insert.ParamByName("NOTE").AsString = "note " + new string('x', 20000 * i);
                insert.ExecQuery();
                Console.WriteLine("inserted " + insert.RowsAffected);
            }
            // `CommitRetaining` makes the three rows permanent but keeps the transaction open, so
            // the update below runs in it and the later `Rollback` undoes only that update.
            tr.CommitRetaining();
            TIBSQL update = Sql(db, tr, "UPDATE ITEMS SET PRICE = PRICE * 2 WHERE ID > :ID");
            update.ParamByName("ID").AsInteger = 1;
            // `ID > 1` matches rows 2 and 3 inserted above, so their prices double and
            // `RowsAffected` reports them.
            update.ExecQuery();
            Console.WriteLine("updated " + update.RowsAffected);
            // Discards the doubling, so the committed prices stay at 2.50, 3.50 and 4.50.
            tr.Rollback();

            tr.StartTransaction();
            TIBSQL select = Sql(db, tr, "SELECT ID, NAME, PRICE, ADDED, NOTE FROM ITEMS ORDER BY ID");
            select.ExecQuery();
            // `Plan` is the engine's access plan for the prepared select.
            Console.WriteLine("plan: " + select.Plan);
            while (!select.Eof)
            {
                // `NAME` is tested for null before it is read, so row 3 prints `<null>`; the blob
                // is shown only by its length.
                Console.WriteLine("  " + select.FieldByName("ID").AsInteger + " " + (select.FieldByName("NAME").IsNull ? "<null>" : select.FieldByName("NAME").AsString)
                    + " " + select.FieldByName("PRICE").AsString + " " + Elrevia.Vcl.SysUtils.Unit.DateTimeToStr(select.FieldByName("ADDED").AsDateTime)
                    + " note of " + select.FieldByName("NOTE").AsString.Length + " characters");
                select.Next();
            }
            select.Close();
            tr.Commit();

            try
            {
                // The file path lies in a directory that does not exist, so `Open` fails; this
                // connection is never used elsewhere.
                TIBDatabase bad = new TIBDatabase(null) { DatabaseName = "/nonexistent/dir/x.fdb" };
                bad.Params.Text = "user_name=SYSDBA";
                bad.Open();
            }
            catch (EIBInterBaseError e)
            {
                // `IBErrorCode` is the engine's numeric error code; the message's CRLF pairs are
                // flattened to one line.
                Console.WriteLine("refused (" + e.IBErrorCode + "): " + e.Message.Replace("\r\n", " | "));
            }

            // part 2: the script, the data sets, the stored procedure, the metadata, the database's information
            string script = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "example.sql");
            // The script shares `db` and `tr`, so the objects it creates are visible to the
            // components that follow.
            TIBScript run = new TIBScript(null) { Database = db, Transaction = tr };
            run.Script.Text = File.ReadAllText(script);
            // Prints each parsed statement's kind and only its first line.
            run.OnParse = (sender, kind, text) => Console.WriteLine("script " + kind + ": " + text.Split('\n')[0].Trim());
            run.ExecuteScript();

            TIBDataSet items = new TIBDataSet(null) { Name = "ItemsSet", Database = db, Transaction = tr };
            // The select takes `MINPRICE`; the insert, modify and delete statements are used when
            // the data set posts or deletes rows.
            items.SelectSQL.Text = "SELECT ID, NAME, PRICE FROM ITEMS WHERE PRICE >= :MINPRICE ORDER BY ID";
            items.InsertSQL.Text = "INSERT INTO ITEMS (ID, NAME, PRICE) VALUES (:ID, :NAME, :PRICE)";
            // `OLD_ID` takes the row's `ID` as it was before the edit, so the statement still
            // finds the row even if `ID` were changed.
            items.ModifySQL.Text = "UPDATE ITEMS SET NAME = :NAME, PRICE = :PRICE WHERE ID = :OLD_ID";
            items.DeleteSQL.Text = "DELETE FROM ITEMS WHERE ID = :OLD_ID";
            // Bound before `Open`, so only rows priced at least 3 are fetched.
            items.Params.ByName("MINPRICE").AsDouble = 3;
            items.Open();
            // Right after `Open` the data set is on its first row, the lowest `ID` that passed the
            // filter.
            Console.WriteLine("items from 3: " + items.RecordCount + ", first " + items.FieldByName("NAME").AsString);
            items.Edit();
            items.FieldByName("NAME").AsString = "espresso";
            // Renames the current (first) row, which sends `ModifySQL`.
            items.Post();
            items.Append();
            items.FieldByName("ID").AsInteger = 4;
            items.FieldByName("NAME").AsString = "cocoa";
            items.FieldByName("PRICE").AsFloat = 4.25;
            // Posting the appended row sends `InsertSQL` with ID 4.
            items.Post();
            items.Last();
            items.Prior();
            // `Last` then `Prior` moves to the row before the last one, and `Delete` sends
            // `DeleteSQL` for it.
            items.Delete();
            items.First();
            while (!items.Eof)
            {
                Console.WriteLine("  item " + items.FieldByName("ID").AsInteger + " " + items.FieldByName("NAME").AsString + " " + items.FieldByName("PRICE").AsString);
                items.Next();
            }
            items.Close();

            // With `CachedUpdates` set, edits stay in the data set until `ApplyUpdates`; that is
            // why `UpdatesPending` can be printed.
            TIBQuery orders = new TIBQuery(null) { Name = "Orders", Database = db, Transaction = tr, CachedUpdates = true };
            orders.SQL.Text = "SELECT ID, ITEM_ID, QTY FROM ORDERS WHERE QTY >= :QTY ORDER BY ID";
            TIBUpdateSQL orderUpdates = new TIBUpdateSQL(null);
            orderUpdates.InsertSQL.Text = "INSERT INTO ORDERS (ID, ITEM_ID, QTY) VALUES (:ID, :ITEM_ID, :QTY)";
            orderUpdates.ModifySQL.Text = "UPDATE ORDERS SET ITEM_ID = :ITEM_ID, QTY = :QTY WHERE ID = :OLD_ID";
            orderUpdates.DeleteSQL.Text = "DELETE FROM ORDERS WHERE ID = :OLD_ID";
            // Cached changes are written through these three statements of `orderUpdates`.
            orders.UpdateObject = orderUpdates;
            // New rows get their `ID` from `GEN_ORDERS`, stepping by 10. The inserted order below
            // sets no `ID`, yet one is printed after `Post`.
            orders.GeneratorField.Field = "ID";
            orders.GeneratorField.Generator = "GEN_ORDERS";
            orders.GeneratorField.IncrementBy = 10;
            orders.ParamByName("QTY").AsInteger = 1;
            orders.Open();
            orders.Edit();
            orders.FieldByName("QTY").AsInteger = 5;
            orders.Post();
            orders.Insert();
            orders.FieldByName("ITEM_ID").AsInteger = 4;
            orders.FieldByName("QTY").AsInteger = 2;
            orders.Post();
            Console.WriteLine("order from the generator: " + orders.FieldByName("ID").AsInteger + ", updates pending: " + orders.UpdatesPending);
            // Sends the cached edit and insert through `orderUpdates`; `CommitUpdates` then clears
            // the cache.
            orders.ApplyUpdates();
            orders.CommitUpdates();
            orders.Close();

            TIBTable table = new TIBTable(null) { Database = db, Transaction = tr, TableName = "ORDERS" };
            // Opened by table name only; `RecordCount` includes the orders just applied.
            table.Open();
            Console.WriteLine("table ORDERS: " + table.RecordCount + " rows");
            table.Close();

            TIBStoredProc total = new TIBStoredProc(null) { Database = db, Transaction = tr, StoredProcName = "ORDER_TOTAL" };
            // `Prepare` reads the procedure's parameters, so `ORDER_ID` and `TOTAL` can be found
            // by name.
            total.Prepare();
            total.ParamByName("ORDER_ID").Value = 1;
            total.ExecProc();
            // The output parameter is read after `ExecProc`.
            Console.WriteLine("ORDER_TOTAL(1) = " + total.ParamByName("TOTAL").Value);
            tr.Commit();

            TIBExtract extract = new TIBExtract(null) { Database = db, Transaction = tr };
            extract.ExtractObject(TExtractObjectTypes.eoTable, "ORDERS");
            extract.ExtractObject(TExtractObjectTypes.eoProcedure, "ORDER_TOTAL");
            Console.Write("extracted:\n" + extract.Items.Text);
            // Extraction may have left `tr` active, so it is committed only when it is.
            if (tr.InTransaction) tr.Commit();

            // Queries the open connection, so it must run before `db.Close()`.
            TIBDatabaseInfo info = new TIBDatabaseInfo(null) { Database = db };
            Console.WriteLine("page size " + info.PageSize + ", version " + info.Version + ", ODS " + info.ODSMajorVersion + "." + info.ODSMinorVersion);

            db.Close();
            Console.WriteLine("connected: " + db.Connected);
            // services of the embedded engine: the server's version, a backup restored into a new file, a refused task
            TIBServerProperties server = new TIBServerProperties(null) { Params = { Text = "user_name=SYSDBA\npassword=masterkey" } };
            server.Attach();
            // `Fetch` loads the server's properties before `VersionInfo` is read.
            server.Fetch();
            Console.WriteLine("server " + server.VersionInfo.ServerVersion);
            server.Detach();
            // For "/tmp/ib-example.fdb" these become "/tmp/ib-example.fbk" and
            // "/tmp/ib-example.restored.fdb".
            string backup = Path.ChangeExtension(path, ".fbk"), copy = Path.ChangeExtension(path, ".restored.fdb");
            // `File.Delete` does nothing for a missing file; it clears outputs from an earlier
            // run.
            File.Delete(backup);
            File.Delete(copy);
            TIBBackupService b = new TIBBackupService(null) { Name = "Backup", DatabaseName = path, Params = { Text = "user_name=SYSDBA\npassword=masterkey" } };
            b.BackupFile.Add(backup);
            b.Attach();
            // `ServiceStart` begins the backup, and reading lines until `Eof` waits for it to
            // finish before `Detach` and before the restore reads the file.
            b.ServiceStart();
            while (!b.Eof) b.GetNextLine();
            b.Detach();
            TIBRestoreService r = new TIBRestoreService(null) { Params = { Text = "user_name=SYSDBA\npassword=masterkey" } };
            r.BackupFile.Add(backup);
            // The restore reads `backup` and writes a new database at `copy`.
            r.DatabaseName.Add(copy);
            r.Attach();
            r.ServiceStart();
            while (!r.Eof) r.GetNextLine();
            r.Detach();
            Console.WriteLine("backup " + new FileInfo(backup).Length + " bytes, restored " + new FileInfo(copy).Length + " bytes");
            try
            {
                // Reuses `b` with a path in a missing directory; the failure arrives as
                // `EIBInterBaseError`.
                b.DatabaseName = "/nonexistent/dir/x.fdb";
                b.Attach();
                b.ServiceStart();
                while (!b.Eof) b.GetNextLine();
            }
            catch (EIBInterBaseError e)
            {
                Console.WriteLine("service refused: " + e.Message.Replace("\r\n", " | "));
                b.Detach();
            }

            // Gives traces still being delivered time to reach `OnSQL` before the count is read.
            Thread.Sleep(500);
            Console.WriteLine("monitor traces: " + traces);
            monitor.Enabled = false;
            return 0;
        }
    }
}
