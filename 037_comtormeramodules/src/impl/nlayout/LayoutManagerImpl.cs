using System;
using java.util;
using com.tormera.modules.impl.nlayout.algorithm;
using com.tormera.modules.impl.nlayout.@event;
using com.tormera.modules.impl.nlayout.graph;
using com.tormera.modules.impl.nlayout.graph.info;
using com.tormera.modules.impl.nlayout.util;
using com.tormera.modules.impl.nlayout.util.operation;
using com.tormera.modules.nlayout.algorithm;
using com.tormera.modules.nlayout.@event;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.uml;
using com.tormera.modules.nlayout.adjustment;
using Point = java.awt.Point;
using Rectangle = java.awt.Rectangle;

namespace com.tormera.modules.impl.nlayout
{
	/// <summary>  
	/// Manages the graph of elements and executes some methods
	/// lauching algorithms for layout.
	/// </summary>
	public class LayoutManagerImpl : com.tormera.modules.impl.nlayout.LayoutManagerAdapter
	{

		/// <summary>
		/// Creates a new instance of <code> LayoutManagerImpl </code>.
		/// </summary>
		/// <param name="diagramType"> is the type value for the diagram to work with
		/// </param>
		/// <param name="propertyManager">  a property manager specifyng some engine settings
		/// </param>
		public LayoutManagerImpl(DiagramType diagramType, PropertyManager propertyManager) : base(diagramType, propertyManager)
		{
		}

		/// <summary>  
		/// The method analyses the input VertexInfo and translates it into a vertex.
		/// If layoutable is true, it is inserted with a default layouting.
		/// </summary>
		/// <seealso cref="LayoutManager">
		/// </seealso>
		public override VertexInfo vertexCreated(VertexInfo vertexInfo, bool avoidOverlapping)
		{
			if (vertexInfo == null)
			{
				return null;
			}
			Vertex vertex = HelperService.getVertexHelper().createVertexFromInfo(myGraph, vertexInfo, avoidOverlapping, true);
			if (vertex == null)
			{
				return null;
			}
			myGraph.addVertex(vertex);
			// Null is returned both when creation fails and when the helper reports no change to
			// the vertex. Callers cannot tell these two cases apart.
			if (HelperService.getVertexHelper().lastElementWasUpdated())
			{
				return vertex.getInfo();
			}
			else
			{
				return null;
			}
		}

		/// <summary>  
		/// The method analyses the input VertexInfo and informs all elements aware to this
		/// vertex that it has been reshaped, so they can take neccessary measures for themselves.
		/// The changed location is also saved.
		/// The method is to be called when a vertex has been reshaped.
		/// </summary>
		/// <seealso cref="LayoutManager">
		/// </seealso>
		public override InfoStore vertexReshaped(VertexInfo vertexInfo, bool avoidOverlapping)
		{
			if (vertexInfo == null)
			{
				return null;
			}
			//-----------------------------------------------------------
			if (vertexInfo == null)
			{
				return null;
			}
			Vertex unpreciseVertex;
			GraphSubset updatedElements;
			bool updated;
			unpreciseVertex = HelperService.getVertexHelper().scanVertexLocationParametersFromInfo(myGraph, vertexInfo, avoidOverlapping);
			updated = HelperService.getVertexHelper().lastElementWasUpdated();
			updatedElements = CascadeUpdater.cascadeEdgeUpdate(myGraph, unpreciseVertex);
			InfoStore response = null;
			//if the changes are restored, we shall remove the info about the previously reshaped elements
			if (!updated && updatedElements != null)
			{
				updatedElements.removeFrom(unpreciseVertex, 1);
			}
			//if there happened to be need to update neighbour elements -> compose response message
			if (updatedElements != null && !updatedElements.isEmpty())
			{
				response = new InfoStoreImpl();
				packInfoToSelectedGroupResponse(updatedElements, response);
			}
			return response;
		}

		/// <summary>  
		/// The method with an identifier of the deleted vertex element and isolates links, connected with the latter
		/// The method is to be called when a vertex has been deleted.
		/// </summary>
		/// <seealso cref="LayoutManager">
		/// </seealso>
		public override void vertexDeleted(GraphElementId vertexId)
		{
			myGraph.deleteStar(vertexId);
		}

		/// <summary>  
		/// The method analyses the input EdgeInfo and translates it into an Edge.
		/// </summary>
		/// <seealso cref="LayoutManager">
		/// </seealso>
		public override EdgeInfo edgeCreated(EdgeInfo edgeInfo, bool isBodyCalculationRequired)
		{
			if (edgeInfo == null)
			{
				return null;
			}
			Edge edge = HelperService.getEdgeHelper().createEdgeFromInfo(myGraph, edgeInfo);
			if (edge == null)
			{
				return null;
			}
			myGraph.addEdge(edge);
			return edge.getInfo();
		}

		/// <summary>  
		/// The method identifies the element with the given identifier and deletes it.
		/// The method is to be called when an edge has been deleted.
		/// </summary>
		/// <seealso cref="LayoutManager">
		/// </seealso>
		public override void edgeDeleted(GraphElementId edgeId)
		{
			myGraph.deleteEdge(edgeId);
		}

