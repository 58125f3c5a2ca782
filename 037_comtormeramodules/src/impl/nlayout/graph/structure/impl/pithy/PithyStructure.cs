/*
 * Keeps a graph in two hash maps keyed by element id: one maps edge ids to edges, the other maps
 * vertex ids to PithyVertex wrappers that hold each vertex's edge, neighbour and child lists.
 * addEdge registers missing endpoint vertices through addVertex before linking the edge into both
 * endpoints' lists. deleteEdge and deleteStar undo those links so the wrappers and the edge map
 * stay in step. Queries look up the wrapper by id and return its lists, or
 * CollectionUtil.EMPTY_LIST for a null or unknown id. Vertices and edges come back in hash-map
 * order, not insertion order.
 */
using System;
using System.Collections;

namespace com.tormera.modules.impl.nlayout.graph.structure.impl.pithy
{
	
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/structure/GraphStructure;")]
	public class PithyStructure : com.tormera.modules.nlayout.graph.structure.GraphStructure
	{
		/// <summary> edgeId -> SimpleEdge.
		/// </summary>
		private java.util.HashMap edgeMap;
		/// <summary> vertexId -> PithyVertex.
		/// </summary>
		private java.util.HashMap vertexMap;
		public PithyStructure()
		{
			edgeMap = new java.util.HashMap();
			vertexMap = new java.util.HashMap();
		}
		
		/// <summary>
		/// Returns false only when no id can be taken from the vertex. An id already stored keeps
		/// its existing wrapper, so adding a vertex again does not reset its edge lists, but the
		/// vertex is still offered to its parent, where addChild skips ids already listed. The
		/// parent link is made only if the parent was added earlier; adding the parent afterwards
		/// does not pick up children added before it.
		/// </summary>
		public virtual bool addVertex(com.tormera.modules.nlayout.graph.Vertex vertex)
		{
			PithyStructure _gen = this;
			com.tormera.modules.nlayout.identification.GraphElementId id = GraphUtil.getElementId(vertex);
			if (id == null)
				return false;
			PithyVertex pithyVert = _gen.getPithyVertex(id);
			if (pithyVert == null)
			{
				pithyVert = new PithyVertex(vertex);
				vertexMap.put(id, pithyVert);
			}
			PithyVertex pithyParent = _gen.getPithyVertex(GraphUtil.getElementId(((com.tormera.modules.nlayout.graph.GraphElement) vertex).getParent()));
			if (pithyParent != null)
				pithyParent.addChild(vertex);
			return true;
		}
		
		public virtual bool addEdge(com.tormera.modules.nlayout.graph.SimpleEdge edge)
		{
			PithyStructure _gen = this;
			if (edge == null || ((com.tormera.modules.nlayout.graph.GraphElement) edge).getId() == null)
				return false;
			edgeMap.put(((com.tormera.modules.nlayout.graph.GraphElement) edge).getId(), edge);
			PithyVertex start = _gen.getPithyVertex(((com.tormera.modules.nlayout.graph.GraphElement) edge.getStartVertex()).getId());
			PithyVertex end = _gen.getPithyVertex(((com.tormera.modules.nlayout.graph.GraphElement) edge.getEndVertex()).getId());
			// A missing endpoint is registered through addVertex and then looked up again, so the
			// wrapper linked below is the one held in vertexMap.
			if (start == null)
			{
				addVertex(edge.getStartVertex());
				start = _gen.getPithyVertex(((com.tormera.modules.nlayout.graph.GraphElement) edge.getStartVertex()).getId());
			}
			if (end == null)
			{
				addVertex(edge.getEndVertex());
				end = _gen.getPithyVertex(((com.tormera.modules.nlayout.graph.GraphElement) edge.getEndVertex()).getId());
			}
			// A false direction swaps the roles: the edge is recorded as incoming at its start
			// vertex and outgoing at its end vertex, and deleteEdge follows the same rule when
			// unlinking.
			if (((com.tormera.modules.nlayout.graph.Edge) edge).getDirection())
			{
				start.addOutgoingEdge(edge);
				end.addIncomingEdge(edge);
			}
			else
			{
				start.addIncomingEdge(edge);
				end.addOutgoingEdge(edge);
			}
			// addIncidentVertex drops duplicates, so two parallel edges between A and B leave one
			// neighbour entry on each side; after a self-loop a vertex lists itself.
			start.addIncidentVertex(end);
			end.addIncidentVertex(start);
			return true;
		}
		
