using System;
using System.IO;
using System.Threading;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBSQL;
using Elrevia.Vcl.IBSQLMonitor;

namespace Elrevia.Vcl.IB.Example
{
    /// <summary>
    /// Runs the Interbase components' jobs on a new database file, embedded through Firebird's
    /// client library: usage Elrevia.Vcl.IB.Example.exe [database file]
    /// </summary>
    public static class Program
    {
        static TIBSQL Sql(TIBDatabase db, TIBTransaction tr, string text)
        {
            TIBSQL q = new TIBSQL(db) { Database = db, Transaction = tr };
            q.SQL.Text = text;
            return q;
        }

        public static int Main(string[] args)
        {
            string path = Path.GetFullPath(args.Length > 0 ? args[0] : "/tmp/ib-example.fdb");
            if (File.Exists(path)) File.Delete(path);

            // the monitor: every trace of the components below reaches its OnSQL
            TIBSQLMonitor monitor = new TIBSQLMonitor(null);
            int traces = 0;
            monitor.OnSQL = (text, time) => { Interlocked.Increment(ref traces); Console.WriteLine("  monitor: " + text.Trim().Replace("\r\n", " | ")); };
            monitor.Enabled = true;

            TIBDatabase db = new TIBDatabase(null) { Name = "Shop", DatabaseName = path };
            db.TraceFlags = TTraceFlags.tfQPrepare | TTraceFlags.tfQExecute | TTraceFlags.tfConnect | TTraceFlags.tfTransact;
            db.Params.Text = "USER 'SYSDBA' PASSWORD 'masterkey' PAGE_SIZE 8192 DEFAULT CHARACTER SET NONE";
            db.CreateDatabase();
            Console.WriteLine("created " + path + ", dialect " + db.DBSQLDialect);
            db.Close();

            db.Params.Text = "user_name=SYSDBA\npassword=masterkey\nsql_dialect=3";
            db.Open();
            Console.WriteLine("connected: " + db.Connected + " " + db.TestConnected());

            TIBTransaction tr = new TIBTransaction(null) { Name = "Work", DefaultDatabase = db };
            tr.Params.Text = "read_committed\nrec_version\nnowait";
            tr.StartTransaction();
            Sql(db, tr, "CREATE TABLE ITEMS (ID INTEGER NOT NULL PRIMARY KEY, NAME VARCHAR(40), PRICE NUMERIC(12,2), ADDED TIMESTAMP, NOTE BLOB SUB_TYPE TEXT)").ExecQuery();
            tr.Commit();

            tr.StartTransaction();
            TIBSQL insert = Sql(db, tr, "INSERT INTO ITEMS (ID, NAME, PRICE, ADDED, NOTE) VALUES (:ID, :NAME, :PRICE, :ADDED, :NOTE)");
            string[] names = { "tea", "coffee", null };
            for (int i = 0; i < names.Length; i++)
            {
                insert.ParamByName("ID").AsInteger = i + 1;
                if (names[i] == null) insert.ParamByName("NAME").IsNull = true; else insert.ParamByName("NAME").AsString = names[i];
                insert.ParamByName("PRICE").AsCurrency = 2.5m + i;
                insert.ParamByName("ADDED").AsDateTime = new Elrevia.Delphi.System.TDateTime(2024, 3, 5 + i, 10, 30, 0, 0);
                insert.ParamByName("NOTE").AsString = "note " + new string('x', 20000 * i);
                insert.ExecQuery();
                Console.WriteLine("inserted " + insert.RowsAffected);
            }
            tr.CommitRetaining();
            TIBSQL update = Sql(db, tr, "UPDATE ITEMS SET PRICE = PRICE * 2 WHERE ID > :ID");
            update.ParamByName("ID").AsInteger = 1;
            update.ExecQuery();
            Console.WriteLine("updated " + update.RowsAffected);
            tr.Rollback();

            tr.StartTransaction();
            TIBSQL select = Sql(db, tr, "SELECT ID, NAME, PRICE, ADDED, NOTE FROM ITEMS ORDER BY ID");
            select.ExecQuery();
            Console.WriteLine("plan: " + select.Plan);
            while (!select.Eof)
            {
                Console.WriteLine("  " + select.FieldByName("ID").AsInteger + " " + (select.FieldByName("NAME").IsNull ? "<null>" : select.FieldByName("NAME").AsString)
                    + " " + select.FieldByName("PRICE").AsString + " " + Elrevia.Vcl.SysUtils.Unit.DateTimeToStr(select.FieldByName("ADDED").AsDateTime)
                    + " note of " + select.FieldByName("NOTE").AsString.Length + " characters");
                select.Next();
            }
            select.Close();
            tr.Commit();

            try
            {
                TIBDatabase bad = new TIBDatabase(null) { DatabaseName = "/nonexistent/dir/x.fdb" };
                bad.Params.Text = "user_name=SYSDBA";
                bad.Open();
            }
            catch (EIBInterBaseError e)
            {
                Console.WriteLine("refused (" + e.IBErrorCode + "): " + e.Message.Replace("\r\n", " | "));
            }

            db.Close();
            Console.WriteLine("connected: " + db.Connected);
            Thread.Sleep(500);
            Console.WriteLine("monitor traces: " + traces);
            monitor.Enabled = false;
            return 0;
        }
    }
}
