using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Elrevia.Eco.ObjectImplementation;
using Elrevia.Eco.IDEUtils;
using Elrevia.Together.Config;
using Elrevia.Together.EcoDiagram.Viewmap;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.Platform;
using Elrevia.Together.ResManager;
using Microsoft.CSharp;
using Xunit;

/// <summary>The example's host and IDE (Host.cs, Diagrams.cs, EcoDiagrams.cs) with the ECO class diagrams
/// started by the IDE's registration in the edition that shows them (the test's own call sets it), a
/// package made on the project's class diagram, a class diagram added to the package and two classes
/// made on it, worked as a user does.</summary>
public class EcoDiagramTests : IDisposable
{
	private readonly string dir = Path.Combine(Path.GetTempPath(), "tgeco-" + Guid.NewGuid().ToString("N"));
	private readonly Host host;
	private readonly Diagrams diagrams;

	public EcoDiagramTests()
	{
		host = Start(dir, out diagrams, () => EcoOptions.SetSku(EcoOptions.SKU.JTOGO_S));
		Run("eco $create_package");
		Run("diagram Package_1");
		Run("eco $create_class");
		Run("eco $create_class");
	}

	private static Host Start(string directory, out Diagrams started, Action setEdition)
	{
		Host started_host = new Host(directory);
		started = new Diagrams(started_host);
		// The platform starts the resource manager once, the options with each host.
		if (ResourcesAccess.ResManager == null)
			new ResManagerImpl();
		ConfigInitializer.Startup();
		setEdition();
		started.StartIde(Path.Combine(directory, "Code"));
		started_host.LoadModules();
		started.Start();
		started.Run(new[] { "open" });
		return started_host;
	}

	public void Dispose()
	{
		Directory.Delete(dir, true);
	}

	private string Run(string job)
	{
		string[] words = job.Split(' ');
		return diagrams.RunEco(words) ?? diagrams.Run(words);
	}

	private string Code() { return Run("code"); }

	[Fact]
	public void ModuleRegistersEcoFacilitiesAndActions()
	{
		Assert.IsType<ClassViewmap>(DiagramManagerAccess.Manager.Facilities.getViewmap("EcoClass", "Class Diagram"));
		Assert.IsType<PackageViewmap>(DiagramManagerAccess.Manager.Facilities.getViewmap("EcoPackage", "Package Diagram"));
		Assert.NotNull(ActionsAccess.ActionRegistry.GetAction("$create_class"));
		Assert.NotNull(ActionsAccess.ActionRegistry.GetAction("diagram.class.tbx.create_association_link"));
	}

	[Fact]
	public void PackageClassAttributeAndOperationMadeThroughActionsLandInTheCode()
	{
		Assert.Equal("package Package_1 { class Class_1 { } class Class_2 { } }", Code());
		Assert.EndsWith("made EcoAttribute Attribute_1", Run("eco $create_attribute Class_1"));
		Assert.EndsWith("made EcoOperation Operation_1", Run("eco $create_operation Class_1"));
		Assert.Equal("package Package_1 { class Class_1 { Attribute_1: int; Operation_1(); } class Class_2 { } }", Code());
		string unit = File.ReadAllText(diagrams.IdeProject.GetModuleInfo(0).FileName);
		Assert.Contains("class Class_1", unit);
		Assert.Contains("Attribute_1", unit);
		// Insert on the attribute (its shape in its class's shape) adds one beside it, in its class.
		Assert.EndsWith("made EcoAttribute Attribute_2", Run("eco $diagram.class.add_attribute Attribute_1"));
		Assert.Contains("Attribute_2: int", Code());
		Reference added = host.DiagramCollection.FindReferenceForOrigin(diagrams.FindEntity("Attribute_2"));
		Assert.Same(diagrams.FindEntity("Class_1"), added.getParentReference().getEntity());
	}

	/// <summary>The unit as the IDE holds it: its code written by the C# code provider.</summary>
	private string Unit()
	{
		StringWriter unit = new StringWriter();
		new CSharpCodeProvider().GenerateCodeFromCompileUnit(diagrams.IdeProject.Sci.FindFile(diagrams.IdeProject.GetModuleInfo(0).FileName).Dom, unit, new CodeGeneratorOptions());
		return unit.ToString();
	}

