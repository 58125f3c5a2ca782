/*
 * Tests for how an eco space starts up from model packages described by attributes. Each test
 * builds a space, gets a type service from a space class, and sets the space active or inactive.
 * The tests check which services exist at each step, reading and saving through an XML file
 * handle, refusal of a model that is not sane, and which lock regions cover which members. The
 * region tests also check the position-tagged parse errors for bad region definitions. A space
 * hands out an object factory only while it is active, so objects are created after
 * SetActive(true).
 */
using System;
using System.Linq;
using Elrevia.Eco.AbstractEcoSpace;
using Elrevia.Eco.Internal.BoldLockRegions;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.DefaultImpl;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Services;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.UmlCodeAttributes;
using Elrevia.Eco.UmlRt;
using Xunit;

namespace Elrevia.Eco.Tests
{
    // The library's lock regions: a library's name and books, with each book's card as a subregion; a book's card.
    [UmlTaggedValue("RegionDefinitions", "Shelf: Library(Name, Books, Books.Card); Card: Book(Title, Owner);")]
    public class LibraryRegions { }

    /// <summary>
    /// The EcoSpace name becomes the type system's name, which the first test reads back as
    /// "Library"; the model and the region definitions come from the two packages.
    /// </summary>
    [EcoSpace("Library")]
    [EcoSpacePackage(typeof(LibraryPackage))]
    [EcoSpacePackage(typeof(LibraryRegions))]
    public class LibrarySpace { }

    // Region definitions with faults: an unknown class, a member of no class, a subregion through an attribute, a
    // region defined twice for a class, a subregion defined nowhere.
    [UmlTaggedValue("RegionDefinitions", "A: Shelf(Name); B: Book(Pages, Name.C, Owner.D); B: Book(Title);")]
    public class FaultyRegions { }

    /// <summary>
    /// Joins the sound library model with the bad region text, so only the region parse can stop
    /// activation.
    /// </summary>
    [EcoSpacePackage(typeof(LibraryPackage))]
    [EcoSpacePackage(typeof(FaultyRegions))]
    public class FaultyRegionSpace { }

    /// <summary>
    /// The definition lacks its closing parenthesis, so parsing reaches the end of the text while a
    /// token is still expected.
    /// </summary>
    [UmlTaggedValue("RegionDefinitions", "A: Book(Title")]
    public class UnfinishedRegions { }

    [EcoSpacePackage(typeof(LibraryPackage))]
    [EcoSpacePackage(typeof(UnfinishedRegions))]
    public class UnfinishedRegionSpace { }

    // A model that is not sane: an association with one end.
    [UmlMetaAttribute("ownedElement", typeof(Hermit))]
    public class HermitPackage
    {
        /// <summary>
        /// Only Hermit.Self names this association as its own, so the association gets one end, and
        /// validation reports it as sNot2Ends.
        /// </summary>
        [UmlElement("Association")]
        public class Solitude { }
    }

    [UmlElement]
    public class Hermit
    {
        /// <summary>
        /// The end at Index 0 is tied to Solitude through the association meta attribute, and no
        /// second end exists.
        /// </summary>
        [UmlElement("AssociationEnd", Index = 0)]
        [UmlMetaAttribute("association", typeof(HermitPackage.Solitude), Index = 0)]
        public Hermit Self { get; set; }
    }

    [EcoSpacePackage(typeof(HermitPackage))]
    public class HermitSpace { }

    // One collection with the value tests: the start-up fills the streamer registry.
    [Collection("XML streamers")]
    public class StartupTests
    {
        /// <summary>
        /// Looks the class up by name in the type system and asks the factory service for a new
        /// instance; the factory is null while the space is inactive, so this needs an active
        /// space.
        /// </summary>
        static IObject Create(IDefaultEcoSpaceImpl space, ITypeSystemService types, string className) =>
            ((IObjectFactoryService)space.GetEcoService(typeof(IObjectFactoryService), types)).CreateNewObject((IClass)types.GetTypeSystem().GetClassifierByName(className));

