// The example's diagrams (008, with 037's layout converter): the host's part for them (the toolbox; without
// the platform also 008's module and the host's class diagram module loaded with the others, the action
// registry, context creator and the diagram manager, which the platform makes), then the jobs,
// which work the open diagram as a user does: the mouse on its view's shapes and handles, the in-place
// editor, the diagram's actions. Jobs: "show <metaclass> <name> <x> <y> [shortcut]" puts an element on
// the diagram, "link <kind> <name> <client> <supplier>" a link of that kind ("Note" for a "Note Link"),
// "open" opens the diagram, "draw <file>" saves its view as a PNG, "bounds <name>", "move <name> <dx>
// <dy>", "resize <name> <dx> <dy>" (by the lower right handle), "reroute <link> <node>" (drags the
// link's supplier end onto the node), "drag <name> <node>" (drags the node onto another), "edit <name>
// <text>" (double click, type, apply), "click <name>", "click" (on no shape), "action <id>", "shortcut
// <name>" (cuts the element in the model tree and pastes a shortcut on the diagram), "overlaps".
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using Elrevia.Together.Actions;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.DiagramCore;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

public partial class Diagrams : IToolboxManager
{
	private readonly Host host;
	private readonly Hashtable entities = new Hashtable();
	private DiagramManager manager;

	/// <summary>Without the platform, 008's module and the host's class diagram module are loaded with
	/// the host's modules.</summary>
	public Diagrams(Host objHost)
	{
		host = objHost;
		if (!host.Platform)
		{
			host.Modules.Add(new DiagramBasicsModule());
			host.Modules.Add(new Elrevia.Together.DiagramClass.DiagramModule());
		}
	}

	/// <summary>Once the modules are loaded: a toolbox with no action chosen; without the platform also
	/// their actions in the registry, the contexts made from the active diagram, the diagram manager
	/// with their facilities.</summary>
	public void Start()
	{
		if (!host.Platform)
		{
			ActionsStarter.Startup();
			ActionsStarter.PrepareToolboxPages();
			DiagramManagerAccess.Manager = new DiagramManager();
		}
		ActionsAccess.ToolboxManager = this;
		manager = (DiagramManager)DiagramManagerAccess.Manager;
	}

	public IAction SelectedAction { get { return null; } }
	public IToolboxPane SelectedPane { get { return null; } }
	public void ActionCompleted() { }

	public MemoryDiagram Diagram { get { return (MemoryDiagram)manager.getDiagram(host.DiagramCollection.getUniqueName().getID()); } }
	public DiagramView View { get { return Diagram.View; } }

	public string Run(string[] job)
	{
		switch (job[0])
		{
			case "show": return Show(job);
			case "link": return Link(job[1] + " Link", job[2], Entity(job[3]), Entity(job[4]));
			case "open":
				manager.openDiagram(host.DiagramCollection.getUniqueName().getID());
				return Count();
			case "draw": return Draw(job[1]);
			case "bounds": return Bounds(Element(job[1]));
			case "click":
				Click(job.Length > 1 ? Center(Element(job[1]).Shape.DisplayBox) : new Point(View.DiagramBounds.Right + 20, View.DiagramBounds.Bottom + 20), 1);
				return Diagram.DiagramSelection.SelectedCount + " selected";
			case "move": return Move(Element(job[1]), int.Parse(job[2]), int.Parse(job[3]));
			case "resize": return Resize(Element(job[1]), int.Parse(job[2]), int.Parse(job[3]));
			case "reroute": return Reroute((IDiagramLink)Element(job[1]), Element(job[2]));
			case "drag": return DragInto(Element(job[1]), Element(job[2]));
			case "shortcut": return PasteShortcut(Entity(job[1]));
			case "edit": return Edit(Element(job[1]), string.Join(" ", job, 2, job.Length - 2));
			case "action": return Apply(job[1]);
			case "overlaps": return Overlaps();
		}
		return "unknown job";
	}

	/// <summary>An entity of the model shown on the diagram at the given place, as a saved diagram has it.</summary>
	private string Show(string[] job)
	{
		Entity entity = (Entity)host.Model.addElement(host.Project, job[1], job[2]);
		entities[job[2]] = entity;
		if (job[1] == "Note")
			entity.setPropertyValue("$note_text", job[2]);
		Reference reference = host.Model.addReference(host.DiagramCollection, null, entity);
		reference.setPropertyValue("Left", job[3]);
		reference.setPropertyValue("Top", job[4]);
		if (job.Length > 5)
			reference.setPropertyValue("Shortcut", bool.TrueString);
		return job[2] + " shown";
	}

