/*
 * Fills a TreeView from one baseline's server requirement tree and turns its selections and drags
 * into typed events. LoadTree keeps the session, project, baseline and filter in fields that later
 * calls reuse; RefreshTree, ApplyNewFilterSettings and the numbering properties rebuild or relabel
 * from them. Each build clears the view and adds a root for the project. Under it go either one
 * node per requirement type, with requirements nested beneath, or a filter node followed by the
 * matching requirements side by side. Each node's tag holds the object it stands for, and the
 * selection handler picks the event by the tag's type.
 */
using System;
using System.Windows.Forms;
using Starbase.CaliberRM.Interop;

namespace CaliberRM.RequirementTreeControl
{
	/// <summary>
	/// Handler signatures for the control's events; the requirement events pass the server node
	/// together with what it shows.
	/// </summary>
	public delegate void StatusMessageEventHandler(string StatusMessage);
	public delegate void AfterSelectFilterSettingsNodeEventHandler(FilterSettings Filter);
	public delegate void AfterSelectProjectNodeEventHandler(RequirementTreeNode requirementTreeNode, Project project);
	public delegate void AfterSelectRequirementTypeNodeEventHandler(RequirementTreeNode requirementTreeNode, RequirementType requirementType);
	public delegate void AfterSelectRequirementNodeEventHandler(RequirementTreeNode requirementTreeNode, Requirement selectedRequirement);
	public delegate void RequirementDragEventHandler(RequirementTreeNode requirementTreeNode, RequirementTreeFilterInfo RequirementInfo, ItemDragEventArgs e);

	/// <summary>
	/// Shows one baseline of a server project as a tree: the project, its requirement types and
	/// their requirements as nested on the server. While a filter is set the tree is flat: the
	/// filter's node, then every requirement that matches it.
	/// </summary>
	public class RequirementTreeControl : UserControl
	{
		private TreeResources res = new TreeResources();
		private TreeView treeView;

		private Session session;
		private Project project;
		private Baseline baseline;
		private FilterSettings filter = new FilterSettings();

		private bool showSerialNumbers = true;
		private bool showHierarchicalNumbers = false;
		private bool treeIsFlat = false;
		/// <summary>
		/// Set by CancelCurrentTreeAction and checked before each requirement is added; BuildTree
		/// clears it on entry, so a cancel made before a load starts has no effect.
		/// </summary>
		private bool cancelRequested = false;

		public event StatusMessageEventHandler StatusMessage;
		public event AfterSelectFilterSettingsNodeEventHandler AfterSelectFilterSettingsNode;
		public event AfterSelectProjectNodeEventHandler AfterSelectProjectNode;
		public event AfterSelectRequirementTypeNodeEventHandler AfterSelectRequirementTypeNode;
		public event AfterSelectRequirementNodeEventHandler AfterSelectRequirementNode;
		public event RequirementDragEventHandler RequirementDrag;

		public RequirementTreeControl()
		{
			treeView = new TreeView();
			treeView.Name = "treeView";
			treeView.Dock = DockStyle.Fill;
			// Keeps the selected node highlighted when the tree loses focus.
			treeView.HideSelection = false;
			treeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);
			treeView.ItemDrag += new ItemDragEventHandler(treeView_ItemDrag);
			Controls.Add(treeView);
		}

		/// <summary>
		/// Shows the baseline's requirements under the given filter; false when the server could
		/// not give them.
		/// </summary>
		public bool LoadTree(Session CaliberSession, Project CaliberProject, Baseline CaliberBaseline, FilterSettings Filter)
		{
			session = CaliberSession;
			project = CaliberProject;
			baseline = CaliberBaseline;
			filter = Filter;
			return BuildTree();
		}

