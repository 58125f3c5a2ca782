/*
 * Builds a parent–child tree over graph elements and answers queries on it. Construction passes
 * the element iterator to AnonymousTraverser, whose doAction creates one Node per element id in
 * id2vertex and attaches it to its parent's Node, creating the parent's Node early if needed.
 * Queries look a Node up by id and turn an enumeration of Nodes into a list of their user objects
 * through buildList: children for direct successors, PostorderEnumeration for a whole subtree, and
 * scans over every map value for leaves and leaf parents. id2vertex is the state all of these
 * share, so removeRootedSubtree changes what later lookups and scans find.
 */
using System;
namespace com.tormera.modules.impl.nlayout.graph
{
	using java.util;
	public class Hierarchy : System.Object
	{
		/// <summary>
		/// Tree node holding one user object; childNodes stays null until the first add, so a
		/// childless node allocates no list, and isLeaf treats a null list and an empty list alike.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(41)]
		public class Node : System.Object
		{
			new public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
			/// <summary>
			/// Shared by every childless node and used as the starting inner walk of
			/// PostorderEnumeration; it keeps no state, so one instance serves all of them.
			/// </summary>
			private static readonly java.util.Enumeration EMPTY_ENUMERATION = new EmptyEnumeration();
			private System.Object userObject;
			private java.util.ArrayList childNodes;
			public Node(System.Object userObject)
			{
				this.userObject = null;
				childNodes = null;
				this.userObject = userObject;
			}
			virtual public void add(Node child)
			{
				if (childNodes == null)
				{
					childNodes = new java.util.ArrayList();
				}
				childNodes.add(child);
			}
			/// <summary>
			/// ChildrenEnumeration reads childNodes directly, so it is created only once the list
			/// exists; because it checks size() on each call, children added during the enumeration
			/// are still seen.
			/// </summary>
			virtual public java.util.Enumeration children()
			{
				if (childNodes != null)
				{
					return new ChildrenEnumeration(this);
				}
				else
				{
					return EMPTY_ENUMERATION;
				}
			}
			/// <summary>
			/// Yields every node of this subtree with children before parents and this node last.
			/// For A with children B (itself the parent of C) and D, the order is C, B, D, A.
			/// </summary>
			virtual public java.util.Enumeration postorderEnumeration()
			{
				return new PostorderEnumeration(this, this);
			}
			virtual public bool isLeaf()
			{
				return (childNodes == null || childNodes.size() == 0);
			}
			virtual public System.Object getUserObject()
			{
				return userObject;
			}
			virtual public void  setUserObject(System.Object userObject)
			{
				this.userObject = userObject;
			}
			/// <summary>
			/// Recursive postorder walk: node is the subtree root, children steps through its
			/// direct children, and Enumeration is the nested walk of the current child.
			/// hasMoreElements stays true until the root itself has been returned, since every
			/// nested walk finishes before it.
			/// </summary>
			[com.ms.vjsharp.cor.JavaFlags(48), com.ms.vjsharp.cor.InnerAttribute, com.ms.vjsharp.cor.JavaInterfaces("1;java/util/Enumeration;")]
			public sealed class PostorderEnumeration : System.Object, java.util.Enumeration
			{
				private Node node;
				private java.util.Enumeration children;
				private java.util.Enumeration Enumeration;
				private Node Node;
				public PostorderEnumeration(Node Node, Node rootNode)
				{
					this.Node = Node;
					// GetType throws on a null Node, so construction fails at once instead of on
					// first use.
					Node.GetType();
					node = rootNode;
					children = node.children();
					Enumeration = Node.EMPTY_ENUMERATION;
				}
				public bool hasMoreElements()
				{
					return (node != null);
				}
				public System.Object nextElement()
				{
					// Drain the current child's subtree first; only when it is exhausted move on
					// to the next child, and when no children remain return the root and clear
					// node to end the walk.
					if (Enumeration.hasMoreElements())
					{
						return Enumeration.nextElement();
					}
					else
						if (children.hasMoreElements())
					{
						// Starting a child walk and asking it for an element at once returns that
						// child's first leaf in postorder, e.g. C when stepping from A into B.
						Enumeration = new PostorderEnumeration(Node, (Node)children.nextElement());
						return Enumeration.nextElement();
					}
					else
					{
						System.Object retval = node;
						node = null;
						return retval;
					}
				}
				new public System.Object MemberwiseClone()
				{
					com.ms.vjsharp.lang.ObjectImpl.clone(this);
					return base.MemberwiseClone();
				}
				public override System.String ToString()
				{
					return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
				}
			}
			[com.ms.vjsharp.cor.JavaFlags(32), com.ms.vjsharp.cor.InnerAttribute, com.ms.vjsharp.cor.JavaInterfaces("1;java/util/Enumeration;")]
			public class EmptyEnumeration : System.Object, java.util.Enumeration
			{
				public virtual bool hasMoreElements()
				{
					return false;
				}
				public virtual System.Object nextElement()
				{
					// Returns null instead of throwing when called past the end.
					return null;
				}
				public EmptyEnumeration()
				{
				}
				new public virtual System.Object MemberwiseClone()
				{
					com.ms.vjsharp.lang.ObjectImpl.clone(this);
					return base.MemberwiseClone();
				}
				public override System.String ToString()
				{
					return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
				}
			}
			[com.ms.vjsharp.cor.JavaFlags(32), com.ms.vjsharp.cor.InnerAttribute, com.ms.vjsharp.cor.JavaInterfaces("1;java/util/Enumeration;")]
			public class ChildrenEnumeration : System.Object, java.util.Enumeration
			{
				private int index;
				private Node Node;
				public virtual bool hasMoreElements()
				{
					return (index < Node.childNodes.size());
				}
				public virtual System.Object nextElement()
				{
					// The finally block advances index after the element is read, so index 0 is
					// returned first; it also advances if get throws.
					try
					{
						return Node.childNodes.get(index);
					}
					finally
					{
						index++;
					}
				}
				public ChildrenEnumeration(Node Node)
				{
					this.Node = Node;
					Node.GetType();
					index = 0;
				}
				new public virtual System.Object MemberwiseClone()
				{
					com.ms.vjsharp.lang.ObjectImpl.clone(this);
					return base.MemberwiseClone();
				}
				public override System.String ToString()
				{
					return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
				}
			}
		}
		new public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
		/// <summary>
		/// Maps each GraphElementId to its Node; it holds every node, roots and inner nodes alike,
		/// and is the only index the queries use.
		/// </summary>
		private java.util.HashMap id2vertex;
		public Hierarchy(java.util.ArrayList verticesArray) : base()
		{
			id2vertex = new java.util.HashMap();
			// A null list leaves an empty hierarchy instead of failing.
			if (verticesArray != null)
			{
				initHierarchy(verticesArray.iterator());
			}
		}
		public Hierarchy(java.util.Iterator vertices) : base()
		{
			id2vertex = new java.util.HashMap();
			initHierarchy(vertices);
		}
		/// <summary>
		/// Can be called again to add more elements; nodes already in id2vertex are found by id and
		/// reused.
		/// </summary>
		public virtual void  initHierarchy(java.util.Iterator vertices)
		{
			if (vertices == null)
			{
				return ;
			}
			com.tormera.modules.impl.nlayout.graph.processor.SequenceTraverser traverser = new AnonymousTraverser(this, vertices);
			com.tormera.modules.impl.nlayout.graph.processor.GraphElementProcessorUser.process(traverser);
		}
		/// <summary>
		/// Returns the user objects of the whole subtree in postorder, with the parent itself as
		/// the last item; null when the id is unknown.
		/// </summary>
		public virtual java.util.ArrayList getSuccessors(com.tormera.modules.nlayout.identification.GraphElementId parentId)
		{
			Node parent = (Node) id2vertex.get(parentId);
			if (parent == null)
			{
				return null;
			}
			return buildList(parent.postorderEnumeration());
		}
		/// <summary>
		/// Returns only the immediate children in insertion order: an empty list for a leaf, null
		/// for an unknown id.
		/// </summary>
		public virtual java.util.ArrayList getDirectSuccessors(com.tormera.modules.nlayout.identification.GraphElementId parentId)
		{
			Node parent = (Node) id2vertex.get(parentId);
			if (parent == null)
			{
				return null;
			}
			return buildList(parent.children());
		}
		/// <summary>
		/// Every element must be a Node; the list holds their user objects, not the nodes.
		/// </summary>
		private java.util.ArrayList buildList(java.util.Enumeration enumeration)
		{
			if (enumeration == null)
			{
				return null;
			}
			java.util.ArrayList list = new java.util.ArrayList();
			while (enumeration.hasMoreElements())
			{
				list.add(((Node) enumeration.nextElement()).getUserObject());
			}
			return list;
		}
		/// <summary>
		/// Walks the subtree in postorder and removes each node's id from id2vertex, so later
		/// lookups by those ids return null; the Node links themselves are left as they are.
		/// </summary>
		public virtual void  removeRootedSubtree(com.tormera.modules.nlayout.identification.GraphElementId vertexId)
		{
			if (vertexId == null)
			{
				return ;
			}
			Node root = (Node) id2vertex.get(vertexId);
			if (root == null)
			{
				return ;
			}
			java.util.Enumeration elementsEnumeration = root.postorderEnumeration();
			while (elementsEnumeration.hasMoreElements())
			{
				Node successor = (Node) elementsEnumeration.nextElement();
				Debug.logMe("\tremoving:::successor.id = " + ((com.tormera.modules.nlayout.graph.GraphElement) successor.getUserObject()).getId() + "" + "\n", false);
				// User objects are cast to GraphElement here, as the traverser stores them;
				// removeResult is false when the id was already gone.
				bool removeResult = (!System.Object.ReferenceEquals(id2vertex.remove(((com.tormera.modules.nlayout.graph.GraphElement) successor.getUserObject()).getId()), null));
				Debug.logMe("\tremoving:::removeResult = " + (removeResult ? "true" : "false") + "" + "\n", false);
			}
		}
		/// <summary>
		/// Scans every map value, so the order follows HashMap iteration, and any node without
		/// children counts, including a root that stands alone.
		/// </summary>
		public virtual java.util.ArrayList getLeaves()
		{
			return buildList(new LeavesEnumeration(this));
		}
		public virtual java.util.ArrayList getLeavesParents()
		{
			return buildList(new LeavesParentsEnumeration(this));
		}

