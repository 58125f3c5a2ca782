using System;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

namespace Elrevia.Together.DesignPatterns.UI {
	using System.Windows.Forms;

	/// <summary>
	/// Encapsulates the pattern shortcut elements and display its in a treeView.
	/// </summary>
	public class ShortcutNode : System.Windows.Forms.TreeNode {
		private bool isValid = false;
		
		/// <summary>
		/// Only the id is kept in Tag, and the item is looked up again on each use, so the node
		/// always reflects the registry's current state.
		/// </summary>
		public ShortcutNode(int shortcutId) {
			IPatternShortcutItem item = PatternRegistryAccess.ShortcutRegistry.Find(shortcutId);
			if (item != null) {
				isValid = true;
				this.Tag = shortcutId;	// set the shortcut id as value for the Tag property
			}

			// For an unknown id the node stays empty and Tag stays null, so ShortcutId would throw
			// if read on such a node.
			if (!isValid) {
				return;
			}		
			SetTreeNodeProperties();
		}

		protected int ShortcutId {
			get {
				return (int)Tag;		// cast the Tag back to integer
			}
		}
		
		// return the item corresponding to the tree node (it's to be used to update tree nodes and context menus)
		internal IPatternShortcutItem GetShortcutItem() {
			return PatternRegistryAccess.ShortcutRegistry.Find(ShortcutId);	// call the registry
		}

		public void SetTreeNodeProperties() {
			IPatternShortcutItem item = GetShortcutItem();
			// Folders get image 0; every other shortcut type gets image 4, and the selected image
			// is kept the same as the normal one.
			bool visible = item.Visible;

			// ICON Image
			switch (item.Type)
			{
				case PatternShortcutType.Folder :
					ImageIndex = 0;
					break;
				default: 
					ImageIndex = 4;
					break;
			}
			
			SelectedImageIndex = ImageIndex;
			Text = item.Name;
		}
	}
}
