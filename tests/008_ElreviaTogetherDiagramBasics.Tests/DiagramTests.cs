/*
 * Tests the diagram basics module through the example host and its diagram driver. Each test gets
 * a fresh temporary directory. The constructor creates the host and the driver, loads the modules,
 * starts the driver and shows a note, three objects, a note link and a dependency. Tests drive the
 * diagram with space-separated text jobs, whose replies summarize the result. They check shapes by
 * their display boxes, links by whether their end points lie on the border of the shapes they
 * join, and the model through entities and references.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.DiagramBasics.Shapes.Uml;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

/// <summary>The host of Host.cs with 008's module loaded as the platform loads it, and a class diagram
/// holding a note, three objects, a note link and a dependency, worked as a user does (Diagrams.cs).</summary>
public class DiagramTests : IDisposable
{
	/// <summary>
	/// A new GUID per test instance keeps parallel or repeated runs apart; Dispose deletes the
	/// directory with everything in it.
	/// </summary>
	private readonly string dir = Path.Combine(Path.GetTempPath(), "tgdgr-" + Guid.NewGuid().ToString("N"));
	private readonly Host host;
	private readonly Diagrams diagrams;

	public DiagramTests()
	{
		host = new Host(dir);
		diagrams = new Diagrams(host);
		host.LoadModules();
		diagrams.Start();
		// A show job takes the metaclass, the name and the x and y position of the node.
		Run("show Note Remember 20 20");
		Run("show Object order1 220 40");
		Run("show Object customer1 420 60");
		Run("show Object customer2 220 260");
		// A link job takes the metaclass, the link's name and the source and destination elements.
		Run("link Note n1 Remember order1");
		Run("link Dependency d1 order1 customer1");
	}

	public void Dispose()
	{
		Directory.Delete(dir, true);
	}

	/// <summary>
	/// Jobs are split on single spaces, so multi-word text (as in the edit job) arrives as several
	/// trailing words.
	/// </summary>
	private string Run(string job) { return diagrams.Run(job.Split(' ')); }

	private Rectangle Box(string name) { return diagrams.Element(name).Shape.DisplayBox; }

	/// <summary>
	/// True when the point lies within two pixels of the box's edge on either side. For box
	/// (0,0,10,10), outer is (-2,-2,14,14) and inner is (2,2,6,6): (10,5) is in outer but not
	/// inner, so it is true, and (5,5) is in inner, so it is false.
	/// </summary>
	private static bool OnBorder(Point p, Rectangle box)
	{
		Rectangle outer = Rectangle.Inflate(box, 2, 2), inner = Rectangle.Inflate(box, -2, -2);
		return outer.Contains(p) && !inner.Contains(p);
	}

	[Fact]
	public void ModuleRegistersItsActionsAndDiagramFacilities()
	{
		ICreateElementAction createNote = ActionsAccess.ActionRegistry.GetAction("$create_note") as ICreateElementAction;
		Assert.Equal("Note", createNote.ElementMetaclass);
		Assert.IsType<NoteViewmap>(DiagramManagerAccess.Manager.Facilities.getViewmap("Note", "Class Diagram"));
		Assert.IsType<ObjectViewmap>(DiagramManagerAccess.Manager.Facilities.getViewmap("Object", "Use Case Diagram"));
		// Classes are the host's class diagrams', drawn through the object viewmap.
		Assert.IsType<ObjectViewmap>(DiagramManagerAccess.Manager.Facilities.getViewmap("Class", "Class Diagram"));
		// The class diagram's mapping does not carry over: a class on a use case diagram has no
		// viewmap.
		Assert.Null(DiagramManagerAccess.Manager.Facilities.getViewmap("Class", "Use Case Diagram"));
		Assert.Equal("TextArea", DiagramManagerAccess.Manager.Facilities.getInplaceEditor("TextArea").Type);
	}

	[Fact]
	public void DiagramIsBuiltFromTheModelAndDrawn()
	{
		// Four nodes are the note and three objects, and the two links are the note link and the
		// dependency.
		Assert.Equal("4 nodes, 2 links", Run("open"));
		Assert.IsType<NoteShape>(diagrams.Element("Remember").Shape);
		Assert.Equal(new Point(220, 40), Box("order1").Location);
		IDiagramLink dependency = (IDiagramLink)diagrams.Element("d1");
		Assert.True(OnBorder(dependency.LinkShape.SourcePoint, Box("order1")));
		Assert.True(OnBorder(dependency.LinkShape.DestinationPoint, Box("customer1")));
		using (Bitmap bitmap = diagrams.View.render())
		{
			Rectangle note = Box("Remember");
			// The pixel on the row at the note's Bottom, halfway across, must be the black
			// outline, and the one 20 pixels below it the white background.
			Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(note.X + note.Width / 2, note.Bottom).ToArgb());
			Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(note.X + 5, note.Bottom + 20).ToArgb());
		}
	}

	[Fact]
	public void NodeIsDraggedAndItsLinksFollow()
	{
		Run("open");
		Size size = Box("order1").Size;
		Run("move order1 30 100");
		// The move adds (30, 100) to (220, 40), giving (250, 140), and keeps the size.
		Assert.Equal(new Rectangle(new Point(250, 140), size), Box("order1"));
		IDiagramLink dependency = (IDiagramLink)diagrams.Element("d1");
		Assert.True(OnBorder(dependency.LinkShape.SourcePoint, Box("order1")));
	}

	[Fact]
	public void NodeIsResizedByItsHandleNoSmallerThanItsMinimum()
	{
		Run("open");
		Rectangle before = Box("customer1");
		Run("resize customer1 40 30");
		// The handle grows the box by (40, 30) and keeps its top-left corner in place.
		Assert.Equal(new Rectangle(before.Location, before.Size + new Size(40, 30)), Box("customer1"));
		// Shrinking by 500 would go below the minimum, so the size is held at the shape's minimum
		// size.
		Run("resize customer1 -500 -500");
		Assert.Equal(before.Location, Box("customer1").Location);
		Assert.Equal(((Elrevia.Together.OpenAPI3.Diagram.Shape.INodeShape)diagrams.Element("customer1").Shape).getMinimumSize(), Box("customer1").Size);
	}

	[Fact]
	public void LinkEndIsReroutedToAnotherNode()
	{
		Run("open");
		// The reply names the end that moved: the dependency's supplier end, now customer2.
		Assert.Equal("supplier customer2", Run("reroute d1 customer2"));
		IDiagramLink dependency = (IDiagramLink)diagrams.Element("d1");
		Assert.Same(diagrams.Element("customer2").Shape, dependency.LinkShape.DestinationShape);
		Assert.True(OnBorder(dependency.LinkShape.DestinationPoint, Box("customer2")));
	}

	/// <summary>The model's clipboard carries the drop: the element is cut and pasted below the package.</summary>
	[Fact]
	public void NodeDraggedOntoAPackageMovesIntoIt()
	{
		Run("show Package Shipping 420 260");
		Run("open");
		Assert.Equal("customer2 in Shipping", Run("drag customer2 Shipping"));
	}

	/// <summary>A class goes through the model's clipboard as an object does.</summary>
	[Fact]
	public void ClassDraggedOntoAPackageMovesIntoIt()
	{
		Run("show Class Kettle 20 260");
		Run("show Package Kitchen 420 260");
		Run("open");
		Assert.Equal("Kettle in Kitchen", Run("drag Kettle Kitchen"));
	}

	/// <summary>A note holds no elements: a node dropped onto it stays where it was in the model.</summary>
	[Fact]
	public void NodeDroppedOntoANoteStaysInItsPackage()
	{
		Run("open");
		// The drop onto a note leaves customer2 in Shop, the package it was shown in.
		Assert.Equal("customer2 in Shop", Run("drag customer2 Remember"));
	}

	/// <summary>An element cut in the model tree, pasted as a shortcut where the diagram was clicked.</summary>
	[Fact]
	public void ShortcutIsPastedOnTheDiagram()
	{
		Run("open");
		Run("click");
		// The bounds are read before pasting, so the expected spot is 40 pixels right of the old
		// diagram and level with its top.
		Rectangle all = diagrams.View.DiagramBounds;
		Assert.Equal("5 nodes, 2 links, 1 selected, zoom 1; 1 shortcut to customer2", Run("shortcut customer2"));
		IDiagramElement shortcut = diagrams.Diagram.DiagramSelection.getSelectedElement(0);
		Assert.Equal(new Point(all.Right + 40, all.Top), shortcut.Shape.DisplayBox.Location);
	}

	[Fact]
	public void NoteTextIsEditedInPlace()
	{
		Run("open");
		Assert.Equal("note text Ship by Friday", Run("edit Remember Ship by Friday"));
		// After the edit is committed, the in-place editor is closed, and the text is stored in
		// the note's $note_text property.
		Assert.False(diagrams.View.IsInplaceEditorShown);
		Assert.Equal("Ship by Friday", diagrams.Element("Remember").getProperty("$note_text"));
	}

	[Fact]
	public void CreateNoteActionAddsANoteWhereAsked()
	{
		Run("open");
		Run("click");
		Rectangle all = diagrams.View.DiagramBounds;
		Assert.StartsWith("5 nodes, 2 links, 1 selected", Run("action $create_note"));
		IDiagramElement note = diagrams.Diagram.DiagramSelection.getSelectedElement(0);
		Assert.Equal("Note", note.Metaclass);
		// The action places the new note at the same spot as a pasted shortcut: 40 right of the
		// earlier bounds, at their top.
		Assert.Equal(new Point(all.Right + 40, all.Top), note.Shape.DisplayBox.Location);
	}

	[Fact]
	public void ZoomActionsScaleTheView()
	{
		Run("open");
		Run("action $zoom_in");
		// One zoom in step goes from 1 to 1.25.
		Assert.Equal(1.25f, diagrams.View.ZoomFactor);
		Run("action $fit_in_window");
		Rectangle all = diagrams.View.DiagramBounds;
		Size client = diagrams.View.Control.ClientSize;
		// Fit in window scales the diagram so it fits the client area. With 20 more pixels in
		// either direction, at least one side would no longer fit, so the zoom is close to the
		// largest that fits.
		Assert.True(all.Width * diagrams.View.ZoomFactor <= client.Width && all.Height * diagrams.View.ZoomFactor <= client.Height);
		Assert.True((all.Width + 20) * diagrams.View.ZoomFactor > client.Width - 1 || (all.Height + 20) * diagrams.View.ZoomFactor > client.Height - 1);
	}

	[Fact]
	public void OptimizeSizesGivesBackThePreferredSize()
	{
		Run("open");
		Size preferred = Box("customer1").Size;
		Run("resize customer1 40 30");
		Run("click");
		Run("action $optimize_all_size");
		// The preferred size is read before the resize, and optimizing brings the node back to it.
		Assert.Equal(preferred, Box("customer1").Size);
	}

	[Fact]
	public void DeleteFromViewTakesOnlyShortcutsOffTheDiagram()
	{
		Run("show Object archive 420 260 shortcut");
		Run("open");
		Run("click order1");
		// order1 is a full element and not a shortcut, so the action declines it.
		Assert.Equal("not applicable", Run("action $delete_from_view"));
		Run("click archive");
		// The shortcut archive is taken off, leaving the four original nodes.
		Assert.StartsWith("4 nodes, 2 links", Run("action $delete_from_view"));
		Assert.Null(diagrams.Element("archive"));
	}

	/// <summary>A deleted element takes the links that start or end at it out of the model.</summary>
	[Fact]
	public void DeletedElementTakesItsLinks()
	{
		Run("open");
		Entity dependency = diagrams.Element("d1").ElementEntity;
		diagrams.Element("customer1").ElementEntity.delete();
		Assert.True(dependency.isDeleted());
	}

	[Fact]
	public void SelectAllSelectsEveryElementOfTheDiagram()
	{
		Run("open");
		Run("click");
		Assert.Equal(0, diagrams.Diagram.DiagramSelection.SelectedCount);
		Run("action $select_all");
		// Six is the four nodes plus the two links.
		Assert.Equal(6, diagrams.Diagram.DiagramSelection.SelectedCount);
	}

	[Fact]
	public void FullLayoutLeavesNoOverlaps()
	{
		Run("show Object order2 230 50");
		Run("show Object order3 240 60");
		Run("open");
		// order2 at (230, 50) starts overlapping order1 at (220, 40), so the layout has something
		// to resolve.
		Assert.True(Box("order1").IntersectsWith(Box("order2")));
		Run("click");
		Run("action $do_full_layout");
		Assert.StartsWith("no overlaps among 6 nodes", Run("overlaps"));
		IDiagramLink dependency = (IDiagramLink)diagrams.Element("d1");
		Assert.True(OnBorder(dependency.LinkShape.SourcePoint, Box("order1")));
	}

	[Fact]
	public void ObjectRowsAreStackedByTheGridBagLayout()
	{
		// The state and persistence are set on the reference before opening, so the object shape
		// builds the rows that show them.
		Reference order = host.DiagramCollection.FindReferenceForOrigin((Entity)host.Model.findChild(host.Project, "order1"));
		order.setPropertyValue("$state", "open");
		order.setPropertyValue("$persistence", "persistent");
		Run("open");
		Rectangle box = Box("order1");
		// Starting at the box's top, each visible row with height must begin at or below the
		// previous row's bottom and lie inside the object.
		int bottom = box.Top;
		int rows = 0;
		foreach (Elrevia.Together.OpenAPI3.Diagram.Shape.INodeShape row in ((ObjectShape)diagrams.Element("order1").Shape).Shapes)
		{
			if (!row.Visible || row.Size.Height == 0)
				continue;
			Rectangle r = row.DisplayBox;
			Assert.True(r.Top >= bottom, "rows overlap");
			Assert.True(box.Contains(r), "row outside the object");
			bottom = r.Bottom;
			rows++;
		}
		// Only three rows are visible and have height.
		Assert.Equal(3, rows);
	}

	[Fact]
	public void RoleLabelSitsBesideTheLinksEnd()
	{
		Reference dependency = host.DiagramCollection.FindReferenceForOrigin((Entity)host.Model.findChild(host.Project, "d1"));
		// The client role is set before opening, so the link's label shapes include one with this
		// text.
		dependency.setPropertyValue("@clientRole", "buyer");
		Run("open");
		IDiagramLink link = (IDiagramLink)diagrams.Element("d1");
		Rectangle label = Rectangle.Empty;
		foreach (Elrevia.Together.DiagramBasics.Shapes.Node.TextShape shape in ((Elrevia.Together.DiagramBasics.Shapes.Link.LinkShape)link.LinkShape).LabelShapes)
			if (shape.Text == "buyer")
				label = shape.DisplayBox;
		Assert.False(label.IsEmpty);
		Assert.False(label.IntersectsWith(Box("order1")));
		Point start = link.LinkShape.SourcePoint;
		// Inflating the label by its own width and height on each side must cover the link's
		// start, so the label lies within one label size of that end.
		Assert.True(Rectangle.Inflate(label, label.Width, label.Height).Contains(start), label + " far from " + start);
	}
}