		/// <summary>
		/// Fetches the baseline's requirements from the server again and shows them under the
		/// given filter.
		/// </summary>
		public void RefreshTree(FilterSettings Filter)
		{
			filter = Filter;
			// With no session nothing has been loaded; the stored filter is replaced by the next
			// LoadTree anyway.
			if (session == null) return;
			// Emptying both manager caches before the rebuild is what sets this apart from
			// ApplyNewFilterSettings, which rebuilds from whatever the session holds.
			session.getManager("com.starbase.caliber.RequirementTree").Cache.clear();
			session.getManager("com.starbase.caliber.Requirement").Cache.clear();
			BuildTree();
		}

		/// <summary>
		/// Shows the requirements already fetched under a new filter.
		/// </summary>
		public void ApplyNewFilterSettings(FilterSettings Filter)
		{
			filter = Filter;
			if (session != null) BuildTree();
		}

		/// <summary>
		/// Stops a tree load that is under way; the nodes added so far stay.
		/// </summary>
		public void CancelCurrentTreeAction()
		{
			cancelRequested = true;
		}

		public void RemoveRequirementTreeNode(RequirementTreeNode requirementTreeNode)
		{
			// An unknown node is ignored; a found one is removed with all its children.
			TreeNode node = FindNode(treeView.Nodes, requirementTreeNode);
			if (node != null) node.Remove();
		}

		public bool TreeIsFlat { get { return treeIsFlat; } }

		public bool ShowSerialNumbers
		{
			get { return showSerialNumbers; }
			set { showSerialNumbers = value; RelabelNodes(treeView.Nodes); }
		}

		public bool ShowHierarchicalNumbers
		{
			get { return showHierarchicalNumbers; }
			set { showHierarchicalNumbers = value; RelabelNodes(treeView.Nodes); }
		}

		private bool BuildTree()
		{
			cancelRequested = false;
			bool loaded = true;
			// Errors are reported only through the StatusMessage event; the return value tells the
			// caller whether the build got through.
			OnStatusMessage(string.Format(res["STATUS_LOADINGTREE"], project.Name, baseline.Name));
			treeView.BeginUpdate();
			try
			{
				treeView.Nodes.Clear();
				RequirementTree tree = baseline.RequirementTree;
				TreeNode root = new TreeNode(project.Name);
				root.Tag = tree.Root;
				treeView.Nodes.Add(root);
				// treeIsFlat tells AddRequirements and callers which shape is showing.
				treeIsFlat = filter.HasFilter;
				if (treeIsFlat)
				{
					TreeNode filterNode = new TreeNode(res["LABEL_FILTERNODE"]);
					filterNode.Tag = filter;
					root.Nodes.Add(filterNode);
					// The requirement types get no nodes here; their requirements go straight
					// under the root, after the filter node.
					foreach (RequirementTreeNode typeNode in tree.Root.Children)
						AddRequirements(root.Nodes, typeNode.Children);
				}
				else
				{
					foreach (RequirementTreeNode typeNode in tree.Root.Children)
					{
						TreeNode node = new TreeNode(typeNode.Name);
						node.Tag = typeNode;
						root.Nodes.Add(node);
						AddRequirements(node.Nodes, typeNode.Children);
					}
				}
				root.Expand();
			}
			catch (Exception e)
			{
				OnStatusMessage(string.Format(res["ERROR_LOADINGTREE"], e.Message));
				loaded = false;
			}
			// EndUpdate runs after a failure too, since the catch takes every exception; a
			// cancelled build still counts as loaded and reports ready with the nodes it got.
			treeView.EndUpdate();
			if (loaded) OnStatusMessage(res["STATUS_READY"]);
			return loaded;
		}

