/*
 * Tests that drive the object framework's handles end to end. Each test builds a space on a fresh
 * XML or database file and creates Customer, Order, Stock or Shelf2 objects. It then reads them
 * back through expression, reference, variable, currency manager and query handles, often from a
 * second space opened on the same file after an UpdateDatabase action. The space classes declared
 * before the namespace join the Shop package with one extra package each. That lets a database
 * made for the plain shop model be grown by the evolutor, or hold a long-valued attribute.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Elrevia.Data.Provider;
using Elrevia.Eco.Handles;
using Elrevia.Eco.Internal.DefaultImpl;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.Persistence.Configuration;
using Elrevia.Eco.Services;
using Elrevia.Eco.UmlCodeAttributes;
using Elrevia.Eco.WinForm;
using Xunit;

[EcoSpace("Shop")]
[EcoSpacePackage(typeof(ShopPackage))]
public class TestShopSpace : DefaultEcoSpace
{
    static ITypeSystemService service;
    /// <summary>
    /// Built on the first call from this class's package attributes and kept in the static field,
    /// so every later call returns that same type system.
    /// </summary>
    public static ITypeSystemService GetTypeSystemService() => service ?? (service = MakeTypeService(typeof(TestShopSpace)));
}

/// <summary>
/// Declaring Shelf2 as owned element makes it a class only in spaces that include ShelfPackage,
/// which is the difference the evolutor test grows a database by.
/// </summary>
[UmlMetaAttribute("ownedElement", typeof(Shelf2))]
public class ShelfPackage { }

[UmlElement]
public class Shelf2 : ShopObject
{
    public Shelf2(IEcoServiceProvider space) : base(space) { }
    public Shelf2(Elrevia.Eco.ObjectImplementation.IContent content) : base(content) { }
}

[EcoSpacePackage(typeof(ShopPackage))]
[EcoSpacePackage(typeof(ShelfPackage))]
public class GrownTestShopSpace : DefaultEcoSpace { }

[UmlMetaAttribute("ownedElement", typeof(Stock))]
public class StockPackage { }

[UmlElement]
public class Stock : ShopObject
{
    public Stock(IEcoServiceProvider space) : base(space) { }
    public Stock(Elrevia.Eco.ObjectImplementation.IContent content) : base(content) { }

    [UmlElement(Index = 1)]
    public long Count { get => (long)content.get_MemberByIndex(1); set => content.set_MemberByIndex(1, value); }
}

[EcoSpacePackage(typeof(ShopPackage))]
[EcoSpacePackage(typeof(StockPackage))]
public class StockTestShopSpace : DefaultEcoSpace { }

namespace Elrevia.Eco.Handles.Tests
{
    public class HandlesTests
    {
        /// <summary>
        /// The GUID in "N" format is 32 hex digits without hyphens, so each call names a different
        /// file in the temp folder; the file itself is not created here.
        /// </summary>
        static string Temp(string extension) => System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);

        static TestShopSpace XmlSpace(string file)
        {
            // The mapper is set before Active is switched on, because an active space refuses a
            // new mapper, as the last assertion of the EcoActions test shows.
            TestShopSpace space = new TestShopSpace { PersistenceMapper = new PersistenceMapperXml { FileName = file } };
            space.Active = true;
            return space;
        }

        static string[] Strings(ElementHandle handle) =>
            Enumerable.Range(0, handle.Element.GetAsCollection().Count).Select(i => Convert.ToString(handle.Element.GetAsCollection()[i].AsObject)).ToArray();

        /// <summary>
        /// Adds the order to the customer's Orders list through its IObject, the association that
        /// the "orders" expressions and NumberOfOrders read.
        /// </summary>
        static void Link(Customer customer, Order order) => ((IObjectList)customer.AsIObject().Properties["Orders"]).Add(order.AsIObject());

        [Fact]
        public void ExpressionHandleGivesBoundControlsItsObjectsAsRows()
        {
            TestShopSpace space = XmlSpace(Temp(".xml"));
            Customer ann = new Customer(space) { Code = "C1", Name = "Ann", Age = 31 };
            Link(ann, new Order(space) { Code = "O1", Total = 2m });
            new Customer(space) { Code = "C2", Name = "Bob", Age = 40 };
            // With AddDefaultProperties off, only the two columns added below become item
            // properties, which the first assertion on the column names checks.
            ExpressionHandle customers = new ExpressionHandle { RootHandle = new ReferenceHandle { EcoSpace = space }, Expression = "Customer.allInstances", AddDefaultProperties = false };
            customers.Columns.Add(new Column { Name = "name", Expression = "name" });
            customers.Columns.Add(new Column { Name = "orders", Expression = "orders->size" });
            Form form = new Form();
            // The form's binding context hands out a CurrencyManager for the handle, whose List
            // holds one row per customer.
            CurrencyManager rows = (CurrencyManager)form.BindingContext[customers];
            PropertyDescriptorCollection columns = rows.GetItemProperties();
            Assert.Equal(new[] { "name", "orders" }, columns.Cast<PropertyDescriptor>().Select(c => c.Name));
            Assert.Equal(typeof(string), columns["name"].PropertyType);
            Assert.Equal(2, rows.Count);
            // Row 0 is Ann, who has one linked order, so orders->size yields 1 there, boxed as an
            // int.
            Assert.Equal(1, columns["orders"].GetValue(rows.List[0]));
            // A computed column is read-only, a column on an attribute is not.
            Assert.True(columns["orders"].IsReadOnly && !columns["name"].IsReadOnly);

            // With the default properties, a column for each attribute, each read from its own member.
            IList plain = ((IListSource)new ExpressionHandle { RootHandle = customers.RootHandle, Expression = "Customer.allInstances" }).GetList();
            PropertyDescriptorCollection attributes = ((ITypedList)plain).GetItemProperties(null);
            Assert.Equal(new[] { "Code", "Name", "Age", "displayTitle", "NumberOfOrders" }, attributes.Cast<PropertyDescriptor>().Select(c => c.Name));
            Assert.Equal(1, attributes["NumberOfOrders"].GetValue(plain[0]));
            Assert.Equal("Ann (31)", attributes["displayTitle"].GetValue(plain[0]));
            Assert.True(attributes["displayTitle"].IsReadOnly && attributes["NumberOfOrders"].IsReadOnly && !attributes["Name"].IsReadOnly);

            // The current row's orders, through a currency manager handle on the form's binding context.
            ExpressionHandle orders = new ExpressionHandle { RootHandle = new CurrencyManagerHandle { RootHandle = customers, BindingContext = form }, Expression = "orders.code" };
            Assert.Equal(new[] { "O1" }, Strings(orders));
            // Moving to row 1 selects Bob, who has no orders, so the detail handle's collection
            // becomes empty.
            rows.Position = 1;
            Assert.Empty(Strings(orders));

            int resets = 0;
            ((IBindingList)rows.List).ListChanged += (s, e) => resets += e.ListChangedType == ListChangedType.Reset ? 1 : 0;
            new Customer(space) { Code = "C3", Name = "Cid", Age = 25 };
            Assert.Equal(1, resets);
            Assert.Equal(3, rows.Count);
            // Writing through the column's descriptor sets the attribute on the object itself,
            // which is why ann.Name reads the new value.
            columns["name"].SetValue(rows.List[0], "Anne");
            Assert.Equal("Anne", ann.Name);
            // A space with unsaved objects is not made inactive; saved, it is, and its handles hold nothing.
            Assert.Throws<Elrevia.Eco.Internal.BoldDefs.EcoException>(() => space.Active = false);
            IDirtyListService dirty = (IDirtyListService)space.GetEcoService(typeof(IDirtyListService));
            ((IPersistenceService)space.GetEcoService(typeof(IPersistenceService))).UpdateDatabaseWithList(dirty.AllDirtyObjects());
            space.Active = false;
            Assert.Equal(0, rows.Count);
        }

        [Fact]
        public void ObjectsReadBackFillAMasterDetailWithTheirCodeDerivedMembers()
        {
            string file = Temp(".xml");
            TestShopSpace space = XmlSpace(file);
            Link(new Customer(space) { Code = "C1", Name = "Ann", Age = 31 }, new Order(space) { Code = "O1", Total = 2m });
            // The extender reaches the space through its root handle and writes the objects to the
            // file, so the second space opened on that file below finds them.
            new EcoActionExtender { RootHandle = new ReferenceHandle { EcoSpace = space } }.Perform(EcoAction.UpdateDatabase);

            ExpressionHandle customers = new ExpressionHandle { RootHandle = new ReferenceHandle { EcoSpace = XmlSpace(file) }, Expression = "Customer.allInstances" };
            Form form = new Form();
            // Without AddDefaultProperties set, the detail rows get the default attribute columns,
            // which is where the "Code" column read below comes from.
            ExpressionHandle orders = new ExpressionHandle { RootHandle = new CurrencyManagerHandle { RootHandle = customers, BindingContext = form }, Expression = "orders" };
            CurrencyManager customerRows = (CurrencyManager)form.BindingContext[customers];
            CurrencyManager orderRows = (CurrencyManager)form.BindingContext[orders];
            Assert.Equal(1, orderRows.Count);
            Assert.Equal("O1", orderRows.GetItemProperties()["Code"].GetValue(orderRows.List[0]));
            Assert.Equal("Ann (31)", customerRows.GetItemProperties()["displayTitle"].GetValue(customerRows.List[0]));
        }

        [Fact]
        public void ReferenceAndVariableHandlesRootExpressions()
        {
            TestShopSpace space = XmlSpace(Temp(".xml"));
            Customer ann = new Customer(space) { Code = "C1", Name = "Ann", Age = 31 };
            new Customer(space) { Code = "C2", Name = "Bob", Age = 40 };
            // The static type name lets the expression on this handle be typed as String before,
            // and independently of, the element set next.
            ReferenceHandle reference = new ReferenceHandle { EcoSpace = space, StaticValueTypeName = "Customer" };
            ExpressionHandle name = new ExpressionHandle { RootHandle = reference, Expression = "name.toUpper" };
            reference.SetElement(ann.AsIObject());
            Assert.Equal("ANN", name.Element.AsObject);
            Assert.Equal("System.String", name.StaticUmlType.Name);

            VariableHandle minimum = new VariableHandle { EcoSpace = space, StaticValueTypeName = "System.Int32" };
            minimum.Element.AsObject = 30;
            OclVariables variables = new OclVariables();
            variables.OclVariableCollection.Add(new OclVariable("minAge", minimum));
            // minAge is bound to the variable handle, so the select re-reads its current value:
            // with 30, Ann (31) and Bob (40) pass; with 35, only Bob does.
            ExpressionHandle older = new ExpressionHandle { RootHandle = reference, Variables = variables, Expression = "Customer.allInstances->select(age > minAge).name" };
            Assert.Equal(new[] { "Ann", "Bob" }, Strings(older));
            minimum.Element.AsObject = 35;
            Assert.Equal(new[] { "Bob" }, Strings(older));
        }

        [Fact]
        public void EcoActionsSaveAndToggleTheSpace()
        {
            string file = Temp(".xml");
            TestShopSpace space = XmlSpace(file);
            new Customer(space) { Code = "C1", Name = "Ann", Age = 31 };
            ReferenceHandle root = new ReferenceHandle { EcoSpace = space };
            Button save = new Button();
            // An expression handle without an expression, rooted at the reference handle, is
            // enough for the extender to find the space.
            EcoActionExtender actions = new EcoActionExtender { RootHandle = new ExpressionHandle { RootHandle = root } };
            // Binds the button to the action, so PerformClick below runs UpdateDatabase.
            actions.SetEcoAction(save, EcoAction.UpdateDatabase);
            save.PerformClick();
            Assert.False(((IDirtyListService)space.GetEcoService(typeof(IDirtyListService))).HasDirtyObjects());
            // ToggleActive switches the space off here; the second call switches it back on, and
            // it then reads from the file.
            actions.Perform(EcoAction.ToggleActive);
            Assert.False(space.Active);
            // Switched on again, the space reads the saved objects with their values.
            actions.Perform(EcoAction.ToggleActive);
            Assert.Equal(new[] { "Ann" }, Strings(new ExpressionHandle { RootHandle = new ReferenceHandle { EcoSpace = space }, Expression = "Customer.allInstances.name" }));
            space.Active = false;

            // A new space on the same file sees the saved customer, which shows that the save
            // reached the file and not just the first space.
            TestShopSpace other = XmlSpace(file);
            Assert.Equal(new[] { "Ann" }, Strings(new ExpressionHandle { RootHandle = new ReferenceHandle { EcoSpace = other }, Expression = "Customer.allInstances.name" }));
            // An active space keeps its mapper.
            Assert.ThrowsAny<Exception>(() => other.PersistenceMapper = new PersistenceMapperXml { FileName = file });
        }

        static PersistenceMapperRenverel Mapper(string file)
        {
            // The connection string names only the database file; the engine settings applied
            // after it are the generic ANSI SQL92 ones.
            var cs = new Elrevia.Data.MSAccess.MSAConnectionString();
            cs.PropertyDictionary["Database"] = file;
            PersistenceMapperRenverel mapper = new PersistenceMapperRenverel { Connection = new RenverelConnection(cs.ConnectionString, cs.ConnectionOptions) };
            DatabaseEngineInitializer.InitializeDbEngineSettings(DataBaseEngine.dbeGenericANSISQL92, mapper.SqlDatabaseConfig);
            return mapper;
        }

        // An active space on the database file, which gets the space's schema first when createSchema.
        static T DbSpace<T>(string file, bool createSchema = false) where T : DefaultEcoSpace, new()
        {
            PersistenceMapperRenverel mapper = Mapper(file);
            T space = new T { PersistenceMapper = mapper };
            // The schema is created on the mapper after it is given to the space but before the
            // space is activated.
            if (createSchema) mapper.CreateDataBaseSchema();
            space.Active = true;
            return space;
        }

        [Fact]
        public void OclPSHandleQueriesTheDatabaseAndTheEvolutorGrowsIt()
        {
            string file = Temp(".db");
            // An empty file is written first, so the database opened on it starts with no
            // contents.
            System.IO.File.WriteAllBytes(file, new byte[0]);
            TestShopSpace space = DbSpace<TestShopSpace>(file, true);
            new Customer(space) { Code = "C1", Name = "Ann", Age = 31 };
            new Customer(space) { Code = "C2", Name = "Bob", Age = 40 };
            new EcoActionExtender { RootHandle = new ReferenceHandle { EcoSpace = space } }.Perform(EcoAction.UpdateDatabase);

            TestShopSpace other = DbSpace<TestShopSpace>(file);
            OclPSHandle query = new OclPSHandle { RootHandle = new ReferenceHandle { EcoSpace = other }, Expression = "Customer.allInstances->select(age > 35)" };
            // The query handle holds nothing until Execute; afterwards its list holds the
            // customers the database matched, here only Bob, since Ann's age 31 is not over 35.
            Assert.Null(query.Element);
            query.Execute();
            IList rows = ((IListSource)query).GetList();
            Assert.Equal(1, rows.Count);
            Assert.Equal("Bob", ((IObject)rows[0]).Properties["Name"].AsObject);

            PersistenceMapperRenverel grown = Mapper(file);
            // The grown space gets the mapper but stays inactive until the evolutor has run.
            // CalculateScript comes before GenerateDbScript, and ExecuteScript before activation,
            // so the new Shelf2 table exists when the object is saved.
            GrownTestShopSpace grownSpace = new GrownTestShopSpace { PersistenceMapper = grown };
            IDBEvolutor evolutor = grown.GetEvolutor();
            evolutor.CalculateScript();
            Assert.Contains(evolutor.GenerateDbScript(), s => s.StartsWith("CREATE TABLE") && s.Contains("Shelf2"));
            evolutor.ExecuteScript();
            grownSpace.Active = true;
            new Shelf2(grownSpace) { Code = "S1" };
            new EcoActionExtender { RootHandle = new ReferenceHandle { EcoSpace = grownSpace } }.Perform(EcoAction.UpdateDatabase);
            // A fresh space on the evolved file reads back the Shelf2 object, which shows the new
            // table both took and returned the row.
            GrownTestShopSpace reread = DbSpace<GrownTestShopSpace>(file);
            Assert.Equal(new[] { "S1" }, Strings(new ExpressionHandle { RootHandle = new ReferenceHandle { EcoSpace = reread }, Expression = "Shelf2.allInstances.code" }));
        }

        // A long beyond 32 bits goes into its NUMERIC(18,0) column and comes back a long.
        [Fact]
        public void ALongAttributeIsSavedAndReadBack()
        {
            string file = Temp(".db");
            System.IO.File.WriteAllBytes(file, new byte[0]);
            StockTestShopSpace space = DbSpace<StockTestShopSpace>(file, true);
            // 5000000000 is above int.MaxValue (2147483647), so it cannot pass through a 32-bit
            // value unchanged.
            new Stock(space) { Code = "S1", Count = 5000000000L };
            new EcoActionExtender { RootHandle = new ReferenceHandle { EcoSpace = space } }.Perform(EcoAction.UpdateDatabase);

            StockTestShopSpace other = DbSpace<StockTestShopSpace>(file);
            ExpressionHandle counts = new ExpressionHandle { RootHandle = new ReferenceHandle { EcoSpace = other }, Expression = "Stock.allInstances.count" };
            // Both sides are compared as objects, so the read value must be a boxed long equal to
            // 5000000000; an int or decimal would fail.
            Assert.Equal((object)5000000000L, counts.Element.GetAsCollection()[0].AsObject);
        }

        [Fact]
        public void EngineSettingsLayEachEngineOverTheCommonMappings()
        {
            SqlDatabaseConfig config = new SqlDatabaseConfig();
            Func<string, string> mapper = name => config.PersistenceMappers.Cast<PersistenceMapperDefinition>().First(d => d.Name == name).Mapper.FullName;
            // The same config is set up twice: Interbase dialect 3 first, then SQL Server over it.
            // The assertions after the second call show which mappings are replaced and that a
            // mapping named StringAsBlob is not left behind.
            DatabaseEngineInitializer.InitializeDbEngineSettings(DataBaseEngine.dbeInterbaseSQLDialect3MBCS, config);
            Assert.Equal(31, config.MaxDbIdentifierLength);
            Assert.Equal("Elrevia.Eco.Persistence.Interbase.StringAsNCharUnicode", mapper("System.String"));
            Assert.Equal("Elrevia.Eco.Persistence.Interbase.DecimalAsDecimal", mapper("System.Decimal"));
            DatabaseEngineInitializer.InitializeDbEngineSettings(DataBaseEngine.dbeSQLServer, config);
            Assert.Equal("Elrevia.Eco.Persistence.Default.StringAsVarChar", mapper("System.String"));
            Assert.Equal("Elrevia.Eco.Persistence.SqlServer.DateTimeAsDateTime", mapper("System.DateTime"));
            Assert.DoesNotContain(config.PersistenceMappers.Cast<PersistenceMapperDefinition>(), d => d.Name == "StringAsBlob");
        }

        // The 003 and 004 examples' start: an unknown driver or a missing file name gives the usage and exit code 1.
        [Fact]
        public void TheExamplesRefuseAnUnknownDriverOrAMissingFile()
        {
            // Two examples with two argument sets each make four runs; each Main is found through
            // its assembly's entry point and called with the arguments wrapped in an object array,
            // and its boxed int result must be 1.
            foreach (string example in new[] { "Elrevia.Eco.Example", "Elrevia.Eco.Handles.Example" })
                foreach (string[] args in new[] { new[] { "db", "sqlite", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "eco-" + Guid.NewGuid() + ".db") }, new[] { "db", "msaccess" } })
                    Assert.Equal(1, System.Reflection.Assembly.Load(example).EntryPoint.Invoke(null, new object[] { args }));
        }

        // The 004 example's xml job reading a file that holds fewer than two customers (here none) shows what it holds.
        [Fact]
        public void TheHandlesExampleReadsAMissingFile() =>
            Assert.Equal(0, System.Reflection.Assembly.Load("Elrevia.Eco.Handles.Example").EntryPoint.Invoke(null, new object[] { new[] { "xml", Temp(".xml"), "read" } }));
    }
}
