/*
 * Keeps a tree of graph element ids as a map from each node id to a TreeNode that holds its parent
 * id, binding edge id and ordered child ids. addNode links a child into its parent's list only
 * when the parent is already in the map, so parents must be added before their children. The root
 * id is kept separately and is set only through setRootId. Removal walks the child lists depth
 * first, drops the removed ids from the map and returns them in removal order.
 */
using System;

namespace com.tormera.modules.impl.nlayout.graph.structure.impl.tree {

public class TopologyStructure : com.tormera.modules.nlayout.graph.structure.TreeStructure
{
	private com.tormera.modules.nlayout.identification.GraphElementId myRootId;


	/// <summary>
	/// Keyed by node id; each id maps to at most one TreeNode, whose list is the only record of
	/// that node's children.
	/// </summary>
	private java.util.HashMap myNodes;


	public TopologyStructure()
	{

		myRootId = null;
		myNodes = new java.util.HashMap();
	}

	public virtual void addNode(com.tormera.modules.nlayout.identification.GraphElementId nodeId, com.tormera.modules.nlayout.identification.GraphElementId parentNodeId, com.tormera.modules.nlayout.identification.GraphElementId bindEdgeId)
	{
		Object o;
		TreeNode n = new TreeNode(nodeId, parentNodeId, bindEdgeId);
		// put replaces any node already stored under this id, so that node's child list is lost;
		// repeating an add with the same parent appends the id to the parent's list a second time.
		myNodes.put(nodeId, n);

		if (parentNodeId != null)
		{
			o = myNodes.get(parentNodeId);
			TreeNode p = (TreeNode)o;
			// If the parent has not been added yet, the link is one-sided: the child still reports
			// the parent id, but the parent never lists the child.
			if (p != null)
			{
				p.addChild(nodeId);
			}
		}


	}



	public virtual void setRootId(com.tormera.modules.nlayout.identification.GraphElementId rootId)
	{
		myRootId = rootId;
	}

	public virtual com.tormera.modules.nlayout.identification.GraphElementId getRootId()
	{
		return myRootId;
	}

	public virtual com.tormera.modules.nlayout.identification.GraphElementId getParentId(com.tormera.modules.nlayout.identification.GraphElementId nodeId)
	{
		Object o;
		if (nodeId == null)
		{
			return null;
		}
		o = myNodes.get(nodeId);
		TreeNode node = (TreeNode)o;
		if (node == null)
		{
			return null;
		}
		return node.getParentId();
	}

	public virtual java.util.Iterator getChildrenIds(com.tormera.modules.nlayout.identification.GraphElementId nodeId)
	{
		Object o;
		o = myNodes.get(nodeId);
		TreeNode node = (TreeNode)o;
		if (node == null)
		{
			// Ids not in the map give null, not an empty iterator.
			return null;
		}

		return node.getChildrenIds();
	}

	public virtual com.tormera.modules.nlayout.identification.GraphElementId getBindEdgeId(com.tormera.modules.nlayout.identification.GraphElementId childId)
	{
		Object o;
		o = myNodes.get(childId);
		TreeNode node = (TreeNode)o;
		if (node == null)
		{
			return null;
		}

		return node.getBindEdgeId();
	}

	/// <summary>
	/// Removes the node together with all its descendants. With A over B and C, and B over D,
	/// removing B returns [D, B] and leaves A with only C. An unknown id returns an empty list.
	/// </summary>
	public virtual java.util.ArrayList removeSubtreeWithNode(com.tormera.modules.nlayout.identification.GraphElementId removedNodeId)
	{
		java.util.ArrayList ids = new java.util.ArrayList();

		Object o;
		o = myNodes.get(removedNodeId);
		TreeNode node = (TreeNode)o;
		if (node == null)
		{
			return ids;
		}

		com.tormera.modules.nlayout.identification.GraphElementId parentId = node.getParentId();

		// This runs before the node is detached because it reads the node's child list. It then
		// empties that list and removes only the descendants.
		ids = removeSubtree(removedNodeId);

		Object w;
		w = myNodes.get(parentId);
		TreeNode parentNode = (TreeNode)w;
		if (parentNode != null)
		{
			parentNode.removeChild(removedNodeId);
		}
		else
		{
			// When no parent node is found, the node is treated as a top node, and the root id is
			// cleared if it names this node.
			if (removedNodeId.Equals(myRootId))
			{
				myRootId = null;
			}
		}


		myNodes.remove(removedNodeId);
		// The node's own id goes last, after its descendants.
		ids.add(removedNodeId);

		return ids;
	}

	/// <summary>
	/// Removes only the node's descendants. The node itself stays in the map with an empty child
	/// list. For A over B and C, with B over D, this returns [B, D, C].
	/// </summary>
	public virtual java.util.ArrayList removeSubtree(com.tormera.modules.nlayout.identification.GraphElementId removedNodeId)
	{
		java.util.ArrayList ids = new java.util.ArrayList();


		Object o;
		o = myNodes.get(removedNodeId);
		TreeNode node = (TreeNode)o;

		assistantRemoveSubtree(ids, node);

		if (node != null)
		{
			// The list is cleared only after collection, because assistantRemoveSubtree reads it.
			node.devastateChildren();
		}

		java.util.Iterator it = ids.iterator();
		while (it.hasNext())
		{
			myNodes.remove(it.next());
		}

		return ids;
	}

	/// <summary>
	/// Preorder, depth first: each child id is added before its own descendants. A child id with no
	/// node in the map is still recorded, and the recursion stops there.
	/// </summary>
	private void assistantRemoveSubtree(java.util.ArrayList ids, TreeNode node)
	{
		if (node == null)
		{
			return;
		}

		java.util.Iterator it = node.getChildrenIds();
		Object cId = null;
		while (it.hasNext())
		{
			cId = it.next();
			if (cId == null)
			{
				continue;
			}

			ids.add(cId);

			Object x;
			x = myNodes.get(cId);
			assistantRemoveSubtree(ids, (TreeNode)x);
		}
	}

	public virtual bool isEmpty()
	{
		int returnVal;
		if ((myNodes.size() != 0))
		{
			returnVal = 0;
		}
		else
		{
			returnVal = 1;
		}
		return returnVal != 0;
	}

	public virtual bool isLeaf(com.tormera.modules.nlayout.identification.GraphElementId nodeId)
	{
		Object o;
		o = myNodes.get(nodeId);
		TreeNode node = (TreeNode)o;

		if (node == null)
		{
			// Ids not in the map count as leaves.
			return true;
		}

		return node.isLeaf();
	}

	public virtual bool isRoot(com.tormera.modules.nlayout.identification.GraphElementId nodeId)
	{
		// Calls Equals on nodeId, so nodeId must not be null. With no root set, the result is
		// false.
		return nodeId.Equals(myRootId);
	}

	public override string ToString()
	{
		return new java.lang.StringBuffer().append("size of tree structure = ").append(myNodes.size()).ToString();
	}
} // TopologyStructure
}
