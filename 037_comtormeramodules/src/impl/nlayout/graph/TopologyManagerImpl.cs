/*
 * Splits a graph into connected pieces and builds spanning trees and forests over it, each by
 * depth-first recursion from a start vertex. Each entry point first maps every vertex id to a
 * false mark in a HashMap. It then repeatedly picks an unmarked id and marks everything reachable
 * from it, until no false mark remains. Connected pieces come back as subsets, id lists or root
 * ids. Spanning trees hold new vertices carrying the originals' id, position, size and data,
 * joined by edge copies. HashMap key order decides which vertex starts each piece, except in the
 * hierarchical forest, which ranks candidates by edge counts.
 */
using System;
using java.util;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;
namespace com.tormera.modules.impl.nlayout.graph
{
	
	public class TopologyManagerImpl:TopologyManager
	{
		public TopologyManagerImpl()
		{
		}
		/// <summary>
		/// A null graph gives null, and a graph with no vertices gives an empty list.
		/// </summary>
		virtual public ArrayList getConnectedComponents(Graph graph)
		{
			if (graph == null)
			{
				return null;
			}
			ArrayList result = new ArrayList();
			java.util.HashMap hash = new java.util.HashMap();
			java.util.Iterator it = graph.verticesIds();
			while (it.hasNext())
			{
				hash.put(it.next(), java.lang.Boolean.FALSE);
			}
			GraphElementId firstId = getUnmarkedVertex(hash);
			while (firstId != null)
			{
				GraphSubset component = new GraphSubsetImpl();
				fill(graph, firstId, hash, component);
				result.add(component);
				firstId = getUnmarkedVertex(hash);
			}
			return result;
		}
		/// <summary>
		/// Uses the same walk as getConnectedComponents, but each component is a list of vertex ids
		/// in visiting order.
		/// </summary>
		virtual public ArrayList getConnectedComponentsVertexContents(Graph graph)
		{
			ArrayList result = new ArrayList();
			java.util.HashMap hash = new java.util.HashMap();
			java.util.Iterator it = graph.verticesIds();
			while (it.hasNext())
			{
				hash.put(it.next(), java.lang.Boolean.FALSE);
			}
			GraphElementId firstId = getUnmarkedVertex(hash);
			while (firstId != null)
			{
				ArrayList component = new ArrayList();
				fill(graph, firstId, hash, component);
				result.add(component);
				firstId = getUnmarkedVertex(hash);
			}
			return result;
		}
		/// <summary>
		/// Returns one id per component, the vertex its walk started from, without collecting the
		/// members.
		/// </summary>
		virtual public ArrayList getConnectedComponentsRoots(Graph graph)
		{
			ArrayList result = new ArrayList();
			java.util.HashMap hash = new java.util.HashMap();
			java.util.Iterator it = graph.verticesIds();
			while (it.hasNext())
			{
				hash.put(it.next(), java.lang.Boolean.FALSE);
			}
			GraphElementId firstId = getUnmarkedVertex(hash);
			while (firstId != null)
			{
				result.add(firstId);
				markComponentStartingFrom(graph, firstId, hash);
				firstId = getUnmarkedVertex(hash);
			}
			return result;
		}
		/// <summary>
		/// The mark is set before neighbours are visited, so a cycle stops at an already marked
		/// vertex; recursion depth grows with path length.
		/// </summary>
		private void  markComponentStartingFrom(Graph graph, GraphElementId id, java.util.HashMap unmarked)
		{
			if (((java.lang.Boolean) unmarked.get(id)).booleanValue())
			{
				return ;
			}
			unmarked.put(id, java.lang.Boolean.TRUE);
			ArrayList neighb = graph.getIncidentVertices(id);
			for (int i = 0; i < neighb.size(); i++)
			{
				markComponentStartingFrom(graph, ((GraphElement) neighb.get(i)).getId(), unmarked);
			}
		}
		private void  fill(Graph graph, GraphElementId id, java.util.HashMap unmarked, ArrayList component)
		{
			// Every neighbour id must be a key in the map, because the mark is unboxed without a
			// null check.
			if (((java.lang.Boolean) unmarked.get(id)).booleanValue())
			{
				return ;
			}
			unmarked.put(id, java.lang.Boolean.TRUE);
			ArrayList neighb = graph.getIncidentVertices(id);
			component.add(id);
			for (int i = 0; i < neighb.size(); i++)
			{
				fill(graph, ((GraphElement) neighb.get(i)).getId(), unmarked, component);
			}
		}
		private void  fill(Graph graph, GraphElementId id, java.util.HashMap unmarked, GraphSubset subset)
		{
			if (((java.lang.Boolean) unmarked.get(id)).booleanValue())
			{
				return ;
			}
			unmarked.put(id, java.lang.Boolean.TRUE);
			ArrayList neighb = graph.getIncidentVertices(id);
			// The vertex goes into group 1 and its incident simple edges into group 2.
			subset.addTo(graph.getVertex(id), 1);
			subset.addAllTo(graph.getIncidentSimpleEdges(id), 2);
			for (int i = 0; i < neighb.size(); i++)
			{
				fill(graph, ((GraphElement) neighb.get(i)).getId(), unmarked, subset);
			}
		}
		/// <summary>
		/// Scans from the start on each call and returns the first id, in map order, whose mark is
		/// false, or null when all are marked; getUnmarkedVertexId does the same.
		/// </summary>
		private GraphElementId getUnmarkedVertex(java.util.HashMap hash)
		{
			java.util.Iterator it = hash.keySet().iterator();
			while (it.hasNext())
			{
				GraphElementId id = (GraphElementId) it.next();
				if (!((java.lang.Boolean) hash.get(id)).booleanValue())
				{
					return id;
				}
			}
			return null;
		}
		virtual public Forest getSpanningTopologyForest(Graph graph)
		{
			Forest result = new ForestImpl();
			// An empty graph gives an empty forest.
			long vertCount = graph.getVerticesAmount();
			if (vertCount == 0)
			{
				return result;
			}
			java.util.HashMap status = getUnmarkedVerticesHash(graph);
			GraphElementId id = getUnmarkedVertexId(status);
			while (id != null)
			{
				Vertex root = graph.getVertex(id);
				// The root is the graph's own vertex object, while every other node is a copy.
				Tree tree = new TreeImpl(null, root);
				status.put(root.getId(), java.lang.Boolean.TRUE);
				spanTopologyDirect(graph, root, status, tree);
				result.addTree(tree);
				id = getUnmarkedVertexId(status);
			}
			return result;
		}
		private GraphElementId getUnmarkedVertexId(java.util.HashMap _unmarked)
		{
			java.util.Iterator it = _unmarked.keySet().iterator();
			while (it.hasNext())
			{
				System.Object id = it.next();
				if (!((java.lang.Boolean) _unmarked.get(id)).booleanValue())
				{
					return (GraphElementId) id;
				}
			}
			return null;
		}
		private void  spanTopologyDirect(Graph graph, Vertex vert, java.util.HashMap _status, Tree tree)
		{
			// Edges are followed in the order the graph lists them, and the first edge that
			// reaches an unmarked vertex claims it. With A–B, A–C and B–C, the tree from A gets B
			// under A and then C under B, and A–C is skipped.
			ArrayList outgoing = graph.getIncidentSimpleEdges(vert.getId());
			for (int i = 0; i < outgoing.size(); i++)
			{
				SimpleEdge edge = (SimpleEdge) outgoing.get(i);
				if (edge == null)
				{
					continue;
				}
				// getAnotherEndPoint gives the far end from vert, so edge direction plays no part
				// here.
				Vertex next = (Vertex) edge.getAnotherEndPoint(vert.getId());
				if (((java.lang.Boolean) _status.get(next.getId())).booleanValue())
				{
					continue;
				}
				Vertex copy = new VertexImpl(next.getId());
				copy.setPosition(next.getX(), next.getY());
				copy.setSize(next.getWidth(), next.getHeight());
				copy.setData(next.getData());
				tree.addNode(copy, vert, (SimpleEdge) edge.getCopy());
				// Marking after addNode but before recursing stops a later edge from attaching the
				// same vertex twice.
				_status.put(next.getId(), java.lang.Boolean.TRUE);
				spanTopologyDirect(graph, next, _status, tree);
			}
		}
		/// <summary>
		/// Returns null for an unknown root id; otherwise the tree covers only the root's
		/// component.
		/// </summary>
		virtual public Tree getSpanningTree(Graph graph, GraphElementId rootId)
		{
			Vertex root = graph.getVertex(rootId);
			if (root == null)
			{
				return null;
			}
			Tree tree = new TreeImpl(null, root);
			java.util.HashMap _status = new java.util.HashMap();
			java.util.Iterator it = graph.verticesIds();
			while (it.hasNext())
			{
				GraphElementId id = (GraphElementId) it.next();
				_status.put(graph.getVertex(id).getId(), java.lang.Boolean.FALSE);
			}
			_status.put(rootId, java.lang.Boolean.TRUE);
			spanTopologyDirect(graph, root, _status, tree);
			return tree;
		}
		private java.util.HashMap getUnmarkedVerticesHash(Graph graph)
		{
			java.util.HashMap result = new java.util.HashMap();
			java.util.Iterator it = graph.verticesIds();
			while (it.hasNext())
			{
				GraphElementId id = (GraphElementId) it.next();
				result.put(graph.getVertex(id).getId(), java.lang.Boolean.FALSE);
			}
			return result;
		}
		/// <summary>
		/// Roots come from getNextRoot. Within each tree, hierarchical edges are expanded before
		/// the others. An empty graph gives an empty forest.
		/// </summary>
		virtual public Forest getSpanningHierarchicalForest(Graph graph, bool inverseHierarchy)
		{
			Forest result = new ForestImpl();
			if (graph.isEmpty())
			{
				return result;
			}
			java.util.HashMap unmarked = getUnmarkedVerticesHash(graph);
			// Caches each vertex's edge count across root picks, so each count is requested from
			// the graph at most once.
			java.util.HashMap inOutEdgesHash = new java.util.HashMap();
			Vertex root = getNextRoot(graph, unmarked, inOutEdgesHash, inverseHierarchy);
			while (root != null)
			{
				Tree tree = new TreeImpl(null, root);
				unmarked.put(root.getId(), java.lang.Boolean.TRUE);
				topSpanHierarch(graph, root
                    , tree, unmarked
                    , inverseHierarchy);
                result.addTree(tree);
				root = getNextRoot(graph, unmarked, inOutEdgesHash, inverseHierarchy);
			}
			return result;
		}
		/// <summary>
		/// Picks the unmarked vertex with the most incoming simple edges, or the most outgoing when
		/// inverse is set, and returns null once all are marked. Ties keep the first in map order
		/// because the test is strictly greater; counts 0, 3, 3 pick the first vertex with 3.
		/// </summary>
		private Vertex getNextRoot(Graph graph, java.util.HashMap unmarked, java.util.HashMap inOutEdgesHash, bool inverse)
		{
			java.util.Iterator it = unmarked.keySet().iterator();
			GraphElementId id = null;
			int max = System.Int32.MinValue;
			while (it.hasNext())
			{
				GraphElementId temp = (GraphElementId) it.next();
				
				if (((java.lang.Boolean) unmarked.get(temp)).booleanValue())
				{
					continue;
				}
				
				System.Object ioEdgesAmount = inOutEdgesHash.get(temp);
				if (ioEdgesAmount == null)
				{
					if (inverse)
					{
						ioEdgesAmount = new java.lang.Integer(graph.getOutgoingSimpleEdges(temp).size());
					}
					else
					{
						ioEdgesAmount = new java.lang.Integer(graph.getIncomingSimpleEdges(temp).size());
					}
					inOutEdgesHash.put(temp, ioEdgesAmount);
				}
				int currInOutEdgesAmount = ((java.lang.Integer) ioEdgesAmount).intValue();
				if (currInOutEdgesAmount > max)
				{
					max = currInOutEdgesAmount;
					id = temp;
				}
			}
			if (id == null)
			{
				return null;
			}
			return graph.getVertex(id);
		}
		/// <summary>
		/// At each vertex, hierarchical edges are expanded before non-hierarchical ones. The
		/// preference is only local, since deeper vertices walk their own non-hierarchical edges
		/// during this first loop.
		/// </summary>
		private void  topSpanHierarch(Graph graph, Vertex vert, Tree tree, java.util.HashMap _status, bool inverse)
		{
			GraphElementId myId = vert.getId();
			ArrayList edges = graph.getIncidentSimpleEdges(myId);
			SimpleEdge edge;
			Vertex next;
			Vertex nextCopy;
			ArrayList nonHierarchical = null;
			for (int i = 0; i < edges.size(); i++)
			{
				edge = (SimpleEdge) edges.get(i);
				if (edge == null)
				{
					continue;
				}
				if (edge.isHierarchical())
				{
					next = (Vertex) edge.getAnotherEndPoint(vert.getId());
					if (((java.lang.Boolean) _status.get(next.getId())).booleanValue())
					{
						continue;
					}
					nextCopy = new VertexImpl(next.getId());
					nextCopy.setPosition(next.getX(), next.getY());
					nextCopy.setSize(next.getWidth(), next.getHeight());
					nextCopy.setData(next.getData());
					tree.addNode(nextCopy, vert, (SimpleEdge) edge.getCopy());
					_status.put(next.getId(), java.lang.Boolean.TRUE);
					topSpanHierarch(graph, next, tree, _status, inverse);
				}
				else
				{
					if (nonHierarchical == null)
					{
						nonHierarchical = new ArrayList();
					}
					nonHierarchical.add(edge);
				}
			}
			// Held-back edges recheck the mark, because the hierarchical recursion may have
			// claimed their far vertex in the meantime.
			if (nonHierarchical != null)
			{
				for (int i = 0; i < nonHierarchical.size(); i++)
				{
					edge = (SimpleEdge) nonHierarchical.get(i);
					if (edge == null)
					{
						continue;
					}
					next = (Vertex) edge.getAnotherEndPoint(vert.getId());
					if (((java.lang.Boolean) _status.get(next.getId())).booleanValue())
					{
						continue;
					}
					nextCopy = new VertexImpl(next.getId());
					nextCopy.setPosition(next.getX(), next.getY());
					nextCopy.setSize(next.getWidth(), next.getHeight());
					nextCopy.setData(next.getData());
					tree.addNode(nextCopy, vert, (SimpleEdge) edge.getCopy());
					_status.put(next.getId(), java.lang.Boolean.TRUE);
					topSpanHierarch(graph, next, tree, _status, inverse);
				}
			}			
		}
	}
}
