/*
 * Tests for typed fields on `MemDataSet`. `Add` attaches each field to the data set before `Open`,
 * so opening binds those fields rather than building fields from definitions. Each test then calls
 * `Append` to get an editable record before it sets values. The tests check stored values, text
 * made with display and edit formats, parsing, range checks, validation events, calculated fields
 * and lookup fields.
 */
using System;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Db;
using Xunit;

namespace Elrevia.Vcl.Db.Tests
{
    public class FieldTests
    {
        /// <summary>
        /// Name and kind are set before the data set, so the field is complete when it joins that
        /// data set. The field comes back as T, so tests keep typed references to it.
        /// </summary>
        internal static T Add<T>(TDataSet ds, T field, string name, TFieldKind kind = TFieldKind.fkData) where T : TField
        {
            field.FieldName = name;
            field.FieldKind = kind;
            field.DataSet = ds;
            return field;
        }

        [Fact]
        public void TypedFieldsKeepTheirValuesAndFormatTheirText()
        {
            var ds = new MemDataSet();
            var id = Add(ds, new TIntegerField(ds), "ID");
            var name = Add(ds, new TStringField(ds), "Name");
            var price = Add(ds, new TFloatField(ds), "Price");
            var shipped = Add(ds, new TDateTimeField(ds), "Shipped");
            var paid = Add(ds, new TBooleanField(ds), "Paid");
            ds.Open();
            ds.Append();
            id.AsInteger = 42;
            name.AsString = "Widget";
            price.AsFloat = 1234.5;
            // TDateTime holds the OLE automation date as a double, so the DateTime is converted
            // with ToOADate and cast.
            shipped.AsDateTime = (TDateTime)new DateTime(2024, 3, 5, 14, 30, 0).ToOADate();
            paid.AsBoolean = true;
            ds.Post();

            Assert.Equal(42, id.AsInteger);
            Assert.Equal("Widget", name.AsString);
            // Without a format, AsString gives the shortest form of the float.
            Assert.Equal("1234.5", price.AsString);
            price.DisplayFormat = "#,##0.00";
            price.EditFormat = "0.0";
            // DisplayText uses DisplayFormat and Text uses EditFormat: "#,##0.00" gives
            // "1,234.50", and "0.0" keeps 1234.5 as "1234.5".
            Assert.Equal("1,234.50", price.DisplayText);
            Assert.Equal("1234.5", price.Text);
            // In these format strings "mm" after a date part means month and "nn" means minutes.
            shipped.DisplayFormat = "yyyy-mm-dd hh:nn";
            Assert.Equal("2024-03-05 14:30", shipped.DisplayText);
            // DisplayValues is a "true;false" pair, so a true value shows "Yes".
            paid.DisplayValues = "Yes;No";
            Assert.Equal("Yes", paid.DisplayText);
        }

        [Fact]
        public void FieldDefinitionsMakeFieldsOfTheirTypeOnOpen()
        {
            var ds = new MemDataSet();
            ds.FieldDefs.Add("ID", TFieldType.ftInteger, 0, true);
            ds.FieldDefs.Add("Name", TFieldType.ftString, 10);
            ds.FieldDefs.Add("Amount", TFieldType.ftBCD, 2);
            // Definition names match without regard to case, so "name" clashes with "Name".
            Assert.Throws<EDatabaseError>(() => ds.FieldDefs.Add("name", TFieldType.ftString, 5));
            ds.Open();
            // No fields were attached before Open, so Open creates default fields from the
            // definitions.
            Assert.True(ds.DefaultFields);
            Assert.IsType<TIntegerField>(ds.FieldByName("ID"));
            Assert.True(ds.FieldByName("ID").Required);
            Assert.Equal(10, ds.FieldByName("Name").Size);
            Assert.Equal(2, ds.FieldByName("Amount").Size);
            ds.Append();
            ds.FieldByName("Amount").AsString = "12.5";
            // Post fails while the required ID is still null. Setting it on the next line lets
            // Post succeed.
            Assert.Throws<EDatabaseError>(() => ds.Post());
            ds.FieldByName("ID").AsInteger = 1;
            ds.Post();
            Assert.Equal("12.5", ds.FieldByName("Amount").AsString);
            ds.Close();
            // Close destroys default fields, which leaves none.
            Assert.Equal(0, ds.FieldCount);
        }

        [Fact]
        public void TextIsParsedByTheFieldTypeAndNullReadsEmpty()
        {
            var ds = new MemDataSet();
            var qty = Add(ds, new TSmallintField(ds), "Qty");
            var price = Add(ds, new TFloatField(ds), "Price");
            ds.Open();
            ds.Append();
            // A newly appended record holds no values, so every field is null and its DisplayText
            // is empty.
            Assert.True(qty.IsNull);
            Assert.Equal("", qty.DisplayText);
            qty.Text = "12";
            price.Text = "2.5";
            Assert.Equal(12, qty.AsInteger);
            Assert.Equal(2.5, price.AsFloat);
            // Text is parsed by the field type, and a non-numeric string for an integer field
            // raises EDatabaseError.
            Assert.Throws<EDatabaseError>(() => qty.Text = "twelve");
            qty.Clear();
            Assert.True(qty.IsNull);
        }

