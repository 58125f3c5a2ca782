// The modelling host's part in the example: the plug-in installed in a directory, the platform (048's
// TgNETPlatform) started as the IDE starts the add-in, and a project with one diagram opened in the model
// the platform made. The parts' tests start without the platform: the host then gives the plug-in's
// directories itself (as 048's PluginConfig gives them), makes the model, and is a module manager holding
// the modules it is given, with a module of its own that registers the Note images by size (as 008's
// module does, for the parts run without it), which tells its listeners, as 048's ModuleManagerImpl does,
// that the modules are loaded.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Elrevia.Together.CoreResources;
using Elrevia.Together.DesignModel.DSModel.TgSupport;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Extensibility;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.ExtensionProvider;
using Elrevia.Together.OpenAPI3.Notify;
using Elrevia.Together.OpenAPI3.Resources;

public class Host : IPluginConfig, IModuleManager, IResourceExtensionProvider
{
	public const string ProjectName = "Shop";
	private readonly string m_pluginDir;
	private readonly ArrayList m_modules = new ArrayList();

	/// <summary>Without the platform: the host gives the directories, the model and the module manager.</summary>
	public Host(string sPluginDir) : this(sPluginDir, null)
	{
	}

	/// <summary>Installs the default options in the plug-in directory's Config folder when they are
	/// not there yet, starts the platform (as the IDE does once the add-in is loaded), and opens a
	/// project whose model files are in the directory's Model folder.</summary>
	public Host(string sPluginDir, Action startPlatform)
	{
		m_pluginDir = sPluginDir;
		string configDir = Path.Combine(sPluginDir, "Config"), modelDir = Path.Combine(sPluginDir, "Model");
		Directory.CreateDirectory(configDir);
		Directory.CreateDirectory(modelDir);
		string config = Path.Combine(configDir, "TgNet.config");
		if (!File.Exists(config))
			File.Copy(Path.Combine(Path.GetDirectoryName(typeof(Host).Assembly.Location), "Config", "TgNet.config"), config);
		Platform = startPlatform != null;
		if (Platform)
		{
			PluginConfigAccess.InstallationDirectory = sPluginDir;
			Extensibility.IsLoaded = true;
			startPlatform();
		}
		else
		{
			PluginConfigAccess.setInstance(this);
			ModelAccess.setInstance(new MemoryModel());
			ModuleManagerAccess.Manager = this;
		}

		Model = (MemoryModel)ModelAccess.getInstance();
		Project = Model.addElement(null, "Project", ProjectName);
		DiagramCollection = Model.addDiagram(Project, "Class Diagram", "Orders");
		Diagram = DiagramCollection.getEntity();
		TgSupportData.getInstance().setModelPath(ProjectName, modelDir);
	}

	/// <summary>Whether the platform was started (else the host plays it).</summary>
	public bool Platform { get; private set; }

	public MemoryModel Model { get; private set; }
	public Element Project { get; private set; }
	public Element Diagram { get; private set; }
	/// <summary>The diagram the user works in.</summary>
	public ReferenceCollection DiagramCollection { get; set; }

	/// <summary>Modules to load besides the host's own.</summary>
	public IList Modules { get { return m_modules; } }

	public string getDirectory(PluginConfigDirectory enKind)
	{
		if (enKind == PluginConfigDirectory.PLUGIN_DESIGN_PATTERNS_DIR)
			return m_pluginDir + "\\Patterns";
		return enKind == PluginConfigDirectory.PLUGIN_DIR ? m_pluginDir : m_pluginDir + "\\Config";
	}

	/// <summary>The modules are loaded: category 12, message 2.</summary>
	public void LoadModules()
	{
		NotificationControllerAccess.GetInstance().SendNotification(new TgEvent(12, 2, new ArrayList { "Module.Example" }, "MODULEMANAGER"));
	}

	public void Load(IModule[] modules)
	{
		m_modules.AddRange(modules);
	}

	public IModule GetModule(string name)
	{
		foreach (IModule module in m_modules)
			if (module.Name == name)
				return module;
		return null;
	}

	public void UnloadModule(string name)
	{
		m_modules.Remove(GetModule(name));
	}

	public IEnumerator GetLoadedProviders(string type)
	{
		ArrayList providers = new ArrayList();
		if (type == "Module.ExtType.Resource")
			providers.Add(this);
		foreach (IModule module in m_modules)
			providers.AddRange(module.GetExtensionProviders(type));
		return providers.GetEnumerator();
	}

	public ResourceInfo[] Resources
	{
		get { return new ResourceInfo[] { NoteImage(BitmapType.Size32Bit, "note32"), NoteImage(BitmapType.Size16Bit, "tb_note16") }; }
	}

	private static ResourceInfo NoteImage(BitmapType size, string id)
	{
		ResourceKey key = new ResourceKey();
		key.Type = ResourceType.BITMAP;
		key.Metaclass = "Note";
		key.Size = size;
		return new ResourceInfo(key, new ResourcePath(typeof(AssemblyDetector).Assembly, id));
	}
}
