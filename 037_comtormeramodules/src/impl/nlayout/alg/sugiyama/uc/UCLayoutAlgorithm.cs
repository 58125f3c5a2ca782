/*
 * Lays out a graph whose vertices may contain child vertices. The graph is split into connected
 * components, and each component and each container's children with more than one vertex are laid
 * out by the Sugiyama algorithm; each container is then resized to fit its children. Containers
 * whose children have edges leading out also get a spring-embedder pass, and on success all
 * results are packed side by side. doLayout drives these steps in order, while collectComponent
 * fills the shared lists and maps that layoutComponents, layoutDifficultContent and packComponents
 * read. Element data is saved and nulled through a per-run DataSaver and restored at the end, and
 * edges added to the graph during the run are deleted afterwards.
 */
namespace com.tormera.modules.impl.nlayout.alg.sugiyama.uc
{
	/// <summary>
	/// All per-run state lives in fields, so the lists, maps and edge record filled by one doLayout
	/// call are read by the later steps of that same call.
	/// </summary>
	public class UCLayoutAlgorithm : com.tormera.modules.nlayout.algorithm.Algorithm
	{
		/// <summary>
		/// The order matters. Components are collected first, which nulls element data. Then they
		/// are laid out, sized and packed. Only after that is the data restored and the temporary
		/// edges deleted. Returns false when a layout step fails, after that cleanup.
		/// </summary>
		public virtual bool doLayout(com.tormera.modules.nlayout.algorithm.ManagerRequest request, com.tormera.modules.nlayout.algorithm.ManagerResponse response)
		{
			com.tormera.modules.nlayout.graph.Graph graph = request.getGraph();
			// Each entry is cast to GraphSubset below; the same object later becomes the unit that
			// packComponents moves as one box.
			java.util.ArrayList connectedComponents = com.tormera.modules.nlayout.LayoutAccess.getLayoutFactoryManager().getGraphElementFactory().getTopolotyManager().getConnectedComponents(graph);
			// Kept for packComponents, which passes it to packBoxes.
			this.visibleAreaProportion = request.getVisibleAreaProportion();
			// Nothing of an earlier run on this instance is laid out, restored or deleted again.
			this.components.clear();
			this.difficultComponents.clear();
			this.containerContents.clear();
			// A fresh saver means data saved in an earlier run is not restored onto this graph.
			this.dataSaver = new com.tormera.modules.impl.nlayout.alg.sugiyama.uc.DataSaver();
			this.addedEdges = null;
			// Collection finishes for every component before any layout starts, because
			// layoutComponents walks the whole of components and containerContents.
			for (int componentIndex = 0; componentIndex < connectedComponents.size(); componentIndex++)
			{
				this.collectComponent((com.tormera.modules.nlayout.graph.GraphSubset) connectedComponents.get(componentIndex));
			}

			// After its first failed call, layoutComponents stops calling the algorithm, so a
			// false here can leave later components at their old positions.
			bool succeeded = this.layoutComponents(request);
			// The succeeded test in the condition ends this pass at the first failure, so the
			// remaining contents are not attempted.
			for (int difficultIndex = 0; succeeded && difficultIndex < this.difficultComponents.size(); difficultIndex++)
			{
				DifficultSBContent content = (DifficultSBContent) this.difficultComponents.get(difficultIndex);
				if (!this.layoutDifficultContent(graph, content))
				{
					succeeded = false;
				}
			}

			if (succeeded)
			{
				this.packComponents();
			}
			// Restoring and deleting run whether or not layout succeeded, so even a false return
			// hands back the graph with its saved element data and without the temporary edges.
			this.dataSaver.restoreData();
			if (this.addedEdges != null)
			{
				for (int edgeIndex = 0; edgeIndex < this.addedEdges.size(); edgeIndex++)
				{
					// Each temporary edge is removed by id from the same graph that
					// addTemporaryEdge added it to.
					graph.deleteEdge(((com.tormera.modules.nlayout.graph.GraphElement) ((com.tormera.modules.nlayout.graph.SimpleEdge) this.addedEdges.get(edgeIndex))).getId());
				}

			}

			if (!succeeded)
			{
				return false;
			}

			// The graph was changed in place, so the response carries the request's own graph
			// object.
			response.setGraph(graph);
			return true;
		}

