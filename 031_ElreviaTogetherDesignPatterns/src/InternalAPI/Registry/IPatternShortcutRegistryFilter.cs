namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry
{
	/// <summary>
	/// This interface implements shorcut registry filter.
	/// </summary>
	internal interface IPatternShortcutRegistryFilter
	{
		/// <summary>
		/// Determine wheter objItem in filter.
		/// </summary>
		/// <param name="objItem">Shorcut object.</param>
		/// <returns>true if objItem can pass filter.</returns>
		/// <exception cref="System.ArgumentNullException">
		/// if objItem parameter is null.
		/// </exception>
		bool CanPass( IPatternShortcutItem objItem );
		
	} // end of interface IPatternShortcutRegistryFilter

} // end of namespace
