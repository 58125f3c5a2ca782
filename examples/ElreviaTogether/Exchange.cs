// The example's XMI exchange (012): its module loaded with the others (by the platform, or by the host
// without it), the host's project (with its class diagram) built by the jobs, exported and imported as a
// user does it: the project selected in the model tree, the action applied in a context made from that
// selection, its dialog given the file name and accepted. Jobs: "entity <metaclass> <name> [<parent>] [<property>=<value>...]" makes an
// entity below its parent (the project when none is named) as the model makes a child, through the
// performers a module registered for its metaclass, and names it; "relate <kind> <client> <supplier>
// [<property>=<value>...]" makes a link of the kind ("<kind> Link") below its client so; "export <file>
// [<encoding>]" exports the project through XMIExportAction (in the encoding chosen in its dialog),
// "import <file>" imports the file through XMIImportAction into an empty project that the IDE opens
// for it, and shows what it holds; "tree" shows the project.
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.ModelView;
using Elrevia.Together.XMIExchange;
using Elrevia.Together.XMIExchange.Actions;

public class Exchange
{
	private readonly Host host;
	private readonly Action<string> openProject;
	private readonly Hashtable entities = new Hashtable();
	private readonly Entity project;
	private int imports;

	/// <summary>The IDE opens a project of the name given (openProject) for each import.</summary>
	public Exchange(Host objHost, Action<string> objOpenProject)
	{
		host = objHost;
		openProject = objOpenProject;
		if (!host.Platform)
			host.Modules.Add(new XMIModule());
		project = (Entity)host.Project;
		entities[Host.ProjectName] = project;
	}

	public string Run(string[] job)
	{
		switch (job[0])
		{
			case "entity": return Add(job);
			case "relate": {
				Entity template = host.Model.createEntityTemplate();
				template.setPropertyValue("Client", Entity(job[2]).getUniqueName().getID().ToString());
				template.setPropertyValue("Supplier", Entity(job[3]).getUniqueName().getID().ToString());
				Entity link = Create(Entity(job[2]), job[1] + " Link", template);
				if (link == null)
					return "cannot relate " + job[2] + " - " + job[3];
				for (int i = 4; i < job.Length; i++)
					link.setPropertyValue(job[i].Substring(0, job[i].IndexOf('=')), job[i].Substring(job[i].IndexOf('=') + 1));
				entities[job[1] + " " + job[2]] = link;
				return job[1] + " " + job[2] + " - " + job[3];
			}
			case "export": return Apply(XMIAction.XMI_EXPORT, project, "export", job[1], job.Length > 2 ? job[2] : null);
			case "import": return Import(job[1]);
			case "tree": return Tree(project);
		}
		return null;
	}

	private string Add(string[] job)
	{
		Entity parent = job.Length > 3 && !job[3].Contains("=") ? Entity(job[3]) : project;
		Entity entity = Create(parent, job[1], null);
		if (entity == null)
			return "cannot create " + job[1] + " in " + parent.getPropertyValue("$name");
		entity.setPropertyValue("$name", job[2]);
		for (int i = 3; i < job.Length; i++)
			if (job[i].Contains("="))
				entity.setPropertyValue(job[i].Substring(0, job[i].IndexOf('=')), job[i].Substring(job[i].IndexOf('=') + 1));
		entities[job[2]] = entity;
		return job[1] + " " + job[2];
	}

	private static Entity Create(Entity parent, string metaclass, Entity template)
	{
		return parent.canCreateChildEntity(metaclass, template) ? parent.createChildEntity(metaclass, template) : null;
	}

	public Entity Entity(string name) { return (Entity)entities[name]; }

	/// <summary>The project the last import was made into.</summary>
	public Entity Imported { get; private set; }

	/// <summary>The file is imported into an empty project of the host's model, which the IDE opens.</summary>
	private string Import(string file)
	{
		string name = "Imported" + ++imports;
		openProject(name);
		Entity target = Imported = (Entity)host.Model.addElement(null, "Project", name);
		return Apply(XMIAction.XMI_IMPORT, target, "import", file, null) + Tree(target);
	}

	/// <summary>The subject is selected in the model tree and the action applied in a context made for
	/// its area; its dialog, once shown, is given the file name (and the encoding, when one is named)
	/// and its button pressed (the dialog stays open when the export or import fails, and is then
	/// cancelled). What the IDE's output was given meanwhile is shown too.</summary>
	private string Apply(string id, Entity subject, string button, string file, string encoding)
	{
		int lines = IdeCoreAccess.Lines.Count;
		IAction action = ActionsAccess.ActionRegistry.GetAction(id);
		ModelViewAccess.GetInstance().SelectElement(subject.getUniqueName().getID(), true);
		IActionContext context = ActionsAccess.ContextCreator.CreateContext((ActionUseArea)4);
		if (!action.IsApplicable(context) || !action.CanApply(context))
			return "not applicable";
		bool pressed = false;
		EventHandler fill = null;
		fill = delegate {
			foreach (Form form in Application.OpenForms)
			{
				if (!form.Visible || form.Modal == false)
					continue;
				if (pressed)
				{
					Application.Idle -= fill;
					form.DialogResult = DialogResult.Cancel;
					return;
				}
				form.Controls.Find("fileName", true)[0].Text = file;
				if (encoding != null)
					((ComboBox)form.Controls.Find("encoding", true)[0]).SelectedItem = encoding;
				((Button)form.Controls.Find(button, true)[0]).PerformClick();
				pressed = true;
				if (!form.Visible)
					Application.Idle -= fill;
				return;
			}
		};
		Application.Idle += fill;
		try
		{
			action.Apply(context);
		}
		finally
		{
			Application.Idle -= fill;
		}
		string result = pressed ? button + "ed through " + action.Id : "no dialog";
		for (int i = lines; i < IdeCoreAccess.Lines.Count; i++)
			result += "; output: " + IdeCoreAccess.Lines[i];
		return result;
	}

	/// <summary>Each entity below the element, indented by its depth: metaclass, name, the properties
	/// the exchange carries and a link's participants.</summary>
	private static string Tree(Entity root)
	{
		StringBuilder text = new StringBuilder();
		Tree(root, 0, text);
		return text.ToString();
	}

	private static void Tree(Entity entity, int depth, StringBuilder text)
	{
		EntityEnumeration children = entity.childEntities();
		while (children.hasMoreElements())
		{
			Entity child = children.next();
			text.Append(Environment.NewLine).Append(' ', 2 * depth + 2).Append(child.getUniqueName().getMetaclass()).Append(' ').Append(child.getPropertyValue("$name"));
			foreach (string name in new[] { "TypeName", "InitialValue", "ReturnTypeName", "Visibility", "@stereotype", "@clientCardinality", "@supplierCardinality" })
				if (child.getPropertyValue(name) != null)
					text.Append(' ').Append(name).Append('=').Append(child.getPropertyValue(name));
			PropertyEnumeration properties = child.properties();
			while (properties.hasMoreElements())
			{
				Property property = properties.next();
				if (property.getName().StartsWith("[TV]"))
					text.Append(' ').Append(property.getName()).Append('=').Append(property.getValue());
			}
			if (child is Link && ((Link)child).getParticipantCount() > 0)
				text.Append(" (").Append(((Link)child).participants("Client").next().getPropertyValue("$name")).Append(" -> ").Append(((Link)child).participants("Supplier").next().getPropertyValue("$name")).Append(')');
			Tree(child, depth + 1, text);
		}
	}
}