		/// <summary>
		/// Resolves each incident edge of a to the wrappers of its two ends and matches in either
		/// orientation, so direction is ignored.
		/// </summary>
		private bool hasEdgeBetween(PithyVertex a, PithyVertex b)
		{
			java.util.Iterator it = a.getIncidentEdges().iterator();
			while (it.hasNext())
			{
				com.tormera.modules.nlayout.graph.SimpleEdge e = (com.tormera.modules.nlayout.graph.SimpleEdge) it.next();
				PithyVertex s = getPithyVertex(((com.tormera.modules.nlayout.graph.GraphElement) e.getStartVertex()).getId());
				PithyVertex t = getPithyVertex(((com.tormera.modules.nlayout.graph.GraphElement) e.getEndVertex()).getId());
				if ((s == a && t == b) || (s == b && t == a))
					return true;
			}
			return false;
		}
		
		private PithyVertex getPithyVertex(com.tormera.modules.nlayout.identification.GraphElementId id)
		{
			return (PithyVertex) vertexMap.get(id);
		}
		
		public virtual com.tormera.modules.nlayout.graph.Vertex getVertex(com.tormera.modules.nlayout.identification.GraphElementId id)
		{
			PithyStructure _gen = this;
			if (id == null)
				return null;
			PithyVertex vert = _gen.getPithyVertex(id);
			return vert != null ? vert.getVertex() : null;
		}
		
		/// <summary>
		/// Returns the vertex whose id the key set yields first, which depends on hash order rather
		/// than on which vertex was added first; returns null when nothing is stored.
		/// </summary>
		public virtual com.tormera.modules.nlayout.graph.Vertex getVertex()
		{
			if (isEmpty())
				return null;
			return getVertex((com.tormera.modules.nlayout.identification.GraphElementId) vertexMap.keySet().iterator().next());
		}
		
		public virtual com.tormera.modules.nlayout.graph.SimpleEdge getEdge(com.tormera.modules.nlayout.identification.GraphElementId id)
		{
			if (id == null)
				return null;
			return (com.tormera.modules.nlayout.graph.SimpleEdge) edgeMap.get(id);
		}
		
		/// <summary>
		/// PithyVertex.getIncidentEdges builds a new list on each call, so a caller may delete
		/// edges while walking the result, as deleteStar does.
		/// </summary>
		public virtual java.util.ArrayList getIncidentEdges(com.tormera.modules.nlayout.identification.GraphElementId vertexId)
		{
			PithyStructure _gen = this;
			if (vertexId == null)
				return com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.EMPTY_LIST;
			PithyVertex vert = _gen.getPithyVertex(vertexId);
			return vert != null ? vert.getIncidentEdges() : com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.EMPTY_LIST;
		}
		
		public virtual java.util.ArrayList getIncomingEdges(com.tormera.modules.nlayout.identification.GraphElementId vertexId)
		{
			PithyStructure _gen = this;
			if (vertexId == null)
				return com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.EMPTY_LIST;
			PithyVertex vert = _gen.getPithyVertex(vertexId);
			return vert != null ? vert.getIncomingEdges() : com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.EMPTY_LIST;
		}
		
		public virtual java.util.ArrayList getOutgoingEdges(com.tormera.modules.nlayout.identification.GraphElementId vertexId)
		{
			PithyStructure _gen = this;
			if (vertexId == null)
				return com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.EMPTY_LIST;
			PithyVertex vert = _gen.getPithyVertex(vertexId);
			return vert != null ? vert.getOutgoingEdges() : com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.EMPTY_LIST;
		}
		
		
		public virtual java.util.ArrayList getChildren(com.tormera.modules.nlayout.identification.GraphElementId vertexId)
		{
			PithyStructure _gen = this;
			if (vertexId == null)
				return com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.EMPTY_LIST;
			PithyVertex vert = _gen.getPithyVertex(vertexId);
			return vert != null ? vert.getChildren() : com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.EMPTY_LIST;
		}
		
		/// <summary>
		/// Neighbours are stored as wrappers, so they are copied into a new list of the wrapped
		/// Vertex objects.
		/// </summary>
		public virtual java.util.ArrayList getIncidentVertices(com.tormera.modules.nlayout.identification.GraphElementId vertexId)
		{
			PithyStructure _gen = this;
			if (vertexId == null)
				return com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.EMPTY_LIST;
			PithyVertex vertex = _gen.getPithyVertex(vertexId);
			java.util.ArrayList pithyVertices = vertex != null ? vertex.getIncidentVertices() : null;
			if (pithyVertices == null)
				return com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.EMPTY_LIST;
			java.util.ArrayList resultVertices = new java.util.ArrayList();
			java.util.Iterator lit = pithyVertices.iterator();
			while (lit.hasNext())
			{
				resultVertices.add(((PithyVertex) lit.next()).getVertex());
			}
			return resultVertices;
		}
		
