/*
 * Builds a list dialog at construction. It has one detail column per resource key and one row per
 * registry item the filter returns, and a Close button that is also the form's cancel button.
 */
using System.Windows.Forms;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry.Filters;

namespace Elrevia.Together.DesignPatterns.UI
{
	/// <summary>
	/// Shows the patterns of the registry (those whose file is there), one row each: name, UPID, type
	/// and file.
	/// </summary>
	internal class PatternRegistryDialog : Form
	{
		internal ListView lvwPatterns = new ListView();

		public PatternRegistryDialog()
		{
			this.Text = DPResources.getString("$dlg_pattern_registry_title");
			lvwPatterns.View = View.Details;
			lvwPatterns.Dock = DockStyle.Fill;
			foreach (string sColumn in new string[] { "$dlg_pattern_registry_name", "$dlg_pattern_registry_upid", "$dlg_pattern_registry_type", "$dlg_pattern_registry_path" })
				lvwPatterns.Columns.Add(DPResources.getString(sColumn), 150);
			PatternRegistryFilter filter = new PatternRegistryFilter();
			// The filter asks for items whose removed condition is false.
			filter.SetCondition("removed", false);
			IPatternRegistryItems items = PatternRegistryAccess.PatternRegistry.getFilteredItems(filter);
			for (int i = 0; i < items.Count; i++)
				lvwPatterns.Items.Add(new ListViewItem(new string[] { items[i].Name, items[i].UPID, items[i].Type.ToString(), items[i].Path }));
			Button btnClose = new Button();
			btnClose.Text = DPResources.getString("$dlg_pattern_registry_close");
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Dock = DockStyle.Bottom;
			// As CancelButton, it also closes the form with Cancel when Escape is pressed.
			this.CancelButton = btnClose;
			// Adding the Fill list before the Bottom button lets the button dock in its strip
			// first, and the list fills what remains.
			this.Controls.Add(lvwPatterns);
			this.Controls.Add(btnClose);
		}
	}
}
