// The example's design patterns (031): the host's part for them (its pattern registry, shortcut registry
// and patterns installed in the plug-in directory's Patterns folder when not there yet, with the example's
// Broken.xml, a pattern whose template has an error; without the platform also 031's module loaded with
// the others and its pattern manager made and published once the modules are loaded, as the platform
// does), then the jobs, each
// worked as a user does through the host's menu command or the diagram's action: "patterns" lists the
// patterns of the registry dialog, "organize <name>" adds the pattern to the first folder of the
// shortcut registry in the organizer, "pattern <name>" applies the pattern to the diagram: the
// create-by-pattern action on the diagram's background opens the pattern wizard, the user picks the
// pattern in its tree and presses OK; the wizard closes once the pattern made its participants, or shows
// the pattern's errors, and the user cancels.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Elrevia.Together.DesignPatterns;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Notify;

public class Patterns
{
	private readonly Host host;

	public Patterns(Host objHost)
	{
		host = objHost;
		Install(host.getDirectory(PluginConfigDirectory.PLUGIN_DIR));
		if (!host.Platform)
			host.Modules.Add(new PatternModule(false));
	}

	/// <summary>The patterns installed in the plug-in directory (before the platform starts, which reads
	/// them).</summary>
	public static void Install(string sPluginDir)
	{
		string patternsDir = Path.Combine(sPluginDir, "Patterns");
		if (!Directory.Exists(patternsDir))
		{
			string shipped = Path.GetDirectoryName(typeof(Patterns).Assembly.Location);
			Copy(Path.Combine(shipped, "Patterns"), patternsDir);
			File.Copy(Path.Combine(shipped, "Broken.xml"), Path.Combine(patternsDir, "templets", "Broken.xml"));
		}
	}

	private static void Copy(string from, string to)
	{
		Directory.CreateDirectory(to);
		foreach (string file in Directory.GetFiles(from))
			File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
		foreach (string dir in Directory.GetDirectories(from))
			Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
	}

	/// <summary>Once the modules are loaded, the pattern manager reads the registries (the platform
	/// makes it when it is started).</summary>
	public void Start()
	{
		if (!host.Platform)
			PatternManagerAccess.Manager = new PatternManager();
	}

	public string Run(string[] job)
	{
		switch (job[0])
		{
			case "patterns": return List();
			case "organize": return Organize(job[1]);
			case "pattern": return Apply(job[1]);
		}
		return null;
	}

	/// <summary>The registry's patterns as the registry dialog shows them: the host's menu command
	/// (category 4, message 2) opens it, the user reads it and closes it.</summary>
	private static string List()
	{
		string rows = null;
		Modal(delegate { NotificationControllerAccess.GetInstance().SendCommand(new TgCommand(4, 2, null)); }, delegate(Form dialog)
		{
			ArrayList texts = new ArrayList();
			foreach (ListViewItem row in ((ListView)dialog.Controls[0]).Items)
				texts.Add(row.SubItems[0].Text + " " + row.SubItems[1].Text + " (" + row.SubItems[2].Text + ")");
			rows = string.Join(", ", (string[])texts.ToArray(typeof(string)));
			dialog.Close();
		});
		return rows;
	}

	/// <summary>Runs what opens a modal dialog, and plays the user in it: each turn of the dialog's
	/// message loop hands it the dialog open last until it is closed.</summary>
	private static void Modal(MethodInvoker run, Action<Form> user)
	{
		Timer timer = new Timer();
		timer.Interval = 50;
		timer.Tick += delegate
		{
			if (Application.OpenForms.Count > 0)
				user(Application.OpenForms[Application.OpenForms.Count - 1]);
		};
		timer.Start();
		try
		{
			run();
		}
		finally
		{
			timer.Dispose();
		}
	}

	/// <summary>The organizer (menu command 4, 1): the user picks the pattern among those no shortcut
	/// leads to and the first folder, adds it and presses OK.</summary>
	private static string Organize(string name)
	{
		string tree = null;
		Modal(delegate { NotificationControllerAccess.GetInstance().SendCommand(new TgCommand(4, 1, null)); }, delegate(Form organizer)
		{
			ListBox patterns = (ListBox)organizer.Controls[1];
			TreeView shortcuts = (TreeView)organizer.Controls[0];
			foreach (object pattern in patterns.Items)
				if (pattern.ToString() == name)
					patterns.SelectedItem = pattern;
			shortcuts.SelectedNode = shortcuts.Nodes[0];
			((Button)organizer.Controls[2]).PerformClick();
			tree = Nodes(shortcuts.Nodes);
			((Button)organizer.Controls[3]).PerformClick();
		});
		return tree;
	}