		/// <summary>
		/// Normal components fill indices 0 to componentCount - 1 of origins and sizes, and
		/// difficult contents follow from componentCount on; the same index into packedPositions
		/// gives each box its new top-left corner. Each subset is shifted by its packed position
		/// minus its old origin. For example, a component whose bounds start at (120, 40) and are
		/// packed to (0, 0) moves by (-120, -40) and keeps its shape.
		/// </summary>
		private void packComponents()
		{
			// Passed to packBoxes as the spacing between boxes.
			int spacing = 20;
			int componentCount = this.components.size();
			int difficultCount = this.difficultComponents.size();
			java.awt.Point[] origins;
			java.awt.Dimension[] sizes;
			int componentIndex;
			com.tormera.modules.nlayout.graph.GraphSubset component;
			java.awt.Rectangle componentShape;
			int difficultIndex;
			com.tormera.modules.nlayout.graph.GraphSubset difficultComponent;
			java.awt.Rectangle difficultShape;
			java.awt.Point[] packedPositions;
			int moveIndex;
			com.tormera.modules.nlayout.graph.GraphSubset movedComponent;
			int difficultMoveIndex;
			com.tormera.modules.nlayout.graph.GraphSubset movedDifficultComponent;
			int totalCount = componentCount + difficultCount;
			origins = new java.awt.Point[totalCount];
			sizes = new java.awt.Dimension[totalCount];
			for (componentIndex = 0; componentIndex < componentCount; componentIndex++)
			{
				component = (com.tormera.modules.nlayout.graph.GraphSubset) this.components.get(componentIndex);
				componentShape = com.tormera.modules.impl.nlayout.alg.sugiyama.uc.LayoutUtil.getGraphElementsCumulativeShape(component.get(com.tormera.modules.nlayout.graph.GraphSubset.VERTEX_CASE), component.get(com.tormera.modules.nlayout.graph.GraphSubset.SIMPLE_EDGE_CASE));
				origins[componentIndex] = componentShape.getLocation();
				sizes[componentIndex] = componentShape.getSize();
			}

			for (difficultIndex = 0; difficultIndex < difficultCount; difficultIndex++)
			{
				difficultComponent = (com.tormera.modules.nlayout.graph.GraphSubset) this.difficultComponents.get(difficultIndex);
				difficultShape = com.tormera.modules.impl.nlayout.alg.sugiyama.uc.LayoutUtil.getGraphElementsCumulativeShape(difficultComponent.get(com.tormera.modules.nlayout.graph.GraphSubset.VERTEX_CASE), difficultComponent.get(com.tormera.modules.nlayout.graph.GraphSubset.SIMPLE_EDGE_CASE));
				origins[componentCount + difficultIndex] = difficultShape.getLocation();
				sizes[componentCount + difficultIndex] = difficultShape.getSize();
			}

			// visibleAreaProportion is the request's value from doLayout, or the constructor's 1.0
			// if doLayout has not set it.
			packedPositions = com.tormera.modules.nlayout.geometry.BoxInfo.packBoxes(sizes, spacing, this.visibleAreaProportion);
			for (moveIndex = 0; moveIndex < componentCount; moveIndex++)
			{
				movedComponent = (com.tormera.modules.nlayout.graph.GraphSubset) this.components.get(moveIndex);
				com.tormera.modules.impl.nlayout.alg.sugiyama.uc.LayoutUtil.applyParallelTranslation(movedComponent.get(com.tormera.modules.nlayout.graph.GraphSubset.VERTEX_CASE), movedComponent.get(com.tormera.modules.nlayout.graph.GraphSubset.SIMPLE_EDGE_CASE), new java.awt.Point(packedPositions[moveIndex].x - origins[moveIndex].x, packedPositions[moveIndex].y - origins[moveIndex].y));
			}

			// Runs from componentCount to the end of packedPositions; the index minus
			// componentCount picks the matching difficult content.
			for (difficultMoveIndex = componentCount; difficultMoveIndex < packedPositions.Length; difficultMoveIndex++)
			{
				movedDifficultComponent = (com.tormera.modules.nlayout.graph.GraphSubset) this.difficultComponents.get(difficultMoveIndex - componentCount);
				com.tormera.modules.impl.nlayout.alg.sugiyama.uc.LayoutUtil.applyParallelTranslation(movedDifficultComponent.get(com.tormera.modules.nlayout.graph.GraphSubset.VERTEX_CASE), movedDifficultComponent.get(com.tormera.modules.nlayout.graph.GraphSubset.SIMPLE_EDGE_CASE), new java.awt.Point(packedPositions[difficultMoveIndex].x - origins[difficultMoveIndex].x, packedPositions[difficultMoveIndex].y - origins[difficultMoveIndex].y));
			}

		}

