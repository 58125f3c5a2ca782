/*
 * Keeps a tree's shape by ids only: each node's parent and bind edge, its children and a root id.
 */
using java.util;
using com.tormera.modules.nlayout.identification;
namespace com.tormera.modules.nlayout.graph.structure
{
	public interface TreeStructure
	{
		void addNode(GraphElementId nodeId, GraphElementId parentNodeId, GraphElementId bindEdgeId);
		void setRootId(GraphElementId rootId);
		GraphElementId getRootId();
		GraphElementId getParentId(GraphElementId nodeId);
		Iterator getChildrenIds(GraphElementId nodeId);
		GraphElementId getBindEdgeId(GraphElementId childId);
		/// <summary>
		/// Both removals return an ArrayList, where Tree's methods of the same names return bool.
		/// </summary>
		ArrayList removeSubtreeWithNode(GraphElementId removedChildId);
		ArrayList removeSubtree(GraphElementId removedChildId);
		bool isEmpty();
		bool isLeaf(GraphElementId nodeId);
		bool isRoot(GraphElementId nodeId);
	}
}
