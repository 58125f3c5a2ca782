// Tests of the client dataset filled from a provider over another dataset, on the client-dataset engine stand-in.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.Provider;
using Xunit;

namespace Elrevia.Vcl.DBClient.Tests
{
    public class Owner : Component { }

    public class ClientDataSetTests
    {
        static ClientDataSetTests() => RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidasLib.Unit).TypeHandle);

        /// <summary>A table of goods held by a client dataset of its own, the provider's source.</summary>
        internal static TClientDataSet Goods(Component owner)
        {
            var goods = new TClientDataSet(owner);
            goods.FieldDefs.Add("ID", TFieldType.ftInteger, 0, true);
            goods.FieldDefs.Add("NAME", TFieldType.ftString, 20);
            goods.FieldDefs.Add("PRICE", TFieldType.ftFloat);
            goods.FieldDefs.Add("QTY", TFieldType.ftInteger);
            goods.CreateDataSet();
            object[][] rows = { new object[] { 1, "pear", 2.5, 10 }, new object[] { 2, "apple", 1.5, 20 }, new object[] { 3, "melon", 12.0, 2 },
                new object[] { 4, "grape", 8.0, 5 }, new object[] { 5, "kiwi", 15.0, 1 } };
            foreach (object[] row in rows) goods.AppendRecord(row);
            goods.MergeChangeLog();
            return goods;
        }

        internal static TClientDataSet Client(Component owner, out TClientDataSet source)
        {
            source = Goods(owner);
            var provider = new TDataSetProvider(owner) { DataSet = source, ResolveToDataSet = true };
            TComponentHelper.SetName(provider, "GoodsProvider");
            var client = new TClientDataSet(owner) { ProviderName = "GoodsProvider" };
            client.Open();
            return client;
        }

        [Fact]
        public void FilledFromProviderNavigatesIndexesFindsAndFilters()
        {
            var owner = new Owner();
            TClientDataSet client = Client(owner, out _);
            Assert.Equal(5, client.RecordCount);
            Assert.Equal("pear", client.FieldByName("NAME").AsString);
            client.Next();
            Assert.Equal("apple", client.FieldByName("NAME").AsString);
            client.IndexFieldNames = "NAME";
            client.First();
            Assert.Equal("apple", client.FieldByName("NAME").AsString);
            Assert.True(client.FindKey(new object[] { "melon" }));
            Assert.Equal(3, client.FieldByName("ID").AsInteger);
            client.Filter = "PRICE > 5 and QTY < 5";
            client.Filtered = true;
            Assert.Equal(2, client.RecordCount);
        }

        [Fact]
        public void EditsAreLoggedUndoneAndAppliedThroughTheProvider()
        {
            var owner = new Owner();
            TClientDataSet client = Client(owner, out TClientDataSet source);
            client.Edit();
            client.FieldByName("PRICE").AsFloat = 3.0;
            client.Post();
            client.Append();
            client.FieldByName("ID").AsInteger = 6;
            client.FieldByName("NAME").AsString = "plum";
            client.Post();
            client.Last();
            client.Prior();
            client.Delete();
            Assert.Equal(3, client.ChangeCount);
            Assert.Equal(5, client.RecordCount);
            Assert.True(client.UndoLastChange(true));
            Assert.Equal(2, client.ChangeCount);
            Assert.Equal(6, client.RecordCount);
            Assert.Equal(0, client.ApplyUpdates(-1));
            Assert.Equal(0, client.ChangeCount);
            Assert.Equal(6, source.RecordCount);
            Assert.True(source.Locate("ID", 1, default(TLocateOptions)));
            Assert.Equal(3.0, source.FieldByName("PRICE").AsFloat);
            Assert.True(source.Locate("NAME", "plum", default(TLocateOptions)));
        }

        [Fact]
        public void AnUpdateTheSourceRefusesReachesOnReconcileError()
        {
            var owner = new Owner();
            TClientDataSet client = Client(owner, out TClientDataSet source);
            source.Edit();
            source.FieldByName("NAME").AsString = "pears";
            source.Post();
            source.MergeChangeLog();
            client.Edit();
            client.FieldByName("QTY").AsInteger = 11;
            client.Post();
            string reported = null;
            client.set_OnReconcileError((TCustomClientDataSet dataSet, EReconcileError e, TUpdateKind kind, ref TReconcileAction action) =>
            {
                reported = kind + " " + dataSet.FieldByName("ID").AsInteger;
                action = TReconcileAction.raCancel;
            });
            Assert.Equal(1, client.ApplyUpdates(-1));
            Assert.Equal("ukModify 1", reported);
            Assert.Equal(0, client.ChangeCount);
            Assert.Equal(10, client.FieldByName("QTY").AsInteger);
        }

        [Theory]
        [InlineData("goods.cds", TDataPacketFormat.dfBinary)]
        [InlineData("goods.xml", TDataPacketFormat.dfXML)]
        public void SavedToAFileAndLoadedAgainWithItsChanges(string name, TDataPacketFormat format)
        {
            var owner = new Owner();
            TClientDataSet client = Client(owner, out _);
            client.Edit();
            client.FieldByName("NAME").AsString = "quince";
            client.Post();
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), name);
            client.SaveToFile(file, format);
            var loaded = new TClientDataSet(owner);
            loaded.LoadFromFile(file);
            Assert.Equal(5, loaded.RecordCount);
            Assert.Equal(1, loaded.ChangeCount);
            Assert.True(loaded.Locate("NAME", "quince", default(TLocateOptions)));
            Assert.Equal(2.5, loaded.FieldByName("PRICE").AsFloat);
            Assert.Equal(format == TDataPacketFormat.dfXML, System.IO.File.ReadAllText(file).StartsWith("<?xml"));
        }

        [Fact]
        public void AggregatesAreKeptCurrent()
        {
            var owner = new Owner();
            TClientDataSet client = Client(owner, out _);
            client.Close();
            foreach (TFieldDef def in new[] { client.FieldDefs[0], client.FieldDefs[1], client.FieldDefs[2], client.FieldDefs[3] })
                def.CreateField(client, null, def.Name, true);
            var total = new TAggregateField(owner) { FieldName = "TOTAL", Expression = "SUM(PRICE * QTY)", Active = true };
            total.DataSet = client;
            var count = new TAggregateField(owner) { FieldName = "ROWS", Expression = "COUNT(*)", Active = true };
            count.DataSet = client;
            client.AggregatesActive = true;
            client.Open();
            Assert.Equal(25 + 30 + 24 + 40 + 15.0, total.Value);
            Assert.Equal(5, count.Value);
            client.Edit();
            client.FieldByName("QTY").AsInteger = 12;
            client.Post();
            client.Delete();
            Assert.Equal(30 + 24 + 40 + 15.0, total.Value);
            Assert.Equal(4, count.Value);
        }
    }
}