		/// <summary>
		/// Called from doLayout once for each entry of difficultComponents; the subset it hands to
		/// the spring embedder may contain temporary edges that doLayout deletes later.
		/// </summary>
		private bool layoutDifficultContent(com.tormera.modules.nlayout.graph.Graph graph, DifficultSBContent content)
		{
			com.tormera.modules.nlayout.graph.GraphSubset subset = this.buildContentSubset(graph, content);
			this.springEmbedder.doLayout(subset);
			return false;
		}

		/// <summary>
		/// Builds the subset for one content. Vertices come from the list stored for this content
		/// in contentVertices, and then each of the content's edges is examined. An endpoint with
		/// null data joins the subset as it is, while an endpoint with data is replaced by the
		/// vertex held in that data. Edges whose own data is non-null are skipped, edges with two
		/// plain endpoints are added directly, and any other edge is replaced by a new edge between
		/// the substituted endpoints.
		/// </summary>
		private com.tormera.modules.nlayout.graph.GraphSubset buildContentSubset(com.tormera.modules.nlayout.graph.Graph graph, DifficultSBContent content)
		{
			com.tormera.modules.nlayout.graph.GraphElementFactory factory = com.tormera.modules.nlayout.LayoutAccess.getLayoutFactoryManager().getGraphElementFactory();
			com.tormera.modules.nlayout.graph.GraphSubset subset = factory.createGraphSubset();
			// Supplies the ids of replacement edges.
			com.tormera.modules.nlayout.identification.IdGenerator idGenerator = com.tormera.modules.nlayout.LayoutAccess.getLayoutFactoryManager().getIdentificationFactory().createIdGenerator();
			java.util.ArrayList vertices = (java.util.ArrayList) this.contentVertices.get(content);
			int vertexIndex;
			com.tormera.modules.nlayout.graph.Vertex vertex;
			for (vertexIndex = 0; vertexIndex < vertices.size(); vertexIndex++)
			{
				vertex = (com.tormera.modules.nlayout.graph.Vertex) vertices.get(vertexIndex);
				subset.addTo(vertex, com.tormera.modules.nlayout.graph.GraphSubset.VERTEX_CASE);
			}

			java.util.Iterator edges = content.get(com.tormera.modules.nlayout.graph.GraphSubset.SIMPLE_EDGE_CASE);
			while (edges.hasNext())
			{
				com.tormera.modules.nlayout.graph.SimpleEdge edge = (com.tormera.modules.nlayout.graph.SimpleEdge) edges.next();
				com.tormera.modules.nlayout.graph.Vertex startVertex = edge.getStartVertex();
				com.tormera.modules.nlayout.graph.Vertex endVertex = edge.getEndVertex();
				object startData = ((com.tormera.modules.nlayout.graph.GraphElement) startVertex).getData();
				object endData = ((com.tormera.modules.nlayout.graph.GraphElement) endVertex).getData();
				if (startData == null)
				{
					subset.addTo(startVertex, com.tormera.modules.nlayout.graph.GraphSubset.VERTEX_CASE);
				}
				else
				{
					startVertex = (com.tormera.modules.nlayout.graph.Vertex) startData;
				}

				if (endData == null)
				{
					subset.addTo(endVertex, com.tormera.modules.nlayout.graph.GraphSubset.VERTEX_CASE);
				}
				else
				{
					endVertex = (com.tormera.modules.nlayout.graph.Vertex) endData;
				}

				// This check comes after the endpoints are handled, so a skipped edge's endpoints
				// with null data have already joined the subset.
				if (((com.tormera.modules.nlayout.graph.GraphElement) edge).getData() != null)
				{
					continue;
				}
				else if (startData == null && endData == null)
				{
					subset.addTo(edge, com.tormera.modules.nlayout.graph.GraphSubset.SIMPLE_EDGE_CASE);
				}
				else
				{
					// The replacement goes into the graph through addTemporaryEdge, which records
					// it so that doLayout deletes it after the run.
					com.tormera.modules.nlayout.graph.SimpleEdge replacementEdge = factory.createSimpleEdge(idGenerator.getGrayId(), startVertex, endVertex);
					this.addTemporaryEdge(graph, replacementEdge);
					subset.addTo(replacementEdge, com.tormera.modules.nlayout.graph.GraphSubset.SIMPLE_EDGE_CASE);
				}

			}

			return subset;
		}

