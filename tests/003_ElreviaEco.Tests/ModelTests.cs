/*
 * Reads attributed classes into a model and checks what the model validator reports. The classes
 * declared here are the input: LibraryPackage names Library and Book and declares their
 * association, while FaultyPackage and its classes carry faults for the validator to find. Read
 * turns a package type into a TMoldModel through ReflectionReader and Boldify. Validate runs
 * ModelValidator, with SQL checks only when given a configuration, and returns violations written
 * as "element: resource key".
 */
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldUMLTypes;
using Elrevia.Eco.Persistence.Configuration;
using Elrevia.Eco.UmlCodeAttributes;
using Elrevia.Eco.UmlRt;
using Xunit;
using TaggedValues = Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit;

namespace Elrevia.Eco.Tests
{
    [UmlMetaAttribute("ownedElement", typeof(Library))]
    [UmlMetaAttribute("ownedElement", typeof(Book))]
    public class LibraryPackage
    {
        /// <summary>
        /// An empty class standing for the association; both ends name it by type, Books at index 0
        /// and Owner at index 1, which is the order the test finds in the roles.
        /// </summary>
        [UmlElement("Association")]
        public class LibraryBooks { }
    }

    /// <summary>
    /// The test expects "&lt;Prefix&gt;_&lt;Name&gt;" to expand to ECO_Library when the prefix is
    /// ECO.
    /// </summary>
    [UmlElement]
    [UmlTaggedValue("TableName", "<Prefix>_<Name>")]
    public class Library
    {
        [UmlElement(Index = 0)]
        public string Name { get; set; }

        /// <summary>
        /// The test expects this member to be derived and not persistent, with its expression name
        /// total&lt;Name&gt; becoming totalCount.
        /// </summary>
        [UmlElement(Index = 1)]
        [UmlTaggedValue("derived", "True")]
        [UmlTaggedValue("ExpressionName", "total<Name>")]
        public int Count => Books.Count;

        /// <summary>
        /// Multiplicity 0..* makes this end multi; the test expects it to be aggregate and
        /// unembedded, with loopback index 2, the same as its Index.
        /// </summary>
        [UmlElement("AssociationEnd", Index = 2)]
        [UmlCollection(typeof(Book))]
        [UmlMetaAttribute("association", typeof(LibraryPackage.LibraryBooks), Index = 0)]
        [UmlMetaAttribute("multiplicity", "0..*")]
        [UmlMetaAttribute("aggregation", AggregationKind.Aggregate)]
        [UmlMetaAttribute("ordering", OrderingKind.Ordered)]
        public IList Books { get; } = new ArrayList();

        /// <summary>
        /// Not attributed, and the test expects the read class to have no methods.
        /// </summary>
        public void Close() { }
    }

    [UmlElement]
    public class Book : Library
    {
        [UmlElement(Index = 3)]
        [UmlMetaAttribute("initialValue", "untitled")]
        public string Title { get; set; }

        /// <summary>
        /// A single end, which the test expects to be embedded, unlike Books.
        /// </summary>
        [UmlElement("AssociationEnd", Index = 4)]
        [UmlMetaAttribute("association", typeof(LibraryPackage.LibraryBooks), Index = 1)]
        [UmlMetaAttribute("multiplicity", "1")]
        public Library Owner { get; set; }
    }

    // Faults: names that differ only in case, a member that repeats an inherited one, and an end leading to no class.
    [UmlMetaAttribute("ownedElement", typeof(Crate))]
    [UmlMetaAttribute("ownedElement", typeof(Box))]
    [UmlMetaAttribute("ownedElement", typeof(BOX))]
    public class FaultyPackage
    {
        [UmlElement("Association")]
        public class CrateContents { }

        [UmlElement("AssociationEnd")]
        [UmlMetaAttribute("association", typeof(CrateContents), Index = 1)]
        public class crate { }
    }

    [UmlElement]
    public class Crate
    {
        [UmlElement]
        public string Label { get; set; }

        /// <summary>
        /// Typed as object, so the end leads to no model class; the test expects
        /// sUMVAssociationEndNeedsType on Crate.Contents.
        /// </summary>
        [UmlElement("AssociationEnd")]
        [UmlMetaAttribute("association", typeof(FaultyPackage.CrateContents), Index = 0)]
        public object Contents { get; set; }
    }

    [UmlElement]
    public class Box : Crate
    {
        /// <summary>
        /// Redeclares the inherited Label, and both Box.Label and Crate.Label are expected to be
        /// reported.
        /// </summary>
        [UmlElement]
        public new string Label { get; set; }
    }

    /// <summary>
    /// BOX differs from Box only in case; only one of the two is expected among the violations.
    /// </summary>
    [UmlElement]
    public class BOX : Crate { }

    public class ModelTests
    {
        // The package's attributed classes read into a model, made ready as the eco space makes it; the other tests read theirs here too.
        internal static TMoldModel Read(System.Type package)
        {
            TMoldModel model = new TMoldModel(null, package.Name);
            new Elrevia.Eco.ReflectionReader.ReflectionReader().ReadPackage(package, model);
            model.Boldify();
            return model;
        }

        /// <summary>
        /// The default null configuration skips the SQL checks: the reserved-word test finds none
        /// of them without a configuration.
        /// </summary>
        static StringCollection Validate(TMoldModel model, SqlDatabaseConfig config = null)
        {
            var validator = new Elrevia.Eco.ModelValidator.ModelValidator(model, config);
            validator.Validate();
            return validator.Violations;
        }

