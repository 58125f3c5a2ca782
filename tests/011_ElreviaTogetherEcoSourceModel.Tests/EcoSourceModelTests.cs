/*
 * Checks the link between ECO model elements and C# code that a project's code model holds as
 * CodeDom. The constructor plays the IDE: it registers a service and module services whose group
 * holds one project, and it hooks an EcoChangeListener to the code model's Changed event so that
 * reported elements land in the changed list. ShopCode builds a package with Person, Customer (a
 * Person) and Company, joined by an Employment association, and ShopModel adds that unit to the
 * project and reads an EcoModel from it. Some tests edit the model and then inspect the CodeDom
 * through TypeOf, CodeOf and Has. Others edit the CodeDom, call Synchronize and then
 * NotifyChanges, and inspect the model.
 */
using System;
using System.CodeDom;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elrevia.SCI;
using Elrevia.Studio.ToolsAPI;
using Elrevia.Studio.ToolsAPI.StandIn;
using Elrevia.Together.EcoSourceModel;
using Xunit;

namespace Elrevia.Together.EcoSourceModel.Tests
{
    /// <summary>Plays the IDE for one test: a C# project in a project group, and the change listener wired to the code model.</summary>
    public class EcoSourceModelTests : IDisposable
    {
        /// <summary>
        /// Only the members the interface needs are given. BinDirectory points at the folder of the
        /// test assembly, and nothing here raises FileNotification.
        /// </summary>
        class Service : IOTAService
        {
            public string BaseRegistryKey => "";
            public string BinDirectory => System.IO.Path.GetDirectoryName(typeof(Service).Assembly.Location);
            public event FileNotificationHandler FileNotification;
        }

        /// <summary>
        /// Each test instance gets a project name with a new Guid, so its project and files stay
        /// apart from those of earlier tests in the same code model.
        /// </summary>
        readonly Project project = new Project("/nowhere/Shop" + Guid.NewGuid().ToString("N") + ".bdsproj", OTAIDEPersonalities.sCSharpPersonality);
        /// <summary>
        /// This list is filled both by the change listener and by the callback each EcoModel is
        /// given, so the asserts can check which elements were reported.
        /// </summary>
        readonly List<EcoElement> changed = new List<EcoElement>();
        readonly SciChangeHandler listener;

        public EcoSourceModelTests()
        {
            SciModelAccess.Model.NotifyChanges(); // drops what earlier tests left unreported
            var modules = new ModuleServices();
            modules.Group.Projects.Add(project);
            ElreviaIDE.AddService(typeof(IOTAService), new Service());
            ElreviaIDE.AddService(typeof(IOTAModuleServices), modules);
            // The delegate is kept in a field so that Dispose removes the very handler that was
            // added. Otherwise handlers from earlier instances would stay on the shared model's
            // event and keep filling their old lists.
            listener = new EcoChangeListener(changed.Add).HandleChanges;
            SciModelAccess.Model.Changed += listener;
        }

        public void Dispose() => SciModelAccess.Model.Changed -= listener;

        /// <summary>
        /// An argument that is already a CodeAttributeArgument is used as it is. A CodeExpression
        /// is wrapped as the value, and anything else becomes a primitive. For example,
        /// Attribute("UmlTaggedValue", "persistence", "transient") gives two primitive string
        /// arguments.
        /// </summary>
        static CodeAttributeDeclaration Attribute(string name, params object[] args) =>
            new CodeAttributeDeclaration(name, args.Select(a => a as CodeAttributeArgument
                ?? new CodeAttributeArgument(a as CodeExpression ?? new CodePrimitiveExpression(a))).ToArray());

        static CodeMemberProperty Property(string name, string type, params CodeAttributeDeclaration[] attributes)
        {
            var p = new CodeMemberProperty { Name = name, Type = new CodeTypeReference(type), Attributes = MemberAttributes.Public | MemberAttributes.Final };
            p.CustomAttributes.AddRange(attributes);
            return p;
        }

        /// <summary>
        /// Every class gets a UmlElement attribute with no arguments and exactly one base type.
        /// </summary>
        static CodeTypeDeclaration Class(string name, string baseType, params CodeTypeMember[] members)
        {
            var c = new CodeTypeDeclaration(name);
            c.CustomAttributes.Add(Attribute("UmlElement"));
            c.BaseTypes.Add(baseType);
            c.Members.AddRange(members);
            return c;
        }

