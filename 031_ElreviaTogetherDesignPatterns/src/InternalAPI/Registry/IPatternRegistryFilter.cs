namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry
{
	/// <summary>
	/// Summary description for IPatternRegistryFilter.
	/// </summary>
	internal interface IPatternRegistryFilter
	{
		/// <summary>
		/// Determine wheter objItem in filter.
		/// </summary>
		/// <param name="objItem">RegistryItem object.</param>
		/// <returns>true if objItem can pass filter.</returns>
		/// <exception cref="System.ArgumentNullException">
		/// if objItem parameter is null.
		/// </exception>
		bool CanPass(
			IPatternRegistryItem objItem );
		
	} // IPatternRegistryFilter

} // namespace
