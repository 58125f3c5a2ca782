using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Elrevia.Together.DesignPatterns;
using Elrevia.Together.DesignPatterns.Core.Template;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.ResManager;
using Xunit;

/// <summary>The example's host with 008's and 031's modules loaded and its pattern manager started, as
/// the platform starts them, once for all tests (the registries are the plug-in's, read once); a
/// pattern whose statement is no action, one linking two classes by a dependency and one naming its class
/// in a CDATA section are installed with the shipped ones, and the registry names a pattern whose file is
/// gone.</summary>
public class PatternHost : IDisposable
{
	public readonly string Dir = Path.Combine(Path.GetTempPath(), "tgdp-" + Guid.NewGuid().ToString("N"));
	public readonly Host Host;
	public readonly Diagrams Diagrams;
	public readonly Patterns Patterns;

	public PatternHost()
	{
		new ResManagerImpl();
		Host = new Host(Dir);
		Diagrams = new Diagrams(Host);
		Patterns = new Patterns(Host);
		File.WriteAllText(Path.Combine(Dir, "Patterns", "templets", "Unloadable.xml"),
			"<tgroot><patternheader><upid value='{Test-Unloadable}'/><name value='Unloadable'/></patternheader>"
			+ "<templet><body><stmt action='frobnicate' number='1'/></body></templet></tgroot>");
		File.WriteAllText(Path.Combine(Dir, "Patterns", "templets", "Bridge.xml"),
			"<tgroot><patternheader><upid value='{Test-Bridge}'/><name value='Bridge'/></patternheader><templet>"
			+ "<locals><local name='abstraction' type='element'/><local name='implementor' type='element'/></locals><body>"
			+ "<stmt action='create' number='1'><in name='parent' value='#Container.Parent'/><in name='shapetype' value='Class'/><in name='name' value='Abstraction'/><out name='Result' value='@abstraction'/></stmt>"
			+ "<stmt action='create' number='2'><in name='parent' value='#Container.Parent'/><in name='shapetype' value='Class'/><in name='name' value='Implementor'/><out name='Result' value='@implementor'/></stmt>"
			+ "<stmt action='create' number='3'><in name='parent' value='#Container.Parent'/><in name='shapetype' value='Dependency Link'/><in name='client' value='@abstraction'/><in name='supplier' value='@implementor'/></stmt>"
			+ "</body></templet></tgroot>");
		File.WriteAllText(Path.Combine(Dir, "Patterns", "templets", "Singleton.xml"),
			"<tgroot><patternheader><upid value='{Test-Singleton}'/><name value='Singleton'/></patternheader><templet><body>"
			+ "<stmt action='create' number='1'><in name='parent' value='#Container.Parent'/><in name='shapetype' value='Class'/><in name='name'><![CDATA[Singleton]]></in></stmt>"
			+ "</body></templet></tgroot>");
		string registry = Path.Combine(Dir, "Patterns", "PatternRegistry.xml");
		File.WriteAllText(registry, File.ReadAllText(registry).Replace("</patterns>",
			"<pattern><upid value='{Test-Gone}'/><name value='Gone'/><type value='Design Template'/><path value='templets\\Gone.xml'/></pattern></patterns>"));
		// The user's code templates: member templates (one with a macro of its own, its default and name in
		// its properties file) and a link template.
		string templates = Path.Combine(Dir, "Patterns", "templates", "CSHARP");
		Directory.CreateDirectory(Path.Combine(templates, "MEMBER"));
		File.WriteAllText(Path.Combine(templates, "MEMBER", "Index.member"), "private Dictionary<string, int> index;");
		File.WriteAllText(Path.Combine(templates, "MEMBER", "Sized.member"), "private int $Size_Field$;");
		File.WriteAllText(Path.Combine(templates, "MEMBER", "Sized.properties"), "default.$Size_Field$ = capacity\ndisplay.$Size_Field$ = Field name\n");
		File.WriteAllText(Path.Combine(templates, "MEMBER", "Bare.member"), "private int count");
		File.WriteAllText(Path.Combine(templates, "MEMBER", "Started.member"), "private int total = 0");
		Directory.CreateDirectory(Path.Combine(templates, "LINK"));
		File.WriteAllText(Path.Combine(templates, "LINK", "Holds.link"), "private %Dst% held;");
		Host.LoadModules();
		Diagrams.Start();
		Patterns.Start();
		Diagrams.Run(new[] { "open" });
	}

	public void Dispose()
	{
		Directory.Delete(Dir, true);
	}
}

public class PatternTests : IClassFixture<PatternHost>
{
	private readonly PatternHost fixture;

	public PatternTests(PatternHost objFixture)
	{
		fixture = objFixture;
	}

	private string Run(string job) { return fixture.Patterns.Run(job.Split(' ')); }