	private string Link(string metaclass, string name, Entity client, Entity supplier)
	{
		Link link = host.Model.addLink(host.Project, metaclass, client, supplier);
		link.setPropertyValue("$name", name);
		entities[name] = link;
		host.Model.addReference(host.DiagramCollection, null, link);
		return name + " linked";
	}

	/// <summary>The entity the example made by that name, else the one the diagram's reference of that
	/// name shows (such as a class a pattern made).</summary>
	private Entity Entity(string name)
	{
		ReferenceEnumeration references = host.DiagramCollection.references();
		while (!entities.Contains(name) && references.hasMoreElements())
		{
			Reference reference = references.next();
			if (reference.getPropertyValue("$name") == name)
				return reference.getEntity();
		}
		return (Entity)entities[name];
	}

	public IDiagramElement Element(string name)
	{
		ReferenceEnumeration references = host.DiagramCollection.FindReferencesForOrigin(Entity(name));
		return references.hasMoreElements() ? Diagram.findDiagramElement(references.next().getUniqueName().getID()) : null;
	}

	private string Count()
	{
		int nodes = 0, links = 0;
		IEnumerator elements = Diagram.RootDiagramNode.ElementEnumerator;
		while (elements.MoveNext())
		{
			if (elements.Current is IDiagramLink)
				links++;
			else
				nodes++;
		}
		return nodes + " nodes, " + links + " links";
	}