		/// <summary>  
		/// The method calculates the default location of the edge in case a new point is added or deleted.
		/// </summary>
		/// <seealso cref="LayoutManager">
		/// </seealso>
		public override EdgeInfo bodyPredictionUtil(BodyPredictionRequest request)
		{
			bool TRUE = true;
			EdgeInfo response = null;
			Debug.logMe("LM::bodyPredictionUtil() - request = " + request, false);
			if (request == null)
			{
				return response;
			}
			GraphElementId edgeId = request.getEdgeId();
			if (!myGraph.containsEdge(edgeId))
			{
				return response;
			}
			Edge nativeEdge = myGraph.getEdge(edgeId);
			Debug.logMe("LM::bodyPredictionUtil() - copiedEdge = \n" + nativeEdge + "\n", false);
			// The prediction works on a copy under a fresh id that temporarily replaces the real
			// edge in the graph, so movePoint or bend can use the graph while the real edge object
			// stays untouched.
			Edge copiedEdge = (Edge)nativeEdge.getCopy();
			copiedEdge.setId(myGraph.getIdGenerator().getWhiteId());
			myGraph.deleteEdge(nativeEdge.getId());
			myGraph.addEdge(copiedEdge);
			Debug.logMe("LM::bodyPredictionUtil() - copyEdge = \n" + copiedEdge + "\n", false);

			Point actionPoint = request.getActionPoint();
			if (actionPoint == null)
			{
				myGraph.deleteEdge(copiedEdge.getId());
				myGraph.addEdge(nativeEdge);
				return response;
			}
			int movedNo = request.getMovedElementNo();
			bool movePointAchieved = request.getElementEssence();
			bool actionPerformed = false;
			// A true element essence means an existing point is moved. False means a new bend is
			// made at the action point.
			if (movePointAchieved == TRUE)
			{
				Debug.logMe("LM::bodyPredictionUtil() - copyEdge.movePoint() called", false);
				actionPerformed = copiedEdge.movePoint(actionPoint, movedNo);
			}
			else if (!movePointAchieved)
			{
				Debug.logMe("LM::bodyPredictionUtil() - copyEdge.bend() called", false);
				actionPerformed = copiedEdge.bend(actionPoint, movedNo);
			}

			Debug.logMe("LM::bodyPredictionUtil() - actionPerformed = " + (actionPerformed ? "true" : "false"), false);
			if (actionPerformed)
			{
				response = copiedEdge.getInfo();
			}
			// Removes the copy and puts the original edge back. The move or bend is only reported
			// through its info, not kept in the graph.
			myGraph.deleteEdge(copiedEdge.getId());
			myGraph.addEdge(nativeEdge);
			return response;
		}

		/// <summary>  
		/// Finds a edge that is in the graph using a request info and resets its lables
		/// according to to that info. The method known to layout manager demand.
		/// </summary>
		/// <seealso cref="LayoutManager">
		/// </seealso>
		public override EdgeInfo labelsReseted(LabelsResetedRequest request)
		{
			EdgeInfo response = null;
			Debug.logMe("LM::labelsReseted()" + "*************************************************************" + " \n request = \n " + request, false);
			if (request == null)
			{
				return response;
			}
			GraphElementId edgeId = request.getEdgeId();
			if (myGraph.containsEdge(edgeId))
			{
				EdgeImpl edge = (EdgeImpl)myGraph.getEdge(edgeId);
				edge.scanLabels(request.getLabelsInfos());
				edge.positionLabels();
				// The response carries only the edge id and its repositioned labels. The other
				// fields are left null, so only the labels are meant to be applied.
				response = new EdgeInfoImpl(edgeId, null, null, null, true);
				response.setLabelsInfos(edge.getLabelsInfos());
			}
			Debug.logMe("LM::labelsReseted() - response = \n " + response, false);
			return response;
		}

		///<summary>
		///The method called to lay out the complete graph. Tge layouting algorithm's name can be specified.
		///</summary>
		/// <seealso cref="LayoutManager">
		/// </seealso>
		public override LayoutResponse doLayout(LayoutRequest request)
		{
			Debug.logMe("LM::doLayout(): \n" + "*************************************************************" + "\nrequest = \n" + request, false);
			if (request == null)
			{
				return null;
			}
			// The edge templates are read before layout and reapplied to the graph afterwards, so
			// layout does not lose them.
			HashMap edgeTemplates = myGraph.getEdgeTemplates();
			LayoutResponse response = new LayoutResponseImpl();
			response.setManagerResponse(layoutGraph(request.getPrintOptions(), myGraph, request.getAlgorithmName(), request.getVisibleAreaProportion()));
			myGraph.completeEdges(edgeTemplates);
			InfoStore infoStore = composeUpdate(myGraph);
			// Feeds the composed update back through selectedGroupUpdated, which rescans every
			// info into myGraph without overlap avoidance. This keeps the graph aligned with what
			// the editor will show.
			selectedGroupUpdated(infoStore);
			Debug.logMe("LM::layoutRequired(): \nresponse = \n " + "*************************************************************" + response, false);
			return response;
		}

