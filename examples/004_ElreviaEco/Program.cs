/*
 * Defines object spaces over the Shop model and a grown one that adds Supplier, and runs the job
 * that Main picks from its arguments. Xml and Db each build an object space on a persistence
 * mapper, create objects, bind handles to DataGridViews on a form and save through an
 * EcoActionExtender. Each then reads the stored objects back in a fresh space. Db also evolves the
 * database for the grown model before reading back. Grid, List, Link and NewGrid are shared
 * helpers for printing and wiring, and the design job is handed to Design.Run.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Elrevia.Data.Common;
using Elrevia.Data.Provider;
using Elrevia.Eco.Handles;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.Persistence.Configuration;
using Elrevia.Eco.Services;
using Elrevia.Eco.UmlCodeAttributes;
using Elrevia.Eco.WinForm;

// The application's object space over the example's model, as the IDE generates it.
[EcoSpace("Shop")]
[EcoSpacePackage(typeof(ShopPackage))]
public class ShopEcoSpace : DefaultEcoSpace
{
    static ITypeSystemService typeSystemService;
    /// <summary>
    /// The type system service is built on the first call and cached in the static field; each
    /// object space class has its own field, so the two spaces keep separate caches.
    /// </summary>
    public static ITypeSystemService GetTypeSystemService() => typeSystemService ?? (typeSystemService = MakeTypeService(typeof(ShopEcoSpace)));
}

// The model grown by a package: shops get suppliers.
[UmlMetaAttribute("ownedElement", typeof(Supplier))]
public class SupplierPackage { }

/// <summary>
/// Supplier is in the model only through SupplierPackage, so of the two spaces only
/// GrownShopEcoSpace, which adds that package, knows the class.
/// </summary>
[UmlElement]
[UmlTaggedValue("TableName", "<Prefix>_<Name>")]
public class Supplier : ShopObject
{
    public Supplier(IEcoServiceProvider space) : base(space) { }
    public Supplier(Elrevia.Eco.ObjectImplementation.IContent content) : base(content) { }

    /// <summary>
    /// Name is stored in member slot 1 of the object's content, the same index the attribute
    /// declares; the getter, setter and attribute must keep that index in step.
    /// </summary>
    [UmlElement(Index = 1)]
    public string Name { get => (string)content.get_MemberByIndex(1); set => content.set_MemberByIndex(1, value); }
}

/// <summary>
/// Same space name and Shop package as ShopEcoSpace, plus SupplierPackage, so over the same
/// database the mapper sees a model with one class more; the evolution in Db works from that.
/// </summary>
[EcoSpace("Shop")]
[EcoSpacePackage(typeof(ShopPackage))]
[EcoSpacePackage(typeof(SupplierPackage))]
public class GrownShopEcoSpace : DefaultEcoSpace
{
    static ITypeSystemService typeSystemService;
    public static ITypeSystemService GetTypeSystemService() => typeSystemService ?? (typeSystemService = MakeTypeService(typeof(GrownShopEcoSpace)));
}

// The application's part: an object space with a persistence mapper, handles on it, and a form whose grids are bound
// to the handles. Jobs: `xml FILE [read]` (the objects kept in an XML file; with read, those a run before wrote there
// are read back), `db interbase|msaccess FILE` (in a database through RenverelConnection), `design FILE` (Design.cs:
// the designers on a design surface, the database a SQLite file).
static class Program
{
    static void Grid(string what, DataGridView grid)
    {
        // DoEvents lets pending binding updates reach the grid before it is read; header texts
        // print first, then each row's cell values, skipping the grid's new-row placeholder.
        Application.DoEvents();
        Console.WriteLine(what + ": [" + string.Join(", ", grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText)) + "]");
        foreach (DataGridViewRow row in grid.Rows)
            if (!row.IsNewRow)
                Console.WriteLine("  " + string.Join(" | ", row.Cells.Cast<DataGridViewCell>().Select(c => c.Value)));
    }

    /// <summary>
    /// Takes the element's collection again for each index and prints each item's object, e.g.
    /// order codes O1 and O2 give [O1, O2].
    /// </summary>
    static string List(ElementHandle handle) =>
        "[" + string.Join(", ", Enumerable.Range(0, handle.Element.GetAsCollection().Count).Select(i => handle.Element.GetAsCollection()[i].AsObject)) + "]";

    /// <summary>
    /// Each order is added to the customer's Orders list through the object representation's
    /// IObjectList, not through a typed property.
    /// </summary>
    static void Link(Customer customer, params Order[] orders)
    {
        foreach (Order order in orders)
            ((IObjectList)customer.AsIObject().Properties["Orders"]).Add(order.AsIObject());
    }

    static DataGridView NewGrid(Form form, object source, DockStyle dock)
    {
        DataGridView grid = new DataGridView { Dock = dock, Height = 120 };
        // The grid is added to the form before its data source is set.
        form.Controls.Add(grid);
        grid.DataSource = source;
        return grid;
    }

    // With readBack the objects are those the file holds (written by a run before), read back, not made.
    static int Xml(string file, bool readBack)
    {
        // Without read the file is deleted, so what gets saved comes only from this run's objects;
        // with read it is kept so the mapper loads it when the space is activated.
        if (!readBack && System.IO.File.Exists(file))
            System.IO.File.Delete(file);
        ShopEcoSpace space = new ShopEcoSpace { PersistenceMapper = new PersistenceMapperXml { FileName = file } };
        space.Active = true;
        Console.WriteLine("space active: " + space.Active + ", type system " + space.TypeSystem.Name);
        // ann stays null when reading back, and is then taken from the first customer the handle
        // holds, further down.
        Customer ann = null;
        if (!readBack)
        {
            ann = new Customer(space) { Code = "C1", Name = "Ann", Age = 31 };
            Customer bob = new Customer(space) { Code = "C2", Name = "Bob", Age = 40 };
            Link(ann, new Order(space) { Code = "O1", Total = 12.5m }, new Order(space) { Code = "O2", Total = 3m });
            Link(bob, new Order(space) { Code = "O3", Total = 7m });
        }

        // The handles form a chain: root gives the space, customers evaluates all customers with
        // five explicit columns (default columns off), current follows the selected row of
        // whatever is bound to customers, and orders evaluates that customer's orders with default
        // columns.
        ReferenceHandle root = new ReferenceHandle { EcoSpace = space, StaticValueTypeName = "Customer" };
        ExpressionHandle customers = new ExpressionHandle { RootHandle = root, Expression = "Customer.allInstances", AddDefaultProperties = false };
        foreach (string column in new[] { "code", "name", "age", "displayTitle" })
            customers.Columns.Add(new Column { Name = column, Expression = column });
        customers.Columns.Add(new Column { Name = "orders", Expression = "orders->size" });
        CurrencyManagerHandle current = new CurrencyManagerHandle { RootHandle = customers };
        ExpressionHandle orders = new ExpressionHandle { RootHandle = current, Expression = "orders", AddDefaultProperties = true };

        Form form = new Form { Text = "Shop", Width = 600, Height = 400 };
        DataGridView customerGrid = NewGrid(form, customers, DockStyle.Top);
        // Giving current the customer grid as its BindingContext ties it to that grid's currency
        // manager, so selecting a row changes what the order grid shows.
        current.BindingContext = customerGrid;
        DataGridView orderGrid = NewGrid(form, orders, DockStyle.Bottom);
        form.Show();
        Grid("customers", customerGrid);
        Grid("orders of the current customer", orderGrid);
        // Rows.Count includes the new-row placeholder, so row index 1 is the second row.
        if (customerGrid.Rows.Count > 1)
        {
            customerGrid.CurrentCell = customerGrid.Rows[1].Cells[0];
            Grid("orders of the current customer, the second row selected", orderGrid);
        }

        // The new customer is not kept in a variable; the grid is printed again to show whether
        // Customer.allInstances picks it up.
        new Customer(space) { Code = "C3", Name = "Cid", Age = 25 };
        Grid("a customer added", customerGrid);
        ann = ann ?? (Customer)customers.Element.GetAsCollection()[0].AsObject;
        // Writing the age cell through the grid and then reading ann.Age shows whether the edit
        // goes back to the object, e.g. 31 becoming 32.
        customerGrid.Rows[0].Cells["age"].Value = ann.Age + 1;
        Console.WriteLine("Ann's age edited in the grid: " + ann.Age);

        ReferenceHandle annHandle = new ReferenceHandle { EcoSpace = space, StaticValueTypeName = "Customer" };
        annHandle.SetElement(ann.AsIObject());
        ExpressionHandle annOrders = new ExpressionHandle { RootHandle = annHandle, Expression = "orders.code" };
        Console.WriteLine("a reference handle set to Ann, her orders: " + List(annOrders));

        VariableHandle minimum = new VariableHandle { EcoSpace = space, StaticValueTypeName = "System.Int32" };
        minimum.Element.AsObject = 30;
        OclVariables variables = new OclVariables();
        variables.OclVariableCollection.Add(new OclVariable("minAge", minimum));
        // The variable's value is read at evaluation time, so the same handle is listed twice;
        // with this run's objects and the grid edit taken (Ann 32, Bob 40, Cid 25), minAge 30
        // gives Ann and Bob and minAge 35 gives only Bob.
        ExpressionHandle older = new ExpressionHandle { RootHandle = root, Variables = variables, Expression = "Customer.allInstances->select(age > minAge).name" };
        Console.WriteLine("older than the variable minAge (" + minimum.Element.AsObject + "): " + List(older));
        minimum.Element.AsObject = 35;
        Console.WriteLine("older than the variable minAge (" + minimum.Element.AsObject + "): " + List(older));

        Button save = new Button { Text = "Save" };
        form.Controls.Add(save);
        EcoActionExtender actions = new EcoActionExtender { RootHandle = root };
        // With the extender rooted at root, clicking the Save button performs UpdateDatabase.
        actions.SetEcoAction(save, EcoAction.UpdateDatabase);
        IDirtyListService dirty = (IDirtyListService)space.GetEcoService(typeof(IDirtyListService));
        // The dirty count before the click and HasDirtyObjects after it show what the save took
        // care of.
        Console.WriteLine("dirty objects: " + ((IObjectContainer)dirty.AllDirtyObjects()).Count);
        save.PerformClick();
        Console.WriteLine("Save clicked: dirty objects left " + dirty.HasDirtyObjects());
        form.Close();

        // A second space on the same file, activated after the save, sees only what was written;
        // the collect expression gives name, age and order count for each customer.
        ShopEcoSpace other = new ShopEcoSpace { PersistenceMapper = new PersistenceMapperXml { FileName = file } };
        other.Active = true;
        ExpressionHandle read = new ExpressionHandle { RootHandle = new ReferenceHandle { EcoSpace = other }, Expression = "Customer.allInstances->collect(name + ' ' + age.asString + ' ' + orders->size.asString)" };
        Console.WriteLine("a new space reads the file: " + List(read));
        return 0;
    }

    /// <summary>
    /// Each call builds a new connection, so every space in Db gets its own: interbase uses a
    /// connection string with user name and empty role and dialect 3 settings, and any other driver
    /// (msaccess, from Main) a Database property and generic ANSI SQL-92 settings.
    /// </summary>
    static PersistenceMapperRenverel Mapper(string driver, string file)
    {
        RenverelConnectionString cs;
        if (driver == "interbase")
            cs = new Elrevia.Data.Interbase.IBConnectionString { Database = file, UserName = "SYSDBA", RoleName = "" };
        else
        {
            cs = new Elrevia.Data.MSAccess.MSAConnectionString();
            cs.PropertyDictionary["Database"] = file;
        }
        PersistenceMapperRenverel mapper = new PersistenceMapperRenverel { Connection = new RenverelConnection(cs.ConnectionString, cs.ConnectionOptions) };
        DatabaseEngineInitializer.InitializeDbEngineSettings(driver == "interbase" ? DataBaseEngine.dbeInterbaseSQLDialect3 : DataBaseEngine.dbeGenericANSISQL92, mapper.SqlDatabaseConfig);
        return mapper;
    }

    static int Db(string driver, string file)
    {
        // The database is recreated on each run: for interbase a new database file is created with
        // the given credentials, for msaccess an empty file is written.
        if (System.IO.File.Exists(file))
            System.IO.File.Delete(file);
        if (driver == "interbase")
            Elrevia.Data.Interbase.Example.FirebirdFile.Create(file, "SYSDBA", "masterkey");
        else
            System.IO.File.WriteAllBytes(file, new byte[0]);
        PersistenceMapperRenverel mapper = Mapper(driver, file);
        // Prints the mapper type chosen for three .NET types, with the framework's namespace
        // prefix cut off, and the identifier length limit.
        Console.WriteLine("engine settings: " + string.Join(", ", new[] { "System.String", "System.Decimal", "System.Int64" }.Select(t =>
            t + " as " + mapper.SqlDatabaseConfig.PersistenceMappers.Cast<PersistenceMapperDefinition>().First(d => d.Name == t).Mapper.FullName.Replace("Elrevia.Eco.Persistence.", ""))) + ", identifiers up to " + mapper.SqlDatabaseConfig.MaxDbIdentifierLength);
        ShopEcoSpace space = new ShopEcoSpace { PersistenceMapper = mapper };
        // The schema is created from the space's model before the space is activated and any
        // object exists.
        mapper.CreateDataBaseSchema();
        Console.WriteLine("schema created in " + file);
        space.Active = true;
        Customer ann = new Customer(space) { Code = "C1", Name = "Ann", Age = 31 };
        Customer bob = new Customer(space) { Code = "C2", Name = "Bob", Age = 40 };
        Link(ann, new Order(space) { Code = "O1", Total = 12.5m });
        ReferenceHandle root = new ReferenceHandle { EcoSpace = space };
        EcoActionExtender actions = new EcoActionExtender { RootHandle = root };
        // Perform saves without a button; the space is deactivated afterwards so that a fresh one
        // reads the database.
        actions.Perform(EcoAction.UpdateDatabase);
        Console.WriteLine("saved");
        space.Active = false;

        ShopEcoSpace other = new ShopEcoSpace { PersistenceMapper = Mapper(driver, file) };
        other.Active = true;
        // The grid is printed before and after Execute to show what the query adds; of the saved
        // customers (Ann 31, Bob 40), only Bob has age above 35.
        OclPSHandle query = new OclPSHandle { RootHandle = new ReferenceHandle { EcoSpace = other }, Expression = "Customer.allInstances->select(age > 35)", AddDefaultProperties = false };
        foreach (string column in new[] { "code", "name", "age" })
            query.Columns.Add(new Column { Name = column, Expression = column });
        Form form = new Form { Text = "Query" };
        DataGridView grid = NewGrid(form, query, DockStyle.Fill);
        form.Show();
        Grid("before the query is executed", grid);
        query.Execute();
        Grid("the database's customers older than 35", grid);
        form.Close();
        other.Active = false;

        // The grown model gets a new mapper on the same file; the evolutor's script is calculated,
        // printed statement by statement and executed, all before the grown space is activated.
        PersistenceMapperRenverel grown = Mapper(driver, file);
        GrownShopEcoSpace grownSpace = new GrownShopEcoSpace { PersistenceMapper = grown };
        Elrevia.Eco.Internal.DefaultImpl.IDBEvolutor evolutor = grown.GetEvolutor();
        evolutor.CalculateScript();
        foreach (string statement in evolutor.GenerateDbScript())
            Console.WriteLine("evolution: " + statement);
        evolutor.ExecuteScript();
        grownSpace.Active = true;
        new Supplier(grownSpace) { Code = "S1", Name = "Acme" };
        new EcoActionExtender { RootHandle = new ReferenceHandle { EcoSpace = grownSpace } }.Perform(EcoAction.UpdateDatabase);
        grownSpace.Active = false;
        GrownShopEcoSpace reread = new GrownShopEcoSpace { PersistenceMapper = Mapper(driver, file) };
        reread.Active = true;
        // The union gives supplier and customer names together, e.g. Acme with Ann and Bob from
        // this run.
        ExpressionHandle suppliers = new ExpressionHandle { RootHandle = new ReferenceHandle { EcoSpace = reread }, Expression = "Supplier.allInstances.name->union(Customer.allInstances.name)" };
        Console.WriteLine("after the evolution, read back: " + List(suppliers));
        return 0;
    }

    /// <summary>
    /// Windows Forms and its designers run on a single-threaded apartment.
    /// </summary>
    [STAThread]
    static int Main(string[] args)
    {
        // The first argument picks the job and each guard checks the argument count, e.g. "xml f
        // read" has 3 arguments ending in read and reads back, while "xml f other" matches no case
        // and prints usage, returning 1.
        switch (args.Length > 0 ? args[0] : "")
        {
            case "xml" when args.Length == 2 || args.Length == 3 && args[2] == "read": return Xml(args[1], args.Length == 3);
            case "db" when args.Length == 3 && (args[1] == "interbase" || args[1] == "msaccess"): return Db(args[1], args[2]);
            case "design" when args.Length == 2: return Design.Run(args[1]);
            default:
                Console.WriteLine("usage: xml FILE [read] | db interbase|msaccess FILE | design FILE");
                return 1;
        }
    }
}
