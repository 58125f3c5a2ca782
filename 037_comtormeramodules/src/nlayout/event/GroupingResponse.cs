namespace com.tormera.modules.nlayout.@event
{
	
	using com.tormera.modules.nlayout.identification;
	
	/// <summary>Response on <code>GroupingRequest</code> containing info about successful grouping or not </summary>
	public interface GroupingResponse
	{
		/// <summary>
		/// Carries back the group ids together with a success flag.
		/// </summary>
		void setGroupIds(GraphElementId[] ids);
		GraphElementId[] getGroupIds();

		void setResult(bool result);
		bool getResult();
	}
}
