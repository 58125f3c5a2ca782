/*
 * Tests the object space's OCL service against models read from the attributed classes: plain
 * expressions, collection rules, decimals, enumeration literals, OCL-derived members, type
 * inference, error positions, retrieve conditions and the model validator. Each test builds a
 * fresh space through Space and creates objects by expression name. It sets their members,
 * evaluates with EvaluateAndSubscribe and compares results as text made by Text. The expressions
 * name members with a lower-case first letter, as price and pages for Price and Pages.
 */
using System;
using Elrevia.Eco.Exceptions;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Services;
using Elrevia.Eco.UmlCodeAttributes;
using Elrevia.Eco.UmlRt;
using Xunit;

namespace Elrevia.Eco.Tests
{
    // A class with an attribute derived by OCL, a decimal, a Boolean, an association with itself, and an association
    // end derived by OCL (its other end a package's end).
    [UmlMetaAttribute("ownedElement", typeof(Journal))]
    public class JournalPackage
    {
        /// <summary>
        /// Self-association of Journal that links one series (the Series end, index 1) with its
        /// many issues (the Issues end, index 0).
        /// </summary>
        [UmlElement("Association")]
        public class JournalSeries { }

        /// <summary>
        /// Derived association whose end on Journal is Monthlies at index 0; its index 1 end is
        /// monthlyOf, declared in the package because Journal has no property for it.
        /// </summary>
        [UmlElement("Association")]
        [UmlTaggedValue("derived", "True")]
        public class MonthlyIssues { }

        /// <summary>
        /// Opposite end of MonthlyIssues, placed at index 1 so that Monthlies on Journal takes
        /// index 0.
        /// </summary>
        [UmlElement("AssociationEnd")]
        [UmlMetaAttribute("association", typeof(MonthlyIssues), Index = 1)]
        public class monthlyOf { }
    }

    /// <summary>
    /// Journal carries every kind of member these tests need; the Index values give each member's
    /// place in the class.
    /// </summary>
    [UmlElement]
    public class Journal
    {
        [UmlElement(Index = 0)]
        public int Pages { get; set; }

        /// <summary>
        /// The getter's 0 is not what the tests read: the object space computes the value from
        /// pages * 2, so Pages 10 gives 20 and Pages 15 gives 30.
        /// </summary>
        [UmlElement(Index = 1)]
        [UmlTaggedValue("derived", "True")]
        [UmlTaggedValue("DerivationOCL", "pages * 2")]
        public int Doubled => 0;

        /// <summary>
        /// Decimal attribute used to check that decimals compare and compute with integer and real
        /// literals.
        /// </summary>
        [UmlElement(Index = 2)]
        public decimal Price { get; set; }

        /// <summary>
        /// Flag that the derived Monthlies filters on.
        /// </summary>
        [UmlElement(Index = 3)]
        public bool Monthly { get; set; }

        /// <summary>
        /// Many end of JournalSeries: a journal appears here once an issue's Series reference
        /// points to it.
        /// </summary>
        [UmlElement("AssociationEnd", Index = 4)]
        [UmlCollection(typeof(Journal))]
        [UmlMetaAttribute("association", typeof(JournalPackage.JournalSeries), Index = 0)]
        [UmlMetaAttribute("multiplicity", "0..*")]
        public System.Collections.IList Issues { get; } = new System.Collections.ArrayList();

        /// <summary>
        /// Single end of JournalSeries; setting its locator to null detaches the issue from its
        /// series.
        /// </summary>
        [UmlElement("AssociationEnd", Index = 5)]
        [UmlMetaAttribute("association", typeof(JournalPackage.JournalSeries), Index = 1)]
        [UmlMetaAttribute("multiplicity", "0..1")]
        public Journal Series { get; set; }

        /// <summary>
        /// Holds issues-&gt;select(monthly). With three issues of which the first two are monthly,
        /// it holds issues 0 and 1; after issue 2 becomes monthly and issue 0 is detached, it holds
        /// issues 1 and 2.
        /// </summary>
        [UmlElement("AssociationEnd", Index = 6)]
        [UmlCollection(typeof(Journal))]
        [UmlMetaAttribute("association", typeof(JournalPackage.MonthlyIssues), Index = 0)]
        [UmlMetaAttribute("multiplicity", "0..*")]
        [UmlTaggedValue("DerivationOCL", "issues->select(monthly)")]
        public System.Collections.IList Monthlies { get; } = new System.Collections.ArrayList();
    }

