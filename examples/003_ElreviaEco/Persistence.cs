/*
 * Saves the shop model's objects through a persistence handle and reads them back in a new object
 * space over the same store. Each job gets a fresh model from Model(). Space() turns a handle
 * active and builds an object space on its controller. Save() writes every dirty object, and
 * Show() prints the stored customers with their orders. File uses an XML file handle. Database
 * uses a database handle, and it also runs OCL retrieve conditions, a conflict between two spaces,
 * and a schema evolution for a changed model.
 */
using System;
using Elrevia.Data.Common;
using Elrevia.Data.Provider;
using Elrevia.Eco.Internal.BoldPersistenceHandleDB;
using Elrevia.Eco.Persistence.Configuration;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldPersistenceHandle;
using Elrevia.Eco.Internal.BoldPersistenceHandleFileXML;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.MoldModelProvider;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Services;

// The jobs of persistence on the example's model: the shop's objects saved through a persistence handle and read
// back by a new object space over the same handle's store.
static class Persistence
{
    // The eco space's part: it hands its model to the persistence handle.
    class ModelProvider : IMoldModelProvider
    {
        /// <summary>
        /// The handle reads the model from this property, so it must be set before the handle is
        /// used.
        /// </summary>
        public TMoldModel MoldModel { get; set; }
    }

    /// <summary>
    /// Each call reads and boldifies a new model, so changing one model never touches a model
    /// already handed to a handle.
    /// </summary>
    static TMoldModel Model() => Program.Read(typeof(ShopPackage));

    // As the eco space starts: the handle made active, its controller given to a new object space.
    static TBoldSystem Space(TMoldModel model, TBoldPersistenceHandle handle)
    {
        // The handle is made active before its PersistenceController is read and passed to the new
        // system.
        handle.Active = true;
        return new TBoldSystem(null, new TBoldSystemTypeInfo(model), handle.PersistenceController, null);
    }

    static TBoldObject Bold(IObject obj) => TBoldSystemUtils.BoldObjectForIObject(obj);
    /// <summary>
    /// Looks up the member by its expression name, such as "Code" or "Total", and returns its boxed
    /// value.
    /// </summary>
    static object Value(TBoldObject obj, string name) => obj.get_BoldMemberByExpressionName(name).get_AsObject();

    static void Show(string what, TBoldSystem space)
    {
        // The extent service lists every Customer instance the space can reach through its handle,
        // so a space on a fresh handle shows what the store holds.
        IExtentService extent = (IExtentService)space.GetEcoService(typeof(IExtentService));
        IObjectList customers = extent.AllInstances(space.BoldSystemTypeInfo.get_ClassTypeInfoByExpressionName("Customer"));
        for (int i = 0; i < ((IObjectContainer)customers).Count; i++)
        {
            TBoldObject customer = Bold(customers[i]);
            IObjectList orders = (IObjectList)customer.get_BoldMemberByExpressionName("Orders");
            string codes = "";
            for (int o = 0; o < ((IObjectContainer)orders).Count; o++)
                codes += (codes == "" ? "" : ", ") + Value(Bold(orders[o]), "Code") + " of " + Value(Bold(orders[o]), "Total");
            Console.WriteLine(what + ": " + Value(customer, "Code") + " " + Value(customer, "Name") + " aged " + Value(customer, "Age") + ", orders [" + codes + "]");
        }
    }

