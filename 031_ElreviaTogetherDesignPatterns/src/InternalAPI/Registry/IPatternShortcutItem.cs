using System;

namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry
{
	/// <summary>
	/// Represents type of shortcut item.
	/// </summary>
	public enum PatternShortcutType
	{
		/// <summary>
		/// Shortcut item.
		/// </summary>
		Shortcut = 0,
		/// <summary>
		/// Folder item.
		/// </summary>
		Folder,
		/// <summary>
		/// A shortcut to a pattern, under the names the views and dialogs use.
		/// </summary>
		Pattern = Shortcut,
		PATTERN = Shortcut,
		PatternTemplet = Shortcut
	} //	End of enum ShortcutItemType

	/// <summary>
	/// Item types the registry views show besides the shortcut types; no registry file holds a
	/// separator, so no item has that type.
	/// </summary>
	internal class PatternShortcutItemTypes
	{
		internal const PatternShortcutType EnumSeparator = (PatternShortcutType)2;
	}



	/// <summary>
	/// Represents niraml shortcut item.
	/// </summary>
	internal interface IPatternShortcutItem
	{
		#region		Properties
		/// <summary>
		/// Shortcut identifier.
		/// </summary>
		int Id { get; }
		
		/// <summary>
		/// Shortcut name.
		/// </summary>
		string Name { get; set; }
		
		/// <summary>
		/// Sets or gets shortcut type.
		/// </summary>
		PatternShortcutType Type { get; set; }
		
		/// <summary>
		/// Sets or gets registry item linked to shortcut.
		/// </summary>
		IPatternRegistryItem RegistryItem { get; set; }
		
		/// <summary>
		/// Sets or gets if the shortcut item will be visible
		/// in new registry view.
		/// </summary>
		bool Visible { get; set; }

		/// <summary>
		/// Determines wheter item link to a valid registry item.
		/// </summary>
		bool IsValid { get; }

		/// <summary>
		/// Gets parent item.
		/// </summary>
		IPatternShortcutItem Parent { get; }
		
		/// <summary>
		/// Items count.
		/// </summary>
		int Count { get; }
		
		/// <summary>
		/// Gets item by it's index.
		/// </summary>
		/// <param name="nIndex">Item index.</param>
		/// <returns>IShorcutItem object.</returns>
		IPatternShortcutItem this[int nIndex] { get; }
		#endregion	//	End of Properties
		
		
		#region		Methods
		/// <summary>
		/// Finds child item with
		/// specified ID.
		/// </summary>
		/// <param name="nId">Shortcut ID.</param>
		/// <returns>Child IShortcutItem object.</returns>
		IPatternShortcutItem Find(int nId);

		/// <summary>
		/// Finds shortcut item with specified ID.
		/// </summary>
		/// <param name="nId">Shortcut ID.</param>
		/// <returns>Child IShortcutItem object.</returns>
		IPatternShortcutItem FindAll(int nId);

		/// <summary>
		/// Find shortcut with specified file UPID.
		/// </summary>
		/// <param name="upid">UPID of registry item.</param>
		IPatternShortcutItem FindAll(String upid);

		/// <summary>
		/// Creates child folder item.
		/// </summary>
		/// <param name="sName">Folder name.</param>
		/// <returns>Shortcut object.</returns>
		IPatternShortcutItem CreateFolder(string sName);

		/// <summary>
		/// Creates child shortcut item.
		/// </summary>
		/// <param name="sName">Shorcut name.</param>
		/// <param name="sUPID">UPID of the registry item attached to new shortcut item.</param>
		/// <returns>Shortcut object.</returns>
		IPatternShortcutItem CreatePattern( string sName, string sUPID);

		/// <summary>
		/// Creates a copy of the shortcut item.
		/// </summary>
		IPatternShortcutItem Copy();
		
		/// <summary>
		/// Moves this element from its parent to a virtual clipboard.
		/// </summary>
		/// <remarks>
		/// Use the Paste() to insert this element to another node.
		/// </remarks>
		/// <returns>
		/// Itself.
		/// </returns>
		IPatternShortcutItem Cut();

		/// <summary>
		/// Determines if objNode could be pasted near to this shortcut.
		/// </summary>
		/// <param name="objNode">
		/// To-be-pasted shortcut.
		/// </param>
		/// <returns>
		/// true if it could be pasted.
		/// </returns>
		bool CanPaste(IPatternShortcutItem objNode);
		
		/// <summary>
		/// Inserts the <code>objNode</code> item after the <code>objAnchor</code>.
		/// </summary>
		/// <param name="objNode">
		/// Shortcut the be pasted.
		/// </param>
		/// <param name="objAnchor">
		/// Node to which the be-pasted shortcut will be put after.
		/// </param>
		/// <remarks>
		/// Use this with Copy() and Cut() methods:
		/// </remarks>
		/// <code>
		/// target.Paste( source.Copy(), target.First );
		/// // or
		/// source.Cut().Paste( source.Parent.Second, source.Parent.First );
		/// </code>
		void Paste(IPatternShortcutItem objNode, IPatternShortcutItem objAnchor);
		
		/// <summary>
		/// Deletes shortcut item.
		/// </summary>
		void Delete();

		/// <summary>
		/// Sort items.
		/// </summary>
		void Sort();
		#endregion	//	End of Methods
	} // end of interface IPatternShortcutItem
} // end of namespace