		[com.ms.vjsharp.cor.JavaFlags(32), com.ms.vjsharp.cor.InnerAttribute]
		public class AnonymousTraverser : com.tormera.modules.impl.nlayout.graph.processor.SequenceTraverser
		{
			/// <summary>
			/// Looks the element up by id so elements can arrive in any order: a Node first created
			/// as someone's parent is reused when that element arrives itself, and the other way
			/// round.
			/// </summary>
			public override void  doAction(com.tormera.modules.nlayout.graph.GraphElement graphElement)
			{
				com.tormera.modules.nlayout.identification.GraphElementId graphElementId = graphElement.getId();
				com.tormera.modules.nlayout.graph.GraphElement parent = graphElement.getParent();
				com.tormera.modules.nlayout.identification.GraphElementId parentId = GraphUtil.getElementId(parent);
				Node subtree = (Node) this.Hierarchy_F.id2vertex.get(graphElementId);
				if (subtree == null)
				{
					subtree = new Node((graphElement));
					this.Hierarchy_F.id2vertex.put(graphElementId, subtree);
				}
				// A null parentId leaves the node unattached, as a root.
				if (parentId != null)
				{
					Node parentNode = (Node) this.Hierarchy_F.id2vertex.get(parentId);
					if (parentNode == null)
					{
						// The parent's Node is built from the parent element before that element
						// is visited itself.
						parentNode = new Node((parent));
						this.Hierarchy_F.id2vertex.put(parentId, parentNode);
					}
					parentNode.add(subtree);
				}
			}
			public override System.Object getResult()
			{
				return this.Hierarchy_F.id2vertex;
			}
			public override java.util.Iterator elements()
			{
				return vertices;
			}
			private Hierarchy Hierarchy_F;
			[com.ms.vjsharp.cor.JavaFlags(16)]
			public readonly java.util.Iterator vertices;
			public AnonymousTraverser(Hierarchy Hierarchy_F, java.util.Iterator vertices)
			{
				this.Hierarchy_F = Hierarchy_F;
				Hierarchy_F.GetType();
				this.vertices = vertices;
			}
		}

