/*
 * Runs walks over a layout graph and hands each visited element to a GraphApplicableFunction
 * callback. The topological walk starts at every vertex with no incoming simple edges, follows
 * outgoing edges, and calls the callback after a vertex's successors. The depth-first walk follows
 * incident edges in both directions from chosen or default start vertices, and calls the callback
 * before or after the neighbours. Both walks keep a TreeMap from vertex id to a Boolean visited
 * flag. Every vertex starts as false, and its flag becomes true when the walk enters it. The get
 * methods record the callback stream in a new Traverse through one of the builder classes, which
 * append each element in the order they receive it.
 */
using System;
using com.ms.vjsharp.util;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.cor;
using com.ms.vjsharp;


using com.tormera.modules.nlayout;
using java.awt;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.graph;
using java.util;
using com.tormera.modules.nlayout.graph.structure;
using java.lang;

namespace com.tormera.modules.impl.nlayout.graph.structure{
/// <summary>
/// Each walk builds its own visited map in local variables, so one instance can serve repeated
/// calls, such as the single instance that TraversalFactoryImpl hands out.
/// </summary>
public class TraversalCenterImpl : TraversalCenter
{

	public TraversalCenterImpl()
	{
	}


	/**
	 * @see Traverse#getTopologicalTraversal(Graph)
	 */
	public virtual Traverse getTopologicalTraversal(Graph graph){
		// A null graph gives null. An empty graph still returns an empty Traverse, because the
		// apply call returns at once.
		if (graph == null)
			return null;
		Traverse myTraverse = new TraverseImpl();
		// The builder appends vertices as process reports them, which is after their successors,
		// so in a graph without cycles every vertex follows all vertices reachable from it.
		this.applyTopologicalTraversal(graph, new TopologicalTraverseBuilder(this, myTraverse));
		return myTraverse;
	}
	/**
	 * @see Traverse#applyTopologicalTraversal(Graph, GraphApplicableFunction)
	 */
	public virtual void applyTopologicalTraversal(Graph graph, GraphApplicableFunction actor){
		TraversalCenterImpl self = this;
		// Nothing happens for an empty graph or a missing callback.
		if (graph == null || graph.isEmpty() || actor == null)
			return;
		// Every vertex id starts unvisited, and process reads this flag for each vertex it
		// reaches, so the map must hold all ids before the walk. TreeMap orders the ids, so they
		// must be mutually comparable.
		TreeMap selectedVertices = new TreeMap();
		Iterator verticesIds = graph.verticesIds();
		while (verticesIds.hasNext())
			selectedVertices.put(verticesIds.next(), new java.lang.Boolean(false));
		ArrayList startVertices = new ArrayList();
		// A fresh iterator is taken because the first one was used up filling the map.
		verticesIds = graph.verticesIds();
		GraphElementId currVertexId;
	
		while (verticesIds.hasNext()){
			currVertexId = (GraphElementId)verticesIds.next();
			// Only vertices reachable from a vertex with no incoming edges are visited. For
			// example, in a graph made only of A->B and B->A, neither vertex qualifies, so the
			// actor is never called.
			if (graph.getIncomingSimpleEdges(currVertexId).size() == 0)
				startVertices.add(graph.getVertex(currVertexId));
		}
		Iterator startIterator = startVertices.iterator();
		while (startIterator.hasNext()) {
			// Roots are walked in list order. When a later root reaches an already visited vertex,
			// the walk stops there, so shared descendants are reported once, under the first root
			// that reached them. Each root starts with a null predecessor.
			self.process(graph, new TraversedVertexImpl((Vertex) startIterator.next(), null), selectedVertices, actor);
		}
	}
	/**
	 * Processes the specified traversal step.
	 * @param graph The graph to be traversed.
	 * @param tVertex The traversed vertex to be processed.
	 * @param processed The TreeMap object whose <CODE>keys</CODE> are filled 
	 * with identifiers of the ready to be processed elements and 
	 * whose values are <CODE>Boolean</CODE> indicating if the element is processed or not.
	 * @param actor The function to be executed for each traversed step.
	 */
	private void process(Graph p_graph, TraversedVertex tVertex, TreeMap processed, GraphApplicableFunction actor)
	{
	TraversalCenterImpl self = this;
		// Checked before descending, so a vertex already reached is skipped. A vertex is marked
		// before its children, so a cycle reached from a root ends back at the marked vertex.
		if (((java.lang.Boolean)processed.get(tVertex.getId())).booleanValue())
		  return;
		processed.remove(tVertex.getId());
		processed.put(tVertex.getId(), new java.lang.Boolean(true));
		// Only outgoing edges are followed, so the walk respects edge direction. Each child gets a
		// TraversedVertex that links back to this one as its predecessor.
		ArrayList v_outEdges = p_graph.getOutgoingSimpleEdges(tVertex.getId());
		Vertex v;
		TraversedVertex v_vertex;
		Iterator outIterator = v_outEdges.iterator();
		while (outIterator.hasNext()) {
			v = ((SimpleEdge) outIterator.next()).getEndVertex();
			v_vertex = new TraversedVertexImpl(v, tVertex);
			self.process(p_graph, v_vertex, processed, actor);
		}
		//if the vertex doesn't have outgoing edges or they are processed
		// The vertex was marked on arrival, so the actor never sees a vertex twice in one walk.
		actor.doSomething(tVertex);
	}
	/**
	 * @see Traverse#getDeepFirstTraversal(Graph, ArrayList, boolean)
	 */
	public virtual Traverse getDeepFirstTraversal(Graph graph, ArrayList startVertexIds, bool order){
		// Null handling matches the topological walk. The builder records elements in the order
		// that the chosen pre- or postorder reports them.
		if (graph == null)
			return null;
		Traverse myTraverse = new TraverseImpl();
		this.applyDeepFirstTraversal(graph, startVertexIds, new DepthFirstTraverseBuilder(this, myTraverse), order);
		return myTraverse;
	}
	/**
	 * @see Traverse#applyDepthFirstTraversal(Graph, ArrayList, GraphApplicableFunction, boolean)
	 */
	public virtual void applyDeepFirstTraversal(Graph graph, ArrayList startVertexIds, GraphApplicableFunction actor, bool order){
		TraversalCenterImpl self = this;
		if (graph == null || graph.isEmpty() || actor == null)
			return;
		// With no start ids, one vertex taken from graph.getVertex() seeds the walk. Once that
		// single-entry list is used up, getStartVertexId falls back to unvisited vertices.
		if (startVertexIds == null || startVertexIds.size() == 0){
			startVertexIds = new ArrayList();
			startVertexIds.add(graph.getVertex().getId());
		}
		// One visited map is shared by every start, so each vertex is entered at most once across
		// all of them.
		TreeMap processedElements = new TreeMap();
		Iterator vertices = graph.verticesIds();
		while (vertices.hasNext())
			processedElements.put(vertices.next(), new java.lang.Boolean(false));
		// Walks continue while getStartVertexId yields an id. That method decides whether unlisted
		// vertices are also used as starts.
		GraphElementId currStartId = self.getStartVertexId(processedElements, startVertexIds);
		while (currStartId != null){
			self.process(graph, new TraversedVertexImpl(graph.getVertex(currStartId), null), null, processedElements, actor, order);
			currStartId = self.getStartVertexId(processedElements, startVertexIds);
		}	
	}
	/**
	 * Returns the start vertex id.
	 */
	private GraphElementId getStartVertexId(TreeMap processedElements, ArrayList startVertexIds){
		// When the list is empty on entry, the first unvisited id in the map's ascending key order
		// becomes the start, so repeated calls continue until every vertex is visited.
		if (startVertexIds.size() == 0){//get a vertex not processed
			Iterator it = processedElements.keySet().iterator();
			while (it.hasNext()){
				GraphElementId currId = (GraphElementId)it.next();
				if (!((java.lang.Boolean)processedElements.get(currId)).booleanValue())
					return currId;
			}
		}
		else {
			// Each listed id is removed as it is examined, so the caller's list is consumed; i--
			// undoes the increment, so index 0 is read on every pass. Ids already visited are
			// discarded. If the list runs out within this call, null is returned without trying
			// the fallback branch. Example: with starts [a, b] and b reachable from a, the first
			// call returns a, and the second drops b and returns null.
			for (int i = 0; i < startVertexIds.size(); i++){
				GraphElementId currStartId = (GraphElementId)startVertexIds.get(i);
				startVertexIds.remove(i--);
				if (!((java.lang.Boolean)processedElements.get(currStartId)).booleanValue())
					return currStartId;
			}
		}
		// Null tells the caller that no start remains.
		return null;
	}
	/**
	 * Processes a step of the traversal process.
	 * @param graph The involved graph.
	 * @param tVertex The currently visited <code>TraversedVertex</code> object.
	 * @param tEdge The currently visited <code>TraversedEdge</code> object.
	 * @param processedElements The <code>TreeMap</code> object, keyed by the identifiers of 
	 * the elements, and the values are <code>Boolean</code> objects indicating if the element
	 * has been processed.
	 * @param doSomething The actor function. 
	 * @param order if <code>true</code> actor function is invoked in postorder,
	 * otherwise it is invoked in preorder.
	 */
	private void process(Graph graph, TraversedVertex tVertex, TraversedEdge tEdge, TreeMap processedElements, GraphApplicableFunction doSomething, bool order){
	const bool POSTORDER = true;
	TraversalCenterImpl self = this;
		// A vertex already visited is skipped together with the edge that led to it, so only edges
		// that discover a new vertex are reported.
		if (((java.lang.Boolean)processedElements.get(tVertex.getId())).booleanValue())
			return;
		// In preorder, the edge that reached the vertex is reported first and then the vertex.
		// Start vertices have no such edge.
		if (!order){
			if (tEdge != null)
				doSomething.doSomething(tEdge);
			doSomething.doSomething(tVertex);
		}
		// Marked before the neighbours are explored, as in the topological walk, so cycles end
		// the recursion here.
		processedElements.remove(tVertex.getId());
		processedElements.put(tVertex.getId(), new java.lang.Boolean(true));
		// Incident edges are followed whatever their direction, taking the far end through
		// getAnotherEndPoint, so the graph is walked as undirected. The edge back to the parent
		// leads to a visited vertex and is skipped.
		ArrayList incidentEdges = graph.getIncidentSimpleEdges(tVertex.getId());
		SimpleEdge edge;
		Vertex v;
		TraversedVertex newTVertex;
		Iterator edgeIterator = incidentEdges.iterator();
		while (edgeIterator.hasNext()) {
			edge = (SimpleEdge) edgeIterator.next();
			v = (Vertex)edge.getAnotherEndPoint(tVertex.getVertex().getId());
			// Each neighbour gets this vertex as its predecessor and the connecting edge wrapped
			// as its traversed edge.
			newTVertex = new TraversedVertexImpl(v, tVertex);
			self.process(graph, newTVertex, new TraversedEdgeImpl(edge), processedElements, doSomething, order);
		}
		// In postorder, the entering edge and then the vertex are reported after all neighbours
		// are finished.
		if (order == POSTORDER){
			if (tEdge != null)
				doSomething.doSomething(tEdge);
			doSomething.doSomething(tVertex);
		}
	}
	/**
	 * @see Traverse#getBreathFirstTraversal(Graph, ArrayList)
	 */
	public virtual Traverse getBreathFirstTraversal(Graph graph, ArrayList startVertexIds){
		// No null check is made here; the graph is passed straight to the apply method.
		Traverse myTraverse = new TraverseImpl();
		this.applyBreathFirstTraversal(graph, startVertexIds, new BreadthFirstTraverseBuilder(this, myTraverse));
		return myTraverse;
	}
	/**
	 * @see Traverse#applyBreathFirstTraversal(com.tormera.modules.nlayout.graph.Graph, java.util.ArrayList, com.tormera.modules.nlayout.graph.structure.GraphApplicableFunction)
	 */
	public virtual void applyBreathFirstTraversal(Graph graph, ArrayList startVertexIds, GraphApplicableFunction actor){
	}
	