    // A class with an enumeration attribute.
    [UmlMetaAttribute("ownedElement", typeof(Pamphlet))]
    public class PamphletPackage { }

    /// <summary>
    /// A pamphlet's only attribute is its enumeration cover; one test also creates a pamphlet whose
    /// cover it never sets.
    /// </summary>
    [UmlElement]
    public class Pamphlet
    {
        [UmlElement(Index = 0)]
        public Cover Cover { get; set; }
    }

    /// <summary>
    /// OCL names these literals as #Cloth, and the tests show #cloth matching too.
    /// </summary>
    public enum Cover { Paper, Cloth, Leather }

    // One collection with the value tests: the start-up fills the streamer registry.
    [Collection("XML streamers")]
    public class OclTests
    {
        // The start-up registers the OCL evaluator's factory; the object space asks it for its evaluator.
        static TBoldSystem Space(TMoldModel model)
        {
            // Runs before the space is built so the OCL evaluator's factory is registered when the
            // space is asked for its evaluator; each test calls this again and gets its own space.
            Elrevia.Eco.Initialize.EcoInitialization.Initialize(Elrevia.Eco.Initialize.EcoInitialization.aem.cgs);
            // The space gets its class and member information from the given model; the other
            // constructor arguments are left null.
            return new TBoldSystem(null, new TBoldSystemTypeInfo(model), null, null);
        }

        /// <summary>
        /// The same service object also serves as IOclTypeService, as
        /// ExpressionTypeIsFoundFromTheModel casts it.
        /// </summary>
        static IOclService Ocl(TBoldSystem space) => (IOclService)space.GetEcoService(typeof(IOclService));

        /// <summary>
        /// Needs a model with a Library class that has a Name attribute, as LibraryPackage
        /// provides.
        /// </summary>
        static TBoldObject Library(TBoldSystem space, string name)
        {
            TBoldObject library = space.CreateNewObjectByExpressionName("Library", true);
            library.get_BoldMemberByExpressionName("Name").set_AsObject(name);
            return library;
        }

        /// <summary>
        /// Pointing the book's Owner reference at the library puts the book into that library's
        /// books, so two calls give books-&gt;size = 2.
        /// </summary>
        static TBoldObject Book(TBoldSystem space, string title, TBoldObject owner)
        {
            TBoldObject book = space.CreateNewObjectByExpressionName("Book", true);
            book.get_BoldMemberByExpressionName("Title").set_AsObject(title);
            ((TBoldObjectReference)book.get_BoldMemberByExpressionName("Owner")).Locator = owner.BoldObjectLocator;
            return book;
        }

