/*
 * Builds a working copy of an external graph or graph subset and keeps the state of a layered
 * layout on that copy. Construction copies vertices and edges into an internal graph and attaches
 * an SVertexInfo to every vertex and an SEdgeInfo to every edge. Later calls assign layers, split
 * multi-layer and same-layer edges into chains of zero-size dummy vertices, group vertices into
 * connected components, count crossings between adjacent layers and bend edges. Every inserted
 * vertex and edge id goes into the dummies list, and scanToExternalGraph uses that list to drop
 * dummy vertices and fold each dummy chain back into one edge with bend segments. Calls that look
 * up components (restructureEdges, bendEdge, calculateCCsBounds, ToString) need the components
 * built first, which getLayeringForest or getConnectedComponents does.
 */
namespace com.tormera.modules.impl.nlayout.alg.sugiyama.structure
{
	using System;
	using System.Collections;
	
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using NLayout = com.tormera.modules.nlayout;
	using LayoutAccess = com.tormera.modules.nlayout.LayoutAccess;
	using java.awt;
	using EdgeSegmentLine = com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine;
	using Forest = com.tormera.modules.nlayout.graph.Forest;
	using Graph = com.tormera.modules.nlayout.graph.Graph;
	using GraphElement = com.tormera.modules.nlayout.graph.GraphElement;
	using GraphElementFactory = com.tormera.modules.nlayout.graph.GraphElementFactory;
	using GraphSubset = com.tormera.modules.nlayout.graph.GraphSubset;
	using SimpleEdge = com.tormera.modules.nlayout.graph.SimpleEdge;
	using Vertex = com.tormera.modules.nlayout.graph.Vertex;
	using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
	using IdGenerator = com.tormera.modules.nlayout.identification.IdGenerator;
	using Edge = com.tormera.modules.nlayout.graph.Edge;
	using ListUtil = com.tormera.modules.nlayout.geometry.ListUtil;
	using LineSegment = com.tormera.modules.nlayout.geometry.LineSegment;
	using ArrayList = java.util.ArrayList;
	using Iterator = java.util.Iterator;
	using TreeMap = java.util.TreeMap;
	using Integer = java.lang.Integer;
	
	public class SGraph
	{
		private NLayout.graph.Graph nInternalGraph; // belongs to this class
		/// <summary>
		/// Holds either a Graph or a GraphSubset, and nGraphType says which one; every external
		/// lookup below casts on that flag.
		/// </summary>
		private System.Object nExternalGraph; // contains external Graph or GraphSubset
		
		/// <summary>
		/// True when nExternalGraph is a Graph, false when it is a GraphSubset; the private
		/// external accessors at the end of the class branch on it.
		/// </summary>
		private bool nGraphType;
		
		private NLayout.identification.IdGenerator nIdGenerator;
		private GraphElementFactory nFactory;
		
		// geometry generated structures
		private TreeMap nAllSubgraphs;
		/// <summary>
		/// Cached result of sortConnectedComponentsByCardinality; it is filled once and then
		/// returned as is.
		/// </summary>
		private ArrayList nSortedSubgraphsCollection;
		
		/// <summary>
		/// Maps a component id to a root vertex of the spanning forest found in that component;
		/// getCCRootsIterator walks its values.
		/// </summary>
		private TreeMap nCCCollections;
		/// <summary>
		/// Maps a component id to a TreeMap from Integer layer number to an ArrayList of the
		/// vertices in that layer; setLayerNoToVertex fills it and compressComponents renumbers its
		/// keys.
		/// </summary>
		private TreeMap nLayeredCCVertexCollections;
		/// <summary>
		/// Both start at 0 and setLayerNoToVertex only widens them, so until compressComponents
		/// runs the range always includes layer 0.
		/// </summary>
		private int nMinLayerNo, nMaxLayerNo;
		
		/// <summary>
		/// Ids of every vertex and edge inserted by restructureEdges, addDummyVertex and bendEdge;
		/// testIfReturned searches it to tell inserted elements from copied ones.
		/// </summary>
		private ArrayList dummies;
		
		// adding some attribute for denotation of default dummy position
		public readonly static Point DEFAULT_DUMMY_POSITION = new Point(0, 0);
		/// <summary>
		/// Both are zero, so dummy vertices take no room; bendEdge copies them into each new
		/// vertex.
		/// </summary>
		public readonly static Dimension DEFAULT_DUMMY_SIZE = new Dimension(0, 0);
		
		
		/// <summary>
		/// Creates an empty internal graph from the layout factory, using a new gray id from the
		/// given generator and sharing that generator for all ids created later; no external graph
		/// is attached, so the scan methods cannot be used on an instance built this way.
		/// </summary>
		public SGraph(IdGenerator idGenerator)
		{
			nGraphType = true;
			
			nAllSubgraphs = null;
			nSortedSubgraphsCollection = null;
			
			nCCCollections = new TreeMap();
			nLayeredCCVertexCollections = new TreeMap();
			
			nMinLayerNo = 0;
			nMaxLayerNo = 0;
			
			dummies = new ArrayList();
			nFactory = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory();
			nInternalGraph = nFactory.createGraph(idGenerator.getGrayId());
			
			nInternalGraph.setIdGenerator(idGenerator);
			nIdGenerator = idGenerator;
		}
		
		/// <summary>
		/// Chains to the generator constructor so the internal graph and factory exist before the
		/// external vertices and edges are copied in.
		/// </summary>
		public SGraph(Graph externalGraph) : this(externalGraph.getIdGenerator())
		{
			nExternalGraph = externalGraph;
			nGraphType = true;
			scanFromExternalGraph();
		}

		/// <summary>
		/// Works like the Graph constructor but sets nGraphType false, so the copy reads vertices
		/// and simple edges through the GraphSubset type accessors.
		/// </summary>
		public SGraph(NLayout.graph.GraphSubset graphSubset, NLayout.identification.IdGenerator idGenerator) : this(idGenerator)
		{
			nExternalGraph = graphSubset;
			nGraphType = false;
			scanFromExternalGraph();
		}

		
		/// <summary>
		/// Copies all vertices first, because each edge is created only when the internal graph
		/// already holds both of its end vertices; edges whose endpoints lie outside the scanned
		/// set, as can happen with a subset, are dropped. Each copied element keeps its external
		/// id, so external and internal elements share ids.
		/// </summary>
		public virtual void  scanFromExternalGraph()
		{
			// scan vertices
			
			Iterator vertices = getIterator();
			while (vertices.hasNext())
			{
				Vertex v = (Vertex) vertices.next(); // istead v use u
				GraphElementId id = v.getId();
				
				// The copy gets the original's position and size, plus an SVertexInfo made from
				// the same width and height.
				Vertex u = nFactory.createVertex(id);
				u.setPosition(v.getX(), v.getY());
				u.setSize(v.getWidth(), v.getHeight());
				u.setData(new SVertexInfo(v.getWidth(), v.getHeight()));
				
				nInternalGraph.addVertex(u);
			}
			
			// scan edges
			
			Iterator edges = getIterator2();
			while (edges.hasNext())
			{
				SimpleEdge e = (SimpleEdge) edges.next();
				GraphElementId id = e.getId();
				
				Vertex srcVertex = nInternalGraph.getVertex(e.getStartVertex().getId());
				Vertex dstVertex = nInternalGraph.getVertex(e.getEndVertex().getId());
				
				// Both lookups return null when an endpoint was not among the scanned vertices,
				// and then the edge is skipped.
				if (srcVertex != null && dstVertex != null)
				{
					// The SEdgeInfo wraps the external edge; scanToExternalGraph later reads the
					// original id back from it.
					SEdgeInfo edgeInfo = new SEdgeInfo(e);
					
					SimpleEdge u = nFactory.createSimpleEdge(id, srcVertex, dstVertex, null);
					u.setData(edgeInfo);
					
					// A loop is marked ignored so layering and crossing counts pass over it; its
					// default body is computed at once and its bounds are merged into the vertex
					// info, so the vertex accounts for the room the loop takes.
					if (e.isLoop())
					{
						edgeInfo.setIgnored(true);
						u.calculateDefaultBody();
						updateVertexInfo(srcVertex, u.getBounds());
					}
					u.setHierarchical(e.isHierarchical());
					nInternalGraph.addSimpleEdge(u);
				}
			}
		}
		