		/// <summary>
		/// Removes a vertex together with every edge that touches it. The parent's child entry is
		/// cut first, while the wrapper can still be found. Edges then go through deleteEdge so the
		/// other endpoints' lists are cleaned, and leftover neighbour entries are dropped before
		/// the map entry is removed. Returns true only if every edge deletion and the map removal
		/// succeed; all steps still run after a failure.
		/// </summary>
		public virtual bool deleteStar(com.tormera.modules.nlayout.identification.GraphElementId vertexId)
		{
			PithyStructure _gen = this;
			if (vertexId == null)
				return false;
			PithyVertex vert = _gen.getPithyVertex(vertexId);
			if (vert == null)
				return false;
			bool res = true;
			bool tres = true;
			// remove from parent's children list.
			PithyVertex parent = _gen.getPithyVertex(GraphUtil.getElementId(((com.tormera.modules.nlayout.graph.GraphElement) vert.getVertex()).getParent()));
			if (parent != null)
				parent.removeChild(vert.getVertex());
			java.util.Iterator it = getIncidentEdges(vertexId).iterator();
			while (it.hasNext())
			{
				tres = deleteEdge(((com.tormera.modules.nlayout.graph.GraphElement) ((com.tormera.modules.nlayout.graph.SimpleEdge) it.next())).getId());
				res = res && tres ? true : false;
			}
			java.util.Iterator vit = vert.getIncidentVertices().iterator();
			PithyVertex curVert = null;
			while (vit.hasNext())
			{
				curVert = (PithyVertex) vit.next();
				// Skips the vertex itself, which is in its own list after a self-loop.
				if (!curVert.Equals(vert))
					curVert.removeIncidentVertex(vert);
			}
			bool src = vertexMap.remove(vertexId) != null ? true : false;
			res = res && src ? true : false;
			return res;
		}
		
		/// <summary>
		/// A missing endpoint wrapper makes the result false, but the edge is still unlinked from
		/// the other endpoint and removed from edgeMap.
		/// </summary>
		public virtual bool deleteEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId)
		{
			PithyStructure _gen = this;
			if (edgeId == null)
				return false;
			com.tormera.modules.nlayout.graph.SimpleEdge edge = (com.tormera.modules.nlayout.graph.SimpleEdge) edgeMap.get(edgeId);
			if (edge == null)
				return false;
			bool res = true;
			PithyVertex start = _gen.getPithyVertex(((com.tormera.modules.nlayout.graph.GraphElement) edge.getStartVertex()).getId());
			PithyVertex end = _gen.getPithyVertex(((com.tormera.modules.nlayout.graph.GraphElement) edge.getEndVertex()).getId());
			if (start != null)
			{
				if (((com.tormera.modules.nlayout.graph.Edge) edge).getDirection())
					start.removeOutgoingEdge(edge);
				else
					start.removeIncomingEdge(edge);
			}
			else
			{
				res = false;
			}
			if (end != null)
			{
				if (((com.tormera.modules.nlayout.graph.Edge) edge).getDirection())
					end.removeIncomingEdge(edge);
				else
					end.removeOutgoingEdge(edge);
			}
			else
			{
				res = false;
			}
			// Runs after both endpoint lists are updated, so hasEdgeBetween sees only the
			// remaining edges. With two parallel edges between A and B, deleting one keeps A and B
			// as neighbours, and deleting the second drops them.
			if (start != null && end != null && !_gen.hasEdgeBetween(start, end))
			{
				start.removeIncidentVertex(end);
				end.removeIncidentVertex(start);
			}
			bool src = edgeMap.remove(edgeId) != null ? true : false;
			return res && src ? true : false;
		}
		
		/// <returns> true in successfull cases, otherwise - false.
		/// </returns>
		public virtual bool deleteElement(com.tormera.modules.nlayout.identification.GraphElementId elementId)
		{
			// Vertex ids are checked first, so an id present in both maps deletes the vertex and
			// its edges; an id in neither map returns false.
			if (elementId == null)
				return false;
			
		    if (vertexMap.containsKey(elementId))
		        return deleteStar(elementId);
		
		    return edgeMap.containsKey(elementId) && deleteEdge(elementId);
		}
		