	private string Apply(string name)
	{
		int before = Count((Entity)host.Project);
		// The user right-clicks the open diagram's background, below its shapes, for its popup menu:
		// the selection is cleared.
		DiagramView view = DiagramManagerAccess.Manager.ActiveDiagramView as DiagramView;
		if (view != null)
		{
			Rectangle all = view.DiagramBounds;
			MouseEventArgs click = new MouseEventArgs(MouseButtons.Right, 1, (int)((all.Right + 20) * view.ZoomFactor) - view.DiagramOffset.X, (int)((all.Bottom + 20) * view.ZoomFactor) - view.DiagramOffset.Y, 0);
			view.mouseDown(click);
			view.mouseUp(click);
		}
		IAction action = ActionsAccess.ActionRegistry.GetAction("$create_by_pattern");
		IActionContext context = ActionsAccess.ContextCreator.CreateContext(ActionUseArea.DIAGRAM_AREA);
		Hashtable parameters = new Hashtable();
		parameters["$bounds"] = new Rectangle(40, 300, 0, 0);
		ActionsAccess.ContextCreator.AddContextParameters(context, parameters);
		if (!action.IsApplicable(context) || !action.CanApply(context))
			return "not applicable";
		string shown = null, errors = null;
		Modal(delegate { action.Apply(context); }, delegate(Form wizard)
		{
			TreeView tree = (TreeView)wizard.Controls.Find("trvPatterns", true)[0];
			if (shown == null)
			{
				shown = Nodes(tree.Nodes);
				tree.SelectedNode = Find(tree.Nodes, name);
				((Button)wizard.Controls.Find("BtnOk", true)[0]).PerformClick();
			}
			else
			{
				errors = wizard.Controls.Find("rtbxErrors", true)[0].Text.Trim().Replace("\n", " ");
				((Button)wizard.Controls.Find("BtnCancel", true)[0]).PerformClick();
			}
		});
		return "wizard listed " + shown + "; " + (errors != null ? "errors: " + errors : (Count((Entity)host.Project) - before) + " elements made: " + Made(before));
	}

	/// <summary>The tree's nodes, each with its nodes in brackets.</summary>
	private static string Nodes(TreeNodeCollection nodes)
	{
		ArrayList texts = new ArrayList();
		foreach (TreeNode node in nodes)
			texts.Add(node.Nodes.Count == 0 ? node.Text : node.Text + " [" + Nodes(node.Nodes) + "]");
		return string.Join(", ", (string[])texts.ToArray(typeof(string)));
	}

	private static TreeNode Find(TreeNodeCollection nodes, string text)
	{
		foreach (TreeNode node in nodes)
		{
			TreeNode found = node.Text == text ? node : Find(node.Nodes, text);
			if (found != null)
				return found;
		}
		return null;
	}

	private static int Count(Entity parent) { return parent.childEntities().getCount(); }

	/// <summary>The elements made below the project since the first ones, each with its metaclass, and
	/// whether the diagram shows it.</summary>
	private string Made(int first)
	{
		ArrayList made = new ArrayList();
		EntityEnumeration children = ((Entity)host.Project).childEntities();
		for (int i = 0; children.hasMoreElements(); i++)
		{
			Entity child = children.next();
			if (i < first)
				continue;
			string text = child.getUniqueName().getMetaclass() + " " + child.getPropertyValue("$name");
			ElementEnumeration participants = child.participants("Client");
			if (participants.hasMoreElements())
				text += " from " + participants.next().getPropertyValue("$name") + " to " + child.participants("Supplier").next().getPropertyValue("$name");
			made.Add(text + (host.DiagramCollection.FindReferenceForOrigin(child) != null ? " (shown)" : ""));
		}
		return string.Join(", ", (string[])made.ToArray(typeof(string)));
	}
}
