// Tests of nested datasets: a client dataset's dataset field and a provider's master-detail, on the client-dataset engine stand-in.
using System.Data;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.ADONETDb;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.Provider;
using Xunit;

namespace Elrevia.Vcl.DBClient.Tests
{
    [Collection("client datasets")]
    public class NestedDataSetTests
    {
        static NestedDataSetTests() => RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidasLib.Unit).TypeHandle);

        /// <summary>The values of field in each record of a data set, in its order.</summary>
        static string Values(TDataSet dataSet, string field)
        {
            string values = "";
            for (dataSet.First(); !dataSet.Eof; dataSet.Next()) values += (values == "" ? "" : " ") + dataSet.FieldByName(field).AsString;
            return values;
        }

        /// <summary>
        /// Bays with a dataset field of crates, made by CreateDataSet and filled through the nested detail (which shows
        /// none while its bay is inserted): each bay shows its own crates, also loaded back from a binary and an XML
        /// file, where the bays' change log holds the crates' inserts (the last one, y1, undone).
        /// </summary>
        [Fact]
        public void NestedDetailShowsEachMastersRecords()
        {
            var owner = new Owner();
            var bays = new TClientDataSet(owner);
            bays.FieldDefs.Add("BAY", TFieldType.ftInteger);
            TFieldDef crateDefs = bays.FieldDefs.AddFieldDef();
            crateDefs.Name = "CRATES";
            crateDefs.DataType = TFieldType.ftDataSet;
            crateDefs.ChildDefs.Add("CODE", TFieldType.ftString, 10);
            bays.CreateDataSet();
            var crates = new TClientDataSet(owner) { DataSetField = (TDataSetField)bays.FieldByName("CRATES") };
            foreach (var bay in new[] { "1 x1 x2", "2 y1" })
            {
                string[] parts = bay.Split(' ');
                bays.Append();
                Assert.Equal(0, crates.RecordCount);
                bays.FieldByName("BAY").AsInteger = int.Parse(parts[0]);
                for (int i = 1; i < parts.Length; i++)
                {
                    crates.Append();
                    crates.FieldByName("CODE").AsString = parts[i];
                    crates.Post();
                }
            }
            bays.Post();
            bays.First();
            Assert.Equal("x1 x2", Values(crates, "CODE"));
            bays.Next();
            Assert.Equal("y1", Values(crates, "CODE"));
            foreach (var format in new[] { TDataPacketFormat.dfBinary, TDataPacketFormat.dfXML })
            {
                string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "yard" + format + ".cds");
                bays.SaveToFile(file, format);
                var loaded = new TClientDataSet(owner);
                loaded.LoadFromFile(file);
                TDataSet loadedCrates = ((TDataSetField)loaded.FieldByName("CRATES")).NestedDataSet;
                Assert.Equal("x1 x2", Values(loadedCrates, "CODE"));
                loaded.Next();
                Assert.Equal(2, loaded.FieldByName("BAY").AsInteger);
                Assert.Equal("y1", Values(loadedCrates, "CODE"));
                loaded.First();
                Assert.True(loaded.UndoLastChange(true));
                loaded.Next();
                Assert.Equal("", Values(loadedCrates, "CODE"));
            }
        }

        /// <summary>
        /// Orchards with trees with apples (a dataset field in a dataset field), orchard 2 with no trees: each orchard
        /// shows its own trees and each tree its apples, none under orchard 2, also loaded back from a binary and an XML file.
        /// </summary>
        [Fact]
        public void TwoLevelNestedDetailsAreBuiltSavedAndLoaded()
        {
            var owner = new Owner();
            var orchards = new TClientDataSet(owner);
            orchards.FieldDefs.Add("ORCHARD", TFieldType.ftInteger);
            TFieldDef treeDefs = orchards.FieldDefs.AddFieldDef();
            treeDefs.Name = "TREES";
            treeDefs.DataType = TFieldType.ftDataSet;
            treeDefs.ChildDefs.Add("TREE", TFieldType.ftString, 10);
            TFieldDef appleDefs = treeDefs.ChildDefs.AddFieldDef();
            appleDefs.Name = "APPLES";
            appleDefs.DataType = TFieldType.ftDataSet;
            appleDefs.ChildDefs.Add("APPLE", TFieldType.ftString, 10);
            orchards.CreateDataSet();
            var trees = new TClientDataSet(owner) { DataSetField = (TDataSetField)orchards.FieldByName("TREES") };
            var apples = new TClientDataSet(owner) { DataSetField = (TDataSetField)trees.FieldByName("APPLES") };
            foreach (var orchard in new[] { "1 t1:a1:a2 t2:a3", "2", "3 t3:a4" })
            {
                string[] parts = orchard.Split(' ');
                orchards.Append();
                orchards.FieldByName("ORCHARD").AsInteger = int.Parse(parts[0]);
                orchards.Post();
                for (int i = 1; i < parts.Length; i++)
                {
                    string[] tree = parts[i].Split(':');
                    trees.AppendRecord(new object[] { tree[0] });
                    for (int j = 1; j < tree.Length; j++) apples.AppendRecord(new object[] { tree[j] });
                }
            }
            foreach (var format in new[] { TDataPacketFormat.dfBinary, TDataPacketFormat.dfXML })
            {
                string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "orchards" + format + ".cds");
                orchards.SaveToFile(file, format);
                var loaded = new TClientDataSet(owner);
                loaded.LoadFromFile(file);
                TDataSet loadedTrees = ((TDataSetField)loaded.FieldByName("TREES")).NestedDataSet;
                TDataSet loadedApples = ((TDataSetField)loadedTrees.FieldByName("APPLES")).NestedDataSet;
                foreach (TDataSet[] set in new[] { new[] { orchards, trees, apples }, new[] { loaded, loadedTrees, loadedApples } })
                {
                    string shown = "";
                    for (set[0].First(); !set[0].Eof; set[0].Next())
                    {
                        shown += set[0].FieldByName("ORCHARD").AsString + ":";
                        for (set[1].First(); !set[1].Eof; set[1].Next()) shown += set[1].FieldByName("TREE").AsString + "(" + Values(set[2], "APPLE") + ")";
                        shown += Values(set[2], "APPLE") + ";";
                    }
                    Assert.Equal("1:t1(a1 a2)t2(a3)a3;2:;3:t3(a4)a4;", shown);
                }
            }
        }

        /// <summary>A table read by 015's connector, or by a client dataset from it through a provider of its own.</summary>
        static TDataSet Source(Owner owner, DataTable table, bool clientDataSet)
        {
            var connector = new TADONETConnector(owner) { DataTable = table };
            connector.Open();
            if (!clientDataSet) return connector;
            var provider = new TDataSetProvider(owner) { DataSet = connector };
            TComponentHelper.SetName(provider, table.TableName + "Provider");
            var client = new TClientDataSet(owner) { ProviderName = table.TableName + "Provider" };
            client.Open();
            return client;
        }

        /// <summary>A provider over bays 1 and 2 with their crates (x1 x2, y1) linked by MasterSource, and the client it serves.</summary>
        static TClientDataSet Yard(Owner owner, bool clientDataSets, out TDataSet bays, out TDataSet crates)
        {
            var bayTable = new DataTable("BAYS");
            bayTable.Columns.Add("BAY", typeof(int));
            bayTable.PrimaryKey = new[] { bayTable.Columns[0] };
            bayTable.Rows.Add(1);
            bayTable.Rows.Add(2);
            var crateTable = new DataTable("CRATES");
            crateTable.Columns.Add("ID", typeof(int));
            crateTable.Columns.Add("BAY", typeof(int));
            crateTable.Columns.Add("CODE", typeof(string)).MaxLength = 10;
            crateTable.PrimaryKey = new[] { crateTable.Columns[0] };
            crateTable.Rows.Add(1, 1, "x1");
            crateTable.Rows.Add(2, 1, "x2");
            crateTable.Rows.Add(3, 2, "y1");
            bays = Source(owner, bayTable, clientDataSets);
            crates = Source(owner, crateTable, clientDataSets);
            var baySource = new TDataSource(owner) { DataSet = bays };
            if (crates is TClientDataSet linked) { linked.IndexFieldNames = "BAY"; linked.MasterFields = "BAY"; linked.MasterSource = baySource; }
            else { var connector = (TADONETConnector)crates; connector.IndexFieldNames = "BAY"; connector.MasterFields = "BAY"; connector.MasterSource = baySource; }
            TComponentHelper.SetName(crates, "CRATES");
            var provider = new TDataSetProvider(owner) { DataSet = bays, ResolveToDataSet = true };
            TComponentHelper.SetName(provider, "YardProvider");
            var client = new TClientDataSet(owner) { ProviderName = "YardProvider" };
            client.Open();
            return client;
        }

        /// <summary>
        /// The client gets the crates as a nested field (without the link field, BAY); a crate edited under bay 1
        /// (whose own edit is cancelled) and one added under bay 2 reach the server's crates.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void LinkedDetailIsServedNestedAndItsChangesApplied(bool clientDataSets)
        {
            TClientDataSet client = Yard(new Owner(), clientDataSets, out TDataSet bays, out TDataSet crates);
            TDataSet clientCrates = ((TDataSetField)client.FieldByName("CRATES")).NestedDataSet;
            Assert.Null(clientCrates.FindField("BAY"));
            Assert.Equal("x1 x2", Values(clientCrates, "CODE"));
            clientCrates.First();
            clientCrates.Edit();
            clientCrates.FieldByName("CODE").AsString = "x9";
            clientCrates.Post();
            client.Cancel();
            client.Next();
            Assert.Equal("y1", Values(clientCrates, "CODE"));
            clientCrates.Append();
            clientCrates.FieldByName("ID").AsInteger = 4;
            clientCrates.FieldByName("CODE").AsString = "y2";
            clientCrates.Post();
            Assert.Equal(0, client.ApplyUpdates(-1));
            Assert.Equal(0, client.ChangeCount);
            Assert.Equal(TUpdateStatus.usUnmodified, clientCrates.UpdateStatus());
            Assert.True(bays.Locate("BAY", 1, default(TLocateOptions)));
            Assert.Equal("x9 x2", Values(crates, "CODE"));
            Assert.True(bays.Locate("BAY", 2, default(TLocateOptions)));
            Assert.Equal("y1 y2", Values(crates, "CODE"));
        }

        /// <summary>A crate changed on both sides comes back as the nested error, skipped; the bay's other change is applied.</summary>
        [Fact]
        public void ADetailChangeTheServerRefusesReachesOnReconcileError()
        {
            TClientDataSet client = Yard(new Owner(), false, out TDataSet bays, out TDataSet crates);
            TDataSet clientCrates = ((TDataSetField)client.FieldByName("CRATES")).NestedDataSet;
            clientCrates.Edit();
            clientCrates.FieldByName("CODE").AsString = "x9";
            clientCrates.Append();
            clientCrates.FieldByName("ID").AsInteger = 4;
            clientCrates.FieldByName("CODE").AsString = "x3";
            clientCrates.Post();
            crates.Edit();
            crates.FieldByName("CODE").AsString = "x1s";
            crates.Post();
            string reported = null;
            client.set_OnReconcileError((TCustomClientDataSet dataSet, EReconcileError e, TUpdateKind kind, ref TReconcileAction action) =>
            {
                reported = kind + " " + dataSet.FieldByName("ID").AsInteger + " " + dataSet.FieldByName("CODE").CurValue;
                action = TReconcileAction.raSkip;
            });
            Assert.Equal(1, client.ApplyUpdates(-1));
            Assert.Equal("ukModify 1 x1s", reported);
            Assert.Equal(1, client.ChangeCount);
            Assert.Equal("x1s x2 x3", Values(crates, "CODE"));
        }

        /// <summary>Bay 1 refreshed from the provider keeps its crates, in the client and in a file saved after.</summary>
        [Fact]
        public void ARefreshedMasterRecordKeepsItsNestedRecords()
        {
            var owner = new Owner();
            TClientDataSet client = Yard(owner, false, out _, out _);
            client.RefreshRecord();
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "yardrefreshed.cds");
            client.SaveToFile(file, TDataPacketFormat.dfBinary);
            var loaded = new TClientDataSet(owner);
            loaded.LoadFromFile(file);
            Assert.Equal("x1 x2", Values(((TDataSetField)loaded.FieldByName("CRATES")).NestedDataSet, "CODE"));
        }

        /// <summary>
        /// The server's crates' constraints and default (CODE after the link field BAY there) hold in the client's
        /// nested crates; a bay is still refreshed though a crate of the server's breaks them.
        /// </summary>
        [Fact]
        public void ADetailsConstraintsHoldInTheNestedDetail()
        {
            TClientDataSet client = Yard(new Owner(), false, out _, out TDataSet crates);
            crates.Append();
            crates.FieldByName("ID").AsInteger = 5;
            crates.FieldByName("CODE").AsString = "bad";
            crates.Post();
            TField code = crates.FieldByName("CODE");
            code.CustomConstraint = "CODE <> 'bad'";
            code.ConstraintErrorMessage = "no bad crate";
            code.DefaultExpression = "'new'";
            client.Close();
            client.Open();
            TDataSet clientCrates = ((TDataSetField)client.FieldByName("CRATES")).NestedDataSet;
            clientCrates.Append();
            Assert.Equal("new", clientCrates.FieldByName("CODE").AsString);
            clientCrates.FieldByName("ID").AsInteger = 6;
            clientCrates.FieldByName("CODE").AsString = "bad";
            Assert.Contains("no bad crate", Assert.ThrowsAny<System.Exception>(() => clientCrates.Post()).Message);
            clientCrates.Cancel();
            client.RefreshRecord();
            Assert.Equal("x1 x2 bad", Values(clientCrates, "CODE"));
        }
    }
}
