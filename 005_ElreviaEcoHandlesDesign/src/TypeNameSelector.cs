/*
 * Shows a modal, sorted list of the names of a type system's classes and data types whose
 * classifier kind is among those asked for, with the current name preselected. Select builds and
 * shows the dialog, and on OK copies the picked name into a static field that SelectedTypeName
 * reads, so the result outlives the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Handles.Design
{
	/// <summary>
	/// Picks a type's name from a type system: its classes and data types of the kinds asked for.
	/// </summary>
	public class TypeNameSelector : Form
	{
		/// <summary>
		/// Shared by every call and overwritten only on OK with a selection, so a Cancel leaves the
		/// earlier pick in place.
		/// </summary>
		static string selectedTypeName;
		readonly ListBox names = new ListBox { Dock = DockStyle.Fill, Sorted = true };
		readonly Button ok = new Button { Text = HandlesDesignResources.GetString("sOK"), DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
		readonly Button cancel = new Button { Text = HandlesDesignResources.GetString("sCancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };

		TypeNameSelector(string current, IEcoTypeSystem typeSystem, ClassifierType[] kinds)
		{
			Text = HandlesDesignResources.GetString("sSelectType");
			Size = new Size(300, 360);
			Controls.AddRange(new Control[] { names, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			foreach (IClassifierCollection classifiers in new[] { typeSystem.AllClasses, typeSystem.AllDatatypes })
				for (int i = 0; i < classifiers.Count; i++)
					if (Array.IndexOf(kinds, classifiers[i].ClassifierType) >= 0)
						names.Items.Add(classifiers[i].Name);
			// A name that is not in the list selects nothing.
			names.SelectedItem = current;
		}

		/// <summary>The name picked by the last Select that was answered with OK.</summary>
		public static string SelectedTypeName
		{
			get { return selectedTypeName; }
		}

		internal static DialogResult Select(string current, IEcoTypeSystem typeSystem, ClassifierType[] kinds, ECOIDEOptions options)
		{
			using (TypeNameSelector selector = new TypeNameSelector(current, typeSystem, kinds))
			{
				DialogResult result = selector.ShowDialog();
				// OK with nothing selected still returns OK but keeps the old name.
				if (result == DialogResult.OK && selector.names.SelectedItem != null)
					selectedTypeName = (string)selector.names.SelectedItem;
				return result;
			}
		}
	}
}