        [Fact]
        public void AMemoFieldShowsItsTypeAsItsText()
        {
            var ds = new MemDataSet();
            var note = Add(ds, new TMemoField(ds), "Note");
            ds.Open();
            ds.Append();
            // A memo field's DisplayText shows its type, not its content.
            Assert.Equal("(Memo)", note.DisplayText);
        }

        [Fact]
        public void HandlersReplaceTheTextAndValidateTheValue()
        {
            var ds = new MemDataSet();
            var code = Add(ds, new TStringField(ds), "Code");
            var qty = Add(ds, new TIntegerField(ds), "Qty");
            code.OnSetText += (f, text) => f.AsString = text.ToUpperInvariant();
            // The display flag separates the two texts: DisplayText gets the angle brackets and
            // Text gets the bare value.
            code.OnGetText += (TField f, ref string text, bool display) => text = display ? "<" + f.AsString + ">" : f.AsString;
            qty.OnValidate += f => { if (f.AsInteger % 2 != 0) throw new EDatabaseError("odd"); };
            ds.Open();
            ds.Append();
            code.Text = "ab";
            Assert.Equal("AB", code.AsString);
            Assert.Equal("<AB>", code.DisplayText);
            Assert.Equal("AB", code.Text);
            qty.AsInteger = 4;
            // MemDataSet validates before it stores a value, so the rejected 5 leaves the earlier
            // 4 in place.
            Assert.Throws<EDatabaseError>(() => qty.AsInteger = 5);
            Assert.Equal(4, qty.AsInteger);
            Assert.True(qty.IsValidChar('7'));
            Assert.False(qty.IsValidChar('x'));
        }

        [Fact]
        public void RangesOfIntegerFieldsAreChecked()
        {
            var ds = new MemDataSet();
            var small = Add(ds, new TSmallintField(ds), "Small");
            var qty = Add(ds, new TIntegerField(ds), "Qty");
            qty.MinValue = 1;
            qty.MaxValue = 10;
            ds.Open();
            ds.Append();
            qty.AsInteger = 10;
            // With MinValue 1 and MaxValue 10, both 11 and 0 fall outside the range and are
            // refused.
            Assert.Throws<EDatabaseError>(() => qty.AsInteger = 11);
            Assert.Throws<EDatabaseError>(() => qty.AsInteger = 0);
            // 40000 is above the largest smallint, 32767.
            Assert.Throws<EDatabaseError>(() => small.AsInteger = 40000);
            Assert.Equal(10, qty.AsInteger);
        }

        /// <summary>A BCD field with only a highest value takes any value below it.</summary>
        [Fact]
        public void ABcdFieldWithOnlyAMaximumTakesValuesBelowIt()
        {
            var ds = new MemDataSet();
            // Precision 10 with Size 2 allows two decimals. Only MaxValue is set, so -5.25 passes
            // and 100.5 is refused.
            var amount = Add(ds, new TFMTBCDField(ds) { Precision = 10, Size = 2, MaxValue = "100" }, "Amount");
            ds.Open();
            ds.Append();
            amount.AsString = "-5.25";
            Assert.Equal("-5.25", amount.AsString);
            Assert.Throws<EDatabaseError>(() => amount.AsString = "100.5");
        }

        [Fact]
        public void CalculatedFieldsAreFilledByOnCalcFields()
        {
            var ds = new MemDataSet();
            var qty = Add(ds, new TIntegerField(ds), "Qty");
            var price = Add(ds, new TFloatField(ds), "Price");
            var total = Add(ds, new TFloatField(ds), "Total", TFieldKind.fkCalculated);
            // MemDataSet.GetRecord calls GetCalcFields, so after Post the fetched record gets 3 ×
            // 2.5 = 7.5.
            ds.OnCalcFields += d => total.AsFloat = qty.AsInteger * price.AsFloat;
            ds.Open();
            ds.Append();
            qty.AsInteger = 3;
            price.AsFloat = 2.5;
            ds.Post();
            Assert.Equal(7.5, total.AsFloat);
            Assert.True(total.Calculated);
        }

        [Fact]
        public void LookupFieldsShowTheValueOfTheMatchingKey()
        {
            var countries = new MemDataSet();
            var code = Add(countries, new TStringField(countries), "Code");
            var country = Add(countries, new TStringField(countries), "Name");
            countries.Open();
            foreach (var (c, n) in new[] { ("FR", "France"), ("JP", "Japan") })
            {
                countries.Append();
                code.AsString = c;
                country.AsString = n;
                countries.Post();
            }

            var orders = new MemDataSet();
            var orderCountry = Add(orders, new TStringField(orders), "Country");
            // KeyFields names the local key and LookupKeyFields the matching column in countries.
            // LookupResultField is the column whose value is shown, so "JP" reads as "Japan".
            var countryName = Add(orders, new TStringField(orders), "CountryName", TFieldKind.fkLookup);
            countryName.KeyFields = "Country";
            countryName.LookupDataSet = countries;
            countryName.LookupKeyFields = "Code";
            countryName.LookupResultField = "Name";
            countryName.LookupCache = true;
            orders.Open();
            orders.Append();
            orderCountry.AsString = "JP";
            orders.Post();
            Assert.Equal("Japan", countryName.AsString);
            Assert.True(countryName.Lookup);
        }
    }
}
