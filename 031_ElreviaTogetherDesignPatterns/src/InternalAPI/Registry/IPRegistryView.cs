namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry
{
	/// <summary>
	/// Summary description for IPRegistryView.
	/// </summary>
	internal interface IPRegistryView
	{
		/// <summary>
		/// Setting the filter presumably needs a Refresh before Count and the indexer reflect it.
		/// </summary>
		IPatternRegistryFilter Filter { get; set; }
		
		int Count { get; }
		
		IPRegistryViewItem this[int nIndex] { get; }
		
		void Refresh();
	}
}