		/// <summary>
		/// hasMoreElements does the advancing and nextElement only returns the current leaf, so
		/// each nextElement must follow exactly one hasMoreElements, as in buildList; a second
		/// hasMoreElements call moves past a leaf.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(32), com.ms.vjsharp.cor.InnerAttribute, com.ms.vjsharp.cor.JavaInterfaces("1;java/util/Enumeration;")]
		public class LeavesEnumeration : System.Object, java.util.Enumeration
		{
			private java.util.Iterator iter;
			private Node leaf;
			private Hierarchy Hierarchy_F;
			public virtual bool hasMoreElements()
			{
				this.iterate();
				return (leaf != null);
			}
			public virtual System.Object nextElement()
			{
				return leaf;
			}
			private void  iterate()
			{
				if (iter == null)
				{
					return ;
				}
				leaf = null;
				// Stops at the first node without children; leaf stays null when the iterator runs
				// out, which ends the enumeration.
				while (iter.hasNext() && leaf == null)
				{
					Node node = (Node) iter.next();
					if (node.isLeaf())
					{
						leaf = node;
					}
				}
			}
			public LeavesEnumeration(Hierarchy Hierarchy_F)
			{
				this.Hierarchy_F = Hierarchy_F;
				Hierarchy_F.GetType();
				this.iter = Hierarchy_F.id2vertex.values().iterator();
				leaf = null;
			}
			new public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}