		/// <summary>
		/// Adds the requirements below the given server nodes: nested when no filter is set, else
		/// only those that match it, all side by side.
		/// </summary>
		private void AddRequirements(TreeNodeCollection nodes, Collection children)
		{
			// In the flat shape a requirement that does not match still has its children searched,
			// and matches go into the same collection, so a match three levels deep sits next to a
			// top-level one.
			foreach (RequirementTreeNode child in children)
			{
				// Checked per child, so after a cancel each level of the recursion returns at its
				// next step.
				if (cancelRequested) return;
				Requirement requirement = (Requirement)session.get(child.AssociatedObjectID);
				RequirementTreeFilterInfo info = new RequirementTreeFilterInfo(child, requirement);
				TreeNodeCollection below = nodes;
				if (!treeIsFlat || info.Matches(filter))
				{
					TreeNode node = new TreeNode(Label(info));
					node.Tag = info;
					nodes.Add(node);
					if (!treeIsFlat) below = node.Nodes;
				}
				AddRequirements(below, child.Children);
			}
		}

		/// <summary>
		/// With both numbers on, a requirement named Login at hierarchy number 1.2 with serial
		/// number 17 reads 1.2 Login (17); with the defaults it reads Login (17).
		/// </summary>
		private string Label(RequirementTreeFilterInfo info)
		{
			string label = info.AssociatedRequirement.Name;
			if (showHierarchicalNumbers) label = info.RequirementTreeNode.HierarchyNumber + " " + label;
			if (showSerialNumbers) label += " (" + info.RequirementTreeNode.SerialNumber + ")";
			return label;
		}

		/// <summary>
		/// Only requirement nodes are relabelled; the project, type and filter nodes keep their
		/// text, and no server call is made.
		/// </summary>
		private void RelabelNodes(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Tag is RequirementTreeFilterInfo) node.Text = Label((RequirementTreeFilterInfo)node.Tag);
				RelabelNodes(node.Nodes);
			}
		}

		/// <summary>
		/// Depth-first: a node is checked before its children, and the first match wins.
		/// </summary>
		private TreeNode FindNode(TreeNodeCollection nodes, RequirementTreeNode requirementTreeNode)
		{
			foreach (TreeNode node in nodes)
			{
				RequirementTreeFilterInfo info = node.Tag as RequirementTreeFilterInfo;
				if (info != null && info.RequirementTreeNode == requirementTreeNode) return node;
				TreeNode found = FindNode(node.Nodes, requirementTreeNode);
				if (found != null) return found;
			}
			return null;
		}

		private void OnStatusMessage(string message)
		{
			if (StatusMessage != null) StatusMessage(message);
		}

		/// <summary>
		/// The order of the tests matters: a server node with a requirement type is a type node,
		/// and any other server node can only be the root, tagged with tree.Root. The root raises
		/// the project event with the stored project.
		/// </summary>
		private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			object tag = e.Node.Tag;
			if (tag is FilterSettings)
			{
				if (AfterSelectFilterSettingsNode != null) AfterSelectFilterSettingsNode((FilterSettings)tag);
			}
			else if (tag is RequirementTreeFilterInfo)
			{
				RequirementTreeFilterInfo info = (RequirementTreeFilterInfo)tag;
				if (AfterSelectRequirementNode != null) AfterSelectRequirementNode(info.RequirementTreeNode, info.AssociatedRequirement);
			}
			else if (tag is RequirementTreeNode && ((RequirementTreeNode)tag).RequirementType != null)
			{
				if (AfterSelectRequirementTypeNode != null) AfterSelectRequirementTypeNode((RequirementTreeNode)tag, ((RequirementTreeNode)tag).RequirementType);
			}
			else if (tag is RequirementTreeNode)
			{
				if (AfterSelectProjectNode != null) AfterSelectProjectNode((RequirementTreeNode)tag, project);
			}
		}

		/// <summary>
		/// Only requirement nodes raise RequirementDrag; dragging the root, a type or the filter
		/// node does nothing.
		/// </summary>
		private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			RequirementTreeFilterInfo info = ((TreeNode)e.Item).Tag as RequirementTreeFilterInfo;
			if (info != null && RequirementDrag != null) RequirementDrag(info.RequirementTreeNode, info, e);
		}
	}
}
