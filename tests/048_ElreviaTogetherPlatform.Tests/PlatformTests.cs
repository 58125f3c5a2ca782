using System;
using System.Collections;
using System.Drawing;
using System.IO;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Extensibility;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Notify;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.Platform;
using Xunit;

/// <summary>The example's host (Host.cs) in a fresh plug-in directory holding the patterns (Patterns.cs),
/// with the platform started as the IDE starts it; the module manager's events (category 12) are
/// recorded.</summary>
[Collection("platform")]
public class PlatformTests : IDisposable, EventListener
{
	private static readonly string[] Modules = { "Module.Actions", "Module.ModelBasics", "Module.Diagram.Basics", "Module.Diagram.Class",
		"Module.Diagram.Extensions", "Module.HyperLinks", "Module.XMIExchange", "Module.XMLExport", "Module.ModelView", "Module.DesignPatterns.Model" };
	private readonly string dir = Path.Combine(Path.GetTempPath(), "tgplatform-" + Guid.NewGuid().ToString("N"));
	private readonly TgNETPlatform platform = new TgNETPlatform();
	private readonly Host host;
	private readonly ArrayList loaded = new ArrayList(), unloaded = new ArrayList();

	public PlatformTests()
	{
		NotificationControllerAccess.GetInstance().SubscribeToNotifications(12, this);
		// The platform starts the resource manager once a process, as the IDE starts it once.
		ResourcesAccess.ResManager = null;
		Patterns.Install(dir);
		host = new Host(dir, () => platform.Startup(IntPtr.Zero, false));
	}

	public void Dispose()
	{
		Directory.Delete(dir, true);
	}

	public int Notify(TgEvent objEvent)
	{
		if (objEvent.Message == 2)
			loaded.AddRange((ICollection)objEvent.Parameters);
		else if (objEvent.Message == 3)
			unloaded.Add(objEvent.Parameters);
		return 1;
	}

	[Fact]
	public void EveryModuleIsLoadedInOrderAndStarted()
	{
		Assert.Equal(Modules, loaded.ToArray(typeof(string)));
		foreach (string name in Modules)
			Assert.Equal(name, ModuleManagerAccess.Manager.GetModule(name).Name);
		// 008's module reached the host's action manager and diagram manager as it was loaded.
		Assert.NotNull(ActionsAccess.ActionRegistry.GetAction("$create_note"));
		Assert.IsType<NoteViewmap>(DiagramManagerAccess.Manager.Facilities.getViewmap("Note", "Class Diagram"));
		// 031's pattern manager, reading the pattern registry installed in the plug-in's directory.
		Assert.NotNull(PatternManagerAccess.Manager.GetPattern("{GoF-Observer}"));
	}

	[Fact]
	public void OptionsAndResourcesAreReachedThroughTheHoldersThePartsFilled()
	{
		Assert.Equal(dir + "\\Config", PluginConfigAccess.getInstance().getDirectory(PluginConfigDirectory.PLUGIN_CONFIG_HOME));
		Assert.Equal(dir + "\\Patterns", PluginConfigAccess.getInstance().getDirectory(PluginConfigDirectory.PLUGIN_DESIGN_PATTERNS_DIR));
		Assert.Equal(dir + "\\Config\\TgModel", PluginConfigAccess.getInstance().getDirectory(PluginConfigDirectory.PLUGIN_INTEGRATION_MODEL_DIR));
		Assert.Equal(6, ConfigAccess.getInstance().getDefaultLevel().getOption("Print.PaperSize").ValueAsInteger);
		// The Note images 008's module registered, which 038's resource manager took as it was loaded.
		Element note = host.Model.addElement(host.Diagram, "Note", "n");
		Assert.Equal(new Size(32, 32), ResourcesAccess.ResManager.GetBitmap(note, BitmapType.Size32Bit).Size);
	}

	[Fact]
	public void ToolboxCommandCreatesTheElementBelowTheDiagram()
	{
		string uin = host.DiagramCollection.getUniqueName().getUin();
		NotificationControllerAccess.GetInstance().SendCommand(new TgCommand(2, 3, uin + ";" + (int)DIAGRAM_CREATEELEMENT_TYPE.ENTITY + ";40;40"));
		Element created = host.Model.findChild(host.Diagram, "Class1");
		Assert.Equal("Class", platform.getPropertyValue(created.getUniqueName().getID().ToString(), "$metaclass"));
		// A command naming no diagram creates nothing.
		NotificationControllerAccess.GetInstance().SendCommand(new TgCommand(2, 3, "no.such.diagram;" + (int)DIAGRAM_CREATEELEMENT_TYPE.PACKAGE + ";40;40"));
		Assert.Null(host.Model.findChild(host.Diagram, "Package1"));
	}

	[Fact]
	public void ModuleOfANameAlreadyLoadedIsNotLoadedAgain()
	{
		loaded.Clear();
		IModule again = new BaseModule("Module.Diagram.Basics"), added = new BaseModule("Module.Added");
		ModuleManagerAccess.Manager.Load(new IModule[] { again, added });
		Assert.Equal(new[] { "Module.Added" }, loaded.ToArray(typeof(string)));
		Assert.NotSame(again, ModuleManagerAccess.Manager.GetModule("Module.Diagram.Basics"));
		Assert.Same(added, ModuleManagerAccess.Manager.GetModule("Module.Added"));
	}

	[Fact]
	public void CleanupUnloadsTheModules()
	{
		platform.Cleanup();
		Assert.False(Extensibility.IsLoaded);
		foreach (string name in Modules)
		{
			Assert.Contains(name, unloaded.ToArray());
			Assert.Null(ModuleManagerAccess.Manager.GetModule(name));
		}
	}
}

/// <summary>The IDE's setup run: the platform registers the setup modules' actions and starts nothing else.</summary>
[Collection("platform")]
public class SetupModeTests
{
	[Fact]
	public void SetupModeRegistersTheActionsOnly()
	{
		ModuleManagerAccess.Manager = null;
		ConfigAccess.setInstance(null);
		ResourcesAccess.ResManager = null;
		new TgNETPlatform().Startup(IntPtr.Zero, true);
		Assert.NotNull(ActionsAccess.ActionRegistry.GetAction("$create_note"));
		Assert.NotNull(ActionsAccess.ActionRegistry.GetAction("$create_by_pattern"));
		Assert.NotNull(ResourcesAccess.ResManager);
		Assert.Null(ModuleManagerAccess.Manager);
		Assert.Null(ConfigAccess.getInstance());
	}
}