		/// <summary>
		/// Merges the given rectangle into the vertex's SVertexInfo bounds, using the vertex's
		/// current position as the reference point.
		/// </summary>
		private void  updateVertexInfo(Vertex vertex, Rectangle rect)
		{
			SVertexInfo info = (SVertexInfo) vertex.getData();
			info.mergeBounds(vertex.getPositionTo(null), rect);
		}

		/// <summary>
		/// Builds a new external Graph from the internal copy. Dummy vertices are left out. Every
		/// chain of edges that runs through dummy vertices is rebuilt as one edge between its real
		/// endpoints, with a bend segment per hop. Labels and data come from the matching edge of
		/// the original external graph. The result has no id when the source was a GraphSubset.
		/// </summary>
		public virtual Graph scanToExternalGraph()
		{
			Graph result = nFactory.createGraph(getExternalId());
			result.setIdGenerator(nIdGenerator);
			
			// scan vertices
			
			Iterator vertices = nInternalGraph.verticesIds();
			GraphElementId id;
			while (vertices.hasNext())
			{
				id = (GraphElementId) vertices.next();
				// Inserted vertices have no counterpart in the result.
				if (testIfReturned(id))
					continue;
				Vertex v = nInternalGraph.getVertex(id);
				Vertex u = nFactory.createVertex(id);
				u.setPosition(v.getX(), v.getY());
				u.setSize(v.getWidth(), v.getHeight());
				// The vertex data is taken from the external original with the same id, not from
				// the internal SVertexInfo.
				u.setData(getVertexFromExternalGraph(id).getData());
				
				result.addVertex(u);
			}
			
			// scan edges
			
			Iterator edges = nInternalGraph.simpleEdgesIds();
			while (edges.hasNext())
			{
				id = (GraphElementId) edges.next();
				
				NLayout.graph.SimpleEdge e = (NLayout.graph.SimpleEdge) nInternalGraph.getEdge(id);

				NLayout.graph.SimpleEdge u;
				ArrayList newBends;
				
				Vertex srcVertex = e.getStartVertex();
				Vertex dstVertex = e.getEndVertex();
				
				// An edge leaving a dummy vertex belongs to a chain that is rebuilt when the
				// chain's first edge is reached, so nothing is done for it here.
				if (testIfReturned(srcVertex.getId()))
				// it is a dummy vertex => bend edge => must be layouted
				{
					continue; // do nothing and wait for the next edges....
				}
				else if (testIfReturned(dstVertex.getId()))
				// it is a dummy vertex => bend edge => nust be repaired
				{
					// the main edge will be that edge, which has this destination vertex
					
					newBends = new ArrayList();
					Vertex dummyVertex = dstVertex;
					
					// The first bend point is where this edge's first segment leaves the real
					// source vertex.
					EdgeSegmentLine fs = (EdgeSegmentLine) e.getBody().getSegmentWithNo(0);
					
					newBends.add(fs.getOutPoint());
					
					u = e; // first subEdge
					// Each pass records the dummy's absolute position as a bend, moves to the
					// dummy's other incident edge and then to that edge's far end, until a vertex
					// that is not a dummy is reached. Example: src to d1 to d2 to dst gives the
					// points out-point, d1, d2 and the in-point of the last edge, so three
					// segments.
					while (testIfReturned(dummyVertex.getId()))
					{
						newBends.add(new Point(getVertexAbsolutePosition(dummyVertex.getId())));
						u = anoherEndEdge(u, dummyVertex);
						dummyVertex = (Vertex)u.getAnotherEndPoint(dummyVertex.getId());
						
						fs = (EdgeSegmentLine) u.getBody().getSegmentWithNo(0);
					}
					// Ends the bend list at the in-point of the first segment of the last edge
					// walked.
					newBends.add(((EdgeSegmentLine) fs).getInPoint());
					
					// The rebuilt edge takes the external id stored in the shared SEdgeInfo,
					// because each link of the chain has its own new gray id.
					u = nFactory.createSimpleEdge(getExternalId(e),
                        result.getVertex(srcVertex.getId()),
                        result.getVertex(dummyVertex.getId()),
                        getEdgeInternalPoints(newBends)
                        );
					
					result.addSimpleEdge(u);
					
					// set labels
					NLayout.graph.SimpleEdge originalEdge = getEdgeFromExternalGraph(u.getId());
					u.setLabels(originalEdge.getLabels());
					
					u.setData(originalEdge.getData());
					u.setHierarchical(originalEdge.isHierarchical());

					SVertexInfo srcTmpInfo = this.getVertexInfo(srcVertex.getId());
					SVertexInfo dstTmpInfo = this.getVertexInfo(dummyVertex.getId());

					if (srcTmpInfo.getLayerNo() == dstTmpInfo.getLayerNo())
					{
						if (System.Math.Abs(srcTmpInfo.getRelativePosition() - dstTmpInfo.getRelativePosition()) == 1)
						{
							u.calculateDefaultBody();
						}
						else
						{
							u.calculateDefaultBody();
						}
					}
				}
				else
				{
					// An edge between two real vertices keeps its internal id, which matches the
					// external one, and gets a structural copy of its computed body.
					u = nFactory.createSimpleEdge(id,
                        result.getVertex(srcVertex.getId()),
                        result.getVertex(dstVertex.getId()),
						e.getBody().getStructureCopy());
					
					result.addSimpleEdge(u);
					
					// set labels
					NLayout.graph.SimpleEdge originalEdge = getEdgeFromExternalGraph(id);
					u.setLabels(originalEdge.getLabels());
					
					u.setData(originalEdge.getData());
				}
			}
			
			return result;
		}

