/*
 * Each test gets a new host, IDE and exchange module in its own temporary directory. The
 * constructor builds the Sales model through text jobs: Order, Customer and RushOrder, with
 * attributes, an operation, a stereotype, a tagged value, an association and a generalization.
 * Tests then run export or import jobs and check the result in one of two ways: by reading the
 * written XMI with XPath, or by walking the project the import opened, reached through
 * exchange.Imported with Child and Count. Two pieces of shared state matter: the static resource
 * manager created by the first Start, and the tag tables of XMITaggedValue, which one test resets
 * by reflection.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using Elrevia.Eco.IDEUtils;
using Elrevia.Together.Config;
using Elrevia.Together.EcoPerformers;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.ResManager;
using Elrevia.Together.XMIExchange.elements;
using Xunit;

/// <summary>The host and IDE of the example (Host.cs, Diagrams.cs, EcoDiagrams.cs) started as 009's
/// tests start them, in the edition that has the ECO diagrams and performers (the test's own call sets
/// it), with 012's module among the modules (Exchange.cs); the project's package, classes, attributes,
/// an operation, an association, a generalization, a stereotype and a tagged value made through the
/// ECO performers, then exported and imported into an empty project the IDE opens, as a user does.</summary>
public class ExchangeTests : IDisposable
{
	/// <summary>
	/// A GUID in "N" form gives each test instance a directory of its own, so exported files and
	/// opened projects from different tests never share a path. Dispose removes it.
	/// </summary>
	private readonly string dir = Path.Combine(Path.GetTempPath(), "tgxmi-" + Guid.NewGuid().ToString("N"));
	private readonly Host host;
	private readonly Exchange exchange;

	public ExchangeTests()
	{
		// xUnit builds a new instance for each test, so this setup, including the JTOGO_S edition
		// passed as the callback, runs once before every test.
		exchange = Start(dir, out host, () => EcoOptions.SetSku(EcoOptions.SKU.JTOGO_S));
		// Run splits each job on single spaces, so no name or value in these jobs can hold a
		// space. The tokens give the verb, the metaclass, the name, the owner or the linked
		// elements, and then the properties.
		foreach (string job in new[] {
			"entity EcoPackage Sales",
			"entity EcoClass Order Sales",
			"entity EcoAttribute number Order TypeName=Integer",
			"entity EcoOperation total Order ReturnTypeName=Decimal",
			"entity EcoClass Customer Sales @stereotype=entity @author=Ann",
			"entity EcoAttribute name Customer TypeName=String",
			"entity EcoClass RushOrder Sales",
			"relate EcoAssociation Order Customer @clientCardinality=0..* @supplierCardinality=1 @clientRole=buyer @supplierRole=orders",
			"relate EcoGeneralization RushOrder Order" })
			Run(job);
	}

	/// <summary>
	/// The host is handed back through started and the exchange is returned. The two callbacks
	/// leave the rest to the caller: setEdition picks the edition, and the lambda given to Exchange
	/// opens an IDE project of a given name under the directory, which is where imports land.
	/// </summary>
	private static Exchange Start(string directory, out Host started, Action setEdition)
	{
		started = new Host(directory);
		Diagrams diagrams = new Diagrams(started);
		// The lambda captures diagrams and runs only when Exchange asks for a project, so it sees
		// the IDE started further down.
		Exchange exchange = new Exchange(started, name => diagrams.OpenIdeProject(name, Path.Combine(directory, name)));
		// The platform starts the resource manager once, the options with each host.
		if (ResourcesAccess.ResManager == null)
			new ResManagerImpl();
		ConfigInitializer.Startup();
		// The edition is set after the configuration starts and before the IDE starts and the
		// modules load.
		setEdition();
		diagrams.StartIde(Path.Combine(directory, "Code"));
		started.LoadModules();
		diagrams.Start();
		return exchange;
	}

	public void Dispose()
	{
		// The recursive delete removes the exported files and the projects opened under the
		// directory.
		Directory.Delete(dir, true);
	}

	private string Run(string job) { return exchange.Run(job.Split(' ')); }

	private string File(string name) { return Path.Combine(dir, name); }

	/// <summary>
	/// Only direct children are searched, and the first match is returned. A null name matches any
	/// name of the metaclass. Null is returned when nothing matches, so a later call on the result
	/// throws.
	/// </summary>
	private static Entity Child(Entity parent, string metaclass, string name)
	{
		EntityEnumeration children = parent.childEntities();
		while (children.hasMoreElements())
		{
			Entity child = children.next();
			if (child.getUniqueName().getMetaclass() == metaclass && (name == null || child.getPropertyValue("$name") == name))
				return child;
		}
		return null;
	}

	/// <summary>
	/// The parent itself is not counted. For example, a package holding one class with two
	/// attributes gives 1 + 2 = 3.
	/// </summary>
	private static int Count(Entity parent)
	{
		int count = 0;
		EntityEnumeration children = parent.childEntities();
		while (children.hasMoreElements())
			count += 1 + Count(children.next());
		return count;
	}

	[Fact]
	public void ExportActionWritesTheProjectsModel()
	{
		// The returned text begins with the action the job ran through.
		Assert.StartsWith("exported through $xmi_export_to_xmi", Run("export " + File("catalog.xml")));
		XmlDocument document = new XmlDocument();
		document.Load(File("catalog.xml"));
		XmlNamespaceManager ns = new XmlNamespaceManager(document.NameTable);
		// The prefix only has to map to the exact namespace URI the exporter writes. "UML" is the
		// name the XPath queries use.
		ns.AddNamespace("UML", "href://org.omg/UML/1.3");
		Assert.Equal("Together Edition for Visual Studio .NET", document.SelectSingleNode("//XMI.exporter").InnerText);
		XmlElement sales = (XmlElement)document.SelectSingleNode("//UML:Model[@name='Shop']/UML:Namespace.ownedElement/UML:Package[@name='Sales']", ns);
		XmlElement order = (XmlElement)sales.SelectSingleNode("UML:Namespace.ownedElement/UML:Class[@name='Order']", ns);
		XmlElement number = (XmlElement)order.SelectSingleNode("UML:Classifier.feature/UML:Attribute[@name='number']", ns);
		// The attribute's type is written by reference: a DataType carrying xmi.idref, resolved
		// here to the top-level DataType with that xmi.id.
		string integer = ((XmlElement)number.SelectSingleNode(".//UML:DataType", ns)).GetAttribute("xmi.idref");
		Assert.Equal("Integer", ((XmlElement)document.SelectSingleNode("//UML:DataType[@xmi.id='" + integer + "']", ns)).GetAttribute("name"));
		XmlElement total = (XmlElement)order.SelectSingleNode("UML:Classifier.feature/UML:Operation[@name='total']", ns);
		// The operation's return type is written as a Parameter of kind return.
		Assert.Equal("return", ((XmlElement)total.SelectSingleNode(".//UML:Parameter", ns)).GetAttribute("kind"));
		XmlElement customer = (XmlElement)sales.SelectSingleNode(".//UML:Class[@name='Customer']", ns);
		// The class's stereotype attribute holds the xmi.id of a Stereotype element, whose name is
		// checked.
		Assert.Equal("entity", ((XmlElement)document.SelectSingleNode("//UML:Stereotype[@xmi.id='" + customer.GetAttribute("stereotype") + "']", ns)).GetAttribute("name"));
		// The tagged value is found by its property name, @ included, and points back to its class
		// through modelElement.
		XmlElement author = (XmlElement)document.SelectSingleNode("//UML:TaggedValue[@name='@author']", ns);
		Assert.Equal(customer.GetAttribute("xmi.id"), author.GetAttribute("modelElement"));
		Assert.Equal("Ann", author.InnerText.Trim());
		// Ends come in document order: the client Order first, then the supplier Customer.
		XmlNodeList ends = document.SelectNodes("//UML:Association/UML:Association.connection/UML:AssociationEnd//UML:Classifier", ns);
		Assert.Equal(order.GetAttribute("xmi.id"), ((XmlElement)ends[0]).GetAttribute("xmi.idref"));
		Assert.Equal(customer.GetAttribute("xmi.id"), ((XmlElement)ends[1]).GetAttribute("xmi.idref"));
		XmlElement generalization = (XmlElement)document.SelectSingleNode("//UML:Generalization", ns);
		// The generalization's parent end refers to Order. RushOrder is the child.
		Assert.Equal(order.GetAttribute("xmi.id"), ((XmlElement)generalization.SelectSingleNode("UML:Generalization.parent/*", ns)).GetAttribute("xmi.idref"));
	}

	/// <summary>The association as a collaboration's role, written with the ids of an export: each end
	/// role, supplier first, carries the link's cardinality for that end.</summary>
	[Fact]
	public void AssociationRoleEndsCarryTheLinksCardinalities()
	{
		// The export runs first so the role written below can use the ids that export gave.
		Run("export " + File("catalog.xml"));
		Elrevia.Together.XMIExchange.util.XMLWriter writer = new Elrevia.Together.XMIExchange.util.XMLWriter(File("role.xml"), "UTF-8");
		// The wrapping root declares the UML prefix, so the fragment written by XMIAssociationRole
		// loads as one document.
		writer.write("<XMI xmlns:UML='href://org.omg/UML/1.3'>");
		new XMIAssociationRole(writer, exchange.Entity("EcoAssociation Order"), null).writeXMI11Element();
		writer.write("</XMI>");
		writer.close();
		XmlDocument document = new XmlDocument();
		document.Load(File("role.xml"));
		XmlNamespaceManager ns = new XmlNamespaceManager(document.NameTable);
		ns.AddNamespace("UML", "href://org.omg/UML/1.3");
		foreach (string multiplicity in new[] { "AssociationEnd.multiplicity", "AssociationEndRole.collaborationMultiplicity" })
		{
			XmlNodeList ranges = document.SelectNodes("//UML:AssociationEndRole/UML:" + multiplicity + "//UML:MultiplicityRange", ns);
			Assert.Equal(2, ranges.Count);
			// The supplier end comes first. Its cardinality "1" gives lower 1 and upper 1. The
			// client end's "0..*" gives lower 0, with the unbounded "*" written as upper -1.
			Assert.Equal("1 1", ((XmlElement)ranges[0]).GetAttribute("lower") + " " + ((XmlElement)ranges[0]).GetAttribute("upper"));
			Assert.Equal("0 -1", ((XmlElement)ranges[1]).GetAttribute("lower") + " " + ((XmlElement)ranges[1]).GetAttribute("upper"));
		}
	}

	/// <summary>A flow of a TCC export, written with the ids of that export: its stereotype is written in
	/// its tag.</summary>
	[Fact]
	public void FlowCarriesItsStereotypeInItsTag()
	{
		Run("export " + File("catalog.xml"));
		Elrevia.Together.XMIExchange.util.XMI11Export.export(File("tcc.xml"), false, false, true, null);
		// Two Objects are made on the host's diagram so an Object Flow can link them.
		Entity client = (Entity)host.Model.addElement(host.Diagram, "Object", "order1"), supplier = (Entity)host.Model.addElement(host.Diagram, "Object", "order2");
		Link flow = host.Model.addLink(host.Diagram, "Object Flow", client, supplier);
		flow.setPropertyValue("@stereotype", "become");
		Elrevia.Together.XMIExchange.util.XMLWriter writer = new Elrevia.Together.XMIExchange.util.XMLWriter(File("flow.xml"), "UTF-8");
		writer.write("<XMI xmlns:UML='href://org.omg/UML/1.3'>");
		new XMIFlow(writer, flow, null).writeXMI11Element();
		writer.write("</XMI>");
		writer.close();
		XmlDocument document = new XmlDocument();
		document.Load(File("flow.xml"));
		XmlNamespaceManager ns = new XmlNamespaceManager(document.NameTable);
		ns.AddNamespace("UML", "href://org.omg/UML/1.3");
		// The stereotype must be written as the Flow's attribute.
		Assert.NotEqual("", ((XmlElement)document.SelectSingleNode("//UML:Flow", ns)).GetAttribute("stereotype"));
		// The document holds no text at all, so the stereotype appears nowhere as element text.
		Assert.Equal("", document.DocumentElement.InnerText.Trim());
	}

	/// <summary>An exported element's export status and id are found by its unique name's text as by the element.</summary>
	[Fact]
	public void ExportedElementIsFoundByItsUniqueName()
	{
		Run("export " + File("catalog.xml"));
		Entity customer = exchange.Entity("Customer");
		// Both lookups go through the unique name's text rather than the entity.
		Assert.True(Elrevia.Together.XMIExchange.util.XMI11Export.isExported(customer.getUniqueName().getUin()));
		string id = Elrevia.Together.XMIExchange.util.XMI11Export.getIdref(customer.getUniqueName().getUin());
		Assert.NotNull(id);
		Assert.Equal(Elrevia.Together.XMIExchange.util.XMI11Export.getIdref(customer), id);
	}

	[Fact]
	public void ImportActionGivesTheExportedElementsInAnEmptyModel()
	{
		Run("export " + File("catalog.xml"));
		Assert.StartsWith("imported through $xmi_import_from_xmi", Run("import " + File("catalog.xml")));
		// Imported is the root of the empty project the import opened. Sales is searched for
		// there, not in host.Project.
		Entity sales = Child(exchange.Imported, "EcoPackage", "Sales");
		Entity order = Child(sales, "EcoClass", "Order"), customer = Child(sales, "EcoClass", "Customer"), rush = Child(sales, "EcoClass", "RushOrder");
		Assert.Equal("Integer", Child(order, "EcoAttribute", "number").getPropertyValue("TypeName"));
		Assert.Equal("String", Child(customer, "EcoAttribute", "name").getPropertyValue("TypeName"));
		Assert.Equal("Decimal", Child(order, "EcoOperation", "total").getPropertyValue("ReturnTypeName"));
		Assert.Equal("entity", customer.getPropertyValue("@stereotype"));
		// On import, the tagged value comes back under the "[TV]" prefix instead of "@author".
		Assert.Equal("Ann", customer.getPropertyValue("[TV]@author"));
		Link association = (Link)Child(order, "EcoAssociation Link", null);
		// The participants keep the roles of the original: Order is the client and Customer the
		// supplier.
		Assert.Same(order, association.participants("Client").next());
		Assert.Same(customer, association.participants("Supplier").next());
		Assert.Equal("0..*", association.getPropertyValue("@clientCardinality"));
		Assert.Equal("1", association.getPropertyValue("@supplierCardinality"));
		Assert.Equal("buyer", association.getPropertyValue("@clientRole"));
		Link generalization = (Link)Child(rush, "EcoGeneralization Link", null);
		Assert.Same(rush, generalization.participants("Client").next());
		Assert.Same(order, generalization.participants("Supplier").next());
		// Comparing the number of descendants with the source's Sales package shows that nothing
		// was dropped or doubled.
		Assert.Equal(Count(Child((Entity)host.Project, "EcoPackage", "Sales")), Count(sales));
	}

	[Fact]
	public void TaggedValuesAreImportedInASessionWithNoExportYet()
	{
		Run("export " + File("catalog.xml"));
		// The tag tables as a session starts, before an export has made them.
		foreach (string table in new[] { "propertyToTag", "tagToProperty" })
			typeof(XMITaggedValue).GetField(table, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// The import runs with both tables null and still has to restore the tagged value.
		Run("import " + File("catalog.xml"));
		Assert.Equal("Ann", Child(Child(exchange.Imported, "EcoPackage", "Sales"), "EcoClass", "Customer").getPropertyValue("[TV]@author"));
	}

	[Fact]
	public void NoteIsExportedAndImportedWithItsText()
	{
		// The note is made at the project's root and is found again at the imported project's
		// root.
		Run("entity Note Remember $note_text=Friday");
		Run("export " + File("catalog.xml"));
		Run("import " + File("catalog.xml"));
		Assert.Equal("Friday", Child(exchange.Imported, "Note", null).getPropertyValue("$note_text"));
	}

	/// <summary>A deployment node holding a note and a class: both are written inside it, the note as
	/// a comment with its text, the class as a class.</summary>
	[Fact]
	public void NodesNoteAndClassAreExportedInsideIt()
	{
		Run("entity Node Server");
		Run("entity Note Backup Server $note_text=Nightly");
		// The class is in the model as a saved model holds it: the ECO performers make none below a node.
		host.Model.addElement(exchange.Entity("Server"), "EcoClass", "Scheduler");
		Run("export " + File("catalog.xml"));
		XmlDocument document = new XmlDocument();
		document.Load(File("catalog.xml"));
		XmlNamespaceManager ns = new XmlNamespaceManager(document.NameTable);
		ns.AddNamespace("UML", "href://org.omg/UML/1.3");
		XmlElement server = (XmlElement)document.SelectSingleNode("//UML:Node[@name='Server']", ns);
		// The null-conditional operator turns a missing Comment into a failed Equal rather than a
		// NullReferenceException.
		Assert.Equal("Nightly", server.SelectSingleNode("UML:Namespace.ownedElement/UML:Comment/UML:ModelElement.name", ns)?.InnerText.Trim());
		Assert.Equal(1, server.SelectNodes("UML:Namespace.ownedElement/UML:Class", ns).Count);
	}

	[Fact]
	public void NavigabilityVisibilityAndNamesKeptThroughExportAndImport()
	{
		// SupplierNavigable "0" and Visibility "4" come out as isNavigable false on the orders end
		// and as private, as the asserts below check.
		exchange.Entity("EcoAssociation Order").setPropertyValue("SupplierNavigable", "0");
		exchange.Entity("number").setPropertyValue("Visibility", "4");
		Run("export " + File("catalog.xml"));
		XmlDocument document = new XmlDocument();
		document.Load(File("catalog.xml"));
		XmlNamespaceManager ns = new XmlNamespaceManager(document.NameTable);
		ns.AddNamespace("UML", "href://org.omg/UML/1.3");
		Assert.Equal("private", ((XmlElement)document.SelectSingleNode("//UML:Attribute[@name='number']", ns)).GetAttribute("visibility"));
		// Association ends are named by their roles: buyer is the client end and orders the
		// supplier end.
		Assert.Equal("true", ((XmlElement)document.SelectSingleNode("//UML:AssociationEnd[@name='buyer']", ns)).GetAttribute("isNavigable"));
		Assert.Equal("false", ((XmlElement)document.SelectSingleNode("//UML:AssociationEnd[@name='orders']", ns)).GetAttribute("isNavigable"));
		Run("import " + File("catalog.xml"));
		Entity order = Child(Child(exchange.Imported, "EcoPackage", "Sales"), "EcoClass", "Order");
		Link association = (Link)Child(order, "EcoAssociation Link", null);
		Assert.Equal("1", association.getPropertyValue("ClientNavigable"));
		Assert.Equal("0", association.getPropertyValue("SupplierNavigable"));
		// Visibility is read from the ECO element that EcoHelperImpl finds for the imported
		// entity.
		Assert.Equal(VisibilityKind.Private, ((EcoFeature)EcoHelperImpl.FindEcoElement(Child(order, "EcoAttribute", "number"))).Visibility);
		Assert.Equal("total", EcoHelperImpl.FindEcoElement(Child(order, "EcoOperation", "total")).GetSciElement().Name);
	}

	[Fact]
	public void ExportIsWrittenInTheEncodingChosenInTheDialog()
	{
		// The ü in the name cannot be written in ASCII, so it shows which encoding was used.
		Run("entity EcoClass Bücher Sales");
		// The fourth token of the job is the encoding.
		Run("export " + File("latin.xml") + " ISO-8859-1");
		byte[] bytes = System.IO.File.ReadAllBytes(File("latin.xml"));
		string text = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(bytes);
		// The declaration must match exactly, including the spaces around each "=".
		Assert.StartsWith("<?xml version = '1.0' encoding = 'ISO-8859-1' ?>", text);
		// In ISO-8859-1, ü is the single byte 0xFC.
		Assert.Contains((byte)0xFC, bytes);
		Run("import " + File("latin.xml"));
		Assert.NotNull(Child(Child(exchange.Imported, "EcoPackage", "Sales"), "EcoClass", "Bücher"));
	}

	[Fact]
	public void EachImportMakesOnlyItsOwnFilesLinks()
	{
		Run("export " + File("catalog.xml"));
		Run("import " + File("catalog.xml"));
		Entity order = Child(Child(exchange.Imported, "EcoPackage", "Sales"), "EcoClass", "Order");
		exchange.Entity("EcoAssociation Order").delete();
		Run("export " + File("without-association.xml"));
		Run("import " + File("without-association.xml"));
		// The second import leaves the first import's Order, and its four descendants, as they
		// were.
		Assert.Equal(4, Count(order));
		// The second export has no association, so the Order found in the project the second
		// import opened has no link.
		Assert.Null(Child(Child(Child(exchange.Imported, "EcoPackage", "Sales"), "EcoClass", "Order"), "EcoAssociation Link", null));
	}

	[Fact]
	public void ElementRefusingAnAttributeIsReportedAndTheRestImported()
	{
		// Stereotype s1 carries visibility 'everywhere', the value the test expects to be refused
		// and reported. The stereotype itself must still reach Item, and Shelf must still be
		// imported. s2 is referenced by nothing.
		System.IO.File.WriteAllText(File("other.xmi"), "<XMI xmi.version='1.1' xmlns:UML='href://org.omg/UML/1.3'><XMI.content>" +
			"<UML:Model xmi.id='m' name='Other'><UML:Namespace.ownedElement><UML:Package xmi.id='p' name='Stock'><UML:Namespace.ownedElement>" +
			"<UML:Class xmi.id='c1' name='Item' stereotype='s1'/><UML:Class xmi.id='c2' name='Shelf'/>" +
			"</UML:Namespace.ownedElement></UML:Package>" +
			"<UML:Stereotype xmi.id='s1' name='entity' visibility='everywhere'/><UML:Stereotype xmi.id='s2' name='unused' visibility='public'/>" +
			"</UML:Namespace.ownedElement></UML:Model></XMI.content></XMI>");
		string result = Run("import " + File("other.xmi"));
		Assert.Contains("output: ", result);
		Entity stock = Child(exchange.Imported, "EcoPackage", "Stock");
		Assert.Equal("entity", Child(stock, "EcoClass", "Item").getPropertyValue("@stereotype"));
		Assert.NotNull(Child(stock, "EcoClass", "Shelf"));
	}

	[Fact]
	public void ReturnTypeRefusedByItsQualifiedNameIsImportedByItsSimpleName()
	{
		// The return type is named System.Decimal. The asserts expect the imported operation to
		// hold only "Decimal".
		System.IO.File.WriteAllText(File("priced.xmi"), "<XMI xmi.version='1.1' xmlns:UML='href://org.omg/UML/1.3'><XMI.content>" +
			"<UML:Model xmi.id='m' name='Other'><UML:Namespace.ownedElement><UML:Package xmi.id='p' name='Stock'><UML:Namespace.ownedElement>" +
			"<UML:Class xmi.id='c1' name='Item'><UML:Classifier.feature><UML:Operation xmi.id='o1' name='price'><UML:BehavioralFeature.parameter>" +
			"<UML:Parameter xmi.id='r1' name='return' kind='return' type='d1'/></UML:BehavioralFeature.parameter></UML:Operation></UML:Classifier.feature></UML:Class>" +
			"</UML:Namespace.ownedElement></UML:Package>" +
			"<UML:DataType xmi.id='d1' name='System.Decimal'/>" +
			"</UML:Namespace.ownedElement></UML:Model></XMI.content></XMI>");
		Run("import " + File("priced.xmi"));
		Entity item = Child(Child(exchange.Imported, "EcoPackage", "Stock"), "EcoClass", "Item");
		Assert.Equal("Decimal", Child(item, "EcoOperation", "price").getPropertyValue("ReturnTypeName"));
	}

	[Fact]
	public void FileThatIsNotXmiIsRefusedWithTheParsersMessage()
	{
		System.IO.File.WriteAllText(File("notes.txt"), "Shop model, draft");
		// The line count taken before the import makes Lines[lines] the first line the import
		// adds.
		int lines = IdeCoreAccess.Lines.Count;
		string message = null;
		try
		{
			// XmlDocument parses the same file, so its message is the one the import is expected
			// to report.
			new XmlDocument().Load(File("notes.txt"));
		}
		catch (XmlException e)
		{
			message = e.Message;
		}
		Assert.EndsWith("output: " + message, Run("import " + File("notes.txt")));
		Assert.Equal(message, IdeCoreAccess.Lines[lines]);
		// A refused file leaves the imported project with no children.
		Assert.Equal(0, Count(exchange.Imported));
	}

	[Fact]
	public void ImportRefusedInAnEditionWithoutEco()
	{
		Run("export " + File("catalog.xml"));
		// The second host gets a directory of its own, removed in finally even when an assert
		// fails.
		string other = dir + "-cap";
		try
		{
			// The installer's registration sets its edition, where the ECO performers are not registered.
			Host capHost;
			// Register.IDERegister sets the edition here in place of SetSku. This Start reuses the
			// resource manager created by the constructor's Start.
			Exchange capExchange = Start(other, out capHost, Register.IDERegister);
			// Each element is refused in turn and reported, seven in all: the package, the classes and
			// their attributes and operation (whose parameter is left unread).
			Assert.Equal(7, Regex.Matches(capExchange.Run(("import " + File("catalog.xml")).Split(' ')), "output: ").Count);
			// Every refused element leaves nothing behind in the project.
			Assert.Equal(0, Count(capExchange.Imported));
		}
		finally
		{
			Directory.Delete(other, true);
		}
	}
}
