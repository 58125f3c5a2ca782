// Tests of the client dataset filled from a provider over another dataset, on the client-dataset engine stand-in.
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.ADONETDb;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.Provider;
using Xunit;

namespace Elrevia.Vcl.DBClient.Tests
{
    /// <summary>
    /// A concrete Component that owns the datasets, providers and fields each test creates.
    /// </summary>
    public class Owner : Component { }

    /// <summary>
    /// Classes in one xUnit collection do not run in parallel with each other.
    /// </summary>
    [Collection("client datasets")]
    public class ClientDataSetTests
    {
        /// <summary>
        /// Running the class constructor of Elrevia.Vcl.MidasLib.Unit makes its static setup happen
        /// before any test in the class.
        /// </summary>
        static ClientDataSetTests() => RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidasLib.Unit).TypeHandle);

        /// <summary>A table of goods read by 015's ADO.NET connector, the provider's source.</summary>
        internal static TDataSet Goods(Component owner)
        {
            // A DataTable with ID as its primary key, served through the ADO.NET connector. Later
            // tests rely on these five rows: the quantities sum to 38 and the prices to 39, and
            // PRICE * QTY gives 25 + 30 + 24 + 40 + 15 = 134.
            var table = new DataTable("GOODS");
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("NAME", typeof(string)).MaxLength = 20;
            table.Columns.Add("PRICE", typeof(double));
            table.Columns.Add("QTY", typeof(int));
            table.PrimaryKey = new[] { table.Columns[0] };
            table.Rows.Add(1, "pear", 2.5, 10);
            table.Rows.Add(2, "apple", 1.5, 20);
            table.Rows.Add(3, "melon", 12.0, 2);
            table.Rows.Add(4, "grape", 8.0, 5);
            table.Rows.Add(5, "kiwi", 15.0, 1);
            // The connector is opened so the provider can read rows from it at once.
            var goods = new TADONETConnector(owner) { DataTable = table };
            goods.Open();
            return goods;
        }

        /// <summary>A change made on both sides: the source's pear renamed, the client's quantity set.</summary>
        static void Conflict(TClientDataSet client, TDataSet source)
        {
            // Before the client's edit is applied, the source's pear is posted as "pears". The
            // client's own change to pear touches only QTY.
            source.Edit();
            source.FieldByName("NAME").AsString = "pears";
            source.Post();
            client.Edit();
            client.FieldByName("QTY").AsInteger = 11;
            client.Post();
        }

        internal static TClientDataSet Client(Component owner, out TDataSet source)
        {
            source = Goods(owner);
            // The client finds the provider through the name SetName gives it. With
            // ResolveToDataSet, updates are written into the source dataset itself.
            var provider = new TDataSetProvider(owner) { DataSet = source, ResolveToDataSet = true };
            TComponentHelper.SetName(provider, "GoodsProvider");
            var client = new TClientDataSet(owner) { ProviderName = "GoodsProvider" };
            // Opening fetches the data packet from the provider, leaving the client on pear, the
            // first row.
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
            // Only melon (12.0, 2) and kiwi (15.0, 1) have a price over 5 and a quantity under 5.
            // Grape's quantity is exactly 5.
            client.Filter = "PRICE > 5 and QTY < 5";
            client.Filtered = true;
            Assert.Equal(2, client.RecordCount);
        }

        [Fact]
        public void EditsAreLoggedUndoneAndAppliedThroughTheProvider()
        {
            var owner = new Owner();
            TClientDataSet client = Client(owner, out TDataSet source);
            client.Edit();
            client.FieldByName("PRICE").AsFloat = 3.0;
            client.Post();
            // Appending plum puts it last, so Last and Prior land on kiwi, which Delete removes.
            // That gives three changes, with 5 + 1 - 1 = 5 records.
            client.Append();
            client.FieldByName("ID").AsInteger = 6;
            client.FieldByName("NAME").AsString = "plum";
            client.Post();
            client.Last();
            client.Prior();
            client.Delete();
            Assert.Equal(3, client.ChangeCount);
            Assert.Equal(5, client.RecordCount);
            // Undoing the delete brings kiwi back: six records and two changes.
            Assert.True(client.UndoLastChange(true));
            Assert.Equal(2, client.ChangeCount);
            Assert.Equal(6, client.RecordCount);
            // An error limit of -1 applies every change. The result is the number of errors.
            Assert.Equal(0, client.ApplyUpdates(-1));
            Assert.Equal(0, client.ChangeCount);
            Assert.Equal(6, source.RecordCount);
            Assert.True(source.Locate("ID", 1, default(TLocateOptions)));
            Assert.Equal(3.0, source.FieldByName("PRICE").AsFloat);
            Assert.True(source.Locate("NAME", "plum", default(TLocateOptions)));
        }

        /// <summary>A client whose fields carry properties (FIELDPROPS) in its delta.</summary>
        class PropsClient : TClientDataSet
        {
            public PropsClient(Component owner) : base(owner) { }

            /// <summary>
            /// The name and value are written as a one-item list through TWriter. The list is then
            /// prefixed with its length as four bytes and handed to DSBase.AddOptParameter as the
            /// field's FIELDPROPS. For example, a 20-byte list gives a 24-byte block.
            /// </summary>
            public void SetFieldProps(TField field, string name, string value)
            {
                var stream = new TMemoryStream();
                var writer = new TWriter(stream);
                writer.WriteListBegin();
                writer.WriteStr(name);
                writer.WriteStringValue(value);
                writer.WriteListEnd();
                var bytes = new byte[4 + stream.Size];
                BitConverter.GetBytes((int)stream.Size).CopyTo(bytes, 0);
                stream.Position = 0;
                stream.Read(bytes, 4, (int)stream.Size);
                // Both blocks are unmanaged copies made with Marshal, which AddOptParameter
                // receives as pointers.
                IntPtr attr = Marshal.StringToHGlobalAnsi("FIELDPROPS"), data = Marshal.AllocHGlobal(bytes.Length);
                Marshal.Copy(bytes, 0, data, bytes.Length);
                DSBase.AddOptParameter((uint)field.FieldNo, attr, 11u << 16, (uint)bytes.Length, data);
            }
        }

        [Fact]
        public void FieldPropertiesInTheDeltaReachEachOfItsFields()
        {
            var owner = new Owner();
            TDataSet source = Goods(owner);
            var provider = new TDataSetProvider(owner) { DataSet = source, ResolveToDataSet = true };
            TComponentHelper.SetName(provider, "GoodsProvider");
            string labels = null;
            // The handler records the display labels the delta's fields carry when the update
            // reaches the provider, which shows that the properties traveled in the delta.
            provider.set_BeforeUpdateRecord((object sender, TDataSet sourceDS, TCustomClientDataSet deltaDS, TUpdateKind kind, ref bool applied) =>
                labels = deltaDS.FieldByName("NAME").get_DisplayLabel() + "|" + deltaDS.FieldByName("QTY").get_DisplayLabel());
            var client = new PropsClient(owner) { ProviderName = "GoodsProvider" };
            client.Open();
            client.SetFieldProps(client.FieldByName("NAME"), "DisplayLabel", "Goods");
            client.SetFieldProps(client.FieldByName("QTY"), "DisplayLabel", "Quantity");
            client.Edit();
            client.FieldByName("QTY").AsInteger = 11;
            client.Post();
            Assert.Equal(0, client.ApplyUpdates(-1));
            Assert.Equal("Goods|Quantity", labels);
            Assert.True(source.Locate("ID", 1, default(TLocateOptions)));
            Assert.Equal(11, source.FieldByName("QTY").AsInteger);
        }

        /// <summary>
        /// Cancel drops the change, so no change is left and QTY returns to 10. Skip keeps it
        /// pending at 11. Either way the source keeps QTY 10.
        /// </summary>
        [Theory]
        [InlineData(TReconcileAction.raCancel, 0, 10)]
        [InlineData(TReconcileAction.raSkip, 1, 11)]
        public void AnUpdateTheSourceRefusesReachesOnReconcileError(TReconcileAction answer, int changesLeft, int quantity)
        {
            var owner = new Owner();
            TClientDataSet client = Client(owner, out TDataSet source);
            Conflict(client, source);
            string reported = null;
            client.set_OnReconcileError((TCustomClientDataSet dataSet, EReconcileError e, TUpdateKind kind, ref TReconcileAction action) =>
            {
                // The kind's enum name gives "ukModify". The ID shows which record failed.
                reported = kind + " " + dataSet.FieldByName("ID").AsInteger;
                action = answer;
            });
            Assert.Equal(1, client.ApplyUpdates(-1));
            Assert.Equal("ukModify 1", reported);
            Assert.Equal(changesLeft, client.ChangeCount);
            Assert.Equal(quantity, client.FieldByName("QTY").AsInteger);
            Assert.True(source.Locate("ID", 1, default(TLocateOptions)));
            Assert.Equal(10, source.FieldByName("QTY").AsInteger);
        }

        /// <summary>A row request between two packets leaves the source the first packet opened open and in its place, so the next packet goes on from there.</summary>
        [Fact]
        public void ARowRequestBetweenPacketsKeepsTheSourcesPlace()
        {
            var owner = new Owner();
            TDataSet source = Goods(owner);
            // The source is closed, so the provider opens it itself when the first packet is
            // requested.
            source.Close();
            var provider = new TDataSetProvider(owner) { DataSet = source };
            TComponentHelper.SetName(provider, "GoodsProvider");
            // PacketRecords 2 fetches two rows at a time, so RefreshRecord runs while kiwi, melon
            // and grape are still unfetched. The loop then fetches the rest, and all five rows
            // must come in order.
            var client = new TClientDataSet(owner) { ProviderName = "GoodsProvider", PacketRecords = 2 };
            client.Open();
            client.RefreshRecord();
            string names = "";
            for (client.First(); !client.Eof; client.Next())
                names += client.FieldByName("NAME").AsString + " ";
            Assert.Equal("pear apple melon grape kiwi ", names);
        }

        /// <summary>
        /// Tools held by a client dataset with a unique primary index: a second record with CODE 102 is refused there,
        /// and when a client of its provider inserts one, the key violation comes back as an update error.
        /// </summary>
        [Fact]
        public void AUniqueIndexRefusesASecondRecordWithItsKey()
        {
            var owner = new Owner();
            var tools = new TClientDataSet(owner);
            tools.FieldDefs.Add("CODE", TFieldType.ftInteger);
            tools.FieldDefs.Add("TITLE", TFieldType.ftString, 20);
            tools.IndexDefs.Add("PK", "CODE", TIndexOptions.ixPrimary | TIndexOptions.ixUnique);
            tools.CreateDataSet();
            tools.AppendRecord(new object[] { 101, "saw" });
            tools.AppendRecord(new object[] { 102, "drill" });
            // The third append repeats CODE 102 and must fail with a key violation.
            Assert.Contains("Key violation", Assert.ThrowsAny<Exception>(() => tools.AppendRecord(new object[] { 102, "plane" })).Message);
            // Cancel discards the insert the failed append left in progress.
            tools.Cancel();
            TComponentHelper.SetName(new TDataSetProvider(owner) { DataSet = tools, ResolveToDataSet = true }, "ToolsProvider");
            var client = new TClientDataSet(owner) { ProviderName = "ToolsProvider" };
            client.Open();
            client.AppendRecord(new object[] { 102, "plane" });
            string reported = null;
            // The full report must be "ukInsert Key violation", so the error's message is exactly
            // "Key violation".
            client.set_OnReconcileError((TCustomClientDataSet dataSet, EReconcileError e, TUpdateKind kind, ref TReconcileAction action) => reported = kind + " " + e.Message);
            Assert.Equal(1, client.ApplyUpdates(-1));
            Assert.Equal("ukInsert Key violation", reported);
            Assert.Equal(2, tools.RecordCount);
        }

        /// <summary>With MaxErrors 0 the provider stops at pear's conflict (cancelled): apple's change stays pending and goes through on the next apply.</summary>
        [Fact]
        public void AChangePastTheErrorLimitStaysPending()
        {
            var owner = new Owner();
            TClientDataSet client = Client(owner, out TDataSet source);
            Conflict(client, source);
            client.Next();
            client.Edit();
            client.FieldByName("QTY").AsInteger = 21;
            client.Post();
            client.set_OnReconcileError((TCustomClientDataSet dataSet, EReconcileError e, TUpdateKind kind, ref TReconcileAction action) => action = TReconcileAction.raCancel);
            // With MaxErrors 0, applying stops at pear's conflict and returns one error. The
            // handler cancels pear's change, so only apple's QTY 21 remains in the log, and the
            // source still holds 20.
            Assert.Equal(1, client.ApplyUpdates(0));
            Assert.Equal(1, client.ChangeCount);
            Assert.True(source.Locate("ID", 2, default(TLocateOptions)));
            Assert.Equal(20, source.FieldByName("QTY").AsInteger);
            // On the second apply only apple's change is left, and it goes through.
            Assert.Equal(0, client.ApplyUpdates(0));
            Assert.Equal(21, source.FieldByName("QTY").AsInteger);
        }

        /// <summary>
        /// The source's key finds the server's record, whose values that differ from the old ones come back as the
        /// conflict: a correction (QTY 12 set by the handler) and a merge take the server's values for the fields the
        /// user did not change; either change stays pending and the next apply sends it over the server's record.
        /// </summary>
        [Theory]
        [InlineData(TReconcileAction.raCorrect, "pears", 12)]
        [InlineData(TReconcileAction.raMerge, "pears", 11)]
        public void ACorrectedOrMergedChangeStaysPendingOverTheServersValues(TReconcileAction answer, string name, int quantity)
        {
            var owner = new Owner();
            TClientDataSet client = Client(owner, out TDataSet source);
            Conflict(client, source);
            object unchangedOnServer = 0;
            client.set_OnReconcileError((TCustomClientDataSet dataSet, EReconcileError e, TUpdateKind kind, ref TReconcileAction action) =>
            {
                // CurValue holds the server's value only where it differs from the old one. NAME
                // comes back as "pears", while QTY, unchanged on the server, comes back null.
                Assert.Equal("pears", dataSet.FieldByName("NAME").CurValue);
                unchangedOnServer = dataSet.FieldByName("QTY").CurValue;
                // For a correction, the handler's new value 12 replaces the client's 11. A merge
                // keeps 11. In both cases NAME takes "pears" from the server.
                if (answer == TReconcileAction.raCorrect) dataSet.FieldByName("QTY").NewValue = 12;
                action = answer;
            });
            Assert.Equal(1, client.ApplyUpdates(-1));
            Assert.Null(unchangedOnServer);
            Assert.Equal(1, client.ChangeCount);
            Assert.Equal(1, client.FieldByName("ID").AsInteger);
            Assert.Equal(name, client.FieldByName("NAME").AsString);
            Assert.Equal(quantity, client.FieldByName("QTY").AsInteger);
            // The change left pending is applied over the server's record, so the source ends with
            // the client's name and quantity.
            Assert.Equal(0, client.ApplyUpdates(-1));
            Assert.True(source.Locate("ID", 1, default(TLocateOptions)));
            Assert.Equal(name, source.FieldByName("NAME").AsString);
            Assert.Equal(quantity, source.FieldByName("QTY").AsInteger);
        }

        /// <summary>A client of a read-only provider is read-only: it refuses a delete, an edit and an insert.</summary>
        [Fact]
        public void AReadOnlyProvidersClientRefusesChanges()
        {
            var owner = new Owner();
            TDataSet source = Goods(owner);
            // poReadOnly makes the client's CanModify false, so each change below throws and no
            // record or change is added.
            TComponentHelper.SetName(new TDataSetProvider(owner) { DataSet = source, Options = TProviderOptions.poReadOnly }, "ReadOnlyProvider");
            var client = new TClientDataSet(owner) { ProviderName = "ReadOnlyProvider" };
            client.Open();
            Assert.False(client.CanModify);
            Assert.ThrowsAny<Exception>(() => client.Delete());
            Assert.ThrowsAny<Exception>(() => client.Edit());
            Assert.ThrowsAny<Exception>(() => client.Append());
            Assert.Equal(5, client.RecordCount);
            Assert.Equal(0, client.ChangeCount);
            Assert.Equal(5, source.RecordCount);
        }

        [Fact]
        public void KeysRangesAndFilterExpressions()
        {
            var owner = new Owner();
            TClientDataSet client = Client(owner, out _);
            // Fig is appended with no PRICE, so its price is null.
            client.Append();
            client.FieldByName("ID").AsInteger = 6;
            client.FieldByName("NAME").AsString = "Fig";
            client.Post();
            client.IndexFieldNames = "PRICE";
            // No price is exactly 9.0. FindNearest moves to the next price above it, melon's 12.0.
            Assert.False(client.FindKey(new object[] { 9.0 }));
            client.FindNearest(new object[] { 9.0 });
            Assert.Equal("melon", client.FieldByName("NAME").AsString);
            // The range from 2.0 to 12.0 keeps pear (2.5), grape (8.0) and melon (12.0). Both
            // bounds are included.
            client.SetRange(new object[] { 2.0 }, new object[] { 12.0 });
            Assert.Equal(3, client.RecordCount);
            client.CancelRange();
            Assert.Equal(6, client.RecordCount);
            client.Filtered = true;
            // The expected counts are: apple and grape contain "ap"; pear, melon and Fig have IDs
            // 1, 3 and 6; only Fig matches case-blind; Fig has no price; and only pear starts with
            // "p".
            foreach (var expected in new[] { Tuple.Create("NAME LIKE '%ap%'", 2), Tuple.Create("ID IN (1, 3, 6)", 3),
                Tuple.Create("UPPER(NAME) = 'FIG'", 1), Tuple.Create("PRICE IS NULL", 1), Tuple.Create("NAME = 'p*'", 1) })
            {
                client.Filter = expected.Item1;
                Assert.Equal(expected.Item2, client.RecordCount);
            }
        }

        /// <summary>Parts in bins: a key or range typed into the fields takes every field of the index.</summary>
        [Fact]
        public void AKeyOrRangeTypedIntoTheFieldsTakesEveryFieldOfTheIndex()
        {
            var parts = new TClientDataSet(new Owner());
            parts.FieldDefs.Add("NAME", TFieldType.ftString, 10);
            parts.FieldDefs.Add("BIN", TFieldType.ftInteger);
            parts.FieldDefs.Add("QTY", TFieldType.ftInteger);
            parts.CreateDataSet();
            foreach (object[] part in new[] { new object[] { "box", 1, 5 }, new object[] { "nut", 2, 40 }, new object[] { "washer", 2, 60 }, new object[] { "bolt", 1, 30 } })
                parts.AppendRecord(part);
            parts.IndexFieldNames = "NAME";
            // The local functions run on parts. GotoKey fills the key buffer through the NAME
            // field, and Names lists the records visible in index order.
            bool GotoKey(string name) { parts.SetKey(); parts.FieldByName("NAME").AsString = name; return parts.GotoKey(); }
            string Names() { string names = ""; for (parts.First(); !parts.Eof; parts.Next()) names += parts.FieldByName("NAME").AsString + " "; return names; }
            Assert.True(GotoKey("washer"));
            Assert.Equal("washer", parts.FieldByName("NAME").AsString);
            Assert.False(GotoKey("zzz"));
            parts.SetKey();
            parts.FieldByName("NAME").AsString = "brz";
            // In NAME order (bolt, box, nut, washer), "brz" sorts after "box", so GotoNearest
            // lands on nut.
            parts.GotoNearest();
            Assert.Equal("nut", parts.FieldByName("NAME").AsString);
            parts.SetRangeStart();
            parts.FieldByName("NAME").AsString = "c";
            parts.SetRangeEnd();
            parts.FieldByName("NAME").AsString = "o";
            // The range from "c" to "o" keeps nut alone. Washer sorts after "o".
            parts.ApplyRange();
            Assert.Equal("nut ", Names());
            // EditRangeEnd changes only the end bound. "c" stays as the start, so the range now
            // keeps nut and washer.
            parts.EditRangeEnd();
            parts.FieldByName("NAME").AsString = "x";
            parts.ApplyRange();
            Assert.Equal("nut washer ", Names());
            // On BIN;QTY the order is box (1, 5), bolt (1, 30), nut (2, 40) and washer (2, 60).
            // The range (1, 10) to (2, 50) keeps bolt and nut, because both fields of the key are
            // compared.
            parts.IndexFieldNames = "BIN;QTY";
            parts.SetRangeStart();
            parts.FieldByName("BIN").AsInteger = 1;
            parts.FieldByName("QTY").AsInteger = 10;
            parts.SetRangeEnd();
            parts.FieldByName("BIN").AsInteger = 2;
            parts.FieldByName("QTY").AsInteger = 50;
            parts.ApplyRange();
            Assert.Equal("bolt nut ", Names());
        }

        /// <summary>A value longer than its field in bytes, read from a file, is cut on a character boundary.</summary>
        [Fact]
        public void TextLongerThanItsFieldIsReadCutOnACharacterBoundary()
        {
            var streets = new TClientDataSet(new Owner());
            streets.FieldDefs.Add("STREET", TFieldType.ftString, 20);
            streets.CreateDataSet();
            // "Grünstraße" takes 12 bytes in UTF-8, with ü and ß taking two bytes each.
            streets.AppendRecord(new object[] { "Grünstraße" });
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "i85streets.xml");
            streets.SaveToFile(file, TDataPacketFormat.dfXML);
            // The saved file's field width is changed from 20 to 10 so the stored value becomes
            // too long on loading.
            System.IO.File.WriteAllText(file, System.IO.File.ReadAllText(file).Replace("WIDTH=\"20\"", "WIDTH=\"10\""));
            var loaded = new TClientDataSet(new Owner());
            loaded.LoadFromFile(file);
            // G, r, ü, n, s, t, r and a take 9 bytes. Adding ß would make 11, more than 10, so the
            // value is cut after "a".
            Assert.Equal("Grünstra", loaded.FieldByName("STREET").AsString);
        }

        /// <summary>A value set longer than its field in bytes is cut on a character boundary, before a three-byte character too.</summary>
        [Fact]
        public void TextSetLongerThanItsFieldIsCutOnACharacterBoundary()
        {
            var words = new TClientDataSet(new Owner());
            words.FieldDefs.Add("WORD", TFieldType.ftString, 10);
            words.CreateDataSet();
            // Eight ASCII bytes plus the three-byte € make 11. The € does not fit in 10, so it is
            // dropped whole, and the x after it goes too.
            words.AppendRecord(new object[] { "abcdefgh€x" });
            Assert.Equal("abcdefgh", words.FieldByName("WORD").AsString);
        }

        /// <summary>A character past ASCII takes two to four bytes: Locate and filters find each name whole, a prefix counts its bytes, and a field named past ASCII is found.</summary>
        [Fact]
        public void LocateAndFiltersFindTextPastAscii()
        {
            var places = new TClientDataSet(new Owner());
            places.FieldDefs.Add("STRAßE", TFieldType.ftString, 30);
            places.CreateDataSet();
            // The null entry gives one record with no value, for the IS NULL filter.
            foreach (string name in new[] { "Łódź", "Grünstraße", "São Paulo €5", "Zürich", null }) places.AppendRecord(new object[] { name });
            Assert.True(places.Locate("STRAßE", "Łódź", default(TLocateOptions)));
            Assert.True(places.Locate("STRAßE", "Grünstraße", default(TLocateOptions)));
            places.Filtered = true;
            string counts = "";
            // Each filter counts one record except 'Zä*', which matches nothing since "Zürich"
            // begins with "Zü". That gives "111011".
            foreach (string filter in new[] { "STRAßE = 'Łódź'", "STRAßE = 'Grünstraße'", "STRAßE = 'São Paulo €5'", "STRAßE = 'Zä*'", "STRAßE = 'Zü*'", "STRAßE IS NULL" })
            {
                places.Filter = filter;
                counts += places.RecordCount;
            }
            Assert.Equal("111011", counts);
        }

        [Fact]
        public void EachIndexSortsByItsOwnFieldsAndFlags()
        {
            var shops = new TClientDataSet(new Owner());
            shops.FieldDefs.Add("SHOP", TFieldType.ftInteger);
            shops.FieldDefs.Add("REGION", TFieldType.ftString, 10);
            shops.FieldDefs.Add("SALES", TFieldType.ftInteger);
            shops.IndexDefs.Add("bySalesDesc", "SALES", TIndexOptions.ixDescending);
            // DescFields sorts SHOP descending inside each REGION. The result is east 6, 5; north
            // 3, 1; south 4, 2, which gives "653142".
            shops.IndexDefs.Add("byRegion", "REGION;SHOP", 0);
            shops.IndexDefs.Find("byRegion").DescFields = "SHOP";
            shops.CreateDataSet();
            foreach (object[] shop in new[] { new object[] { 1, "north", 40 }, new object[] { 2, "south", 5 }, new object[] { 3, "north", 12 },
                new object[] { 4, "south", 30 }, new object[] { 5, "east", 7 }, new object[] { 6, "east", 1 } })
                shops.AppendRecord(shop);
            string Order(string index)
            {
                shops.IndexName = index;
                string order = "";
                for (shops.First(); !shops.Eof; shops.Next()) order += shops.FieldByName("SHOP").AsString;
                return order;
            }
            Assert.Equal("653142", Order("byRegion"));
            Assert.Equal("143526", Order("bySalesDesc"));
        }

        [Fact]
        public void ChangesRevertedOneByOneOrAllTogether()
        {
            var owner = new Owner();
            TClientDataSet client = Client(owner, out _);
            // UndoLastChange returns false when nothing has been logged.
            Assert.False(client.UndoLastChange(true));
            client.Edit();
            client.FieldByName("QTY").AsInteger = 1;
            client.Post();
            client.Edit();
            client.FieldByName("NAME").AsString = "nashi";
            client.Post();
            client.Next();
            client.Delete();
            Assert.Equal(3, client.ChangeCount);
            client.First();
            // RevertRecord removes both of pear's logged changes at once, leaving only apple's
            // delete. CancelUpdates then restores apple.
            client.RevertRecord();
            Assert.Equal("pear", client.FieldByName("NAME").AsString);
            Assert.Equal(10, client.FieldByName("QTY").AsInteger);
            Assert.Equal(1, client.ChangeCount);
            client.CancelUpdates();
            Assert.Equal(0, client.ChangeCount);
            Assert.Equal(5, client.RecordCount);
        }

        /// <summary>With logging off, apple's delete takes effect unlogged, and pear, changed before, keeps its logged change with its later value.</summary>
        [Fact]
        public void WithLoggingOffADeleteRemovesTheRecordAndALoggedChangeStays()
        {
            TClientDataSet client = Client(new Owner(), out TDataSet source);
            client.Edit();
            client.FieldByName("QTY").AsInteger = 11;
            client.Post();
            // With LogChanges off, the edit to 12 updates pear's logged change rather than adding
            // one. Apple's delete is not logged, so applying the updates leaves apple in the
            // source.
            client.LogChanges = false;
            client.Edit();
            client.FieldByName("QTY").AsInteger = 12;
            client.Post();
            Assert.True(client.Locate("NAME", "apple", default(TLocateOptions)));
            client.Delete();
            Assert.Equal(4, client.RecordCount);
            Assert.False(client.Locate("NAME", "apple", default(TLocateOptions)));
            Assert.Equal(1, client.ChangeCount);
            Assert.Equal(0, client.ApplyUpdates(-1));
            Assert.Equal(5, source.RecordCount);
            Assert.True(source.Locate("NAME", "pear", default(TLocateOptions)));
            Assert.Equal(12, source.FieldByName("QTY").AsInteger);
        }

        /// <summary>Pear edited, apple deleted, fig inserted: each status filter shows the records of its status, an empty one the current records.</summary>
        [Fact]
        public void AStatusFilterShowsTheRecordsOfItsStatus()
        {
            TClientDataSet client = Client(new Owner(), out _);
            client.Edit();
            client.FieldByName("QTY").AsInteger = 11;
            client.Post();
            client.Next();
            client.Delete();
            client.AppendRecord(new object[] { 6, "fig" });
            string names = "";
            // Zero, cast to the set, shows the current records: the unmodified ones, pear and fig,
            // without the deleted apple.
            foreach (TUpdateStatusSet filter in new TUpdateStatusSet[] { TUpdateStatusSet.usDeleted, TUpdateStatusSet.usInserted, TUpdateStatusSet.usModified, TUpdateStatusSet.usUnmodified, 0 })
            {
                client.StatusFilter = filter;
                for (client.First(); !client.Eof; client.Next()) names += client.FieldByName("NAME").AsString + " ";
                names += "| ";
            }
            Assert.Equal("apple | fig | pear | melon grape kiwi | pear melon grape kiwi fig | ", names);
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
            // The change log is saved with the data, so the loaded copy still counts one change
            // while pear's unchanged price stays 2.5.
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
            // The client is closed so persistent fields can be created from its four FieldDefs
            // before the aggregates are attached.
            client.Close();
            foreach (TFieldDef def in new[] { client.FieldDefs[0], client.FieldDefs[1], client.FieldDefs[2], client.FieldDefs[3] })
                def.CreateField(client, null, def.Name, true);
            var total = new TAggregateField(owner) { FieldName = "TOTAL", Expression = "SUM(PRICE * QTY)", Active = true };
            total.DataSet = client;
            var count = new TAggregateField(owner) { FieldName = "ROWS", Expression = "COUNT(*)", Active = true };
            count.DataSet = client;
            TAggregate quantity = client.Aggregates.Add();
            quantity.Expression = "SUM(QTY)";
            quantity.Active = true;
            int updates = 0;
            quantity.set_OnUpdate(aggregate => updates++);
            client.AggregatesActive = true;
            client.Open();
            // The sums are 134 for PRICE * QTY and 38 for QTY. Editing pear to 12 and then
            // deleting it removes pear's 2.5 * 10 = 25 and its 10 units, giving 109 and 28. The
            // OnUpdate handler has run three times by the end.
            Assert.Equal(25 + 30 + 24 + 40 + 15.0, total.Value);
            Assert.Equal(38.0, quantity.Value());
            Assert.Equal(5, count.Value);
            client.Edit();
            client.FieldByName("QTY").AsInteger = 12;
            client.Post();
            client.Delete();
            Assert.Equal(30 + 24 + 40 + 15.0, total.Value);
            Assert.Equal(4, count.Value);
            Assert.Equal(28.0, quantity.Value());
            Assert.Equal(3, updates);
        }

        /// <summary>A sum whose values have all been cleared is Null, whatever value the record's buffer held before.</summary>
        [Fact]
        public void ASumOfClearedValuesIsNull()
        {
            var owner = new Owner();
            TClientDataSet client = Client(owner, out _);
            client.Close();
            foreach (TFieldDef def in new[] { client.FieldDefs[0], client.FieldDefs[1], client.FieldDefs[2], client.FieldDefs[3] })
                def.CreateField(client, null, def.Name, true);
            var total = new TAggregateField(owner) { FieldName = "TOTAL", Expression = "SUM(PRICE)", Active = true };
            total.DataSet = client;
            client.AggregatesActive = true;
            client.Open();
            client.Edit();
            // Pear keeps 0.1. The loop below clears every price from the last record back,
            // stopping at ID 1.
            client.FieldByName("PRICE").AsFloat = 0.1;
            client.Post();
            client.Last();
            while (client.FieldByName("ID").AsInteger != 1)
            {
                client.Edit();
                client.FieldByName("PRICE").Clear();
                client.Post();
                client.Prior();
            }
            // Only pear's 0.1 is left in the sum. Clearing it too makes the sum Null, neither 0
            // nor the buffer's earlier value.
            Assert.Equal(0.1, total.Value);
            client.Edit();
            client.FieldByName("PRICE").Clear();
            client.Post();
            Assert.True(Elrevia.Vcl.Variants.Unit.VarIsNull(total.Value));
        }

        /// <summary>An aggregate added to an open client gives its value at once, follows an edit and a new expression, and is Null with aggregates off.</summary>
        [Fact]
        public void AnAggregateAddedToAnOpenDataSetGivesItsValueAtOnce()
        {
            TClientDataSet client = Client(new Owner(), out _);
            TAggregate quantity = client.Aggregates.Add();
            quantity.Expression = "SUM(QTY)";
            // The aggregate is switched on after AggregatesActive, so the client is already open
            // when it starts computing. It gives 38 at once, then 38 - 10 + 12 = 40 after the
            // edit, and the price total 39 after its expression changes.
            client.AggregatesActive = true;
            quantity.Active = true;
            Assert.Equal(38.0, quantity.Value());
            client.Edit();
            client.FieldByName("QTY").AsInteger = 12;
            client.Post();
            Assert.Equal(40.0, quantity.Value());
            quantity.Expression = "SUM(PRICE)";
            Assert.Equal(39.0, quantity.Value());
            client.AggregatesActive = false;
            Assert.True(Elrevia.Vcl.Variants.Unit.VarIsNull(quantity.Value()));
        }

        [Fact]
        public void AByteArrayColumnIsServedAndReadBackEqual()
        {
            var owner = new Owner();
            var table = new DataTable("FILES");
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("DATA", typeof(byte[]));
            table.Rows.Add(1, new byte[] { 0, 1, 2, 255 });
            // The second row holds 300 zero bytes.
            table.Rows.Add(2, new byte[300]);
            var files = new TADONETConnector(owner) { DataTable = table };
            files.Open();
            TComponentHelper.SetName(new TDataSetProvider(owner) { DataSet = files }, "FilesProvider");
            var client = new TClientDataSet(owner) { ProviderName = "FilesProvider" };
            client.Open();
            Assert.Equal(new byte[] { 0, 1, 2, 255 }, Bytes(client.FieldByName("DATA")));
            client.Next();
            Assert.Equal(new byte[300], Bytes(client.FieldByName("DATA")));
        }

        /// <summary>
        /// The blob is written into a memory stream, which is rewound and read into an array of
        /// exactly its size. The cast throws on a field that is not a blob.
        /// </summary>
        static byte[] Bytes(TField blob)
        {
            var stream = new TMemoryStream();
            ((TBlobField)blob).SaveToStream(stream);
            var bytes = new byte[stream.Size];
            stream.Position = 0;
            stream.ReadBuffer(bytes, bytes.Length);
            return bytes;
        }

        [Fact]
        public void BlobsWrittenUndoneAndSaved()
        {
            var owner = new Owner();
            var notes = new TClientDataSet(owner);
            notes.FieldDefs.Add("ID", TFieldType.ftInteger);
            notes.FieldDefs.Add("NOTE", TFieldType.ftMemo);
            notes.FieldDefs.Add("PIC", TFieldType.ftBlob);
            notes.CreateDataSet();
            notes.Append();
            notes.FieldByName("ID").AsInteger = 1;
            notes.FieldByName("NOTE").AsString = "first note";
            var picture = new TMemoryStream();
            picture.Write(new byte[] { 1, 2, 3 }, 3);
            picture.Position = 0;
            ((TBlobField)notes.FieldByName("PIC")).LoadFromStream(picture);
            notes.Post();
            notes.Edit();
            notes.FieldByName("NOTE").AsString = "second";
            notes.Post();
            Assert.Equal("second", notes.FieldByName("NOTE").AsString);
            // The undo removes only the NOTE edit. The appended record, with its first note and
            // its three-byte picture, stays and is saved.
            notes.UndoLastChange(true);
            Assert.Equal("first note", notes.FieldByName("NOTE").AsString);
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "notes.cds");
            notes.SaveToFile(file, TDataPacketFormat.dfBinary);
            var loaded = new TClientDataSet(owner);
            loaded.LoadFromFile(file);
            Assert.Equal("first note", loaded.FieldByName("NOTE").AsString);
            Assert.Equal(3, ((TBlobField)loaded.FieldByName("PIC")).BlobSize);
        }

        /// <summary>A .NET DateTime and decimal in AppendRecord and InsertRecord are stored in date, currency and BCD fields.</summary>
        [Fact]
        public void AppendedAndInsertedDatesAndDecimalsAreStored()
        {
            var stock = new TClientDataSet(new Owner());
            stock.FieldDefs.Add("ID", TFieldType.ftInteger);
            stock.FieldDefs.Add("WHEN", TFieldType.ftDateTime);
            stock.FieldDefs.Add("PRICE", TFieldType.ftCurrency);
            // The BCD field is created with size 2.
            stock.FieldDefs.Add("AMT", TFieldType.ftBCD, 2);
            stock.CreateDataSet();
            stock.AppendRecord(new object[] { 1, new DateTime(2024, 5, 6), 12.5m, 3.25m });
            stock.InsertRecord(new object[] { 2, new DateTime(2023, 1, 31), 0.75m, 10m });
            // Indexing on ID lists record 1 before record 2, wherever InsertRecord put record 2.
            stock.IndexFieldNames = "ID";
            string rows = "";
            for (stock.First(); !stock.Eof; stock.Next())
                rows += $"{stock.FieldByName("WHEN").AsDateTime.ToDateTime():yyyy-MM-dd} {stock.FieldByName("PRICE").AsString} {stock.FieldByName("AMT").AsString};";
            Assert.Equal("2024-05-06 12.5 3.25;2023-01-31 0.75 10;", rows);
        }
    }
}