		/// <summary>
		/// Tells whether an id belongs to an element inserted during layout, by scanning the
		/// dummies list and comparing with compareTo, so the time grows with the number of inserted
		/// elements.
		/// </summary>
		private bool testIfReturned(GraphElementId id)
		{
			Iterator it = this.dummies.iterator();
			while (it.hasNext())
			{
				GraphElementId tmp = (GraphElementId) it.next();
				if (tmp.compareTo(id) == 0)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Returns the incident edge of the vertex that is not the given edge. It reads only the
		/// first two incident edges, so it fits dummy vertices on a chain, which have exactly one
		/// edge in and one edge out.
		/// </summary>
		private NLayout.graph.SimpleEdge anoherEndEdge(NLayout.graph.SimpleEdge edge, Vertex vertex)
		{
			ArrayList ii = nInternalGraph.getIncidentSimpleEdges(vertex.getId());
			
			NLayout.graph.SimpleEdge first = (NLayout.graph.SimpleEdge) ii.get(0);
			if (first.getId().compareTo(edge.getId()) == 0)
			{
				return (NLayout.graph.SimpleEdge) ii.get(1);
			}
			else
			{
				return first;
			}
		}
		
		/// <summary>
		/// Turns n points into n-1 line segments joining each point to the next, each built from
		/// copies of the points; fewer than two points give an empty list. Example: points a, b, c
		/// give segments a to b and b to c.
		/// </summary>
		private ArrayList getEdgeInternalPoints(ArrayList outsidePoints)
		{
			ArrayList result = new ArrayList();
			int outsidePointsLength = outsidePoints.size();
			if (outsidePointsLength <= 1)
				return result;
			Point from = (Point) outsidePoints.get(0);
			for (int i = 1; i < outsidePointsLength; i++)
			{
				Point to = (Point) outsidePoints.get(i);
				result.add(nFactory.createEdgeSegmentLine(new Point(from), new Point(to)));
				from = to;
			}
			return result;
		}
		
		// auxiliary methods
		
		public virtual NLayout.graph.SimpleEdge getEdge(GraphElementId edgeId)
		{
			return (NLayout.graph.SimpleEdge)nInternalGraph.getEdge(edgeId);
		}
		
		public virtual Vertex getVertex(GraphElementId vertexId)
		{
			return nInternalGraph.getVertex(vertexId);
		}
		
		public virtual bool containsVertex(GraphElementId vertexId)
		{
			return nInternalGraph.containsVertex(vertexId);
		}
		
		public virtual bool containsEdge(GraphElementId edgeId)
		{
			return nInternalGraph.containsEdge(edgeId);
		}
		
		public virtual int getVertexDegree(GraphElementId vertexId)
		{
			return nInternalGraph.getVertexDegree(vertexId);
		}
		
		public virtual Iterator getVerticesIds()
		{
			return nInternalGraph.verticesIds();
		}
		
		public virtual Iterator getAllEdgesIds()
		{
			return nInternalGraph.simpleEdgesIds();
		}
		
		/// <summary>
		/// Wraps an iterator over edge objects, not ids, and yields only edges whose SEdgeInfo is
		/// not marked ignored.
		/// </summary>
		public virtual Iterator getEdges(Iterator internalIterator)
		{
			return new NonIgnoredEdgesIterator(this, internalIterator);
		}
		
		[JavaFlags(32)]
		[InnerAttribute()]
		public class NonIgnoredEdgesIterator : Iterator
		{
			private Iterator ii;
			private System.Object nextNonIgnoredEdge;
			private SGraph enclInstance;
			[JavaFlags(16)]
			public readonly Iterator iterator;
			/// <summary>
			/// Returns the buffered edge and clears the buffer, so the next hasNext searches again;
			/// if hasNext was not called first, the buffer may be empty and null is returned.
			/// </summary>
			public virtual System.Object next()
			{
                System.Object result = this.nextNonIgnoredEdge;
				this.nextNonIgnoredEdge = null;
				return result;
			}
			public virtual bool hasNext()
			{
				// The inner iterator is advanced only when the buffer is empty, so calling hasNext
				// more than once does not skip edges.
				if (this.nextNonIgnoredEdge == null)
					produceNextNonIgnored();
				return this.ii.hasNext() || this.nextNonIgnoredEdge != null;
			}
			public virtual void  remove()
			{
				produceNextNonIgnored();
			}
			/// <summary>
			/// Advances the wrapped iterator until it finds an edge whose SEdgeInfo is not ignored
			/// and buffers it; every element must be an Edge whose data is an SEdgeInfo, or the
			/// casts throw.
			/// </summary>
			private void  produceNextNonIgnored()
			{
				
				while (ii.hasNext())
				{
					System.Object edgeObj = ii.next();
					SEdgeInfo info = (SEdgeInfo) ((Edge) edgeObj).getData();
					if (!info.isIgnored())
					{
						this.nextNonIgnoredEdge = edgeObj;
						return ;
					}
				}
			}
			
			public NonIgnoredEdgesIterator(SGraph enclInstance, Iterator iterator)
			{
				this.iterator = iterator;
				this.enclInstance = enclInstance;
				ii = this.iterator;
				nextNonIgnoredEdge = null;
			}
			[JavaFlags(4227076)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public virtual System.Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[JavaFlags(4227073)]
			public override System.String ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}
		public virtual Iterator getEdges()
		{
			return getEdges(nInternalGraph.simpleEdges());
		}
		
		public virtual Iterator getIncidentSimpleEdges(GraphElementId vertexId)
		{
			return getEdges(nInternalGraph.getIncidentSimpleEdges(vertexId).iterator());
		}
		
		/// <summary>
		/// Returns null when the edge is absent from the internal graph.
		/// </summary>
		public virtual SEdgeInfo getEdgeInfo(GraphElementId edgeId)
		{
			Edge edge = nInternalGraph.getEdge(edgeId);
			if (edge == null)
				return null;
			return (SEdgeInfo) edge.getData();
		}
		
		/// <summary>
		/// Reads the id of the external edge wrapped by the edge's SEdgeInfo; chain edges share
		/// that info, so every link of a chain maps to the same external id.
		/// </summary>
		private GraphElementId getExternalId(NLayout.graph.SimpleEdge edge)
		{
			return ((SEdgeInfo) edge.getData()).getNativeGraphEdge().getId();
		}
		
		/// <summary>
		/// An absent edge, or one without an SEdgeInfo, counts as ignored, so calculateEdgesToLayer
		/// passes over it.
		/// </summary>
		public virtual bool edgeIsIgnored(GraphElementId edgeId)
		{
			Edge edge = nInternalGraph.getEdge(edgeId);
			if (edge == null)
				return true;
			SEdgeInfo info = (SEdgeInfo) edge.getData();
			if (info == null)
				return true;
			return info.isIgnored();
		}
		
		/// <summary>
		/// Sets the ignored flag on the edge's SEdgeInfo; absent edges and edges without an info
		/// are left alone. Chain edges share one info object, so this marks the whole chain.
		/// </summary>
		public virtual void  martEdgeAsIgnored(GraphElementId edgeId)
		{
			Edge edge = nInternalGraph.getEdge(edgeId);
			
			if (edge == null)
				return ;
			
			SEdgeInfo info = (SEdgeInfo) edge.getData();
			
			if (info != null)
				info.setIgnored(true);
		}
		
		/// <summary>
		/// Stores the layer in the vertex info and also appends the vertex to
		/// nLayeredCCVertexCollections under its component id and layer, creating the inner map and
		/// list when needed, then widens the min and max layer range. The vertex is not removed
		/// from a list it was added to earlier, so calling this twice for one vertex leaves it in
		/// two layer lists.
		/// </summary>
		public virtual void  setLayerNoToVertex(GraphElementId vertexId, int layerNo)
		{
			Vertex vertex = nInternalGraph.getVertex(vertexId);
			if (vertex == null)
				return ;
			SVertexInfo info = (SVertexInfo) vertex.getData();
			info.setLayerNo(layerNo);
			
			Integer layerObj = new Integer(layerNo);
			GraphElementId ccId = info.getCCId();
			
			TreeMap layersMapping = (TreeMap) nLayeredCCVertexCollections.get(ccId);
			if (layersMapping == null)
			{
				layersMapping = new TreeMap();
				nLayeredCCVertexCollections.put(ccId, layersMapping);
			}
			ArrayList vertices = (ArrayList) layersMapping.get(layerObj);
			if (vertices == null)
			{
				vertices = new ArrayList();
				layersMapping.put(layerObj, vertices);
			}
			vertices.add(vertex);
			if (layerNo < nMinLayerNo)
				nMinLayerNo = layerNo;
			if (layerNo > nMaxLayerNo)
				nMaxLayerNo = layerNo;
		}
		
		/// <summary>
		/// The getters below return a fixed value for an unknown vertex: -1 for layer, relative
		/// position and weight, int.MinValue for X and Y, 0 for force and distances, and null for
		/// component id and absolute position.
		/// </summary>
		public virtual int getVertexLayerNo(GraphElementId vertexId)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info == null)
				return - 1;
			return info.getLayerNo();
		}
		
		public virtual bool vertexIsDummy(GraphElementId vertexId)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info == null)
				return false;
			return info.isDummy();
		}

