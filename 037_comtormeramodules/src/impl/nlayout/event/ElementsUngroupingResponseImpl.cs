/*
 * Response type that joins the grouping response base to ElementsUngroupingResponse and adds no
 * members.
 */
namespace com.tormera.modules.impl.nlayout.@event
{
	
	public class ElementsUngroupingResponseImpl:GroupingResponseImpl, com.tormera.modules.nlayout.@event.ElementsUngroupingResponse
	{
		public ElementsUngroupingResponseImpl():base()
		{
		}
	}
}