        /// <summary>
        /// Person's end is built with index 0 and Company's with index 1. The read test expects
        /// index 0 to be the association's client end and index 1 its supplier end.
        /// </summary>
        static CodeAttributeDeclaration End(int index) =>
            Attribute("UmlMetaAttribute", "association", new CodeTypeOfExpression("ShopPackage.Employment"), new CodeAttributeArgument("Index", new CodePrimitiveExpression(index)));

        /// <summary>A package of Person, Customer (a Person) and Company, with an association between Person and Company.</summary>
        CodeCompileUnit ShopCode()
        {
            var package = new CodeTypeDeclaration("ShopPackage");
            package.CustomAttributes.Add(Attribute("UmlElement", "Package"));
            // The package names its classes through ownedElement attributes. The model's Classes
            // keep this order: Person, Customer, Company.
            foreach (string owned in new[] { "Person", "Customer", "Company" })
                package.CustomAttributes.Add(Attribute("UmlMetaAttribute", "ownedElement", new CodeTypeOfExpression(owned)));
            package.CustomAttributes.Add(Attribute("UmlTaggedValue", "Ts.Alias", "Sales"));
            // The association is a type nested in the package. The add test also looks for a new
            // association among the package's nested classes.
            var employment = new CodeTypeDeclaration("Employment");
            employment.CustomAttributes.Add(Attribute("UmlElement", "Association"));
            package.Members.Add(employment);
            // The namespace gives the qualified names, such as Shop.Person, that FindClass and the
            // helpers below take.
            var ns = new CodeNamespace("Shop");
            ns.Types.Add(package);
            ns.Types.Add(Class("Person", "ILoopBack",
                Property("Name", "System.String", Attribute("UmlElement"), Attribute("UmlTaggedValue", "persistence", "transient")),
                Property("Employer", "Company", Attribute("UmlElement", "AssociationEnd"), End(0), Attribute("UmlMetaAttribute", "multiplicity", "0..1"))));
            ns.Types.Add(Class("Customer", "Person"));
            ns.Types.Add(Class("Company", "ILoopBack",
                Property("Employees", "IPersonList", Attribute("UmlElement", "AssociationEnd"), End(1), Attribute("UmlMetaAttribute", "multiplicity", "0..*"))));
            var unit = new CodeCompileUnit();
            unit.Namespaces.Add(ns);
            return unit;
        }

        /// <summary>
        /// The unit is added to this instance's project, and the changed list is passed as the
        /// model's callback.
        /// </summary>
        EcoModel ShopModel()
        {
            project.AddFile("/nowhere/ShopUnit.cs", ShopCode());
            return new EcoModel(project.Sci, changed.Add);
        }

        static EcoClass ClassNamed(EcoPackage package, string name) => package.Classes.Cast<EcoClass>().Single(c => c.Name == name);

        /// <summary>
        /// FindClass locates the file, and then every namespace of that file's Dom is searched for
        /// a type named by the last segment. For example, "Shop.Person" is matched as "Person".
        /// </summary>
        static CodeTypeDeclaration TypeOf(SciProject sci, string qualifiedClass) =>
            sci.FindClass(qualifiedClass).ContainingFile.Dom.Namespaces.Cast<CodeNamespace>().SelectMany(n => n.Types.Cast<CodeTypeDeclaration>())
                .Single(t => t.Name == qualifiedClass.Split('.').Last());

        static CodeTypeMember CodeOf(SciProject sci, string qualifiedClass, string member) =>
            TypeOf(sci, qualifiedClass).Members.Cast<CodeTypeMember>().Single(m => m.Name == member);

        /// <summary>
        /// With no firstArgument, any attribute of that name matches. Otherwise the first argument
        /// must be a primitive string equal to it. For example, End(...) matches Has(end,
        /// "UmlMetaAttribute", "association").
        /// </summary>
        static bool Has(CodeTypeMember member, string attribute, string firstArgument = null) =>
            member.CustomAttributes.Cast<CodeAttributeDeclaration>().Any(a => a.Name == attribute &&
                (firstArgument == null || a.Arguments.Count > 0 && (a.Arguments[0].Value as CodePrimitiveExpression)?.Value as string == firstArgument));

