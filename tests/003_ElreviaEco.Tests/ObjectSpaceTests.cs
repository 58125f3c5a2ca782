/*
 * Declares attributed model classes: a counter whose members live in its object content and whose
 * doubled value is derived in code, and a school whose two associations go through association
 * classes. It then tests object spaces built from such packages. Each test reads a package into a
 * TBoldSystemTypeInfo through ModelTests.Read, makes a TBoldSystem over it, creates objects by
 * expression name and reaches their members through the small helpers below. Together the tests
 * cover type info, conversion, links kept at both ends, link objects, deletion and extents,
 * subscriptions, derivation, undo and redo blocks, transactions and refused writes.
 */
using System;
using System.Collections;
using System.Linq;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.ObjectImplementation;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Services;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.UmlCodeAttributes;
using Elrevia.Eco.UmlRt;
using Xunit;

namespace Elrevia.Eco.Tests
{
    // A class whose objects live in the object space: its properties read and write the object's members through
    // its content, and its derived property is computed in code.
    [UmlMetaAttribute("ownedElement", typeof(Counter))]
    public class CounterPackage { }

    [UmlElement]
    public class Counter : ILoopBack
    {
        readonly IContent content;

        /// <summary>
        /// The content comes from the space's IInternalObjectContentFactory and is bound to this
        /// object, so every member access below goes through the space.
        /// </summary>
        public Counter(IEcoServiceProvider space) { content = ((IInternalObjectContentFactory)space.GetEcoService(typeof(IInternalObjectContentFactory))).CreateContent(this); }

        [UmlElement(Index = 0)]
        public int Value { get => (int)content.get_MemberByIndex(0); set => content.set_MemberByIndex(0, value); }

        [UmlElement(Index = 1)]
        [UmlTaggedValue("derived", "True")]
        public int Twice => Value * 2;

        /// <summary>
        /// The ILoopBack members forward to the content, which is how the space reaches this
        /// object's members by index.
        /// </summary>
        public IObject AsIObject() => content.AsIObject();
        public object get_MemberByIndex(int index) => content.get_MemberByIndex(index);
        public void set_MemberByIndex(int index, object value) => content.set_MemberByIndex(index, value);
    }

    // A school: students take courses (many to many, through enrollments, each with its grade) and may have a tutor
    // (through a tutoring).
    [UmlMetaAttribute("ownedElement", typeof(Student))]
    [UmlMetaAttribute("ownedElement", typeof(Course))]
    [UmlMetaAttribute("ownedElement", typeof(Teacher))]
    public class SchoolPackage { }

    [UmlElement]
    public abstract class SchoolObject { }

    [UmlElement]
    public class Student : SchoolObject
    {
        [UmlElement(Index = 0)]
        public string Name { get; set; }

        /// <summary>
        /// The Index on the association attribute gives this end's place in Enrollment: 0 here, 1
        /// on Course.Students. The list's 0..* multiplicity makes it a multi end.
        /// </summary>
        [UmlElement("AssociationEnd", Index = 1)]
        [UmlCollection(typeof(Course))]
        [UmlMetaAttribute("association", typeof(Enrollment), Index = 0)]
        [UmlMetaAttribute("multiplicity", "0..*")]
        public IList Courses { get; } = new ArrayList();

        /// <summary>
        /// Multiplicity 0..1 makes Tutor a single end. Its other end is Teacher.Tutees, at place 1
        /// in Tutoring.
        /// </summary>
        [UmlElement("AssociationEnd", Index = 2)]
        [UmlMetaAttribute("association", typeof(Tutoring), Index = 0)]
        [UmlMetaAttribute("multiplicity", "0..1")]
        public Teacher Tutor { get; set; }
    }

    [UmlElement]
    public class Course : SchoolObject
    {
        [UmlElement(Index = 0)]
        public string Title { get; set; }

        [UmlElement("AssociationEnd", Index = 1)]
        [UmlCollection(typeof(Student))]
        [UmlMetaAttribute("association", typeof(Enrollment), Index = 1)]
        [UmlMetaAttribute("multiplicity", "0..*")]
        public IList Students { get; } = new ArrayList();
    }

    [UmlElement]
    public class Teacher : SchoolObject
    {
        [UmlElement(Index = 0)]
        public string Name { get; set; }

