// Tests of the provider's default resolver: the changes of a client dataset applied as SQL statements through a
// dbExpress query (018) or a BDE query (016) on a database file.
using System;
using System.IO;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Provider;
using Elrevia.Vcl.SqlExpr;
using Xunit;

namespace Elrevia.Vcl.DBClient.Tests
{
    [Collection("client datasets")]
    public class SqlResolverTests
    {
        /// <summary>
        /// Runs the static initializer of the MidasLib unit before any test of this class touches a
        /// client dataset. A type initializer runs at most once, so a second call elsewhere does no
        /// harm.
        /// </summary>
        static SqlResolverTests() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidasLib.Unit).TypeHandle);

        /// <summary>A new database file with the GOODS table and its rows, connected through the dbExpress driver.</summary>
        static TSQLConnection Goods(string rows) => Database("CREATE TABLE GOODS (ID INTEGER PRIMARY KEY, NAME VARCHAR(20) NOT NULL, PRICE DOUBLE)", "INSERT INTO GOODS VALUES " + rows);

        /// <summary>A new database file made by the statements, connected through the dbExpress driver.</summary>
        static TSQLConnection Database(params string[] statements)
        {
            // A fresh name under the temp folder on every call, 32 hex digits in the "N" format,
            // so no two tests share rows.
            string file = Path.Combine(Path.GetTempPath(), "goods" + Guid.NewGuid().ToString("N") + ".db");
            // The empty file is the database. SQLite opens a zero-byte file as a database with no
            // tables.
            File.WriteAllBytes(file, new byte[0]);
            // DbxIntf.dll is looked up next to the test assembly, wherever the tests are run from.
            string home = Path.GetDirectoryName(typeof(SqlResolverTests).Assembly.Location);
            // LoginPrompt is off so that Connected = true opens without waiting on a login dialog.
            var connection = new TSQLConnection(null) { DriverName = "SQLite", LibraryName = Path.Combine(home, "DbxIntf.dll"), VendorLib = "libsqlite3.so.0", LoginPrompt = false };
            // The Database parameter must be set before the connection opens, since opening is
            // what reads it.
            connection.Params.set_Values("Database", file);
            connection.Connected = true;
            // The statements run in the given order, so a CREATE must come before the INSERT that
            // fills it. ExecuteDirect returns no rows.
            foreach (string sql in statements) connection.ExecuteDirect(sql);
            return connection;
        }

        /// <summary>A BDE database over the file, behind an alias of its own, open.</summary>
        static DBTables.TDatabase BdeDatabase(Owner owner, string file)
        {
            // The first 8 hex digits of a new Guid make the alias and the database name unique
            // within the one session, which every call shares.
            string id = Guid.NewGuid().ToString("N").Substring(0, 8);
            var alias = new TStringList();
            alias.Add("DATABASE NAME=" + file);
            // The alias is registered on the global session with the SQLITE driver, and its one
            // parameter points at the file.
            DBTables.Unit.Session.AddAlias("A" + id, "SQLITE", alias);
            // The database belongs to the owner, so it is freed with the test's other components.
            // Queries reach it through DatabaseName, not through a reference.
            var database = new DBTables.TDatabase(owner) { DatabaseName = "D" + id, AliasName = "A" + id, LoginPrompt = false };
            // It is opened here so that a query naming it can open at once.
            database.Open();
            return database;
        }

        /// <summary>
        /// Returns each row's fields as AsString, joined by single spaces, with ";" after every row
        /// including the last. Rows (pear, 2.75) and (plum, 3) give "pear 2.75;plum 3;". No rows
        /// give "".
        /// </summary>
        static string Rows(TSQLConnection connection, string sql)
        {
            var check = new TSQLQuery(null) { SQLConnection = connection };
            check.SQL.Text = sql;
            check.Open();
            string rows = "";
            // The loop's step part moves to the next row and appends that row's ";". The ";" is
            // therefore written after the row's fields, not before them.
            for (; !check.Eof; check.Next(), rows += ";")
                for (int i = 0; i < check.FieldCount; i++) rows += (i > 0 ? " " : "") + check.Fields[i].AsString;
            check.Close();
            return rows;
        }

        /// <summary>
        /// A modified row, an appended row and a deleted row all go out in one ApplyUpdates, as SQL
        /// statements against GOODS.
        /// </summary>
        [Fact]
        public void ChangesAppliedAsSqlStatements()
        {
            var connection = Goods("(1, 'pear', 2.5), (2, 'apple', 1.5)");
            var owner = new Owner();
            var query = new TSQLQuery(owner) { SQLConnection = connection };
            query.SQL.Text = "SELECT ID, NAME, PRICE FROM GOODS";
            TComponentHelper.SetName(new TDataSetProvider(owner) { DataSet = query }, "GoodsProvider");
            var client = new TClientDataSet(owner) { ProviderName = "GoodsProvider" };
            // Open fetches through the provider. The provider is found by name among the owner's
            // components, which is why it was given "GoodsProvider".
            client.Open();
            Assert.Equal(2, client.RecordCount);
            // No ORDER BY, so the edit goes to whichever row comes first. The final check expects
            // that row to be pear.
            client.Edit();
            client.FieldByName("PRICE").AsFloat = 2.75;
            client.Post();
            // The values follow the field order ID, NAME, PRICE. PRICE 3.0 comes back as "3" in
            // the final check.
            client.AppendRecord(new object[] { 3, "plum", 3.0 });
            client.Locate("NAME", "apple", default(TLocateOptions));
            client.Delete();
            // ApplyUpdates returns the number of failed changes. With 0 as the limit, the first
            // error would stop it, so 0 here means all three statements succeeded.
            Assert.Equal(0, client.ApplyUpdates(0));
            Assert.Equal("pear 2.75;plum 3;", Rows(connection, "SELECT NAME, PRICE FROM GOODS ORDER BY ID"));
        }

        /// <summary>
        /// Films 1 to 3 all cost 6.75. A WHERE clause built from the old price alone would hit
        /// three rows, so each statement must also narrow by FILM_ID.
        /// </summary>
        [Fact]
        public void QueryOverOneTableResolvesByItsKey()
        {
            var connection = Database("CREATE TABLE FILMS (FILM_ID INTEGER PRIMARY KEY, TITLE VARCHAR(20), PRICE DOUBLE)",
                "INSERT INTO FILMS VALUES (1, 'Alien', 6.75), (2, 'Brazil', 6.75), (3, 'Casablanca', 6.75), (4, 'Dune', 5)");
            // The same edit and delete are run once per update mode, on fresh components over the
            // one connection. The second pass sees the first pass's changes.
            var modes = new[] { TUpdateMode.upWhereKeyOnly, TUpdateMode.upWhereChanged };
            for (int i = 0; i < modes.Length; i++)
            {
                var owner = new Owner();
                // GetMetadata lets the query read the table's key, which upWhereKeyOnly needs to
                // build its WHERE clause.
                var query = new TSQLQuery(owner) { SQLConnection = connection, GetMetadata = true };
                // The statement uses alias F and breaks the line before ORDER BY. Updates are
                // still expected to reach FILMS.
                query.SQL.Text = "SELECT FILM_ID, TITLE, PRICE FROM FILMS F\nORDER BY FILM_ID";
                TComponentHelper.SetName(new TDataSetProvider(owner) { DataSet = query, UpdateMode = modes[i] }, "FilmsProvider");
                var client = new TClientDataSet(owner) { ProviderName = "FilmsProvider" };
                client.Open();
                // RecNo counts from 1. Pass 0 reprices film 1 and deletes film 4, the last. Pass 1
                // sees films 1 to 3, reprices film 2 and deletes film 3.
                client.RecNo = i + 1;
                client.Edit();
                client.FieldByName("PRICE").AsFloat = 7.5;
                client.Post();
                client.Last();
                client.Delete();
                Assert.Equal(0, client.ApplyUpdates(0));
            }
            // The trace above leaves films 1 and 2, both priced 7.5.
            Assert.Equal("1 7.5;2 7.5;", Rows(connection, "SELECT FILM_ID, PRICE FROM FILMS ORDER BY FILM_ID"));
        }

        /// <summary>A detail query linked to its master query by its parameter: served nested, its changes applied.</summary>
        [Fact]
        public void DetailQueryIsServedNestedAndItsChangesApplied()
        {
            // Film 1 has shows 1 and 2 and film 2 has show 3, so each film has shows to read and
            // to change.
            var connection = Database("CREATE TABLE FILMS (FILM_ID INTEGER PRIMARY KEY, TITLE VARCHAR(20))",
                "CREATE TABLE SHOWS (SHOW_ID INTEGER PRIMARY KEY, FILM_ID INTEGER, HALL VARCHAR(10))",
                "INSERT INTO FILMS VALUES (1, 'Alien'), (2, 'Brazil')", "INSERT INTO SHOWS VALUES (1, 1, 'red'), (2, 1, 'blue'), (3, 2, 'green')");
            var owner = new Owner();
            var films = new TSQLQuery(owner) { SQLConnection = connection };
            films.SQL.Text = "SELECT FILM_ID, TITLE FROM FILMS ORDER BY FILM_ID";
            // The DataSource link fills :FILM_ID from the current films row, so the shows query
            // follows the master record.
            var shows = new TSQLQuery(owner) { SQLConnection = connection, DataSource = new TDataSource(owner) { DataSet = films } };
            shows.SQL.Text = "SELECT SHOW_ID, HALL, FILM_ID FROM SHOWS WHERE FILM_ID = :FILM_ID ORDER BY SHOW_ID";
            // The nested dataset field on the client takes this name, as FieldByName("SHOWS")
            // relies on.
            TComponentHelper.SetName(shows, "SHOWS");
            // Only films has a provider. Its shows travel inside each films record, not through a
            // second provider.
            TComponentHelper.SetName(new TDataSetProvider(owner) { DataSet = films }, "FilmsProvider");
            var client = new TClientDataSet(owner) { ProviderName = "FilmsProvider" };
            client.Open();
            TDataSet clientShows = ((TDataSetField)client.FieldByName("SHOWS")).NestedDataSet;
            // The client starts on film 1, which has two shows.
            Assert.Equal(2, clientShows.RecordCount);
            clientShows.Edit();
            clientShows.FieldByName("HALL").AsString = "gold";
            clientShows.Post();
            // Moving the master to film 2 switches the nested view to film 2's only show, green.
            client.Next();
            Assert.Equal("green", clientShows.FieldByName("HALL").AsString);
            // Only SHOW_ID and HALL are given. The final check expects FILM_ID 2 on show 4, the
            // key of the current master record.
            clientShows.AppendRecord(new object[] { 4, "pink" });
            client.Edit();
            client.FieldByName("TITLE").AsString = "Brasil";
            client.Post();
            // One ApplyUpdates on the master applies its title edit together with the nested edit
            // and insert.
            Assert.Equal(0, client.ApplyUpdates(0));
            // Show 1 became gold and film 2 was renamed Brasil. Show 4 joins film 2, and show 2 is
            // unchanged.
            Assert.Equal("1 1 gold Alien;2 1 blue Alien;3 2 green Brasil;4 2 pink Brasil;",
                Rows(connection, "SELECT SHOW_ID, S.FILM_ID, HALL, TITLE FROM SHOWS S JOIN FILMS F ON F.FILM_ID = S.FILM_ID ORDER BY SHOW_ID"));
        }

        [Fact]
        public void AMemoIsNeverComparedInTheWhereClause()
        {
            var connection = Goods("(1, 'pear', 2.5), (2, 'apple', 1.5)");
            // CARE is TEXT, so the client reads it as a memo. Row 1 gets text and row 2 stays
            // NULL, so both a filled and an empty memo are covered.
            connection.ExecuteDirect("ALTER TABLE GOODS ADD CARE TEXT");
            connection.ExecuteDirect("UPDATE GOODS SET CARE = 'dry soil please' WHERE ID = 1");
            var owner = new Owner();
            var query = new TSQLQuery(owner) { SQLConnection = connection };
            query.SQL.Text = "SELECT ID, NAME, PRICE, CARE FROM GOODS";
            TComponentHelper.SetName(new TDataSetProvider(owner) { DataSet = query }, "GoodsProvider");
            var client = new TClientDataSet(owner) { ProviderName = "GoodsProvider" };
            client.Open();
            client.Edit();
            client.FieldByName("PRICE").AsFloat = 2.75;
            client.Post();
            client.Next();
            client.Edit();
            client.FieldByName("PRICE").AsFloat = 1.25;
            client.Post();
            // A limit of -1 lets every change be tried whatever fails, so the sum below is the
            // only proof that both rows changed.
            Assert.Equal(0, client.ApplyUpdates(-1));
            var check = new TSQLQuery(null) { SQLConnection = connection };
            check.SQL.Text = "SELECT SUM(PRICE) FROM GOODS";
            check.Open();
            // 2.75 + 1.25 = 4.0 holds only if both updates hit their rows, the one with memo text
            // and the one with NULL.
            Assert.Equal(4.0, check.Fields[0].AsFloat);
        }

        [Fact]
        public void ParametersGoToTheProvidersQuery()
        {
            var connection = Goods("(1, 'pear', 2.5), (2, 'apple', 1.5), (3, 'melon', 12)");
            var owner = new Owner();
            var query = new TSQLQuery(owner) { SQLConnection = connection };
            query.SQL.Text = "SELECT ID, NAME, PRICE FROM GOODS WHERE PRICE >= :MINIMUM";
            TComponentHelper.SetName(new TDataSetProvider(owner) { DataSet = query }, "GoodsProvider");
            var client = new TClientDataSet(owner) { ProviderName = "GoodsProvider" };
            // FetchParams asks the provider for its query's parameters before any data is fetched,
            // so the client can set MINIMUM first.
            client.FetchParams();
            Assert.Equal("MINIMUM", client.Params[0].Name);
            client.Params[0].AsFloat = 2;
            client.Open();
            // With a minimum of 2, pear (2.5) and melon (12) are served and apple (1.5) is not.
            Assert.Equal(2, client.RecordCount);
        }

        /// <summary>A picture with bytes that are no UTF-8, served to a client and applied back, over a dbExpress query and a BDE query of one file.</summary>
        [Fact]
        public void APictureKeepsItsBytesThroughTheProviderBothWays()
        {
            // Only row 1 holds the bytes. Rows 2 and 3 are NULL, and each pass of the loop writes
            // one of them.
            var connection = Database("CREATE TABLE PICS (ID INTEGER PRIMARY KEY, PIC BLOB)", "INSERT INTO PICS VALUES (1, X'007F80FFC328E282'), (2, NULL), (3, NULL)");
            var owner = new Owner();
            // The BDE database opens the very file the dbExpress connection made, so both queries
            // see the same rows.
            var database = BdeDatabase(owner, connection.Params.get_Values("Database"));
            var dbx = new TSQLQuery(owner) { SQLConnection = connection };
            dbx.SQL.Text = "SELECT ID, PIC FROM PICS";
            var bde = new DBTables.TQuery(owner) { DatabaseName = database.DatabaseName };
            // Both sources run the same SELECT, so only the access path differs between the two
            // passes.
            bde.SQL.Text = dbx.SQL.Text;
            var sources = new TDataSet[] { dbx, bde };
            for (int i = 0; i < sources.Length; i++)
            {
                // Each provider needs its own name because both belong to one owner. The client
                // finds each by that name.
                TComponentHelper.SetName(new TDataSetProvider(owner) { DataSet = sources[i] }, "PicsProvider" + i);
                var client = new TClientDataSet(owner) { ProviderName = "PicsProvider" + i };
                client.Open();
                string picture = client.FieldByName("PIC").AsString;
                // Each byte comes back as one character of the same code, in the same order, with
                // none dropped or replaced.
                Assert.Equal("\0\u007F\u0080\u00FF\u00C3(\u00E2\u0082", picture);
                // Pass 0 (dbExpress) writes row 2 and pass 1 (BDE) writes row 3.
                client.RecNo = i + 2;
                client.Edit();
                client.FieldByName("PIC").AsString = picture;
                client.Post();
                Assert.Equal(0, client.ApplyUpdates(0));
            }
            // HEX gives uppercase digits without separators. All three rows must match the bytes
            // of the literal.
            Assert.Equal("1 007F80FFC328E282;2 007F80FFC328E282;3 007F80FFC328E282;", Rows(connection, "SELECT ID, HEX(PIC) FROM PICS ORDER BY ID"));
        }

        [Fact]
        public void BdeQueryChangesAppliedThroughSql()
        {
            var owner = new Owner();
            // The file does not exist before the alias points at it, and the statements below
            // create the table through the BDE database.
            var database = BdeDatabase(owner, Path.Combine(Path.GetTempPath(), "garden" + Guid.NewGuid().ToString("N") + ".db"));
            database.Execute("CREATE TABLE PLANTS (ID INTEGER PRIMARY KEY, NAME VARCHAR(20) NOT NULL)", null, false, IntPtr.Zero);
            database.Execute("INSERT INTO PLANTS VALUES (1, 'fern'), (2, 'moss')", null, false, IntPtr.Zero);
            var query = new DBTables.TQuery(owner) { DatabaseName = database.DatabaseName };
            query.SQL.Text = "SELECT ID, NAME FROM PLANTS";
            TComponentHelper.SetName(new TDataSetProvider(owner) { DataSet = query }, "PlantsProvider");
            var client = new TClientDataSet(owner) { ProviderName = "PlantsProvider" };
            client.Open();
            client.Edit();
            client.FieldByName("NAME").AsString = "ivy";
            client.Post();
            client.AppendRecord(new object[] { 3, "rose" });
            client.Locate("NAME", "moss", default(TLocateOptions));
            client.Delete();
            // The edit, the append and the delete of moss all go to PLANTS in one apply.
            Assert.Equal(0, client.ApplyUpdates(0));
            // The provider's query is reused for the check with an ordered SELECT.
            query.SQL.Text = "SELECT ID, NAME FROM PLANTS ORDER BY ID";
            query.Open();
            string rows = "";
            for (; !query.Eof; query.Next()) rows += query.FieldByName("ID").AsString + " " + query.FieldByName("NAME").AsString + ";";
            Assert.Equal("1 ivy;3 rose;", rows);
            // The query itself cannot be edited, so the changes could have reached PLANTS only as
            // statements built by the provider.
            Assert.False(query.CanModify);
        }

        /// <summary>Grünstraße set in a client's 10-byte field of a BDE table reaches the database cut on a character boundary, as Grünstra, never a broken character.</summary>
        [Fact]
        public void TextLongerThanItsFieldIsAppliedCutOnACharacterBoundary()
        {
            var owner = new Owner();
            var database = BdeDatabase(owner, Path.Combine(Path.GetTempPath(), "streets" + Guid.NewGuid().ToString("N") + ".db"));
            database.Execute("CREATE TABLE STREETS (ID INTEGER PRIMARY KEY, STREET VARCHAR(10))", null, false, IntPtr.Zero);
            database.Execute("INSERT INTO STREETS VALUES (1, 'Ring')", null, false, IntPtr.Zero);
            // The provider here serves a TTable, not a query.
            TComponentHelper.SetName(new TDataSetProvider(owner) { DataSet = new DBTables.TTable(owner) { DatabaseName = database.DatabaseName, TableName = "STREETS" } }, "StreetsProvider");
            var client = new TClientDataSet(owner) { ProviderName = "StreetsProvider" };
            client.Open();
            client.Edit();
            // Grünstraße is 12 bytes in UTF-8, since ü and ß take two bytes each. The first eight
            // characters, Grünstra, take 9 bytes, and adding ß would make 11, which is past 10.
            client.FieldByName("STREET").AsString = "Grünstraße";
            client.Post();
            // The cut already happens on the client at Post, before anything is applied.
            Assert.Equal("Grünstra", client.FieldByName("STREET").AsString);
            Assert.Equal(0, client.ApplyUpdates(0));
            var query = new DBTables.TQuery(owner) { DatabaseName = database.DatabaseName };
            query.SQL.Text = "SELECT HEX(STREET) FROM STREETS";
            query.Open();
            // BitConverter.ToString separates bytes with dashes. Removing them gives the same form
            // as SQLite's HEX.
            Assert.Equal(BitConverter.ToString(System.Text.Encoding.UTF8.GetBytes("Grünstra")).Replace("-", ""), query.Fields[0].AsString);
        }

        /// <summary>The garden shop's plants, connected through the dbExpress driver.</summary>
        static TSQLConnection Garden() => Database("CREATE TABLE PLANT (ID INTEGER PRIMARY KEY, NAME VARCHAR(20), QTY INTEGER, PRICE DOUBLE)",
            "INSERT INTO PLANT VALUES (1, 'fern', 3, 2.5), (2, 'ivy', 5, 1.0), (3, 'moss', 1, 9.0)");

        /// <summary>A served client with persistent fields, TOTAL internal calculated: it opens, sorts by TOTAL and applies an edit.</summary>
        [Fact]
        public void AServedClientWithAPersistentInternalCalculatedFieldOpens()
        {
            // Quantity times price gives fern 3 × 2.5 = 7.5, ivy 5 × 1 = 5 and moss 1 × 9 = 9.
            var connection = Garden();
            var owner = new Owner();
            var query = new TSQLQuery(owner) { SQLConnection = connection };
            query.SQL.Text = "SELECT ID, NAME, QTY, PRICE FROM PLANT";
            TComponentHelper.SetName(new TDataSetProvider(owner) { DataSet = query }, "PlantProvider");
            var client = new TClientDataSet(owner) { ProviderName = "PlantProvider" };
            // Fields are created on the client before Open, so the client uses these instead of
            // making its own. TOTAL is not a column of the served data.
            new TIntegerField(owner) { FieldName = "ID", DataSet = client };
            new TStringField(owner) { FieldName = "NAME", Size = 20, DataSet = client };
            var qty = new TIntegerField(owner) { FieldName = "QTY", DataSet = client };
            var price = new TFloatField(owner) { FieldName = "PRICE", DataSet = client };
            var total = new TFloatField(owner) { FieldName = "TOTAL", FieldKind = TFieldKind.fkInternalCalc, DataSet = client };
            // The handler fills TOTAL only in the dsInternalCalc state. An internal calculated
            // value is kept in the record, which lets the index below sort on it.
            client.OnCalcFields += d => { if (d.State == TDataSetState.dsInternalCalc) total.AsFloat = qty.AsInteger * price.AsFloat; };
            client.Open();
            // The sort is set after Open, once the totals exist: ivy 5, then fern 7.5, then moss
            // 9.
            client.IndexFieldNames = "TOTAL";
            string rows = "";
            for (client.First(); !client.Eof; client.Next()) rows += client.FieldByName("NAME").AsString + "/" + total.AsString + " ";
            Assert.Equal("ivy/5 fern/7.5 moss/9 ", rows);
            // After sorting, First is ivy, so ivy's quantity becomes 6.
            client.First();
            client.Edit();
            qty.AsInteger = 6;
            client.Post();
            // The apply sends the QTY change only. TOTAL has no column in PLANT.
            Assert.Equal(0, client.ApplyUpdates(0));
            Assert.Equal("fern 3;ivy 6;moss 1;", Rows(connection, "SELECT NAME, QTY FROM PLANT ORDER BY ID"));
        }

        /// <summary>The source's ID flagged hidden is no field of the client, and an edit still applies by it.</summary>
        [Fact]
        public void AHiddenKeyIsLeftOutOfTheClientAndStillFindsTheRecord()
        {
            var connection = Garden();
            var owner = new Owner();
            var query = new TSQLQuery(owner) { SQLConnection = connection };
            query.SQL.Text = "SELECT ID, NAME, QTY, PRICE FROM PLANT";
            // The flags are set on the source's own persistent field. pfHidden keeps ID out of the
            // client, while pfInKey and pfInWhere still put it in the WHERE clause.
            new TIntegerField(owner) { FieldName = "ID", DataSet = query, ProviderFlags = TProviderFlags.pfInKey | TProviderFlags.pfInWhere | TProviderFlags.pfHidden };
            new TStringField(owner) { FieldName = "NAME", Size = 20, DataSet = query };
            new TIntegerField(owner) { FieldName = "QTY", DataSet = query };
            new TFloatField(owner) { FieldName = "PRICE", DataSet = query };
            // upWhereKeyOnly makes the WHERE clause hold only the key, the hidden ID.
            TComponentHelper.SetName(new TDataSetProvider(owner) { DataSet = query, UpdateMode = TUpdateMode.upWhereKeyOnly }, "PlantProvider");
            var client = new TClientDataSet(owner) { ProviderName = "PlantProvider" };
            client.Open();
            // FindField returns null rather than raising, so this checks that ID is absent.
            Assert.Null(client.FindField("ID"));
            client.Locate("NAME", "moss", default(TLocateOptions));
            client.Edit();
            client.FieldByName("QTY").AsInteger = 7;
            client.Post();
            Assert.Equal(0, client.ApplyUpdates(0));
            // Only moss changed, found by an ID the client never showed.
            Assert.Equal("fern 3;ivy 5;moss 7;", Rows(connection, "SELECT NAME, QTY FROM PLANT ORDER BY ID"));
        }
    }
}
