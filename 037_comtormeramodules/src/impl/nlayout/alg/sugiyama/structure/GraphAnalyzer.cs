/*
 * Splits a graph into strongly connected sets with a path-based depth-first search that contracts
 * each cycle it finds into one stack entry. Four maps keyed by vertex id hold the shared state:
 * the current set list of each vertex, the vertices not yet finished, each vertex's remaining
 * incident-vertex list, and whether it has been pushed. extractStronglyConnoctedSubsets seeds
 * these maps, starts a search from every vertex in turn, and then collects each distinct set list
 * under a fresh gray id. It prints that result and returns it; an empty graph returns an empty
 * map.
 */
using System;

using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.geometry;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.structure
{
	
	using Vertex = com.tormera.modules.nlayout.graph.Vertex;
	using Edge = com.tormera.modules.nlayout.graph.Edge;
	using ListUtil = com.tormera.modules.nlayout.geometry.ListUtil;
	using Graph = com.tormera.modules.nlayout.graph.Graph;
	using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
	using IdGenerator = com.tormera.modules.nlayout.identification.IdGenerator;
	using ArrayList = java.util.ArrayList;
	using Stack = java.util.Stack;
	using TreeMap = java.util.TreeMap;

	public abstract class GraphAnalyzer
	{
		
		public static TreeMap extractStronglyConnoctedSubsets(Graph graph)
		{
			TreeMap resultMap = new TreeMap();
			if (graph.isEmpty())
			{
				return resultMap;
			}
			TreeMap l_sccMap = new TreeMap();
			Stack searchStack = new Stack();
			TreeMap onStackStatusMap = new TreeMap();
			TreeMap aViMap = new TreeMap();
			TreeMap vertexMap = new TreeMap();
			
			java.util.Iterator iter = graph.verticesIds();
            while (iter.hasNext())
            {
                GraphElementId vertexElementId = (GraphElementId)iter.next();
				
				{
					ArrayList oneScc = new ArrayList();
					Vertex currentVertex = (Vertex) graph.getVertex(vertexElementId);
					// Every vertex starts as a one-member set and is unfinished, with a neighbour
					// list copied from its incident vertices.
					oneScc.add(currentVertex);
					l_sccMap.put(vertexElementId, oneScc);
					vertexMap.put(vertexElementId, currentVertex);
                    aViMap.put(vertexElementId, graph.getIncidentVertices(vertexElementId));
					onStackStatusMap.put(vertexElementId, java.lang.Boolean.FALSE);
				}
			}
			iter = graph.verticesIds();
            while (iter.hasNext())
            {
                GraphElementId vertexElementId = (GraphElementId)iter.next();
				onStackStatusMap.put(vertexElementId, java.lang.Boolean.TRUE);
				
				searchStack.push((Vertex) graph.getVertex(vertexElementId));
				
				processCurrentVertex(l_sccMap, vertexMap, aViMap, searchStack, graph, onStackStatusMap);
			}
			
			
			// Merged members share one list object, so after a list is emitted every member's
			// entry is set to null to keep the list from being emitted again. A put on an existing
			// key changes only the value, so the key iterator stays valid.
			iter = l_sccMap.keySet().iterator();
            while (iter.hasNext())
            {
                GraphElementId elementId = (GraphElementId)iter.next();
                ArrayList oneScc = (ArrayList)l_sccMap.get(elementId);
                if (oneScc == null)
					continue;
				resultMap.put(graph.getIdGenerator().getGrayId(), oneScc);
				for (int i = 0; i < oneScc.size(); i++)
				{
					l_sccMap.put(((Vertex) oneScc.get(i)).getId(), null);
				}
			}
			
			outputResult(resultMap);
			
			return resultMap;
		}

        private static void processCurrentVertex(TreeMap l_sccMap, TreeMap vertexMap, TreeMap aViMap, Stack searchStack, Graph graph, TreeMap onStackStatusMap)
		{
			// The loop walks the top of the stack. A vertex with no unfinished neighbours left is
			// finished: it leaves vertexMap and is popped.
			while (!searchStack.isEmpty())
			{
				Vertex currentVertex = (Vertex) searchStack.peek();
                GraphElementId currentVertexId = currentVertex.getId();
				ArrayList allII = getAllII(aViMap, vertexMap, currentVertexId);
				if (allII.size() == 0)
				{
					vertexMap.remove(currentVertexId);
					searchStack.pop();
					
					continue;
				}
				else
				{
					Vertex currentVertexII = null;
					Vertex upperPoppedVertex = null;
					GraphElementId currentVertexIINiz = null;
					GraphElementId ssIdNiz = null;
					
					java.util.Iterator dato = allII.iterator();
					if (dato.hasNext())
					{
						currentVertexII = (Vertex) dato.next();
						currentVertexIINiz = currentVertexII.getId();
						// The first unfinished neighbour w is already marked, which means it lies
						// on the current path and closes a cycle. Entries are popped down to w,
						// folding each popped vertex's neighbours and set list into w's. With
						// stack [A,B,C] and C pointing back at A, the set grows as [A], then
						// [A,C], then [A,C,B], and the loop stops when A itself is popped. If the
						// stack runs out before w appears, the search from this start vertex ends.
						if (((java.lang.Boolean) onStackStatusMap.get(currentVertexIINiz)).booleanValue())
						{
							while (true)
							{
								if (searchStack.isEmpty())
								{
									return ;
								}
								upperPoppedVertex = (Vertex) searchStack.pop();
								ssIdNiz = upperPoppedVertex.getId();
								vertexMap.remove(ssIdNiz);
								
								
								aViMap.put(currentVertexIINiz, concat((ArrayList) aViMap.get(ssIdNiz), (ArrayList) aViMap.get(currentVertexIINiz)));
								ArrayList l_scc3 = concat((ArrayList) l_sccMap.get(currentVertexIINiz), (ArrayList) l_sccMap.get(ssIdNiz));
								
								l_sccMap.put(currentVertexIINiz, l_scc3);
								
								if (((java.lang.Comparable) ssIdNiz).compareTo(currentVertexIINiz) == 0)
                                {
                                    break;
                                }
							}
							
							// Points every member at the merged list so that later lookups by any
							// member id see the whole set.
							ArrayList everySccVertex = (ArrayList) l_sccMap.get(currentVertexIINiz);
							for (int i = 0; i < everySccVertex.size(); i++)
							{
								l_sccMap.put(((Vertex) everySccVertex.get(i)).getId(), everySccVertex);
							}
							
							// After merging, w's list can name w itself; removing it keeps the
							// contracted entry from picking itself. The last popped vertex is w,
							// so pushing it back puts the contracted set on top of the stack as an
							// unfinished entry.
							ListUtil.remove((ArrayList) aViMap.get(currentVertexIINiz), currentVertexII);
							
							searchStack.push(upperPoppedVertex);
							vertexMap.put(ssIdNiz, upperPoppedVertex);
						}
						else
						{
							// An unvisited neighbour is descended into. The connecting vertex is
							// removed from both lists so the same link is not followed again from
							// either end.
							searchStack.push(currentVertexII);
							onStackStatusMap.put(currentVertexIINiz, java.lang.Boolean.TRUE);
							
							ListUtil.remove((ArrayList) aViMap.get(currentVertexIINiz), currentVertex);
							ListUtil.remove((ArrayList) aViMap.get(currentVertexId), currentVertexII);
						}
						
					}
				}
			}
		}
		
		/// <summary>
		/// Keeps only the listed neighbours that are still unfinished, in list order. The caller
		/// uses just the first of them.
		/// </summary>
		private static ArrayList getAllII(TreeMap aViMap, TreeMap vertexMap, GraphElementId currentVertexId)
		{
			ArrayList bla = (ArrayList) aViMap.get(currentVertexId);
			ArrayList reallyToProcessStatus = new ArrayList();
			
			Vertex currentVertexInVi;
			java.util.Iterator iter = bla.iterator();
			while (iter.hasNext())
			{
				currentVertexInVi = (Vertex) iter.next();
                if (vertexMap.containsKey(currentVertexInVi.getId()))
				{
					reallyToProcessStatus.add(currentVertexInVi);
				}
			}
			return reallyToProcessStatus;
		}
		
		/// <summary>
		/// Returns a new list holding first, then the items of second that are not already present;
		/// [a,b] with [b,c] gives [a,b,c]. The contains check is a linear scan, so the cost grows
		/// with the product of the two sizes.
		/// </summary>
		private static ArrayList concat(ArrayList first, ArrayList second)
		{
			ArrayList retVector = new ArrayList();
			ListUtil.addAll(retVector, first);
			
			System.Object currentElement;
			java.util.Iterator iter = second.iterator();
			while (iter.hasNext())
			{
				currentElement = iter.next();
				if (retVector.contains(currentElement))
					continue;
				retVector.add(currentElement);
			}
			
			return retVector;
		}
		
		private static void  outputResult(TreeMap resultMap)
		{
			// Prints each set id followed by its member ids, each member followed by ", ", one set
			// per line.
			System.Text.StringBuilder sbuf = new System.Text.StringBuilder("sccs:\n");
			java.util.Iterator sccIdsIter = resultMap.keySet().iterator();
			while (sccIdsIter.hasNext())
			{
                GraphElementId sccId = (GraphElementId)sccIdsIter.next();
				sbuf.Append(sccId);
				sbuf.Append(": ");
				ArrayList sccVertices = (ArrayList) resultMap.get(sccId);
				for (int i = 0; i < sccVertices.size(); i++)
				{
					sbuf.Append(((Vertex) sccVertices.get(i)).getId());
					sbuf.Append(", ");
				}
				sbuf.Append("\n");
			}
			Console.Out.WriteLine(sbuf.ToString());
		}
	}

}