        [UmlElement("AssociationEnd", Index = 1)]
        [UmlCollection(typeof(Student))]
        [UmlMetaAttribute("association", typeof(Tutoring), Index = 1)]
        [UmlMetaAttribute("multiplicity", "0..*")]
        public IList Tutees { get; } = new ArrayList();
    }

    /// <summary>
    /// As an association class, each Enrollment object is one link between a student and a course
    /// and carries that link's own Grade. The tests reach these objects through a member named
    /// Enrollment on both ends.
    /// </summary>
    [UmlElement("AssociationClass")]
    public class Enrollment : SchoolObject
    {
        [UmlElement(Index = 0)]
        public int Grade { get; set; }
    }

    [UmlElement("AssociationClass")]
    public class Tutoring : SchoolObject
    {
        [UmlElement(Index = 0)]
        public int Since { get; set; }
    }

    public class ObjectSpaceTests
    {
        // A subscriber that counts what it is told (the start-up tests use it too).
        internal class Counted : ISubscriber
        {
            public int Count;
            public bool Receive(object sender, EventArgs e) { Count++; return true; }
            public bool IsAlive() => true;
        }

        static TBoldSystemTypeInfo TypeSystem(Type package) => new TBoldSystemTypeInfo(ModelTests.Read(package));

        /// <summary>
        /// The space runs over the Library package's model; its other constructor arguments are
        /// left null.
        /// </summary>
        static TBoldSystem Space() => new TBoldSystem(null, TypeSystem(typeof(LibraryPackage)), null, null);

        static TBoldMember Member(TBoldObject obj, string name) => obj.get_BoldMemberByExpressionName(name);
        static TBoldObjectReference Owner(TBoldObject book) => (TBoldObjectReference)Member(book, "Owner");
        static TBoldObjectList Books(TBoldObject library) => (TBoldObjectList)Member(library, "Books");
        /// <summary>
        /// The list is read as an IObjectContainer to get its count.
        /// </summary>
        static int Count(IObjectList list) => ((IObjectContainer)list).Count;

        [Fact]
        public void TypeSystemIsBuiltFromTheAttributedClasses()
        {
            TBoldSystemTypeInfo typeSystem = TypeSystem(typeof(LibraryPackage));
            Assert.True(typeSystem.SystemIsRunnable, typeSystem.InitializationLog.Text);
            TBoldClassTypeInfo library = typeSystem.get_ClassTypeInfoByExpressionName("Library");
            TBoldClassTypeInfo book = typeSystem.get_ClassTypeInfoByExpressionName("Book");
            Assert.Same(library, typeSystem.RootClassTypeInfo);
            Assert.Same(library, book.SuperClassTypeInfo);
            Assert.True(book.BoldIsA(library) && !library.BoldIsA(book));
            // Inherited members come first, so Book's own Title and Owner follow the three from
            // Library, and its first own member index is 3.
            Assert.Equal(new[] { "Name", "totalCount", "Books", "Title", "Owner" }, Enumerable.Range(0, book.AllMembers.Count).Select(i => book.AllMembers[i].ExpressionName));
            Assert.Equal(3, book.FirstOwnMemberIndex);
            TBoldRoleRTInfo books = (TBoldRoleRTInfo)library.get_MemberRTInfoByExpressionName("Books");
            // Only the single end, Owner, holds the link in the object; the Books list at the
            // other end is not stored in the library.
            Assert.True(books.IsMultiRole && !books.IsStoredInObject);
            Assert.Same(book, books.ClassTypeInfoOfOtherEnd);
            Assert.Equal("Owner", books.RoleRTInfoOfOtherEnd.ExpressionName);
            Assert.True(books.RoleRTInfoOfOtherEnd.IsSingleRole && books.RoleRTInfoOfOtherEnd.IsStoredInObject);
            Assert.True(library.get_MemberRTInfoByExpressionName("totalCount").IsDerived);
            IEcoTypeSystem ecoTypeSystem = typeSystem;
            Assert.Same(book, ecoTypeSystem.GetClassifierByType(typeof(Book)));
            Assert.Equal("System.String", ((IStructuralFeature)book.get_MemberRTInfoByExpressionName("Title")).Type.Name);
            // This initial value is what a newly created book's Title reads until it is set.
            Assert.Equal("untitled", ((TBoldAttributeRTInfo)book.get_MemberRTInfoByExpressionName("Title")).InitialValueAsObject);
        }