		public virtual bool isEmpty()
		{
			return getVerticesAmount() == 0;
		}
		
		public virtual int getVerticesAmount()
		{
			return vertexMap.size();
		}
		
		public virtual int getEdgesAmount()
		{
			return edgeMap.size();
		}
		
		public virtual java.util.Iterator verticesIds()
		{
			return vertexMap.keySet().iterator();
		}
		
		/// <summary>
		/// Unlike edges(), which yields the stored edges directly, this unwraps each value so
		/// callers receive Vertex objects, not PithyVertex wrappers.
		/// </summary>
		public virtual java.util.Iterator vertices()
		{
			return new VertexIterator(this);
		}


	    /// <summary>
	    /// Its remove method does nothing, so the structure cannot be changed through this
	    /// iterator.
	    /// </summary>
	    [com.ms.vjsharp.cor.JavaInterfaces("1;java/util/Iterator;")]
	    public class VertexIterator : java.util.Iterator
	    {
	        public virtual bool hasNext()
	        {
	            return iterator.hasNext();
	        }
	        
	        public virtual object next()
	        {
	            return ((PithyVertex) iterator.next()).getVertex();
	        }
	        
	        public virtual void  remove()
	        {
	        }
	        public VertexIterator(PithyStructure c)
	        {
	            owner = c;
	            // Iterates the live value view of vertexMap; java.util.HashMap iterators fail
	            // after later structural changes to the map.
	            iterator = owner.vertexMap.values().iterator();
	        }
	        private java.util.Iterator iterator;
	        private PithyStructure owner;
	    }
    	
	    public virtual java.util.Iterator edgesIds()
		{
			return edgeMap.keySet().iterator();
		}
		
		public virtual java.util.Iterator edges()
		{
			return edgeMap.values().iterator();
		}
		
		public virtual bool containsVertex(com.tormera.modules.nlayout.identification.GraphElementId vertexId)
		{
			return vertexMap.keySet().contains(vertexId);
		}
		
		public virtual bool containsEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId)
		{
			return edgeMap.keySet().contains(edgeId);
		}
		
		/// <summary>
		/// Prints each vertex id with its wrapper's text, then each edge as id:(startId, endId);
		/// for example, an edge e1 from A to B prints as e1:(A, B);.
		/// </summary>
		public override System.String ToString()
		{
			PithyStructure _gen = this;
			System.Text.StringBuilder buf = new System.Text.StringBuilder("\nvertices:{\n");
			java.util.Iterator vit = vertexMap.keySet().iterator();
			com.tormera.modules.nlayout.identification.GraphElementId curId = null;
			while (vit.hasNext())
			{
				curId = (com.tormera.modules.nlayout.identification.GraphElementId) vit.next();
				buf.Append("\tid =");
				buf.Append(curId);
				buf.Append(" ");
				buf.Append(_gen.getPithyVertex(curId));
				buf.Append(";\n");
			}
			buf.Append("\n}\nedges:{\n");
			java.util.Iterator eit = edgeMap.keySet().iterator();
			com.tormera.modules.nlayout.graph.SimpleEdge curEdge = null;
			while (eit.hasNext())
			{
				curEdge = (com.tormera.modules.nlayout.graph.SimpleEdge) edgeMap.get(eit.next());
				buf.Append(((com.tormera.modules.nlayout.graph.GraphElement) curEdge).getId());
				buf.Append(":(");
				buf.Append(((com.tormera.modules.nlayout.graph.GraphElement) curEdge.getStartVertex()).getId());
				buf.Append(", ");
				buf.Append(((com.tormera.modules.nlayout.graph.GraphElement) curEdge.getEndVertex()).getId());
				buf.Append(");");
			}
			buf.Append("\n}");
			return buf.ToString();
		}
		
		/// <summary>
		/// Draws every vertex before any edge, so edges end up on top. Each stored vertex must be a
		/// VertexImpl and each edge an EdgeImpl, or the cast throws.
		/// </summary>
		public virtual void  paint(java.awt.Graphics g)
		{
			java.util.Iterator it = verticesIds();
			while (it.hasNext())
			    ((VertexImpl) getVertex((com.tormera.modules.nlayout.identification.GraphElementId) it.next())).paint(g);
			it = edgesIds();
			while (it.hasNext())
				((EdgeImpl) getEdge((com.tormera.modules.nlayout.identification.GraphElementId) it.next())).paint(g);
		}
		
		/// <summary>
		/// base.MemberwiseClone makes a shallow copy, so the clone shares edgeMap and vertexMap
		/// with this structure.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
