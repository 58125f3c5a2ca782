/*
 * Abstract base for a grouping response that holds the group ids and a success flag through plain
 * setters and getters. An instance can only come from a concrete subclass.
 */
using com.ms.vjsharp.lang;
using com.ms.vjsharp.cor;

using com.tormera.modules.impl.nlayout.graph;
using com.tormera.modules.nlayout.@event;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;
using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;

namespace com.tormera.modules.impl.nlayout.@event
{
	
	[JavaInterfaces("1;com/tormera/modules/nlayout/event/GroupingResponse;")]
	public abstract class GroupingResponseImpl:GroupingResponse
	{
		
		private GraphElementId[] groupIds;
		/// <summary>
		/// Stays false until setResult is called.
		/// </summary>
		private bool result;
		
		public virtual void  setGroupIds(GraphElementId[] ids)
		{
			groupIds = ids;
		}
		
		public virtual GraphElementId[] getGroupIds()
		{
			// Null until setGroupIds has run, and then it is the caller's own array.
			return groupIds;
		}
		
		public virtual void  setResult(bool result)
		{
			this.result = result;
		}
		
		public virtual bool getResult()
		{
			return result;
		}
	}
}