        [Fact]
        public void TheModelOfAProjectIsReadFromItsCode()
        {
            EcoModel model = ShopModel();
            EcoPackage package = model.Packages.Cast<EcoPackage>().Single();
            Assert.Equal("ShopPackage", package.Name);
            Assert.Equal("Sales", package.TaggedValues.GetTaggedValue("Ts.Alias"));
            Assert.Equal(new[] { "Person", "Customer", "Company" }, package.Classes.Cast<EcoClass>().Select(c => c.Name));
            EcoClass person = ClassNamed(package, "Person"), company = ClassNamed(package, "Company");
            Assert.Same(person, ClassNamed(package, "Customer").SuperClass);
            EcoAttribute name = person.GetAttribute(0);
            Assert.Equal("Name", name.Name);
            Assert.Equal("string", name.Type);
            Assert.Equal("transient", name.TaggedValues.GetTaggedValue("persistence"));
            Assert.Equal("", name.TaggedValues.GetTaggedValue("Ts.Alias")); // the shipped default
            EcoAssociation employment = package.Associations.Cast<EcoAssociation>().Single();
            Assert.Equal("Employment", employment.Name);
            EcoAssociationEnd employer = person.GetAssociationEnd(0), employees = company.GetAssociationEnd(0);
            Assert.Same(employer, employment.ClientEnd);
            Assert.Same(employees, employment.SupplierEnd);
            Assert.Same(company, employer.OtherEndClass);
            Assert.False(employer.IsMulti);
            Assert.True(employees.IsMulti);
        }

        /// <summary>A Delphi project: its attributes' keywords, in any case, read as their runtime types.</summary>
        [Fact]
        public void DelphiKeywordsAreReadAsTheirRuntimeTypes()
        {
            // Longword, CARDINAL and Smallint are read without regard to case as UInt32, UInt32
            // and Int16. The Delphi project is added to the same group that the constructor
            // registered.
            var delphi = new Project("/nowhere/Stock" + Guid.NewGuid().ToString("N") + ".bdsproj", OTAIDEPersonalities.sDelphiDotNetPersonality);
            var package = new CodeTypeDeclaration("StockPackage");
            package.CustomAttributes.Add(Attribute("UmlElement", "Package"));
            package.CustomAttributes.Add(Attribute("UmlMetaAttribute", "ownedElement", new CodeTypeOfExpression("Item")));
            var ns = new CodeNamespace("Stock");
            ns.Types.Add(package);
            ns.Types.Add(Class("Item", "ILoopBack", Property("Count", "Longword", Attribute("UmlElement")),
                Property("Weight", "CARDINAL", Attribute("UmlElement")), Property("Code", "Smallint", Attribute("UmlElement"))));
            var unit = new CodeCompileUnit();
            unit.Namespaces.Add(ns);
            ((ModuleServices)ElreviaIDE.GetService(typeof(IOTAModuleServices))).Group.Projects.Add(delphi);
            delphi.AddFile("/nowhere/StockUnit.pas", unit);
            EcoClass item = ClassNamed(new EcoModel(delphi.Sci, changed.Add).Packages.Cast<EcoPackage>().Single(), "Item");
            Assert.Equal(new[] { "System.UInt32", "System.UInt32", "System.Int16" }, item.Attributes.Cast<EcoAttribute>().Select(a => a.ClrType));
        }

