/*
 * A traversed vertex with start and leaf flags and links to predecessor and successor vertices.
 */
using com.tormera.modules.nlayout.graph;
namespace com.tormera.modules.nlayout.graph.structure
{
	public interface TraversedVertex : TraversedGraphElement
	{
		Vertex getVertex();
		bool isStart();
		bool isLeaf();
		TraversedVertex getSuccessor();
		void setSuccessor(TraversedVertex successor);
		TraversedVertex getPredecessor();
		void setPredecessor(TraversedVertex predecessor);
	}
}
