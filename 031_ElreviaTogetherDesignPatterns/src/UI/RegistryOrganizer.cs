using System;
using System.Windows.Forms;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry.Filters;

namespace Elrevia.Together.DesignPatterns.UI
{
	/// <summary>
	/// Organizes the shortcut registry: its tree of folders and patterns, and the registry's
	/// patterns (not removed) that no shortcut leads to yet; Add puts the pattern chosen in the
	/// list into the folder chosen in the tree (the root when none is). OK saves the shortcut
	/// registry.
	/// </summary>
	internal class RegistryOrganizer : Form
	{
		internal TreeView trvShortcuts = new TreeView();
		internal ListBox lbxPatterns = new ListBox();
		internal Button btnAdd = new Button(), btnOk = new Button();

		public RegistryOrganizer()
		{
			this.Text = DPResources.getString("$dlg_pattern_orginizer_title");
			trvShortcuts.Dock = DockStyle.Fill;
			lbxPatterns.Dock = DockStyle.Right;
			btnAdd.Text = DPResources.getString("$dlg_pattern_orginizer_add");
			btnAdd.Dock = DockStyle.Bottom;
			btnAdd.Click += new EventHandler(Add);
			btnOk.Text = DPResources.getString("$dlg_pattern_orginizer_ok");
			btnOk.DialogResult = DialogResult.OK;
			btnOk.Dock = DockStyle.Bottom;
			this.AcceptButton = btnOk;
			this.Controls.AddRange(new Control[] { trvShortcuts, lbxPatterns, btnAdd, btnOk });
			this.Closed += delegate { if (DialogResult == DialogResult.OK) PatternRegistryAccess.ShortcutRegistry.Save(); };
			Fill();
		}

		private void Fill()
		{
			trvShortcuts.Nodes.Clear();
			AddNodes(trvShortcuts.Nodes, PatternRegistryAccess.ShortcutRegistry.Root);
			trvShortcuts.ExpandAll();
			PatternRegistryFilter filter = new PatternRegistryFilter();
			filter.SetCondition("connect", false);
			filter.SetCondition("removed", false);
			IPatternRegistryItems items = PatternRegistryAccess.PatternRegistry.getFilteredItems(filter);
			lbxPatterns.Items.Clear();
			for (int i = 0; i < items.Count; i++)
				lbxPatterns.Items.Add(new RegistryItemText(items[i]));
		}

		private static void AddNodes(TreeNodeCollection nodes, IPatternShortcutItem objFolder)
		{
			for (int i = 0; i < objFolder.Count; i++)
			{
				TreeNode child = new PatternTreeNode(objFolder[i]);
				nodes.Add(child);
				AddNodes(child.Nodes, objFolder[i]);
			}
		}

		private void Add(object sender, EventArgs e)
		{
			RegistryItemText pattern = lbxPatterns.SelectedItem as RegistryItemText;
			IPatternShortcutItem folder = trvShortcuts.SelectedNode == null ? PatternRegistryAccess.ShortcutRegistry.Root : (IPatternShortcutItem)trvShortcuts.SelectedNode.Tag;
			if (pattern == null || folder.Type != PatternShortcutType.Folder)
				return;
			folder.Paste(folder.CreatePattern(pattern.Item.Name, pattern.Item.UPID), null);
			Fill();
		}

		/// <summary>
		/// A registry item as the list shows it: by its name.
		/// </summary>
		private class RegistryItemText
		{
			internal readonly IPatternRegistryItem Item;

			internal RegistryItemText(IPatternRegistryItem objItem) { Item = objItem; }

			public override string ToString() { return Item.Name; }
		}
	}
}