        [Fact]
        public void AnAttributeConvertsOnlyToATypeItConformsTo()
        {
            TBoldSystemTypeInfo typeSystem = TypeSystem(typeof(LibraryPackage));
            IEcoPredefinedTypes types = ((IEcoTypeSystem)typeSystem).PredefinedTypes;
            IElement three = typeSystem.VariableFactoryService.CreateConstant((IClassifier)types.Int32, 3);
            // The Int32 constant 3 converts to the Double 3.0 because Int32 conforms to Double.
            // Double does not conform to Int32, and conversion to String throws
            // EBoldBadConvertion.
            Assert.Equal(3.0, three.ConvertTo((IClassifier)types.Double).AsObject);
            Assert.True(((IClassifier)types.Int32).EcoClassifier.ConformsTo((IClassifier)types.Double));
            Assert.False(((IClassifier)types.Double).EcoClassifier.ConformsTo((IClassifier)types.Int32));
            Assert.Throws<Elrevia.Eco.Internal.BoldDefs.EBoldBadConvertion>(() => three.ConvertTo((IClassifier)types.String));
        }

        [Fact]
        public void AStandAloneListMergesOrKeepsDuplicatesAsAsked()
        {
            TBoldSystem space = Space();
            IObject city = space.CreateNewObjectByExpressionName("Library", true).AsIObject();
            // The argument chooses whether duplicates are kept: adding the same object twice
            // leaves 1 in the merging list and 2 in the keeping one.
            IObjectList merged = space.VariableFactoryService.CreateUntypedObjectList(false);
            IObjectList kept = space.VariableFactoryService.CreateUntypedObjectList(true);
            foreach (IObjectList list in new[] { merged, kept })
            {
                list.Add(city);
                list.Add(city);
            }
            Assert.Equal(1, Count(merged));
            Assert.Equal(2, Count(kept));
        }

        [Fact]
        public void ObjectsAreCreatedWithInitialValuesAndTheirAttributesSetAndRead()
        {
            TBoldSystem space = Space();
            TBoldObject book = space.CreateNewObjectByExpressionName("Book", true);
            Assert.Equal("untitled", Member(book, "Title").get_AsObject());
            Member(book, "Title").set_AsObject("Emma");
            // Member index 3 is Title, the first of Book's own members, so the locator sees the
            // value set through the member.
            Assert.Equal("Emma", book.BoldObjectLocator.get_MemberByIndex(3));
            // Shelf is not a class of the model, so creating one throws EcoException.
            Assert.Throws<Elrevia.Eco.Internal.BoldDefs.EcoException>(() => space.CreateNewObjectByExpressionName("Shelf", true));
        }

        [Fact]
        public void LinksAreSetFromEitherEnd()
        {
            TBoldSystem space = Space();
            TBoldObject city = space.CreateNewObjectByExpressionName("Library", true);
            TBoldObject town = space.CreateNewObjectByExpressionName("Library", true);
            TBoldObject emma = space.CreateNewObjectByExpressionName("Book", true);
            TBoldObject persuasion = space.CreateNewObjectByExpressionName("Book", true);
            // Setting Owner on emma puts her into the city's Books, and adding persuasion to Books
            // sets his Owner: each end keeps the other.
            Owner(emma).Locator = city.BoldObjectLocator;
            Books(city).AddLocator(persuasion.BoldObjectLocator);
            Assert.True(Books(city).LocatorInList(emma.BoldObjectLocator));
            Assert.Same(city.BoldObjectLocator, Owner(persuasion).Locator);
            // A single end that takes another object lets go of the one it had, at both ends.
            Owner(emma).Locator = town.BoldObjectLocator;
            // Only persuasion is left in the city's Books after emma moves to the town.
            Assert.Equal(1, Books(city).Count);
            Assert.True(Books(town).LocatorInList(emma.BoldObjectLocator));
            // Emma is the only book in the town's list, so removing position 0 unlinks her and
            // clears her Owner.
            Books(town).RemoveAt(0);
            Assert.Null(Owner(emma).Locator);
        }

