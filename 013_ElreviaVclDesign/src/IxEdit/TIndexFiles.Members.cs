using System.IO;
using Elrevia.Vcl.DBTables;

namespace Elrevia.Vcl.Design.IxEdit
{
	/// <summary>
	/// The index files editor's work with its table: reading the table's indexes, finding the index files beside a
	/// dBASE table, and the list as the caller takes it. Its layout is the text form file TIndexFiles.dfm.
	/// </summary>
	public partial class TIndexFiles
	{
		/// <summary>Whether the table's index definitions can be read.</summary>
		internal bool UpdateIndexes()
		{
			try
			{
				table.IndexDefs.Update();
				return true;
			}
			catch (System.Exception)
			{
				return false;
			}
		}

		/// <summary>Lists the dBASE index files (.mdx, .ndx) in the table's folder; the placeholder when there are none.</summary>
		internal void FindFiles()
		{
			string dir = Unit.TableFileDir(table.DatabaseName);
			if (IsDBaseTable() && !string.IsNullOrEmpty(dir) && Directory.Exists(dir))
				foreach (string file in Directory.GetFiles(dir))
				{
					string ext = Path.GetExtension(file).ToUpperInvariant();
					if (ext == ".MDX" || ext == ".NDX") ListBox1.Items.Add(Path.GetFileName(file));
				}
			if (ListBox1.Items.Count == 0) AddNoItemsEntry();
			UpdateButtons();
		}

		/// <summary>The help system is not there: nothing to set up.</summary>
		internal void Do_Help_Setup() { }

		/// <summary>Takes the placeholder out, so that only real files go back to the table.</summary>
		internal void ApplyChanges() => RemoveNoItemsEntry();
	}
}
