/*
 * Holds the concrete part of a layout manager whose layout operations are left to subclasses: it
 * owns one internal graph and converts between that graph and info stores. Infos enter the graph
 * through fillGraphWithInfos, which adds vertices in repeated passes and then edges, with creation
 * done by the vertex and edge helpers from HelperService. Graph contents leave through
 * composeUpdate or packInfoToSelectedGroupResponse, which copy each element's info into a store.
 * The diagram type picks the algorithm wrapper and the algorithm names offered, and until
 * setIdGenerator runs the root graph carries a null id.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Configuration.Assemblies;
using System.Diagnostics;
using System.Runtime;
using vjcor = com.ms.vjsharp.cor;

namespace com.tormera.modules.impl.nlayout
{
	/// <summary>
	/// Subclasses supply every layout and edit operation below, while this class keeps the shared
	/// state in the four fields at the end and the helpers that move infos into and out of myGraph.
	/// </summary>
	[vjcor.JavaInterfaces("1;com/tormera/modules/nlayout/LayoutManager;")]
	public abstract class LayoutManagerAdapter : com.tormera.modules.nlayout.LayoutManager
	{
		/// <summary>
		/// The operations marked with the thrown-exception attribute declare MethodCannotBeApplied;
		/// those without it, such as doLayout or edgeDeleted, declare no such exception.
		/// </summary>
		[vjcor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract com.tormera.modules.nlayout.graph.info.InfoStore alignVertices(java.util.List verticesIdsToAlign, sbyte alignSide);

		[vjcor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract com.tormera.modules.nlayout.graph.info.InfoStore arrangeVertives(java.util.List verticesIdsToArange, java.awt.Point guidePoint);

		public abstract com.tormera.modules.nlayout.graph.info.EdgeInfo bodyPredictionUtil(com.tormera.modules.nlayout.@event.BodyPredictionRequest request);

		public abstract com.tormera.modules.nlayout.@event.LayoutResponse doInitialLayout(com.tormera.modules.nlayout.@event.LayoutRequest request);

		[vjcor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract com.tormera.modules.nlayout.@event.InnerLayoutResponse doInnerLayout(com.tormera.modules.nlayout.@event.InnerLayoutRequest request);

		public abstract com.tormera.modules.nlayout.@event.LayoutResponse doLayout(com.tormera.modules.nlayout.@event.LayoutRequest request);

		[vjcor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract com.tormera.modules.nlayout.@event.LayoutResponse doLayoutWith(com.tormera.modules.nlayout.@event.LayoutRequest request);

		[vjcor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract com.tormera.modules.nlayout.graph.info.InfoStore doPartialLayout(com.tormera.modules.nlayout.@event.PartialLayoutRequest request);

		[vjcor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract com.tormera.modules.nlayout.graph.info.EdgeInfo edgeCreated(com.tormera.modules.nlayout.graph.info.EdgeInfo edgeInfo, bool isBodyCalculationRequired);

		public abstract void edgeDeleted(com.tormera.modules.nlayout.identification.GraphElementId edgeId);

		[vjcor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract com.tormera.modules.nlayout.graph.info.EdgeInfo labelsReseted(com.tormera.modules.nlayout.@event.LabelsResetedRequest request);

		[vjcor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract com.tormera.modules.nlayout.graph.info.InfoStore orderEdges(java.util.List edgesIdsToOrder);

		public abstract com.tormera.modules.nlayout.graph.info.InfoStore selectedGroupCreated(com.tormera.modules.nlayout.graph.info.InfoStore createdElements, bool avoidVertexOverlapping, bool recalculateEdgeBody);

		public abstract void selectedGroupDeleted(java.util.List deletedElementsIds);

		public abstract com.tormera.modules.nlayout.graph.info.InfoStore selectedGroupReshaped(com.tormera.modules.nlayout.graph.info.InfoStore reshapedElements, bool avoidVertexOverlapping, bool recalculateEdgeBody);

		public abstract void selectedGroupUpdated(com.tormera.modules.nlayout.graph.info.InfoStore updatedElements);

		[vjcor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract com.tormera.modules.nlayout.graph.info.VertexInfo vertexCreated(com.tormera.modules.nlayout.graph.info.VertexInfo vertexInfo, bool avoidOverlapping);

		public abstract void vertexDeleted(com.tormera.modules.nlayout.identification.GraphElementId vertexId);

		[vjcor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract com.tormera.modules.nlayout.graph.info.InfoStore vertexReshaped(com.tormera.modules.nlayout.graph.info.VertexInfo vertexInfo, bool avoidOverlapping);

		/// <summary>
		/// With both arguments null the delegated constructor still builds the graph, but
		/// setDiagramType ignores null, so myDiagramType and myLayoutingAlgorithm stay null until a
		/// real type is set.
		/// </summary>
		public LayoutManagerAdapter() : 
			this((com.tormera.modules.nlayout.uml.DiagramType)null, (com.tormera.modules.nlayout.adjustment.PropertyManager)null)
		{
		}

		/// <summary>
		/// Builds the root graph with a null id and null parent at position (10, 10); the property
		/// manager is stored as given, even when null.
		/// </summary>
		public LayoutManagerAdapter(com.tormera.modules.nlayout.uml.DiagramType diagramType, com.tormera.modules.nlayout.adjustment.PropertyManager propertyManager) : 
			base()
		{
			myGraph = new com.tormera.modules.impl.nlayout.graph.GraphImpl((com.tormera.modules.nlayout.identification.GraphElementId)null);
			myGraph.setParent((com.tormera.modules.nlayout.graph.Vertex)null);
			myGraph.setPosition(10, 10);
			myPropertyManager = propertyManager;
			setDiagramType(diagramType);
		}

		/// <summary>
		/// The generator must be non-null, since it is dereferenced at once. It is handed to the
		/// graph first, and the graph's null id from the constructor is then replaced by the
		/// generator's white id.
		/// </summary>
		public virtual void setIdGenerator(com.tormera.modules.nlayout.identification.IdGenerator idGenerator)
		{
			myGraph.setIdGenerator(idGenerator);
			myGraph.setId(idGenerator.getWhiteId());
		}

		public virtual void setPropertyManager(com.tormera.modules.nlayout.adjustment.PropertyManager propertyManager)
		{
			myPropertyManager = propertyManager;
		}

		public virtual com.tormera.modules.nlayout.uml.DiagramType getDiagramType()
		{
			return myDiagramType;
		}

		/// <summary>
		/// A null argument is ignored rather than clearing the current type, so the type and the
		/// algorithm wrapper can be replaced but never reset. Each non-null call builds a fresh
		/// AlgorithmWrapper for that type.
		/// </summary>
		public virtual void setDiagramType(com.tormera.modules.nlayout.uml.DiagramType diagramType)
		{
			if (diagramType != null)
			{
				myDiagramType = diagramType;
				myLayoutingAlgorithm = new AlgorithmWrapper(myDiagramType);
			}
		}

		public virtual java.util.List getAlgorithmsNames()
		{
			// Looks the names up through the global layout factory each call; with no diagram type
			// set, null is passed as the type.
			java.util.List algorithmNames = com.tormera.modules.nlayout.LayoutAccess.getLayoutFactoryManager().getLayoutFactory().getAlgorithmsKeeper().getAllAlgorithmsNames(myDiagramType);
			return algorithmNames;
		}

		/// <summary>
		/// Only edges already in myGraph are changed, and the value is not kept in this class, so
		/// edges added afterwards are not affected by this call.
		/// </summary>
		public virtual void setEdgeRepresentation(sbyte edgeRepresentation)
		{
			if (myGraph != null)
			{
				java.util.Iterator edges = myGraph.getAllEdges();
				while (edges.hasNext())
				{
					((com.tormera.modules.nlayout.graph.Edge) edges.next()).setRepresentation(edgeRepresentation);
				}
			}
		}

		/// <summary>
		/// Maps 1 to "linear" and 2 to "orthogonal"; any other value, for example 0 or 3, gives
		/// "unknown".
		/// </summary>
		public static string getEdgeRepresentationName(sbyte edgeRepresentation)
		{
			switch (edgeRepresentation)
			{
				case 1:
					return "linear";
				case 2:
					return "orthogonal";
				default:
					return "unknown";
			}
		}

		[vjcor.JavaFlags(4)]
		public virtual void fillGraphWithInfos(com.tormera.modules.nlayout.graph.info.InfoStore infoStore)
		{
			// A null store leaves the graph untouched.
			if (infoStore == null)
			{
				return ;
			}
			// Each later pass offers again only the infos whose creation returned null on the
			// previous pass. The loop ends when a pass leaves nothing behind, that is, a null or
			// empty list, or when a pass creates no further vertex.
			for (java.util.ArrayList nonCreatedInfos = addVerticesToGraph(infoStore.getVerticesInfos(), false, false, (com.tormera.modules.nlayout.graph.GraphSubset)null), retryInfos = null ; !impl.nlayout.util.operation.CollectionUtil.arrayIsEmpty(nonCreatedInfos) ; nonCreatedInfos = retryInfos)
			{
				// Example: if 5 of 8 vertex infos fail on the first pass and the retry creates 2,
				// the 3 left are tried again; if a pass then returns those same 3, the size check
				// stops the loop. Infos still uncreated at that point are not added and not
				// reported to the caller.
				retryInfos = addVerticesToGraph(nonCreatedInfos.iterator(), false, false, (com.tormera.modules.nlayout.graph.GraphSubset)null);
				if (retryInfos != null && retryInfos.size() == nonCreatedInfos.size())
				{
					break;
				}
			}
			// Edges are added only after all vertex passes, so each edge is created against every
			// vertex that did get created. The list of edges that could not be created is
			// discarded and no retry is made for them.
			addEdgesToGraph(infoStore.getEdgesInfos(), (com.tormera.modules.nlayout.graph.GraphSubset)null);
		}

		[vjcor.JavaFlags(4)]
		public virtual void scanGraphElementsToInfos(java.util.Iterator vertices, java.util.Iterator edges, com.tormera.modules.nlayout.graph.info.InfoStore infoStore)
		{
			// Null iterators are skipped. The store must be non-null whenever an iterator yields
			// elements, and all vertex infos go in before any edge info.
			if (vertices != null)
			{
				while (vertices.hasNext())
				{
					infoStore.addVertexInfo(((com.tormera.modules.nlayout.graph.Vertex) vertices.next()).getInfo());
				}
			}
			if (edges != null)
			{
				while (edges.hasNext())
				{
					infoStore.addEdgeInfo(((com.tormera.modules.nlayout.graph.Edge) edges.next()).getInfo());
				}
			}
		}

		[vjcor.JavaFlags(4)]
		public virtual java.util.ArrayList addVerticesToGraph(java.util.Iterator vertexInfos, bool correctShape, bool placeNullPositionedVertexWithoutOverlapping, com.tormera.modules.nlayout.graph.GraphSubset updatedElements)
		{
			// Stays null unless some creation fails, so callers get null rather than an empty list
			// when every info is created or the iterator is null.
			java.util.ArrayList nonCreatedInfos = null;
			if (vertexInfos == null)
			{
				return nonCreatedInfos;
			}
			while (vertexInfos.hasNext())
			{
				com.tormera.modules.nlayout.graph.info.VertexInfo curInfo = (com.tormera.modules.nlayout.graph.info.VertexInfo) vertexInfos.next();
				// Example: for infos A, B, C where only B yields null, A and C are added to
				// myGraph and the method returns a list holding just B.
				com.tormera.modules.nlayout.graph.Vertex createdVertex = HelperService.getVertexHelper().createVertexFromInfo(myGraph, curInfo, correctShape, placeNullPositionedVertexWithoutOverlapping);
				if (createdVertex == null)
				{
					if (nonCreatedInfos == null)
					{
						nonCreatedInfos = new java.util.ArrayList();
					}
					nonCreatedInfos.add(curInfo);
				}
				else
				{
					myGraph.addVertex(createdVertex);
					// Only vertices the helper reports as changed by the last creation go into
					// updatedElements. A null subset means nobody is tracking changes.
					if (HelperService.getVertexHelper().lastElementWasUpdated())
					{
						if (updatedElements != null)
						{
							updatedElements.addTo(createdVertex, com.tormera.modules.nlayout.graph.GraphSubset.VERTEX_CASE);
						}
					}
				}
			}
			return nonCreatedInfos;
		}

		[vjcor.JavaFlags(4)]
		public virtual java.util.ArrayList addEdgesToGraph(java.util.Iterator edgeInfos, com.tormera.modules.nlayout.graph.GraphSubset updatedElements)
		{
			// Same contract as addVerticesToGraph: null means no failures or no input, otherwise
			// the list holds each info whose edge came back null.
			java.util.ArrayList nonCreatedInfos = null;
			if (edgeInfos == null)
			{
				return nonCreatedInfos;
			}
			while (edgeInfos.hasNext())
			{
				com.tormera.modules.nlayout.graph.info.EdgeInfo curInfo = (com.tormera.modules.nlayout.graph.info.EdgeInfo) edgeInfos.next();
				// Both the incoming info and the helper's result are logged, so a null result can
				// be matched to the info that caused it.
				Debug.logMe(new java.lang.StringBuffer("\n add edges to graph util : \n \t curEdgeInfo = ").append(curInfo).ToString(), false);
				com.tormera.modules.nlayout.graph.Edge createdEdge = HelperService.getEdgeHelper().createEdgeFromInfo(myGraph, curInfo);
				Debug.logMe(new java.lang.StringBuffer("\n add edges to graph util : \n \t created Edge  = ").append(createdEdge).ToString(), false);
				if (createdEdge == null)
				{
					if (nonCreatedInfos == null)
					{
						nonCreatedInfos = new java.util.ArrayList();
					}
					nonCreatedInfos.add(curInfo);
				}
				else
				{
					// Unlike vertices, every created edge is recorded in updatedElements, whether
					// or not the helper changed it.
					myGraph.addEdge(createdEdge);
					if (updatedElements != null)
					{
						updatedElements.addTo(createdEdge, com.tormera.modules.nlayout.graph.GraphSubset.SIMPLE_EDGE_CASE);
					}
				}
			}
			return nonCreatedInfos;
		}

		[vjcor.JavaFlags(4)]
		public virtual com.tormera.modules.nlayout.graph.info.InfoStore composeUpdate(com.tormera.modules.nlayout.graph.Graph someGraph)
		{
			// A null graph gives null, while a graph with no elements gives an empty store.
			if (someGraph == null)
			{
				return null;
			}
			com.tormera.modules.nlayout.graph.info.InfoStore updatedInfo = new com.tormera.modules.impl.nlayout.graph.info.InfoStoreImpl();
			// Reads the whole given graph, vertices and both edge kinds, into a newly created
			// store; the graph itself is not changed.
			scanGraphElementsToInfos(someGraph.vertices(), new com.tormera.modules.impl.nlayout.util.operation.Iterators(someGraph.simpleEdges(), someGraph.semiEdges()), updatedInfo);
			return updatedInfo;
		}

		[vjcor.JavaFlags(4)]
		public virtual com.tormera.modules.nlayout.graph.info.InfoStore composeUpdate(com.tormera.modules.nlayout.graph.GraphSubset graphSubset)
		{
			if (graphSubset == null)
			{
				return null;
			}
			com.tormera.modules.nlayout.graph.info.InfoStore updatedInfo = new com.tormera.modules.impl.nlayout.graph.info.InfoStoreImpl();
			// Simple and semi edges are read together as edges. An empty subset yields an empty
			// store, not null.
			scanGraphElementsToInfos(graphSubset.get(com.tormera.modules.nlayout.graph.GraphSubset.VERTEX_CASE), new com.tormera.modules.impl.nlayout.util.operation.Iterators(graphSubset.get(com.tormera.modules.nlayout.graph.GraphSubset.SIMPLE_EDGE_CASE), graphSubset.get(com.tormera.modules.nlayout.graph.GraphSubset.SEMI_EDGE_CASE)), updatedInfo);
			return updatedInfo;
		}

		[vjcor.JavaFlags(4)]
		public virtual void packInfoToSelectedGroupResponse(com.tormera.modules.nlayout.graph.GraphSubset info, com.tormera.modules.nlayout.graph.info.InfoStore response)
		{
			// Unlike composeUpdate, this fills a store the caller already owns, so infos are
			// appended to whatever the response holds; a null subset or response makes the call do
			// nothing.
			if (info == null || response == null)
			{
				return ;
			}
			java.util.Iterator vertices = info.get(com.tormera.modules.nlayout.graph.GraphSubset.VERTEX_CASE);
			// A null vertex iterator is skipped, while the two edge iterators are passed to
			// Iterators as they are.
			if (vertices != null)
			{
				while (vertices.hasNext())
				{
					com.tormera.modules.nlayout.graph.Vertex vertex = (com.tormera.modules.nlayout.graph.Vertex) vertices.next();
					Debug.logMe(new java.lang.StringBuffer("\n\n UPDATE GETS: = ").append(vertex).ToString(), false);
					response.addVertexInfo(vertex.getInfo());
				}
			}
			// Simple, then semi edges are listed after all vertices.
			java.util.Iterator edges = new com.tormera.modules.impl.nlayout.util.operation.Iterators(info.get(com.tormera.modules.nlayout.graph.GraphSubset.SIMPLE_EDGE_CASE), info.get(com.tormera.modules.nlayout.graph.GraphSubset.SEMI_EDGE_CASE));
			while (edges.hasNext())
			{
				com.tormera.modules.nlayout.graph.Edge edge = (com.tormera.modules.nlayout.graph.Edge) edges.next();
				Debug.logMe(new java.lang.StringBuffer("\n\n UPDATE GETS: = ").append(edge).ToString(), false);
				response.addEdgeInfo(edge.getInfo());
			}
		}

		/// <summary>
		/// Returns the field itself, so callers that change this graph change the manager's state.
		/// </summary>
		public virtual com.tormera.modules.nlayout.graph.Graph getInternalGraph()
		{
			return myGraph;
		}

		public virtual void test()
		{
			// Logs the graph, the algorithm names for the current diagram type and every algorithm
			// info known to the global factory, each with the flag true, where the helpers above
			// pass false.
			Debug.logMe(new java.lang.StringBuffer("LM::graph = \n").append(myGraph).append("\n").ToString(), true);
			Debug.logMe(new java.lang.StringBuffer("\n\n available alg names : ").append(com.tormera.modules.nlayout.LayoutAccess.getLayoutFactoryManager().getLayoutFactory().getAlgorithmsKeeper().getAllAlgorithmsNames(myDiagramType)).append("\n\n\n").ToString(), true);
			Debug.logMe(new java.lang.StringBuffer("\n\n available algs : \n").append(impl.nlayout.util.operation.CollectionUtil.printIterator(com.tormera.modules.nlayout.LayoutAccess.getLayoutFactoryManager().getLayoutFactory().getAlgorithmsKeeper().getAlgorithmInfosIterator())).append("\n\n\n").ToString(), true);
		}

		public override System.String ToString()
		{
			// Delegates to the internal graph, so the text shows graph contents only.
			return myGraph.ToString();
		}

		/// <summary>
		/// Created in the constructor; every add helper writes into it and the compose and scan
		/// helpers read from it.
		/// </summary>
		[vjcor.JavaFlags(4)]
		public com.tormera.modules.impl.nlayout.graph.GraphImpl myGraph;

		/// <summary>
		/// Set by the constructor or setPropertyManager and not read anywhere in this class.
		/// </summary>
		[vjcor.JavaFlags(4)]
		public com.tormera.modules.nlayout.adjustment.PropertyManager myPropertyManager;

		/// <summary>
		/// Null until a non-null type reaches setDiagramType.
		/// </summary>
		[vjcor.JavaFlags(4)]
		public com.tormera.modules.nlayout.uml.DiagramType myDiagramType;

		/// <summary>
		/// Rebuilt whenever setDiagramType receives a non-null type, so it always matches the
		/// latest non-null myDiagramType.
		/// </summary>
		[vjcor.JavaFlags(4)]
		public AlgorithmWrapper myLayoutingAlgorithm;
	}
}
