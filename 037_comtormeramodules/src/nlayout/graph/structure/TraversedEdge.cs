/*
 * A traversed element that wraps an edge.
 */
using com.tormera.modules.nlayout.graph;
namespace com.tormera.modules.nlayout.graph.structure
{
	public interface TraversedEdge : TraversedGraphElement
	{
		Edge getEdge();
	}
}