		public virtual int getVertexRelativePosition(GraphElementId vertexId)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info == null)
				return - 1;
			return info.getRelativePosition();
		}
		
		public virtual void  setVertexRelativePosition(GraphElementId vertexId, int relatedPosition)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info != null)
				info.setRelativePosition(relatedPosition);
		}
		
		public virtual float getVertexWeight(GraphElementId vertexId)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info == null)
				return - 1;
			return info.getWeight();
		}
		
		public virtual void  setVertexWeight(GraphElementId vertexId, float weight)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info != null)
				info.setWeight(weight);
		}
		
		public virtual float getVertexForceValue(GraphElementId vertexId)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info == null)
				return 0f;
			return info.getForceValue();
		}
		
		public virtual GraphElementId getVertexCCId(GraphElementId vertexId)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info == null)
				return null;
			return info.getCCId();
		}
		
		public virtual void  setVertexForceValue(GraphElementId vertexId, float forceValue)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info != null)
				info.setForceValue(forceValue);
		}
		
		public virtual int getVertexX(GraphElementId vertexId)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info == null)
				return int.MinValue;
			return info.getX();
		}
		
		public virtual void  setVertexX(GraphElementId vertexId, int x)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info != null)
				info.setX(x);
		}
		
		public virtual int getVertexY(GraphElementId vertexId)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info == null)
				return int.MinValue;
			return info.getY();
		}
		
		public virtual void  setVertexY(GraphElementId vertexId, int y)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info != null)
				info.setY(y);
		}
		
		public virtual Point getVertexAbsolutePosition(GraphElementId vertexId)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info == null)
				return null;
			return info.getAbsolutePosition();
		}
		
		public virtual int getVertexXDistance(GraphElementId vertexId)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info == null)
				return 0;
			return info.getXDistance();
		}
		
		public virtual int getVertexYDistance(GraphElementId vertexId)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info == null)
				return 0;
			return info.getYDistance();
		}
		
		public virtual int getVertexLDistance(GraphElementId vertexId)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info == null)
				return 0;
			return info.getLDistance();
		}
		
		public virtual int getVertexTDistance(GraphElementId vertexId)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info == null)
				return 0;
			return info.getTDistance();
		}
		
		public virtual int getVertexRDistance(GraphElementId vertexId)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info == null)
				return 0;
			return info.getRDistance();
		}
		public virtual int getVertexBDistance(GraphElementId vertexId)
		{
			SVertexInfo info = getVertexInfo(vertexId);
			if (info == null)
				return 0;
			return info.getBDistance();
		}
		
		/// <summary>
		/// Returns null when the vertex is absent; every vertex in the internal graph is expected
		/// to carry an SVertexInfo.
		/// </summary>
		private SVertexInfo getVertexInfo(GraphElementId vertexId)
		{
			Vertex vertex = nInternalGraph.getVertex(vertexId);
			if (vertex == null)
				return null;
			return (SVertexInfo) vertex.getData();
		}
		
		// basic methods
		
		public virtual Forest getLayeringForest(bool directiveToInverseHierarchy)
		{
			Forest spanning = nFactory.getTopolotyManager().getSpanningHierarchicalForest(nInternalGraph, directiveToInverseHierarchy);
			makeConnectedComponents();
			
			Iterator rootIds = spanning.getEntryVerticesIds();
			while (rootIds.hasNext())
			{
				Vertex root = nInternalGraph.getVertex((GraphElementId) rootIds.next());
				nCCCollections.put(((SVertexInfo) root.getData()).getCCId(), root);
			}
			return spanning;
		}
		
		public virtual Iterator getCCRootsIterator()
		{
			return nCCCollections.values().iterator();
		}
		
		/// <summary>
		/// Closes gaps in each component's layering and moves each component so it starts at
		/// nMinLayerNo. diff starts as nMinLayerNo minus the component's lowest layer and drops by
		/// one for every empty layer passed, so later layers slide down over the gaps. Example:
		/// nMinLayerNo 0 and layers 2, 3, 5: diff -2 moves 2 to 0 and 3 to 1, empty layer 4 makes
		/// diff -3, and 5 moves to 2. nMaxLayerNo becomes the highest layer across all components,
		/// or int.MinValue when none has layers.
		/// </summary>
		public virtual void  compressComponents()
		{
			TreeMap connectedComponents = getConnectedComponents();
			Iterator it = connectedComponents.keySet().iterator();
			int maxLayerNo = int.MinValue;
			while (it.hasNext())
			{
				bool wasLayerSetMoved = false; // detect point
				GraphElementId ccId = (GraphElementId) it.next();
				TreeMap cc = (TreeMap) nLayeredCCVertexCollections.get(ccId);
				if (cc == null)
					continue;
				
				int oldMinLayerNo = ((Integer) cc.firstKey()).intValue();
				int oldMaxLayerNo = ((Integer) cc.lastKey()).intValue();
				int diff = nMinLayerNo - oldMinLayerNo;
				
				for (int i = oldMinLayerNo; i <= oldMaxLayerNo; i++)
				{
					ArrayList tmp = (ArrayList) cc.get(new Integer(i));
					if (tmp == null || tmp.size() == 0)
					{
						diff--;
						continue;
					}
					
					// With diff 0 the layer stays put; without this skip, the put and remove below
					// would delete the list it just stored under the same key.
					if (diff == 0)
						continue;
					int newLayerNo = i + diff;
					for (int j = 0; j < tmp.size(); ++j)
					{
						NLayout.graph.Vertex vert = (NLayout.graph.Vertex) tmp.get(j);
						SVertexInfo info = (SVertexInfo) vert.getData();
						info.setLayerNo(newLayerNo);
						maxLayerNo = System.Math.Max(maxLayerNo, newLayerNo);
						wasLayerSetMoved = true;
					}
					// The moved list goes in under its new key before the old key is removed. With
					// diff negative the new key is always lower than i, so it never collides with
					// a layer that has not been visited yet.
					cc.put(new Integer(newLayerNo), tmp);
					cc.remove(new Integer(i));
				}
				
				// A component whose layers all stayed put still counts toward the overall maximum
				// through its old top layer.
				if (!wasLayerSetMoved)
				{
					maxLayerNo = System.Math.Max(maxLayerNo, oldMaxLayerNo);
				}
			}
			nMaxLayerNo = maxLayerNo;
		}
		
		/// <summary>
		/// Replaces each given internal edge with a chain through dummy vertices, one per layer
		/// strictly between its endpoints. Example: layers 1 to 4 get dummies in 2 and 3, and
		/// layers 4 to 1 get dummies in 3 and 2. An edge within one layer gets one dummy in the
		/// layer above. Endpoints in adjacent layers get no dummy, but the edge is still replaced
		/// by a new one. All links share the original SEdgeInfo, and the components must already be
		/// built.
		/// </summary>
		public virtual void  restructureEdges(ArrayList restructuredEdges)
		{
			Iterator it = restructuredEdges.iterator();
			while (it.hasNext())
			{
				NLayout.graph.SimpleEdge edge = (NLayout.graph.SimpleEdge)it.next();
				NLayout.graph.Vertex startVertex = edge.getStartVertex();
				NLayout.graph.Vertex endVertex = edge.getEndVertex();
				
				NLayout.graph.SimpleEdge newEdge;
				
				int srcLayerNo = getVertexInfo(startVertex.getId()).getLayerNo();
				int dstLayerNo = getVertexInfo(endVertex.getId()).getLayerNo();
				
				NLayout.graph.Vertex srcVertex = startVertex;
				
				if (srcLayerNo < dstLayerNo)
				{
					for (int i = srcLayerNo + 1; i < dstLayerNo; ++i)
						srcVertex = addDummyVertex(i, srcVertex, edge);
				}
				else if (srcLayerNo > dstLayerNo)
				{
					for (int i = srcLayerNo - 1; i > dstLayerNo; --i)
						srcVertex = addDummyVertex(i, srcVertex, edge);
				}
				else
				{
					srcVertex = addDummyVertex(srcLayerNo - 1, srcVertex, edge);
				}
				
				// This closing link runs from the last dummy, or from the original start when no
				// dummy was added, to the original end, and copies the original's data, direction
				// and hierarchy flags.
				newEdge = nFactory.createSimpleEdge(nIdGenerator.getGrayId(), srcVertex, endVertex, null);
				
				newEdge.setData(edge.getData());
				newEdge.setDirection(edge.getDirection());
				newEdge.setDirected(edge.isDirected());
				newEdge.setHierarchical(edge.isHierarchical());
				
				// The link joins the subgraph of the component its start vertex belongs to, read
				// from the vertex info.
				SGraphSubset subGraph = (SGraphSubset) getConnectedComponents().get(getVertexCCId(srcVertex.getId()));
				subGraph.addEdge(newEdge);
				
				dummies.add(newEdge.getId());
				
				nInternalGraph.addSimpleEdge(newEdge);
				// The original edge is deleted only after its replacement has been added.
				nInternalGraph.deleteEdge(edge.getId());
			}
		}
		
		/// <summary>
		/// Creates one zero-size dummy vertex in the given layer and in the same component as
		/// baseVertex, adds it to the internal graph, the layer map and the component subgraph, and
		/// links baseVertex to it with an edge that copies the data and flags of the given edge. It
		/// returns the new vertex so the caller can continue the chain from it. The component must
		/// already exist in getConnectedComponents.
		/// </summary>
		private NLayout.graph.Vertex addDummyVertex(int layerNo, NLayout.graph.Vertex baseVertex, NLayout.graph.SimpleEdge edge)
		{
			NLayout.graph.Vertex newVertex = nFactory.createVertex(nIdGenerator.getGrayId(), DEFAULT_DUMMY_POSITION, DEFAULT_DUMMY_SIZE);
			SVertexInfo info = new SVertexInfo(true, DEFAULT_DUMMY_SIZE.width, DEFAULT_DUMMY_SIZE.height);
			// belongs to using original graph
			info.setCCId(((SVertexInfo) baseVertex.getData()).getCCId());
			newVertex.setData(info);
			nInternalGraph.addVertex(newVertex);
			this.setLayerNoToVertex(newVertex.getId(), layerNo);
			
			SGraphSubset subGraph = (SGraphSubset) getConnectedComponents().get(info.getCCId());
			subGraph.addVertex(newVertex);
			
			NLayout.graph.SimpleEdge newEdge = nFactory.createSimpleEdge(nIdGenerator.getGrayId(), baseVertex, newVertex, null);
			newEdge.setData(edge.getData());
			newEdge.setDirection(edge.getDirection());
			newEdge.setDirected(edge.isDirected());
			newEdge.setHierarchical(edge.isHierarchical());
			
			// belongs to new edges and vertex that must be handled
			subGraph.addEdge(newEdge);
			
			dummies.add(newVertex.getId());
			dummies.add(newEdge.getId());
			
			nInternalGraph.addSimpleEdge(newEdge);
			
			return newVertex;
		}

		public virtual int getMinLayerNo()
		{
			return nMinLayerNo;
		}
		
		public virtual int getMaxLayerNo()
		{
			return nMaxLayerNo;
		}
		
		public virtual TreeMap getLayeredVertexCollectionForCC(GraphElementId ccId)
		{
			return (TreeMap) nLayeredCCVertexCollections.get(ccId);
		}
		
		public virtual ArrayList getVertexCollectionForLayer(GraphElementId ccId, int layerNo)
		{
			TreeMap layeredCC = (TreeMap) nLayeredCCVertexCollections.get(ccId);
			if (layeredCC == null)
				return null;
			return (ArrayList) layeredCC.get(new Integer(layerNo));
		}
		
		/// <summary>
		/// Neighbors in the layer below the given number (layerNo - 1), found through incident
		/// vertices, so ignored edges still count.
		/// </summary>
		public virtual ArrayList getLayeredPredecessors(GraphElementId vertexId, int layerNo)
		{
			return getLayeredVertexCollection(vertexId, layerNo, 1);
		}
		
		/// <summary>
		/// Neighbors in the layer above the given number (layerNo + 1).
		/// </summary>
		public virtual ArrayList getLayeredSuccessors(GraphElementId vertexId, int layerNo)
		{
			return getLayeredVertexCollection(vertexId, layerNo, - 1);
		}
		
		/// <summary>
		/// Keeps incident vertices whose layer satisfies layerNo - theirLayer == degradeLayer; an
		/// empty list is returned when the graph reports no incident vertices.
		/// </summary>
		private ArrayList getLayeredVertexCollection(GraphElementId vertexId, int layerNo, int degradeLayer)
		{
			ArrayList answer = new ArrayList();
			ArrayList incidentVertices = nInternalGraph.getIncidentVertices(vertexId);
			if (incidentVertices == null)
				return answer;
			
			Iterator it = incidentVertices.iterator();
			while (it.hasNext())
			{
				Vertex vertex = (Vertex) it.next();
				int auxLayerNo = ((SVertexInfo) vertex.getData()).getLayerNo();
				if (layerNo - auxLayerNo == degradeLayer)
				{
					answer.add(vertex);
				}
			}
			
			return answer;
		}
		
		public virtual int calculateEdgeCrossings(int layerNo, GraphElementId ccId)
		{
			return calculateEdgeCrossings(layerNo, (TreeMap) nLayeredCCVertexCollections.get(ccId));
		}
		
		/// <summary>
		/// Counts pairs of non-ignored edges between layerNo and layerNo + 1 that cross. Two edges
		/// cross when the order of their ends in one layer is the reverse of the order in the
		/// other, which the sign test below checks. Example: ends at positions (0, 2) and (1, 0)
		/// give (0-1)*(2-0) = -2, one crossing. Edges sharing an end give a zero product and are
		/// not counted. Layers outside the min/max range and layers that are missing return 0.
		/// </summary>
		public virtual int calculateEdgeCrossings(int layerNo, TreeMap layeredAndSortedVertices)
		{
			if (layerNo < nMinLayerNo || layerNo > nMaxLayerNo)
				return 0;
			int answer = 0;
			ArrayList edgesEn = new ArrayList();
			ArrayList vertices = (ArrayList) layeredAndSortedVertices.get(new Integer(layerNo));
			if (vertices == null)
				return 0; // current layer is empty ( NO_LAYER )
			for (int i = 0; i < vertices.size(); ++i)
			{
				ListUtil.addAll(edgesEn, this.getEdgesToNextLayer(((NLayout.graph.Vertex) vertices.get(i)).getId(), layerNo));
			}
			// now cross the edges from each two edges
			int edgesEnLength = edgesEn.size();
			for (int i = 0; i < edgesEnLength; ++i)
			{
				NLayout.graph.SimpleEdge edge1 = (NLayout.graph.SimpleEdge) nInternalGraph.getEdge((GraphElementId) edgesEn.get(i));
				int posE11, posE12;
				// Each edge's end in this layer is taken as its first position whichever direction
				// the edge points, so both edges are compared layer by layer.
				if (getVertexLayerNo(edge1.getStartVertex().getId()) == layerNo)
				{
					posE11 = getVertexRelativePosition(edge1.getStartVertex().getId());
					posE12 = getVertexRelativePosition(edge1.getEndVertex().getId());
				}
				else
				{
					posE11 = getVertexRelativePosition(edge1.getEndVertex().getId());
					posE12 = getVertexRelativePosition(edge1.getStartVertex().getId());
				}
				for (int j = i + 1; j < edgesEnLength; ++j)
				{
					NLayout.graph.SimpleEdge edge2 = (NLayout.graph.SimpleEdge) nInternalGraph.getEdge((GraphElementId) edgesEn.get(j));
					int posE21, posE22;
					if (getVertexLayerNo(edge2.getStartVertex().getId()) == layerNo)
					{
						posE21 = getVertexRelativePosition(edge2.getStartVertex().getId());
						posE22 = getVertexRelativePosition(edge2.getEndVertex().getId());
					}
					else
					{
						posE21 = getVertexRelativePosition(edge2.getEndVertex().getId());
						posE22 = getVertexRelativePosition(edge2.getStartVertex().getId());
					}
					if ((posE11 - posE21) * (posE12 - posE22) < 0)
					{
						answer++;
					}
				}
			}
			
			return answer;
		}
		
		/// <summary>
		/// Sums the crossings for each layer from nMinLayerNo up to, but not including,
		/// nMaxLayerNo, since each call already looks at the next layer; for a single layer the sum
		/// is 0.
		/// </summary>
		public virtual int calculateEdgeCrossings(GraphElementId ccId)
		{
			int answer = 0;
			for (int i = nMinLayerNo; i < nMaxLayerNo; ++i)
				answer += this.calculateEdgeCrossings(i, ccId);
			return answer;
		}
		
		public virtual ArrayList getEdgesToNextLayer(GraphElementId vertexId, int layerNo)
		{
			return this.calculateEdgesToLayer(vertexId, layerNo, 1);
		}
		
		public virtual ArrayList getEdgesToPreviousLayer(GraphElementId vertexId, int layerNo)
		{
			return this.calculateEdgesToLayer(vertexId, layerNo, - 1);
		}
		
		/// <summary> method return arrayList of edgeId which goes from dstVert to another vert (starting vert or ending vert) in 'degradeLayer'</summary>
		private ArrayList calculateEdgesToLayer(GraphElementId vertexId, int layerNo, int degradeLayer)
		{
			ArrayList answer = new ArrayList();
			ArrayList incidentEdges = nInternalGraph.getIncidentSimpleEdges(vertexId);
			
			Iterator it = incidentEdges.iterator();
			while (it.hasNext())
			{
				SimpleEdge edge = (SimpleEdge) it.next();
				if (edgeIsIgnored(edge.getId()))
					continue;
				Vertex anotherEndVertex = (Vertex) edge.getAnotherEndPoint(vertexId);
				int auxLayerNo = ((SVertexInfo) anotherEndVertex.getData()).getLayerNo();
				if (auxLayerNo - layerNo == degradeLayer)
				{
					answer.add(edge.getId());
				}
			}
			return answer;
		}

		/// <summary>
		/// Insertion sort by relative position: each id goes in before the first already placed id
		/// with a strictly greater position, so ids with equal positions keep their input order.
		/// Unknown vertices have position -1 and sort first. Example: positions 2, 0, 2 give the
		/// order 0, 2 (first), 2 (second). Time grows with the square of the list length.
		/// </summary>
		public virtual ArrayList sortVerticesIdAccordingToRelativePosition(ArrayList vertexIds)
		{
			ArrayList result = new ArrayList();
			int vertexIdsAmount = vertexIds.size();
			int i;
			int j = 0;
			for (i = 0; i < vertexIdsAmount; ++i)
			{
				GraphElementId activeVertexId = (GraphElementId) vertexIds.get(i);
				int activeVertexRelativePosition = getVertexRelativePosition(activeVertexId);
				for (j = 0; j < result.size(); ++j)
				{
					GraphElementId actualVertexId = (GraphElementId)result.get(j);
					int actualRelativePosition = getVertexRelativePosition(actualVertexId);
					if (actualRelativePosition > activeVertexRelativePosition)
					{
						result.add(j, activeVertexId);
						break;
					}
				}
				if (j == result.size())
				{
					result.add(activeVertexId);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Same insertion sort as sortVerticesIdAccordingToRelativePosition, but on vertex objects.
		/// </summary>
		public virtual ArrayList sortVerticesAccordingToRelativePosition(ArrayList vertices)
		{
			ArrayList result = new ArrayList();
			int i;
			int j = 0;
			for (i = 0; i < vertices.size(); ++i)
			{
				NLayout.graph.Vertex activeVertex = (NLayout.graph.Vertex) vertices.get(i);
				int activeVertexRelativePosition = getVertexRelativePosition(activeVertex.getId());
				for (j = 0; j < result.size(); ++j)
				{
					NLayout.graph.Vertex actualVertex = (NLayout.graph.Vertex)result.get(j);
					int actualRelativePosition = getVertexRelativePosition(actualVertex.getId());
					if (actualRelativePosition > activeVertexRelativePosition)
					{
						result.add(j, activeVertex);
						break;
					}
				}
				if (j == result.size())
				{
					result.add(activeVertex);
				}
			}
			return result;
		}
		
		// only for upper graph
		public virtual void  setAbsoluteVertexCoordinates()
		{
			Iterator verticesIt = nInternalGraph.verticesIds();
			while (verticesIt.hasNext())
			{
				NLayout.graph.Vertex vertex = nInternalGraph.getVertex((GraphElementId) verticesIt.next());
				SVertexInfo vertexInfo = (SVertexInfo) vertex.getData();
				vertex.setPosition(vertexInfo.getRealPosition());
			}
		}
		
		// only for upper graph with direction
		public virtual void  calculateDefaultEdgeBodies()
		{
			Iterator edgesIt = nInternalGraph.simpleEdgesIds();
			while (edgesIt.hasNext())
			{
				NLayout.graph.SimpleEdge edge = (NLayout.graph.SimpleEdge) nInternalGraph.getEdge((GraphElementId) edgesIt.next());
				if (edge.isLoop())
				{
					edge.calculateDefaultBody();
				}
			}
			edgesIt = nInternalGraph.simpleEdgesIds();
			while (edgesIt.hasNext())
			{
				NLayout.graph.SimpleEdge edge = (NLayout.graph.SimpleEdge) nInternalGraph.getEdge((GraphElementId) edgesIt.next());
				if (!edge.isLoop())
				{
					edge.calculateDefaultBody();
				}
			}
		}
		
		/// <summary> find vertices, which a edge's body intersects with (includes starting and ending vertex)
		/// </summary>
		/// <param name="edge">
		/// </param>
		/// <returns> [uppperVertices, lowerVertices]
		/// </returns>
		public virtual ArrayList[] getIntersectedVertices(NLayout.graph.SimpleEdge edge)
		{
			ArrayList[] answer = new ArrayList[2];
			ArrayList upper = new ArrayList();
			ArrayList lower = new ArrayList();
			GraphElementId ccId = ((SVertexInfo) edge.getStartVertex().getData()).getCCId();
			GraphElementId srcVertId = edge.getStartVertex().getId();
			GraphElementId dstVertId = edge.getEndVertex().getId();
			
			int srcLayerNo = this.getVertexLayerNo(srcVertId);
			int dstLayerNo = this.getVertexLayerNo(dstVertId);
			LineSegment segment = getEdgeSegment(edge);
			ArrayList upperVertices = this.getVertexCollectionForLayer(ccId, srcLayerNo);
			ArrayList lowerVertices = this.getVertexCollectionForLayer(ccId, dstLayerNo);
			
			Iterator it = upperVertices.iterator();
			while (it.hasNext())
			{
				Vertex aVert = (Vertex) it.next();
				// This x-range test cheaply rules out vertices before the more costly check
				// against the edge body.
				if (!segment.pointBelongToSegment(this.getVertexX(aVert.getId())))
					continue;
				
				if (aVert.getId().compareTo(srcVertId) == 0)
					continue;
				if (edge.getBody().intersectsWithRectangle(aVert.getBounds()))
				{
					upper.add(aVert);
				}
			}
			
			it = lowerVertices.iterator();
			while (it.hasNext())
			{
				Vertex aVert = (Vertex) it.next();
				if (!segment.pointBelongToSegment(this.getVertexX(aVert.getId())))
					continue;
				
				if (aVert.getId().compareTo(dstVertId) == 0)
					continue;
				if (edge.getBody().intersectsWithRectangle(aVert.getBounds()))
				{
					lower.add(aVert);
				}
			}
			
			answer[0] = upper;
			answer[1] = lower;
			return answer;
		}
		
		/// <summary>
		/// Spans the horizontal range from the leftmost endpoint to the rightmost, widened on each
		/// side by that endpoint's X distance. Example: start X 10 with distance 5 and end X 40
		/// with distance 3 give the range 5 to 43.
		/// </summary>
		private LineSegment getEdgeSegment(NLayout.graph.SimpleEdge edge)
		{
			GraphElementId srcVertId = edge.getStartVertex().getId();
			GraphElementId dstVertId = edge.getEndVertex().getId();
			int srcVertX = this.getVertexX(srcVertId), dstVertX = this.getVertexX(dstVertId);
			int srcVertXDist = this.getVertexXDistance(srcVertId), dstVertXDist = this.getVertexXDistance(dstVertId);
			LineSegment answer = null;
			if (srcVertX < dstVertX)
			{
				answer = new LineSegment(srcVertX - srcVertXDist, dstVertX + dstVertXDist);
			}
			else
			{
				answer = new LineSegment(dstVertX - dstVertXDist, srcVertX + srcVertXDist);
			}
			return answer;
		}
		
		/// <summary>
		/// Replaces the edge with three edges, start to first bend, first bend to second bend, and
		/// second bend to end, through two zero-size dummy vertices placed at the given points in
		/// component ccId. The dummies join the component subgraph and every new element is
		/// recorded as inserted, so scanToExternalGraph rebuilds the path as one bent edge. The
		/// component must already exist.
		/// </summary>
		public virtual void  bendEdge(NLayout.graph.SimpleEdge edge, Point firstBend, Point secondBend, GraphElementId ccId)
		{
			System.Object originalInfo = null;
			// An edge that is already inserted carries the SEdgeInfo of the original external
			// edge, which is reused so the new links still map back to it; a copied edge gets a
			// new info wrapping itself.
			if (testIfReturned(edge.getId()))
			{
				originalInfo = edge.getData();
			}
			else
			{
				originalInfo = new SEdgeInfo(edge);
			}
			
			///// Create first dummy vertex
			SVertexInfo newVertexInfo = new SVertexInfo(true, DEFAULT_DUMMY_SIZE.width, DEFAULT_DUMMY_SIZE.height);
			newVertexInfo.setX(firstBend.x);
			newVertexInfo.setY(firstBend.y);
			newVertexInfo.setCCId(ccId);
			// The position goes both into the vertex info (X and Y) and onto the vertex itself,
			// each as a copy of the given point.
			Vertex firstBendRepresentant = nFactory.createVertex(nIdGenerator.getGrayId(), new Point(firstBend), new Dimension(DEFAULT_DUMMY_SIZE));
			firstBendRepresentant.setData(newVertexInfo);
			
			// join to subgraph
			SGraphSubset subGraph = (SGraphSubset) getConnectedComponents().get(ccId);
			subGraph.addVertex(firstBendRepresentant);
			
			nInternalGraph.addVertex(firstBendRepresentant);
			dummies.add(firstBendRepresentant.getId());
			
			///// Create second dummy vertex
			newVertexInfo = new SVertexInfo(true, DEFAULT_DUMMY_SIZE.width, DEFAULT_DUMMY_SIZE.height);
			newVertexInfo.setX(secondBend.x);
			newVertexInfo.setY(secondBend.y);
			newVertexInfo.setCCId(ccId);
			Vertex secondBendRepresentant = nFactory.createVertex(nIdGenerator.getGrayId(), new Point(secondBend), new Dimension(DEFAULT_DUMMY_SIZE));
			secondBendRepresentant.setData(newVertexInfo);
			
			// join to subgraph
			subGraph.addVertex(secondBendRepresentant);
			
			nInternalGraph.addVertex(secondBendRepresentant);
			dummies.add(secondBendRepresentant.getId());
			
			///// Create edge: sourceVertex - firstBend
			NLayout.graph.SimpleEdge sourceEdge = nFactory.createSimpleEdge(nIdGenerator.getGrayId(),
                edge.getStartVertex(),
                firstBendRepresentant,
				null);
			
			sourceEdge.setData(originalInfo);
			
			nInternalGraph.addSimpleEdge(sourceEdge);
			sourceEdge.calculateDefaultBody();
			dummies.add(sourceEdge.getId());
			
			///// Create edge: firstBend - secondBend
			NLayout.graph.SimpleEdge middleEdge = nFactory.createSimpleEdge(nIdGenerator.getGrayId(), firstBendRepresentant, secondBendRepresentant, null);
			
			middleEdge.setData(originalInfo);
			
			nInternalGraph.addSimpleEdge(middleEdge);
			middleEdge.calculateDefaultBody();
			
			dummies.add(middleEdge.getId());
			
			///// Create edge: secondBend - destVertex
			NLayout.graph.SimpleEdge destEdge = nFactory.createSimpleEdge(nIdGenerator.getGrayId(), secondBendRepresentant, edge.getEndVertex(), null);
			
			destEdge.setData(originalInfo);
			
			nInternalGraph.addSimpleEdge(destEdge);
			destEdge.calculateDefaultBody();
			
			dummies.add(destEdge.getId());
			
			///// Remove original edge, which will be replaced with new 3 edges
			nInternalGraph.deleteEdge(edge.getId());
		}
		
		// methods for OCCent algoritm support
		
		public virtual ArrayList getConnectedComponentsSortedByCardinality()
		{
			if (nSortedSubgraphsCollection == null)
			{
				sortConnectedComponentsByCardinality();
			}
			return nSortedSubgraphsCollection;
		}
		
		/// <summary>
		/// Orders subgraphs by vertex count, largest first. sortHelp holds the counts in step with
		/// the subgraph list, and each subgraph goes in before the first entry with a strictly
		/// smaller count, so ties keep their map order. Example: counts 3, 5, 3 give 5, 3, 3. The
		/// components must already be built.
		/// </summary>
		private void  sortConnectedComponentsByCardinality()
		{
			nSortedSubgraphsCollection = new ArrayList();
			ArrayList sortHelp = new ArrayList();
			Iterator subgraphIt = nAllSubgraphs.keySet().iterator();
			while (subgraphIt.hasNext())
			{
				SGraphSubset subgraph = (SGraphSubset) nAllSubgraphs.get(subgraphIt.next());
				int verticesAmount = subgraph.getVerticesAmount();
				int i;
				for (i = 0; i < sortHelp.size(); ++i)
				{
					if (((Integer) sortHelp.get(i)).intValue() < verticesAmount)
					{
						break;
					}
				}
				if (i == sortHelp.size())
				{
					sortHelp.add(new Integer(verticesAmount));
					nSortedSubgraphsCollection.add(subgraph);
				}
				else
				{
					sortHelp.add(i, new Integer(verticesAmount));
					nSortedSubgraphsCollection.add(i, subgraph);
				}
			}
		}

		/// <summary>
		/// Starts every vertex id and edge id as unvisited in one map, gets one root per component
		/// from the topology manager, and collects each root's reachable vertices and edges into a
		/// new SGraphSubset with a fresh gray id. This replaces any earlier component map.
		/// </summary>
		private void  makeConnectedComponents()
		{
			nAllSubgraphs = new TreeMap();
			
			TreeMap visited = new TreeMap();
			Iterator visitedVertexIds = nInternalGraph.verticesIds();
			Iterator visitedEdgeIds;
			
			while (visitedVertexIds.hasNext())
			{
				visited.put(visitedVertexIds.next(), java.lang.Boolean.FALSE);
			}
			
			visitedEdgeIds = nInternalGraph.simpleEdgesIds();
			while (visitedEdgeIds.hasNext())
			{
				visited.put(visitedEdgeIds.next(), java.lang.Boolean.FALSE);
			}
			
			// do DFS on edges and vertices
			ArrayList roots = nFactory.getTopolotyManager().getConnectedComponentsRoots(nInternalGraph);
			
			Vertex vertex;
			SGraphSubset subgraph;
			
			Iterator ccRoots = roots.iterator();
			while (ccRoots.hasNext())
			{
				vertex = nInternalGraph.getVertex((GraphElementId) ccRoots.next());
				subgraph = new SGraphSubset(nIdGenerator.getGrayId());
				
				this.paintDeepestVertex(vertex, subgraph, visited);
				
				nAllSubgraphs.put(subgraph.getId(), subgraph);
			}
		}
		
		/// <summary>
		/// Builds the components only on first use; later calls return the same map, including
		/// vertices and edges added to it since.
		/// </summary>
		public virtual TreeMap getConnectedComponents()
		{
			if (nAllSubgraphs == null)
				makeConnectedComponents();
			return nAllSubgraphs;
		}
		
		/// <summary>
		/// Depth-first collection: returns at once for a vertex already visited, otherwise adds the
		/// vertex, adds every incident edge not yet taken, then recurses into each neighbor. The
		/// recursion depth grows with the length of the paths explored, and every vertex and edge
		/// id must be in the visited map, because a missing key returns null and the unboxing
		/// fails.
		/// </summary>
		private void  paintDeepestVertex(Vertex vertex, SGraphSubset subgraph, TreeMap visited)
		{
			GraphElementId vertexId = vertex.getId();
			if (((java.lang.Boolean) visited.get(vertexId)).booleanValue())
				return ;
			subgraph.addVertex(vertex);
			visited.put(vertexId, java.lang.Boolean.TRUE);
			
			ArrayList incidentEdges = nInternalGraph.getIncidentSimpleEdges(vertexId);
			
			Iterator edges = incidentEdges.iterator();
			while (edges.hasNext())
			{
				NLayout.graph.SimpleEdge edge = (NLayout.graph.SimpleEdge) edges.next();
				if (((java.lang.Boolean) visited.get(edge.getId())).booleanValue())
					continue;
				subgraph.addEdge(edge);
				visited.put(edge.getId(), java.lang.Boolean.TRUE);
			}
			Iterator incidentVertices;
			incidentVertices = nInternalGraph.getIncidentVertices(vertexId).iterator();
			while (incidentVertices.hasNext())
			{
				this.paintDeepestVertex((Vertex) incidentVertices.next(), subgraph, visited);
			}
		}
		
		/// <summary>
		/// Maps each component id to the bounding rectangle of its subgraph; the components must
		/// already be built, since nAllSubgraphs is read directly.
		/// </summary>
		public virtual TreeMap calculateCCsBounds()
		{
			TreeMap result = new TreeMap();
			Iterator ccIds = nAllSubgraphs.keySet().iterator();
			while (ccIds.hasNext())
			{
				GraphElementId vertexId = (GraphElementId) ccIds.next();
				Rectangle rect = ((SGraphSubset) nAllSubgraphs.get(vertexId)).getBounds();
				result.put(vertexId, rect);
			}
			return result;
		}
		
		// methods for work directly with external graph
		
		private Iterator getIterator()
		{
			// Vertex iterator over the external source, chosen by nGraphType.
			return nGraphType ? ((Graph) nExternalGraph).vertices() : ((NLayout.graph.GraphSubset) nExternalGraph).get(GraphSubset.VERTEX_CASE);
		}
		
		private Iterator getIterator2()
		{
			// Simple-edge iterator over the external source, chosen by nGraphType.
			return nGraphType ? ((Graph) nExternalGraph).simpleEdges() : ((NLayout.graph.GraphSubset) nExternalGraph).get(GraphSubset.SIMPLE_EDGE_CASE);
		}
		
		private Vertex getVertexFromExternalGraph(GraphElementId vertexId)
		{
			return nGraphType ? (Vertex) ((Graph) nExternalGraph).getVertex(vertexId) : (Vertex) ((NLayout.graph.GraphSubset) nExternalGraph).get(vertexId, GraphSubset.VERTEX_CASE);
		}
		
		private NLayout.graph.SimpleEdge getEdgeFromExternalGraph(GraphElementId edgeId)
		{
			return (NLayout.graph.SimpleEdge) (nGraphType ? (NLayout.graph.SimpleEdge) ((Graph) nExternalGraph).getEdge(edgeId) : (NLayout.graph.SimpleEdge) ((NLayout.graph.GraphSubset) nExternalGraph).get(edgeId, GraphSubset.SIMPLE_EDGE_CASE));
		}
		
		private GraphElementId getExternalId()
		{
			// Only a full Graph has an id of its own, so a subset source gives null.
			return nGraphType ? ((NLayout.graph.GraphElement)(Graph) nExternalGraph).getId() : null;
		}
		
		/// <summary>
		/// Dumps the internal graph, then each vertex info, each edge info with its body, then the
		/// connected components; the components must already be built, since nAllSubgraphs is
		/// iterated directly.
		/// </summary>
		public override System.String ToString()
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.Append("SGraph: internalgraph =\n");
			result.Append(nInternalGraph.ToString());

			result.Append("\n\tAdditionalInformation: Vertices info\n");
			Iterator it = nInternalGraph.verticesIds();
			while (it.hasNext())
			{
				GraphElementId id = (GraphElementId) it.next();
				SVertexInfo info = (SVertexInfo) nInternalGraph.getVertex(id).getData();
				result.Append("\tvertId = ");
				result.Append(id);
				result.Append("; info = ");
				result.Append(info);
			}

			result.Append("\n\tAdditionalInformation: Edges info\n");
			it = nInternalGraph.simpleEdgesIds();
			while (it.hasNext())
			{
				GraphElementId id = (GraphElementId) it.next();
				SEdgeInfo info = (SEdgeInfo) nInternalGraph.getEdge(id).getData();
				
				result.Append("\tedgeId = ");
				result.Append(id);
				result.Append("; info = ");
				result.Append(info);
				result.Append("; body = ");
				result.Append(nInternalGraph.getEdge(id).getBody());
				result.Append("\n");
			}
			result.Append("\n\tconnected components\n");

			it = nAllSubgraphs.keySet().iterator();
			while (it.hasNext())
			{
				result.Append( nAllSubgraphs.get(it.next()) );
			}

			return result.ToString();
		}
	}
}
