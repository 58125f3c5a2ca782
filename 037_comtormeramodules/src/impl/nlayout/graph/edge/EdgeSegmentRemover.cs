using System;

namespace com.tormera.modules.impl.nlayout.graph.edge
{
	
	/// <summary> A helper class for removing segments by using a type of segment,
	/// specified in <code>EdgeSegment</code>.
	/// </summary>
	/// <version>  1.0
	/// </version>
	/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegment">
	/// </seealso>
	
	public abstract class EdgeSegmentRemover : com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor
	{
		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor.checkCondition">
		/// </seealso>
        public abstract bool checkCondition(com.tormera.modules.nlayout.graph.edge.EdgeSegment segment);

		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor.doAction">
		/// </seealso>
		public virtual void  doAction(java.util.Iterator segmentsIterator, com.tormera.modules.nlayout.graph.edge.EdgeSegment curSegment)
		{
			// A null iterator is ignored, so nothing is removed.
			if (segmentsIterator == null)
			{
				return ;
			}
			
			// Removes the current element through the iterator, which keeps the running iteration
			// valid.
			segmentsIterator.remove();
		}
		
		/// <seealso cref="com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor.getResult">
		/// </seealso>
		public virtual System.Object getResult()
		{
			return null;
		}
	}
}
