namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry
{
	/// <summary>
	/// Summary description for IPatternRegistry.
	/// DesignPatterns internal API.
	/// </summary>
	internal interface IPatternRegistry
	{
		/// <summary>
		/// Gets all templates stored in the solution directory.
		/// </summary>
		IPatternRegistryItems Items { get; }

		/// <summary>
		/// Gets all templates from RegistryIndex.patt which
		/// correspond to objFilter parameters.
		/// </summary>
		/// <param name="objFilter">RegistryItem filter objects.</param>
		/// <returns>templates collection</returns>
		IPatternRegistryItems getFilteredItems(IPatternRegistryFilter objFilter);

		/// <summary>
		/// Finds RegistryItem with specified Id.
		/// </summary>
		/// <param name="sUPID">
		/// Search template UPID.
		/// </param>
		/// <returns>null will be returned if no template was found.</returns>
		/// <exception cref="System.ArgumentNullException">
		/// if sUPID parameter is null.
		/// </exception>
		IPatternRegistryItem FindItem(string sUPID);

		/// <summary>
		/// Set if exist a handler for the model element.
		/// </summary>
		/// <param name="sUPID">
		/// Element stereotype string
		/// </param>
		/// <returns>true if the handler exist</returns>
		/// <exception cref="System.ArgumentNullException">
		/// if sUPID parameter is 0.
		/// </exception>
		bool HasHandlers(string sUPID);

		/// <summary>
		/// Find all handers for the model element.
		/// </summary>
		/// <param name="sUPID">
		/// Element stereotype string
		/// </param>
		/// <returns>array string of handlers</returns>
		/// <exception cref="System.ArgumentNullException">
		/// if sUPID parameter is 0.
		/// </exception>
		IPatternRegistryItem[] FindHandlers(string sUPID);

		/// <summary>
		/// Determines wheter registry contains template with specified ID.
		/// </summary>
		/// <param name="sUPID">
		/// Search template UPID.
		/// </param>
		/// <returns>true if template was found.</returns>
		bool HasItem(string sUPID);
		
		/// <summary>
		/// Synchronizes the registry with the repository.
		/// </summary>
		void Synchronize();

		/// <summary>
		/// Save modifications in the registry.
		/// </summary>
		/// <returns>true if modifiactions were saved</returns>
		bool Save();

		/// <summary>
		/// Creates new reegistry view.
		/// </summary>
		/// <param name="objFilter">View filter object.</param>
		/// <returns>Registry view.</returns>
		IPRegistryView CreateView( IPatternRegistryFilter objFilter );
	} // end of interface IPatternRegistry
} // end of namespace