        [Fact]
        public void AttributedClassesAreReadIntoAValidModel()
        {
            TMoldModel model = Read(typeof(LibraryPackage));

            TMoldClass library = model.Classes.get_ItemsByName("Library"), book = model.Classes.get_ItemsByName("Book");
            Assert.Same(library, model.RootClass);
            Assert.Same(library, book.SuperClass);
            Assert.Equal(new[] { "Name", "Count" }, library.Attributes.Select(a => a.name));
            Assert.Equal("System.String", library.Attributes[0].BoldType);
            Assert.True(library.Attributes[1].Derived);
            Assert.False(library.Attributes[1].EffectivePersistent);
            Assert.Equal("totalCount", library.Attributes[1].ExpandedExpressionName);
            Assert.Equal("untitled", book.Attributes[0].InitialValue);
            Assert.Empty(library.Methods);

            TMoldAssociation association = Assert.Single(model.Associations);
            Assert.Equal(new[] { "Books", "Owner" }, association.Roles.Select(r => r.name));
            TMoldRole books = association.Roles[0], owner = association.Roles[1];
            Assert.Same(book, books.OtherEnd.MoldClass);
            Assert.Same(library, owner.OtherEnd.MoldClass);
            Assert.True(books.Multi);
            Assert.Equal(TAggregationKind.akAggregate, books.Aggregation);
            Assert.Equal(2, books.LoopbackIndex);
            Assert.Equal("False", books[TaggedValues.TAG_EMBED]);
            Assert.Equal("True", owner[TaggedValues.TAG_EMBED]);

            Assert.Equal("ECO_Library", Elrevia.Eco.Internal.BoldNameExpander.Unit.BoldExpandPrefix(library[TaggedValues.TAG_TABLENAME], library.name, "ECO", -1));
            // The model has no violations even under a default SQL configuration.
            Assert.Empty(Validate(model, new SqlDatabaseConfig()));
        }

        [Fact]
        public void FaultsAreReportedAsErrors()
        {
            StringCollection violations = Validate(Read(typeof(FaultyPackage)));

            // Upper-casing the violations and asking for exactly one match accepts whichever of
            // Box and BOX is reported, but not both.
            Assert.Single(violations.Cast<string>(), v => v.ToUpper() == "BOX: ELREVIA.ECO.INTERNAL.BOLDMOLDCONSTS:SUMVCLASSNAMEEXISTS");
            Assert.Contains("Crate.Contents: Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationEndNeedsType", violations.Cast<string>());
            Assert.Contains("Box.Label: Elrevia.Eco.Internal.BoldMoldConsts:sUMVMemberNameExists", violations.Cast<string>());
            Assert.Contains("Crate.Label: Elrevia.Eco.Internal.BoldMoldConsts:sUMVMemberNameExists", violations.Cast<string>());
        }

        [Fact]
        public void AManyToManyAssociationNeedsALinkClass()
        {
            // Built by hand: one class whose two roles both refer back to it with multiplicity *,
            // which makes a many-to-many association with no link class.
            TMoldModel model = new TMoldModel(null, "Model");
            TMoldClass person = new TMoldClass(model, "Person");
            TMoldAssociation friends = new TMoldAssociation(model, "Friends");
            foreach (string name in new[] { "friendOf", "friends" })
            {
                TMoldRole role = new TMoldRole(person, name) { ReferredClass = person, Multiplicity = "*" };
                role.SetAssociation(friends, 1);
            }
            // Boldify runs after the model is built and before it is validated, as Read does.
            model.Boldify();

            StringCollection violations = Validate(model);
            Assert.Contains("Friends: Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationM2MNeedsClass", violations.Cast<string>());
            Assert.Contains("Friends: Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationRolesNeedClass", violations.Cast<string>());
        }

        [Fact]
        public void ASqlReservedWordIsReportedAsATableOrColumnNameUnderASqlConfig()
        {
            TMoldModel model = new TMoldModel(null, "Model");
            TMoldClass order = new TMoldClass(model, "Order");
            // Order and Date are SQL reserved words and Placed is not, so only the table and the
            // Date column are reported.
            new TMoldAttribute(order, "Date") { BoldType = "System.DateTime" };
            new TMoldAttribute(order, "Placed") { BoldType = "System.DateTime" };
            model.Boldify();

            string[] violations = Validate(model, new SqlDatabaseConfig()).Cast<string>().ToArray();
            Assert.Contains("Order: Elrevia.Eco.Internal.BoldMoldConsts:sUMVTableNameSQLReserved", violations);
            Assert.Contains("Order.Date: Elrevia.Eco.Internal.BoldMoldConsts:sUMVColumnNameSQLReserved", violations);
            Assert.DoesNotContain(violations, v => v.StartsWith("Order.Placed"));
            // The same model, validated without a configuration, reports no reserved words.
            Assert.DoesNotContain(Validate(model).Cast<string>(), v => v.Contains("SQLReserved"));
        }

        [Fact]
        public void AModelWithoutOneRootClassIsReported()
        {
            // No Boldify here: two unrelated classes, validated as built, have no single root
            // class.
            TMoldModel model = new TMoldModel(null, "Model");
            new TMoldClass(model, "A");
            new TMoldClass(model, "B");

            Assert.Contains("Model: Elrevia.Eco.Internal.BoldMoldConsts:sUMVRootClassMissing", Validate(model).Cast<string>());
        }
    }
}