	[Fact]
	public void PatternListedFromTheRegistryIsAppliedToTheDiagramMakingItsParticipants()
	{
		Assert.Contains("Observer {GoF-Observer} (DesignTemplate)", Run("patterns"));
		string made = Run("pattern Observer");
		Assert.StartsWith("wizard listed Gang of Four [Observer", made);
		Assert.Matches(@"3 elements made: Class Subject\d* \(shown\), Class Observer\d* \(shown\), Association Link Association Link from Subject\d* to Observer\d* \(shown\)$", made);
		// A class the pattern made is clicked on the diagram as the example's own elements are.
		Assert.Equal("1 selected", fixture.Diagrams.Run(new[] { "click", "Subject" }));
	}

	/// <summary>The organizer's shortcut tree shows a folder with the folder image and a pattern in it
	/// with the pattern image.</summary>
	[Fact]
	public void ShortcutTreeShowsPatternsWithThePatternImage()
	{
		Type organizerType = typeof(PatternManager).Assembly.GetType("Elrevia.Together.DesignPatterns.UI.RegistryOrganizer");
		using (Form organizer = (Form)Activator.CreateInstance(organizerType))
		{
			TreeNode folder = ((TreeView)organizer.Controls[0]).Nodes[0];
			Assert.Equal("Gang of Four 0, Observer 4", folder.Text + " " + folder.ImageIndex + ", " + folder.Nodes[0].Text + " " + folder.Nodes[0].ImageIndex);
		}
	}

	/// <summary>A registered pattern whose file is gone is listed neither in the registry dialog nor
	/// among the organizer's patterns.</summary>
	[Fact]
	public void RemovedPatternIsNotOffered()
	{
		Assert.DoesNotContain("Gone", Run("patterns"));
		Assert.DoesNotContain("Gone", Run("organize Gone"));
	}

	/// <summary>Applied after another pattern, whose participants stay selected, as the example's jobs
	/// do: the wizard on the diagram's background lists the whole tree.</summary>
	[Fact]
	public void PatternWhoseTemplateHasAnErrorIsReportedWithItAndMakesNothing()
	{
		Run("pattern Observer");
		Assert.Equal("Gang of Four [Observer, Broken]", Run("organize Broken"));
		string reported = Run("pattern Broken");
		Assert.Contains("errors: ", reported);
		Assert.Contains("$error_pattern_stage_prepare", reported);
		Assert.Contains("$error_bad_shapetype", reported);
		Assert.EndsWith("Klass", reported);
	}

	/// <summary>The names the user enters in the pattern's parameter grid name its participants, when
	/// applied as the wizard applies it (the element made last, the link, leads to them); a name a class
	/// of the container has already is numbered.</summary>
	[Fact]
	public void ParticipantsTakeTheNamesEnteredAndATakenNameIsNumbered()
	{
		Entity container = (Entity)fixture.Host.Diagram;
		Assert.Equal("Publisher", Create(container, "Publisher"));
		Assert.Equal("Publisher1", Create(container, "Publisher"));
	}

	private static string Create(Entity container, string subject)
	{
		IPattern pattern = PatternManagerAccess.Manager.GetPattern("{GoF-Observer}");
		Assert.True(pattern.Prepare());
		PropertyGrid grid = (PropertyGrid)pattern.GetProperties()["$ui"];
		TypeDescriptor.GetProperties(grid.SelectedObject)["Subject"].SetValue(grid.SelectedObject, subject);
		pattern.GetProperties()["$container"] = container.getUniqueName().getID();
		Assert.True(pattern.CanApply() && pattern.Apply());
		Entity link = (Entity)ModelAccess.getInstance().findElement((int)pattern.GetProperties()["$out_element"]);
		return link.participants("Client").next().getPropertyValue("$name");
	}

	/// <summary>The host's class diagram draws the classes a pattern makes, and the dependency between
	/// them from one's shape to the other's.</summary>
	[Fact]
	public void ClassesAndTheDependencyBetweenThemAreDrawn()
	{
		IPattern pattern = PatternManagerAccess.Manager.GetPattern("{Test-Bridge}");
		Assert.True(pattern.Prepare());
		pattern.GetProperties()["$container"] = fixture.Host.Diagram.getUniqueName().getID();
		pattern.GetProperties()["$class_diagram"] = fixture.Host.DiagramCollection.getUniqueName().getID();
		Assert.True(pattern.CanApply() && pattern.Apply());
		Link link = (Link)ModelAccess.getInstance().findElement((int)pattern.GetProperties()["$out_element"]);
		IDiagramLink drawn = (IDiagramLink)Drawn(link);
		Assert.Same(Drawn(link.participants("Client").next()).Shape, drawn.LinkShape.SourceShape);
		Assert.Same(Drawn(link.participants("Supplier").next()).Shape, drawn.LinkShape.DestinationShape);
		Assert.Contains("pixels drawn", fixture.Diagrams.Run(new[] { "draw", Path.Combine(fixture.Dir, "bridge.png") }));
	}

