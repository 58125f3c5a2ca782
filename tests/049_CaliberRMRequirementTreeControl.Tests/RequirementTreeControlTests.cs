/*
 * Loads a requirement tree control, hosted in a shown form, from a test server session and checks
 * the tree it builds by rendering its nodes as one line of text. Load takes the session's first
 * project and that project's first baseline along with a filter. A filter flattens the tree under
 * a heading node, and applying other settings or refreshing with an empty filter rebuilds it.
 * Selection and drag events are checked by setting the tree's selected node and raising its
 * item-drag handler, and FilterSettings is checked for its serialized round trip.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CaliberRM.RequirementTreeControl;
using Starbase.CaliberRM.Interop;
using Xunit;

public class RequirementTreeControlTests : IDisposable
{
	private readonly Session session = TestServer.Login();
	private readonly RequirementTreeControl control = new RequirementTreeControl();
	private readonly Form form = new Form();
	private readonly TreeView tree;

	public RequirementTreeControlTests()
	{
		form.Controls.Add(control);
		form.Show();
		// The inner TreeView is looked up by its control name among the control's direct children
		// only, and the tests drive it in place of user input.
		tree = (TreeView)control.Controls.Find("treeView", false)[0];
	}

	public void Dispose() { form.Close(); }

	private bool Load(FilterSettings filter)
	{
		Project shop = (Project)session.Projects[0];
		return control.LoadTree(session, shop, (Baseline)shop.Baselines[0], filter);
	}

	/// <summary>
	/// Each node prints as its text followed, if it has children, by those children in brackets,
	/// with siblings joined by ", ". For example, a project holding one type with one requirement
	/// reads Web Shop[Business Requirements[Sell online (BR1)]].
	/// </summary>
	private static string Shape(TreeNodeCollection nodes)
	{
		ArrayList parts = new ArrayList();
		foreach (TreeNode node in nodes)
			parts.Add(node.Text + (node.Nodes.Count > 0 ? "[" + Shape(node.Nodes) + "]" : ""));
		return string.Join(", ", (string[])parts.ToArray(typeof(string)));
	}

	[Fact]
	public void TreeShowsTheProjectItsTypesAndTheirNestedRequirements()
	{
		Assert.True(Load(new FilterSettings()));
		Assert.False(control.TreeIsFlat);
		Assert.Equal("Web Shop[Business Requirements[Sell online (BR1)], Functional Requirements[Customer login (FR2)[Password reset (FR3)], Shopping cart (FR4)]]", Shape(tree.Nodes));

		control.ShowSerialNumbers = false;
		control.ShowHierarchicalNumbers = true;
		// Changing the numbering options relabels the loaded tree without another Load: serial
		// numbers in parentheses give way to hierarchical numbers in front.
		Assert.Equal("Web Shop[Business Requirements[1.1 Sell online], Functional Requirements[2.1 Customer login[2.1.1 Password reset], 2.2 Shopping cart]]", Shape(tree.Nodes));
	}

	[Fact]
	public void FilterFlattensTheTreeToTheMatchingRequirements()
	{
		// Arguments go owner, status, priority, responsible group, responsible user, as the
		// round-trip test shows.
		Assert.True(Load(new FilterSettings("", "Approved", "High", "", "")));
		Assert.True(control.TreeIsFlat);
		Assert.Equal("Web Shop[Filtered requirements, Sell online (BR1), Customer login (FR2)]", Shape(tree.Nodes));

		control.ApplyNewFilterSettings(new FilterSettings("", "", "", "", "bob"));
		Assert.Equal("Web Shop[Filtered requirements, Customer login (FR2), Password reset (FR3), Shopping cart (FR4)]", Shape(tree.Nodes));
		control.ApplyNewFilterSettings(new FilterSettings("bob", "", "", "Testers", ""));
		// Owner bob together with group Testers matches nothing, leaving only the heading node.
		Assert.Equal("Web Shop[Filtered requirements]", Shape(tree.Nodes));

		control.RefreshTree(new FilterSettings());
		Assert.False(control.TreeIsFlat);
	}

	[Fact]
	public void SelectingAndDraggingNodesReportWhatTheyShow()
	{
		Load(new FilterSettings("alice", "", "", "", ""));
		ArrayList seen = new ArrayList();
		control.AfterSelectFilterSettingsNode += delegate(FilterSettings f) { seen.Add("filter " + f.OwnerFilter); };
		control.AfterSelectProjectNode += delegate(RequirementTreeNode n, Project p) { seen.Add("project " + p.Name); };
		control.AfterSelectRequirementNode += delegate(RequirementTreeNode n, Requirement r) { seen.Add("requirement " + r.Name + " " + r.Version); };
		control.AfterSelectRequirementTypeNode += delegate(RequirementTreeNode n, RequirementType t) { seen.Add("type " + t.Tag); };

		TreeNode root = tree.Nodes[0];
		// With the alice filter, the first child is the filter heading and the second is a
		// requirement; after the refresh, the root's second child is a requirement type.
		tree.SelectedNode = root.Nodes[0];
		tree.SelectedNode = root.Nodes[1];
		tree.SelectedNode = root;
		control.RefreshTree(new FilterSettings());
		tree.SelectedNode = tree.Nodes[0].Nodes[1];
		Assert.Equal(new object[] { "filter alice", "requirement Customer login 1.2", "project Web Shop", "type FR" }, seen.ToArray());

		RequirementTreeFilterInfo dragged = null;
		control.RequirementDrag += delegate(RequirementTreeNode n, RequirementTreeFilterInfo info, ItemDragEventArgs e) { dragged = info; };
		TreeNode cart = tree.Nodes[0].Nodes[1].Nodes[1];
		// OnItemDrag is protected, so it is invoked by reflection to raise ItemDrag for the
		// Shopping cart node without a mouse.
		tree.GetType().GetMethod("OnItemDrag", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.Invoke(tree, new object[] { new ItemDragEventArgs(MouseButtons.Left, cart) });
		Assert.Equal("Shopping cart", dragged.AssociatedRequirement.Name);

		// The node reported by the drag is the one removed, so the tree loses Shopping cart and
		// nothing else.
		control.RemoveRequirementTreeNode(dragged.RequirementTreeNode);
		Assert.Equal("Web Shop[Business Requirements[Sell online (BR1)], Functional Requirements[Customer login (FR2)[Password reset (FR3)]]]", Shape(tree.Nodes));
	}

	[Fact]
	public void FilterSettingsRoundTripAndUnreadableOnesAreRefused()
	{
		FilterSettings filter = new FilterSettings(new FilterSettings("alice", "Approved", "", "Developers", "").SerializeObjectData());
		Assert.Equal(new string[] { "alice", "Approved", "", "Developers", "" },
			new string[] { filter.OwnerFilter, filter.StatusFilter, filter.PriorityFilter, filter.ResponsibleGroupFilter, filter.ResponsibleUserFilter });
		Assert.True(filter.HasFilter);
		filter.Clear();
		Assert.False(filter.HasFilter);
		FilterSettings accented = new FilterSettings(new FilterSettings("Jos\u00e9", "", "", "D\u00e9veloppeurs", "").SerializeObjectData());
		Assert.Equal(new string[] { "Jos\u00e9", "D\u00e9veloppeurs" }, new string[] { accented.OwnerFilter, accented.ResponsibleGroupFilter });

		// Assert.Throws demands exactly System.Exception here, and the unreadable input is quoted
		// back in the message.
		string bad = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("alice\nApproved"));
		Exception e = Assert.Throws<Exception>(() => new FilterSettings(bad));
		Assert.Equal("The saved requirement filter could not be read: " + bad, e.Message);
	}
}
