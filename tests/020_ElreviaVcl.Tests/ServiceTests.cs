/*
 * Drives the service-manager components against the IBFile database: backup and then restore into
 * a new file, server version and header statistics, the error from a refused task, saving
 * connection settings to an INI file and reading them back, and lending connections from a broker.
 * Every service is attached through Attached, started, drained line by line with Output until Eof,
 * and detached. The backup and restore paths are unique for each test instance and are removed in
 * Dispose. File.Delete does not throw when a file was never created.
 */
using System;
using System.IO;
using System.Text;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBServices;
using Elrevia.Vcl.IBConnectionBroker;
using Elrevia.Vcl.IBDatabaseINI;
using Xunit;

namespace Elrevia.Vcl.IB.Tests
{
    public class ServiceTests : IDisposable
    {
        readonly IBFile file = new IBFile();
        /// <summary>
        /// A GUID in the name keeps parallel or repeated runs from sharing a temporary file.
        /// </summary>
        readonly string backup = Path.Combine(Path.GetTempPath(), "ibx-" + Guid.NewGuid().ToString("N") + ".fbk");
        readonly string restored = Path.Combine(Path.GetTempPath(), "ibx-" + Guid.NewGuid().ToString("N") + ".fdb");

        public void Dispose()
        {
            file.Dispose();
            File.Delete(backup);
            File.Delete(restored);
        }

        /// <summary>
        /// The method is generic so callers keep the concrete service type after the credentials
        /// are set and the service is attached.
        /// </summary>
        static T Attached<T>(T service) where T : TIBCustomService
        {
            service.Params.Text = "user_name=SYSDBA\npassword=masterkey";
            service.Attach();
            return service;
        }

        /// <summary>
        /// Reads the service output until Eof. The refused-task test wraps both the start and this
        /// drain in its throw check, since the engine error may come out of either.
        /// </summary>
        static string Output(TIBControlAndQueryService service)
        {
            var sb = new StringBuilder();
            while (!service.Eof) sb.AppendLine(service.GetNextLine());
            return sb.ToString();
        }

        [Fact]
        public void BackupAndRestoreCarryTheRows()
        {
            TIBTransaction tr = file.NewTransaction();
            tr.StartTransaction();
            file.Exec(tr, "INSERT INTO ITEMS (ID, NAME) VALUES (1, 'kept')");
            tr.Commit();
            // The fixture's connection is closed before the services work on the file directly.
            file.Db.Close();

            TIBBackupService b = Attached(new TIBBackupService(null));
            b.DatabaseName = file.Path;
            b.BackupFile.Add(backup);
            b.Verbose = true;
            b.ServiceStart();
            string log = Output(b);
            b.Detach();
            // With Verbose set, the log names the tables it writes, so finding ITEMS shows the
            // table went into the backup.
            Assert.Contains("ITEMS", log);
            Assert.True(File.Exists(backup));

            TIBRestoreService r = Attached(new TIBRestoreService(null));
            r.BackupFile.Add(backup);
            // For restore, DatabaseName is a list of target files, while for backup it is a single
            // path.
            r.DatabaseName.Add(restored);
            r.PageSize = 8192;
            r.ServiceStart();
            Output(r);
            r.Detach();

            // A separate TIBDatabase, not the fixture's, opens the restored copy, so the row read
            // back must have come through backup and restore.
            TIBDatabase db = new TIBDatabase(null) { DatabaseName = restored };
            db.Params.Text = "user_name=SYSDBA";
            db.Open();
            TIBTransaction t2 = new TIBTransaction(null) { DefaultDatabase = db };
            t2.StartTransaction();
            var q = new Elrevia.Vcl.IBSQL.TIBSQL(null) { Database = db, Transaction = t2 };
            q.SQL.Text = "SELECT NAME FROM ITEMS";
            q.ExecQuery();
            Assert.Equal("kept", q.get_Fields(0).AsString);
            q.Close();
            t2.Commit();
            db.Close();
        }

