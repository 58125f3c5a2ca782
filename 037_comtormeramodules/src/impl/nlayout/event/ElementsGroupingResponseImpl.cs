/*
 * Response type that joins the grouping response base to ElementsGroupingResponse and adds no
 * members.
 */
namespace com.tormera.modules.impl.nlayout.@event
{
	
	public class ElementsGroupingResponseImpl:GroupingResponseImpl, com.tormera.modules.nlayout.@event.ElementsGroupingResponse
	{
		public ElementsGroupingResponseImpl():base()
		{
		}
	}
}