		///<summary>
		///The method called by DD when it wants always to call layouting. Tge layouting algorithm's name can be specified.
		///</summary>
		/// <seealso cref="LayoutManager">
		/// </seealso>
		public override LayoutResponse doInitialLayout(LayoutRequest request)
		{
			Debug.logMe("LM::doInitialLayout(): \n" + "*************************************************************" + "\nrequest = \n" + request, false);
			// No created elements means there is nothing to lay out, and null is returned instead
			// of a response.
			if (request == null || request.thereAreNoCreatedElements())
			{
				return null;
			}
			//fill the graph with info if any
			fillGraphWithInfos(request.getCreatedElements());
			HashMap edgeTemplates = myGraph.getEdgeTemplates();
			LayoutResponse response = new LayoutResponseImpl();
			// A null algorithm name is passed here, so the choice is left to the layouting
			// algorithm.
			response.setManagerResponse(layoutGraph(request.getPrintOptions(), myGraph, null, request.getVisibleAreaProportion()));
			myGraph.completeEdges(edgeTemplates);
			InfoStore infoStore = composeUpdate(myGraph);
			selectedGroupUpdated(infoStore);
			Debug.logMe("LM::doInitialLayout(): \nresponse (after) = \n " + response, false);
			return response;
		}

		/// <summary>  
		/// The method applies layouting algorithm to the subset of elements returned in the request.
		/// The method is used when a number of element have been scaled.
		/// </summary>
		/// <seealso cref="LayoutManager">
		/// </seealso>
		public override InfoStore doPartialLayout(PartialLayoutRequest request)
		{
			Debug.logMe("LM: doPartialLayout() \n " + "*************************************************************" + "\n request = \n" + request + "\n", false);
			if (request == null || request.getInfoStore().thereIsNoVertexInfo())
			{
				return null;
			}
			InfoStore response = new InfoStoreImpl();
			GraphSubset selectedGroupResponse = new GraphSubsetImpl();
			// Maps each parent vertex to the list of its selected children, so each parent lays
			// out only its own group. Children of the top level have the graph itself as parent.
			HashMap verticesByParents = new HashMap();
            //create the sub-table of vertices referring to the common parent
            Iterator verticesInfos = request.getInfoStore().getVerticesInfos();
            while (verticesInfos.hasNext())
            {
                GraphElementId vertexId = GraphUtil.getElementId((VertexInfo)verticesInfos.next()); //as the list contains objects of class VertexInfo already
                if (vertexId == null)
                {
                    // Infos without a usable id are skipped rather than stopping the whole
                    // request.
                    continue; //the null value is not a correct graph element identifier
                }
                Vertex vertex = myGraph.getVertex(vertexId);
                Vertex parent = vertex.getParent();
                ArrayList group = (ArrayList)verticesByParents.get(parent);
                if (group == null)
                {
                    group = new ArrayList();
                    verticesByParents.put(parent, group);
                }
                group.add(vertex);
            }
			Iterator relevantParents = verticesByParents.keySet().iterator();
            while (relevantParents.hasNext())
            {
				Vertex parent = (Vertex)relevantParents.next(); 
				Debug.logMe("\n\n for parent : " + parent.getId() + " following children havebeen founded : \n" + verticesByParents.get(parent) + "\n\n\n", false);
				GraphSubset updatedByParent = PartialLayoutUtil.doPartialLayout(myGraph, //graph
				parent, //parent the layout the items
				(ArrayList)verticesByParents.get(parent), //items to be moved if graph is Vesters(if not, order of the items is not checked)
				(myGraph.Equals(parent)) ? true : request.isVertexAllowedToBeResized(parent.getId()));
				selectedGroupResponse.replenish(updatedByParent);
			}
			packInfoToSelectedGroupResponse(selectedGroupResponse, response);
			Debug.logMe("LM: doPartialLayout() \nresponse = \n" + response + "\n", false);
			return response;
		}