        /// <summary>
        /// Labels each region as its definition name plus its root object's Name, for example "Card
        /// Emma", sorted and joined by ", "; an empty lookup gives "".
        /// </summary>
        static string Names(TBoldRegionLookup regions) =>
            string.Join(", ", regions.Regions.Select(r => r.CoreDefinition.Name + " " + r.Root.get_BoldMemberByExpressionName("Name").get_AsObject()).OrderBy(s => s));

        [Fact]
        public void ObjectSpaceIsSetActiveThroughTheStartUp()
        {
            // Before activation the type system is already runnable and valid, and OCL is served,
            // but no object factory exists yet.
            IDefaultEcoSpaceImpl space = new EcoSpaceImpl();
            ITypeSystemService types = space.MakeTypeService(typeof(LibrarySpace));
            Assert.True(types.GetTypeSystem().IsRunnable);
            Assert.Equal("Library", types.GetTypeSystem().Name);
            Assert.True(types.ValidateModel(null, null));
            Assert.NotNull(space.GetEcoService(typeof(IOclService), types));
            Assert.Null(space.GetEcoService(typeof(IObjectFactoryService), types));

            ObjectSpaceTests.Counted told = new ObjectSpaceTests.Counted();
            space.SubscribeToActive(told);
            // The second SetActive(true) must not notify again: the subscriber's count stays 1.
            space.SetActive(true, types);
            space.SetActive(true, types);
            // With no persistence handle set, the active space is not persistent.
            Assert.True(space.GetActive() && !space.Persistent);
            Assert.Equal(1, told.Count);
            IObject city = Create(space, types, "Library");
            IObject emma = Create(space, types, "Book");
            // Gives the book its owner by pointing the Owner reference at the city's locator; the
            // OCL "owner.name" then follows it.
            TBoldSystemUtils.BoldObjectForIObject(city).get_BoldMemberByExpressionName("Name").set_AsObject("City");
            ((TBoldObjectReference)TBoldSystemUtils.BoldObjectForIObject(emma).get_BoldMemberByExpressionName("Owner")).Locator = TBoldSystemUtils.BoldObjectForIObject(city).BoldObjectLocator;
            IOclService ocl = (IOclService)space.GetEcoService(typeof(IOclService), types);
            Assert.Equal("City", ocl.EvaluateAndSubscribe(emma, "owner.name", null, null).AsObject);
            // Book is a kind of Library, so the extent holds the city and the book: 2.
            Assert.Equal(2, ocl.EvaluateAndSubscribe(null, "Library.allInstances->size", null, null).AsObject);

            // Deactivation notifies the subscriber a second time and takes the object factory away
            // again.
            space.SetActive(false, types);
            Assert.False(space.GetActive());
            Assert.Equal(2, told.Count);
            Assert.Null(space.GetEcoService(typeof(IObjectFactoryService), types));
        }

