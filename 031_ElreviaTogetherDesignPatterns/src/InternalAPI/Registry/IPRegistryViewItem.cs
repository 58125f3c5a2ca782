namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry
{
	/// <summary>
	/// Summary description for IPRegistryViewItem.
	/// </summary>
	internal interface IPRegistryViewItem
	{
		/// <summary>
		/// This is the registry item shown by one row of the view.
		/// </summary>
		IPatternRegistryItem RegistryItem { get; }
	
	}
}