	/// <summary>
	/// Demo that builds eight vertices and seven directed edges and prints the graph to the error
	/// stream. It then runs a preorder depth-first walk through the factory's center, printing each
	/// visited id.
	/// </summary>
	public static void main(string[] agrv)
	{
		GraphElementFactory factory = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory();
		IdGenerator idGen = LayoutAccess.getLayoutFactoryManager().getIdentificationFactory().createIdGenerator();
		Graph graph = factory.createGraph(idGen.getWhiteId());
		Vertex v1 = factory.createVertex(idGen.getWhiteId(), new Point(21, 21), null);
		Vertex v2 = factory.createVertex(idGen.getWhiteId(), new Point(22, 22), null);
		Vertex v3 = factory.createVertex(idGen.getWhiteId(), new Point(23, 23), null);
		Vertex v4 = factory.createVertex(idGen.getWhiteId(), new Point(24, 24), null);
		Vertex v5 = factory.createVertex(idGen.getWhiteId(), new Point(25, 25), null);
		Vertex v6 = factory.createVertex(idGen.getWhiteId(), new Point(26, 26), null);
		Vertex v7 = factory.createVertex(idGen.getWhiteId(), new Point(27, 27), null);
		Vertex v8 = factory.createVertex(idGen.getWhiteId(), new Point(28, 28), null);
		graph.addVertex(v1);
		graph.addVertex(v2);
		graph.addVertex(v3);
		graph.addVertex(v4);
		graph.addVertex(v5);
		graph.addVertex(v6);
		graph.addVertex(v7);
		graph.addVertex(v8);
		SimpleEdge e1 = factory.createSimpleEdge(idGen.getWhiteId(), v4, v3);
		SimpleEdge e2 = factory.createSimpleEdge(idGen.getWhiteId(), v4, v5);
		SimpleEdge e3 = factory.createSimpleEdge(idGen.getWhiteId(), v4, v1);
		SimpleEdge e4 = factory.createSimpleEdge(idGen.getWhiteId(), v8, v1);
		SimpleEdge e5 = factory.createSimpleEdge(idGen.getWhiteId(), v2, v5);
		SimpleEdge e6 = factory.createSimpleEdge(idGen.getWhiteId(), v5, v7);
		SimpleEdge e7 = factory.createSimpleEdge(idGen.getWhiteId(), v6, v5);
		// The walk visits neighbours in the order getIncidentSimpleEdges returns them, not in the
		// order the edges were created.
		graph.addSimpleEdge(e5);
		graph.addSimpleEdge(e3);
		graph.addSimpleEdge(e1);
		graph.addSimpleEdge(e2);
		graph.addSimpleEdge(e6);
		graph.addSimpleEdge(e7);
		graph.addSimpleEdge(e4);
		java.lang.System.err.println(graph);
		TraversalCenter centre = LayoutAccess.getLayoutFactoryManager().getTraversalFactory().getTraversalCenter();
		GraphApplicableFunction act = new ElementIdPrinter();
		// false selects preorder. The null start list makes the walk seed itself from
		// graph.getVertex().
		centre.applyDeepFirstTraversal(graph, null, act, false);
	}
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone(){
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override System.String ToString(){
			return ObjectImpl.jloToString(this);
		}


/// <summary>
/// A callback that appends each element it receives, unchanged, to the Traverse given at
/// construction, so the Traverse lists elements in callback order.
/// </summary>
[JavaInterfaces("1;com/tormera/modules/nlayout/graph/structure/GraphApplicableFunction;")]
[JavaFlags(32)]
[InnerAttribute]
public class TopologicalTraverseBuilder : GraphApplicableFunction
{
	private TraversalCenterImpl m_outer;

	/// <summary>
	/// The reference cannot be reassigned, but each doSomething call adds to the Traverse it points
	/// to.
	/// </summary>
	public readonly Traverse myTraverse;

	public virtual void doSomething(TraversedGraphElement graphEl){
		myTraverse.attachGraphElementToProcess(graphEl);
	}

	public TopologicalTraverseBuilder(TraversalCenterImpl  outer, Traverse  traverse)
	{
		this.m_outer = outer;
		myTraverse = traverse;
	}
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone(){
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override System.String ToString(){
			return ObjectImpl.jloToString(this);
		}
}


/// <summary>
/// Appends in the same way as the topological builder. Under the depth-first walk it also receives
/// edges, so the Traverse holds both edges and vertices.
/// </summary>
[JavaInterfaces("1;com/tormera/modules/nlayout/graph/structure/GraphApplicableFunction;")]
[JavaFlags(32)]
[InnerAttribute]
public class DepthFirstTraverseBuilder : GraphApplicableFunction
{
	private TraversalCenterImpl m_outer;

	public readonly Traverse myTraverse;

	public virtual void doSomething(TraversedGraphElement graphEl)
	{
		myTraverse.attachGraphElementToProcess(graphEl);
	}

	public DepthFirstTraverseBuilder(TraversalCenterImpl  outer, Traverse  traverse)
	{
		this.m_outer = outer;
		myTraverse = traverse;
	}
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone(){
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override System.String ToString(){
			return ObjectImpl.jloToString(this);
		}
}


/// <summary>
/// The same appending callback, passed to the breadth-first entry point.
/// </summary>
[JavaInterfaces("1;com/tormera/modules/nlayout/graph/structure/GraphApplicableFunction;")]
[JavaFlags(32)]
[InnerAttribute]
public class BreadthFirstTraverseBuilder : GraphApplicableFunction
{
	private TraversalCenterImpl m_outer;

	public readonly Traverse myTraverse;

	public virtual void doSomething(TraversedGraphElement graphEl){
		myTraverse.attachGraphElementToProcess(graphEl);
	}

	public BreadthFirstTraverseBuilder(TraversalCenterImpl  outer, Traverse  traverse)
	{
		this.m_outer = outer;
		myTraverse = traverse;
	}
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone(){
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override System.String ToString(){
			return ObjectImpl.jloToString(this);
		}
}


/// <summary>
/// Prints the id of every element passed to it to standard error, one per line; main uses it to
/// show the visit order.
/// </summary>
[JavaInterfaces("1;com/tormera/modules/nlayout/graph/structure/GraphApplicableFunction;")]
[JavaFlags(32)]
[InnerAttribute]
public class ElementIdPrinter : GraphApplicableFunction
{
	public virtual void doSomething(TraversedGraphElement graphElement)
	{
		java.lang.System.err.println(graphElement.getId());
	}
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone(){
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override System.String ToString(){
			return ObjectImpl.jloToString(this);
		}
}
}

}
