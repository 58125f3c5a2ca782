namespace com.tormera.modules.nlayout.@event
{
	/// <summary>Response on a <code>GroupingRequest</code> that grouped elements.</summary>
	public interface ElementsGroupingResponse : GroupingResponse
	{
	}
}
