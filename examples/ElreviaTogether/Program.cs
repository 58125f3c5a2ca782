// Example of the modelling plug-ins 048 (the platform), 032 (options), 038 (resources) and 008 (diagrams,
// laid out by 037's layout converter): plays the IDE and the host (Host.cs, Diagrams.cs), which start the
// platform plug-in (048's TgNETPlatform.Startup), which starts the parts; then runs one job a line from
// the file given: "modules" lists the modules the module manager loaded, in their order, "toolbox
// <INTERFACE|PACKAGE|ENTITY>" sends the toolbox's create-element command for the open diagram, "cleanup"
// has the IDE unload the platform (TgNETPlatform.Cleanup);
// "get <level> <option>" reads an option, "set <level> <option> <value>" changes it at that level
// (default, project, diagram or module), "save" writes every level's file, "restart" starts the options
// anew from the files, "page <code> <option> <value>" shows an option page in a form, enters the value
// and accepts the page, "bitmap <metaclass> <16|32>" looks up an element's image by metaclass and size,
// "string <key>" a core resource string; the diagram jobs are in Diagrams.cs, the pattern jobs in Patterns.cs.
// With "setup" for the jobs file, the platform is started in the IDE's setup mode and the actions it
// registered are listed.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Elrevia.Together.Config;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.Notify;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.Platform;

public static class Program
{
	static Host host;
	static Diagrams diagrams;
	static Exchange exchange;
	static Patterns patterns;
	static readonly TgNETPlatform platform = new TgNETPlatform();
	static readonly ModuleEvents modules = new ModuleEvents();

	public static int Main(string[] args)
	{
		if (args.Length != 2) {
			Console.WriteLine("usage: Elrevia.Together.Example.exe <plug-in directory> <jobs file>");
			return 1;
		}
		if (args[1] == "setup")
			return Setup();
		NotificationControllerAccess.GetInstance().SubscribeToNotifications(12, modules);
		Patterns.Install(args[0]);
		// The IDE hands the platform its automation object's handle, which the platform does not read.
		host = new Host(args[0], () => platform.Startup(IntPtr.Zero, false));
		diagrams = new Diagrams(host);
		exchange = new Exchange(host, name => diagrams.OpenIdeProject(name, Path.Combine(args[0], name)));
		patterns = new Patterns(host);
		// The IDE starts the ECO diagrams in its project's code directory; they wait for the edition,
		// which the installer sets.
		diagrams.StartIde(Path.Combine(args[0], "Code"));
		Elrevia.Eco.IDEUtils.Register.IDERegister();
		diagrams.Start();
		patterns.Start();
		foreach (string line in File.ReadAllLines(args[1])) {
			if (line.Trim().Length == 0)
				continue;
			try {
				Console.WriteLine("{0} => {1}", line, Run(line));
			}
			catch (Exception e) {
				Console.WriteLine("{0} => {1}: {2}", line, e.GetType().Name, e.Message);
			}
		}
		return 0;
	}

	static string Run(string line)
	{
		string[] job = line.Split(new[] { ' ' }, 4);
		switch (job[0]) {
			case "get":
				return Show(Level(job[1]).getOption(job[2]));
			case "set": {
				IConfigOption option = Level(job[1]).getOption(job[2]);
				if (option != null)
					option.SetValue(TypeDescriptor.GetConverter(option.Type).ConvertFromString(null, CultureInfo.InvariantCulture, job[3]));
				return Show(option);
			}
			case "save":
				ConfigAccess.getInstance().SaveAll();
				return "saved";
			case "restart":
				ConfigInitializer.Startup();
				return "options read anew";
			case "page":
				return Page(uint.Parse(job[1]), job[2], job.Length > 3 ? job[3] : null);
			case "bitmap": {
				Element element = host.Model.addElement(host.Diagram, job[1], job[1]);
				var bitmap = ResourcesAccess.ResManager.GetBitmap(element, job[2] == "16" ? BitmapType.Size16Bit : BitmapType.Size32Bit);
				return bitmap == null ? "none" : bitmap.Width + "x" + bitmap.Height;
			}
			case "string":
				return ResourcesAccess.ResManager.CoreResourceProvider().GetString(job[1]);
			case "modules":
				return string.Join(", ", (string[])modules.Loaded.ToArray(typeof(string)));
			case "toolbox":
				return Toolbox(job[1]);
			case "cleanup": {
				platform.Cleanup();
				int loaded = 0;
				foreach (string name in modules.Loaded)
					if (ModuleManagerAccess.Manager.GetModule(name) != null)
						loaded++;
				return "unloaded " + string.Join(", ", (string[])modules.Unloaded.ToArray(typeof(string))) + "; " + loaded + " still loaded";
			}
		}
		string[] words = line.Split(' ');
		return exchange.Run(words) ?? diagrams.RunEco(words) ?? patterns.Run(words) ?? diagrams.Run(words);
	}