		/// <summary>
		/// addedEdges stays null until the first temporary edge of a run, which is why doLayout
		/// tests it for null before deleting.
		/// </summary>
		private void addTemporaryEdge(com.tormera.modules.nlayout.graph.Graph graph, com.tormera.modules.nlayout.graph.SimpleEdge edge)
		{
			graph.addSimpleEdge(edge);
			if (this.addedEdges == null)
			{
				this.addedEdges = new java.util.ArrayList();
			}

			this.addedEdges.add(edge);
		}

		/// <summary>
		/// Lays out components first and container contents second, then copies each result back
		/// onto the original elements. Subsets with at most one vertex are skipped and keep their
		/// positions. Once a call fails, succeeded stays false: the short-circuit in the condition
		/// skips the algorithm for every later subset, so the return value is false if any call
		/// failed.
		/// </summary>
		private bool layoutComponents(com.tormera.modules.nlayout.algorithm.ManagerRequest request)
		{
			bool succeeded = true;
			int componentIndex;
			com.tormera.modules.nlayout.graph.GraphSubset component;
			com.tormera.modules.nlayout.algorithm.ManagerResponse componentResponse;
			for (componentIndex = 0; componentIndex < this.components.size(); componentIndex++)
			{
				component = (com.tormera.modules.nlayout.graph.GraphSubset) this.components.get(componentIndex);
				if (component.getSize(com.tormera.modules.nlayout.graph.GraphSubset.VERTEX_CASE) <= 1)
				{
					continue;
				}

				// A fresh response for each subset, so copyLayout reads only that subset's result.
				componentResponse = com.tormera.modules.nlayout.LayoutAccess.getLayoutFactoryManager().getEventFactory().createManagerResponse();
				int componentResult;
				if (!succeeded || !this.sugiyamaAlgorithm.doLayoutForGraphSubset(request, componentResponse, component))
				{
					componentResult = 0;
				}
				else
				{
					componentResult = 1;
				}

				succeeded = componentResult != 0;
				if (succeeded)
				{
					this.copyLayout(component, componentResponse.getGraph());
				}
			}

			if (this.containerContents.size() == 0)
			{
				return succeeded;
			}

			// Contents are visited in HashMap key order, which need not match the order in which
			// containers were collected.
			java.util.Iterator containers = this.containerContents.keySet().iterator();
			// Added to the content's width and height: children spanning 200 by 80 give a
			// container of 210 by 90.
			int margin = 10;
			while (containers.hasNext())
			{
				com.tormera.modules.nlayout.graph.Vertex container = (com.tormera.modules.nlayout.graph.Vertex) containers.next();
				com.tormera.modules.nlayout.graph.GraphSubset content = (com.tormera.modules.nlayout.graph.GraphSubset) this.containerContents.get(container);
				if (content.getSize(com.tormera.modules.nlayout.graph.GraphSubset.VERTEX_CASE) <= 1)
				{
					continue;
				}

				com.tormera.modules.nlayout.algorithm.ManagerResponse contentResponse = com.tormera.modules.nlayout.LayoutAccess.getLayoutFactoryManager().getEventFactory().createManagerResponse();
				int contentResult;
				if (!succeeded || !this.sugiyamaAlgorithm.doLayoutForGraphSubset(request, contentResponse, content))
				{
					contentResult = 0;
				}
				else
				{
					contentResult = 1;
				}

				succeeded = contentResult != 0;
				if (succeeded)
				{
					this.copyLayout(content, contentResponse.getGraph());
				}
				// The container is resized even when this content's layout call failed. Only the
				// vertex iterator is passed, with null for edges.
				java.awt.Rectangle contentShape = com.tormera.modules.impl.nlayout.alg.sugiyama.uc.LayoutUtil.getGraphElementsCumulativeShape(content.get(com.tormera.modules.nlayout.graph.GraphSubset.VERTEX_CASE), null);
				container.setWidth(contentShape.width + margin);
				container.setHeight(contentShape.height + margin);
			}

			return succeeded;
		}

