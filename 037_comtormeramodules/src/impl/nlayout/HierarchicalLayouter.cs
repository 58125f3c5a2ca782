using System;
using System.Collections;
namespace com.tormera.modules.impl.nlayout
{
	using System;
	using java.awt;
	using com.tormera.modules.nlayout.algorithm;
	using com.tormera.modules.nlayout.graph;
	using com.tormera.modules.nlayout.graph.edge;
	using com.tormera.modules.nlayout.identification;
	using com.tormera.modules.impl.nlayout.graph;
	using com.tormera.modules.impl.nlayout.util.operation;
	
	public class HierarchicalLayouter
	{
		
		private GraphImpl graph;
		
		private AlgorithmWrapper algotithm;
		
		private GraphElementId graphGrayId;
		
		/// <summary> Constructs new layoutable graph composer with specified algorithm and graph.
		/// 
		/// </summary>
		/// <param name="algorithm"> algorithm that is used to
		/// </param>
		/// <param name="graph">     a graph that will be laid out.
		/// 
		/// </param>
		public HierarchicalLayouter(AlgorithmWrapper algorithm, GraphImpl graph)
		{
			this.algotithm = algorithm;
			this.graph = graph;
			// The gray id counter is saved here and put back when the layout ends, so the ids
			// handed out to the temporary graph are used again next time.
			this.graphGrayId = this.graph.getIdGenerator().getGrayId().copy();
		}
		
		
		/// <summary> Calls algorithm to layout department graph of specified case.
		/// 
		/// </summary>
		/// <param name="request">     request that contains graph to layout.
		/// </param>
		/// <param name="response">    response object.
		/// </param>
		/// <param name="algorithmName">   algorithm to layout
		/// </param>
		public virtual void  doLayout(ManagerRequest request, ManagerResponse response, System.String algorithmName)
		{
			// used to measure doLayout execution time
			long time = java.lang.System.currentTimeMillis();
			
			// at first we yust check if passed objects are not null. 
			if (request == null || response == null)
			{
				return ;
			}
			
			// at second if there is no errors and there is a concrete algorithm to do it
			if (this.graph == null || graph.isEmpty() || this.algotithm == null)
			{
				return ;
			}
			
			IdGenerator idGen = this.graph.getIdGenerator();
			if (idGen == null)
			{
				return ;
			}
			
			// The algorithm works on a flat copy holding only the top-level children; each copied
			// element keeps the original id in its data so the result can be mapped back.
			GraphImpl temGraph = new GraphImpl(idGen.getGrayId());
			temGraph.setIdGenerator(idGen);
			
			java.util.ArrayList children = this.graph.getChildren((GraphElementId) null);
			if (children == null || children.size() == 0)
			{
				return ;
			}
			
			// pick child edges
			java.util.ArrayList tSEdges = CollectionUtil.getNonNullArray(graph.pickUpChildSimpleEdges(((GraphElementImpl) this.graph).getId()));
			java.util.TreeMap idMap = new java.util.TreeMap();
			
			Point pos = new Point(0, 0);
			Dimension size = new Dimension(0, 0);
			
			// merges graph vertices
			for (int i = 0; i < children.size(); i++)
			{
				VertexImpl graphVertex = (VertexImpl) children.get(i);
				GraphElementId graphVertexId = graphVertex.getId();
				GraphElementId vertexId = idGen.getGrayId();
				
				graphVertex.getPositionTo(pos);
				graphVertex.getSizeTo(size);
				VertexImpl vertex = new VertexImpl(vertexId, pos, size);
				vertex.setData(graphVertexId);
				temGraph.addVertex(vertex);
				
				idMap.put(graphVertexId, vertexId);
			}
			
			// merges graph edges
			for (int i = 0; i < tSEdges.size(); i++)
			{
				SimpleEdgeImpl edge = (SimpleEdgeImpl) tSEdges.get(i);
				GraphElementId edgeId = edge.getId();
				GraphElementId newEdgeId = idGen.getGrayId();
				
				// The ends of an edge inside a nested vertex are moved up to the top-level child
				// that contains it.
				GraphElementId start = getVertexOrChildId(edge.getStartVertex(), children);
				GraphElementId end = getVertexOrChildId(edge.getEndVertex(), children);
				
				// An edge is dropped when an end has no top-level ancestor, or when moving its
				// ends up makes a loop that was not one before; a direct self-loop on a top-level
				// child is kept.
				if (start == null || end == null || ((!edge.getStartVertex().getId().Equals(start) || !edge.getEndVertex().getId().Equals(end)) && start.Equals(end)))
				{
					continue ;
				}
				temGraph.addSimpleEdge(newEdgeId, (GraphElementId) idMap.get(start), (GraphElementId) idMap.get(end), (java.util.ArrayList) null);
				SimpleEdge newEdge = temGraph.getSimpleEdge(newEdgeId);
				
				newEdge.setData(edgeId);
				newEdge.setHierarchical(edge.isHierarchical());
				
				idMap.put(edgeId, newEdgeId);
			}
			
			long time0 = java.lang.System.currentTimeMillis();
			Debug.logMe("layoutable graph composition takes up " + (time0 - time) + " ms", false);
			
			// yust call algorithm!
			// NOTE in new version internal and external graph mustnt be same objects!
			request.setGraph(temGraph);
			// The request now refers to the temporary graph; the algorithm must not receive the
			// real graph object.
			this.algotithm.doLayout(request, response, algorithmName);
			
			
			long time1 = java.lang.System.currentTimeMillis();
			Debug.logMe("full layout takes up " + (time1 - time0) + " ms", false);
			
			// if we have got layouted graph then we should move vertices and edges of our internal graph
			Graph resultGraph = response.getGraph();
			if (resultGraph == null)
			{
				return ;
			}
			
			Debug.logMe("HierarchicalLayouter::doLayout() \n" + Debug.getSeparator("#", 20) + "\nlayoutedGraph(after doLayout() call) = \n" + resultGraph + "\n", false);
			
			
			java.util.Iterator vEnum = resultGraph.verticesIds();
			while (vEnum.hasNext())
			{
				Vertex newVertex = resultGraph.getVertex((GraphElementId) vEnum.next());
				GraphElementId ovid = (GraphElementId) newVertex.getData();
				
				// Moving with successors carries all nested content along with its top-level
				// vertex.
				graph.moveWithSuccessors(ovid, newVertex.getPositionTo(null));
			}
			
			java.util.Iterator eEnum = resultGraph.simpleEdges();
			while (eEnum.hasNext())
			{
				SimpleEdgeImpl newEdge = (SimpleEdgeImpl) eEnum.next();
				GraphElementId oedgeId = (GraphElementId) ((GraphElementImpl) newEdge).getData();
				
				SimpleEdgeImpl oldSimpleEdge = (SimpleEdgeImpl) graph.getEdge(oedgeId);
				SimpleEdgeBody simpleEdgeBody = ((EdgeImpl) newEdge).getBody();
				
				if (simpleEdgeBody == null)
				{
					// An edge returned without a body gets a default one, so a body is always
					// copied back.
					newEdge.calculateDefaultBody();
					simpleEdgeBody = ((EdgeImpl) newEdge).getBody();
				}
				
				((EdgeImpl) oldSimpleEdge).setBody(simpleEdgeBody.getStructureCopy());
				oldSimpleEdge.updateEnds();
			}
			// At the end we are to create default bodies for semi-edges
			java.util.Iterator it = this.graph.semiEdges();
			if (it != null)
			{
				while (it.hasNext())
				{
					Edge newSemiEdge = (Edge) it.next();
					newSemiEdge.calculateDefaultBody();
				}
			}
			
			long time2 = java.lang.System.currentTimeMillis();
			Debug.logMe("graph restoration takes up " + (time2 - time1) + " ms", false);
			
			// The id counter is put back only on full success; the early returns after the gray
			// ids were taken do not restore it.
			this.graph.getIdGenerator().setGrayId(this.graphGrayId);
			// The response is given back the original graph in place of the temporary one.
			response.setGraph(this.graph);
		}
		
		/// <summary> Returns the id of the given vertex or of its nearest ancestor
		/// contained in the given list, or null if there is none.
		/// </summary>
		private static GraphElementId getVertexOrChildId(Vertex vertex, java.util.ArrayList vertices)
		{
			if (vertex == null || vertices == null)
			{
				return null;
			}
			Vertex temp = vertex;
			while (temp != null)
			{
				// contains compares with equals, so it finds the nearest ancestor listed among the
				// top-level children.
				if (vertices.contains(temp))
				{
					return temp.getId();
				}
				temp = temp.getParent();
			}
			return null;
		}
	}
}
