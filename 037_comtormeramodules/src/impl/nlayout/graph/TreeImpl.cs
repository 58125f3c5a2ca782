#region
using System;
using java.util;
using com.ms.vjsharp.cor;
using com.tormera.modules.nlayout.graph;
using Math=System.Math;

#endregion
#region

using com.tormera.modules.nlayout.graph.structure;
using com.tormera.modules.impl.nlayout.graph.structure.impl.tree;
using com.tormera.modules.nlayout.identification;

#endregion
namespace com.tormera.modules.impl.nlayout.graph
{
    /*
    * Class TreeImpl.TreeImpl that specify tree oriented structure of graph.
    */
    [JavaInterfaces("1;com/tormera/modules/nlayout/graph/Tree;")]
    public class TreeImpl : GraphImpl, Tree
    {
        /// <summary>
        /// Parent, child and bind-edge relations live here; the base graph holds the vertex and
        /// edge objects themselves, so both must be changed together.
        /// </summary>
        private TreeStructure treeStructure;

        /**
         * Constructor TreeImpl specify initial structure of tree.
         */
        public TreeImpl ( GraphElementId id, Vertex entryVertex )
            : this(id)
        {
            // The entry vertex goes in with no parent and no bind edge, and only afterwards is its
            // id made the root.
            addNode(entryVertex, null, null);
            treeStructure.setRootId(entryVertex.getId());
        }

        public TreeImpl ( GraphElementId id )
            : base(id)
        {
            // This must run before any addNode call, since addNode writes into treeStructure.
            treeStructure = new TopologyStructure();
        }

        /**
         * Method getEntryVertex.Returns vertex for entry to tree structure, if entryVertex is not added to structure
         * return null.
      
         */
        public virtual Vertex getEntryVertex ()
        {
            GraphElementId rootId = treeStructure.getRootId();
            if (rootId == null)
            {
                return null;
            }
            // The root id can still be set after its vertex is gone from the graph, in which case
            // getVertex decides the result.
            return (Vertex) getVertex(treeStructure.getRootId());
        }

        /**
         * Method getEntryVertexId.Returns identifier for vertex that is entry to tree structure, if entryVertex is not
         * added to structure return null.
      
         */
        public virtual GraphElementId getEntryVertexId ()
        {
            return treeStructure.getRootId();
        }

        /**
         * Method setEntryVertex.Assign a new entry vertex for tree.
      
         */
        public virtual void setEntryVertex ( Vertex newEntryVertex )
        {
            if (newEntryVertex == null)
            {
                return;
            }
            GraphElementId newEntryVertexId = newEntryVertex.getId();
            // An id the graph does not hold is ignored, so the root can only be moved to a vertex
            // already added through addNode.
            if (containsVertex(newEntryVertexId))
            {
                treeStructure.setRootId(newEntryVertexId);
            }
        }

        /**
         * Method ToString.
      
         * @return returns a String object that is presentation of this Tree.
         */
        public override String ToString ()
        {
            return "Tree: entreVertexId = " + getEntryVertexId() + ";\n" + " structure: " + treeStructure + "\n" +
                   base.ToString();
        }

        /**
         * Method addVertex.TreeImpl doesn't have no way to add vertex without appointment its parent, use addNode
         * instead.
      
         */
        public virtual bool addVertex ( GraphElementId vertexId )
        {
            // Always refuses, so every vertex in a tree also gets an entry in treeStructure;
            // addNode calls the base method directly.
            return false;
        }

        /**
         * Method addVertex.TreeImpl doesn't have no way to add vertex without appointment its parent, use addNode
         * instead.
      
         */
        public override bool addVertex ( Vertex vertex )
        {
            return false;
        }

        /**
         * Method addEdge.TreeImpl doesn't have no way to add edge without appointment children and parent vertex, use
         * addNode instead.
      
         */
        public virtual bool addEdge ( GraphElementId edgeId )
        {
            // Always refuses for the same reason; bind edges enter only through addNode.
            return false;
        }

        /**
         * Method addEdge.TreeImpl doesn't have no way to add edge without appointment children and parent vertex, use
         * addNode instead.
      
         */
        public override bool addEdge ( Edge edge )
        {
            return false;
        }

        /**
         * Method addNode.Add new child node to specified parent, and assign bind to new node by relation parent-son.
      
         */
        public virtual void addNode ( Vertex vertex, Vertex parent, Edge bindEdge )
        {
            if (vertex == null)
            {
                return;
            }
            // The parent reference is read before base.addVertex and put back afterwards, so
            // adding to this graph never changes the vertex's own parent link.
            Vertex vertexParent = vertex.getParent();
            base.addVertex(vertex);
            vertex.setParent(vertexParent);
            if (bindEdge != null)
            {
                // A null bindEdge is allowed; the node is then stored with a null edge id.
                base.addEdge(bindEdge);
            }
            GraphElementId parentId = null;
            if (parent != null)
            {
                parentId = parent.getId();
            }
            GraphElementId edgeId = null;
            if (bindEdge != null)
            {
                edgeId = bindEdge.getId();
            }
            // A null parentId stores the node with no parent, the same way the constructor stores
            // the root.
            treeStructure.addNode(vertex.getId(), parentId, edgeId);
        }