		/// <summary>  
		/// Performs layout on parent's inner graph only. The method can split parent into  2 new parent's and specify
		/// which will be parents for each element by calling request.getOuterProcessingStrategyFor() method.
		/// The doInnerLayout method replaces doPartialLayout one in case of inner configurations for Hyper nodes
		/// </summary>
		/// <seealso cref="LayoutManager">
		/// </seealso>
		public override InnerLayoutResponse doInnerLayout(InnerLayoutRequest request)
		{
			Debug.logMe("\nLM::doInnerLayout()\n" + "*************************************************************" + "\n request = " + request, false);
			if (request == null)
			{
				return null;
			}
			InnerLayoutResponse response = new InnerLayoutResponseImpl();
		    GraphElementId parentId = request.getParent();
		    Vertex innerGraphParent = myGraph.getVertex(parentId);
		    if (innerGraphParent == null)
		    {
		        return response;
		    }
            // Width-to-height ratio of the parent, e.g. 200 by 100 gives 2.0. The inner layout
            // aims for this shape. Since this is double division, a zero height gives infinity or
            // NaN instead of an exception.
            double viewProportion = (double)innerGraphParent.getWidth() / innerGraphParent.getHeight();
            HashMap elementsIds = new HashMap();
            // Copies the parent's children into a separate graph. elementsIds is filled with
            // native id to inner-graph id pairs, and the copy-back loop below relies on these
            // pairs.
            Graph innerGraph = GraphUtil.separateGraphAdditive(myGraph, myGraph.getChildren(parentId), elementsIds);
		    if (innerGraph.isEmpty())
		    {
		        return response;
		    }
            Debug.logMe("\n\n\t innerGraph = " + innerGraph, false);
            ManagerRequest layoutRequest = CreateManagerRequest(innerGraph, null, viewProportion);
			ManagerResponse layoutResponse = new ManagerResponseImpl();
			myLayoutingAlgorithm.doLayout(layoutRequest, layoutResponse, request.getAlgorithmName());
			Debug.logMe("\n\n\t layout response = " + layoutResponse, false);
			//----------------Scan elements ------------
			Iterator subGraphElementsIds = elementsIds.keySet().iterator();
			Graph treatedInnerGraph = layoutResponse.getGraph();
			GraphSubset updatedElements = new GraphSubsetImpl();
			while (subGraphElementsIds.hasNext())
			{
				GraphElementId elementId = (GraphElementId)subGraphElementsIds.next();
				GraphElementId subGraphElementId = (GraphElementId)elementsIds.get(elementId);
				GraphElement subGraphElement = treatedInnerGraph.getGraphElement(subGraphElementId);
				GraphElement nativeGraphElement = myGraph.getGraphElement(elementId);
				// The native element takes the geometry computed in the inner graph. Its
				// coordinates are still relative to the inner layout until the translation below.
				nativeGraphElement.scan(subGraphElement);
				updatedElements.addTo(nativeGraphElement);
			}
			//----------------Scan elements set ------------
		    Iterator elems = new Iterators(updatedElements.get(1), updatedElements.get(2));
			Rectangle sourceUsedRectangle = null;
			while (elems.hasNext())
			{
				GraphElement element = (GraphElement)elems.next();
				Rectangle elementBounds = element.getBounds();
				if (sourceUsedRectangle == null)
				{
					sourceUsedRectangle = elementBounds;
				}
				else
				{
					// joinBoxes writes the union into its third argument, so the running box grows
					// in place.
					BoxInfo.joinBoxes(sourceUsedRectangle, elementBounds, sourceUsedRectangle);
				}
			}
			//-----------dynamic resizing for TreeNode------------------------------------    
			GraphSubset propagationCandidates = new GraphSubsetImpl();
			Vertex leaf = innerGraphParent;
			bool isSizeChanged;
			//here we make a loop to go from the leaf to the root and resize the vertices if needed
			for (isSizeChanged = true ; 
					!myGraph.Equals(leaf) && isSizeChanged != false;
					leaf = leaf.getParent())
			{
				isSizeChanged = false;
				if (leaf.getWidth() < sourceUsedRectangle.width)
				{
					leaf.setWidth(sourceUsedRectangle.width);
					isSizeChanged = true;
				}
				if (leaf.getHeight() < sourceUsedRectangle.height)
				{
					leaf.setHeight(sourceUsedRectangle.height);
					isSizeChanged = true;
				}
				if (isSizeChanged)
				{
					// Each grown ancestor is kept so its edges and info are refreshed with the
					// rest.
					propagationCandidates.addTo(leaf, 1);
				}
			}
			//--- Move the children inside the parent ---
			const int inset = 10;
			// Shifts all laid-out elements so the box's corner lands at the parent's corner plus
			// the inset. With the parent at (100,50) and the box at (20,30), the shift is (90,30)
			// and the box ends at (110,80).
			GraphUtil.applyParallelTranslation(new Iterators(updatedElements.get(1), 
                                                             updatedElements.get(2)), 
                                                new Point(innerGraphParent.getX() + inset - sourceUsedRectangle.x, 
                                                innerGraphParent.getY() + inset - sourceUsedRectangle.y));

			// Grown ancestors are merged in before the edge cascade, so their edges are updated as
			// well.
			updatedElements.replenish(propagationCandidates);
		    Iterator verteciesToMoveEdges = updatedElements.get(1);
			while (verteciesToMoveEdges.hasNext())
			{
				Vertex vertex = (Vertex) verteciesToMoveEdges.next();
				updatedElements.replenish(CascadeUpdater.cascadeEdgeUpdate(myGraph, vertex));
			}
			updatedElements.replenish(propagationCandidates);
			//--------------------------------------------
            Debug.logMe("\n\n\t updatedElements = " + updatedElements, false);
			response.setInfoStore(composeUpdate(updatedElements));
			// The occupied size reported is the box in inner-layout coordinates, taken before the
			// translation.
			response.setOccupiedAreaSize(sourceUsedRectangle);
			Debug.logMe("\nLM::doInnerLayout()\n" + "*************************************************************" + "\n response = " + response, false);
			return response;
		}

		/// <summary>
		/// Bundles graph, settings, diagram type and print options into the single request form
		/// that the layouting algorithms accept.
		/// </summary>
		private ManagerRequest CreateManagerRequest(Graph layoutableGraph, PrintOptions printOptions, double visibleAreaProportion)
		{
			ManagerRequestImpl request = new ManagerRequestImpl();
			request.setVisibleAreaProportion(visibleAreaProportion);
			request.setPropertyManager(myPropertyManager);
			request.setPrintOptions(printOptions);
			request.setDiagramType(myDiagramType);
			request.setGraph(layoutableGraph);
			return request;
		}