		/// <summary>
		/// Matches elements by id, so it relies on the response graph keeping the ids of the
		/// subset's vertices and edges. Each vertex takes the laid-out position, and each edge
		/// takes the laid-out edge's body through getStructureCopy.
		/// </summary>
		private void copyLayout(com.tormera.modules.nlayout.graph.GraphSubset subset, com.tormera.modules.nlayout.graph.Graph laidOutGraph)
		{
			java.util.Iterator vertices = subset.get(com.tormera.modules.nlayout.graph.GraphSubset.VERTEX_CASE);
			com.tormera.modules.nlayout.graph.Vertex vertex;
			com.tormera.modules.nlayout.graph.Vertex laidOutVertex;
			while (vertices.hasNext())
			{
				vertex = (com.tormera.modules.nlayout.graph.Vertex) vertices.next();
				laidOutVertex = laidOutGraph.getVertex(((com.tormera.modules.nlayout.graph.GraphElement) vertex).getId());
				vertex.setPosition(laidOutVertex.getX(), laidOutVertex.getY());
			}

			java.util.Iterator edges = subset.get(com.tormera.modules.nlayout.graph.GraphSubset.SIMPLE_EDGE_CASE);
			while (edges.hasNext())
			{
				com.tormera.modules.nlayout.graph.SimpleEdge edge = (com.tormera.modules.nlayout.graph.SimpleEdge) edges.next();
				com.tormera.modules.nlayout.graph.SimpleEdge laidOutEdge = (com.tormera.modules.nlayout.graph.SimpleEdge) laidOutGraph.getEdge(((com.tormera.modules.nlayout.graph.GraphElement) edge).getId());
				((com.tormera.modules.nlayout.graph.Edge) edge).setBody(((com.tormera.modules.nlayout.graph.Edge) laidOutEdge).getBody().getStructureCopy());
			}

		}