        /**
         * Method getParentId.Give id of node that is parent to specified node by id. Return null if node has no parent.
      
         */
        public virtual GraphElementId getParentId ( GraphElementId vertexId )
        {
            return treeStructure.getParentId(vertexId);
        }


        /**
         * Method getParent.Give node that is parent to specified node by id. Return null if node has no parent.
      
         */
        public virtual Vertex getParent ( GraphElementId vertexId )
        {
            GraphElementId parentId = treeStructure.getParentId(vertexId);
            if (parentId == null)
            {
                return null;
            }
            return (Vertex) getVertex(parentId);
        }

        /**
         * Method getChildrenIds.Return iterator which contains all children ids for node with specified id.Iterator
         * iterator = TreeImpl.getChildrenIds(nodeId); while (iterator.hasNext()) { GraphElementId nodeId =
         * (GraphElementId)iterator.next(); } If node is leaf it doesn't has had children ids.
      
         */
        public virtual Iterator getChildrenIds ( GraphElementId vertexId )
        {
            return treeStructure.getChildrenIds(vertexId);
        }

        /**
         * Method getChildren.Return ArrayList which contains all children nodes for node with specified id.ArrayList
         * childArray = TreeImpl.getChildren(nodeId); for (Iterator iterator = childArray.iterator(); iterator.hasNext();
         * ) { Vertex child = (Vertex)iterator.next(); } If node is leaf it doesn't has had children. return null if
         * nodeId is unused for tree nodes.
      
         */
        public override ArrayList getChildren ( GraphElementId vertexId )
        {
            if (vertexId == null)
            {
                return null;
            }
            ArrayList children = new ArrayList();
            Iterator childIds = treeStructure.getChildrenIds(vertexId);
            while (childIds.hasNext())
            {
                // Ids with no vertex in the base graph are skipped, so the list can be shorter
                // than the child id iterator.
                Vertex child = (Vertex) getVertex((GraphElementId) ((GraphElementId) childIds.next()));
                if (child != null)
                {
                    children.add(child);
                }
            }
            return children;
        }

        /**
         * Method getBindEdge.Give edge Info for edge that connect parent-son vertexes child,parent parameters defined
         * which the argument against which edge is returned. Return null if edge is unused in graph or bind was not
         * found, if childId is argument then return bind between parent and child, if parentId argument is specified
         * then return bind between parent and one and only child.
      
         */
        public virtual Edge getBindEdge ( GraphElementId childId )
        {
            if (childId == null)
            {
                return null;
            }
            // Only the child-side lookup exists; the parent-to-only-child case is not handled
            // here.
            GraphElementId id = treeStructure.getBindEdgeId(childId);
            if (id == null)
            {
                return null;
            }
            return (Edge) getEdge(id);
        }

        /**
         * Method isLeaf.Returns true if vertex with specified vertexId is leaf.
      
         */
        public virtual bool isLeaf ( GraphElementId nodeId )
        {
            return treeStructure.isLeaf(nodeId);
        }

        /**
         * Method isRoot.Returns true if vertex with specified vertexId is root.
      
         */
        public virtual bool isRoot ( GraphElementId nodeId )
        {
            return treeStructure.isRoot(nodeId);
        }

        /**
         * Method getLeftBrotherId.Give node left brother to specified node by id. Return null if node has no left
         * brother.
      
         */
        public virtual GraphElementId getLeftBrotherId ( GraphElementId nodeId )
        {
            GraphElementId parentId = treeStructure.getParentId(nodeId);
            if (parentId == null)
            {
                return null;
            }
            Iterator childsId = treeStructure.getChildrenIds(parentId);
            GraphElementId currentpeerId = null;
            while (childsId.hasNext())
            {
                GraphElementId nextPeerId = (GraphElementId) childsId.next();
                // Ids are matched with compareTo, not reference equality, so GraphElementId must
                // implement java.lang.Comparable or this cast fails.
                if (((java.lang.Comparable) nextPeerId).compareTo(nodeId) == 0)
                {
                    // Returns the id visited just before nodeId; for the first child visited this
                    // is null.
                    return currentpeerId;
                }
                else
                {
                    currentpeerId = nextPeerId;
                }
            }
            return null;
        }