		/// <summary>
		/// Follows the same call order rule as LeavesEnumeration. A node with several leaf children
		/// is yielded once: break leaves the child loop, and the non-null leafParent ends the outer
		/// loop.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(32), com.ms.vjsharp.cor.InnerAttribute, com.ms.vjsharp.cor.JavaInterfaces("1;java/util/Enumeration;")]
		public class LeavesParentsEnumeration : System.Object, java.util.Enumeration
		{
			private java.util.Iterator iter;
			private Node leafParent;
			private Hierarchy Hierarchy_F;
			public virtual bool hasMoreElements()
			{
				this.iterate();
				return (leafParent != null);
			}
			public virtual System.Object nextElement()
			{
				return leafParent;
			}
			private void  iterate()
			{
				if (iter == null)
				{
					return ;
				}
				leafParent = null;
				while (iter.hasNext() && leafParent == null)
				{
					Node node = (Node) iter.next();
					java.util.Enumeration children = node.children();
					while (children.hasMoreElements())
					{
						Node child = (Node) children.nextElement();
						if (child.isLeaf())
						{
							leafParent = node;
							break;
						}
					}
				}
			}
			public LeavesParentsEnumeration(Hierarchy Hierarchy_F)
			{
				this.Hierarchy_F = Hierarchy_F;
				Hierarchy_F.GetType();
				this.iter = Hierarchy_F.id2vertex.values().iterator();
				leafParent = null;
			}
			new public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
	}
}