    // Objects saved to an XML file and loaded into a new object space.
    public static int File(string path)
    {
        // The start-up's registration of the id streamers that the file's objects are written with.
        Elrevia.Eco.Internal.BoldId.TBoldIdXMLStreamersInitialization.RegisterStreamers(Elrevia.Eco.Internal.BoldId.TBoldIdXMLStreamersInitialization.ex.bhj);
        // Registers the XML streamers for ids before the file handle writes or reads any object.
        Elrevia.Eco.Internal.BoldDefaultId.TBoldDefaultIdXMLStreamersInitialization.RegisterStreamers(Elrevia.Eco.Internal.BoldDefaultId.TBoldDefaultIdXMLStreamersInitialization.kb.bmk);
        // An old file is deleted first, so the load at the end sees only what this run saved.
        if (System.IO.File.Exists(path))
            System.IO.File.Delete(path);
        TMoldModel model = Model();
        // The file handle, made as the persistence mapper component makes it.
        var file = (PersistenceHandleFileXML)Elrevia.Eco.Internal.DefaultImpl.CoreGate.CreatePersistenceHandleFileXML();
        file.FileName = path;
        file.BoldModel = new ModelProvider { MoldModel = model };
        TBoldSystem space = Space(model, file);
        Customer ann = new Customer(space) { Code = "C1", Name = "Ann", Age = 31 };
        Order first = new Order(space) { Code = "O1", Total = 12.5m };
        IObjectList orders = (IObjectList)Bold(ann.AsIObject()).get_BoldMemberByExpressionName("Orders");
        orders.Add(first.AsIObject());
        // Adds ten more orders, O2 to O11, with totals 2 to 11, so the customer ends up with
        // eleven orders.
        for (int i = 2; i <= 11; i++)
            orders.Add(new Order(space) { Code = "O" + i, Total = i }.AsIObject());
        Console.WriteLine("dirty: " + ((IObjectContainer)space.DirtyListService.AllDirtyObjects()).Count + " objects");
        Save(space);
        Console.WriteLine("saved to " + path + ", dirty: " + space.DirtyListService.HasDirtyObjects());

        // A second handle over the same file, so the printed customers and orders come from the
        // file and not from the first space's memory.
        TBoldSystem loaded = Space(model, new PersistenceHandleFileXML { FileName = path, BoldModel = new ModelProvider { MoldModel = model } });
        Show("loaded", loaded);
        return 0;
    }

    // A database handle over a RenverelConnection: the Interbase driver on a Firebird file, or the Access driver
    // on a SQLite file; the configuration that of the engine.
    static TBoldPersistenceHandleDB DatabaseHandle(string driver, string path, TMoldModel model)
    {
        RenverelConnectionString cs;
        DataBaseEngine engine;
        // Any driver other than "interbase" takes the Access branch.
        if (driver == "interbase")
        {
            cs = new Elrevia.Data.Interbase.IBConnectionString { Database = path, UserName = "SYSDBA", RoleName = "" };
            engine = DataBaseEngine.dbeInterbaseSQLDialect3;
        }
        else
        {
            cs = new Elrevia.Data.MSAccess.MSAConnectionString();
            // The Access connection string has no typed Database property here, so the path goes
            // in through its property dictionary.
            cs.PropertyDictionary["Database"] = path;
            engine = DataBaseEngine.dbeGenericANSISQL92;
        }
        // Made as the persistence mapper component makes it.
        var handle = (Elrevia.Eco.Internal.DefaultImpl.PersistenceHandleRenverel)Elrevia.Eco.Internal.DefaultImpl.CoreGate.CreatePersistenceHandleRenverel();
        handle.Connection = new RenverelConnection(cs.ConnectionString, cs.ConnectionOptions);
        // Applies the engine's settings to the handle's SQL configuration.
        DatabaseEngineInitializer.InitializeDbEngineSettings(engine, handle.SqlDatabaseConfig);
        handle.BoldModel = new ModelProvider { MoldModel = model };
        return handle;
    }

    static void Save(TBoldSystem space) => space.UpdateDatabaseWithList(space.DirtyListService.AllDirtyObjects());