        /**
         * Method getRightBrotherId.Give node right brother to specified node by id. Return null if node has no rught
         * brother.
      
         */
        public virtual GraphElementId getRightBrotherId ( GraphElementId nodeId )
        {
            GraphElementId parentId = treeStructure.getParentId(nodeId);
            if (parentId == null)
            {
                return null;
            }
            Iterator childIds = treeStructure.getChildrenIds(parentId);
            // Returns the id visited just after nodeId; for the last child visited this is null.
            while (childIds.hasNext())
            {
                GraphElementId peerId = (GraphElementId) childIds.next();
                if (((java.lang.Comparable) peerId).compareTo(nodeId) == 0)
                {
                    if (childIds.hasNext())
                    {
                        return (GraphElementId) childIds.next();
                    }
                    return null;
                }
            }
            return null;
        }

        /**
         * Method getRightMostChildId.Return right most child to specified node, that is return last added to structure
         * child to node.Return null if node is unused.
      
         */
        public virtual GraphElementId getRightMostChildId ( GraphElementId nodeId )
        {
            if (nodeId == null)
            {
                return null;
            }
            // The first id from the iterator counts as right-most, so the iterator is taken to
            // list the most recently added child first.
            Iterator childIds = treeStructure.getChildrenIds(nodeId);
            if (childIds.hasNext())
            {
                return (GraphElementId) childIds.next();
            }
            else
            {
                return null;
            }
        }

        /**
         * Method getLeftMostChildId.Return left most child to specified node, that is return first added to structure
         * child of node.Return null if node is unused.
      
         */
        public virtual GraphElementId getLeftMostChildId ( GraphElementId nodeId )
        {
            if (nodeId == null)
            {
                return null;
            }
            Iterator childIds = treeStructure.getChildrenIds(nodeId);
            Object idResult = null;
            // The whole iterator is walked and the last id kept; for a node with no children the
            // result is null.
            while (childIds.hasNext())
            {
                idResult = childIds.next();
            }
            return (GraphElementId) idResult;
        }

        /**
         * Method isEmpty.
      
         */
        public override bool isEmpty ()
        {
            return treeStructure.isEmpty();
        }

        /**
         * Method getDepth.Returns depth (number of levels) in tree.
      
         */
        public virtual int getDepth ()
        {
            if (treeStructure.isEmpty())
            {
                return 0;
            }
            // The root counts as one level, so a tree holding only its root has depth 1.
            return getDepth(treeStructure.getRootId());
        }

        /**
         * Method getDepth.Returns the depth of this vertex in the tree. The depth or level of a vertex is the minimum
         * number of levels in the directed graph that must be traversed from the entry vertex to reach this vertex.
      
         */
        public virtual int getDepth ( GraphElementId localRootId )
        {
            // Recursion stops at leaves, each counting 1; depth is the longest path, e.g. root,
            // child, grandchild gives 3.
            if (treeStructure.isLeaf(localRootId))
            {
                return 1;
            }
            int descendantElement = 0;
            Iterator childs = treeStructure.getChildrenIds(localRootId);
            while (childs.hasNext())
            {
                // Math is aliased to System.Math so this resolves to the .NET Max and not
                // java.lang.Math.
                descendantElement = Math.Max(descendantElement, getDepth((GraphElementId) childs.next()));
            }
            return descendantElement + 1;
        }

        /**
         * Method removeSubtree.Remove node and all its children.
         * @return returns false if specified graph element id represented element unknown by this tree or previously
         * removed and else true.
         */
        public virtual bool removeSubtreeWithNode ( GraphElementId removedChildId )
        {
            bool removeIsSuccessfull = true;
            if (removedChildId == null)
            {
                return false;
            }
            // The structure decides which element ids are removed; each id is then deleted from
            // the base graph as well.
            ArrayList removedGraphElementIds = treeStructure.removeSubtreeWithNode(removedChildId);
            for (int idIndex = 0; idIndex < removedGraphElementIds.size(); idIndex++)
            {
                bool isDeleted = base.deleteStar((GraphElementId) removedGraphElementIds.get(idIndex));
                // Every id is still deleted after a failure; the result only reports whether all
                // deletions succeeded.
                removeIsSuccessfull = removeIsSuccessfull && isDeleted;
            }
            return removeIsSuccessfull;
        }


        /**
         * Method removeSubtree.Remove all children of nodeId, but not node and its bind edge to parent node.
         * @return returns false if specified graph element id represented element unknown by this tree or previously
         * removed and else true.
         */
        public virtual bool removeSubtree ( GraphElementId removedChildId )
        {
            bool removeIsSuccessfull = true;
            if (removedChildId == null)
            {
                return false;
            }
            // Unlike removeSubtreeWithNode, the node itself and its bind edge to the parent stay
            // in place.
            ArrayList removedGraphElementIds = treeStructure.removeSubtree(removedChildId);
            for (int idIndex = 0; idIndex < removedGraphElementIds.size(); idIndex++)
            {
                bool isDeleted = base.deleteStar((GraphElementId) removedGraphElementIds.get(idIndex));
                removeIsSuccessfull = removeIsSuccessfull && isDeleted;
            }
            return removeIsSuccessfull;
        }
    }
}
