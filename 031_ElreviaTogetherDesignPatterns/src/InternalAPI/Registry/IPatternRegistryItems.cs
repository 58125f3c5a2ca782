namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry
{
	/// <summary>
	/// Represents readonly RegistryItem collection.
	/// </summary>
	internal interface IPatternRegistryItems
	{
		/// <summary>
		/// The count of RegistryItems in the collection.
		/// </summary>
		int Count { get; }
			
		/// <summary>
		/// Gets RegistryItem objecct by index.
		/// </summary>
		/// <param name="nIndex">RegistryItem index.</param>
		/// <returns>
		/// IRegistrySymbol object.
		/// </returns>
		IPatternRegistryItem this [int nIndex] { get; }

		/// <summary>
		/// Gets LanguageFilter object assigned to collection.
		/// </summary>
		IPatternRegistryFilter Filter { get; }

	} // end of interface IPatternRegistryItems

} // end of namespace