        /// <summary>
        /// Renders a result for string comparison: collections become a bracketed, comma-separated
        /// list of their items rendered the same way, e.g. [Emma,Persuasion].
        /// </summary>
        static string Text(IElement element)
        {
            if (element is IElementCollection list)
            {
                string items = "";
                for (int i = 0; i < list.Count; i++)
                    items += (i > 0 ? "," : "") + Text(list[i]);
                return "[" + items + "]";
            }
            // The invariant culture makes decimals print with a dot, as 7.75, under any culture; a
            // null element or null value gives an empty string, which is how books->at(3) shows
            // "".
            return Convert.ToString(element?.AsObject, System.Globalization.CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ExpressionsAreEvaluatedOnTheObjects()
        {
            TBoldSystem space = Space(ModelTests.Read(typeof(LibraryPackage)));
            TBoldObject city = Library(space, "City");
            Book(space, "Emma", city);
            Book(space, "Persuasion", city);
            IOclService ocl = Ocl(space);
            IElement root = city.AsIObject();
            Assert.Equal("City", Text(ocl.EvaluateAndSubscribe(root, "name", null, null)));
            Assert.Equal("2", Text(ocl.EvaluateAndSubscribe(root, "books->size", null, null)));
            Assert.Equal("3", Text(ocl.EvaluateAndSubscribe(root, "Library.allInstances->size", null, null)));
            // Emma has 4 letters, which is not more than 4, so only Persuasion (10 letters) is
            // left.
            Assert.Equal("[Persuasion]", Text(ocl.EvaluateAndSubscribe(root, "Book.allInstances->select(b | b.title.length > 4).title", null, null)));
            Assert.Equal("[EMMA,PERSUASION]", Text(ocl.EvaluateAndSubscribe(root, "books->collect(title.toUpper)", null, null)));
            // The title lengths 4 and 10 sum to 14.
            Assert.Equal("14", Text(ocl.EvaluateAndSubscribe(root, "books.title.length->sum", null, null)));
            Assert.Equal("CITY!", Text(ocl.EvaluateAndSubscribe(root, "self.name.toUpper + '!'", null, null)));
            // subString(1, 2) counts from 1 and includes both ends, giving "Ci" before the dash is
            // appended.
            Assert.Equal("Ci-", Text(ocl.EvaluateAndSubscribe(root, "name.subString(1, 2).concat('-')", null, null)));
            Assert.Equal("7", Text(ocl.EvaluateAndSubscribe(root, "1 + 2 * 3", null, null)));
            // div is integer division: 7 div 2 is 3, and 3 - 4 is -1.
            Assert.Equal("-1", Text(ocl.EvaluateAndSubscribe(root, "7 div 2 - 4", null, null)));
            Assert.Equal("many", Text(ocl.EvaluateAndSubscribe(root, "if books->size > 1 then 'many' else 'few' endif", null, null)));
            // books keeps creation order, so first is Emma and last is Persuasion; Emma sorts
            // before Persuasion, and 1 + 2 + 3 = 6.
            Assert.Equal("True", Text(ocl.EvaluateAndSubscribe(root, "books->first.title < books->last.title and Sequence{1..3}->sum = 6", null, null)));
        }

        [Fact]
        public void CollectionOperationsAndOrderingsKeepTheirRules()
        {
            TBoldSystem space = Space(ModelTests.Read(typeof(LibraryPackage)));
            TBoldObject city = Library(space, "City");
            // The books are added as Persuasion then Emma, so insertion order differs from
            // alphabetical order in the checks below.
            Book(space, "Persuasion", city);
            Book(space, "Emma", city);
            IOclService ocl = Ocl(space);
            IElement root = city.AsIObject();
            Assert.Equal("[Emma,Persuasion]", Text(ocl.EvaluateAndSubscribe(root, "books->orderby(title).title", null, null)));
            // Ordering by length, descending, puts Persuasion (10) before Emma (4).
            Assert.Equal("[Persuasion,Emma]", Text(ocl.EvaluateAndSubscribe(root, "books->orderDescending(b | b.title.length).title", null, null)));
            // A sequence union keeps duplicates, so both books appear twice in insertion order.
            Assert.Equal("[Persuasion,Emma,Persuasion,Emma]", Text(ocl.EvaluateAndSubscribe(root, "books->asSequence->union(books).title", null, null)));
            // asSet drops the duplicates and keeps the order of first appearance.
            Assert.Equal("[Persuasion,Emma]", Text(ocl.EvaluateAndSubscribe(root, "books->union(books)->asSet.title", null, null)));
            Assert.Equal("[Emma]", Text(ocl.EvaluateAndSubscribe(root, "books->excluding(books->first).title", null, null)));
            // at counts from 1, so at(2) is the second book added, Emma.
            Assert.Equal("Emma", Text(ocl.EvaluateAndSubscribe(root, "books->at(2).title", null, null)));
            Assert.Equal("", Text(ocl.EvaluateAndSubscribe(root, "books->at(3).title", null, null)));
            // Emma's 4 letters are fewer than 5, so reject leaves only Persuasion.
            Assert.Equal("[Persuasion]", Text(ocl.EvaluateAndSubscribe(root, "books->reject(title.length < 5).title", null, null)));
            Assert.Equal("False", Text(ocl.EvaluateAndSubscribe(root, "books->forAll(b | b.title.length > 4)", null, null)));
            Assert.Equal("True", Text(ocl.EvaluateAndSubscribe(root, "books->exists(b | b.title = 'Emma')", null, null)));
            Assert.Equal("Library", Text(ocl.EvaluateAndSubscribe(root, "Library.typeName", null, null)));
            // The duplicate 2 does not count in a set, leaving 1, 2, 3.
            Assert.Equal("3", Text(ocl.EvaluateAndSubscribe(root, "Set{1,2,2,3}->size", null, null)));
            Assert.Equal("3", Text(ocl.EvaluateAndSubscribe(root, "Set{1,2}->union(Set{2,3})->size", null, null)));
            // Including an existing 2 leaves a set at size 2 but grows a sequence to 3.
            Assert.Equal("[2,3]", Text(ocl.EvaluateAndSubscribe(root, "Sequence{Set{1,2}->including(2)->size, Sequence{1,2}->including(2)->size}", null, null)));
            // The last check is False because selecting titles longer than 4 leaves out Emma, so
            // the result does not include all books.
            Assert.Equal("[True,True,False,False]", Text(ocl.EvaluateAndSubscribe(root, "Sequence{Sequence{1,2}->includesAll(Sequence{1,2}), Set{1,2}->includesAll(Set{2}), Set{2}->includesAll(Set{1,2}), books->select(title.length > 4)->includesAll(books)}", null, null)));
        }

        [Fact]
        public void DecimalsConformWithNumbers()
        {
            TBoldSystem space = Space(ModelTests.Read(typeof(JournalPackage)));
            // The first journal has Price 12.5 and 5 pages; the second has Price 3 and no pages
            // set.
            TBoldObject journal = space.CreateNewObjectByExpressionName("Journal", true);
            journal.get_BoldMemberByExpressionName("Price").set_AsObject(12.5m);
            journal.get_BoldMemberByExpressionName("Pages").set_AsObject(5);
            space.CreateNewObjectByExpressionName("Journal", true).get_BoldMemberByExpressionName("Price").set_AsObject(3m);
            IOclService ocl = Ocl(space);
            IElement root = journal.AsIObject();
            Assert.Equal("True", Text(ocl.EvaluateAndSubscribe(root, "price > 10 and price < 12.75", null, null)));
            // The result must be a boxed decimal: an int 25 would not equal 25m.
            Assert.Equal(25m, ocl.EvaluateAndSubscribe(root, "price * 2", null, null).AsObject);
            // 12.5 * 5 = 62.5 > 50, the price sum 12.5 + 3 = 15.5 > 15, and the maximum 12.5 > 12.
            Assert.Equal("True", Text(ocl.EvaluateAndSubscribe(root, "price * 2 > 5 and price + 1 > 4 and price * pages > 50 and Journal.allInstances.price->sum > 15 and Journal.allInstances.price->maxValue > 12", null, null)));
            // Sum 15.5, maximum 12.5, and average 15.5 / 2 = 7.75.
            Assert.Equal("[15.5,12.5,7.75]", Text(ocl.EvaluateAndSubscribe(root, "Sequence{Journal.allInstances.price->sum, Journal.allInstances.price->maxValue, Journal.allInstances.price->average}", null, null)));
            // The test only requires that a retrieve condition comparing a decimal with an integer
            // can be built without an exception.
            ocl.CreateRetrieveCondition(null, null, "Journal.allInstances->select(price > 10)");
        }

        [Fact]
        public void DecimalEqualsTheNumberOfItsValue()
        {
            TBoldSystem space = Space(ModelTests.Read(typeof(JournalPackage)));
            TBoldObject journal = space.CreateNewObjectByExpressionName("Journal", true);
            journal.get_BoldMemberByExpressionName("Price").set_AsObject(9.45m);
            space.CreateNewObjectByExpressionName("Journal", true).get_BoldMemberByExpressionName("Price").set_AsObject(12m);
            IOclService ocl = Ocl(space);
            IElement root = journal.AsIObject();
            // The decimal 9.45 equals the real literal 9.45, and the second journal's 12m equals
            // the integer literal 12, so exactly one journal matches.
            Assert.Equal("True", Text(ocl.EvaluateAndSubscribe(root, "price = 9.45 and Journal.allInstances->select(price = 12)->size = 1", null, null)));
            // Both sides are false: the first journal's price is 9.45, and last is the second
            // journal created, whose price is 12.
            Assert.Equal("False", Text(ocl.EvaluateAndSubscribe(root, "price <> 9.45 or 12 <> Journal.allInstances->last.price", null, null)));
        }

        [Fact]
        public void EnumLiteralComparesByItsValue()
        {
            TBoldSystem space = Space(ModelTests.Read(typeof(PamphletPackage)));
            TBoldObject pamphlet = space.CreateNewObjectByExpressionName("Pamphlet", true);
            // The pamphlets are Cloth, Leather and one with no cover set.
            pamphlet.get_BoldMemberByExpressionName("Cover").set_AsObject(Cover.Cloth);
            space.CreateNewObjectByExpressionName("Pamphlet", true).get_BoldMemberByExpressionName("Cover").set_AsObject(Cover.Leather);
            space.CreateNewObjectByExpressionName("Pamphlet", true);
            IOclService ocl = Ocl(space);
            IElement root = pamphlet.AsIObject();
            Assert.Equal("True", Text(ocl.EvaluateAndSubscribe(root, "cover = #Cloth and #paper <> cover and not (cover <> #cloth)", null, null)));
            // One pamphlet is Leather; the other two count as different from #Leather, whichever
            // side of <> the literal is on.
            Assert.Equal("[1,2]", Text(ocl.EvaluateAndSubscribe(root, "Sequence{Pamphlet.allInstances->select(cover = #Leather)->size, Pamphlet.allInstances->select(#Leather <> cover)->size}", null, null)));
            // An unknown literal is refused in memory as in a retrieve condition.
            Assert.Contains("sEnumNameNotValid", Assert.ThrowsAny<EcoOclErrorException>(() => ocl.EvaluateAndSubscribe(root, "cover = #Glossy", null, null)).Message);
            // The retrieve condition reports the same message key, though any exception type is
            // accepted here.
            Assert.Contains("sEnumNameNotValid", Assert.ThrowsAny<Exception>(() => ocl.CreateRetrieveCondition(null, null, "Pamphlet.allInstances->select(cover = #Glossy)")).Message);
        }

        [Fact]
        public void OclDerivedAttributeIsKeptCurrent()
        {
            TBoldSystem space = Space(ModelTests.Read(typeof(JournalPackage)));
            TBoldObject journal = space.CreateNewObjectByExpressionName("Journal", true);
            journal.get_BoldMemberByExpressionName("Pages").set_AsObject(10);
            TBoldMember doubled = journal.get_BoldMemberByExpressionName("Doubled");
            // The derived value is read from the member object fetched once above.
            Assert.Equal(20, doubled.get_AsObject());
            journal.get_BoldMemberByExpressionName("Pages").set_AsObject(15);
            // Reading the same member again after Pages changes gives the new value 15 * 2 without
            // re-fetching the member.
            Assert.Equal(30, doubled.get_AsObject());
        }

        [Fact]
        public void OclDerivedAssociationEndHoldsWhatItsExpressionGivesAndIsKeptCurrent()
        {
            TBoldSystem space = Space(ModelTests.Read(typeof(JournalPackage)));
            TBoldObject series = space.CreateNewObjectByExpressionName("Journal", true);
            TBoldObject[] issues = new TBoldObject[3];
            for (int i = 0; i < issues.Length; i++)
            {
                issues[i] = space.CreateNewObjectByExpressionName("Journal", true);
                // i < 2 makes issues 0 and 1 monthly and issue 2 not.
                issues[i].get_BoldMemberByExpressionName("Monthly").set_AsObject(i < 2);
                ((TBoldObjectReference)issues[i].get_BoldMemberByExpressionName("Series")).Locator = series.BoldObjectLocator;
            }
            TBoldObjectList monthlies = ObjectSpaceTests.List(series, "Monthlies");
            // The list is fetched once here and checked again after the changes, so the derived
            // end must update it in place.
            Assert.Equal(new[] { issues[0].BoldObjectLocator, issues[1].BoldObjectLocator }, ObjectSpaceTests.Locators(monthlies));
            issues[2].get_BoldMemberByExpressionName("Monthly").set_AsObject(true);
            ((TBoldObjectReference)issues[0].get_BoldMemberByExpressionName("Series")).Locator = null;
            // Issue 2 is now monthly, and issue 0 has left the series, so it drops out even though
            // it is still monthly.
            Assert.Equal(new[] { issues[1].BoldObjectLocator, issues[2].BoldObjectLocator }, ObjectSpaceTests.Locators(monthlies));
            Assert.Equal("2", Text(Ocl(space).EvaluateAndSubscribe(series.AsIObject(), "monthlies->size", null, null)));
        }

        [Fact]
        public void ExpressionTypeIsFoundFromTheModel()
        {
            TBoldSystem space = Space(ModelTests.Read(typeof(LibraryPackage)));
            IOclTypeService types = (IOclTypeService)Ocl(space);
            IClass library = space.BoldSystemTypeInfo.get_ClassTypeInfoByExpressionName("Library");
            // The type of a multi-valued navigation is named Collection(Book).
            Assert.Equal("Collection(Book)", ((IModelElement)types.ExpressionType("books", library, true)).Name);
            // Boolean expressions map to the .NET type name System.Boolean.
            Assert.Equal("System.Boolean", ((IModelElement)types.ExpressionType("books->isEmpty or name = ''", library, true)).Name);
            // With the last argument false, an unknown member gives null here rather than an
            // exception.
            Assert.Null(types.ExpressionType("name.nothing", library, false));
        }

        [Fact]
        public void SyntaxErrorsAndUnknownMembersAreReportedWithTheirPosition()
        {
            TBoldSystem space = Space(ModelTests.Read(typeof(LibraryPackage)));
            IElement root = Library(space, "City").AsIObject();
            var syntax = Assert.ThrowsAny<EcoOclErrorException>(() => Ocl(space).EvaluateAndSubscribe(root, "books->size +", null, null));
            Assert.StartsWith("Elrevia.Eco.Internal.BoldOclConst:sOclSyntaxError", syntax.Message);
            // Positions count from 0; 13 is the expression's length, the end of input where the
            // operand after + is missing.
            Assert.Equal(13, syntax.Position);
            Assert.Equal("books->size +", syntax.Expression);
            var unknown = Assert.ThrowsAny<EcoOclErrorException>(() => Ocl(space).EvaluateAndSubscribe(root, "books->select(b | b.isbn = '1')", null, null));
            Assert.StartsWith("Elrevia.Eco.Internal.BoldOclError:boeUnknownMember", unknown.Message);
            Assert.Contains("isbn", unknown.Message);
            // Position 20 is the zero-based index of the i in isbn, the unknown member.
            Assert.Equal(20, unknown.Position);
        }

        [Fact]
        public void ParserRefusesWhatTheActionsDoNotBuild()
        {
            TBoldSystem space = Space(ModelTests.Read(typeof(LibraryPackage)));
            IElement root = Library(space, "City").AsIObject();
            // An iterator variable with an explicit type is refused.
            Assert.StartsWith("Elrevia.Eco.Internal.BoldOclError:boeExplicitTypesNotAllowed",
                Assert.ThrowsAny<EcoOclErrorException>(() => Ocl(space).EvaluateAndSubscribe(root, "books->select(b : Book | b.title = '')", null, null)).Message);
            // subString needs two arguments.
            Assert.StartsWith("Elrevia.Eco.Internal.BoldOclError:boeWrongNumberOfArgs",
                Assert.ThrowsAny<EcoOclErrorException>(() => Ocl(space).EvaluateAndSubscribe(root, "name.subString(1)", null, null)).Message);
            // @pre time expressions are refused.
            Assert.StartsWith("Elrevia.Eco.Internal.BoldOclError:boeTimeExpressionsUnIMpl",
                Assert.ThrowsAny<EcoOclErrorException>(() => Ocl(space).EvaluateAndSubscribe(root, "name@pre", null, null)).Message);
            // Position 5 points at the $ that no rule accepts.
            Assert.Equal(5, Assert.ThrowsAny<EcoOclErrorException>(() => Ocl(space).EvaluateAndSubscribe(root, "name $ 1", null, null)).Position);
            // Month 13 makes the date literal fail conversion.
            Assert.StartsWith("Elrevia.Eco.Internal.BoldOclError:boeConversionError",
                Assert.ThrowsAny<EcoOclErrorException>(() => Ocl(space).EvaluateAndSubscribe(root, "#2004-13-01", null, null)).Message);
        }

        [Fact]
        public void RetrieveConditionCarriesTheExpressionAsLightWeightNodes()
        {
            TBoldSystem space = Space(ModelTests.Read(typeof(LibraryPackage)));
            var condition = (Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOclCondition)Ocl(space).CreateRetrieveCondition(null, null, "Book.allInstances->select(b | b.title = 'Emma')");
            // The select is the condition's root node, and its loop variable keeps the name b.
            var select = Assert.IsType<Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWIteration>(condition.RootNode);
            Assert.Equal("select", select.OperationName);
            Assert.Equal("b", select.LoopVar.VariableName);
            // Args[1] of the iteration is its body, the equality; its Args[0] is the title member,
            // found by member index 3.
            var equal = Assert.IsType<Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWOperation>(select.Args[1]);
            Assert.Equal(3, Assert.IsType<Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWMember>(equal.Args[0]).MemberIndex);
            // The condition carries the index of the class it retrieves, here Book.
            Assert.Equal(space.BoldSystemTypeInfo.get_ClassTypeInfoByExpressionName("Book").TopSortedIndex, condition.TopSortedIndex);

            // The nodes go to XML through the streamers the start-up registers and come back, the loop variable written once.
            Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOclLightWeightNodesXMLStreamersInitialization.RegisterStreamers(Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOclLightWeightNodesXMLStreamersInitialization.ms.bpb);
            var registry = Elrevia.Eco.Internal.BoldXMLStreaming.TBoldXMLStreamerRegistry.MainStreamerRegistry(Elrevia.Eco.Internal.BoldXMLStreaming.TBoldXMLStreamerRegistry.en.bgz);
            var doc = new System.Xml.XmlDocument();
            // One manager writes the iteration under a Condition root; a new manager over the same
            // document reads it back, so the round trip relies only on the XML.
            new Elrevia.Eco.Internal.BoldXMLStreaming.TBoldXMLStreamManager(registry).NewRootNode(doc, "Condition").WriteSubNodeObject("Root", "", select);
            var read = Assert.IsType<Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWIteration>(
                new Elrevia.Eco.Internal.BoldXMLStreaming.TBoldXMLStreamManager(registry).GetRootNode(doc, "Condition").ReadSubNodeObject("Root", ""));
            Assert.Equal(new object[] { "select", "b", 3 }, new object[] { read.OperationName, read.LoopVar.VariableName, ((Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWMember)((Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWOperation)read.Args[1]).Args[0]).MemberIndex });
            // Only one Binding element exists although b appears both as loop variable and in the
            // body.
            Assert.Single(doc.GetElementsByTagName("Binding"));
        }

        [Fact]
        public void ModelValidatorChecksTheModelsOcl()
        {
            TMoldModel model = ModelTests.Read(typeof(LibraryPackage));
            TBoldSystem space = Space(model);
            var checker = new Elrevia.Eco.ModelValidatorOcl.OCLValidityChecker(model, null);
            checker.ValidateModel(space.BoldSystemTypeInfo, Ocl(space));
            // The unchanged model's OCL yields no violations.
            Assert.Empty(checker.Violations);
            // Two constraints are added to Book, and the second run reports a violation for each
            // of them.
            model.Classes.get_ItemsByName("Book").Constraints.Add("title > 3");
            model.Classes.get_ItemsByName("Book").Constraints.Add("pages <> 0");
            checker.ValidateModel(space.BoldSystemTypeInfo, Ocl(space));
            Assert.Equal(2, checker.Violations.Count);
        }
    }
}
