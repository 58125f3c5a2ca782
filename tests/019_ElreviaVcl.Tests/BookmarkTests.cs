// Tests of bookmarks past the 127th record: a bookmark's bytes carried as a string come back as they were.
using System.ComponentModel;
using System.Data;
using Elrevia.Vcl.ADONETDb;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Provider;
using Xunit;

namespace Elrevia.Vcl.DBClient.Tests
{
    /// <summary>
    /// Sharing the "client datasets" collection with the other test classes makes xUnit run these
    /// tests one after another, never in parallel with them.
    /// </summary>
    [Collection("client datasets")]
    public class BookmarkTests
    {
        /// <summary>
        /// RunClassConstructor runs that type's static constructor at most once, so it has run
        /// before any test here opens a client dataset.
        /// </summary>
        static BookmarkTests() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidasLib.Unit).TypeHandle);

        /// <summary>
        /// The client has no RemoteServer, so it finds its provider by name among the owner's
        /// components; the name must be set before Open.
        /// </summary>
        static TClientDataSet Served(Component owner, TDataSet source, string name)
        {
            var provider = new TDataSetProvider(owner) { DataSet = source, ResolveToDataSet = true };
            TComponentHelper.SetName(provider, name);
            var client = new TClientDataSet(owner) { ProviderName = name };
            client.Open();
            return client;
        }

        /// <summary>A client dataset of 300 rows, IDs 1 to 300.</summary>
        static TClientDataSet Numbers(Component owner)
        {
            var table = new DataTable("NUMBERS");
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("NAME", typeof(string)).MaxLength = 10;
            table.PrimaryKey = new[] { table.Columns[0] };
            // IDs follow row positions, so moving n-1 records from the first lands on ID n.
            for (int i = 1; i <= 300; i++) table.Rows.Add(i, "n" + i);
            var numbers = new TADONETConnector(owner) { DataTable = table };
            numbers.Open();
            return Served(owner, numbers, "NumbersProvider");
        }

        [Fact]
        public void BookmarksPastThe127thRowComeBackAndInsertWorksThere()
        {
            TClientDataSet client = Numbers(new Owner());
            // All three rows lie beyond the 127th.
            foreach (int row in new[] { 130, 200, 250 })
            {
                client.First();
                // For row 130, First puts the cursor on ID 1 and MoveBy(129) moves it to ID 130.
                client.MoveBy(row - 1);
                string mark = client.Bookmark;
                // Going back to the first record means setting the bookmark must move the cursor;
                // otherwise the assert would pass without the bookmark doing anything.
                client.First();
                client.Bookmark = mark;
                Assert.Equal(row, client.FieldByName("ID").AsInteger);
                // Insert followed by Cancel must return the cursor to the bookmarked row, which
                // the second assert checks.
                client.Insert();
                client.Cancel();
                Assert.Equal(row, client.FieldByName("ID").AsInteger);
            }
        }

        [Fact]
        public void ApplyingChangesBringsTheSourceBackToItsRowPastThe127th()
        {
            var owner = new Owner();
            TClientDataSet source = Numbers(owner);
            // The source is itself a client dataset, so its cursor position can be read after the
            // provider resolves into it.
            TClientDataSet client = Served(owner, source, "SourceProvider");
            source.First();
            // This leaves the source on ID 200, while the new client sits on its first record, ID
            // 1.
            source.MoveBy(199);
            client.Edit();
            client.FieldByName("NAME").AsString = "one";
            client.Post();
            // ApplyUpdates returns the number of errors, so 0 means the edit of ID 1 was resolved
            // into the source.
            Assert.Equal(0, client.ApplyUpdates(0));
            // Resolving ID 1 moved the source's cursor, yet it ends back on ID 200.
            Assert.Equal(200, source.FieldByName("ID").AsInteger);
        }
    }
}
