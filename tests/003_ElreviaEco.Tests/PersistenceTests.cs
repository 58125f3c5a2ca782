/*
 * Round-trip tests of the object space against three stores: an XML file, a SQLite file through
 * the Access driver, and a Firebird file through the Interbase driver. Most tests build a model
 * with ModelTests.Read and open a handle on a new temporary file; Space activates the handle and
 * builds a TBoldSystem over its persistence controller. The tests then create and link objects,
 * save the dirty list, and read the file back through a second space over a fresh handle. A
 * database file needs CreateDataBaseSchema on a handle before the first save: NewStore and
 * DatabaseWith do this, and other tests call it directly. Further tests turn OCL conditions into
 * SQL, refuse stale updates under optimistic locking, save undone changes, and validate and evolve
 * a schema after the model changes.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Data.Common;
using Elrevia.Data.Provider;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldPersistenceHandleDB;
using Elrevia.Eco.Persistence.Configuration;
using Elrevia.Eco.Internal.BoldPersistenceHandleFileXML;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.MoldModelProvider;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Services;
using Xunit;

namespace Elrevia.Eco.Tests
{
    // One collection with the value tests: the streamer registry is filled by one test class at a time.
    [Collection("XML streamers")]
    public class PersistenceTests
    {
        // The start-up's registration of the id streamers, which the file's objects are written with.
        static PersistenceTests()
        {
            // Static constructors run once, before the class is first used, so both registrations
            // are in place before any test here saves an XML file.
            Elrevia.Eco.Internal.BoldId.TBoldIdXMLStreamersInitialization.RegisterStreamers(Elrevia.Eco.Internal.BoldId.TBoldIdXMLStreamersInitialization.ex.bhj);
            Elrevia.Eco.Internal.BoldDefaultId.TBoldDefaultIdXMLStreamersInitialization.RegisterStreamers(Elrevia.Eco.Internal.BoldDefaultId.TBoldDefaultIdXMLStreamersInitialization.kb.bmk);
        }

        // The eco space's part: it hands its model to the persistence handle.
        class ModelProvider : IMoldModelProvider
        {
            /// <summary>
            /// The handles read the model through BoldModel, which this class fills with the given
            /// model.
            /// </summary>
            public TMoldModel MoldModel { get; set; }
        }

        /// <summary>
        /// A fresh model on each call, so members that one test adds, such as Weight or Pages, stay
        /// out of the others.
        /// </summary>
        static TMoldModel Model() => ModelTests.Read(typeof(LibraryPackage));

        // As the eco space starts: the handle made active, its controller given to a new object space.
        static TBoldSystem Space(TMoldModel model, Elrevia.Eco.Internal.BoldPersistenceHandle.TBoldPersistenceHandle handle)
        {
            // The handle is made active before its PersistenceController is handed to the new
            // space.
            handle.Active = true;
            return new TBoldSystem(null, new TBoldSystemTypeInfo(model), handle.PersistenceController, null);
        }

        static TBoldMember Member(TBoldObject obj, string name) => obj.get_BoldMemberByExpressionName(name);
        static TBoldObject Obj(IObject obj) => TBoldSystemUtils.BoldObjectForIObject(obj);
        /// <summary>
        /// All instances of the class named by its expression name, subclasses included: Library
        /// instances count books too.
        /// </summary>
        static IObjectList All(TBoldSystem space, string className) =>
            ((IExtentService)space.GetEcoService(typeof(IExtentService))).AllInstances(space.BoldSystemTypeInfo.get_ClassTypeInfoByExpressionName(className));
        /// <summary>
        /// Object lists are counted through IObjectContainer.
        /// </summary>
        static int Count(IObjectList list) => ((IObjectContainer)list).Count;

        [Fact]
        public void ObjectsSavedToAnXmlFileAreLoadedIntoANewSpace()
        {
            string file = Path.Combine(Path.GetTempPath(), "eco-" + Guid.NewGuid() + ".xml");
            TMoldModel model = Model();
            // The file need not exist yet; the test expects it to exist after the first save.
            var handle = new PersistenceHandleFileXML { FileName = file, BoldModel = new ModelProvider { MoldModel = model } };
            TBoldSystem space = Space(model, handle);
            TBoldObject city = space.CreateNewObjectByExpressionName("Library", true);
            Member(city, "Name").set_AsObject("City");
            TBoldObject emma = space.CreateNewObjectByExpressionName("Book", true);
            Member(emma, "Title").set_AsObject("Emma");
            ((TBoldObjectReference)Member(emma, "Owner")).Locator = city.BoldObjectLocator;
            // Two dirty objects: setting Owner adds no third.
            IDirtyListService dirty = space.DirtyListService;
            Assert.Equal(2, Count(dirty.AllDirtyObjects()));
            // Saving writes both objects and empties the dirty list.
            space.UpdateDatabaseWithList(dirty.AllDirtyObjects());
            Assert.False(dirty.HasDirtyObjects());
            Assert.True(File.Exists(file));

            // A second handle on the same file and a new space, so what is checked below is read
            // from the file.
            var other = new PersistenceHandleFileXML { FileName = file, BoldModel = new ModelProvider { MoldModel = model } };
            TBoldSystem loaded = Space(model, other);
            IObjectList books = All(loaded, "Book");
            Assert.Equal(1, Count(books));
            TBoldObject book = Obj(books[0]);
            Assert.Equal("Emma", Member(book, "Title").get_AsObject());
            // EnsuredBoldObject gives the owner that the reference points at.
            TBoldObject owner = ((TBoldObjectReference)Member(book, "Owner")).Locator.EnsuredBoldObject;
            Assert.Equal("City", Member(owner, "Name").get_AsObject());
            // City and Emma, since a Book is also a Library.
            Assert.Equal(2, Count(All(loaded, "Library")));
            File.Delete(file);
        }

        [Fact]
        public void MoreThanTenObjectsOfAnEndAreSavedAndReadBack()
        {
            string file = Path.Combine(Path.GetTempPath(), "eco-" + Guid.NewGuid() + ".xml");
            TMoldModel model = Model();
            TBoldSystem space = Space(model, new PersistenceHandleFileXML { FileName = file, BoldModel = new ModelProvider { MoldModel = model } });
            TBoldObject city = space.CreateNewObjectByExpressionName("Library", true);
            // Adding to the Books end also gives each book its Owner: the 11 books read back all
            // reach the same library.
            for (int i = 0; i < 11; i++)
                ObjectSpaceTests.List(city, "Books").AddLocator(space.CreateNewObjectByExpressionName("Book", true).BoldObjectLocator);
            // Eleven books and one library make 12 dirty objects.
            Assert.Equal(12, Count(space.DirtyListService.AllDirtyObjects()));
            space.UpdateDatabaseWithList(space.DirtyListService.AllDirtyObjects());

            TBoldSystem loaded = Space(model, new PersistenceHandleFileXML { FileName = file, BoldModel = new ModelProvider { MoldModel = model } });
            IObjectList books = All(loaded, "Book");
            Assert.Equal(11, Count(books));
            // The first book's owner, read back, lists all 11 books on its Books end.
            Assert.Equal(11, ObjectSpaceTests.List(ObjectSpaceTests.Locator(Obj(books[0]), "Owner").EnsuredBoldObject, "Books").Count);
            File.Delete(file);
        }
    
        // A new database file: SQLite's (the Access driver) or Firebird's (the Interbase driver).
        static string NewDatabase(string driver)
        {
            // DatabaseHandle picks the driver by this extension: .fdb means Firebird, anything
            // else SQLite.
            string file = Path.Combine(Path.GetTempPath(), "eco-" + Guid.NewGuid() + (driver == "interbase" ? ".fdb" : ".db"));
            if (driver == "interbase")
                Elrevia.Data.Interbase.Example.FirebirdFile.Create(file, "SYSDBA", "masterkey");
            else
                File.WriteAllBytes(file, new byte[0]);
            return file;
        }

        // A database handle over a RenverelConnection to the file, made as the persistence mapper component makes
        // it; its configuration the engine's.
        static TBoldPersistenceHandleDB DatabaseHandle(string file, TMoldModel model)
        {
            bool interbase = file.EndsWith(".fdb");
            // The Interbase string takes the file as a property, the Access one through its
            // property dictionary.
            RenverelConnectionString cs = interbase ? new Elrevia.Data.Interbase.IBConnectionString { Database = file, UserName = "SYSDBA", RoleName = "" } : (RenverelConnectionString)new Elrevia.Data.MSAccess.MSAConnectionString();
            if (!interbase)
                cs.PropertyDictionary["Database"] = file;
            // The factory's result is cast to the Renverel handle so that its Connection can be
            // set.
            var handle = (Elrevia.Eco.Internal.DefaultImpl.PersistenceHandleRenverel)Elrevia.Eco.Internal.DefaultImpl.CoreGate.CreatePersistenceHandleRenverel();
            handle.Connection = new RenverelConnection(cs.ConnectionString, cs.ConnectionOptions);
            // Engine settings are written into the handle's SqlDatabaseConfig: dialect 3 for
            // Firebird, generic SQL-92 for SQLite. Callers may overwrite them afterwards, as the
            // multibyte test does.
            DatabaseEngineInitializer.InitializeDbEngineSettings(interbase ? DataBaseEngine.dbeInterbaseSQLDialect3 : DataBaseEngine.dbeGenericANSISQL92, handle.SqlDatabaseConfig);
            handle.BoldModel = new ModelProvider { MoldModel = model };
            // No schema is made here; callers create it once for each file.
            return handle;
        }

        // A new SQLite database with the model's schema, holding one saved object whose member has the value.
        static string DatabaseWith(TMoldModel model, string className, string memberName, object value)
        {
            string file = NewDatabase("msaccess");
            TBoldPersistenceHandleDB handle = DatabaseHandle(file, model);
            // The schema is made before the space is built on the handle, so the first save finds
            // its tables.
            handle.CreateDataBaseSchema();
            TBoldSystem space = Space(model, handle);
            // The value's type must suit the member, as 2.5f does for the Weight attribute.
            Member(space.CreateNewObjectByExpressionName(className, true), memberName).set_AsObject(value);
            space.UpdateDatabaseWithList(space.DirtyListService.AllDirtyObjects());
            return file;
        }

        [Theory]
        [InlineData("msaccess")]
        [InlineData("interbase")]
        public void ObjectsAreSavedToANewDatabaseAndFetchedByANewSpace(string driver)
        {
            string file = NewDatabase(driver);
            TMoldModel model = Model();
            TBoldPersistenceHandleDB handle = DatabaseHandle(file, model);
            handle.CreateDataBaseSchema();
            TBoldSystem space = Space(model, handle);
            TBoldObject city = space.CreateNewObjectByExpressionName("Library", true);
            Member(city, "Name").set_AsObject("City");
            TBoldObject emma = space.CreateNewObjectByExpressionName("Book", true);
            Member(emma, "Title").set_AsObject("Emma");
            ((TBoldObjectReference)Member(emma, "Owner")).Locator = city.BoldObjectLocator;
            TBoldObject persuasion = space.CreateNewObjectByExpressionName("Book", true);
            ((TBoldObjectReference)Member(persuasion, "Owner")).Locator = city.BoldObjectLocator;
            // The first save writes City, Emma and the untitled Persuasion. The second renames
            // City to Town and removes Persuasion, so one book, one Books link and two Library
            // instances are read back.
            space.UpdateDatabaseWithList(space.DirtyListService.AllDirtyObjects());
            Member(city, "Name").set_AsObject("Town");
            // The deletion reaches the store with the next UpdateDatabaseWithList.
            persuasion.Delete();
            space.UpdateDatabaseWithList(space.DirtyListService.AllDirtyObjects());
            Assert.False(space.DirtyListService.HasDirtyObjects());

            TBoldSystem loaded = Space(model, DatabaseHandle(file, model));
            IObjectList books = All(loaded, "Book");
            Assert.Equal(1, Count(books));
            TBoldObject book = Obj(books[0]);
            Assert.Equal("Emma", Member(book, "Title").get_AsObject());
            TBoldObject owner = ((TBoldObjectReference)Member(book, "Owner")).Locator.EnsuredBoldObject;
            Assert.Equal("Town", Member(owner, "Name").get_AsObject());
            Assert.Equal(1, Count((IObjectList)Member(owner, "Books")));
            Assert.Equal(2, Count(All(loaded, "Library")));

            // A retrieve condition in OCL, turned into SQL and run by the database.
            Elrevia.Eco.Internal.BoldElements.Unit.EvaluatorFactory = new Elrevia.Eco.Internal.BoldOcl.TBoldOclEvaluatorFactory();
            TBoldSystem queried = Space(model, DatabaseHandle(file, model));
            IOclService ocl = (IOclService)queried.GetEcoService(typeof(IOclService));
            // sqlLike('T%') matches Town; Emma, also a Library, has no name.
            IObjectList found = queried.GetAllWithCondition(ocl.CreateRetrieveCondition(null, null, "Library.allInstances->select(l | l.name.sqlLike('T%'))"));
            Assert.Equal(new[] { "Town" }, Enumerable.Range(0, Count(found)).Select(i => Member(Obj(found[i]), "Name").get_AsObject()));
            // Emma's owner is now named Town, so this condition, which reaches across Owner, finds
            // her.
            found = queried.GetAllWithCondition(ocl.CreateRetrieveCondition(null, null, "Book.allInstances->select(title = 'Emma' and owner.name <> 'City')"));
            Assert.Equal(1, Count(found));
            // No book has this title: Persuasion never got one and was deleted.
            Assert.Equal(0, Count(queried.GetAllWithCondition(ocl.CreateRetrieveCondition(null, null, "Book.allInstances->select(title = 'Persuasion')"))));
            // The test expects EBoldOCLError for a condition that uses length.
            Assert.Throws<Elrevia.Eco.Internal.BoldOclError.EBoldOCLError>(() => queried.GetAllWithCondition(ocl.CreateRetrieveCondition(null, null, "Book.allInstances->select(title.length > 3)")));
        }
    
        [Theory]
        [InlineData("msaccess")]
        [InlineData("interbase")]
        public void ConditionsAreTurnedIntoSqlEachDriverRuns(string driver)
        {
            string file = NewDatabase(driver);
            TMoldModel model = ModelTests.Read(typeof(JournalPackage));
            TBoldPersistenceHandleDB handle = DatabaseHandle(file, model);
            handle.CreateDataBaseSchema();
            TBoldSystem space = Space(model, handle);
            TBoldObject series = space.CreateNewObjectByExpressionName("Journal", true), issue = space.CreateNewObjectByExpressionName("Journal", true);
            // Two journals: series has 10 pages, price 12.5 and is monthly; issue has 3 pages and
            // price 30, is not monthly, and has series as its Series.
            foreach (var (journal, pages, price, monthly) in new[] { (series, 10, 12.5m, true), (issue, 3, 30m, false) })
            {
                Member(journal, "Pages").set_AsObject(pages);
                Member(journal, "Price").set_AsObject(price);
                Member(journal, "Monthly").set_AsObject(monthly);
            }
            ((TBoldObjectReference)Member(issue, "Series")).Locator = series.BoldObjectLocator;
            space.UpdateDatabaseWithList(space.DirtyListService.AllDirtyObjects());

            Elrevia.Eco.Internal.BoldElements.Unit.EvaluatorFactory = new Elrevia.Eco.Internal.BoldOcl.TBoldOclEvaluatorFactory();
            TBoldSystem queried = Space(model, DatabaseHandle(file, model));
            IOclService ocl = (IOclService)queried.GetEcoService(typeof(IOclService));
            // Each condition must select exactly one journal, known by its pages. For "price > 10
            // xor monthly", series gives true xor true, which is false, and issue gives true xor
            // false, which is true, so 3 is expected. For "pages * 2 > 12" only 20 > 12 holds, so
            // 10 is expected.
            foreach (var (condition, pages) in new[] { ("monthly", 10), ("pages * 2 > 12", 10), ("price > 20", 3), ("price > 10 xor monthly", 3), ("price > 10 xor series->isEmpty", 3), ("series->isEmpty", 10), ("series->notEmpty", 3) })
            {
                IObjectList found = queried.GetAllWithCondition(ocl.CreateRetrieveCondition(null, null, "Journal.allInstances->select(" + condition + ")"));
                // The values are compared as boxed objects, so Pages must come back as an int.
                Assert.Equal(new object[] { pages }, Enumerable.Range(0, Count(found)).Select(i => Member(Obj(found[i]), "Pages").get_AsObject()));
            }
        }

        // A new XML file or database (its schema made) of the store named, and the handles a space is given over it.
        static Func<Elrevia.Eco.Internal.BoldPersistenceHandle.TBoldPersistenceHandle> NewStore(string store, TMoldModel model)
        {
            string file = store == "xml" ? Path.Combine(Path.GetTempPath(), "eco-" + Guid.NewGuid() + ".xml") : NewDatabase(store);
            // Each call of the returned function makes a new handle on the same file, so each
            // space gets its own.
            Func<Elrevia.Eco.Internal.BoldPersistenceHandle.TBoldPersistenceHandle> handle = () => store == "xml"
                ? new PersistenceHandleFileXML { FileName = file, BoldModel = new ModelProvider { MoldModel = model } }
                : (Elrevia.Eco.Internal.BoldPersistenceHandle.TBoldPersistenceHandle)DatabaseHandle(file, model);
            // A throwaway handle creates the database schema now; an XML file is first written by
            // the first save.
            if (store != "xml")
                ((TBoldPersistenceHandleDB)handle()).CreateDataBaseSchema();
            return handle;
        }

        [Theory]
        [InlineData("xml")]
        [InlineData("msaccess")]
        [InlineData("interbase")]
        public void LinksThroughAnAssociationClassAreSavedAndReadBack(string store)
        {
            TMoldModel model = ModelTests.Read(typeof(SchoolPackage));
            Func<Elrevia.Eco.Internal.BoldPersistenceHandle.TBoldPersistenceHandle> handle = NewStore(store, model);
            TBoldSystem space = Space(model, handle());
            TBoldObject ann = space.CreateNewObjectByExpressionName("Student", true), bob = space.CreateNewObjectByExpressionName("Student", true);
            TBoldObject math = space.CreateNewObjectByExpressionName("Course", true), art = space.CreateNewObjectByExpressionName("Course", true);
            TBoldObject kim = space.CreateNewObjectByExpressionName("Teacher", true);
            Member(ann, "Name").set_AsObject("Ann");
            Member(math, "Title").set_AsObject("Math");
            Member(art, "Title").set_AsObject("Art");
            // Links are made from both ends: Ann to Math from Ann's side, Ann to Art from Art's
            // side, and Bob to Art from Bob's, three links in all.
            ObjectSpaceTests.List(ann, "Courses").AddLocator(math.BoldObjectLocator);
            ObjectSpaceTests.List(art, "Students").AddLocator(ann.BoldObjectLocator);
            ObjectSpaceTests.List(bob, "Courses").AddLocator(art.BoldObjectLocator);
            // Ann's second Enrollment is the Art link, added after Math, and it gets grade 4.
            Member(ObjectSpaceTests.List(ann, "Enrollment").get_Locators(1).EnsuredBoldObject, "Grade").set_AsObject(4);
            ((TBoldObjectReference)Member(ann, "Tutor")).Locator = kim.BoldObjectLocator;
            space.UpdateDatabaseWithList(space.DirtyListService.AllDirtyObjects());
            // Removing Bob's only course drops his link, so two Enrollment objects remain.
            ObjectSpaceTests.List(bob, "Courses").RemoveAt(0);
            space.UpdateDatabaseWithList(space.DirtyListService.AllDirtyObjects());

            TBoldSystem loaded = Space(model, handle());
            // Bob has no name, so only Ann matches.
            TBoldObject student = Enumerable.Range(0, 2).Select(i => Obj(All(loaded, "Student")[i])).Single(s => (string)Member(s, "Name").get_AsObject() == "Ann");
            TBoldObjectList courses = ObjectSpaceTests.List(student, "Courses");
            // Math and Art come back in the order the links were made.
            Assert.Equal(new[] { "Math", "Art" }, ObjectSpaceTests.Locators(courses).Select(course => Member(course.EnsuredBoldObject, "Title").get_AsObject()));
            TBoldObject artOfAnn = ObjectSpaceTests.List(student, "Enrollment").get_Locators(1).EnsuredBoldObject;
            Assert.Equal(4, Member(artOfAnn, "Grade").get_AsObject());
            // Art's Students holds only Ann once Bob's link is gone.
            Assert.Equal(new[] { student.BoldObjectLocator }, ObjectSpaceTests.Locators(ObjectSpaceTests.List(courses.get_Locators(1).EnsuredBoldObject, "Students")));
            Assert.Equal(2, Count(All(loaded, "Enrollment")));
            TBoldObject tutor = ObjectSpaceTests.Locator(student, "Tutor").EnsuredBoldObject;
            // The test expects the very same locator whether the Tutoring object is reached from
            // Ann or from the teacher's list.
            Assert.Same(ObjectSpaceTests.Locator(student, "Tutoring"), ObjectSpaceTests.List(tutor, "Tutoring").get_Locators(0));
        }

        // An ordered end keeps its order through a save and a read: a book put first stays first.
        [Theory]
        [InlineData("xml")]
        [InlineData("msaccess")]
        [InlineData("interbase")]
        public void AnOrderedEndIsReadBackInItsOrder(string store)
        {
            TMoldModel model = Model();
            Func<Elrevia.Eco.Internal.BoldPersistenceHandle.TBoldPersistenceHandle> handle = NewStore(store, model);
            TBoldSystem space = Space(model, handle());
            TBoldObjectList books = ObjectSpaceTests.List(space.CreateNewObjectByExpressionName("Library", true), "Books");
            foreach (string title in new[] { "Haystacks", "Water Lilies", "Poppies" })
            {
                TBoldObject book = space.CreateNewObjectByExpressionName("Book", true);
                Member(book, "Title").set_AsObject(title);
                // Haystacks goes in at 0 and Water Lilies at 1, then Poppies at 0, giving Poppies,
                // Haystacks, Water Lilies; a save follows each insert.
                books.InsertLocator(title == "Poppies" ? 0 : books.Count, book.BoldObjectLocator);
                space.UpdateDatabaseWithList(space.DirtyListService.AllDirtyObjects());
            }

            // The first book read back leads to the library, whose Books end is read in its stored
            // order.
            TBoldObject owner = ObjectSpaceTests.Locator(Obj(All(Space(model, handle()), "Book")[0]), "Owner").EnsuredBoldObject;
            Assert.Equal(new[] { "Poppies", "Haystacks", "Water Lilies" }, ObjectSpaceTests.Locators(ObjectSpaceTests.List(owner, "Books")).Select(book => Member(book.EnsuredBoldObject, "Title").get_AsObject()));
        }

        // Each change undone after it was saved is saved again: a name, an order moved to another customer, a
        // product linked and unlinked through the order lines, a product deleted.
        [Theory]
        [InlineData("xml")]
        [InlineData("msaccess")]
        [InlineData("interbase")]
        public void ChangesUndoneAfterASaveAreSavedAgain(string store)
        {
            TMoldModel model = ModelTests.Read(typeof(ShopPackage));
            Func<Elrevia.Eco.Internal.BoldPersistenceHandle.TBoldPersistenceHandle> handle = NewStore(store, model);
            TBoldSystem space = Space(model, handle());
            TBoldObject ann = space.CreateNewObjectByExpressionName("Customer", true), bob = space.CreateNewObjectByExpressionName("Customer", true);
            TBoldObject order = space.CreateNewObjectByExpressionName("Order", true);
            TBoldObject tea = space.CreateNewObjectByExpressionName("Product", true), cup = space.CreateNewObjectByExpressionName("Product", true);
            Member(ann, "Name").set_AsObject("Ann");
            Member(bob, "Name").set_AsObject("Bob");
            Member(tea, "Code").set_AsObject("tea");
            ((TBoldObjectReference)Member(order, "Customer")).Locator = ann.BoldObjectLocator;
            ObjectSpaceTests.List(order, "Products").AddLocator(tea.BoldObjectLocator);
            // The first save holds both customers, the order with Ann, and both products with only
            // tea linked; each later check compares against this state.
            space.UpdateDatabaseWithList(space.DirtyListService.AllDirtyObjects());
            IUndoService undo = (IUndoService)space.GetEcoService(typeof(IUndoService));
            foreach (Action change in new Action[] {
                () => Member(ann, "Name").set_AsObject("Anna"),
                () => ((TBoldObjectReference)Member(order, "Customer")).Locator = bob.BoldObjectLocator,
                () => ObjectSpaceTests.List(order, "Products").AddLocator(cup.BoldObjectLocator),
                () => ObjectSpaceTests.List(order, "Products").RemoveAt(0),
                () => tea.Delete() })
            {
                // Each change gets its own undo block, so UndoLatest reverts just that change.
                undo.StartUndoBlock("change");
                change();
                // The change is saved, undone, and the undo saved as well, so the store must
                // return to the first save.
                space.UpdateDatabaseWithList(space.DirtyListService.AllDirtyObjects());
                undo.UndoLatest();
                space.UpdateDatabaseWithList(space.DirtyListService.AllDirtyObjects());
                Assert.False(space.DirtyListService.HasDirtyObjects());
            }

            TBoldSystem loaded = Space(model, handle());
            TBoldObject stored = Obj(All(loaded, "Order")[0]);
            TBoldObject customer = ObjectSpaceTests.Locator(stored, "Customer").EnsuredBoldObject;
            Assert.Equal("Ann", Member(customer, "Name").get_AsObject());
            Assert.Equal(new[] { stored.BoldObjectLocator }, ObjectSpaceTests.Locators(ObjectSpaceTests.List(customer, "Orders")));
            TBoldObjectLocator[] products = ObjectSpaceTests.Locators(ObjectSpaceTests.List(stored, "Products"));
            Assert.Equal(new object[] { "tea" }, products.Select(product => Member(product.EnsuredBoldObject, "Code").get_AsObject()));
            Assert.Equal(new[] { stored.BoldObjectLocator }, ObjectSpaceTests.Locators(ObjectSpaceTests.List(products[0].EnsuredBoldObject, "Orders")));
            // Tea is back once its deletion is undone, and cup stays saved although unlinked, so
            // two products remain.
            Assert.Equal(2, Count(All(loaded, "Product")));
        }

        [Fact]
        public void AStringSavedWithTheMultibyteSettingIsReadBackAsSaved()
        {
            TMoldModel model = Model();
            string file = NewDatabase("interbase");
            // Each call makes a new handle whose dialect 3 settings are replaced by the multibyte
            // ones.
            Func<TBoldPersistenceHandleDB> multibyte = () =>
            {
                TBoldPersistenceHandleDB db = DatabaseHandle(file, model);
                DatabaseEngineInitializer.InitializeDbEngineSettings(DataBaseEngine.dbeInterbaseSQLDialect3MBCS, db.SqlDatabaseConfig);
                return db;
            };
            TBoldPersistenceHandleDB handle = multibyte();
            handle.CreateDataBaseSchema();
            TBoldSystem space = Space(model, handle);
            // Città holds a non-ASCII letter, which must pass through the multibyte settings
            // unchanged.
            Member(space.CreateNewObjectByExpressionName("Library", true), "Name").set_AsObject("Città");
            space.UpdateDatabaseWithList(space.DirtyListService.AllDirtyObjects());
            Assert.Equal("Città", Member(Obj(All(Space(model, multibyte()), "Library")[0]), "Name").get_AsObject());
            // Optimistic locking compares the stored value with the one read: no conflict.
            TBoldSystem locking = Space(model, multibyte());
            locking.OptimisticLocking = true;
            Member(Obj(All(locking, "Library")[0]), "Name").set_AsObject("Town");
            locking.UpdateDatabaseWithList(locking.DirtyListService.AllDirtyObjects());
            Assert.False(locking.DirtyListService.HasDirtyObjects());
        }

        [Fact]
        public void AStaleUpdateIsRefusedByOptimisticLocking()
        {
            TMoldModel model = Model();
            // The database holds one Library, named City.
            string file = DatabaseWith(model, "Library", "Name", "City");

            TBoldSystem first = Space(model, DatabaseHandle(file, model));
            TBoldSystem second = Space(model, DatabaseHandle(file, model));
            // Only the second space checks; the first writes without comparing.
            second.OptimisticLocking = true;
            TBoldObject mine = Obj(All(first, "Library")[0]);
            TBoldObject theirs = Obj(All(second, "Library")[0]);
            Assert.Equal("City", Member(theirs, "Name").get_AsObject());
            Member(mine, "Name").set_AsObject("Town");
            first.UpdateDatabaseWithList(first.DirtyListService.AllDirtyObjects());
            // The second space still holds City from its read, while the store now holds Town.
            Member(theirs, "Name").set_AsObject("Village");
            // The refused save names the one object, leaves its change dirty and keeps Town
            // stored.
            var refused = Assert.Throws<EBoldOperationFailedForObjectList>(() => second.UpdateDatabaseWithList(second.DirtyListService.AllDirtyObjects()));
            Assert.Equal(1, refused.ObjectIds.Count);
            Assert.True(second.DirtyListService.HasDirtyObjects());
            Assert.Equal("Town", Member(Obj(All(Space(model, DatabaseHandle(file, model)), "Library")[0]), "Name").get_AsObject());
        }

        // A float goes into its FLOAT column and comes back a float, which optimistic locking finds as stored.
        [Fact]
        public void AFloatIsReadBackAsAFloatAndFoundUnchanged()
        {
            TMoldModel model = Model();
            // The attribute is added before DatabaseWith, so the schema gets a column for it.
            new TMoldAttribute(model.Classes.get_ItemsByName("Library"), "Weight") { BoxedType = typeof(float), BoldType = "System.Single" };
            string file = DatabaseWith(model, "Library", "Weight", 2.5f);
            TBoldSystem locking = Space(model, DatabaseHandle(file, model));
            locking.OptimisticLocking = true;
            TBoldMember weight = Member(Obj(All(locking, "Library")[0]), "Weight");
            // Boxed comparison: a double 2.5 would not equal 2.5f, so the type read back is
            // checked too.
            Assert.Equal((object)2.5f, weight.get_AsObject());
            weight.set_AsObject(3.5f);
            locking.UpdateDatabaseWithList(locking.DirtyListService.AllDirtyObjects());
            Assert.False(locking.DirtyListService.HasDirtyObjects());
        }
    
        [Fact]
        public void TheSchemaIsEvolvedAfterAModelChangeAndValidated()
        {
            TMoldModel model = Model();
            // The file holds one Book, Emma, saved under the model before the change.
            string file = DatabaseWith(model, "Book", "Title", "Emma");

            // The model changes: a book gets its pages, and a library its shelves (a class whose table is missing).
            TMoldModel changed = Model();
            new TMoldAttribute(changed.Classes.get_ItemsByName("Book"), "Pages") { BoxedType = typeof(int), BoldType = "Integer" };
            new TMoldClass(changed, "Shelf") { SuperClass = changed.Classes.get_ItemsByName("Library") };
            // A handle with the changed model on the old file.
            TBoldPersistenceHandleDB evolved = DatabaseHandle(file, changed);
            var structure = new Elrevia.Eco.Internal.BoldDbStructureValidator.TBoldDbStructureValidator { PersistenceHandle = evolved };
            // The structure check fails and lists remedies, one for the Pages column and one
            // creating the Shelf table.
            Assert.False(structure.Execute());
            Assert.Contains(structure.Remedy.Cast<string>(), remedy => remedy.Contains("Pages"));
            Assert.Contains(structure.Remedy.Cast<string>(), remedy => remedy.StartsWith("CREATE TABLE Shelf"));

            var evolutor = new Elrevia.Eco.Internal.BoldDbEvolutor.TBoldDataBaseEvolutor(evolved);
            // The script is calculated first, then read as statements and run by ExecuteScript.
            evolutor.CalculateScript();
            Assert.Contains(evolutor.GenerateDbScript(), statement => statement == "ALTER TABLE Book ADD Pages INTEGER");
            evolutor.ExecuteScript();
            // A new validator makes the second check, which now passes, and so does the data
            // validator.
            structure = new Elrevia.Eco.Internal.BoldDbStructureValidator.TBoldDbStructureValidator { PersistenceHandle = evolved };
            Assert.True(structure.Execute());
            Assert.True(new Elrevia.Eco.Internal.BoldDbDataValidator.TBoldDbDataValidator { PersistenceHandle = evolved }.Execute());

            TBoldSystem later = Space(changed, evolved);
            TBoldObject book = Obj(All(later, "Book")[0]);
            // The old row keeps its title and takes the new Pages value, which a fresh space reads
            // back as 474.
            Assert.Equal("Emma", Member(book, "Title").get_AsObject());
            Member(book, "Pages").set_AsObject(474);
            later.UpdateDatabaseWithList(later.DirtyListService.AllDirtyObjects());
            Assert.Equal(474, Member(Obj(All(Space(changed, DatabaseHandle(file, changed)), "Book")[0]), "Pages").get_AsObject());
        }

        [Fact]
        public void AnEmptyDatabaseIsValidatedWithTheTablesToCreate()
        {
            // No schema is created for this file, so the validator lists the tables to create,
            // ECO_TYPE and Book among them.
            var structure = new Elrevia.Eco.Internal.BoldDbStructureValidator.TBoldDbStructureValidator { PersistenceHandle = DatabaseHandle(NewDatabase("msaccess"), Model()) };
            Assert.False(structure.Execute());
            Assert.Contains(structure.Remedy.Cast<string>(), remedy => remedy.StartsWith("CREATE TABLE ECO_TYPE"));
            Assert.Contains(structure.Remedy.Cast<string>(), remedy => remedy.StartsWith("CREATE TABLE Book"));
        }
    }
}