        /// <summary>
        /// List, Locators and Locator let the association-class tests read any multi or single end
        /// by its expression name.
        /// </summary>
        internal static TBoldObjectList List(TBoldObject obj, string name) => (TBoldObjectList)Member(obj, name);
        internal static TBoldObjectLocator[] Locators(TBoldObjectList list) => Enumerable.Range(0, list.Count).Select(i => list.get_Locators(i)).ToArray();
        internal static TBoldObjectLocator Locator(TBoldObject obj, string name) => ((TBoldObjectReference)Member(obj, name)).Locator;

        [Fact]
        public void LinksThroughAnAssociationClassAreLinkObjectsMadeAndDeletedFromEitherEnd()
        {
            TBoldSystem space = new TBoldSystem(null, TypeSystem(typeof(SchoolPackage)), null, null);
            TBoldObject ann = space.CreateNewObjectByExpressionName("Student", true), bob = space.CreateNewObjectByExpressionName("Student", true);
            TBoldObject math = space.CreateNewObjectByExpressionName("Course", true), art = space.CreateNewObjectByExpressionName("Course", true);
            // Links made from either end: ann lists math and then art in the order linked, and
            // math lists ann and then bob.
            List(ann, "Courses").AddLocator(math.BoldObjectLocator);
            List(art, "Students").AddLocator(ann.BoldObjectLocator);
            List(math, "Students").AddLocator(bob.BoldObjectLocator);
            Assert.Equal(new[] { math.BoldObjectLocator, art.BoldObjectLocator }, Locators(List(ann, "Courses")));
            Assert.Equal(new[] { ann.BoldObjectLocator, bob.BoldObjectLocator }, Locators(List(math, "Students")));
            // Each link is a link object of its own, with its own attributes, listed at both ends.
            TBoldObject annInMath = List(ann, "Enrollment").get_Locators(0).EnsuredBoldObject;
            Assert.Equal(2, List(ann, "Enrollment").Count);
            Assert.Same(ann.BoldObjectLocator, Locator(annInMath, "Students"));
            Assert.Same(math.BoldObjectLocator, Locator(annInMath, "Courses"));
            Assert.Same(annInMath.BoldObjectLocator, List(math, "Enrollment").get_Locators(0));
            Member(annInMath, "Grade").set_AsObject(5);
            Assert.Equal(5, Member(List(math, "Enrollment").get_Locators(0).EnsuredBoldObject, "Grade").get_AsObject());
            // A link object belongs to one pair of ends, so bob's enrollment cannot be added to
            // ann's list. Nor can the course end of ann's link object be pointed at another
            // course.
            Assert.Throws<Elrevia.Eco.Internal.BoldDefs.EcoException>(() => List(ann, "Enrollment").AddLocator(List(bob, "Enrollment").get_Locators(0)));
            Assert.Throws<Elrevia.Eco.Internal.BoldDefs.EcoException>(() => ((TBoldObjectReference)Member(annInMath, "Courses")).Locator = art.BoldObjectLocator);
            // Unlinking from either end, or deleting a linked object or the link object, deletes the link at both ends.
            List(math, "Students").RemoveAt(0);
            Assert.True(annInMath.BoldObjectIsDeleted);
            Assert.Equal(new[] { art.BoldObjectLocator }, Locators(List(ann, "Courses")));
            // Deleting art takes its link with ann, which leaves ann with no courses and no
            // enrollments: 0 plus 0.
            art.Delete();
            Assert.Equal(0, List(ann, "Courses").Count + List(ann, "Enrollment").Count);
            // Only bob's enrollment in math is left, and deleting that link object unlinks bob and
            // math at both ends.
            List(math, "Enrollment").get_Locators(0).EnsuredBoldObject.Delete();
            Assert.Equal(0, List(bob, "Courses").Count + List(math, "Students").Count);
            // A link undone and redone comes back at both ends.
            IUndoService undo = (IUndoService)space.GetEcoService(typeof(IUndoService));
            // Linking bob to math inside the block is undone from math's side as well, and redone
            // at both ends.
            undo.StartUndoBlock("enrol");
            List(bob, "Courses").AddLocator(math.BoldObjectLocator);
            undo.UndoLatest();
            Assert.Equal(0, List(math, "Students").Count);
            undo.RedoLatest();
            Assert.Equal(new[] { bob.BoldObjectLocator }, Locators(List(math, "Students")));
            Assert.Equal(new[] { math.BoldObjectLocator }, Locators(List(bob, "Courses")));
            // A single end keeps one link object: a new tutor replaces the old one's.
            TBoldObject kim = space.CreateNewObjectByExpressionName("Teacher", true), lee = space.CreateNewObjectByExpressionName("Teacher", true);
            ((TBoldObjectReference)Member(ann, "Tutor")).Locator = kim.BoldObjectLocator;
            TBoldObject kimsTutoring = Locator(ann, "Tutoring").EnsuredBoldObject;
            Member(kimsTutoring, "Since").set_AsObject(2020);
            Assert.Same(kimsTutoring.BoldObjectLocator, List(kim, "Tutoring").get_Locators(0));
            // Ann's Tutor end holds one link, so lee taking her deletes kim's Tutoring object and
            // empties kim's Tutees.
            List(lee, "Tutees").AddLocator(ann.BoldObjectLocator);
            Assert.Same(lee.BoldObjectLocator, Locator(ann, "Tutor"));
            Assert.True(kimsTutoring.BoldObjectIsDeleted);
            Assert.Equal(0, List(kim, "Tutees").Count);
            // The link object's end cannot be cleared directly; clearing Tutor instead removes the
            // link and its Tutoring object.
            Assert.Throws<Elrevia.Eco.Internal.BoldDefs.EcoException>(() => ((TBoldObjectReference)Member(ann, "Tutoring")).Locator = null);
            ((TBoldObjectReference)Member(ann, "Tutor")).Locator = null;
            Assert.Equal(0, List(lee, "Tutees").Count);
            Assert.Null(Locator(ann, "Tutoring"));
        }