        [Fact]
        public void ServerTellsItsVersionAndStatistics()
        {
            TIBServerProperties p = Attached(new TIBServerProperties(null));
            // Only version data is requested, so only VersionInfo is filled by Fetch.
            p.Options = TPropertyOptions.Version;
            p.Fetch();
            Assert.Contains("Firebird", p.VersionInfo.ServerVersion);
            p.Detach();

            TIBStatisticalService s = Attached(new TIBStatisticalService(null));
            s.DatabaseName = file.Path;
            // Header-page statistics include a page-size line, which the check looks for.
            s.Options = TStatOptions.HeaderPages;
            s.ServiceStart();
            Assert.Contains("Page size", Output(s));
            s.Detach();
        }

        [Fact]
        public void ARefusedTaskEndsInTheEnginesMessage()
        {
            TIBBackupService b = Attached(new TIBBackupService(null));
            b.DatabaseName = "/nonexistent/dir/x.fdb";
            b.BackupFile.Add(backup);
            EIBInterBaseError e = Assert.Throws<EIBInterBaseError>(() => { b.ServiceStart(); Output(b); });
            // The engine's message names the path it could not open.
            Assert.Contains("/nonexistent/dir/x.fdb", e.Message);
            b.Detach();
            // Detaching a service that is already detached is refused on the client side.
            Assert.Throws<EIBClientError>(() => b.Detach());
            // An unknown parameter name makes Attach fail with a client error.
            Assert.Throws<EIBClientError>(() => new TIBBackupService(null) { Params = { Text = "no_such=1" } }.Attach());
        }
    
        [Fact]
        public void IniSettingsConnectADatabase()
        {
            string ini = Path.Combine(Path.GetTempPath(), "ibx-" + Guid.NewGuid().ToString("N") + ".ini");
            try
            {
                // ReadFromDatabase copies these credentials, along with the path, into the
                // settings before SaveToINI writes them.
                file.Db.Params.Text = "user_name=SYSDBA\npassword=masterkey";
                TIBDatabaseINI settings = new TIBDatabaseINI(null) { Database = file.Db, FileName = ini };
                settings.ReadFromDatabase();
                settings.SaveToINI();
                // This second instance has no database, so everything it holds comes from the INI
                // file alone.
                TIBDatabaseINI read = new TIBDatabaseINI(null) { FileName = ini };
                read.ReadFromINI();
                Assert.Equal("SYSDBA", read.Username);
                TIBDatabase db = new TIBDatabase(null);
                read.WriteToDatabase(db);
                // WriteToDatabase fills the empty TIBDatabase with the stored path, which is then
                // enough to open it.
                Assert.Equal(file.Path, db.DatabaseName);
                db.Open();
                Assert.True(db.TestConnected());
                db.Close();
            }
            finally
            {
                File.Delete(ini);
            }
        }

        [Fact]
        public void BrokerLendsConnectionsUpToItsMaximum()
        {
            var log = new StringBuilder();
            // The broker starts with one connection and may grow to two.
            TIBConnectionBroker broker = new TIBConnectionBroker(null) { DatabaseName = file.Path, InitConnections = 1, MaxConnections = 2 };
            broker.Params.Text = "user_name=SYSDBA";
            broker.OnLog = (s, m) => log.AppendLine(m);
            broker.Init();
            TIBDatabase a = broker.GetConnection(), b = broker.GetConnection();
            Assert.NotSame(a, b);
            // With both connections lent, none is left available.
            Assert.Equal(0, broker.AvailableConnections);
            // A third request beyond MaxConnections fails rather than opening another connection.
            Assert.Throws<EIBClientError>(() => broker.GetConnection());
            broker.ReleaseConnection(a);
            // The released connection is lent again as the same object, not a new one.
            Assert.Same(a, broker.GetConnection());
            broker.Close();
            // Closing the broker also disconnects a connection that is still lent out.
            Assert.False(a.Connected);
            // The log counts lent connections, so the second lend is reported as number 2.
            Assert.Contains("Lent connection 2", log.ToString());
        }
    }
}
