/*
 * Holds one tree node's id, parent id and binding edge id, all fixed at construction, plus an
 * ordered list of child ids that the owning structure grows with addChild and empties with
 * devastateChildren.
 */
namespace com.tormera.modules.impl.nlayout.graph.structure.impl.tree {

public class TreeNode
{
	private com.tormera.modules.nlayout.identification.GraphElementId myId;
	private com.tormera.modules.nlayout.identification.GraphElementId myParentId;
	private com.tormera.modules.nlayout.identification.GraphElementId myBindEdgeId;
	private java.util.ArrayList myChildren;

	public TreeNode(com.tormera.modules.nlayout.identification.GraphElementId id, com.tormera.modules.nlayout.identification.GraphElementId parentId, com.tormera.modules.nlayout.identification.GraphElementId bindEdgeId)
	{
		myChildren = new java.util.ArrayList();
		myId = id;
		myParentId = parentId;
		myBindEdgeId = bindEdgeId;
	}

	public virtual com.tormera.modules.nlayout.identification.GraphElementId getId()
	{
		return myId;
	}

	public virtual com.tormera.modules.nlayout.identification.GraphElementId getParentId()
	{
		return myParentId;
	}

	public virtual com.tormera.modules.nlayout.identification.GraphElementId getBindEdgeId()
	{
		return myBindEdgeId;
	}

	public virtual java.util.Iterator getChildrenIds()
	{
		// The iterator walks this node's own list rather than a copy, so the list must not change
		// while the iterator is in use.
		return myChildren.iterator();
	}

	public virtual void addChild(com.tormera.modules.nlayout.identification.GraphElementId childId)
	{
		// There is no duplicate check: adding the same id twice lists it twice.
		myChildren.add(childId);
	}

	public virtual bool removeChild(com.tormera.modules.nlayout.identification.GraphElementId childId)
	{
		return com.tormera.modules.nlayout.geometry.ListUtil.remove(myChildren, childId);
	}

	public virtual void devastateChildren()
	{
		myChildren.clear();
	}

	public virtual bool isLeaf()
	{
		int returnVal;
		if ((myChildren.size() != 0))
		{
			returnVal = 0;
		}
		else
		{
			returnVal = 1;
		}
		// A node is a leaf exactly when its child list is empty.
		return returnVal != 0;
	}
} // TreeNode
}