        /// <summary>
        /// An attribute made without a type is written as System.Int32, with a _Total backing
        /// member marked EcoAutoGenerated. Each end of the new association is named after the class
        /// at its far end: Order gets Person and Person gets Order. The new association is nested
        /// in the package's class, and the Order class lists its attributes ahead of its ends.
        /// </summary>
        [Fact]
        public void AClassAttributeAndAssociationAddedThroughTheModelLandInTheCode()
        {
            EcoModel model = ShopModel();
            EcoPackage package = model.Packages.Cast<EcoPackage>().Single();
            EcoClass order = package.AddNewClass();
            order.Name = "Order";
            EcoAttribute total = order.AddNewAttribute();
            total.Name = "Total";
            EcoAssociation placed = package.AddNewAssociation(order, ClassNamed(package, "Person"));
            SciModelAccess.Model.NotifyChanges();

            SciClass sciOrder = project.Sci.FindClass("Shop.Order");
            Assert.NotNull(sciOrder);
            Assert.Contains(TypeOf(project.Sci, "Shop.ShopPackage").CustomAttributes.Cast<CodeAttributeDeclaration>(),
                a => a.Arguments.Count == 2 && (a.Arguments[1].Value as CodeTypeOfExpression)?.Type.BaseType == "Order");
            CodeTypeMember property = CodeOf(project.Sci, "Shop.Order", "Total");
            Assert.True(Has(property, "UmlElement"));
            Assert.Equal("System.Int32", ((CodeMemberProperty)property).Type.BaseType);
            Assert.True(Has(CodeOf(project.Sci, "Shop.Order", "_Total"), "EcoAutoGenerated"));
            CodeTypeMember end = CodeOf(project.Sci, "Shop.Order", "Person");
            Assert.True(Has(end, "UmlElement", "AssociationEnd"));
            Assert.True(Has(end, "UmlMetaAttribute", "association"));
            Assert.True(Has(CodeOf(project.Sci, "Shop.Person", "Order"), "UmlMetaAttribute", "association"));
            Assert.Contains(((SciClass)package.GetSciElement()).Classes.Cast<SciClass>(), c => c.Name == placed.Name);
            Assert.Same(order, ClassNamed(package, "Order"));
            Assert.Equal(new[] { "Total", "Person" }, order.Attributes.Cast<EcoElement>().Concat(order.AssociationEnds.Cast<EcoElement>()).Select(e => e.Name));
        }
    
        /// <summary>
        /// After Synchronize the model still shows the old name. Only NotifyChanges delivers the
        /// edit. The same EcoAttribute object is updated rather than replaced, and both the
        /// attribute and its class are reported.
        /// </summary>
        [Fact]
        public void AnAttributeRenamedInTheCodeReachesTheModelThroughTheChangeListener()
        {
            EcoModel model = ShopModel();
            EcoClass person = ClassNamed(model.Packages.Cast<EcoPackage>().Single(), "Person");
            EcoAttribute name = person.GetAttribute(0);
            CodeOf(project.Sci, "Shop.Person", "Name").Name = "FullName"; // the user edits the source
            project.Sci.Synchronize();                                      // the IDE parses it
            Assert.Equal("Name", name.Name);
            SciModelAccess.Model.NotifyChanges();
            Assert.Equal("FullName", name.Name);
            Assert.Same(name, person.GetAttribute(0));
            Assert.Contains(name, changed);
            Assert.Contains(person, changed);
            Assert.Equal("FullName", name.GetSciElement().Name);
        }

        /// <summary>
        /// Renaming the property through the code also renames the backing member, and the getter
        /// now returns _Sum.
        /// </summary>
        [Fact]
        public void AMadeAttributeRenamedInTheCodeKeepsItsAccessorsInStep()
        {
            EcoClass order = ShopModel().Packages.Cast<EcoPackage>().Single().AddNewClass();
            order.AddNewAttribute().Name = "Total";
            SciModelAccess.Model.NotifyChanges();
            CodeOf(project.Sci, "Shop." + order.Name, "Total").Name = "Sum";
            project.Sci.Synchronize();
            SciModelAccess.Model.NotifyChanges();
            var getter = ((CodeMemberProperty)CodeOf(project.Sci, "Shop." + order.Name, "Sum")).GetStatements.OfType<CodeMethodReturnStatement>().Single();
            Assert.Equal("_Sum", ((CodePropertyReferenceExpression)getter.Expression).PropertyName);
            Assert.NotNull(CodeOf(project.Sci, "Shop." + order.Name, "_Sum"));
        }

