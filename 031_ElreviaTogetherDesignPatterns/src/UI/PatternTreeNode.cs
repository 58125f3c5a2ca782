namespace Elrevia.Together.DesignPatterns.UI
{
	using System;
	using System.Windows.Forms;
	using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

	/// <summary>
	/// This class extends the TreeNode class
	/// Do not use this class in your extensions.
	/// </summary>
	internal class PatternTreeNode : TreeNode
	{
		private IPatternShortcutItem origItem;

		public PatternTreeNode(IPatternShortcutItem objItem)
		{
			this.Text = objItem.Name;
			this.Tag = objItem;
			this.origItem = objItem;
			this.UpdateSettings();
		}

		/// <summary>
		/// Call again after expanding or collapsing, since the folder icon is not updated on its
		/// own.
		/// </summary>
		public void UpdateSettings()
		{
			// Patterns always get their own icon, whatever the expanded state.
			if (this.origItem.Type == PatternShortcutType.Pattern)
				this.ImageIndex = 4;
			else if (this.IsExpanded)
				this.ImageIndex = 1;
			else
				this.ImageIndex = 0;

			// Copies the chosen index so a selected node keeps the same icon rather than switching
			// to the tree's default selected image.
			this.SelectedImageIndex = this.ImageIndex;
		}

	}
}