		private ManagerResponse layoutGraph(PrintOptions printOptions, Graph layoutableGraph, String algorithmName, double visibleAreaProportion)
		{
			Debug.logMe("LM::layoutGraph(): \nPrintOptions= \n" + printOptions + "\nlayoutableGraph = \n" + layoutableGraph + "\n", false);

			if (layoutableGraph == null)
			{
				return null;
			}
			ManagerResponse response = new ManagerResponseImpl();
			ManagerRequest layoutRequest = CreateManagerRequest(layoutableGraph, printOptions, visibleAreaProportion);

			// The hierarchical layouter needs the concrete graph type, so only GraphImpl graphs
			// can be laid out here.
			HierarchicalLayouter layouter = new HierarchicalLayouter(myLayoutingAlgorithm, (GraphImpl)layoutableGraph);
			layouter.doLayout(layoutRequest, response, algorithmName);

			Graph layoutedGraph = response.getGraph();
			if (layoutedGraph != null)
			{
				// Templates always come from myGraph, even when a separate subgraph is being laid
				// out.
				response.getGraph().completeEdges(myGraph.getEdgeTemplates());
				((GraphImpl)layoutedGraph).positionLabels();
			}
			return response;
		}

		/// <summary>  
		/// The method orders edges on the edge-to-deal-with-set
		/// </summary>
		/// <seealso cref="LayoutManager">
		/// </seealso>
		public override InfoStore orderEdges(List edgesIdsToOrder)
		{
			InfoStore response = null;
			Debug.logMe("LM: orderEdges() \n " + "*************************************************************" + "\n request = \n" + edgesIdsToOrder + "\nresponse = \n" + response + "\n", false);
			GraphSubset selectedGroupResponse;
			// A null list orders every edge in the graph. A given list limits ordering to those
			// edges.
			if (edgesIdsToOrder == null)
			{
				selectedGroupResponse = myGraph.orderEdges();
			}
			else
			{
				selectedGroupResponse = myGraph.orderEdges(edgesIdsToOrder);
			}
			response = new InfoStoreImpl();
			packInfoToSelectedGroupResponse(selectedGroupResponse, response);
			Debug.logMe("LM: orderEdges() \nresponse (final) = \n" + response + "\n", false);
			return response;
		}

		public override InfoStore alignVertices(List verticesIdsToAlign, sbyte alignSide)
		{
			InfoStore response = null;
			// An invalid side, a null list or an empty list all return null instead of an empty
			// store.
			if (verticesIdsToAlign == null || !BoxInfo.sideIsValid(alignSide))
			{
				return response;
			}
			if (verticesIdsToAlign.size() == 0)
			{
				return response;
			}
			response = new InfoStoreImpl();
			GraphSubset selectedGroupResponse = UtilManager.getAlignVerticesUtil().doAlign(verticesIdsToAlign.iterator(), alignSide, myGraph);
			packInfoToSelectedGroupResponse(selectedGroupResponse, response);
			return response;
		}

		public override InfoStore arrangeVertives(List verticesIdsToArange, Point guidePoint)
		{
			Debug.logMe("\n@\n@\n@\nLM: arrangeVertives() \nverticesIdsToArange = " + verticesIdsToArange + "   guide = " + guidePoint + "\n", false);
			InfoStore response = null;
			if (verticesIdsToArange == null || guidePoint == null)
			{
				return response;
			}
			Rectangle parentShape;
			GraphSubset updatedElements = new GraphSubsetImpl();
			for (int i = 0; i < verticesIdsToArange.size(); i++)
			{
				GraphElementId vertexId = (GraphElementId)verticesIdsToArange.get(i);
				Vertex vertex = myGraph.getVertex(vertexId);
				if (vertex == null)
				{
					continue;
				}
				// Every vertex is first placed at the same guide point, and its shape is then
				// corrected against its parent.
				vertex.setPosition(guidePoint.x, guidePoint.y);
				parentShape = ShapeCorrector.correctShape(myGraph, vertex, GraphUtil.getElementId(vertex.getParent()));
				// The vertex is moved to the corrected location together with its successors, so
				// contained elements follow it. Ids that match no vertex are skipped.
				updatedElements.replenish(myGraph.moveWithSuccessors(vertexId, parentShape.getLocation()));
			}
			response = new InfoStoreImpl();
			packInfoToSelectedGroupResponse(updatedElements, response);
			Debug.logMe("LM: arrangeVertives() \nresponse = \n" + response + "\n", false);
			return response;
		}