	/// <summary>The IDE's setup run: the actions the platform registered, with no module manager, options
	/// or resources from the modules.</summary>
	static int Setup()
	{
		platform.Startup(IntPtr.Zero, true);
		IActionRegistry registry = ActionsAccess.ActionRegistry;
		foreach (string id in new[] { "$create_note", "$zoom_in", "$create_by_pattern" })
			Console.WriteLine("setup mode: {0} {1}", id, registry.GetAction(id) != null ? "registered" : "missing");
		Console.WriteLine("setup mode: module manager {0}, options {1}", ModuleManagerAccess.Manager == null ? "none" : "made", ConfigAccess.getInstance() == null ? "none" : "read");
		return 0;
	}

	/// <summary>The toolbox's create-element command on the open diagram: the element the command made
	/// below the diagram (in the model's delta of its transaction), read through the platform's
	/// getPropertyValue.</summary>
	static string Toolbox(string type)
	{
		string uin = host.DiagramCollection.getUniqueName().getUin();
		var before = host.Model.getModelDelta();
		NotificationControllerAccess.GetInstance().SendCommand(new TgCommand(2, 3, uin + ";" + (int)Enum.Parse(typeof(DIAGRAM_CREATEELEMENT_TYPE), type) + ";40;40"));
		var created = host.Model.getModelDelta().getNewElements();
		if (host.Model.getModelDelta() == before || !created.hasMoreElements())
			return "nothing created";
		string id = created.next().ToString();
		Element element = host.Model.findElement(int.Parse(id));
		return platform.getPropertyValue(id, "$metaclass") + " " + platform.getPropertyValue(id, "$name") + " created in " + element.getParent().getPropertyValue("$name");
	}

	/// <summary>The module manager's events (category 12): the modules loaded (one, message 1, or all,
	/// 2) and unloaded (3).</summary>
	class ModuleEvents : EventListener
	{
		public readonly ArrayList Loaded = new ArrayList(), Unloaded = new ArrayList();

		public int Notify(TgEvent objEvent)
		{
			if (objEvent.Message == 1)
				Loaded.Add(objEvent.Parameters);
			else if (objEvent.Message == 2)
				Loaded.AddRange((ICollection)objEvent.Parameters);
			else if (objEvent.Message == 3)
				Unloaded.Add(objEvent.Parameters);
			return 1;
		}
	}

	static IConfigLevel Level(string name)
	{
		IConfig config = ConfigAccess.getInstance();
		switch (name) {
			case "default": return config.getDefaultLevel();
			case "project": return config.getProjectLevel(Host.ProjectName);
			case "diagram": return config.getDiagramLevel(host.DiagramCollection.getUniqueName().getUin());
			default: return config.getExModuleLevel(name);
		}
	}

	static string Show(IConfigOption option)
	{
		return option == null ? "no such option" : Convert.ToString(option.Value, CultureInfo.InvariantCulture);
	}

	/// <summary>The page is shown in a form, as the host's options dialog shows it; the value is entered
	/// in the grid's item for the option, and the form validates its controls, as the dialog does when
	/// accepted.</summary>
	static string Page(uint code, string optionName, string text)
	{
		var grid = (PropertyGrid)ConfigAccess.getInstance().getOptionPage(code);
		using (var form = new Form()) {
			grid.Dock = DockStyle.Fill;
			form.Controls.Add(grid);
			form.Show();
			Application.DoEvents();
			PropertyDescriptorCollection items = TypeDescriptor.GetProperties(grid.SelectedObject);
			PropertyDescriptor item = items[optionName];
			if (item == null)
				return items.Count + " options shown, " + optionName + " not among them";
			grid.Focus();
			item.SetValue(grid.SelectedObject, item.Converter.ConvertFromString(null, CultureInfo.InvariantCulture, text));
			form.ValidateChildren();
			return items.Count + " options shown; stored " + Show(Level("default").getOption(optionName));
		}
	}
}
