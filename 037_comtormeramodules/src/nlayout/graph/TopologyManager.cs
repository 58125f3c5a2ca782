using java.util;
using com.tormera.modules.nlayout.identification;
namespace com.tormera.modules.nlayout.graph
{
	/// <summary> 
	/// keeps implementation of methods of graph theor that are not connected with
	/// a graph's structure itself
	/// </summary>
	public interface TopologyManager
	{
		/// <summary> 
		/// does't modify a graph 
		/// </summary>
		ArrayList getConnectedComponents(Graph graph);

		/// <summary> 
		/// does't modify a graph
		/// </summary>
		ArrayList getConnectedComponentsVertexContents(Graph graph);

		/// <summary> 
		/// does't modify a graph
		/// </summary>
		ArrayList getConnectedComponentsRoots(Graph graph);
		/// <summary>
		/// Forests and trees are returned as new structures, apart from the graph passed in.
		/// </summary>
		Forest getSpanningTopologyForest(Graph graph);
		Tree getSpanningTree(Graph graph, GraphElementId rootId);
		/// <summary>
		/// inverseHierarchy builds the forest with the hierarchical edges read the other way round.
		/// </summary>
		Forest getSpanningHierarchicalForest(Graph graph, bool inverseHierarchy);
	}
}