        [Fact]
        public void ALinkObjectMadeByLinkingIsAnObjectOfItsClass()
        {
            TBoldSystem space = new TBoldSystem(null, TypeSystem(typeof(ShopPackage)), null, null);
            // Linking a product to an order creates an OrderLine link object. Its AsObject is an
            // instance of the OrderLine class, and a write to its property shows through the
            // object's Properties.
            Order order = new Order(space);
            ((IObjectList)order.AsIObject().Properties["Products"]).Add(new Product(space).AsIObject());
            OrderLine line = (OrderLine)List(TBoldSystemUtils.BoldObjectForIObject(order.AsIObject()), "OrderLine").get_Locators(0).AsObject;
            line.Quantity = 3;
            Assert.Equal(3, line.AsIObject().Properties["Quantity"].AsObject);
        }

        [Fact]
        public void AnObjectMadeThroughTheObjectFactoryIsAnObjectOfItsClass()
        {
            TBoldSystem space = new TBoldSystem(null, TypeSystem(typeof(ShopPackage)), null, null);
            // The factory builds an object of class Order, so its AsObject is an Order, and the
            // Total set on it reads back as a property.
            IObject order = ((IObjectFactoryService)space.GetEcoService(typeof(IObjectFactoryService))).CreateNewObject(space.BoldSystemTypeInfo.get_ClassTypeInfoByExpressionName("Order"));
            Assert.IsType<Order>(order.AsObject);
            ((Order)order.AsObject).Total = 9.5m;
            Assert.Equal(9.5m, order.Properties["Total"].AsObject);
        }

        [Fact]
        public void DeletedObjectsLeaveTheirLinksAndTheirExtent()
        {
            TBoldSystem space = Space();
            TBoldObject city = space.CreateNewObjectByExpressionName("Library", true);
            TBoldObject emma = space.CreateNewObjectByExpressionName("Book", true);
            Owner(emma).Locator = city.BoldObjectLocator;
            IExtentService extent = (IExtentService)space.GetEcoService(typeof(IExtentService));
            IClass bookClass = space.BoldSystemTypeInfo.get_ClassTypeInfoByExpressionName("Book");
            // Deleting the book unlinks it from the city and takes it out of the Book extent: the
            // count goes from 1 to 0.
            Assert.Equal(1, Count(extent.AllInstances(bookClass)));
            emma.Delete();
            Assert.True(emma.BoldObjectIsDeleted);
            Assert.Equal(0, Books(city).Count);
            Assert.Equal(0, Count(extent.AllInstances(bookClass)));
        }

