/*
 * Visitor for edge segments with a condition, an action and a result.
 */
using java.util;
namespace com.tormera.modules.nlayout.graph.edge
{
	public interface EdgeSegmentActor
	{
		bool checkCondition(EdgeSegment segment);
		void doAction(Iterator trackedSegmentsIterator, EdgeSegment curSegment);
		System.Object getResult();
	}
}