        [Fact]
        public void ActiveSpaceWithAPersistenceHandleSavesItsDirtyObjects()
        {
            // A GUID in the name keeps each run's file apart in the temp folder.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "eco-" + Guid.NewGuid() + ".xml");
            IDefaultEcoSpaceImpl space = new EcoSpaceImpl();
            ITypeSystemService types = space.MakeTypeService(typeof(LibrarySpace));
            var handle = new Elrevia.Eco.Internal.BoldPersistenceHandleFileXML.PersistenceHandleFileXML { FileName = file };
            space.SetPersistenceHandle(handle);
            // The handle is configured with the type service before activation, and activation
            // then makes the space persistent.
            space.ConfigurePersistenceHandle(types);
            space.SetActive(true, types);
            Assert.True(space.Persistent);
            IObject city = Create(space, types, "Library");
            TBoldSystemUtils.BoldObjectForIObject(city).get_BoldMemberByExpressionName("Name").set_AsObject("City");
            // The extent of a stored class is read from the file, with the new object that the file does not know yet.
            Assert.Equal(1, ((IOclService)space.GetEcoService(typeof(IOclService), types)).EvaluateAndSubscribe(null, "Library.allInstances->size", null, null).AsObject);
            IDirtyListService dirty = (IDirtyListService)space.GetEcoService(typeof(IDirtyListService), types);
            Assert.True(dirty.HasDirtyObjects());
            // With unsaved changes the space refuses to be set inactive and stays active, its handle too.
            Assert.Throws<Elrevia.Eco.Internal.BoldDefs.EcoException>(() => space.SetActive(false, types));
            Assert.True(space.GetActive() && handle.Active);
            ((IPersistenceService)space.GetEcoService(typeof(IPersistenceService), types)).UpdateDatabaseWithList(dirty.AllDirtyObjects());
            Assert.False(dirty.HasDirtyObjects());
            space.SetActive(false, types);

            // A second space with its own handle on the same file reads back the saved name, which
            // shows the data reached the file.
            IDefaultEcoSpaceImpl other = new EcoSpaceImpl();
            other.SetPersistenceHandle(new Elrevia.Eco.Internal.BoldPersistenceHandleFileXML.PersistenceHandleFileXML { FileName = file });
            other.ConfigurePersistenceHandle(types);
            other.SetActive(true, types);
            IOclService ocl = (IOclService)other.GetEcoService(typeof(IOclService), types);
            Assert.Equal("City", ocl.EvaluateAndSubscribe(null, "Library.allInstances->first.name", null, null).AsObject);
            other.SetActive(false, types);
            System.IO.File.Delete(file);
        }

        [Fact]
        public void ModelThatIsNotSaneIsNotRunnableAndRefusesActivation()
        {
            IDefaultEcoSpaceImpl space = new EcoSpaceImpl();
            ITypeSystemService types = space.MakeTypeService(typeof(HermitSpace));
            Assert.False(types.GetTypeSystem().IsRunnable);
            var errors = new System.Collections.Specialized.StringCollection();
            Assert.False(types.ValidateModel(errors, null));
            // Each error reads as the resource key with its class prefix, followed by the
            // element's name in parentheses.
            Assert.Equal("Elrevia.Eco.Internal.BoldMoldConsts:sNot2Ends (Solitude)", errors.Cast<string>().Single());
            // Joins the exception message with the non-runnable reason, so the test passes when
            // either of them names the fault.
            Assert.Contains("sNot2Ends (Solitude)", Assert.Throws<Elrevia.Eco.Internal.BoldDefs.EcoException>(() => space.SetActive(true, types)).Message + types.GetTypeSystem().NonRunnableReason);
            Assert.False(space.GetActive());
        }