    // The schema made on a new database; objects created, changed, deleted and saved; a new object space fetching
    // them; a stale update refused by optimistic locking; the schema validated against a changed model and evolved.
    public static int Database(string driver, string path)
    {
        // The database file is deleted first, so the schema is always made on a new, empty
        // database.
        if (System.IO.File.Exists(path))
            System.IO.File.Delete(path);
        if (driver == "interbase")
            Elrevia.Data.Interbase.Example.FirebirdFile.Create(path, "SYSDBA", "masterkey");
        else
            System.IO.File.WriteAllBytes(path, new byte[0]);
        TMoldModel model = Model();
        TBoldPersistenceHandleDB handle = DatabaseHandle(driver, path, model);
        // Validates the empty database before the schema exists and prints the result with its
        // suggested remedies.
        var empty = new Elrevia.Eco.Internal.BoldDbStructureValidator.TBoldDbStructureValidator { PersistenceHandle = handle };
        Console.WriteLine("valid while empty: " + empty.Execute() + ", remedy: " + string.Join("; ", System.Linq.Enumerable.Cast<string>(empty.Remedy)));
        handle.CreateDataBaseSchema();
        Console.WriteLine("schema created in " + path);

        TBoldSystem space = Space(model, handle);
        Customer ann = new Customer(space) { Code = "C1", Name = "Ann", Age = 31 };
        Customer bob = new Customer(space) { Code = "C2", Name = "Bob", Age = 40 };
        Order first = new Order(space) { Code = "O1", Total = 12.5m };
        Order second = new Order(space) { Code = "O2", Total = 3m };
        IObjectList orders = (IObjectList)Bold(ann.AsIObject()).get_BoldMemberByExpressionName("Orders");
        orders.Add(first.AsIObject());
        orders.Add(second.AsIObject());
        // Writes the two customers and two orders, four new objects in all.
        Save(space);
        Console.WriteLine("saved 4 objects");
        ann.Age = 32;
        second.Total = 4m;
        // Deleting C2 marks it dirty like the changes above it, so the next save removes it from
        // the store.
        Bold(bob.AsIObject()).Delete();
        Save(space);
        Console.WriteLine("saved: Ann aged 32, O2 of 4, Bob deleted");
        // A new handle and a new space, so Show prints what the database holds after both saves:
        // C1 with O1 and O2.
        Show("fetched", Space(model, DatabaseHandle(driver, path, model)));

        // Retrieve conditions in OCL, turned into SQL that the database runs.
        Elrevia.Eco.Internal.BoldElements.Unit.EvaluatorFactory = new Elrevia.Eco.Internal.BoldOcl.TBoldOclEvaluatorFactory();
        TBoldSystem queried = Space(model, DatabaseHandle(driver, path, model));
        IOclService ocl = (IOclService)queried.GetEcoService(typeof(IOclService));
        foreach (string condition in new[] { "Customer.allInstances->select(c | c.age > 30 and c.name <> 'Bob')", "Order.allInstances->select(o | o.customer.name.sqlLike('A%'))->orderDescending(o | o.code)", "ShopObject.allInstances->select(oclIsKindOf(Customer))",
            "Order.allInstances->select(o | o.total * 2 > 10 xor o.customer->isEmpty)" })
        {
            // Turns the OCL text into a retrieve condition and fetches the matching objects
            // through the query space's handle.
            IObjectList found = queried.GetAllWithCondition(ocl.CreateRetrieveCondition(null, null, condition));
            string codes = "";
            for (int i = 0; i < ((IObjectContainer)found).Count; i++)
                codes += (codes == "" ? "" : ", ") + Value(Bold(found[i]), "Code");
            Console.WriteLine("fetched by " + condition + ": [" + codes + "]");
        }

        TBoldSystem mine = Space(model, DatabaseHandle(driver, path, model));
        // Two spaces, each with its own handle, read the same stored customer independently.
        TBoldSystem theirs = Space(model, DatabaseHandle(driver, path, model));
        // Only this second space checks on saving whether the stored values it read have changed
        // since.
        theirs.OptimisticLocking = true;
        IExtentService extent = (IExtentService)theirs.GetEcoService(typeof(IExtentService));
        // After C2's deletion only C1 is stored, so the first Customer instance is C1 in both
        // spaces.
        TBoldObject theirAnn = Bold(extent.AllInstances(theirs.BoldSystemTypeInfo.get_ClassTypeInfoByExpressionName("Customer"))[0]);
        Console.WriteLine("read in two spaces: " + Value(theirAnn, "Name"));
        IExtentService myExtent = (IExtentService)mine.GetEcoService(typeof(IExtentService));
        Bold(myExtent.AllInstances(mine.BoldSystemTypeInfo.get_ClassTypeInfoByExpressionName("Customer"))[0]).get_BoldMemberByExpressionName("Name").set_AsObject("Anne");
        // This save changes C1's stored name after the other space read it, so that space's copy
        // is stale.
        Save(mine);
        Console.WriteLine("one space saves Anne");
        theirAnn.get_BoldMemberByExpressionName("Name").set_AsObject("Annie");
        try
        {
            // Its save of the stale copy goes through the optimistic check; a refusal is caught
            // below with its message and the ids of the failed objects.
            Save(theirs);
        }
        catch (EBoldOperationFailedForObjectList refused)
        {
            Console.WriteLine("the other's stale update refused: " + refused.Message + ", objects " + refused.ObjectIds.Count);
        }
        // A fresh space prints the name that ended up stored.
        Show("stored", Space(model, DatabaseHandle(driver, path, model)));

        // The model changes: a customer gets an e-mail address, and the shop a supplier class. The database is
        // validated against it, evolved, and validated again.
        TMoldModel changed = Model();
        new TMoldAttribute(changed.Classes.get_ItemsByName("Customer"), "Email") { BoxedType = typeof(string), BoldType = "String" };
        new TMoldClass(changed, "Supplier") { SuperClass = changed.Classes.get_ItemsByName("ShopObject") };
        // A handle over the same database file, but with the changed model, so validation compares
        // the old schema with the new classes.
        TBoldPersistenceHandleDB evolved = DatabaseHandle(driver, path, changed);
        var structure = new Elrevia.Eco.Internal.BoldDbStructureValidator.TBoldDbStructureValidator { PersistenceHandle = evolved };
        Console.WriteLine("valid for the changed model: " + structure.Execute() + ", remedy: " + string.Join("; ", System.Linq.Enumerable.Cast<string>(structure.Remedy)));
        var evolutor = new Elrevia.Eco.Internal.BoldDbEvolutor.TBoldDataBaseEvolutor(evolved);
        // The script is calculated before it is printed and before it is run.
        evolutor.CalculateScript();
        foreach (string statement in evolutor.GenerateDbScript())
            Console.WriteLine("evolution: " + statement);
        evolutor.ExecuteScript();
        // A new validator checks the evolved database again, and a data validator checks the
        // stored rows as well.
        structure = new Elrevia.Eco.Internal.BoldDbStructureValidator.TBoldDbStructureValidator { PersistenceHandle = evolved };
        var data = new Elrevia.Eco.Internal.BoldDbDataValidator.TBoldDbDataValidator { PersistenceHandle = evolved };
        Console.WriteLine("valid after evolution: structure " + structure.Execute() + ", data " + data.Execute());
        TBoldSystem later = Space(changed, evolved);
        TBoldObject customer = Bold(((IExtentService)later.GetEcoService(typeof(IExtentService))).AllInstances(later.BoldSystemTypeInfo.get_ClassTypeInfoByExpressionName("Customer"))[0]);
        customer.get_BoldMemberByExpressionName("Email").set_AsObject("anne@example.org");
        // Saving through the evolved handle writes the new Email value into the column that the
        // evolution added.
        Save(later);
        TBoldSystem reread = Space(changed, DatabaseHandle(driver, path, changed));
        customer = Bold(((IExtentService)reread.GetEcoService(typeof(IExtentService))).AllInstances(reread.BoldSystemTypeInfo.get_ClassTypeInfoByExpressionName("Customer"))[0]);
        Console.WriteLine("evolved: " + Value(customer, "Name") + " <" + Value(customer, "Email") + ">");
        return 0;
    }
}
