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
            client.OnCalcFields += d => { twice.AsFloat = kg.AsFloat * 2; idx.AsInteger = id.AsInteger - 1; heavy.AsBoolean = kg.AsFloat > 2; };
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
    }
}
