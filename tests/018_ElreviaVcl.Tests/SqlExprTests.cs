/*
 * Tests the SQL connection, query, table, stored procedure, monitor and connection-admin
 * components against a SQLite file through a driver library. The Database fixture is shared by
 * every test in the class. It copies the driver and connection settings files into a temporary
 * folder with their paths rewritten, and points a current-user registry key at those copies. It
 * then creates the schema, the rows and a procedure stored as rows of SYS_PROCEDURES. Each test
 * opens its own connection with Open or Staff, empties LOG again where it writes there, and
 * disconnects at the end. Dispose removes the registry key and the folder.
 */
using System;
using System.IO;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBConnAdmin;
using Elrevia.Vcl.DBXpress;
using Elrevia.Vcl.SqlExpr;
using Microsoft.Win32;
using Elrevia.Delphi.System;
using Xunit;

namespace Elrevia.Vcl.SqlExpr.Tests
{
    /// <summary>
    /// A database file with two tables and a procedure, and copies of the settings files that the registry
    /// setting points the components at (the program's own folder is the test runner's).
    /// </summary>
    public sealed class Database : IDisposable
    {
        /// <summary>
        /// Key under HKEY_CURRENT_USER that holds the paths of the two settings files; Dispose
        /// deletes it with its subtree.
        /// </summary>
        const string Key = @"Software\Elrevia\BDS\dbExpress";
        /// <summary>
        /// A new GUID, formatted without hyphens, gives each fixture its own folder.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "dbx" + Guid.NewGuid().ToString("N"));
        public string File => Path.Combine(Folder, "test.db");
        public string Connections => Path.Combine(Folder, "dbxconnections.ini");
        /// <summary>The tests' folder, where the driver library and the shipped settings files are.</summary>
        public static readonly string Home = Path.GetDirectoryName(typeof(Database).Assembly.Location);
        public static readonly string Library = Path.Combine(Home, "DbxIntf.dll");

