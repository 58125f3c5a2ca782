/*
 * Tests the SQL text helpers, the filter expression parser and data-source notification. Selects
 * are scanned for the table after FROM and for joins. Filter text is parsed against a small
 * in-memory data set with a Name string field and a Total float field, and the resulting byte
 * block is checked through its header words. Bad expressions and misused field constraints must
 * raise EDatabaseError. The data-source tests attach a logging TDataLink and event handlers to a
 * TDataSource, trace which state and record changes reach them as the data set opens, edits,
 * posts, is disabled and closes, and check that freeing the set detaches the source.
 */
using System;
using Elrevia.Vcl.DBCommon;
using Elrevia.Vcl.Db;
using Xunit;
using DBCommonUnit = Elrevia.Vcl.DBCommon.Unit;

namespace Elrevia.Vcl.Db.Tests
{
    public class SqlAndFilterTests
    {
        [Fact]
        public void TableNameAndJoinsAreReadFromSelects()
        {
            Assert.Equal("Orders", DBCommonUnit.GetTableNameFromSQL("select ID, Total from Orders where Total > 10"));
            // A schema-qualified name is returned whole, and FROM is found whatever its case.
            Assert.Equal("dbo.Orders", DBCommonUnit.GetTableNameFromSQL("SELECT * FROM dbo.Orders WHERE ID = 1"));
            // The trailing semicolon is not taken as part of the name.
            Assert.Equal("Orders", DBCommonUnit.GetTableNameFromSQL("select * from Orders;"));
            // Only selects yield a table name here; other statements give an empty string.
            Assert.Equal("", DBCommonUnit.GetTableNameFromSQL("update Orders set Total = 0"));
            // A block comment between FROM and the name is skipped.
            Assert.Equal("Orders", DBCommonUnit.GetTableNameFromSQL("select * from /* main */ Orders where ID = 1"));
            // A bare table name passed as the query comes back unchanged.
            Assert.Equal("Customers", DBCommonUnit.GetTableNameFromQuery("Customers"));
            Assert.False(DBCommonUnit.IsMultiTableQuery("select * from Orders"));
            // Either a comma-separated FROM list or a JOIN makes the query count as multi-table.
            Assert.True(DBCommonUnit.IsMultiTableQuery("select * from Orders o, Customers c where o.Cust = c.ID"));
            Assert.True(DBCommonUnit.IsMultiTableQuery("select * from Orders o inner join Customers c on o.Cust = c.ID"));
        }

        /// <summary>
        /// Builds the data set the filter tests parse against, and also hands back the Total field
        /// to callers.
        /// </summary>
        static MemDataSet Orders(out TFloatField total)
        {
            var ds = new MemDataSet();
            FieldTests.Add(ds, new TStringField(ds), "Name");
            total = FieldTests.Add(ds, new TFloatField(ds), "Total");
            return ds;
        }

        /// <summary>
        /// Options default to none; the constraint test passes its own later through SetExprParams.
        /// </summary>
        static TExprParser Parse(TDataSet ds, string text, TParserOptions options = 0) =>
            new TExprParser(ds, text, 0, options, "", null, new byte[38]);

        [Fact]
        public void FilterTextBecomesAnExpressionBlock()
        {
            TDataSet ds = Orders(out _);
            // The doubled quote inside 'A''s' stands for a single quote within the string literal.
            var parser = Parse(ds, "Total > 10.5 and Name = 'A''s'");
            byte[] data = parser.FilterData;
            // The block's header is read as 16-bit words: the word at offset 2 repeats DataSize,
            // the word at 0 is 2, and the word at 6 is 10 for this expression.
            Assert.Equal(parser.DataSize, BitConverter.ToUInt16(data, 2));
            Assert.Equal(2, BitConverter.ToUInt16(data, 0));
            Assert.Equal(10, BitConverter.ToUInt16(data, 6));
            Assert.True(parser.DataSize > 10);
            // The string literal's characters are stored in the block itself.
            Assert.Contains((byte)'A', data);
            var longer = Parse(ds, "(Total > 10.5 and Name = 'A''s') or Name is null");
            // Adding an or-branch and an is-null test makes the block larger.
            Assert.True(longer.DataSize > parser.DataSize);
        }