        [Fact]
        public void LockRegionsFollowTheModelsDefinitions()
        {
            IDefaultEcoSpaceImpl space = new EcoSpaceImpl();
            ITypeSystemService types = space.MakeTypeService(typeof(LibrarySpace));
            space.SetActive(true, types);
            TBoldObject city = TBoldSystemUtils.BoldObjectForIObject(Create(space, types, "Library"));
            TBoldObject emma = TBoldSystemUtils.BoldObjectForIObject(Create(space, types, "Book"));
            TBoldObject persuasion = TBoldSystemUtils.BoldObjectForIObject(Create(space, types, "Book"));
            city.get_BoldMemberByExpressionName("Name").set_AsObject("City");
            emma.get_BoldMemberByExpressionName("Name").set_AsObject("Emma");
            persuasion.get_BoldMemberByExpressionName("Name").set_AsObject("Persuasion");
            ((TBoldObjectList)city.get_BoldMemberByExpressionName("Books")).AddLocator(emma.BoldObjectLocator);
            ((TBoldObjectList)city.get_BoldMemberByExpressionName("Books")).AddLocator(persuasion.BoldObjectLocator);

            TBoldRegionFactory factory = (TBoldRegionFactory)city.BoldSystem.RegionFactory;
            // Definitions keep the order of the tagged value text: Shelf, then Card.
            Assert.Equal(new[] { "Shelf", "Card" }, Enumerable.Range(0, factory.RegionDefinitions.Count).Select(i => factory.RegionDefinitions[i].Name));
            // Books lies only in the city's own shelf region, and the member totalCount is in no
            // region at all.
            Assert.Equal("Shelf City", Names(factory.GetRegionsForElement(city.get_BoldMemberByExpressionName("Books"))));
            Assert.Equal("", Names(factory.GetRegionsForElement(city.get_BoldMemberByExpressionName("totalCount"))));
            // A book is a library too: its name is in its own shelf region, its title in its card.
            Assert.Equal("Shelf Emma", Names(factory.GetRegionsForElement(emma.get_BoldMemberByExpressionName("Name"))));
            TBoldRegionLookup regions = factory.GetRegionsForElement(emma.get_BoldMemberByExpressionName("Title"));
            // The lookup gives back the very region object that GetRegion gives for the Card
            // definition and emma.
            Assert.Same(regions.Regions.Single(), factory.GetRegion(factory.RegionDefinitions.FindCoreDefinition("Card"), emma));
            factory.ExpandRegions(regions, true);
            // Emma is in the city's Books, and the shelf lists Books.Card, so expanding emma's
            // card brings in the city's shelf.
            Assert.Equal("Card Emma, Shelf City", Names(regions));
            regions = factory.GetRegionsForElement(city);
            factory.ExpandRegions(regions, false);
            // After expansion the lookup for the city holds its shelf and the card of each of its
            // two books.
            Assert.Equal("Card Emma, Card Persuasion, Shelf City", Names(regions));
            // Card is defined on Book, so asking for a card with a plain library as root throws.
            Assert.Throws<Elrevia.Eco.Internal.BoldDefs.EcoException>(() => factory.GetRegion(factory.RegionDefinitions.FindCoreDefinition("Card"), city));
        }

        [Fact]
        public void FaultyRegionDefinitionsRefuseActivation()
        {
            IDefaultEcoSpaceImpl space = new EcoSpaceImpl();
            ITypeSystemService types = space.MakeTypeService(typeof(FaultyRegionSpace));
            // The exception message holds one error per CRLF-separated line.
            string[] errors = Assert.Throws<Elrevia.Eco.Internal.BoldRegionDefinitionParser.EBoldBadLockExpression>(() => space.SetActive(true, types)).Message
                .Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Numbers are zero-based character offsets into the definition text: "Shelf" starts at
            // 3, "Pages" at 24, "Name" at 31, "D" at 45, and the second "B" at 49. The undefined
            // reference comes last in the list even though its offset is smaller. "Name.C" is
            // reported only because Name is not a role.
            Assert.Equal(new[] { "(3, sParseUnknownClassName (Shelf))", "(24, sParseXNotaMemberOfY (Pages, Book))", "(31, sParseMemberNotARole (Name, Book))",
                "(49, sParseMultipleDefinitions (B, Book))", "(45, sParseUndefinedReference (D))" }, errors.Select(e => e.Replace("Elrevia.Eco.Internal.BORepresentationConst:", "").Substring("sParseErrorMessage ".Length)));
            Assert.False(space.GetActive());

            // A fresh space is used, because the first one stayed inactive after its failed
            // activation.
            space = new EcoSpaceImpl();
            types = space.MakeTypeService(typeof(UnfinishedRegionSpace));
            // The error names the closing parenthesis that the unfinished text never supplies.
            Assert.Contains("sParseWrongToken (), )", Assert.Throws<Elrevia.Eco.Internal.BoldRegionDefinitionParser.EBoldBadLockExpression>(() => space.SetActive(true, types)).Message);
        }
    }
}
