namespace com.tormera.modules.nlayout.@event
{
	
	using com.tormera.modules.nlayout.identification;
	
	/// <summary>Request with basing info for grouping/ungrouping of edges in Graph </summary>
	public interface GroupingRequest
	{
		/// <summary>
		/// GROUPED_STATE is true and UNGROUPED_STATE is false.
		/// </summary>
		const bool GROUPED_STATE = true;
		const bool UNGROUPED_STATE = false;
		
		GraphElementId[] getGroupIds();
	}
}