        [Fact]
        public void AllInstancesOfAClassIncludeThoseOfItsSubclasses()
        {
            TBoldSystem space = Space();
            space.CreateNewObjectByExpressionName("Library", true);
            space.CreateNewObjectByExpressionName("Book", true);
            IExtentService extent = (IExtentService)space.GetEcoService(typeof(IExtentService));
            // Book is a subclass of Library, so the Library extent counts both objects while the
            // Book extent counts only one.
            Assert.Equal(2, Count(extent.AllInstances(space.BoldSystemTypeInfo.get_ClassTypeInfoByExpressionName("Library"))));
            Assert.Equal(1, Count(extent.AllInstances(space.BoldSystemTypeInfo.get_ClassTypeInfoByExpressionName("Book"))));
        }

        [Fact]
        public void SubscribersAreToldOfAChange()
        {
            TBoldSystem space = Space();
            TBoldObject city = space.CreateNewObjectByExpressionName("Library", true);
            TBoldObject emma = space.CreateNewObjectByExpressionName("Book", true);
            Counted nameChanges = new Counted(), bookChanges = new Counted();
            Member(city, "Name").SubscribeToValue(nameChanges);
            Books(city).SubscribeToValue(bookChanges);
            Member(city, "Name").set_AsObject("City");
            // Setting the same value again is not a change, so the name subscriber is told only
            // once. Setting Owner at the book's end also tells the subscriber of the city's Books
            // list.
            Member(city, "Name").set_AsObject("City");
            Owner(emma).Locator = city.BoldObjectLocator;
            Assert.Equal(1, nameChanges.Count);
            Assert.Equal(1, bookChanges.Count);
        }

        [Fact]
        public void ACodeDerivedAttributeIsDerivedAgainWhenItsSourceChanges()
        {
            TBoldSystem space = new TBoldSystem(null, TypeSystem(typeof(CounterPackage)), null, null);
            Counter counter = new Counter(space) { Value = 2 };
            IElement twice = (IElement)((IObject)counter.AsIObject()).Properties["Twice"];
            // With Value at 2, Twice reads 4. Changing Value to 5 makes one notification and 10.
            Assert.Equal(4, twice.AsObject);
            Counted changes = new Counted();
            twice.SubscribeToValue(changes);
            counter.Value = 5;
            Assert.Equal(1, changes.Count);
            Assert.Equal(10, twice.AsObject);
        }

        [Fact]
        public void ChangesAreUndoneAndRedoneByBlock()
        {
            TBoldSystem space = Space();
            TBoldObject city = space.CreateNewObjectByExpressionName("Library", true);
            TBoldObject emma = space.CreateNewObjectByExpressionName("Book", true);
            Member(city, "Name").set_AsObject("City");
            IUndoService undo = (IUndoService)space.GetEcoService(typeof(IUndoService));
            // The block holds both the name change and the link. Undoing it restores City and
            // unlinks emma at both ends, and the block then tops the redo list under its name.
            undo.StartUndoBlock("lend");
            Member(city, "Name").set_AsObject("Town");
            Owner(emma).Locator = city.BoldObjectLocator;
            Assert.True(undo.UndoList.TopBlock.ContainsChanges);
            undo.UndoLatest();
            Assert.Equal("City", Member(city, "Name").get_AsObject());
            Assert.Null(Owner(emma).Locator);
            Assert.Equal(0, Books(city).Count);
            Assert.Equal("lend", undo.RedoList.TopBlock.Name);
            undo.RedoLatest();
            Assert.Equal("Town", Member(city, "Name").get_AsObject());
            Assert.True(Books(city).LocatorInList(emma.BoldObjectLocator));
            // A deleted object comes back with its links.
            undo.StartUndoBlock("delete");
            // Undoing a deletion brings the object back with its link to the city at both ends,
            // and redo deletes it again.
            emma.Delete();
            undo.UndoLatest();
            Assert.False(emma.BoldObjectIsDeleted);
            Assert.Same(city.BoldObjectLocator, Owner(emma).Locator);
            Assert.True(Books(city).LocatorInList(emma.BoldObjectLocator));
            undo.RedoLatest();
            Assert.True(emma.BoldObjectIsDeleted);
            Assert.Equal(0, Books(city).Count);
            // An object made in a block goes on undo with its links and comes back with them on redo.
            IExtentService extent = (IExtentService)space.GetEcoService(typeof(IExtentService));
            IClass bookClass = space.BoldSystemTypeInfo.get_ClassTypeInfoByExpressionName("Book");
            undo.StartUndoBlock("add");
            // Everything made in the add block goes on undo: the new book is deleted and leaves
            // both the extent and the city's Books. Redo restores the book, its title and its
            // link.
            TBoldObject persuasion = space.CreateNewObjectByExpressionName("Book", true);
            Member(persuasion, "Title").set_AsObject("Persuasion");
            Owner(persuasion).Locator = city.BoldObjectLocator;
            undo.UndoLatest();
            Assert.True(persuasion.BoldObjectIsDeleted);
            Assert.Equal(0, Count(extent.AllInstances(bookClass)) + Books(city).Count);
            undo.RedoLatest();
            Assert.Equal(new[] { persuasion.BoldObjectLocator }, Locators(Books(city)));
            Assert.Equal("Persuasion", Member(persuasion, "Title").get_AsObject());
            Assert.Equal(1, Count(extent.AllInstances(bookClass)));
        }