		public override LayoutResponse doLayoutWith(LayoutRequest request)
		{
			Debug.logMe("\nLM::doLayoutWith " + "*************************************************************" + " \nrequest = \n" + request, true);
			if (request == null)
			{
				return null;
			}
			// With nothing to keep fixed, this is an ordinary full layout.
			if (CollectionUtil.arrayIsEmpty(request.getElementsToSave()))
			{
				return doLayout(request);
			}
			HashMap elementsIds = new HashMap();
			List elementsToSave = request.getElementsToSave();
			// Builds a graph from the elements not being saved. elementsIds maps native ids to
			// their ids in that graph.
			Graph subGraph = GraphUtil.separateGraphSubtractive(myGraph, elementsToSave, elementsIds);
			Debug.logMe("\n\t separated graph: " + subGraph, true);
			//---------------------
			Rectangle agregateVertexShape = null;
			// Joins the bounds of all saved elements that still exist into one box. Unknown ids
			// are ignored.
			for (int i = 0; i < elementsToSave.size(); i++)
			{
				GraphElementId elementId = (GraphElementId)elementsToSave.get(i);
				GraphElement element = myGraph.getGraphElement(elementId);
				if (element == null)
				{
					continue;
				}
				if (agregateVertexShape == null)
				{
					agregateVertexShape = element.getBounds();
				}
				else
				{
					BoxInfo.joinBoxes(agregateVertexShape, element.getBounds(), agregateVertexShape);
				}
			}
			Debug.logMe("\n\t agregateVertexShape = " + agregateVertexShape, true);
			if (agregateVertexShape == null)
			{
				return doLayout(request);
			}
			//---------------------
			Vertex agregateVertex = new VertexImpl(subGraph.getIdGenerator().getWhiteId());
			agregateVertex.setPosition(agregateVertexShape.x, agregateVertexShape.y);
			agregateVertex.setSize(agregateVertexShape.width, agregateVertexShape.height);
			subGraph.addVertex(agregateVertex);
			Debug.logMe("\n\t agregateVertex  = " + agregateVertex, true);
			Iterator edges = myGraph.simpleEdges();
			while (edges.hasNext())
			{
				SimpleEdge edge = (SimpleEdge)edges.next();
				Vertex subGraphStart = subGraph.getVertex((GraphElementId)elementsIds.get(edge.getStartVertex().getId()));
				Vertex subGraphEnd = subGraph.getVertex((GraphElementId)elementsIds.get(edge.getEndVertex().getId()));
			    // The flags are 1 when the end lies in the separated graph and 0 when it does not.
			    int startEndDiff;
                if (subGraphStart == null)
                {
                    startEndDiff = 0;
                }
                else
                {
                    startEndDiff = 1;
                }
                int endEndDiff;
                if (subGraphEnd == null)
                {
                    endEndDiff = 0;
                }
                else
                {
                    endEndDiff = 1;
                }
                // XOR is non-zero exactly when one end is inside and the other is outside, i.e.
                // the edge connects the saved block to the rest.
                if ((startEndDiff ^ endEndDiff) != 0) //if the edges is semicomplete inside the subgraph
				{
					subGraph.addSimpleEdge(new SimpleEdgeImpl(subGraph.getIdGenerator().getWhiteId(), (subGraphStart == null) ? agregateVertex : subGraphStart, (subGraphEnd != null) ? subGraphEnd : agregateVertex));
				}
			}
			Debug.logMe("\n\t graphToLayout (betw-edges added) = " + subGraph, true);
			//----------------------
			ManagerResponse subGraphLayoutResponse = layoutGraph(request.getPrintOptions(), subGraph, request.getAlgorithmName(), request.getVisibleAreaProportion());
			Debug.logMe("\n\t layoutResponse(fl paerformed) = " + subGraphLayoutResponse, true);
			Graph layoutedSubGraph = subGraphLayoutResponse.getGraph();
			Debug.logMe("\n\n\n \t layoutedGraph " + layoutedSubGraph, true);
			Iterator elementIds = elementsIds.keySet().iterator();
			while (elementIds.hasNext())
			{
				GraphElementId nativeElementId = (GraphElementId)elementIds.next();
				GraphElementId layoutedElementId = (GraphElementId)elementsIds.get(nativeElementId);
				Debug.logMe("\n \t nativeElementId = " + nativeElementId, true);
				Debug.logMe("\n \t layoutedElementId = " + layoutedElementId, true);
				Vertex nativeVertex = myGraph.getVertex(nativeElementId);
				Debug.logMe("\n\t element [to scan to] is vertex = " + (nativeVertex != null ? "true" : "false"), true);
				if (nativeVertex != null)
				{
					// Elements not found as vertices are taken to be edges, and both take the
					// geometry computed by the layout.
					nativeVertex.scan(layoutedSubGraph.getVertex(layoutedElementId));
				}
				else
				{
					Edge nativeEdge = myGraph.getEdge(nativeElementId);
					Debug.logMe("\n\t scan edge  = " + layoutedSubGraph.getEdge(layoutedElementId), true);
					Debug.logMe("\n\t to native edge = " + nativeEdge, true);
					nativeEdge.scan(layoutedSubGraph.getEdge(layoutedElementId));
					Debug.logMe("\n\t ===>>> native edge = " + nativeEdge, true);
				}
			}
			Vertex layoutedAgregateVertex = layoutedSubGraph.getVertex(agregateVertex.getId());
			Point translation = new Point(layoutedAgregateVertex.getX() - agregateVertexShape.x, layoutedAgregateVertex.getY() - agregateVertexShape.y);
			GraphUtil.applyParallelTranslation(new LayoutManagerImpl.ElementIterator(this, elementsToSave), translation);

			// rebound edges
			List alledges = CollectionUtil.getList(myGraph.getAllEdges());
			for (int i = 0; i < alledges.size(); i++)
			{
				Edge edge = (Edge)alledges.get(i);
				bool startMoved = elementsToSave.contains(edge.getStart().getId());
				bool endMoved = elementsToSave.contains(edge.getEnd().getId());
				// Edges with exactly one end among the saved elements get a new default body,
				// since their ends moved apart. Other edges only have their ends refreshed.
				if (startMoved ^ endMoved)
				{
					edge.calculateDefaultBody();
				}
				else
				{
					edge.updateEnds();
				}
			}

			// The response reports myGraph, not the separated graph, so the editor gets native
			// ids.
			subGraphLayoutResponse.setGraph(myGraph);
			Debug.logMe("\nLM::doLayoutWith " + "*************************************************************" + " \nlayoutResponse = \n" + subGraphLayoutResponse, true);
			return new LayoutResponseImpl(subGraphLayoutResponse);
		}

