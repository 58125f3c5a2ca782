/*
 * Tests for query parameters. `ParseSQL` replaces placeholders with "?" and can create a parameter
 * for each one. Parameters hold typed values and copy them by name between collections. A
 * parameter can also take its name, type and value from a field.
 */
using Elrevia.Vcl.Db;
using Xunit;

namespace Elrevia.Vcl.Db.Tests
{
    public class ParamTests
    {
        [Fact]
        public void ParseSQLMakesAParameterPerPlaceholder()
        {
            var ps = new TParams();
            // The true argument makes ParseSQL create parameters. The colon inside the quoted
            // ':skip' is left as text.
            string sql = ps.ParseSQL("select * from Orders where ID = :ID and Note <> ':skip' and Total > :Min", true);
            Assert.Equal("select * from Orders where ID = ? and Note <> ':skip' and Total > ?", sql);
            Assert.Equal(2, ps.Count);
            Assert.Equal("ID", ps[0].Name);
            Assert.Equal("Min", ps[1].Name);
            // With false, no parameters are made. A doubled colon becomes one literal colon, so
            // "a::b :c" becomes "a:b ?".
            Assert.Equal("a:b ?", new TParams().ParseSQL("a::b :c", false));
        }

        [Fact]
        public void ParametersTakeTypedValuesAndAssignByName()
        {
            var ps = new TParams();
            TParam id = ps.CreateParam(TFieldType.ftInteger, "ID", TParamType.ptInput);
            TParam name = ps.CreateParam(TFieldType.ftString, "Name", TParamType.ptInput);
            Assert.True(id.IsNull);
            id.AsInteger = 7;
            name.AsString = "Ada";
            Assert.Equal("7", id.AsString);
            Assert.Equal(TFieldType.ftInteger, id.DataType);

            var other = new TParams();
            other.CreateParam(TFieldType.ftString, "name", TParamType.ptInput);
            other.CreateParam(TFieldType.ftString, "Extra", TParamType.ptInput);
            // Values are matched by name without regard to case, so "name" gets "Ada" and "Extra",
            // which has no match, stays null.
            other.AssignValues(ps);
            Assert.Equal("Ada", other.ParamByName("NAME").AsString);
            Assert.True(other.ParamByName("Extra").IsNull);

            var copy = new TParams();
            copy.Assign(ps);
            Assert.True(copy.IsEqual(ps));
            // Assign made a separate copy, so changing the copy's value makes IsEqual false.
            copy[0].AsInteger = 8;
            Assert.False(copy.IsEqual(ps));
            Assert.Throws<EDatabaseError>(() => ps.ParamByName("Missing"));
        }

        [Fact]
        public void AParameterTakesAFieldsNameTypeAndValue()
        {
            var ds = new MemDataSet();
            var total = FieldTests.Add(ds, new TFloatField(ds), "Total");
            ds.Open();
            ds.Append();
            total.AsFloat = 9.75;
            var p = new TParams().CreateParam(TFieldType.ftUnknown, "", TParamType.ptInput);
            // An empty unknown-typed parameter takes the field's name, its ftFloat type and its
            // current value.
            p.AssignField(total);
            Assert.Equal("Total", p.Name);
            Assert.Equal(TFieldType.ftFloat, p.DataType);
            Assert.Equal(9.75, p.AsFloat);
            Assert.Equal("9.75", p.AsString);
        }
    }
}
