/*
 * Runs depth-first, breadth-first or topological traversals of a graph, either returning the visit
 * as a Traverse or calling a function on the visited elements.
 */
using java.util;
using com.tormera.modules.nlayout.graph;
namespace com.tormera.modules.nlayout.graph.structure
{
	public interface TraversalCenter
	{
		/// <summary>
		/// Traverse declares POST_ORDER and PRE_ORDER as bool constants for such an order flag.
		/// </summary>
		Traverse getDeepFirstTraversal(Graph graph, ArrayList startVertexIds, bool order);
		void applyDeepFirstTraversal(Graph graph, ArrayList startVertexIds, GraphApplicableFunction actor, bool order);
		Traverse getBreathFirstTraversal(Graph graph, ArrayList startVertexIds);
		void applyBreathFirstTraversal(Graph graph, ArrayList startVertexIds, GraphApplicableFunction actor);
		Traverse getTopologicalTraversal(Graph graph);
		void applyTopologicalTraversal(Graph graph, GraphApplicableFunction actor);
	}
}