        public Database()
        {
            Directory.CreateDirectory(Folder);
            // The Replace only takes effect if the shipped file has exactly
            // "LibraryName=DbxIntf.dll"; then the library name becomes the full path in the tests'
            // folder.
            System.IO.File.WriteAllText(Path.Combine(Folder, "dbxdrivers.ini"), System.IO.File.ReadAllText(Path.Combine(Home, "dbxdrivers.ini")).Replace("LibraryName=DbxIntf.dll", "LibraryName=" + Library));
            // Redirects the shipped connection's Database entry to this fixture's file.
            System.IO.File.WriteAllText(Connections, System.IO.File.ReadAllText(Path.Combine(Home, "dbxconnections.ini")).Replace("Database=example.db", "Database=" + File));
            // The registry values must be written before Open, because the named connection is
            // read from the files they point at.
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Key))
            {
                key.SetValue("Driver Registry File", Path.Combine(Folder, "dbxdrivers.ini"));
                key.SetValue("Connection Registry File", Connections);
            }
            // A zero-length file is an empty SQLite database, so the statements below create its
            // schema from scratch.
            System.IO.File.WriteAllBytes(File, new byte[0]);
            TSQLConnection c = Open();
            // PRICE_OF's body uses ?1 and ?2, matching the positions of its two IN parameters. The
            // OUT parameters NAME and TOTAL, numbered 3 and 4, receive the selected columns.
            foreach (string sql in new[] {
                "CREATE TABLE ITEM (ID INTEGER PRIMARY KEY, NAME VARCHAR(20) NOT NULL, PRICE DOUBLE, MADE DATE, AT TIME, STAMP TIMESTAMP, NOTE TEXT, PIC BLOB)",
                "CREATE UNIQUE INDEX ITEM_NAME ON ITEM (NAME)",
                "CREATE TABLE LOG (TEXT VARCHAR(10))",
                "INSERT INTO ITEM (ID, NAME, PRICE, NOTE) VALUES (1, 'bolt', 0.5, 'small'), (2, 'nut', 0.25, NULL), (3, 'gear', 12, 'large')",
                "INSERT INTO SYS_PROCEDURES VALUES ('PRICE_OF', 'SELECT NAME, PRICE * ?2 FROM ITEM WHERE ID = ?1')",
                "INSERT INTO SYS_PROCEDURE_PARAMS VALUES ('PRICE_OF', 'ID', 1, 'IN', 'INTEGER'), ('PRICE_OF', 'COUNT', 2, 'IN', 'INTEGER'), " +
                "('PRICE_OF', 'NAME', 3, 'OUT', 'VARCHAR(20)'), ('PRICE_OF', 'TOTAL', 4, 'OUT', 'DOUBLE')" })
                c.ExecuteDirect(sql);
            // Disconnects so that no connection is held between tests; each test opens its own.
            c.Connected = false;
        }

        /// <summary>Connects through the named connection of the settings file.</summary>
        public TSQLConnection Open()
        {
            // LoadParamsOnConnect reads the "SQLiteConnection" entry's parameters when connecting,
            // and LoginPrompt false keeps the login dialog from opening.
            var c = new TSQLConnection(null) { ConnectionName = "SQLiteConnection", LoadParamsOnConnect = true, LoginPrompt = false };
            c.Connected = true;
            return c;
        }

        public void Dispose()
        {
            // Passing false means no exception is thrown if the key is already gone.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(Key, false);
            Directory.Delete(Folder, true);
        }
    }

    public class SqlExprTests : IClassFixture<Database>
    {
        readonly Database db;
        public SqlExprTests(Database db) { this.db = db; }

        /// <summary>
        /// Setting SQL.Text parses the :name markers into Params, so they can be filled right after
        /// this returns.
        /// </summary>
        static TSQLQuery Query(TSQLConnection c, string sql)
        {
            var q = new TSQLQuery(null) { SQLConnection = c };
            q.SQL.Text = sql;
            return q;
        }

        [Fact]
        public void ConnectsThroughTheNamedConnectionAndWithParametersInCode()
        {
            TSQLConnection named = db.Open();
            Assert.True(named.Connected);
            // The rewritten path shows that the parameters came from the fixture's copy of the
            // connections file.
            Assert.Equal(db.File, named.Params.get_Values("Database"));
            named.Connected = false;

            // Gives driver, library, vendor library and Database in code, without any named
            // connection.
            var coded = new TSQLConnection(null) { DriverName = "SQLite", LibraryName = Database.Library, VendorLib = "libsqlite3.so.0", LoginPrompt = false };
            coded.Params.set_Values("Database", db.File);
            coded.Connected = true;
            Assert.True(coded.Connected);
            coded.Connected = false;
            coded.Params.set_Values("Database", db.File + ".missing");
            // A missing database file makes connecting fail with EDatabaseError whose message
            // contains the text SSQLServerError, and the connection stays closed.
            var e = Assert.ThrowsAny<EDatabaseError>(() => coded.Connected = true);
            Assert.Contains("SSQLServerError", e.Message);
            Assert.False(coded.Connected);
        }

        [Fact]
        public void QueryWithParametersReadsRowsAndExecSQLCountsThem()
        {
            TSQLConnection c = db.Open();
            // With LIMIT 1, bolt (0.5) and nut (0.25) are read and gear (12) is not. Ordered by
            // ID, the second Next reaches Eof.
            TSQLQuery q = Query(c, "SELECT ID, NAME, PRICE FROM ITEM WHERE PRICE < :LIMIT ORDER BY ID");
            Assert.Equal(1, q.Params.Count);
            q.ParamByName("LIMIT").AsFloat = 1;
            q.Open();
            Assert.Equal(TFieldType.ftString, q.FieldByName("NAME").DataType);
            Assert.Equal(1, q.FieldByName("ID").AsInteger);
            Assert.Equal("bolt", q.FieldByName("NAME").AsString);
            q.Next();
            Assert.Equal(0.25, q.FieldByName("PRICE").AsFloat);
            q.Next();
            Assert.True(q.Eof);
            q.Close();

            // Reassigning SQL.Text rebuilds Params, so T and later OLD exist for the new
            // statements.
            q.SQL.Text = "INSERT INTO LOG (TEXT) VALUES (:T)";
            q.ParamByName("T").AsString = "one";
            // ExecSQL returns the rows affected: 1 for the insert, and 0 for the update, since no
            // TEXT equals "none".
            Assert.Equal(1, q.ExecSQL());
            q.SQL.Text = "UPDATE LOG SET TEXT = :T WHERE TEXT = :OLD";
            q.ParamByName("T").AsString = "two";
            q.ParamByName("OLD").AsString = "none";
            Assert.Equal(0, q.ExecSQL());
            // LOG is emptied because other tests, such as the transaction test, expect to find it
            // empty.
            c.ExecuteDirect("DELETE FROM LOG");
            c.Connected = false;
        }

        /// <summary>
        /// Text past ASCII longer than its VARCHAR(10) in bytes reads back cut on a character boundary, text that fits whole.
        /// </summary>
        [Fact]
        public void TextLongerThanItsFieldInBytesIsCutOnACharacterBoundary()
        {
            TSQLConnection c = db.Open();
            // 'Grünstraße' is 10 characters but 12 UTF-8 bytes. "Grünstra" takes 9 bytes, and
            // adding ß would make 11, so the cut stops before it. 'Łódź' takes 7 bytes and fits.
            c.ExecuteDirect("INSERT INTO LOG (TEXT) VALUES ('Grünstraße'), ('Łódź')");
            var t = new TSQLTable(null) { SQLConnection = c, TableName = "LOG" };
            t.Open();
            Assert.Equal("Grünstra", t.FieldByName("TEXT").AsString);
            t.Next();
            Assert.Equal("Łódź", t.FieldByName("TEXT").AsString);
            t.Close();
            c.ExecuteDirect("DELETE FROM LOG");
            c.Connected = false;
        }

        [Fact]
        public void ExecuteBindsNamedParametersOutsideQuotedTextAndReportsErrors()
        {
            TSQLConnection c = db.Open();
            var ps = new TParams();
            ps.CreateParam(TFieldType.ftString, "T", TParamType.ptInput).AsString = "x:y";
            // ':T' inside quotes is not a parameter, so only the first :T is bound. The value x:y
            // is stored with its colon, and the quoted ':T' <> '' holds, so one row is inserted.
            Assert.Equal(1, c.Execute("INSERT INTO LOG (TEXT) SELECT :T WHERE ':T' <> ''", ps));
            TSQLQuery q = Query(c, "SELECT TEXT FROM LOG");
            q.Open();
            Assert.Equal("x:y", q.FieldByName("TEXT").AsString);
            q.Close();
            q.SQL.Text = "SELECT * FROM MISSING";
            // A failed Open leaves the query inactive.
            Assert.ThrowsAny<EDatabaseError>(() => q.Open());
            Assert.False(q.Active);
            c.ExecuteDirect("DELETE FROM LOG");
            c.Connected = false;
        }

        [Fact]
        public void DatesTimesTimeStampsMemosAndBlobsTravelBothWays()
        {
            TSQLConnection c = db.Open();
            TSQLQuery q = Query(c, "UPDATE ITEM SET MADE = :D, AT = :T, STAMP = :S, PIC = :P WHERE ID = 3");
            q.ParamByName("D").AsDate = TDateTime.FromDateTime(new DateTime(2024, 2, 29));
            // Day 1899-12-30 is TDateTime's zero, so the parameter carries only a time of day.
            q.ParamByName("T").AsTime = TDateTime.FromDateTime(new DateTime(1899, 12, 30, 13, 45, 10));
            q.ParamByName("S").AsDateTime = TDateTime.FromDateTime(new DateTime(2001, 12, 31, 23, 59, 58));
            q.ParamByName("P").AsBlob = "gear\u0001bytes";
            Assert.Equal(1, q.ExecSQL());
            q.SQL.Text = "SELECT MADE, AT, STAMP, NOTE, PIC FROM ITEM WHERE ID = 3";
            q.Open();
            Assert.Equal(new DateTime(2024, 2, 29), q.FieldByName("MADE").AsDateTime.ToDateTime());
            // Only the time of day is compared, since the date part read back from a TIME column
            // is not checked.
            Assert.Equal("13:45:10", q.FieldByName("AT").AsDateTime.ToDateTime().ToString("HH:mm:ss"));
            Assert.Equal(new DateTime(2001, 12, 31, 23, 59, 58), q.FieldByName("STAMP").AsDateTime.ToDateTime());
            // TEXT columns read as ftMemo and BLOB columns as ftBlob.
            Assert.Equal(TFieldType.ftMemo, q.FieldByName("NOTE").DataType);
            Assert.Equal("large", q.FieldByName("NOTE").AsString);
            Assert.Equal(TFieldType.ftBlob, q.FieldByName("PIC").DataType);
            Assert.Equal("gear\u0001bytes", q.FieldByName("PIC").AsString);
            q.Close();
            c.Connected = false;
        }

        [Fact]
        public void BinaryParameterKeepsItsBytesAndMemoReadsAsWritten()
        {
            TSQLConnection c = db.Open();
            TSQLQuery q = Query(c, "UPDATE ITEM SET PIC = :P, NOTE = :N WHERE ID = 2");
            // Each \x escape is one character up to U+00FF. The saved stream shows each character
            // stored as a single byte, and " A" ends as 20-41.
            q.ParamByName("P").AsBlob = "\x01\x02\x03\xFF\x80 A";
            q.ParamByName("N").AsMemo = new string('m', 3000);
            Assert.Equal(1, q.ExecSQL());
            q.SQL.Text = "SELECT PIC, NOTE FROM ITEM WHERE ID = 2";
            q.Open();
            var s = new TMemoryStream();
            ((TBlobField)q.FieldByName("PIC")).SaveToStream(s);
            Assert.Equal("01-02-03-FF-80-20-41", BitConverter.ToString(s.Memory, 0, (int)s.Size));
            Assert.Equal(new string('m', 3000), q.FieldByName("NOTE").AsString);
            q.Close();
            q.SQL.Text = "UPDATE ITEM SET NOTE = :N WHERE ID = 2";
            q.ParamByName("N").AsMemo = "short";
            Assert.Equal(1, q.ExecSQL());
            // A TSQLDataSet given CommandText reads the same row that the query updated.
            var d = new TSQLDataSet(null) { SQLConnection = c, CommandText = "SELECT NOTE FROM ITEM WHERE ID = 2" };
            d.Open();
            Assert.Equal("short", d.FieldByName("NOTE").AsString);
            d.Close();
            c.Connected = false;
        }

        [Fact]
        public void BlobParametersFromAStreamOrABufferKeepTheirBytesAndAFormattedMemoItsText()
        {
            TSQLConnection c = db.Open();
            // The picture holds byte runs that are not valid UTF-8 (C3 28, and a cut-off E2 82),
            // so any text decoding of the blob would change them.
            byte[] picture = { 0x00, 0x7F, 0x80, 0xFF, 0xC3, 0x28, 0xE2, 0x82 }, text = System.Text.Encoding.UTF8.GetBytes("Grünstraße Ελλάδα");
            var stream = new TMemoryStream();
            stream.Write(picture, picture.Length);
            TSQLQuery q = Query(c, "UPDATE ITEM SET PIC = :P, NOTE = :N WHERE ID = 1");
            q.ParamByName("P").LoadFromStream(stream, TBlobType.ftBlob);
            // Each parameter is loaded from its own stream.
            stream = new TMemoryStream();
            stream.Write(text, text.Length);
            q.ParamByName("N").LoadFromStream(stream, TBlobType.ftFmtMemo);
            Assert.Equal(1, q.ExecSQL());
            // SQLite's HEX returns the stored bytes in uppercase hex, so the check does not depend
            // on how the field decodes them.
            TSQLQuery check = Query(c, "SELECT HEX(PIC), NOTE FROM ITEM WHERE ID = 1");
            check.Open();
            Assert.Equal("007F80FFC328E282", check.Fields[0].AsString);
            Assert.Equal("Grünstraße Ελλάδα", check.Fields[1].AsString);
            check.Close();
            Array.Reverse(picture);
            // SetBlobData replaces P's bytes with the reversed array; N keeps its earlier text
            // when the statement runs again.
            q.ParamByName("P").SetBlobData(picture, picture.Length);
            Assert.Equal(1, q.ExecSQL());
            check.Open();
            Assert.Equal("82E228C3FF807F00", check.Fields[0].AsString);
            check.Close();
            c.Connected = false;
        }

        [Fact]
        public void TableReadsInIndexOrderAndLocates()
        {
            TSQLConnection c = db.Open();
            // IndexName ITEM_NAME makes the table read in NAME order.
            var t = new TSQLTable(null) { SQLConnection = c, TableName = "ITEM", IndexName = "ITEM_NAME" };
            t.Open();
            var names = new TStringList();
            for (; !t.Eof; t.Next()) names.Add(t.FieldByName("NAME").AsString);
            Assert.Equal("bolt,gear,nut", names.CommaText);
            Assert.Equal(3, t.RecordCount);
            // A case-insensitive partial key makes "GE" match gear, whose ID is 3.
            Assert.True(t.Locate("NAME", "GE", TLocateOptions.loCaseInsensitive | TLocateOptions.loPartialKey));
            Assert.Equal(3, t.FieldByName("ID").AsInteger);
            // With no options the match must be exact and case-sensitive, and no row is named
            // washer.
            Assert.False(t.Locate("NAME", "washer", 0));
            t.Close();
            c.Connected = false;
        }

        [Fact]
        public void StoredProcedureFillsItsOutputParameters()
        {
            TSQLConnection c = db.Open();
            var p = new TSQLStoredProc(null) { SQLConnection = c, StoredProcName = "PRICE_OF" };
            // Setting StoredProcName loads the four SYS_PROCEDURE_PARAMS rows, and OUT maps to
            // ptOutput.
            Assert.Equal(4, p.Params.Count);
            Assert.Equal(TParamType.ptOutput, p.ParamByName("TOTAL").ParamType);
            p.ParamByName("ID").AsInteger = 3;
            p.ParamByName("COUNT").AsInteger = 4;
            // Runs the body with ?1 = 3 and ?2 = 4. Gear's price is 12, so TOTAL is 12 × 4 = 48,
            // and NAME is gear.
            p.ExecProc();
            Assert.Equal("gear", p.ParamByName("NAME").AsString);
            Assert.Equal(48.0, p.ParamByName("TOTAL").AsFloat);
            c.Connected = false;
        }

        [Fact]
        public void MetadataNamesTablesFieldsIndexesAndProcedures()
        {
            TSQLConnection c = db.Open();
            var list = new TStringList();
            // false leaves out system tables; true includes SYS_PROCEDURES.
            c.GetTableNames(list, false);
            Assert.Equal("ITEM,LOG", list.CommaText);
            c.GetTableNames(list, true);
            Assert.Contains("SYS_PROCEDURES", list.CommaText);
            c.GetFieldNames("ITEM", list);
            Assert.Equal("ID,NAME,PRICE,MADE,AT,STAMP,NOTE,PIC", list.CommaText);
            c.GetIndexNames("ITEM", list);
            // PK_ITEM is the name reported for the primary key's index.
            Assert.Equal("ITEM_NAME,PK_ITEM", list.CommaText);
            c.GetProcedureNames(list);
            Assert.Equal("PRICE_OF", list.CommaText);
            var t = new TSQLTable(null) { SQLConnection = c, TableName = "ITEM" };
            // Works on a table that was never opened, using only its connection and TableName.
            Assert.Equal(2, t.GetKeyFieldNames(list));
            Assert.Equal("NAME,ID", list.CommaText);
            c.Connected = false;
        }

        [Fact]
        public void TransactionsCommitAndRollBack()
        {
            TSQLConnection c = db.Open();
            // The same descriptor serves both transactions. After the commit nothing is open, so a
            // second Commit throws.
            var desc = new TTransactionDesc { TransactionID = 1 };
            c.StartTransaction(desc);
            Assert.True(c.InTransaction);
            c.ExecuteDirect("INSERT INTO LOG VALUES ('gone')");
            c.Rollback(desc);
            c.StartTransaction(desc);
            c.ExecuteDirect("INSERT INTO LOG VALUES ('kept')");
            c.Commit(desc);
            Assert.False(c.InTransaction);
            Assert.Throws<EDatabaseError>(() => c.Commit(desc));
            // Only the committed row remains; the rolled-back 'gone' is absent.
            TSQLQuery q = Query(c, "SELECT TEXT FROM LOG");
            q.Open();
            Assert.Equal("kept", q.FieldByName("TEXT").AsString);
            q.Next();
            Assert.True(q.Eof);
            q.Close();
            c.ExecuteDirect("DELETE FROM LOG");
            c.Connected = false;
        }

        [Fact]
        public void MonitorTracesTheStatementsOfItsConnection()
        {
            TSQLConnection c = db.Open();
            var m = new TSQLMonitor(null) { SQLConnection = c };
            m.Active = true;
            c.ExecuteDirect("DELETE FROM LOG");
            var d = new TTransactionDesc { TransactionID = 1 };
            c.StartTransaction(d);
            c.Rollback(d);
            m.Active = false;
            c.ExecuteDirect("SELECT 1");
            // SELECT 1 runs after the monitor is deactivated, so it is not traced. CommaText
            // quotes the entries that contain spaces.
            Assert.Equal("\"DELETE FROM LOG\",\"BEGIN TRANSACTION\",ROLLBACK", m.get_TraceList().CommaText);
            c.Connected = false;
        }

        [Fact]
        public void MonitorLogsOnlyWhatOnTraceLets()
        {
            TSQLConnection c = db.Open();
            var m = new TSQLMonitor(null) { SQLConnection = c };
            // The handler's log flag decides whether each trace enters TraceList. Here only text
            // starting with DELETE is kept, so SELECT 1 is dropped.
            m.OnTrace += (object sender, ref SQLTRACEDesc desc, ref bool log) => log = desc.pszTrace.StartsWith("DELETE");
            m.Active = true;
            c.ExecuteDirect("SELECT 1");
            c.ExecuteDirect("DELETE FROM LOG");
            m.Active = false;
            Assert.Equal("\"DELETE FROM LOG\"", m.get_TraceList().CommaText);
            c.Connected = false;
        }

        [Fact]
        public void ConnectionAdminListsAndEditsConnections()
        {
            IConnectionAdmin admin = Elrevia.Vcl.DBConnAdmin.Unit.GetConnectionAdmin();
            var list = new TStringList();
            // The count of 1 comes from the fixture's copy of the drivers file, found through the
            // registry.
            Assert.Equal(1, admin.GetDriverNames(list));
            Assert.Equal("SQLite", list[0]);
            admin.AddConnection("Copy", "SQLite");
            admin.GetConnectionParams("Copy", list);
            Assert.Equal("SQLite", list.get_Values("DriverName"));
            // The new connection's parameters carry DriverName but no GetDriverFunc entry.
            Assert.Equal(-1, list.IndexOfName("GetDriverFunc"));
            list.set_Values("Database", db.File);
            admin.ModifyConnection("Copy", list);
            admin.RenameConnection("Copy", "Moved");
            // The driver filter matches "sqlite" against SQLite regardless of case: the shipped
            // connection and Moved, making 2.
            Assert.Equal(2, admin.GetConnectionNames(list, "sqlite"));
            Assert.Equal(0, admin.GetConnectionNames(list, "Other"));
            ((IDisposable)admin).Dispose();

            // Opening "Moved" by name shows the edited Database value is found once the admin is
            // disposed.
            var c = new TSQLConnection(null) { ConnectionName = "Moved", LoadParamsOnConnect = true, LoginPrompt = false };
            c.Connected = true;
            Assert.True(c.Connected);
            c.Connected = false;
            admin = Elrevia.Vcl.DBConnAdmin.Unit.GetConnectionAdmin();
            admin.DeleteConnection("Moved");
            // An empty filter counts every connection; only the shipped one is left.
            Assert.Equal(1, admin.GetConnectionNames(list, ""));
            ((IDisposable)admin).Dispose();
        }

        /// <summary>DEPT (10 yard, 20 shop, 30 none) and EMP (Ann 10, Bob 20, Cid 10), tables of the connection alone.</summary>
        TSQLConnection Staff()
        {
            TSQLConnection c = db.Open();
            // TEMP tables live only on this connection, so other tests and connections never see
            // DEPT or EMP.
            c.ExecuteDirect("CREATE TEMP TABLE DEPT (DEPTNO INTEGER PRIMARY KEY, DNAME VARCHAR(10))");
            c.ExecuteDirect("CREATE TEMP TABLE EMP (EMPNO INTEGER PRIMARY KEY, ENAME VARCHAR(10), DEPTNO INTEGER, SAL DOUBLE, BIG BIGINT)");
            c.ExecuteDirect("INSERT INTO DEPT VALUES (10, 'yard'), (20, 'shop'), (30, 'none')");
            // BIG holds values outside the 32-bit range: 5000000000 and -7000000001.
            c.ExecuteDirect("INSERT INTO EMP VALUES (1, 'Ann', 10, 1205.5, 5000000000), (2, 'Bob', 20, 980, -7000000001), (3, 'Cid', 10, 1500, 12)");
            return c;
        }

        [Fact]
        public void CalculatedFieldIsSetByOnCalcFields()
        {
            TSQLConnection c = Staff();
            TSQLQuery q = Query(c, "SELECT EMPNO, ENAME, SAL FROM EMP ORDER BY EMPNO");
            // Fields are declared before Open. TAX is fkCalculated, so it is not read from the
            // result set.
            new TIntegerField(q) { FieldName = "EMPNO", DataSet = q };
            var name = new TStringField(q) { FieldName = "ENAME", Size = 10, DataSet = q };
            var sal = new TFloatField(q) { FieldName = "SAL", DataSet = q };
            var tax = new TFloatField(q) { FieldName = "TAX", FieldKind = TFieldKind.fkCalculated, DataSet = q };
            // Runs for each record: 1205.5 / 10 = 120.55, 980 / 10 = 98, and 1500 / 10 = 150.
            q.OnCalcFields += d => tax.AsFloat = sal.AsFloat / 10;
            q.Open();
            string shown = "";
            for (; !q.Eof; q.Next()) shown += " " + name.AsString + " " + tax.AsString;
            Assert.Equal("Ann 120.55 Bob 98 Cid 150", shown.Trim());
            c.Connected = false;
        }

        [Fact]
        public void DetailTableWithoutIndexFieldNamesTakesTheMasterFieldNames()
        {
            TSQLConnection c = Staff();
            TSQLQuery dept = Query(c, "SELECT DEPTNO FROM DEPT ORDER BY DEPTNO");
            // With no IndexFieldNames, EMP is matched on its own DEPTNO column. Department 30
            // therefore lists no one.
            var emp = new TSQLTable(null) { SQLConnection = c, TableName = "EMP", MasterFields = "DEPTNO", MasterSource = new TDataSource(null) { DataSet = dept } };
            dept.Open();
            emp.Open();
            string shown = "";
            for (; !dept.Eof; dept.Next())
            {
                shown += " " + dept.FieldByName("DEPTNO").AsString + ":";
                // First is called for each master row to restart the detail rows under that
                // department.
                for (emp.First(); !emp.Eof; emp.Next()) shown += " " + emp.FieldByName("ENAME").AsString;
            }
            Assert.Equal("10: Ann Cid 20: Bob 30:", shown.Trim());
            c.Connected = false;
        }

        [Fact]
        public void BigIntReadsAsLargeintWhole()
        {
            TSQLConnection c = Staff();
            TSQLQuery q = Query(c, "SELECT BIG FROM EMP ORDER BY EMPNO");
            q.Open();
            // BIGINT maps to ftLargeint, and the values print whole rather than cut to 32 bits.
            Assert.Equal(TFieldType.ftLargeint, q.Fields[0].DataType);
            string shown = "";
            for (; !q.Eof; q.Next()) shown += " " + q.Fields[0].AsString;
            Assert.Equal("5000000000 -7000000001 12", shown.Trim());
            c.ExecuteDirect("INSERT INTO SYS_PROCEDURES VALUES ('TWICE', 'SELECT ?1 * 2')");
            // TWICE doubles its IN parameter N, bound as ?1, into the OUT parameter R.
            c.ExecuteDirect("INSERT INTO SYS_PROCEDURE_PARAMS VALUES ('TWICE', 'N', 1, 'IN', 'BIGINT'), ('TWICE', 'R', 2, 'OUT', 'BIGINT')");
            var p = new TSQLStoredProc(null) { SQLConnection = c, StoredProcName = "TWICE" };
            p.ParamByName("N").Value = -7000000001L;
            p.ExecProc();
            // -7000000001 × 2 = -14000000002, which needs 64 bits on both the way in and the way
            // out.
            Assert.Equal(-14000000002L, Convert.ToInt64(p.ParamByName("R").Value));
            c.Connected = false;
        }
    }
}
