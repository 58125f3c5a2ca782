namespace Elrevia.Together.DesignPatterns.UI
{
	/// <summary>
	/// Summary description for MenuCommands.
	/// </summary>
	internal enum MenuCommands
	{
		/// <summary>
		/// These numbers start at 1 and serve as menu command identifiers, so keep them stable.
		/// </summary>
		AddSubfolder = 1,
		AddPattern = 2,
		CutItem = 3,
		CopyItem = 4,
		PasteItem = 5,
		DeleteItem = 6,
		SortItem	= 7,
		AssignPattern = 8
	}
}
