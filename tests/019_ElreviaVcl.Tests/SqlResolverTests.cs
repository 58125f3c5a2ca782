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
        static SqlResolverTests() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidasLib.Unit).TypeHandle);

        /// <summary>A new database file with the GOODS table and its rows, connected through the dbExpress driver.</summary>
        static TSQLConnection Goods(string rows)
        {
            string file = Path.Combine(Path.GetTempPath(), "goods" + Guid.NewGuid().ToString("N") + ".db");
            File.WriteAllBytes(file, new byte[0]);
            string home = Path.GetDirectoryName(typeof(SqlResolverTests).Assembly.Location);
            var connection = new TSQLConnection(null) { DriverName = "SQLite", LibraryName = Path.Combine(home, "DbxIntf.dll"), VendorLib = "libsqlite3.so.0", LoginPrompt = false };
            connection.Params.set_Values("Database", file);
            connection.Connected = true;
            connection.ExecuteDirect("CREATE TABLE GOODS (ID INTEGER PRIMARY KEY, NAME VARCHAR(20) NOT NULL, PRICE DOUBLE)");
            connection.ExecuteDirect("INSERT INTO GOODS VALUES " + rows);
            return connection;
        }

        [Fact]
        public void ChangesAppliedAsSqlStatements()
        {
            var connection = Goods("(1, 'pear', 2.5), (2, 'apple', 1.5)");
            var owner = new Owner();
            var query = new TSQLQuery(owner) { SQLConnection = connection };
            query.SQL.Text = "SELECT ID, NAME, PRICE FROM GOODS";
            TComponentHelper.SetName(new TDataSetProvider(owner) { DataSet = query }, "GoodsProvider");
            var client = new TClientDataSet(owner) { ProviderName = "GoodsProvider" };
            client.Open();
            Assert.Equal(2, client.RecordCount);
            client.Edit();
            client.FieldByName("PRICE").AsFloat = 2.75;
            client.Post();
            client.AppendRecord(new object[] { 3, "plum", 3.0 });
            client.Locate("NAME", "apple", default(TLocateOptions));
            client.Delete();
            Assert.Equal(0, client.ApplyUpdates(0));
            var check = new TSQLQuery(null) { SQLConnection = connection };
            check.SQL.Text = "SELECT NAME, PRICE FROM GOODS ORDER BY ID";
            check.Open();
            string rows = "";
            while (!check.Eof) { rows += check.FieldByName("NAME").AsString + " " + check.FieldByName("PRICE").AsFloat + ";"; check.Next(); }
            Assert.Equal("pear 2.75;plum 3;", rows);
        }

        [Fact]
        public void AMemoIsNeverComparedInTheWhereClause()
        {
            var connection = Goods("(1, 'pear', 2.5), (2, 'apple', 1.5)");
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
            Assert.Equal(0, client.ApplyUpdates(-1));
            var check = new TSQLQuery(null) { SQLConnection = connection };
            check.SQL.Text = "SELECT SUM(PRICE) FROM GOODS";
            check.Open();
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
            client.FetchParams();
            Assert.Equal("MINIMUM", client.Params[0].Name);
            client.Params[0].AsFloat = 2;
            client.Open();
            Assert.Equal(2, client.RecordCount);
        }

        [Fact]
        public void BdeQueryChangesAppliedThroughSql()
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 8);
            var alias = new TStringList();
            alias.Add("DATABASE NAME=" + Path.Combine(Path.GetTempPath(), "garden" + id + ".db"));
            DBTables.Unit.Session.AddAlias("GARDEN" + id, "SQLITE", alias);
            var owner = new Owner();
            var database = new DBTables.TDatabase(owner) { DatabaseName = "G" + id, AliasName = "GARDEN" + id, LoginPrompt = false };
            database.Open();
            database.Execute("CREATE TABLE PLANTS (ID INTEGER PRIMARY KEY, NAME VARCHAR(20) NOT NULL)", null, false, IntPtr.Zero);
            database.Execute("INSERT INTO PLANTS VALUES (1, 'fern'), (2, 'moss')", null, false, IntPtr.Zero);
            var query = new DBTables.TQuery(owner) { DatabaseName = "G" + id };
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
            Assert.Equal(0, client.ApplyUpdates(0));
            query.SQL.Text = "SELECT ID, NAME FROM PLANTS ORDER BY ID";
            query.Open();
            string rows = "";
            for (; !query.Eof; query.Next()) rows += query.FieldByName("ID").AsString + " " + query.FieldByName("NAME").AsString + ";";
            Assert.Equal("1 ivy;3 rose;", rows);
            Assert.False(query.CanModify);
        }
    }
}
