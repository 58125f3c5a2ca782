// Example of the modelling plug-ins 032 (options), 038 (resources) and 008 (diagrams, laid out by 037's
// layout converter): plays the host (Host.cs, Diagrams.cs), starts the parts as the platform plug-in
// (048) does, then runs one job a line from the file given:
// "get <level> <option>" reads an option, "set <level> <option> <value>" changes it at that level
// (default, project, diagram or module), "save" writes every level's file, "restart" starts the options
// anew from the files, "page <code> <option> <value>" shows an option page in a form, enters the value
// and accepts the page, "bitmap <metaclass> <16|32>" looks up an element's image by metaclass and size,
// "string <key>" a core resource string; the diagram jobs are in Diagrams.cs.
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Elrevia.Together.Config;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.ResManager;

public static class Program
{
	static Host host;
	static Diagrams diagrams;
	static Exchange exchange;

	public static int Main(string[] args)
	{
		if (args.Length != 2) {
			Console.WriteLine("usage: Elrevia.Together.Example.exe <plug-in directory> <jobs file>");
			return 1;
		}
		host = new Host(args[0]);
		diagrams = new Diagrams(host);
		exchange = new Exchange(host, name => diagrams.OpenIdeProject(name, Path.Combine(args[0], name)));
		// The IDE starts the ECO diagrams in its project's code directory; they wait for the edition,
		// which the installer sets.
		diagrams.StartIde(Path.Combine(args[0], "Code"));
		Elrevia.Eco.IDEUtils.Register.IDERegister();
		new ResManagerImpl();
		ConfigInitializer.Startup();
		host.LoadModules();
		diagrams.Start();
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
		}
		string[] words = line.Split(' ');
		return exchange.Run(words) ?? diagrams.RunEco(words) ?? diagrams.Run(words);
	}

	static IConfigLevel Level(string name)
	{
		IConfig config = ConfigAccess.getInstance();
		switch (name) {
			case "default": return config.getDefaultLevel();
			case "project": return config.getProjectLevel(Host.ProjectName);
			case "diagram": return config.getDiagramLevel(host.Diagram.getUniqueName().ToString());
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
