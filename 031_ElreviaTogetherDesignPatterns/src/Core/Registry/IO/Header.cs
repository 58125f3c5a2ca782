namespace Elrevia.Together.DesignPatterns.Core.Registry.IO
{
	/// <summary>
	/// Take the item's header.
	/// </summary>
	internal interface Header
	{
		/// <summary>
		/// Try to load the file.
		/// </summary>
		/// <param name="sFileName">
		/// .PATT file name.
		/// </param>
		/// <returns>
		/// true if load is successful.
		/// Otherwise false.
		/// </returns>
		bool Load(string sFileName);

		/// <summary>
		/// Get the property.
		/// </summary>
		/// <param name="sName">
		/// Property name.
		/// </param>
		/// <returns>
		/// Property, or null if no such property.
		/// </returns>
		string GetProperty(string sName);

	}
}
