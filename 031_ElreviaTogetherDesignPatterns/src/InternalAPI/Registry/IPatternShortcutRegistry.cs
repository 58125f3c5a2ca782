namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry
{
	/// <summary>
	/// Represents shortcut registry.
	/// </summary>
	internal interface IPatternShortcutRegistry
	{
		/// <summary>
		/// Gets registry root shortcut.
		/// </summary>
		IPatternShortcutItem Root{ get; }


		/// <summary>
		/// Save modification in registry.
		/// </summary>
		/// <returns>true if modifications were saved.</returns>
		bool Save();

		/// <summary>
		/// Creates new registry view.
		/// </summary>
		/// <param name="objFilter">View filter object.</param>
		/// <returns>Registry view.</returns>
		ISRegistryView CreateView( IPatternShortcutRegistryFilter objFilter );

		/// <summary>
		/// Removed specified registry view.
		/// </summary>
		/// <param name="objView">Registry view object.</param>
		void RemoveView( ISRegistryView objView );
	
		/// <summary>
		/// Finds shortcut item with specified ID.
		/// </summary>
		/// <param name="nId">
		/// Shortcut ID.
		/// </param>
		/// <returns>
		/// IShortcutItem object.
		/// Null if node wasn't found.
		/// </returns>
		IPatternShortcutItem Find(int nId);

		/// <summary>
		/// Finds shortcut item with specified UPID.
		/// </summary>
		/// <param name="upid">
		/// UPID of registry item.
		/// </param>
		/// <returns>
		/// IShortcutItem object.
		/// Null if node wasn't found.
		/// </returns>
		IPatternShortcutItem Find(string upid);

		/// <summary>
		/// Clear shortcut registry.
		/// </summary>
		void Clear();
	}
}
