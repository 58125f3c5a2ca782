namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry
{
	/// <summary>
	/// Represents node of shortcut registry view.
	/// </summary>
	internal interface ISRegistryViewNode
	{
		/// <summary>
		/// Gets view node item.
		/// </summary>
		IPatternShortcutItem Shortcut { get; }
		
		/// <summary>
		/// Gets patent node.
		/// </summary>
		ISRegistryViewNode Parent { get; }

		/// <summary>
		/// Gets count of child items.
		/// </summary>
		int Count { get; }
		
		/// <summary>
		/// Gets child item by index.
		/// </summary>
		/// <param name="nIndex">Child index.</param>
		/// <returns>IRegistryViewItem object.</returns>
		ISRegistryViewNode this[int nIndex] { get; }
	}
}