		/// <summary>  
		/// The method is called when a vertex or a edge is calculated somehow -
		/// created (copy-paste, create new vertex => create new edge(s)) reshaped(direct tool edge managing, moving or correcting point, adding a new point)
		/// Depending on the input InfoStore, according vertices or edges are looked for and their own scanning methods are called.
		/// All available information is fetched from info structures and all changes are reflected internaly: self, neigbours, container vertex.
		/// If some transformations are impossible, structures are left untouched, diagram not extended (vertex) or simple edge connected.
		/// </summary>
		/// <seealso cref="LayoutManager">
		/// </seealso>
		public override InfoStore selectedGroupCreated(InfoStore createdElements, bool avoidVertexOverlapping, bool recalculateEdgeBody)
		{
			InfoStore response = null;
			Debug.logMe("LM::selectedGroupCreated() " + "*************************************************************" + "\n CREATED  REQUEST  = " + createdElements, false);
			if (createdElements == null)
			{
				return response;
			}
			GraphSubset updatedElements = new GraphSubsetImpl();
			response = new InfoStoreImpl();
			//----------------------vertices------------------
			ArrayList verticesForInfosToBeScanned = addVerticesToGraph(createdElements.getVerticesInfos(), avoidVertexOverlapping, true, updatedElements);
			// Repeats while the helper hands back infos it could not place yet, e.g. elements
			// whose container is not yet in the graph. Each pass retries those with the graph
			// built so far.
			while (verticesForInfosToBeScanned != null)
			{ //scan vertices, containing elements missing
				verticesForInfosToBeScanned = addVerticesToGraph(verticesForInfosToBeScanned.iterator(), avoidVertexOverlapping, true, updatedElements);
			}
			//----------------------edges-------------------
			ArrayList edgesForInfosToBeScanned = addEdgesToGraph(createdElements.getEdgesInfos(), updatedElements);
			if (edgesForInfosToBeScanned != null)
			{
				// Edges get a single retry only, and infos still left afterwards are dropped.
				edgesForInfosToBeScanned = addEdgesToGraph(edgesForInfosToBeScanned.iterator(), updatedElements);
			}
			packInfoToSelectedGroupResponse(updatedElements, response);
			Debug.logMe("LM::selectedGroupCreated()\n CREATED RESPONE  =  " + response, false);
			return response;
		}

		/// <summary>  
		/// The method is called when a vertex or a edge is deleted (some id, can also be vertex and edge sets) somehow.
		/// Depending on the input InfoStore, according vertices or edges are looked for and their own scanning methods are called.
		/// All available information is fetched from info structures and all changes are reflected internaly: self, neigbours, container vertex.
		/// If some transformations are impossible, structures are left untouched.
		/// </summary>
		/// <seealso cref="LayoutManager">
		/// </seealso>
		public override void selectedGroupDeleted(List deletedElementsIds)
		{
			Debug.logMe("LM::selectedGroupDeleted() " + "*************************************************************" + "\n DELETED REQUEST = " + deletedElementsIds, false);
			if (deletedElementsIds == null)
			{
				Debug.logMe("LM::selectedGroupDeleted() - request is null, will exit", false);
				return ;
			}
			if (deletedElementsIds == null)
			{
				Debug.logMe("LM::selectedGroupDeleted() - request is inane(ids == null), will exit", false);
				return ;
			}
			myGraph.deleteElements(deletedElementsIds);
			Debug.logMe("LM::selectedGroupDeleted() \n DELETED RESPONSE is inane", false);
		}

