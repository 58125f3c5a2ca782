namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry
{
	/// <summary>
	/// This delegate provide event about
	/// view modification.
	/// </summary>
	internal delegate void SRegistryViewEventHandler(
		ISRegistryView objSender,
		ISRegistryViewNode objNode );

	/// <summary>
	/// Represents shotcuts registry view interface.
	/// </summary>
	internal interface ISRegistryView
	{
		/// <summary>
		/// Fire when new node must be added to the view.
		/// </summary>
		event SRegistryViewEventHandler OnAddNode;
		
		/// <summary>
		/// Fire when some node must be removed from the vieew.
		/// </summary>
		event SRegistryViewEventHandler OnRemoveNode;

		/// <summary>
		/// Get root node of the view.
		/// </summary>
		ISRegistryViewNode Root { get; }

		/// <summary>
		/// Gets or sets views filter object.
		/// </summary>
		IPatternShortcutRegistryFilter Filter { get; set; }
		
		/// <summary>
		/// Refreshes the view.
		/// </summary>
		void Refresh();
	}
}