        /// <summary>
        /// New classes and attributes take the first free numbered name. A rename to a name already
        /// taken, either by an attribute (Name) or by an association end (Employer), is dropped and
        /// the old name stays. A second association between the same classes gets plain end names,
        /// because Employment's ends are called Employer and Employees. A third gets the _1 suffix
        /// because those plain names are now taken.
        /// </summary>
        [Fact]
        public void ANameClashIsGivenAnUnusedName()
        {
            EcoModel model = ShopModel();
            EcoPackage package = model.Packages.Cast<EcoPackage>().Single();
            Assert.Equal("Class_1", package.AddNewClass().Name);
            Assert.Equal("Class_2", package.AddNewClass().Name);
            EcoClass person = ClassNamed(package, "Person"), company = ClassNamed(package, "Company");
            EcoAttribute second = person.AddNewAttribute();
            Assert.Equal("Attribute_1", second.Name);
            second.Name = "Name"; // taken by the first attribute: refused
            Assert.Equal("Attribute_1", second.Name);
            second.Name = "Employer";
            Assert.Equal("Attribute_1", second.Name);
            EcoAssociation again = package.AddNewAssociation(person, company);
            Assert.Equal("Company", again.ClientEnd.Name);
            Assert.Equal("Person", again.SupplierEnd.Name);
            EcoAssociation third = package.AddNewAssociation(person, company);
            Assert.Equal("Company_1", third.ClientEnd.Name);
            Assert.Equal("Person_1", third.SupplierEnd.Name);
        }
    
        /// <summary>
        /// The Ts.Alias tagged value differs from its default, so it is written as an attribute.
        /// The persistence value equals its shipped default, so its attribute is removed, and the
        /// Ts.Alias attribute stays.
        /// </summary>
        [Fact]
        public void ATaggedValueEqualToItsShippedDefaultLeavesTheCode()
        {
            EcoAttribute name = ClassNamed(ShopModel().Packages.Cast<EcoPackage>().Single(), "Person").GetAttribute(0);
            name.TaggedValues.SetTaggedValue("Ts.Alias", "FullName");
            Assert.True(Has(CodeOf(project.Sci, "Shop.Person", "Name"), "UmlTaggedValue", "Ts.Alias"));
            name.TaggedValues.SetTaggedValue("persistence", "persistent"); // the default in EcoTaggedValues.xml
            Assert.False(Has(CodeOf(project.Sci, "Shop.Person", "Name"), "UmlTaggedValue", "persistence"));
            Assert.True(Has(CodeOf(project.Sci, "Shop.Person", "Name"), "UmlTaggedValue", "Ts.Alias"));
        }

        /// <summary>
        /// The end's property becomes the typed list ICompanyList with no setter, and its backing
        /// member becomes IList. GetUpperLimitForMultiplicity gives int.MaxValue for "*" or "many",
        /// 5 for "1..5", and 1 for an empty text.
        /// </summary>
        [Fact]
        public void AnEndMadeMultiValuedTurnsIntoAListWithoutSetter()
        {
            EcoAssociationEnd employer = ClassNamed(ShopModel().Packages.Cast<EcoPackage>().Single(), "Person").GetAssociationEnd(0);
            employer.Multiplicity = "1..*";
            var property = (CodeMemberProperty)CodeOf(project.Sci, "Shop.Person", "Employer");
            Assert.Equal("ICompanyList", property.Type.BaseType);
            Assert.False(property.HasSet);
            Assert.Equal("IList", ((CodeMemberProperty)CodeOf(project.Sci, "Shop.Person", "_Employer")).Type.BaseType);
            Assert.Equal(int.MaxValue, EcoAssociationEnd.GetUpperLimitForMultiplicity("1..*"));
            Assert.Equal(5, EcoAssociationEnd.GetUpperLimitForMultiplicity("1..5"));
            Assert.Equal(1, EcoAssociationEnd.GetUpperLimitForMultiplicity(""));
            Assert.Equal(int.MaxValue, EcoAssociationEnd.GetUpperLimitForMultiplicity("0..many"));
        }

        /// <summary>A non-navigable end has no property: its multiplicity is kept in its association element.</summary>
        [Fact]
        public void ANonNavigableEndTakesAnotherMultiplicity()
        {
            EcoPackage package = ShopModel().Packages.Cast<EcoPackage>().Single();
            EcoAssociationEnd employees = ClassNamed(package, "Company").GetAssociationEnd(0);
            // Once the end is non-navigable, Company's Employees property leaves the code, while
            // the multiplicity is still read back from the model.
            employees.Navigable = false;
            employees.Multiplicity = "0..1";
            Assert.Equal("0..1", employees.Multiplicity);
            Assert.False(employees.IsMulti);
            Assert.DoesNotContain(TypeOf(project.Sci, "Shop.Company").Members.Cast<CodeTypeMember>(), m => m.Name == "Employees");
        }

