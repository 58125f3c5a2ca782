// The example's ECO class diagrams (009, with 010's performers over 011's source model): the IDE's part for
// them (its services, a C# project of the host's project's name in the IDE's and the host's project groups,
// the ECO diagrams started by the IDE's registration, which waits for the edition the installer sets), then
// the jobs, on the open class diagram as a user works it. Jobs: "edition" (the edition, whether the ECO
// diagram module's actions and performers are there), "eco <action> [<element>]" applies a class diagram
// action with the element (none: the diagram) selected, "diagram <package>" adds a class diagram to the
// package and works in it, "grip <action> <client> <supplier>" a link action between two elements,
// "rename <element> <text>" edits the element in place, "delete <element>" deletes it as the host's delete
// does, "property <element> <name>" reads a property through the model, "code" prints the ECO model read
// from the project's code. After each job the IDE's code-insight model tells what changed in the code.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using Elrevia.Eco.IDEUtils;
using Elrevia.SCI;
using Elrevia.Studio.ToolsAPI;
using Elrevia.Studio.ToolsAPI.StandIn;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.IDECore.Project;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;

public partial class Diagrams
{
	private class Service : IOTAService
	{
		public string BaseRegistryKey { get { return @"Software\Elrevia\BDS\4.0"; } }
		public string BinDirectory { get { return Path.GetDirectoryName(typeof(Diagrams).Assembly.Location); } }
		public event FileNotificationHandler FileNotification;
	}

	/// <summary>The IDE's services and its C# project (in the directory given), then the IDE's
	/// registration of the ECO diagrams.</summary>
	public void StartIde(string sDirectory)
	{
		Directory.CreateDirectory(sDirectory);
		foreach (string old in Directory.GetFiles(sDirectory, "*.cs"))
			File.Delete(old);
		modules = new ModuleServices();
		IdeProject = OpenIdeProject(Host.ProjectName, sDirectory);
		ElreviaIDE.AddService(typeof(IOTAService), new Service());
		ElreviaIDE.AddService(typeof(IOTAModuleServices), modules);
		Elrevia.Studio.Together.Register.IDERegister();
	}

	private ModuleServices modules;

	/// <summary>A C# project of the name opened in the IDE (in the directory given), in its and the
	/// host's project groups.</summary>
	public Project OpenIdeProject(string sName, string sDirectory)
	{
		Directory.CreateDirectory(sDirectory);
		Project project = new Project(Path.Combine(sDirectory, sName + ".bdsproj"), OTAIDEPersonalities.sCSharpPersonality);
		modules.Group.Projects.Add(project);
		((IdeProjectGroup)IdeCoreAccess.ProjectGroup).AddProject(sName, sDirectory, project.Sci);
		return project;
	}

	public Project IdeProject { get; private set; }

	/// <summary>After each job the IDE's code-insight model tells what changed in the code.</summary>
	public string RunEco(string[] job)
	{
		string result = EcoJob(job);
		SciModelAccess.Model.NotifyChanges();
		return result;
	}

	private string EcoJob(string[] job)
	{
		switch (job[0])
		{
			case "edition":
				return EcoOptions.Sku + ", class diagram actions " + (ActionsAccess.ActionRegistry.GetAction("$create_class") != null ? "registered" : "missing")
					+ ", ECO create performers " + (ModelActionHelper.CanCreate(host.Project, "EcoPackage") ? "on" : "off");
			case "eco":
				// The element is selected by a click on its name, at its top.
				if (job.Length > 2)
					Click(Top(EcoElement(job[2]).Shape.DisplayBox), 1);
				else
					Click(new Point(View.DiagramBounds.Right + 20, View.DiagramBounds.Bottom + 20), 1);
				return Created(() => Apply(job[1]));
			case "diagram":
			{
				// A class diagram added to the package, as its context menu does; the user works in it.
				Click(Top(EcoElement(job[1]).Shape.DisplayBox), 1);
				string result = Apply("CreateClassDiagramEco");
				ReferenceCollectionEnumeration diagrams = FindEntity(job[1]).childReferenceCollections();
				if (diagrams.hasMoreElements())
					host.DiagramCollection = diagrams.next();
				return result + "; working in " + host.DiagramCollection.getUniqueName().getMetaclass() + " of " + host.DiagramCollection.getEntity().getPropertyValue("$name");
			}
			case "grip":
				return Created(() => Grip(job[1], FindEntity(job[2]), FindEntity(job[3])));
			case "rename":
				return Rename(EcoElement(job[1]), string.Join(" ", job, 2, job.Length - 2));
			case "delete":
			{
				Entity entity = FindEntity(job[1]);
				if (!entity.canDelete())
					return "cannot delete " + job[1];
				entity.delete();
				return (entity.isDeleted() ? "deleted; " : "kept; ") + Count();
			}
			case "property":
				return FindEntity(job[1]).getPropertyValue(job[2]) ?? "(none)";
			case "code":
				return Code();
		}
		return null;
	}

