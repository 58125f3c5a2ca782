// Tests of the client dataset's records on the engine stand-in: empty blobs, constraints and default expressions,
// a record refreshed from its provider, finding by a filter, auto-increment fields.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Provider;
using Xunit;

namespace Elrevia.Vcl.DBClient.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run at the same time, so the client datasets and
    /// providers built here are never created alongside those of other classes in the "client
    /// datasets" collection.
    /// </summary>
    [Collection("client datasets")]
    public class EngineRecordTests
    {
        /// <summary>
        /// RunClassConstructor runs the type initializer of Elrevia.Vcl.MidasLib.Unit at most once,
        /// so that unit is set up before any test here builds a client dataset.
        /// </summary>
        static EngineRecordTests() => RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidasLib.Unit).TypeHandle);

        /// <summary>
        /// Runs once per data row. The same records go through a binary packet file and an XML
        /// packet file; the format is chosen by SaveToFile, and LoadFromFile is given none.
        /// </summary>
        [Theory]
        [InlineData("memos.cds", TDataPacketFormat.dfBinary)]
        [InlineData("memos.xml", TDataPacketFormat.dfXML)]
        public void AnEmptyMemoIsNullAfterASaveAndLoad(string name, TDataPacketFormat format)
        {
            var owner = new Owner();
            var parts = new TClientDataSet(owner);
            parts.FieldDefs.Add("ID", TFieldType.ftInteger);
            parts.FieldDefs.Add("NOTE", TFieldType.ftMemo);
            parts.CreateDataSet();
            parts.AppendRecord(new object[] { 1, null });
            parts.AppendRecord(new object[] { 2, "filled" });
            parts.AppendRecord(new object[] { 3, "cleared" });
            // Edit works on the current record, which after the last AppendRecord is record 3, as
            // the third check in the loop shows; its memo becomes the empty string.
            parts.Edit();
            parts.FieldByName("NOTE").AsString = "";
            parts.Post();
            // A fixed name per format in the temp folder, so each run overwrites the file of the
            // one before.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "i53" + name);
            parts.SaveToFile(file, format);
            var loaded = new TClientDataSet(owner);
            loaded.LoadFromFile(file);
            // Each check runs on the dataset that was saved and on the one loaded from its file,
            // so the file must keep what the live dataset shows.
            foreach (TClientDataSet set in new[] { parts, loaded })
            {
                set.First();
                Assert.True(set.FieldByName("NOTE").IsNull);
                // A null memo shows "(Memo)", while record 2, which holds text, shows "(MEMO)":
                // only the case tells the two apart.
                Assert.Equal("(Memo)", set.FieldByName("NOTE").DisplayText);
                set.Next();
                Assert.Equal("(MEMO)", set.FieldByName("NOTE").DisplayText);
                set.Next();
                // Record 3, whose memo was set to "", is null here, in the live dataset and after
                // the load alike: an empty memo is kept as null, not as empty text.
                Assert.True(set.FieldByName("NOTE").IsNull);
            }
        }

        /// <summary>
        /// Builds crates with ID and QTY as persistent fields made before CreateDataSet, so the QTY
        /// constraint, its message and its default, and the two record constraints that keep ID
        /// from 1 to 99, are all in place when the dataset is created.
        /// </summary>
        static TClientDataSet Crates(Component owner)
        {
            var crates = new TClientDataSet(owner);
            crates.FieldDefs.Add("ID", TFieldType.ftInteger);
            crates.FieldDefs.Add("QTY", TFieldType.ftInteger);
            // CreateField makes a field for each of the two defs, which lets FieldByName find QTY
            // before the dataset exists.
            foreach (TFieldDef def in new[] { crates.FieldDefs[0], crates.FieldDefs[1] }) def.CreateField(crates, null, def.Name, true);
            TField quantity = crates.FieldByName("QTY");
            quantity.CustomConstraint = "QTY >= 0";
            quantity.ConstraintErrorMessage = "no negative quantity";
            quantity.DefaultExpression = "7";
            TCheckConstraint record = crates.Constraints.Add();
            record.CustomConstraint = "ID < 100";
            record.ErrorMessage = "too high an ID";
            record = crates.Constraints.Add();
            record.CustomConstraint = "ID > 0";
            record.ErrorMessage = "too low an ID";
            crates.CreateDataSet();
            return crates;
        }

        [Fact]
        public void ConstraintsRefuseARecordAndDefaultsFillANewOne()
        {
            var owner = new Owner();
            TClientDataSet crates = Crates(owner);
            // Each refused record breaks just one rule: QTY -3 the field check, ID 500 the upper
            // bound, ID 0 the lower bound, so each message matches its own rule.
            Assert.Contains("no negative quantity", Assert.ThrowsAny<Exception>(() => crates.AppendRecord(new object[] { 1, -3 })).Message);
            // Cancel drops the record the refused AppendRecord left unposted, so the next
            // AppendRecord starts a fresh one.
            crates.Cancel();
            Assert.Contains("too high an ID", Assert.ThrowsAny<Exception>(() => crates.AppendRecord(new object[] { 500, 3 })).Message);
            crates.Cancel();
            Assert.Contains("too low an ID", Assert.ThrowsAny<Exception>(() => crates.AppendRecord(new object[] { 0, 3 })).Message);
            crates.Cancel();
            crates.AppendRecord(new object[] { 1, 3 });
            // The new, unposted record already holds QTY 7 from the default expression; Cancel
            // drops it, so the count stays at one.
            crates.Append();
            Assert.Equal(7, crates.FieldByName("QTY").AsInteger);
            crates.Cancel();
            // With constraints disabled, QTY -3 is posted; the count of 2 shows it went in beside
            // the record with ID 1.
            crates.DisableConstraints();
            crates.AppendRecord(new object[] { 2, -3 });
            crates.EnableConstraints();
            Assert.Equal(2, crates.RecordCount);
            // The client finds its provider by component name, so this name must match
            // ProviderName below.
            TComponentHelper.SetName(new TDataSetProvider(owner) { DataSet = crates }, "CratesProvider");
            var client = new TClientDataSet(owner) { ProviderName = "CratesProvider" };
            client.Open();
            // The client's data came through the provider, yet QTY -1 is refused with the same
            // message: the field constraint travels with the packet.
            Assert.Contains("no negative quantity", Assert.ThrowsAny<Exception>(() => client.AppendRecord(new object[] { 3, -1 })).Message);
        }

        /// <summary>A refused record's message is the constraint's own, whole and with nothing after it, past ASCII too.</summary>
        [Fact]
        public void AConstraintsMessageComesBackAsGiven()
        {
            var owner = new Owner();
            TClientDataSet crates = Crates(owner);
            // Equal rather than Contains: the message must be the constraint's own, with nothing
            // added around it.
            Assert.Equal("no negative quantity", Assert.ThrowsAny<Exception>(() => crates.AppendRecord(new object[] { 1, -3 })).Message);
            var sizes = new TClientDataSet(owner);
            // The field is made on its own and joined through DataSet, with no FieldDefs, so
            // CreateDataSet builds the table from this persistent field.
            var size = new TIntegerField(owner) { FieldName = "SIZE", DataSet = sizes };
            size.CustomConstraint = "SIZE > 0";
            size.ConstraintErrorMessage = "Größe über null";
            sizes.CreateDataSet();
            Assert.Equal("Größe über null", Assert.ThrowsAny<Exception>(() => sizes.AppendRecord(new object[] { 0 })).Message);
        }

        /// <summary>Bakery products (ID numbered by the engine), the last two with no ID given.</summary>
        static TClientDataSet Bakery(Component owner)
        {
            var bakery = new TClientDataSet(owner);
            bakery.FieldDefs.Add("ID", TFieldType.ftAutoInc);
            bakery.FieldDefs.Add("NAME", TFieldType.ftString, 20);
            bakery.FieldDefs.Add("PRICE", TFieldType.ftFloat);
            bakery.CreateDataSet();
            // Every row passes null for the auto-increment ID, so the engine numbers them 1 to 4
            // in order; Eclair's PRICE is null, and PRICE > 1.3 does not match it.
            foreach (var product in new[] { new object[] { null, "Baguette", 1.2 }, new object[] { null, "Croissant", 1.45 }, new object[] { null, "Rye loaf", 3.1 }, new object[] { null, "Eclair", null } })
                bakery.AppendRecord(product);
            return bakery;
        }

        /// <summary>With the filter not applied, FindNext past the last match and FindPrior before the first give false and stay on the record found last.</summary>
        [Fact]
        public void FindNextAndFindPriorEndAtTheLastMatch()
        {
            TClientDataSet bakery = Bakery(new Owner());
            // Filtered is left false, so only the Find calls search by this filter. Matches are
            // Croissant at 1.45 and Rye loaf at 3.1; Baguette at 1.2 is too low.
            bakery.Filter = "PRICE > 1.3";
            string found = "";
            // Collects each match's name until FindNext gives false; the length cap ends the loop
            // should FindNext keep returning true, so the test ends with a wrong string instead of
            // running on.
            for (bool more = bakery.FindFirst(); more && found.Length < 100; more = bakery.FindNext()) found += bakery.FieldByName("NAME").AsString + ";";
            Assert.Equal("Croissant;Rye loaf;", found);
            // Found is false after the FindNext that passed the last match, yet the cursor stayed
            // on Rye loaf.
            Assert.False(bakery.Found);
            Assert.Equal("Rye loaf", bakery.FieldByName("NAME").AsString);
            // From Rye loaf one step back reaches Croissant; the next finds no earlier match,
            // gives false and leaves the cursor there.
            Assert.True(bakery.FindPrior());
            Assert.False(bakery.FindPrior());
            Assert.Equal("Croissant", bakery.FieldByName("NAME").AsString);
        }

        /// <summary>The engine numbers the products 1 to 5, and a sixth, after a save and load, 6.</summary>
        [Fact]
        public void AutoIncrementFieldsAreNumbered()
        {
            var owner = new Owner();
            TClientDataSet bakery = Bakery(owner);
            // Scone is posted with no ID, so the engine gives it 5, after the four from Bakery.
            bakery.Append();
            bakery.FieldByName("NAME").AsString = "Scone";
            bakery.Post();
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bakery.cds");
            bakery.SaveToFile(file, TDataPacketFormat.dfBinary);
            var loaded = new TClientDataSet(owner);
            loaded.LoadFromFile(file);
            // ID is null for the engine to fill and PRICE is not given. Bun gets 6, so the counter
            // was kept in the file, not restarted.
            loaded.AppendRecord(new object[] { null, "Bun" });
            string ids = "";
            // The IDs are joined with no separator: six one-digit IDs give "123456".
            for (loaded.First(); !loaded.Eof; loaded.Next()) ids += loaded.FieldByName("ID").AsString;
            Assert.Equal("123456", ids);
        }

        /// <summary>Stock served by a provider from another client dataset, ID its key: the server's memo, then its quantity, change.</summary>
        [Fact]
        public void BlobsFetchedAndARecordRefreshedFromTheProvider()
        {
            var owner = new Owner();
            var source = new TClientDataSet(owner);
            source.FieldDefs.Add("ID", TFieldType.ftInteger);
            source.FieldDefs.Add("NAME", TFieldType.ftString, 20);
            source.FieldDefs.Add("QTY", TFieldType.ftInteger);
            source.FieldDefs.Add("NOTE", TFieldType.ftMemo);
            source.CreateDataSet();
            // ID is flagged as the key for the provider; the flag goes on the field that
            // CreateDataSet made, so it must come after that call.
            source.FieldByName("ID").ProviderFlags |= TProviderFlags.pfInKey;
            source.AppendRecord(new object[] { 1, "nail", 900, "steel" });
            source.AppendRecord(new object[] { 2, "rope", 5, "hemp" });
            var provider = new TDataSetProvider(owner) { DataSet = source };
            TComponentHelper.SetName(provider, "StockProvider");
            var client = new TClientDataSet(owner) { ProviderName = "StockProvider" };
            client.Open();
            // The client moves to rope, ID 2; FetchBlobs and RefreshRecord below act on this
            // current record.
            client.Next();
            // The source changes after the client has opened: its cursor goes to rope and that
            // memo becomes sisal.
            source.Last();
            source.Edit();
            source.FieldByName("NOTE").AsString = "sisal";
            source.Post();
            // FetchBlobs gets the current record's memo from the provider again, so the client now
            // reads sisal.
            client.FetchBlobs();
            Assert.Equal("sisal", client.FieldByName("NOTE").AsString);
            source.Edit();
            source.FieldByName("QTY").AsInteger = 50;
            source.Post();
            // RefreshRecord rereads the current record: QTY 50 arrives and NAME is unchanged.
            client.RefreshRecord();
            Assert.Equal(50, client.FieldByName("QTY").AsInteger);
            Assert.Equal("rope", client.FieldByName("NAME").AsString);
            // Nothing was edited on the client, and neither fetch nor refresh enters its change
            // log.
            Assert.Equal(0, client.ChangeCount);
        }

        [Fact]
        public void BlobsFetchedOnDemandAreLeftOutOfThePacketUntilFetchedOrRead()
        {
            var owner = new Owner();
            var source = new TClientDataSet(owner);
            source.FieldDefs.Add("ID", TFieldType.ftInteger);
            source.FieldDefs.Add("CARE", TFieldType.ftMemo);
            source.CreateDataSet();
            source.FieldByName("ID").ProviderFlags |= TProviderFlags.pfInKey;
            source.AppendRecord(new object[] { 1, "dry soil please" });
            // poFetchBlobsOnDemand keeps the memo out of the packets this provider sends.
            TComponentHelper.SetName(new TDataSetProvider(owner) { DataSet = source, Options = TProviderOptions.poFetchBlobsOnDemand }, "PlantsProvider");
            // With FetchOnDemand false the client does not ask for the missing memo itself, so
            // CARE reads empty until FetchBlobs.
            var client = new TClientDataSet(owner) { ProviderName = "PlantsProvider", FetchOnDemand = false };
            client.Open();
            Assert.Equal("", client.FieldByName("CARE").AsString);
            client.FetchBlobs();
            Assert.Equal("dry soil please", client.FieldByName("CARE").AsString);
            Assert.Equal(0, client.ChangeCount);
            // A second client on the same provider, with FetchOnDemand true, gets the memo as soon
            // as the field is read.
            var onDemand = new TClientDataSet(owner) { ProviderName = "PlantsProvider", FetchOnDemand = true };
            onDemand.Open();
            Assert.Equal("dry soil please", onDemand.FieldByName("CARE").AsString);
        }

        /// <summary>A persistent BCD field AMOUNT whose constraint says it is positive: 5 and 0.5 are taken, -1 refused, and a filter on it shows one record.</summary>
        [Fact]
        public void ABcdFieldsConstraintAndFilterCompareItsValue()
        {
            var owner = new Owner();
            var payments = new TClientDataSet(owner);
            new TIntegerField(owner) { FieldName = "ID", DataSet = payments };
            var amount = new TBCDField(owner) { FieldName = "AMOUNT", Size = 2, Precision = 10, DataSet = payments };
            amount.CustomConstraint = "AMOUNT > 0";
            amount.ConstraintErrorMessage = "amount must be positive";
            payments.CreateDataSet();
            // 5.0 and 0.5 pass AMOUNT > 0 and -1.0 fails it: the check compares the value, and a
            // fraction below 1 still counts as positive.
            payments.AppendRecord(new object[] { 1, 5.0 });
            payments.AppendRecord(new object[] { 2, 0.5 });
            Assert.Contains("amount must be positive", Assert.ThrowsAny<Exception>(() => payments.AppendRecord(new object[] { 3, -1.0 })).Message);
            payments.Cancel();
            // Under AMOUNT > 1 only 5 stays: 0.5 is below 1 and the refused -1 was cancelled, so
            // one record is counted.
            payments.Filter = "AMOUNT > 1";
            payments.Filtered = true;
            Assert.Equal(1, payments.RecordCount);
        }

        /// <summary>A packet dataset's StreamMetaData, which the engine keeps as "don't include metadata", reads back as it was set.</summary>
        [Fact]
        public void APacketDataSetsStreamMetaDataReadsBackAsSet()
        {
            var packet = new TPacketDataSet(new Owner());
            packet.FieldDefs.Add("ID", TFieldType.ftInteger);
            packet.CreateDataSet();
            // Each value is read back right after it is set, false and then true, so both
            // directions are checked.
            packet.StreamMetaData = false;
            Assert.False(packet.StreamMetaData);
            packet.StreamMetaData = true;
            Assert.True(packet.StreamMetaData);
        }
    }
}