        /// <summary>
        /// The member is removed from the CodeDom, and after Synchronize and NotifyChanges the
        /// class has no attributes and is reported as changed.
        /// </summary>
        [Fact]
        public void AnAttributeDeletedInTheCodeLeavesItsClass()
        {
            EcoClass person = ClassNamed(ShopModel().Packages.Cast<EcoPackage>().Single(), "Person");
            EcoAttribute name = person.GetAttribute(0);
            TypeOf(project.Sci, "Shop.Person").Members.Remove(CodeOf(project.Sci, "Shop.Person", "Name"));
            project.Sci.Synchronize();
            SciModelAccess.Model.NotifyChanges();
            Assert.Equal(0, person.GetAttributeCount());
            Assert.Contains(person, changed);
        }

        /// <summary>The package names a class before the class is written: once written, the class joins the package.</summary>
        [Fact]
        public void AClassWrittenAfterItsPackageNamesItJoinsThePackage()
        {
            // The package names Invoice before any Invoice class exists. After the class is
            // written and the change is reported, Invoice joins the package's classes at the end.
            EcoPackage package = ShopModel().Packages.Cast<EcoPackage>().Single();
            TypeOf(project.Sci, "Shop.ShopPackage").CustomAttributes.Add(Attribute("UmlMetaAttribute", "ownedElement", new CodeTypeOfExpression("Invoice")));
            project.Sci.Synchronize();
            SciModelAccess.Model.NotifyChanges();
            project.Sci.FindFile("/nowhere/ShopUnit.cs").Dom.Namespaces[0].Types.Add(Class("Invoice", "ILoopBack"));
            project.Sci.Synchronize();
            SciModelAccess.Model.NotifyChanges();
            Assert.Equal(new[] { "Person", "Customer", "Company", "Invoice" }, package.Classes.Cast<EcoClass>().Select(c => c.Name));
        }

        /// <summary>
        /// A namespace added to the file is reported as one null entry rather than as single
        /// elements, and the model then lists both packages.
        /// </summary>
        [Fact]
        public void ANewNamespaceInTheCodeUpdatesTheWholeModel()
        {
            EcoModel model = ShopModel();
            var package = new CodeTypeDeclaration("BillingPackage");
            package.CustomAttributes.Add(Attribute("UmlElement", "Package"));
            var ns = new CodeNamespace("Shop.Billing");
            ns.Types.Add(package);
            project.Sci.FindFile("/nowhere/ShopUnit.cs").Dom.Namespaces.Add(ns);
            project.Sci.Synchronize();
            SciModelAccess.Model.NotifyChanges();
            Assert.Equal(new EcoElement[] { null }, changed);
            Assert.Equal(new[] { "BillingPackage", "ShopPackage" }, model.Packages.Cast<EcoPackage>().Select(p => p.Name).OrderBy(n => n));
        }

        /// <summary>An association given another link class moves to it: its element, its stereotype and tagged values go with it, and the old class is a plain class again.</summary>
        [Fact]
        public void AnAssociationGivenAnotherLinkClassMovesToIt()
        {
            // The association is given Contract as its link class and then Tenure. Afterwards its
            // code element is Tenure's, which carries the AssociationClass marker and the Ts.Alias
            // tagged value, while Contract no longer has the marker.
            EcoPackage package = ShopModel().Packages.Cast<EcoPackage>().Single();
            EcoAssociation employment = package.Associations.Cast<EcoAssociation>().Single();
            employment.TaggedValues.SetTaggedValue("Ts.Alias", "Job");
            EcoClass contract = package.AddNewClass(), tenure = package.AddNewClass();
            contract.Name = "Contract";
            tenure.Name = "Tenure";
            employment.LinkClass = contract;
            employment.LinkClass = tenure;
            Assert.Same(tenure.GetSciElement(), employment.GetSciElement());
            CodeTypeDeclaration code = TypeOf(project.Sci, "Shop.Tenure");
            Assert.True(Has(code, "UmlElement", "AssociationClass"));
            Assert.True(Has(code, "UmlTaggedValue", "Ts.Alias"));
            Assert.False(Has(TypeOf(project.Sci, "Shop.Contract"), "UmlElement", "AssociationClass"));
        }
    }
}