	/// <summary>What the action did, with the names of the elements it made in the model.</summary>
	private string Created(Func<string> objAction)
	{
		ArrayList before = new ArrayList(All(host.Project));
		string result = objAction();
		StringBuilder made = new StringBuilder();
		foreach (Entity entity in All(host.Project))
			if (!before.Contains(entity))
				made.Append(made.Length == 0 ? "; made " : ", ").Append(entity.getUniqueName().getMetaclass() + " " + entity.getPropertyValue("$name"));
		return result + made;
	}

	/// <summary>A link action as the toolbox's link tool applies it: from the client to the supplier.</summary>
	private string Grip(string id, Entity client, Entity supplier)
	{
		IAction action = ActionsAccess.ActionRegistry.GetAction(id);
		IActionContext context = ActionsAccess.ContextCreator.CreateDiagramContextForToolbox(host.DiagramCollection);
		Hashtable parameters = new Hashtable();
		parameters["Client"] = client;
		parameters["Supplier"] = supplier;
		ActionsAccess.ContextCreator.AddContextParameters(context, parameters);
		if (!action.CanAcceptParticipant(context, client, "Client") || !action.CanAcceptParticipant(context, supplier, "Supplier") || !action.CanApply(context))
			return "not applicable";
		return action.Apply(context) ? Count() : "not applied";
	}

	/// <summary>A double click on the element opens its in-place editor; the text is typed and entered.</summary>
	private string Rename(IDiagramElement element, string text)
	{
		IInplaceEditor editor = Type(Center(element.Shape.DisplayBox), text);
		if (editor == null)
			return "no editor";
		// The user presses Enter in the editor's text box.
		foreach (System.Windows.Forms.Control control in Controls(editor.getControl()))
			if (control is System.Windows.Forms.TextBox)
				typeof(System.Windows.Forms.Control).GetMethod("OnKeyPress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(control, new object[] { new System.Windows.Forms.KeyPressEventArgs('\r') });
		return "name " + element.ElementEntity.getPropertyValue("$name") + ", type " + element.ElementEntity.getPropertyValue("TypeName");
	}

	private static Point Top(Rectangle r) { return new Point(r.X + r.Width / 2, r.Y + 8); }

	private IDiagramElement EcoElement(string name)
	{
		ReferenceEnumeration references = host.DiagramCollection.FindReferencesForOrigin(FindEntity(name));
		return references.hasMoreElements() ? Diagram.findDiagramElement(references.next().getUniqueName().getID()) : null;
	}

	/// <summary>The entity of this name below the project, nearest the project first.</summary>
	public Entity FindEntity(string name)
	{
		foreach (Entity entity in All(host.Project))
			if (name == entity.getPropertyValue("$name"))
				return entity;
		return null;
	}

	/// <summary>The entities below the parent, level by level (a class before its association ends,
	/// which take the names of the classes at their other ends).</summary>
	private static IList All(Element parent)
	{
		ArrayList all = new ArrayList { parent };
		for (int i = 0; i < all.Count; i++)
		{
			EntityEnumeration children = ((Entity)all[i]).children();
			while (children.hasMoreElements())
				all.Add(children.next());
		}
		all.RemoveAt(0);
		return all;
	}

	/// <summary>The ECO model as the project's code holds it.</summary>
	private string Code()
	{
		StringBuilder text = new StringBuilder();
		EcoModel model = EcoModel.GetEcoModelForSciProject(IdeProject.Sci);
		foreach (EcoPackage package in model == null ? new ArrayList() : model.Packages)
		{
			text.Append("package " + package.Name + " {");
			foreach (EcoClass cls in package.Classes)
			{
				text.Append(" class " + cls.Name + (cls.SuperClass != null ? " : " + cls.SuperClass.Name : "") + " {");
				foreach (EcoAttribute attribute in cls.Attributes)
					text.Append(" " + attribute.Name + ": " + attribute.Type + ";");
				foreach (EcoOperation operation in cls.Operations)
					text.Append(" " + operation.Name + "();");
				foreach (EcoAssociationEnd end in cls.AssociationEnds)
					text.Append(" end " + end.Name + ";");
				text.Append(" }");
			}
			foreach (EcoAssociation association in package.Associations)
				text.Append(" association " + association.Name + ";");
			text.Append(" }");
		}
		return text.Length == 0 ? "no ECO model" : text.ToString();
	}
}
