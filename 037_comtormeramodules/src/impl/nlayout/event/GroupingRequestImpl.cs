/*
 * Holds the ids of the elements covered by a grouping request, together with a flag set at
 * construction. Only the ids can be read back.
 */
using com.ms.vjsharp.cor;

using com.tormera.modules.impl.nlayout.graph;
using com.tormera.modules.impl.nlayout.identification;
using com.tormera.modules.nlayout.@event;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;
 
namespace com.tormera.modules.impl.nlayout.@event
{
	
	[JavaInterfaces("1;com/tormera/modules/nlayout/event/GroupingRequest;")]
	public class GroupingRequestImpl:GroupingRequest
	{
		private GraphElementId[] groupIds;
		private bool state = true;
		
		public GroupingRequestImpl(GraphElementId[] ids, bool state)
		{
			groupIds = ids;
			this.state = state;
		}

		public virtual GraphElementId[] getGroupIds()
		{
			// Returns the constructor's array itself, so changes made through either reference
			// show up in both.
			return groupIds;
		}
	}
}
