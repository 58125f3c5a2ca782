using System;

namespace com.tormera.modules.impl.nlayout.graph.edge
{
	
	/// <summary> A helper class for iteration on the edge segment set (container).
	/// This class provides extended support for the  checking
	/// strategies. OptimizedByType class contains the example of
	/// usage of this class.
	/// 
	/// </summary>
	/// <seealso cref="OptimizedByType">
	/// </seealso>
	
	public abstract class EdgeSegmentReviewer : com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor
	{
		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor.doAction">
		/// </seealso>
		public abstract void  doAction(java.util.Iterator segmentsIterator, com.tormera.modules.nlayout.graph.edge.EdgeSegment curSegment);
		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor.checkCondition">
		/// </seealso>
        public virtual bool checkCondition(com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
		{
			// Accepts every segment by default, so doAction runs on each one unless this is
			// overridden.
			return true;
		}
		
		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor.getResult">
		/// </seealso>
		public virtual System.Object getResult()
		{
			return null;
		}
	}
}
