namespace com.tormera.modules.nlayout.@event
{
	
	
	using com.tormera.modules.nlayout.graph.info;
	
	/// <summary> Response from inner layout mode</summary>
	/// <see cref="com.tormera.modules.nlayout.event.InnerLayoutRequest"> </see>
	public interface InnerLayoutResponse
	{
		/// <summary> Returns the ids and coordinates of all the updated elements.</summary>
		/// <returns> <code>Store</code> containing the updated elements with all the info.
		///         If <see cref="VertexInfo"> </see>
		///         is not marked as updated then vertex's location was not changed.
		///         If <see cref="EdgeInfo"> </see>
		///         is not marked as updated then edge's location and body were not changed.
		/// </returns>
		InfoStore getInfoStore();

		/// <summary>Sets the updated elements info with all the info needed.</summary>
		/// <param name="updatedElements">Elements info.
		/// </param>
		void setInfoStore(InfoStore updatedElements);

		/// <summary>Returns area occupied by the updated elements to perform autoscroll.</summary>
		/// <returns> Rectangle covering all the updated elements.
		/// </returns>
		java.awt.Rectangle getOccupiedAreaSize();

		/// <summary>Sets rectangle covering all the updated elements to perform autoscroll.</summary>
		/// <param name="area">Rectangle covering all the updated elements.
		/// </param>
		void setOccupiedAreaSize(java.awt.Rectangle area);
	}
}