		/// <summary>
		/// Every component is added to components. A container's content is also added to
		/// difficultComponents, at most once per component, when a container's child has an edge
		/// leading outside that container's content. Vertices without children have their data saved and nulled.
		/// </summary>
		private void collectComponent(com.tormera.modules.nlayout.graph.GraphSubset component)
		{
			java.util.Iterator vertices = component.get(com.tormera.modules.nlayout.graph.GraphSubset.VERTEX_CASE);
			// Taken from the first vertex that has a parent graph and reused for the rest of the
			// component; vertices seen before one is found are skipped entirely.
			com.tormera.modules.nlayout.graph.Graph parentGraph = null;
			com.tormera.modules.nlayout.graph.GraphElementFactory factory = com.tormera.modules.nlayout.LayoutAccess.getLayoutFactoryManager().getGraphElementFactory();
			// Shared by all containers in this component, so a second container whose children
			// also have outward edges is not listed again.
			bool notYetDifficult = true;
			while (vertices.hasNext())
			{
				com.tormera.modules.nlayout.graph.Vertex vertex = (com.tormera.modules.nlayout.graph.Vertex) vertices.next();
				if (parentGraph == null)
				{
					parentGraph = ((com.tormera.modules.nlayout.graph.GraphElement) vertex).getParentGraph();
				}

				if (parentGraph == null)
				{
					continue;
				}

				java.util.ArrayList children = parentGraph.getChildren(((com.tormera.modules.nlayout.graph.GraphElement) vertex).getId());
				if (children == null || children.size() == 0)
				{
					this.dataSaver.saveAndNullData((com.tormera.modules.nlayout.graph.GraphElement) vertex);
					continue;
				}

				DifficultSBContent content = new DifficultSBContent(factory.createGraphSubset(), vertex, this.dataSaver);
				this.containerContents.put(vertex, content);
				// All children go in before any edge is tested, so the contains check below sees
				// the full child set.
				for (int childIndex = 0; childIndex < children.size(); childIndex++)
				{
					com.tormera.modules.nlayout.graph.Vertex child = (com.tormera.modules.nlayout.graph.Vertex) children.get(childIndex);
					content.addTo(child, com.tormera.modules.nlayout.graph.GraphSubset.VERTEX_CASE);
				}

				for (int childIndex = 0; childIndex < children.size(); childIndex++)
				{
					com.tormera.modules.nlayout.graph.Vertex child = (com.tormera.modules.nlayout.graph.Vertex) children.get(childIndex);
					java.util.ArrayList incidentEdges = parentGraph.getIncidentSimpleEdges(((com.tormera.modules.nlayout.graph.GraphElement) child).getId());
					for (int edgeIndex = 0; edgeIndex < incidentEdges.size(); edgeIndex++)
					{
						com.tormera.modules.nlayout.graph.SimpleEdge edge = (com.tormera.modules.nlayout.graph.SimpleEdge) incidentEdges.get(edgeIndex);
						com.tormera.modules.nlayout.graph.Vertex otherEnd = (com.tormera.modules.nlayout.graph.Vertex) ((com.tormera.modules.nlayout.graph.Edge) edge).getAnotherEndPoint(((com.tormera.modules.nlayout.graph.GraphElement) child).getId());
						// An edge between two children stays in the content. An edge to any vertex
						// outside it has its data saved and nulled and marks the content as
						// difficult.
						if (content.contains(((com.tormera.modules.nlayout.graph.GraphElement) otherEnd).getId(), com.tormera.modules.nlayout.graph.GraphSubset.VERTEX_CASE))
						{
							content.addTo(edge, com.tormera.modules.nlayout.graph.GraphSubset.SIMPLE_EDGE_CASE);
						}
						else
						{
							this.dataSaver.saveAndNullData((com.tormera.modules.nlayout.graph.GraphElement) edge);
							if (notYetDifficult)
							{
								this.difficultComponents.add(content);
								notYetDifficult = false;
							}
						}
					}

				}

			}

			this.components.add(component);
		}

		/// <summary>
		/// These are defaults only. doLayout clears or replaces components, difficultComponents,
		/// containerContents, dataSaver and addedEdges and sets visibleAreaProportion at the start
		/// of each run; contentVertices is not reset there.
		/// </summary>
		public UCLayoutAlgorithm()
		{
			components = new java.util.ArrayList();
			difficultComponents = new java.util.ArrayList();
			contentVertices = new java.util.HashMap();
			containerContents = new java.util.HashMap();
			springEmbedder = new com.tormera.modules.impl.nlayout.alg.sugiyama.SpringEmbedder();
			sugiyamaAlgorithm = new com.tormera.modules.impl.nlayout.alg.sugiyama.SugiyamaAlgorithm();
			dataSaver = new com.tormera.modules.impl.nlayout.alg.sugiyama.uc.DataSaver();
			addedEdges = null;
			visibleAreaProportion = 1.0;
		}

		/// <summary>
		/// Every connected component of the current run, in the order getConnectedComponents
		/// returned them; they come first in the packing order.
		/// </summary>
		private java.util.ArrayList components;
		/// <summary>
		/// Contents of containers whose children have edges leading out; they are handled after the
		/// components and packed after them.
		/// </summary>
		private java.util.ArrayList difficultComponents;
		/// <summary>
		/// Read by buildContentSubset, which looks up a content here to get its list of vertices.
		/// </summary>
		private java.util.HashMap contentVertices;
		/// <summary>
		/// Maps a container vertex to the content holding its children; filled in collectComponent.
		/// </summary>
		private java.util.HashMap containerContents;
		private com.tormera.modules.impl.nlayout.alg.sugiyama.SpringEmbedder springEmbedder;
		private com.tormera.modules.impl.nlayout.alg.sugiyama.SugiyamaAlgorithm sugiyamaAlgorithm;
		/// <summary>
		/// Holds the data nulled during collection until doLayout restores it.
		/// </summary>
		private com.tormera.modules.impl.nlayout.alg.sugiyama.uc.DataSaver dataSaver;
		private java.util.ArrayList addedEdges;
		private double visibleAreaProportion;
	}
}
