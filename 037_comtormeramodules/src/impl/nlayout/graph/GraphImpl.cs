namespace com.tormera.modules.impl.nlayout.graph
{
	using Iterators = impl.nlayout.util.operation.Iterators;
	using ListUtil = com.tormera.modules.nlayout.geometry.ListUtil;
	using Edge = com.tormera.modules.nlayout.graph.Edge;
	using Graph = com.tormera.modules.nlayout.graph.Graph;
	using GraphElement = com.tormera.modules.nlayout.graph.GraphElement;
	using GraphListener = com.tormera.modules.nlayout.graph.GraphListener;
	using GraphSubset = com.tormera.modules.nlayout.graph.GraphSubset;
	using SemiEdge = com.tormera.modules.nlayout.graph.SemiEdge;
	using SimpleEdge = com.tormera.modules.nlayout.graph.SimpleEdge;
	using SuperEdge = com.tormera.modules.nlayout.graph.SuperEdge;
	using Vertex = com.tormera.modules.nlayout.graph.Vertex;
	using GraphStructure = com.tormera.modules.nlayout.graph.structure.GraphStructure;
	using IdGenerator = com.tormera.modules.nlayout.identification.IdGenerator;
	using StringBuffer = java.lang.StringBuffer;
	using Rectangle = java.awt.Rectangle;
	using Graphics = java.awt.Graphics;
	using Point = java.awt.Point;
	using Dimension = java.awt.Dimension;
	using ArrayList = java.util.ArrayList;
	using HashMap = java.util.HashMap;
	using Iterator = java.util.Iterator;
	using List = java.util.List;
	using PithyStructure = com.tormera.modules.impl.nlayout.graph.structure.impl.pithy.PithyStructure;
	using SemiedgesKeeper = com.tormera.modules.impl.nlayout.graph.structure.impl.semiedges.SemiedgesKeeper;
	using EdgesUtil = com.tormera.modules.impl.nlayout.graph.edge.EdgesUtil;
	using ArrayPacker = com.tormera.modules.impl.nlayout.graph.processor.ArrayPacker;
	using GraphElementProcessorUser = com.tormera.modules.impl.nlayout.graph.processor.GraphElementProcessorUser;
	using SequenceProcessor = com.tormera.modules.impl.nlayout.graph.processor.SequenceProcessor;
	using SequenceTraverser = com.tormera.modules.impl.nlayout.graph.processor.SequenceTraverser;
	using CollectionUtil = com.tormera.modules.impl.nlayout.util.operation.CollectionUtil;
	using BoxInfo = com.tormera.modules.nlayout.geometry.BoxInfo;
	using Utilities = com.ms.vjsharp.util.Utilities;
	using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
	
	// Graph consists of the vertexes and edges. Vertex ( @see Vertex ) is the graphic element, that is
	// associated with some simple geometry object and can contains the another graph. Edge
	// ( @see Edge) is the graphic element, that is associated with some geometry line and can not
	// contain a nother elements.
	
	public class GraphImpl : VertexImpl, Graph
	{
		
		/// <summary>Storage and access service for vertices, simple and super edges. </summary>
		private GraphStructure itemsCore;
		
		/// <summary>Storage and access service for semi edges. </summary>
		private SemiedgesKeeper semiedgesCore;
		
		/// <summary>Storage for the edge templates. The object simply has no element in that
		/// cas. </summary>
		private HashMap edgeTemplates;
		
		/// <summary>The ID generator service.
		/// @see com.tormera.modules.nlayout.identification.IdGenerator
		/// @see setIdGenerator()
		/// @see getIdGenerator()
		/// @see addDummyVertex()
		/// @see addDummyEdge() </summary>
		private IdGenerator myIdGenerator;
		
		private ArrayList listeners;
		
		public GraphImpl(GraphElementId id):this(id, new Point(10, 10), new Dimension(System.Int32.MaxValue, System.Int32.MaxValue))
		{
		} // this()
		
		public GraphImpl(GraphElementId id, Point position, Dimension size):base(id, position, size)
		{
			semiedgesCore = new SemiedgesKeeper();
			edgeTemplates = new HashMap();
			myIdGenerator = null;
			listeners = new ArrayList();
			this.setParent((Vertex) null);
			itemsCore = new PithyStructure();
		} // this()
		
		// Adds a vertex to the graph. In case of success in the <em>graph</em> will appear the
		// new element.
		// @param vertex new vertex to be added.
		// @return <b>true</b>, if operation succeeded.
		public virtual bool addVertex(Vertex vertex)
		{
			if (vertex == null)
			{
				return false;
			} // if
			
			// A vertex with no parent is hung on the graph itself; a parent that is already set is
			// kept, so nested vertices stay nested.
			if (vertex.getParent() == null)
			{
				vertex.setParent(this);
			} // if
			
			bool result = itemsCore.addVertex(vertex);
			
			fireContentChanged();
			return result;
		} // addVertex()
		
		// Adds a vertex to the graph. In case of success in the <em>graph</em> will appear the
		// new element.
		// <p> NOTE: This method set vertex of the dummy id, and use this.myIdGenerator.
		// @param vertex new vertex to be added.
		// @return <b>true</b>, if operation succeeded.
		public virtual bool addDummyVertex(Vertex vertex)
		{
			// The incoming id is always replaced by a new id from the generator, so the generator
			// must be set first.
			vertex.setId(myIdGenerator.getWhiteId());
			// Unlike addVertex, the parent is always set to the graph, even if one was set before.
			vertex.setParent(this);
			
			bool result = itemsCore.addVertex(vertex);
			
			fireContentChanged();
			return result;
		} // addDummyVertex()
		
		public virtual bool  addSimpleEdge(GraphElementId edgeId, GraphElementId startVertexId, GraphElementId endVertexId, ArrayList edgeBody)
		{
			Vertex startVertex = getVertex(startVertexId);
			Vertex endVertex = getVertex(endVertexId);
			// The two vertex ids are looked up before the null checks, and the edge is built only
			// when the id and both end vertices are present.
			return edgeId != null && startVertex != null && endVertex != null && addSimpleEdge(new SimpleEdgeImpl(edgeId, startVertex, endVertex, edgeBody));
		} // addEdge()
		
		public virtual bool  addSimpleEdge(SimpleEdge edge)
		{
			if (edge == null)
			{
				return false;
			} // if
			
			// The edge belongs to the nearest common predecessor of its two ends, so an edge
			// between nested vertices is owned by the innermost vertex that holds both.
			edge.setParent(GraphUtil.getNearestCommonPredecessor(edge.getStart(), edge.getEnd()));
			
			bool result = itemsCore.addEdge(edge);
			
			fireContentChanged();
			return result;
		} // addSimpleEdge()
		
		public virtual bool  addSemiEdge(SemiEdge edge)
		{
			// Only edges that report isSemi() are accepted into the semi edge store.
			if (edge == null || !edge.isSemi())
			{
				return false;
			} // if
			
			// A semi edge gets the same owner rule as a simple edge, the nearest common
			// predecessor of its start and its end.
			edge.setParent(GraphUtil.getNearestCommonPredecessor(edge.getStart(), edge.getEnd()));
			
			bool result = semiedgesCore.addSemiEdge(edge);
			
			fireContentChanged();
			return result;
		} // addSemiEdge()
		
		public virtual bool  addSuperEdge(SuperEdge edge)
		{
			if (edge == null)
			{
				return false;
			} // if
			
			// Templates are keyed by id; an id that is already present replaces the old template
			// and gives false.
			bool result = edgeTemplates.put(edge.getId(), edge) == null;
			
			fireContentChanged();
			return result;
		} // addSuperEdge()
		
		public virtual bool  addDummyEdge(Edge edge)
		{
			if (edge == null)
			{
				return false;
			} // if
			
			// The incoming id is always replaced by a generated one, so setIdGenerator must have
			// been called first.
			edge.setId(myIdGenerator.getWhiteId());
			
			// Listeners are notified by addEdge and its helpers, and then once more here.
			bool result = addEdge(edge);
			
			fireContentChanged();
			return result;
		} // addEdge()
		
		public virtual bool  addEdge(Edge edge)
		{
			bool result = false;
			if (edge == null)
			{
				return result;
			}
			
			// An edge that is neither simple nor semi is not stored, and the result is false.
			if (edge is SimpleEdge)
			{
				result = addSimpleEdge((SimpleEdge) edge);
			} // if
			else if (edge is SemiEdge)
			{
				result = addSemiEdge((SemiEdge) edge);
			} // else if
			
			fireContentChanged();
			return result;
		} // addEdge()
		
		
		
		public virtual bool  deleteEdge(GraphElementId edgeId)
		{
			bool result = false;
			if (edgeId == null)
			{
				return result;
			} // if
			
			// A simple edge id is looked up before a semi edge id; an id held by neither store
			// gives false, and listeners are still notified.
			if (itemsCore.containsEdge(edgeId))
			{
				
				// The semi edges that end on this simple edge are removed first, so no semi edge
				// is left pointing at a deleted edge.
				EdgesUtil.deleteSemiEdgesIncidentToSimpleEdge(semiedgesCore, ((SimpleEdge)(getEdge(edgeId))));
				
				result = itemsCore.deleteEdge(edgeId);
			} // if
			else if (semiedgesCore.containsEdge(edgeId))
			{
				result = semiedgesCore.removeSemiEdge(edgeId);
			} // else if
			
			fireContentChanged();
			return result;
		} // deleteEdge()
		
		
		
		public virtual bool  deleteStar(GraphElementId vertexId)
		{
			if (vertexId == null)
			{
				return false;
			} // if
			
			ArrayList vertices = new ArrayList();
			pickUpAllSuccessors(vertexId, vertices);
			GraphElementId elementId;
			// Walks the collected descendants from the end back to the start, so the descendants
			// found last in the depth-first walk are removed before those found earlier.
			for (int i = vertices.size() - 1; i > -1; i--)
			{
				elementId = ((Vertex) vertices.get(i)).getId();
				
				// Semi edges are deleted before the vertex leaves the structure, because semi
				// edges can end on edges that are removed with the vertex.
				EdgesUtil.deleteIncidentSemiEdgesDeeply(semiedgesCore, elementId, this);
				
				itemsCore.deleteStar(elementId);
			} // for
			
			bool result = true;
			
			// The vertex itself is handled only after all its descendants, with its semi edges
			// deleted first in the same order as in the loop.
			EdgesUtil.deleteIncidentSemiEdgesDeeply(semiedgesCore, vertexId, this);
			
			result = itemsCore.deleteStar(vertexId);
			
			fireContentChanged();
			return result;
		} // deleteStar()
		
		
		public virtual bool  deleteElements(List ids)
		{
			
			if (ids == null)
			{
				return false;
			} // if
			
			
			bool result = true;
			
			bool curr;
			GraphElementId item;
			for (int i = 0; i < ids.size(); i++)
			{
				item = (GraphElementId) ids.get(i);
				if (item == null)
				{
					continue;
				} // if
				curr = true;
				// An id is tried as an edge first and then as a vertex; an unknown id leaves curr
				// true and so does not make the result false.
				if (containsEdge(item))
				{
					curr = deleteEdge(item);
				} // if
				else if (containsVertex(item))
				{
					curr = deleteStar(item);
				} // else if
				
				// The result is false if any single deletion failed, but the loop always goes on
				// to the remaining ids.
				result = result && curr;
			} // for
			
			fireContentChanged();
			return result;
		} // deleteElements()
		
		public virtual Rectangle getBounds(ArrayList ids)
		{
			Rectangle result = null;
			if (ids == null)
			{
				return result;
			} // if
			
			for (int i = 0; i < ids.size(); i++)
			{
				// An id that is not in the graph gives a null element here.
				GraphElement ge = getGraphElement((GraphElementId) ids.get(i));
				if (ge == null)
				{
					continue;
				} // if
				if (result == null)
				{
					// The first element gives the starting box, and each later box is joined into
					// it; an empty list gives null.
					result = ge.getBounds();
				} // if
				else
				{
					BoxInfo.joinBoxes(result, ge.getBounds(), result);
				} // else
			} // for
			
			return result;
		} // getBounds()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getVertex() </summary>
		public virtual Vertex getVertex()
		{
			return itemsCore.getVertex();
		} // getVertex()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getVertex() </summary>
		public virtual Vertex getVertex(GraphElementId vertexId)
		{
			Vertex result = itemsCore.getVertex(vertexId);
			if (result != null)
			{
				return result;
			}
			// The graph is itself a vertex, so its own id is answered with this graph when the
			// structure does not hold that id.
			return Utilities.callCompareTo((java.lang.Comparable) myId, vertexId) == 0?(Vertex) this:null;
		} // getVertex()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getChildren() </summary>
		public virtual ArrayList getChildren(GraphElementId vertexId)
		{
			// A null id or the graph's own id stands for the graph itself; then only the vertices
			// whose parent has the graph's id are returned, that is, the top level.
			if (vertexId == null || Utilities.callCompareTo((java.lang.Comparable) myId, vertexId) == 0)
			{
				ArrayList orphans = new ArrayList();
				Iterator vertexIterator = vertices();
				while (vertexIterator.hasNext())
				{
					GraphElement currentVertex = (GraphElement) vertexIterator.next();
					GraphElementId currentParentId = GraphUtil.getElementId(currentVertex.getParent());
					if (Utilities.callCompareTo((java.lang.Comparable) myId, currentParentId) == 0)
					{
						orphans.add(currentVertex);
					}
				}
				return orphans;
			} // if
			
			return itemsCore.getChildren(vertexId);
		} // getChildren()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getSimpleEdge() </summary>
		public virtual SimpleEdge getSimpleEdge(GraphElementId edgeId)
		{
			return itemsCore.getEdge(edgeId);
		} // getSimpleEdge
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getSemiEdge() </summary>
		public virtual SemiEdge getSemiEdge(GraphElementId edgeId)
		{
			return semiedgesCore.getSemiEdge(edgeId);
		} // getSemiEdge
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getEdge() </summary>
		public virtual Edge getEdge(GraphElementId edgeId)
		{
			Edge result = itemsCore.getEdge(edgeId);
			if (result == null)
			{
				result = semiedgesCore.getSemiEdge(edgeId);
			} // if
			return result;
		} // getEdge()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getGraphElement() </summary>
		public virtual GraphElement getGraphElement(GraphElementId graphElementId)
		{
			if (graphElementId != null)
			{
				if (containsVertex(graphElementId))
				{
					return getVertex(graphElementId);
				} // if
				else if (containsEdge(graphElementId))
				{
					return getEdge(graphElementId);
				} // else if
			} // if
			return null;
		} // getGraphElement()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getIncidentEdges() </summary>
		public virtual ArrayList getIncidentEdges(GraphElementId vertexId)
		{
			ArrayList result = new ArrayList();
			
			ListUtil.addAll(result, getIncidentSimpleEdges(vertexId));
			ListUtil.addAll(result, getIncidentSemiEdges(vertexId));
			
			return result;
		} // incidentEdges()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getIncidentSimpleEdges() </summary>
		public virtual ArrayList getIncidentSimpleEdges(GraphElementId vertexId)
		{
			return itemsCore.getIncidentEdges(vertexId);
		} // getIncidentSimpleEdges
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getIncidentSemiEdges() </summary>
		public virtual ArrayList getIncidentSemiEdges(GraphElementId elementId)
		{
			return CollectionUtil.getNonNullArray(semiedgesCore.getIncidentSemiEdge(elementId));
		} // getIncidentSemiEdges
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getIncidentSuperEdges() </summary>
		public virtual ArrayList getIncidentSuperEdges(GraphElementId vertexId)
		{
			return null;
		} // getIncidentSuperEdges()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getIncidentLoopEdges(GraphElementId) </summary>
		public virtual ArrayList getIncidentLoopEdges(GraphElementId vertexId)
		{
			// Returns null for an unknown vertex, unlike the degree methods, which return -1.
			if (!containsVertex(vertexId))
			{
				return null;
			} // if
			
			ArrayPacker packer = new LoopEdgesPacker(this, vertexId);
			
			GraphElementProcessorUser.process(packer);
			
			return (ArrayList) packer.getResult();
		} // getIncidentLoopEdges()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getIncomingSimpleEdges() </summary>
		public virtual ArrayList getIncomingSimpleEdges(GraphElementId vertexId)
		{
			return itemsCore.getIncomingEdges(vertexId);
		} // incomingEdges()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getOutgoingSimpleEdges() </summary>
		public virtual ArrayList getOutgoingSimpleEdges(GraphElementId vertexId)
		{
			return itemsCore.getOutgoingEdges(vertexId);
		} // outgoingEdges()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getIncidentVertices() </summary>
		public virtual ArrayList getIncidentVertices(GraphElementId vertexId)
		{
			return itemsCore.getIncidentVertices(vertexId);
		} // getIncidentVertices ()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getVertexDegree() </summary>
		public virtual int getVertexDegree(GraphElementId vertexId)
		{
			// A vertex that is not in the graph gets -1, so "unknown" can be told apart from a
			// degree of 0.
			return containsVertex(vertexId)?itemsCore.getIncidentEdges(vertexId).size():- 1;
		} // getVertexDegree
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getVertexInDegree() </summary>
		public virtual int getVertexInDegree(GraphElementId vertexId)
		{
			// Returns -1 for an unknown vertex, in the same way as getVertexDegree.
			return containsVertex(vertexId)?itemsCore.getIncomingEdges(vertexId).size():- 1;
		} // getVertexInDegree
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getVertexOutDegree() </summary>
		public virtual int getVertexOutDegree(GraphElementId vertexId)
		{
			// Returns -1 for an unknown vertex, in the same way as getVertexDegree.
			return containsVertex(vertexId)?itemsCore.getOutgoingEdges(vertexId).size():- 1;
		} // getVertexOutDegree
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#verticesIds() </summary>
		public virtual Iterator verticesIds()
		{
			return itemsCore.verticesIds();
		} // verticesIds
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#simpleEdgesIds() </summary>
		public virtual Iterator simpleEdgesIds()
		{
			return itemsCore.edgesIds();
		} // simpleEdgesIds
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#semiEdgesIds() </summary>
		public virtual Iterator semiEdgesIds()
		{
			return semiedgesCore.getSemiEdgesIds();
		} // semiEdgesIds
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#superEdgesIds() </summary>
		public virtual Iterator superEdgesIds()
		{
			return edgeTemplates.keySet().iterator();
		} // superEdgesIds()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getAllEdges() </summary>
		public virtual Iterator getAllEdges()
		{
			return new Iterators(simpleEdges(), semiedgesCore.getSemiEdges());
		} // getAllEdges()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#edges() </summary>
		public virtual Iterator simpleEdges()
		{
			return itemsCore.edges();
		} // edges()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#edges() </summary>
		public virtual Iterator semiEdges()
		{
			return semiedgesCore.getSemiEdges();
		} // semiEdges
		
		public virtual Iterator getEdges(ArrayList edgeIds)
		{
			return (edgeIds == null)?null:new EdgesIterator(this, edgeIds);
		} // getEdges()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#vertices() </summary>
		public virtual Iterator vertices()
		{
			return itemsCore.vertices();
		} // vertices()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#graphCopy() </summary>
		public virtual GraphImpl getGraphCopy()
		{
			// The copy takes the same id and the same generator, so later dummy ids come from one
			// sequence and do not collide.
			GraphImpl graphCopy = new GraphImpl(this.getId());
			graphCopy.setIdGenerator(getIdGenerator());
			
			//copy the vertices
			Iterator iterator = verticesIds();
			while (iterator.hasNext())
			{
				Vertex vertex = getVertex((GraphElementId) iterator.next());
				
				graphCopy.addVertex((Vertex) vertex.getCopy());
			} // while
			
			//copy the fathers
			iterator = graphCopy.verticesIds();
			
			while (iterator.hasNext())
			{
				Vertex copyVertex = graphCopy.getVertex((GraphElementId) iterator.next());
				Vertex thisVertex = getVertex(copyVertex.getId());
				
				Vertex thisParent = thisVertex.getParent();
				if (thisParent == null)
				{
					copyVertex.setParent(null); // root
				} // if
				else
				{
					// A parent missing from the copy's vertices can only be the graph itself, so
					// the copy graph becomes the parent.
					Vertex copyParent = graphCopy.getVertex(thisVertex.getParent().getId());
					if (copyParent == null)
					{
						copyVertex.setParent(graphCopy); // root is a parent of new element
					} // if
					else
					{
						copyVertex.setParent(copyParent); // a vertex is a parent
					} // else
				} // else
			} // while
			
			//copy the simple edges
			iterator = simpleEdges();
			while (iterator.hasNext())
			{
				SimpleEdgeImpl simpleEdge = (SimpleEdgeImpl) iterator.next();
				if (simpleEdge == null)
				{
					continue;
				} // if
				
				// Simple edges are copied only after all vertices and parents exist, so their ends
				// are found in the copy and their owner can be computed.
				graphCopy.addSimpleEdge((SimpleEdge) (simpleEdge.getCopyWithVertices(graphCopy.getVertex(simpleEdge.getStartVertex().getId()), graphCopy.getVertex(simpleEdge.getEndVertex().getId()))));
			} // while
			
			//copy the semi edges
			iterator = semiEdges();
			if (iterator != null)
			{
				while (iterator.hasNext())
				{
					SemiEdgeImpl semiedge = (SemiEdgeImpl) iterator.next();
					if (semiedge == null)
					{
						continue;
					} // if
					
					// Semi edges go last, because their ends can be edges as well as vertices and
					// must already be in the copy.
					graphCopy.addSemiEdge(semiedge.getCopyWithObjects(graphCopy.getGraphElement(semiedge.getStart().getId()), graphCopy.getGraphElement(semiedge.getEnd().getId())));
				} // while
			} // if
			
			return graphCopy;
		} // getGraphCopy()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#isEmpty() </summary>
		public virtual bool isEmpty()
		{
			return itemsCore.isEmpty();
		} // isEmpty()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getVerticesAmount() </summary>
		public virtual int getVerticesAmount()
		{
			return itemsCore.getVerticesAmount();
		} // getVerticesAmount()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getEdgesAmount() </summary>
		public virtual int getEdgesAmount()
		{
			return itemsCore.getEdgesAmount();
		} // getEdgesAmount()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#containsVertex() </summary>
		public virtual bool containsVertex(GraphElementId vertexId)
		{
			if (vertexId == null)
			{
				return false;
			} // if
			return itemsCore.containsVertex(vertexId);
		} // containsVertex()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#containsVertex() </summary>
		public virtual bool containsEdge(GraphElementId edgeId)
		{
			// A null id is checked only on the simple edge side; the semi edge store gets whatever
			// id is passed.
			return containsSimpleEdge(edgeId) || containsSemiEdge(edgeId);
		} // containsEdge()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#containsVertex() </summary>
		public virtual bool containsSimpleEdge(GraphElementId edgeId)
		{
			return edgeId != null && itemsCore.containsEdge(edgeId);
		} // containsSimpleEdge()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#containsSemiEdge() </summary>
		public virtual bool containsSemiEdge(GraphElementId edgeId)
		{
			return semiedgesCore.containsEdge(edgeId);
		} // containsSemiEdge()
		
		/// @see com.tormera.modules.nlayout.graph.Graph#getIdGenerator()
		public virtual IdGenerator getIdGenerator()
		{
			return myIdGenerator;
		} // getIdGenerator()
		
		/// 060116: WARNING !!!!!!!!!!!!!!!!!
		/// <The method can be called only in case of an intialization of the graph. Since that time
		/// an other id generator is not allowed. Do not use the method for any later modifications of
		/// the ID generator. Different ID generators may cause the ID collision!>
		/// @see com.tormera.modules.nlayout.graph.Graph#setIdGenerator()
		public virtual void  setIdGenerator(IdGenerator idGenerator)
		{
			myIdGenerator = idGenerator;
			// A graph made with no id takes its id from the first generator it is given.
			if (myId == null && myIdGenerator != null)
			{
				myId = myIdGenerator.getWhiteId();
			} // if
		} // setIdGenerator
		
		public virtual GraphSubset moveWithSuccessors(GraphElementId vertexId, Point newPosition)
		{
			if (vertexId == null || newPosition == null)
			{
				return null;
			} // if
			Vertex ver = getVertex(vertexId);
			if (ver == null)
			{
				return null;
			} // if
			// Example: a vertex at (10,10) moved to (25,5) gives delta (15,-5), which is then
			// added to each descendant as well.
			Point delta = new Point(newPosition.x - ver.getX(), newPosition.y - ver.getY());
			
			// A move with no offset does nothing; it returns null and does not notify listeners.
			if (delta.x == 0 && delta.y == 0)
			{
				return null;
			} // if
			
			ArrayList siblingsIds = new ArrayList();
			pickUpAllSuccessors(vertexId, siblingsIds);
			// The moved vertex itself goes after its descendants in the list. Despite the list's
			// name, it holds vertices.
			siblingsIds.add(ver);
			
			Vertex currVertex;
			ArrayList incidentEdges = new ArrayList();
			ArrayList semiIncidentEdges = new ArrayList();
			for (int i = 0; i < siblingsIds.size(); i++)
			{
				currVertex = (Vertex) siblingsIds.get(i);
				if (currVertex == null)
				{
					continue;
				} // if
				currVertex.setPosition(currVertex.getX() + delta.x, currVertex.getY() + delta.y);
				
				// An edge shared by two moved vertices is collected twice; the cascade update gets
				// the lists as they are.
				CollectionUtil.addAll(incidentEdges, getIncidentSimpleEdges(currVertex.getId()));
				CollectionUtil.addAll(semiIncidentEdges, getIncidentSemiEdges(currVertex.getId()));
			} // for
			
			GraphSubset result = CascadeUpdater.cascadeEdgeUpdate(this, semiedgesCore, siblingsIds, delta, incidentEdges, semiIncidentEdges);
			fireContentChanged();
			return result;
		} // moveWithSuccessors()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getReferences() </summary>
		/// <seealso cref="com.tormera.modules.nlayout.graph.Graph">
		/// getReferences() </seealso>
		public virtual HashMap getEdgeTemplates()
		{
			return EdgesUtil.getEdgeTemplates(this);
		} // getEdgeTemplates()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#completeEdges() </summary>
		public virtual void  completeEdges(HashMap edgeTemplates)
		{
			EdgesUtil.completeEdges(this, edgeTemplates);
		} // completeEdges()
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#getMaxDegreeVertex() </summary>
		public virtual Vertex getMaxDegreeVertex()
		{
			SequenceTraverser st = new MaxDegreeTraverser(this);
			
			GraphElementProcessorUser.process(st);
			
			return (Vertex) st.getResult();
		} // getMaxDegreeVertex()
		
		
		/// <summary>@see com.tormera.modules.nlayout.graph.Graph#dump() </summary>
		public  override string ToString()
		{
			StringBuffer result = new StringBuffer("Graph.Id = ");
			result.append(myId);
			result.append("\nGraph.core = ");
			result.append(itemsCore);
			result.append("\n\t Additional informaton: vertices");
			
			Iterator it;
			for (it = verticesIds(); it.hasNext(); )
			{
				result.append("\n\t");
				result.append(getVertex((GraphElementId) it.next()));
			} // for
			
			result.append("\n\t Additional informaton: simple edges");
			for (it = simpleEdges(); it.hasNext(); )
			{
				result.append("\n\t");
				result.append(it.next());
			} // for
			
			result.append("\n\t Additional informaton: semi edges");
			
			it = semiEdges();
			if (it != null)
			{
				while (it.hasNext())
				{
					result.append("\n\t");
					result.append(it.next());
				} // while
				
				result.append("\n");
			} // if
			
			return result.ToString();
		} // dump()
		
		/// @see com.tormera.modules.nlayout.graph.Graph#calculateBodies()
		public virtual GraphSubset orderEdges()
		{
			return orderEdges((ArrayList) GraphUtil.getEdges(this, simpleEdgesIds(), semiEdgesIds()));
		} // orderEdges()
		
		/// @see com.tormera.modules.nlayout.graph.Graph#calculateBodies()
		public virtual GraphSubset orderEdges(List ids)
		{
			return orderEdges((ArrayList) GraphUtil.getEdges(this, ids.iterator()));
		} // orderEdges()
		
		private GraphSubset orderEdges(ArrayList edges)
		{
			GraphSubset updatedElements = new GraphSubsetImpl();
			
			// The templates are read before the bodies are cleared, so that completeEdges can
			// apply them to the new bodies afterwards.
			HashMap edgeTemplates = getEdgeTemplates();
			
			//Step 1. Clear the bodies for the edges. After Stage 1 all the edges becomes a straight
			//line.
			SequenceProcessor edgeBodyClearer = new EdgeBodyClearer(this, edges);
			
			// Every body is made straight before any new body is calculated, so that no
			// calculation reads an old bend.
			GraphElementProcessorUser.process(edgeBodyClearer);
			
			//Step 2. Calculate the new bodies for the edges. After Stage 2 all the edges becomes a
			//polyline.
			SequenceProcessor edgeProcessor = new EdgeBodyCalculator(this, updatedElements, edges);
			
			GraphElementProcessorUser.process(edgeProcessor);
			
			//Raffinage the edges
			completeEdges(edgeTemplates);
			
			fireContentChanged();
			return updatedElements;
		} // calculateBodies()
		
		/// @see com.tormera.modules.nlayout.graph.Graph#calculateBodies()
		public virtual GraphSubset positionLabels()
		{
			GraphSubset result = EdgesUtil.positionLabels(this);
			fireContentChanged();
			return result;
		} // positionLabels()
		
		public virtual void  pickUpAllSuccessors(GraphElementId vertexId, ArrayList successors)
		{
			if (vertexId == null || successors == null)
			{
				return ;
			} // if
			
			ArrayList children = itemsCore.getChildren(vertexId);
			
			// A depth-first walk: each child is added before its own descendants. Example: with A
			// holding B, and B holding C, the list for A is B, C.
			for (int i = 0; i < children.size(); i++)
			{
				Vertex curr = (Vertex) children.get(i);
				successors.add(curr);
				this.pickUpAllSuccessors(GraphUtil.getElementId(curr), successors);
			} // for
		} // pickUpAllSuccessors()
		
		public virtual ArrayList pickUpChildSimpleEdges(GraphElementId parentId)
		{
			return pickUpChildEdges(simpleEdges(), parentId);
		} // pickUpAllChildrenEdges()
		
		private ArrayList pickUpChildEdges(Iterator edgesIds, GraphElementId parentId)
		{
			
			if (parentId == null || edgesIds == null)
			{
				return null;
			} // if
			
			// The list is made on the first edge, so with no edges at all the result is null, not
			// an empty list.
			ArrayList result = null;
			while (edgesIds.hasNext())
			{
				GraphElement ge = (GraphElement) edgesIds.next();
				GraphElementId currentFatherId = GraphUtil.getElementId(ge.getParent());
				
				if (result == null)
				{
					result = new ArrayList();
				} // if
				
				// Only edges whose parent id equals the given id are kept.
				if (Utilities.callCompareTo((java.lang.Comparable) parentId, currentFatherId) == 0)
				{
					result.add(ge);
				} // if
			} // while
			return result;
		} // pickUpAllChildrenEdges()
		
		//=========================================================================================
		//T-Logging methods
		
		public override void  paint(Graphics g)
		{
			((PithyStructure) itemsCore).paint(g);
			Iterator semiEdges = semiedgesCore.getSemiEdges();
			if (semiEdges != null)
			{
				while (semiEdges.hasNext())
				{
					((EdgeImpl) semiEdges.next()).paint(g);
				} // while
			} // if
		} // paint()
		
		public virtual void  fireContentChanged()
		{
			// Listeners are called in the order they were added, with no check for duplicates, so
			// one listener added twice is called twice.
			for (int i = 0; i < listeners.size(); i++)
			{
				GraphListener list = (GraphListener) listeners.get(i);
				list.contentChanged();
			}
		}
		
		public virtual void  addGraphListener(GraphListener l)
		{
			listeners.add(l);
		}
		
		/// <summary>Collects the simple loop edges, that start at the given vertex. </summary>
		public class LoopEdgesPacker : ArrayPacker
		{
			private GraphImpl graph;
			
			public readonly GraphElementId vertexId;
			
			public LoopEdgesPacker(GraphImpl graph, GraphElementId vertexId)
			{
				this.graph = graph;
				this.vertexId = vertexId;
			} // this()
			
			public override bool checkCondition(GraphElement graphElement)
			{
				Edge edge = (Edge) graphElement;
				// Only loop edges that start at this vertex are collected, and they are taken from
				// the simple edges alone.
				return edge.isLoop() && edge.startsWith(vertexId);
			} // checkCondition()
			
			public override Iterator elements()
			{
				return graph.simpleEdges();
			} // elements()
		}
		
		/// <summary>Iterates over the edges with the given ids, skipping the unknown ids. </summary>
		public class EdgesIterator : Iterator
		{
			private Iterator idsIterator;
			
			private Edge current;
			
			private GraphImpl graph;
			
			public readonly ArrayList edgeIds;
			
			public EdgesIterator(GraphImpl graph, ArrayList edgeIds)
			{
				this.graph = graph;
				this.edgeIds = edgeIds;
				idsIterator = edgeIds.iterator();
				current = null;
			} // this()
			
			public virtual bool hasNext()
			{
				// hasNext moves the iterator forward, so each call skips an element and next()
				// alone does not move; call hasNext exactly once before each next().
				advance();
				return current != null;
			} // hasNext()
			
			public virtual object next()
			{
				return current;
			} // next()
			
			public virtual void remove()
			{
			} // remove()
			
			private void advance()
			{
				current = null;
				while (idsIterator.hasNext())
				{
					// Ids with no edge in the graph are skipped.
					current = graph.getEdge((GraphElementId) idsIterator.next());
					if (current != null)
					{
						return;
					} // if
				} // while
			} // advance()
		}
		
		/// <summary>Looks for the vertex with the maximal degree. </summary>
		public class MaxDegreeTraverser : SequenceTraverser
		{
			private Vertex maxDegreeVertex;
			
			private int maxDegree;
			
			private GraphImpl graph;
			
			public MaxDegreeTraverser(GraphImpl graph)
			{
				this.graph = graph;
				maxDegree = -1;
			} // this()
			
			public override void doAction(GraphElement vertex)
			{
				if (vertex == null)
				{
					return;
				} // if
				int currDegree = graph.getVertexDegree(vertex.getId());
				// The comparison is strictly greater, so among vertices with equal degree the
				// first one visited is kept.
				if (currDegree > maxDegree)
				{
					maxDegree = currDegree;
					maxDegreeVertex = (Vertex) vertex;
				} // if
			} // doAction()
			
			public override object getResult()
			{
				// With no vertices, the degree stays at -1 and the result is null.
				if (maxDegree < 0)
				{
					return null;
				} // if
				return maxDegreeVertex;
			} // getResult()
			
			public override Iterator elements()
			{
				return graph.vertices();
			} // elements()
		}
		
		/// <summary>Makes the given edges straight lines. </summary>
		public class EdgeBodyClearer : SequenceProcessor
		{
			private GraphImpl graph;
			
			public readonly ArrayList edges;
			
			public EdgeBodyClearer(GraphImpl graph, ArrayList edges)
			{
				this.graph = graph;
				this.edges = edges;
			} // this()
			
			public override void doAction(GraphElement graphElement)
			{
				((Edge) graphElement).devastateBody();
			} // doAction()
			
			public override Iterator elements()
			{
				return edges.iterator();
			} // elements()
		}
		
		/// <summary>Calculates the default bodies and the labels of the given edges and
		/// collects the updated edges. </summary>
		public class EdgeBodyCalculator : SequenceProcessor
		{
			private GraphImpl graph;
			
			public readonly ArrayList edges;
			
			public readonly GraphSubset updatedElements;
			
			public EdgeBodyCalculator(GraphImpl graph, GraphSubset updatedElements, ArrayList edges)
			{
				this.graph = graph;
				this.updatedElements = updatedElements;
				this.edges = edges;
			} // this()
			
			public override void doAction(GraphElement graphElement)
			{
				Edge edge = (Edge) graphElement;
				edge.calculateDefaultBody();
				edge.positionLabels();
				updatedElements.addTo(edge, GraphSubset.SIMPLE_EDGE_CASE);
			} // doAction()
			
			public override Iterator elements()
			{
				return edges.iterator();
			} // elements()
		}
	}
}