		/// <summary>  
		/// The method is called when a vertex or a edge is calculated somehow -
		/// created (copy-paste, create new vertex => create new edge(s)) reshaped(direct tool edge managing, moving or correcting point, adding a new point)
		/// Depending on the input InfoStore, according vertices or edges are looked for and their own scanning methods are called.
		/// All available information is fetched from info structures and all changes are reflected internaly: self, neigbours, container vertex.
		/// If some transformations are impossible, structures are left untouched, diagram not extended (vertex) or simple edge connected.
		/// </summary>
		/// <seealso cref="LayoutManager">
		/// </seealso>
		public override InfoStore selectedGroupReshaped(InfoStore reshapedElements, bool avoidVertexOverlapping, bool recalculateEdgeBody)
		{
			bool TRUE = true;
			InfoStore response = null;
			Debug.logMe("LM::selectedGroupReshaped() " + "*************************************************************" + "\n RESHAPED REQUEST = " + reshapedElements, false);
			if (reshapedElements == null)
			{
				return response;
			}
			response = new InfoStoreImpl();
			GraphSubset updatedElements = new GraphSubsetImpl();
			Iterator verticesIter = reshapedElements.getVerticesInfos();
			if (verticesIter != null)
			{
                while (verticesIter.hasNext())
                {
					VertexInfo vertexInfo = (VertexInfo)verticesIter.next();
					if (vertexInfo == null)
					{
						continue;
					}
					//-----------------------
					Vertex vertexBeforeReshapeVertex = myGraph.getVertex(vertexInfo.getId());
					int vertexBeforeReshapeVertexX = 0;
					int vertexBeforeReshapeVertexY = 0;
					if (vertexBeforeReshapeVertex != null)
					{
						vertexBeforeReshapeVertexX = vertexBeforeReshapeVertex.getX();
						vertexBeforeReshapeVertexY = vertexBeforeReshapeVertex.getY();
					}
					//-----------------------    
					Vertex vertexAfterReshapeVertex = HelperService.getVertexHelper().scanVertexLocationParametersFromInfo(myGraph, vertexInfo, avoidVertexOverlapping);
					if (vertexAfterReshapeVertex == null)
					{
						continue;
					}
					// XOR with true negates the helper's flag. updated is true when the helper
					// reported no update.
					bool updated = HelperService.getVertexHelper().lastElementWasUpdated() ^ TRUE;
					//-------- moveWithSuccessors ----------
					Point vertexAfterReshapeVertexLocation = new Point(vertexAfterReshapeVertex.getX(), vertexAfterReshapeVertex.getY());
					GraphSubset successorsUpdatedElements = null;
					//if the location of vertex was really changed
					if (vertexBeforeReshapeVertexX != vertexAfterReshapeVertexLocation.x || vertexBeforeReshapeVertexY != vertexAfterReshapeVertexLocation.y)
					{
						// The vertex is put back at its old position so moveWithSuccessors can
						// shift it and its successors by the same offset to the new location.
						vertexAfterReshapeVertex.setPosition(vertexBeforeReshapeVertexX, vertexBeforeReshapeVertexY);
						successorsUpdatedElements = myGraph.moveWithSuccessors(vertexAfterReshapeVertex.getId(), vertexAfterReshapeVertexLocation);
					}
					else
					{ //then just cascade edge update is called
						successorsUpdatedElements = CascadeUpdater.cascadeEdgeUpdate(myGraph, vertexAfterReshapeVertex);
					}
					//--------------------------------------
					Debug.logMe("updated elements after vertex reshape:\n" + successorsUpdatedElements + "\n\n", false);
					updatedElements.replenish(successorsUpdatedElements);
					if (updated)
					{
						// When the helper reported no update, the vertex itself is left out of the
						// response, while neighbours changed by the cascade stay in.
						updatedElements.removeFrom(vertexAfterReshapeVertex, 1);
					}
				}
			}
			//----------------------edges-------------------
			Iterator edgesIter = reshapedElements.getEdgesInfos();
			if (edgesIter != null)
			{
                while (edgesIter.hasNext())
                {
					EdgeInfo edgeInfo = (EdgeInfo)edgesIter.next();
					Edge edge = HelperService.getEdgeHelper().scanEdgeLocationParametersFromInfo(myGraph, edgeInfo, true);
					if (edge == null)
					{
						continue;
					}
					// Simple edges cascade to their neighbours. Other edges are put straight into
					// group 4 of the response.
					if (edge is SimpleEdge)
					{
						updatedElements.replenish(CascadeUpdater.cascadeEdgeUpdate(myGraph, (SimpleEdge)edge));
					}
					else
					{
						updatedElements.addTo(edge, 4);
					}
				}
			}
			//----------------------------------------------
			Debug.logMe("TOTAL updated elements after vertex reshape:\n" + updatedElements + "\n\n", false);
			packInfoToSelectedGroupResponse(updatedElements, response);
			Debug.logMe("LM::SelectedGroupReshaped() \n RESHAPED RESPONSE = " + response, false);
			return response;
		}

		/// <summary>  
		/// The method is called when a vertex or a edge has been reshaped somehow (direct tool edge managing, moving or correcting point, adding a new point)
		/// Depending on the input InfoStore, according vertices or edges are looked for and their own scanning methods are called.
		/// All available information is fetched from info structures and all changes are reflected internaly: self, neigbours, container vertex.
		/// If some transformations are impossible, structures are left untouched.
		/// </summary>
		/// <seealso cref="LayoutManager">
		/// </seealso>
		public override void selectedGroupUpdated(InfoStore updatedElements)
		{
			Debug.logMe("LM::selectedGroupUpdated() " + "*************************************************************" + " \n UPDATED REQUSET = " + updatedElements, false);
			if (updatedElements == null)
			{
				return ;
			}
			Iterator verticesIter = updatedElements.getVerticesInfos();
			if (verticesIter != null)
			{
                while (verticesIter.hasNext())
                {
					// Overlap avoidance is off here, so the infos are taken as they are and not
					// moved.
					HelperService.getVertexHelper().scanVertexLocationParametersFromInfo(myGraph, (VertexInfo)verticesIter.next(), false);
				}
			}
			Iterator edgesIter = updatedElements.getEdgesInfos();
			if (edgesIter != null)
			{
                while (edgesIter.hasNext())
                {
					HelperService.getEdgeHelper().scanEdgeLocationParametersFromInfo(myGraph, (EdgeInfo)edgesIter.next(), false);
				}
			}
		}

		/// <summary>
		/// Iterates over the graph elements with the given identifiers
		/// </summary>
		//##############################CLASSES###########################################################
		public class ElementIterator : Iterator
		{
			public readonly List indexedEdges;
			private int edgeCounter;
		    private LayoutManagerImpl outer;

		    public ElementIterator(LayoutManagerImpl enclosingInstance, List indexedEdges)
			{
				outer = enclosingInstance;
				this.indexedEdges = indexedEdges;
				this.edgeCounter = 0;
			}

			public virtual bool hasNext()
			{
				return (edgeCounter < indexedEdges.size());
			}

			public virtual object next()
			{
			    return outer.myGraph.getGraphElement((GraphElementId)indexedEdges.get(edgeCounter++));
			}

			public virtual void remove()
			{
			}
		}
	}
}