	/// <summary>The view's bitmap saved; its drawn (not white) pixels counted.</summary>
	private string Draw(string file)
	{
		using (Bitmap bitmap = View.render())
		{
			int drawn = 0;
			for (int x = 0; x < bitmap.Width; x++)
				for (int y = 0; y < bitmap.Height; y++)
					if (bitmap.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
						drawn++;
			bitmap.Save(file, ImageFormat.Png);
			return bitmap.Width + "x" + bitmap.Height + ", " + drawn + " pixels drawn";
		}
	}

	private static string Bounds(IDiagramElement element)
	{
		Rectangle r = element.Shape.DisplayBox;
		return string.Format("{0},{1} {2}x{3}", r.X, r.Y, r.Width, r.Height);
	}

	private static Point Center(Rectangle r) { return new Point(r.X + r.Width / 2, r.Y + r.Height / 2); }

	// The user's mouse on the view, at the view's pixel for a point of the diagram.
	private MouseEventArgs Mouse(Point p, int clicks)
	{
		return new MouseEventArgs(MouseButtons.Left, clicks, (int)Math.Round(p.X * View.ZoomFactor) - View.DiagramOffset.X, (int)Math.Round(p.Y * View.ZoomFactor) - View.DiagramOffset.Y, 0);
	}

	private void Click(Point p, int clicks)
	{
		View.mouseDown(Mouse(p, clicks));
		View.mouseUp(Mouse(p, clicks));
	}

	private void Drag(Point from, Point to)
	{
		View.mouseDown(Mouse(from, 1));
		View.mouseMove(Mouse(new Point((from.X + to.X) / 2, (from.Y + to.Y) / 2), 0));
		View.mouseMove(Mouse(to, 0));
		View.mouseUp(Mouse(to, 1));
	}

	private string Move(IDiagramElement element, int dx, int dy)
	{
		Point from = Center(element.Shape.DisplayBox);
		Drag(from, new Point(from.X + dx, from.Y + dy));
		return Bounds(element);
	}

	/// <summary>The node selected, then its lower right handle dragged.</summary>
	private string Resize(IDiagramElement element, int dx, int dy)
	{
		Click(Center(element.Shape.DisplayBox), 1);
		Rectangle box = element.Shape.DisplayBox;
		Point corner = new Point(box.Right, box.Bottom);
		Drag(corner, new Point(corner.X + dx, corner.Y + dy));
		return Bounds(element);
	}

	/// <summary>The link selected, then the handle on its supplier end dragged onto the node.</summary>
	private string Reroute(IDiagramLink link, IDiagramElement node)
	{
		ILinkShape shape = link.LinkShape;
		Point p1 = shape.getPointAt(shape.pointCount() - 2), p2 = shape.getPointAt(shape.pointCount() - 1);
		Click(new Point((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2), 1);
		Drag(shape.getPointAt(shape.pointCount() - 1), Center(node.Shape.DisplayBox));
		ElementEnumeration suppliers = ((Link)Entity(link.ElementEntity.getPropertyValue("$name"))).participants("Supplier");
		return "supplier " + suppliers.next().getPropertyValue("$name");
	}

	/// <summary>The node dragged onto another, which the model moves its element below.</summary>
	private string DragInto(IDiagramElement element, IDiagramElement target)
	{
		Drag(Center(element.Shape.DisplayBox), Center(target.Shape.DisplayBox));
		return element.ElementEntity.getPropertyValue("$name") + " in " + element.ElementEntity.getParent().getPropertyValue("$name");
	}

	/// <summary>The element cut in the model tree, then pasted as a shortcut on the diagram's background
	/// (the diagram action, right of the diagram's shapes).</summary>
	private string PasteShortcut(Entity entity)
	{
		host.Model.getModelClipboard().Cut(entity);
		string applied = Apply("$paste_shortcut");
		int shortcuts = 0;
		ReferenceEnumeration references = host.DiagramCollection.FindReferencesForOrigin(entity);
		while (references.hasMoreElements())
		{
			IElementNodeShape shape = Diagram.findDiagramElement(references.next().getUniqueName().getID()).Shape as IElementNodeShape;
			if (shape != null && shape.Shortcut)
				shortcuts++;
		}
		return applied + "; " + shortcuts + " shortcut to " + entity.getPropertyValue("$name");
	}

	/// <summary>A double click opens the in-place editor; the text is typed and applied.</summary>
	private string Edit(IDiagramElement element, string text)
	{
		IInplaceEditor editor = Type(Center(element.Shape.DisplayBox), text);
		if (editor == null)
			return "no editor";
		foreach (Control control in Controls(editor.getControl()))
			if (control is Button && control.Name == "applyBt")
				((Button)control).PerformClick();
		return "note text " + element.ElementEntity.getPropertyValue("$note_text");
	}

	/// <summary>The in-place editor a double click at the point opens, with the text typed in it.</summary>
	private IInplaceEditor Type(Point p, string text)
	{
		Click(p, 1);
		View.mouseDown(Mouse(p, 2));
		View.mouseUp(Mouse(p, 2));
		IInplaceEditor editor = View.InplaceEditor;
		if (editor != null)
			editor.Value = text;
		return editor;
	}

	private static IEnumerable Controls(Control parent)
	{
		ArrayList all = new ArrayList { parent };
		foreach (Control child in parent.Controls)
			all.AddRange((ICollection)Controls(child));
		return all;
	}

	/// <summary>An action applied as the diagram's popup menu does: in a context made from the
	/// diagram's selection, at a place right of the diagram's shapes.</summary>
	private string Apply(string id)
	{
		IAction action = ActionsAccess.ActionRegistry.GetAction(id);
		IActionContext context = ActionsAccess.ContextCreator.CreateContext(ActionUseArea.DIAGRAM);
		Hashtable parameters = new Hashtable();
		parameters["$diagram"] = host.DiagramCollection;
		Rectangle all = View.DiagramBounds;
		parameters["$bounds"] = new Rectangle(all.Right + 40, all.Top, 0, 0);
		ActionsAccess.ContextCreator.AddContextParameters(context, parameters);
		if (!action.IsApplicable(context) || !action.CanApply(context))
			return "not applicable";
		action.Apply(context);
		return Count() + ", " + Diagram.DiagramSelection.SelectedCount + " selected, zoom " + View.ZoomFactor.ToString("0.##");
	}

	private string Overlaps()
	{
		ArrayList boxes = new ArrayList();
		IEnumerator elements = Diagram.RootDiagramNode.NodeEnumerator;
		while (elements.MoveNext())
			boxes.Add(((IDiagramNode)elements.Current).Shape.DisplayBox);
		for (int i = 0; i < boxes.Count; i++)
			for (int j = i + 1; j < boxes.Count; j++)
				if (((Rectangle)boxes[i]).IntersectsWith((Rectangle)boxes[j]))
					return "overlaps";
		return "no overlaps among " + boxes.Count + " nodes";
	}
}