        /// <summary>
        /// Each case is malformed in a different way: an unknown field, an arithmetic result that
        /// is no condition, an unclosed string, a trailing name after a complete condition, and an
        /// unknown operator. Each is rejected while parsing in the constructor.
        /// </summary>
        [Theory]
        [InlineData("Price > 1")]
        [InlineData("Total + 1")]
        [InlineData("Name = 'open")]
        [InlineData("Total > 1 Total")]
        [InlineData("Total # 1")]
        public void BadFiltersAreRejected(string text)
        {
            TDataSet ds = Orders(out _);
            Assert.Throws<EDatabaseError>(() => Parse(ds, text));
        }

        [Fact]
        public void AFieldsConstraintIsAConditionAndItsDefaultAValue()
        {
            TDataSet ds = Orders(out _);
            var parser = Parse(ds, "Total > 0");
            // With poFieldNameGiven the text is a constraint on Total, so it must be a condition.
            parser.SetExprParams("Total >= 0", 0, TParserOptions.poFieldNameGiven, "Total");
            parser.SetExprParams("7", 0, TParserOptions.poFieldNameGiven | TParserOptions.poDefaultExpr, "Total");
            // Without poDefaultExpr the bare value 7 is read as a constraint, which is not a
            // condition, so it is rejected.
            Assert.Throws<EDatabaseError>(() => parser.SetExprParams("7", 0, TParserOptions.poFieldNameGiven, "Total"));
        }
    }

    public class DataSourceTests
    {
        class Link : TDataLink
        {
            public readonly System.Collections.Generic.List<string> Log = new System.Collections.Generic.List<string>();
            /// <summary>
            /// Each override logs its notification so the test can compare the order of calls; a
            /// null Field, meaning the whole record, logs as an empty name.
            /// </summary>
            protected override void ActiveChanged() => Log.Add("active " + Active);
            protected override void EditingChanged() => Log.Add("editing " + Editing);
            protected override void RecordChanged(TField Field) => Log.Add("record " + (Field?.FieldName ?? ""));
        }

        [Fact]
        public void LinksAndHandlersHearOfTheDataSet()
        {
            var ds = new MemDataSet();
            var name = FieldTests.Add(ds, new TStringField(ds), "Name");
            var source = new TDataSource(null);
            var states = new System.Collections.Generic.List<TDataSetState>();
            var changed = new System.Collections.Generic.List<string>();
            source.OnStateChange += s => states.Add(source.State);
            source.OnDataChange += (s, f) => changed.Add(f?.FieldName ?? "*");
            var link = new Link();
            link.DataSource = source;
            // The link and handlers are attached before the data set is assigned, so opening it is
            // the first change they hear.
            source.DataSet = ds;

            ds.Open();
            ds.Append();
            name.AsString = "x";
            ds.Post();
            // Disabling the source reports it inactive to the link and the state handler, so the
            // Edit and Cancel that follow reach neither; enabling it reports active again.
            source.Enabled = false;
            ds.Edit();
            ds.Cancel();
            source.Enabled = true;
            ds.Close();

            // The expected log follows each step in turn. Open logs active. Append logs editing
            // plus a whole-record change. The field assignment logs a Name change. Post ends
            // editing and changes the record. Disable, enable and Close each log an active change.
            Assert.Equal(new[] { "active True", "editing True", "record ", "record Name", "editing False", "record ",
                "active False", "active True", "active False" }, link.Log);
            // Open, Append and Post give browse, insert and browse. Disabling gives inactive,
            // enabling gives browse, and Close gives inactive.
            Assert.Equal(new[] { TDataSetState.dsBrowse, TDataSetState.dsInsert, TDataSetState.dsBrowse, TDataSetState.dsInactive, TDataSetState.dsBrowse, TDataSetState.dsInactive }, states.ToArray());
            Assert.Contains("Name", changed);
            Assert.Same(ds, link.DataSet);
        }

        [Fact]
        public void FreeingTheDataSetDetachesItsSource()
        {
            var ds = new MemDataSet();
            var source = new TDataSource(null);
            source.DataSet = ds;
            // Freeing the data set clears the source's reference to it.
            ds.Free();
            Assert.Null(source.DataSet);
        }
    }
}