	/// <summary>A statement's value given as its in-property's content, a CDATA section, is read as a
	/// value attribute is.</summary>
	[Fact]
	public void ValueInACDataSectionNamesTheClassMade()
	{
		IPattern pattern = PatternManagerAccess.Manager.GetPattern("{Test-Singleton}");
		Assert.True(pattern.Prepare());
		pattern.GetProperties()["$container"] = fixture.Host.Diagram.getUniqueName().getID();
		Assert.True(pattern.CanApply() && pattern.Apply());
		Entity made = (Entity)ModelAccess.getInstance().findElement((int)pattern.GetProperties()["$out_element"]);
		Assert.Equal("Singleton", made.getPropertyValue("$name"));
	}

	private IDiagramElement Drawn(Element element)
	{
		Reference reference = fixture.Host.DiagramCollection.FindReferenceForOrigin((Entity)element);
		return fixture.Diagrams.Diagram.findDiagramElement(reference.getUniqueName().getID());
	}

	[Fact]
	public void TemplateThatCannotBeLoadedIsReportedWhenPrepared()
	{
		IPattern pattern = PatternManagerAccess.Manager.GetPattern("{Test-Unloadable}");
		Assert.False(pattern.Prepare());
		IPatternError error = (IPatternError)((ArrayList)pattern.GetProperties()["$out_errors"])[0];
		Assert.Equal(PatternErrorStage.Load, error.Stage);
		Assert.Contains("$error_statement_action", error.Message);
		Assert.Equal("frobnicate", error.Detail);
	}

	/// <summary>A member template applied to a class makes its member with the type the template
	/// gives, a generic type with a space after its comma too.</summary>
	[Fact]
	public void MemberTemplateMakesItsMemberWithTheWholeType()
	{
		Entity catalog = Class("Catalog");
		IPattern member = Template("Index");
		Assert.True(member.Prepare());
		member.GetProperties()["$container"] = catalog.getUniqueName().getID();
		Assert.True(member.CanApply() && member.Apply());
		Assert.Equal("Attribute index: Dictionary<string,int>", Members(catalog));
	}

	/// <summary>A member template's own macro takes its default value and its name in the parameter
	/// grid from the template's properties file.</summary>
	[Fact]
	public void MemberTemplateMacroTakesItsDefaultAndDisplayNameFromItsFile()
	{
		Entity stock = Class("Stock");
		IPattern member = Template("Sized");
		Assert.True(member.Prepare());
		PropertyGrid grid = (PropertyGrid)member.GetProperties()["$ui"];
		Assert.Equal("Field name", TypeDescriptor.GetProperties(grid.SelectedObject)["$Size_Field$"].DisplayName);
		member.GetProperties()["$container"] = stock.getUniqueName().getID();
		Assert.True(member.CanApply() && member.Apply());
		Assert.Equal("Attribute capacity: int", Members(stock));
	}

	/// <summary>A member template whose member is typed without its closing ';' makes that member,
	/// with its initial value if it has one.</summary>
	[Fact]
	public void MemberTemplateWithoutItsSemicolonMakesItsMember()
	{
		Entity counter = Class("Counter");
		foreach (string name in new[] { "Bare", "Started" })
		{
			IPattern member = Template(name);
			Assert.True(member.Prepare());
			member.GetProperties()["$container"] = counter.getUniqueName().getID();
			Assert.True(member.CanApply() && member.Apply());
		}
		Assert.Equal("Attribute count: int, Attribute total: int", Members(counter));
		EntityEnumeration members = counter.childEntities();
		members.next();
		Assert.Equal("0", members.next().getPropertyValue("InitialValue"));
	}

	/// <summary>A link template applied as the wizard applies it with two classes selected: the
	/// second, the supplier, is the destination, and the member is made in the first.</summary>
	[Fact]
	public void LinkTemplateWithASupplierMakesItsMemberOfTheSuppliersType()
	{
		Entity shelf = Class("Shelf"), book = Class("Book");
		IPattern link = Template("Holds");
		Assert.True(link.Prepare());
		link.GetProperties()["$container"] = shelf.getUniqueName().getID();
		link.GetProperties()["$in_linkclient"] = shelf.getUniqueName().getID();
		link.GetProperties()["$in_linksupplier"] = book.getUniqueName().getID();
		Assert.True(link.CanApply() && link.Apply());
		Assert.Equal("Attribute held: Book", Members(shelf));
	}

	private Entity Class(string name)
	{
		Entity project = (Entity)fixture.Host.Project;
		Entity made = project.createChildEntity("Class", project.getModel().createEntityTemplate());
		made.setPropertyValue("$name", name);
		return made;
	}

	/// <summary>The code template of that name (its id names its folders).</summary>
	private static IPattern Template(string name)
	{
		foreach (string upid in TemplateAccess.getTemplates().Keys)
			if (upid.EndsWith("/" + name))
				return PatternManagerAccess.Manager.GetPattern(upid);
		return null;
	}

	private static string Members(Entity owner)
	{
		ArrayList texts = new ArrayList();
		for (EntityEnumeration members = owner.childEntities(); members.hasMoreElements(); )
		{
			Entity member = members.next();
			texts.Add(member.getUniqueName().getMetaclass() + " " + member.getPropertyValue("$name") + ": " + member.getPropertyValue("TypeName"));
		}
		return string.Join(", ", (string[])texts.ToArray(typeof(string)));
	}
}
