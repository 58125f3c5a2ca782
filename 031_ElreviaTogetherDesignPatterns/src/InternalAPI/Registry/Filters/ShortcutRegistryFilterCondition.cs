namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry.Filters
{
	/// <summary>
	/// Definition valid shortcut registry filter parameters.
	/// </summary>
	internal struct ShortcutRegistryFilterCondition
	{
		/// <summary>
		/// These are the condition keys understood by the shortcut registry filters.
		/// </summary>
		public const string VISIBLE	= "visible";
		public const string VALID	= "valid";
		public const string SUBROOT	= "subroot";

	} // end of struct SRegistryFilterCondition
} // end of namespace
