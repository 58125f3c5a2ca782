// Tests of a client dataset's calculated fields, set in OnCalcFields and kept past the engine's record.
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Db;
using Xunit;

namespace Elrevia.Vcl.DBClient.Tests
{
    [Collection("client datasets")]
    public class CalculatedFieldTests
    {
        static CalculatedFieldTests() => RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidasLib.Unit).TypeHandle);

        /// <summary>
        /// Sets the name and kind before attaching the field to ds, then returns the same typed
        /// field so the test can read it directly; the kind defaults to a data field.
        /// </summary>
        static T Add<T>(TDataSet ds, T field, string name, TFieldKind kind = TFieldKind.fkData) where T : TField
        {
            field.FieldName = name;
            field.FieldKind = kind;
            field.DataSet = ds;
            return field;
        }

        [Fact]
        public void CalculatedValuesWhoseFirstBytesAreZeroAreNotNull()
        {
            var owner = new Owner();
            var client = new TClientDataSet(owner);
            var id = Add(client, new TIntegerField(owner), "ID");
            var kg = Add(client, new TFloatField(owner), "KG");
            var twice = Add(client, new TFloatField(owner), "TWICE", TFieldKind.fkCalculated);
            var idx = Add(client, new TIntegerField(owner), "IDX", TFieldKind.fkCalculated);
            var heavy = Add(client, new TBooleanField(owner), "HEAVY", TFieldKind.fkCalculated);
            // With ID 1 and KG 1.5 the handler gives TWICE 3.0, IDX 0 and HEAVY false; the zero
            // and false values must still read as not null.
            client.OnCalcFields += d => { twice.AsFloat = kg.AsFloat * 2; idx.AsInteger = id.AsInteger - 1; heavy.AsBoolean = kg.AsFloat > 2; };
            // CreateDataSet builds the in-memory dataset from the fields added above.
            client.CreateDataSet();
            client.Append();
            id.AsInteger = 1;
            kg.AsFloat = 1.5;
            client.Post();
            Assert.Equal(3.0, twice.AsFloat);
            Assert.False(idx.IsNull);
            Assert.Equal(0, idx.AsInteger);
            Assert.False(heavy.IsNull);
            Assert.False(heavy.AsBoolean);
        }

        /// <summary>An internal calculated field, made from its definition or by hand, holds what OnCalcFields gives and sorts by it.</summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void InternalCalculatedValuesAreStoredAndIndexed(bool fromDefinition)
        {
            var owner = new Owner();
            var client = new TClientDataSet(owner);
            // When true, NEG comes from a FieldDef marked InternalCalcField; when false, it is a
            // field made with kind fkInternalCalc. Either way the assert below expects
            // fkInternalCalc.
            if (fromDefinition)
            {
                client.FieldDefs.Add("KG", TFieldType.ftFloat);
                TFieldDef negative = client.FieldDefs.AddFieldDef();
                negative.Name = "NEG";
                negative.DataType = TFieldType.ftFloat;
                negative.InternalCalcField = true;
            }
            else
            {
                Add(client, new TFloatField(owner), "KG");
                Add(client, new TFloatField(owner), "NEG", TFieldKind.fkInternalCalc);
            }
            client.OnCalcFields += d => d.FieldByName("NEG").AsFloat = -d.FieldByName("KG").AsFloat;
            client.CreateDataSet();
            // Each record supplies only KG, so NEG comes from the handler: 1.5, 3.0 and 2.0 give
            // -1.5, -3 and -2.
            foreach (double kg in new[] { 1.5, 3.0, 2.0 }) client.AppendRecord(new object[] { kg });
            Assert.Equal(TFieldKind.fkInternalCalc, client.FieldByName("NEG").FieldKind);
            // Indexing on NEG needs its values stored in the records; in ascending order they read
            // -3, -2, -1.5.
            client.IndexFieldNames = "NEG";
            string order = "";
            for (client.First(); !client.Eof; client.Next()) order += client.FieldByName("NEG").AsFloat + ";";
            Assert.Equal("-3;-2;-1.5;", order);
        }

        /// <summary>
        /// A store whose TOTAL is defined as internal calculated and set by OnCalcFields in the dsInternalCalc state
        /// only: its records read from a file saved without the handler, appended from a packet, inserted and edited each store their TOTAL.
        /// </summary>
        [Fact]
        public void InternalCalculatedFieldsAreComputedAsTheEngineStoresEachRecord()
        {
            var owner = new Owner();
            var saved = new TClientDataSet(owner);
            saved.FieldDefs.Add("NAME", TFieldType.ftString, 10);
            saved.FieldDefs.Add("QTY", TFieldType.ftInteger);
            saved.FieldDefs.Add("PRICE", TFieldType.ftFloat);
            TFieldDef total = saved.FieldDefs.AddFieldDef();
            total.Name = "TOTAL";
            total.DataType = TFieldType.ftFloat;
            // The saved dataset has no OnCalcFields handler, so its TOTAL values stay unset in the
            // file.
            total.InternalCalcField = true;
            saved.CreateDataSet();
            saved.AppendRecord(new object[] { "rope", 3, 4.5 });
            saved.AppendRecord(new object[] { "tarp", 2, 10.0 });
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "store.cds");
            // The file holds rope (3 × 4.5) and tarp (2 × 10.0); after emptying, saved holds only
            // lamp, and that is what AppendData carries over.
            saved.SaveToFile(file, TDataPacketFormat.dfBinary);
            saved.EmptyDataSet();
            saved.AppendRecord(new object[] { "lamp", 1, 15.5 });
            var store = new TClientDataSet(owner);
            // TOTAL is set only when the engine stores a record, which is the dsInternalCalc
            // state, not on ordinary calculated-field passes.
            store.OnCalcFields += d => { if (d.State == TDataSetState.dsInternalCalc) d.FieldByName("TOTAL").AsFloat = d.FieldByName("QTY").AsInteger * d.FieldByName("PRICE").AsFloat; };
            store.LoadFromFile(file);
            store.AppendData(saved.Data, true);
            // The records get TOTALs of rope 13.5, tarp 20, lamp 15.5 and pegs 3, so ascending
            // order is pegs, rope, lamp, tarp.
            store.AppendRecord(new object[] { "pegs", 12, 0.25 });
            store.IndexFieldNames = "TOTAL";
            string Names() { string names = ""; for (store.First(); !store.Eof; store.Next()) names += store.FieldByName("NAME").AsString + " "; return names; }
            Assert.Equal("pegs rope lamp tarp ", Names());
            // In TOTAL order the first record is pegs; QTY 100 gives it 25, which moves it after
            // tarp.
            store.First();
            store.Edit();
            store.FieldByName("QTY").AsInteger = 100;
            store.Post();
            Assert.Equal("rope lamp tarp pegs ", Names());
        }
    }
}