	[Fact]
	public void MembersEditedInPlaceReachTheCodeWhichCompiles()
	{
		Run("eco $create_attribute Class_1");
		Run("eco $create_operation Class_1");
		Run("rename Attribute_1 -secret: int");
		Run("rename Operation_1 +Lend(count: int, label: string)");
		Assert.Contains("private int secret {", Unit());
		Assert.Contains("public void Lend(int count, string label) {", Unit());
		// The parameters read as they were typed, and are taken back in that form.
		Assert.Equal("count: int, label: string", Run("property Lend Params"));
		Run("rename Lend +Lend(" + Run("property Lend Params") + "): bool");
		// An association made through the performers as the model makes a link (as 012's import does), its
		// code read before a job's end tells what changed: the source model took in the code it wrote.
		Entity template = host.Model.createEntityTemplate();
		template.setPropertyValue("Client", diagrams.FindEntity("Class_1").getUniqueName().getID().ToString());
		template.setPropertyValue("Supplier", diagrams.FindEntity("Class_2").getUniqueName().getID().ToString());
		diagrams.FindEntity("Class_1").createChildEntity("EcoAssociation Link", template);
		// A made operation's body is empty; the user writes what Lend returns.
		diagrams.IdeProject.Sci.FindFile(diagrams.IdeProject.GetModuleInfo(0).FileName).Dom.Namespaces[0].Types.Cast<CodeTypeDeclaration>().Single(t => t.Name == "Class_1")
			.Members.OfType<CodeMemberMethod>().Single(m => m.Name == "Lend").Statements.Add(new CodeMethodReturnStatement(new CodePrimitiveExpression(true)));
		string unit = Unit();
		Assert.Contains("public bool Lend(int count, string label) {", unit);
		// The region markers' texts are resource strings the first commit does not hold: their keys stand alone.
		CompilerParameters parameters = new CompilerParameters(new[] { "System.dll", typeof(ILoopBack).Assembly.Location });
		CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, Regex.Replace(unit, @"^(sBeginECORegion|sEndECORegion)$", "", RegexOptions.Multiline));
		Assert.Empty(results.Errors.Cast<CompilerError>().Where(e => !e.IsWarning).Select(e => e.Line + ": " + e.ErrorText));
	}

	[Fact]
	public void AssociationAndGeneralizationDrawnBetweenClasses()
	{
		Assert.Equal("2 nodes, 1 links; made EcoAssociationEnd Class_2, EcoAssociation Link Association_1, EcoAssociationEnd Class_1", Run("grip diagram.class.tbx.create_association_link Class_1 Class_2"));
		Assert.StartsWith("2 nodes, 2 links; made EcoGeneralization Link", Run("grip diagram.class.tbx.create_generalization_link Class_2 Class_1"));
		Assert.Equal("package Package_1 { class Class_1 { end Class_2; } class Class_2 : Class_1 { end Class_1; } association Association_1; }", Code());
	}

	/// <summary>An association's end dragged onto another class: the end's property moves to that class.</summary>
	[Fact]
	public void AssociationEndReroutedToAnotherClass()
	{
		Run("eco $create_class");
		Run("grip diagram.class.tbx.create_association_link Class_1 Class_2");
		Assert.Equal("supplier Class_3", Run("reroute Association_1 Class_3"));
		Assert.Equal("package Package_1 { class Class_1 { end Class_2; } class Class_2 { } class Class_3 { end Class_1; } association Association_1; }", Code());
	}

	[Fact]
	public void AttributeRenamedInPlace()
	{
		Run("eco $create_attribute Class_1");
		Assert.Equal("name Name, type string", Run("rename Attribute_1 +Name: string"));
		Assert.Equal("package Package_1 { class Class_1 { Name: string; } class Class_2 { } }", Code());
	}

	[Fact]
	public void ElementDeletedFromModelCodeAndDiagram()
	{
		Run("eco $create_operation Class_1");
		Assert.Equal("deleted; 2 nodes, 0 links", Run("delete Operation_1"));
		Assert.Equal("deleted; 1 nodes, 0 links", Run("delete Class_2"));
		Assert.Equal("package Package_1 { class Class_1 { } }", Code());
	}

	[Fact]
	public void PropertiesReadAndSetThroughPerformers()
	{
		Run("eco $create_attribute Class_1");
		Entity attribute = diagrams.FindEntity("Attribute_1");
		Assert.Equal("int", Run("property Attribute_1 TypeName"));
		Assert.Equal("0", Run("property Class_1 $abstract"));
		attribute.setPropertyValue("TypeName", "decimal");
		Assert.Equal("decimal", attribute.getPropertyValue("TypeName"));
		// The attribute performer refuses a keyword as a type, and the code keeps its type.
		Assert.False(attribute.canSetPropertyValue("TypeName", "class"));
		attribute.setPropertyValue("TypeName", "class");
		Assert.Contains("Attribute_1: decimal;", Code());
		// Visibility goes by the model's access codes: "4" is private.
		attribute.setPropertyValue("Visibility", "4");
		Assert.Equal("4", attribute.getPropertyValue("Visibility"));
		diagrams.FindEntity("Class_1").setPropertyValue("$abstract", "1");
		Assert.Equal("1", Run("property Class_1 $abstract"));
		// A made operation is an instance one; set static, it is written static.
		Run("eco $create_operation Class_1");
		Entity operation = diagrams.FindEntity("Operation_1");
		Assert.Equal("0", operation.getPropertyValue("Static"));
		operation.setPropertyValue("Static", "1");
		Assert.Equal("1", operation.getPropertyValue("Static"));
		Assert.Contains("public static void Operation_1()", Unit());
	}

	[Fact]
	public void ActionsRefusedOnWrongTargets()
	{
		// A class is made in a package only: not on the project's diagram, nor inside a class.
		Entity project = (Entity)host.Project;
		Assert.False(ModelActionHelper.CanCreate(project, "EcoClass"));
		Assert.False(ModelActionHelper.CanCreate(diagrams.FindEntity("Class_1"), "EcoClass"));
		// An operation is offered on classes, not on the diagram.
		Assert.Equal("not applicable", Run("eco $create_operation"));
		// No inheritance cycle, and one superclass.
		Run("grip diagram.class.tbx.create_generalization_link Class_2 Class_1");
		Assert.Equal("not applicable", Run("grip diagram.class.tbx.create_generalization_link Class_1 Class_2"));
		Assert.Equal("not applicable", Run("grip diagram.class.tbx.create_generalization_link Class_2 Class_2"));
	}

	/// <summary>Under the platform, whose module manager answers only the modules being loaded, the ECO
	/// performers of the module the IDE's registration loads after the platform's modules are found.</summary>
	[Fact]
	public void EcoPerformersFoundUnderThePlatform()
	{
		string other = dir + "-platform";
		try
		{
			// The platform starts the resource manager once a process, as the IDE starts it once.
			ResourcesAccess.ResManager = null;
			Diagrams platformDiagrams = new Diagrams(new Host(other, () => new TgNETPlatform().Startup(IntPtr.Zero, false)));
			platformDiagrams.StartIde(Path.Combine(other, "Code"));
			platformDiagrams.Start();
			platformDiagrams.Run(new[] { "open" });
			Assert.EndsWith("made EcoPackage Package_1", platformDiagrams.RunEco(new[] { "eco", "$create_package" }));
		}
		finally
		{
			Directory.Delete(other, true);
		}
	}

	[Fact]
	public void OtherEditionRegistersNoEcoPerformers()
	{
		string other = dir + "-cap";
		Diagrams capDiagrams;
		try
		{
			// The installer's registration sets its edition; the IDE's registers the ECO diagrams in it.
			Start(other, out capDiagrams, Register.IDERegister);
			Assert.Equal("Cap, class diagram actions registered, ECO create performers off", capDiagrams.RunEco(new[] { "edition" }));
			Assert.Equal("not applicable", capDiagrams.RunEco(new[] { "eco", "$create_package" }));
		}
		finally
		{
			Directory.Delete(other, true);
		}
	}
}
