namespace com.tormera.modules.nlayout.@event
{
	/// <summary>Response on a <code>GroupingRequest</code> that ungrouped elements.</summary>
	public interface ElementsUngroupingResponse : GroupingResponse
	{
	}
}
