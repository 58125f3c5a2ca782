/*
 * Ordered record of visited vertices and edges, readable in either traversal order.
 */
using java.util;
namespace com.tormera.modules.nlayout.graph.structure
{
	public interface Traverse
	{
		/// <summary>
		/// Values for the traversalOrder argument of the iterator methods.
		/// </summary>
		const bool POST_ORDER = true;
		const bool PRE_ORDER = false;
		 void attachVertexToProcess(TraversedVertex tVertex);
		 void attachEdgeToProcees(TraversedEdge tEdge);
		void attachGraphElementToProcess(TraversedGraphElement tElement);
		Iterator verticesIterator();
		Iterator edgesIterator();
		Iterator verticesIterator(bool traversalOrder);
		Iterator edgesIterator(bool traversalOrder);
		Iterator iterator();
	}
}
