using com.tormera.modules.nlayout.identification;
using java.util;
namespace com.tormera.modules.nlayout.graph
{
	/// <summary>
	/// A tree is a graph with one entry vertex, the root, in which each node other than the root
	/// has one parent.
	/// </summary>
	public interface Tree : Graph
	{
		/*
		* Getters
		*/
		Vertex getEntryVertex();
		/// <summary>
		/// Changing the entry vertex changes which node the root queries answer for.
		/// </summary>
		void setEntryVertex(Vertex newEntryVertex);
		GraphElementId getEntryVertexId();
		/*
		* Methods
		*/
		void addNode(Vertex vertex, Vertex parent, Edge bindEdge);
		/// <summary> 
		/// @return GraphElementId of parent node or NIL if it is root
		/// </summary>
		GraphElementId getParentId(GraphElementId vertexId);
		/// <summary>
		/// Children come in a left to right order, which the brother and leftmost or rightmost
		/// child queries follow.
		/// </summary>
		Iterator getChildrenIds(GraphElementId vertexId);
		ArrayList getChildren(GraphElementId vertexId);

		/// <summary> 
		/// @returns bind edge between child and parent VertexElements
		/// </summary>
		Edge getBindEdge(GraphElementId childId);
		bool isLeaf(GraphElementId nodeId);
		bool isRoot(GraphElementId nodeId);

		/// <summary> 
		/// @return NIL if leftmost child
		/// </summary>
		GraphElementId getLeftBrotherId(GraphElementId nodeId);
		GraphElementId getRightBrotherId(GraphElementId nodeId);

		/// <summary> 
		/// @return NIL if it is leafs
		/// </summary>
		GraphElementId getRightMostChildId(GraphElementId nodeId);

		/// <summary> 
		/// @return NIL if it is leafs
		/// </summary>
		GraphElementId getLeftMostChildId(GraphElementId nodeId);
		bool isEmpty();
		int getDepth();
		/// <summary>
		/// Depth is counted from the given local root and not from the entry vertex.
		/// </summary>
		int getDepth(GraphElementId localRootId);
		/// <summary>
		/// removeSubtreeWithNode also drops the given node, while removeSubtree keeps it and drops
		/// only what lies below it.
		/// </summary>
		bool removeSubtreeWithNode(GraphElementId removedChildId);
		bool removeSubtree(GraphElementId removedChildId);
	}
}