        [Fact]
        public void ARolledBackTransactionPutsTheValuesBack()
        {
            TBoldSystem space = Space();
            TBoldObject city = space.CreateNewObjectByExpressionName("Library", true);
            TBoldObject emma = space.CreateNewObjectByExpressionName("Book", true);
            Member(city, "Name").set_AsObject("City");
            // Rollback puts back both the name and the Owner link as they were before the
            // transaction began, and leaves no transaction open.
            space.StartTransaction(TBoldSystemTransactionMode.stmNormal);
            Member(city, "Name").set_AsObject("Town");
            Owner(emma).Locator = city.BoldObjectLocator;
            space.RollbackTransaction(TBoldSystemTransactionMode.stmNormal);
            Assert.Equal("City", Member(city, "Name").get_AsObject());
            Assert.Null(Owner(emma).Locator);
            Assert.False(space.InTransaction());
            // A nested rollback fails the whole transaction: the outer commit refuses.
            space.StartTransaction(TBoldSystemTransactionMode.stmNormal);
            space.StartTransaction(TBoldSystemTransactionMode.stmNormal);
            // The inner rollback marks the whole transaction failed, so the outer commit throws
            // and only an outer rollback ends it.
            space.RollbackTransaction(TBoldSystemTransactionMode.stmNormal);
            Assert.ThrowsAny<Exception>(() => space.CommitTransaction(TBoldSystemTransactionMode.stmNormal));
            space.RollbackTransaction(TBoldSystemTransactionMode.stmNormal);
            Assert.False(space.InTransaction());
        }

        [Fact]
        public void ADerivedMemberAndAReadOnlyObjectRefuseAWrite()
        {
            TBoldSystem space = Space();
            TBoldObject city = space.CreateNewObjectByExpressionName("Library", true);
            // The derived totalCount is read-only and refuses a write with EBoldFailure. A
            // read-only object refuses writes to its ordinary members too.
            Assert.True(((IElement)Member(city, "totalCount")).ReadOnly);
            Assert.Throws<EBoldFailure>(() => Member(city, "totalCount").set_AsObject(3));
            city.IsReadOnly = true;
            Assert.Throws<EBoldFailure>(() => Member(city, "Name").set_AsObject("Town"));
            // The name was never set and the refused write leaves it so; the coalescing accepts
            // either null or empty.
            Assert.Equal("", Member(city, "Name").get_AsObject() ?? "");
            // A constant of the type system is frozen once it holds its value.
            IElement constant = space.BoldSystemTypeInfo.VariableFactoryService.CreateConstant((IClassifier)((IEcoTypeSystem)space.BoldSystemTypeInfo).PredefinedTypes.String, "fixed");
            Assert.Throws<EBoldFailure>(() => constant.AsObject = "changed");
            Assert.Equal("fixed", constant.AsObject);
        }
    }
}
