/*
 * Lays out a graph on orthogonal lattices. Each connected component gets a Lattice of rows and
 * columns, each vertex one row and one column, and each simple edge a single bend at its end
 * vertex's row and its start vertex's column. processGraph runs the chosen placement, builds edge
 * infos and widens vertices with extra rows and columns so their edges get separate lanes. It then
 * sizes the elements, packs the lattices and writes coordinates. All steps share two maps of infos
 * keyed by element id, so the order matters: edge infos read vertex positions, lanes read edge
 * infos, and geometry needs the packed offsets.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
using java.awt;
using java.lang;
using java.util;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.algorithm;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.impl.nlayout.util.operation;

namespace com.tormera.modules.impl.nlayout.alg.orthogonal
{
	/// <summary>
	/// vertexInfos and edgeInfos are filled during processGraph and nothing here removes entries,
	/// so an instance keeps them after a run.
	/// </summary>
	public class SimpleOrthogonalAlgorithmImpl
	{
		/* ========== Attributes ================ */
		
		private static readonly ArrayList emptyList = new ArrayList();

		/// <summary>
		/// Maps each vertex's GraphElementId to its OrthogonalVertexInfo, which holds its row, its
		/// column, its added rows and columns and its incident edges per direction.
		/// </summary>
		private HashMap vertexInfos = new HashMap();
		
		/// <summary>
		/// Maps each simple edge's GraphElementId to its OrthogonalEdgeInfo, the row and column of
		/// its bend; created by createEdgesInfo(GraphSubset) and then moved onto lanes by
		/// fixEdgeArrays.
		/// </summary>
		private HashMap edgeInfos = new HashMap();

		/// <summary>
		/// Placement codes read by processGraph: FLD_DUMMY selects processDummy, FLD_TREE
		/// processTree and FLD_BALANCED processBalanced.
		/// </summary>
		public const sbyte FLD_DUMMY = (sbyte)0;
		
		public const sbyte FLD_TREE = (sbyte)1;
		
		public const sbyte FLD_BALANCED = (sbyte)2;
		
		private sbyte distribution = FLD_DUMMY;
		
		/// <summary>
		/// Positions of lattices (from packer).
		/// </summary>
		private Point[] latticeOffsets = null;

		/// <summary>
		/// Visible area proportion.
		/// </summary>
		private double visibleAreaProportion = 1;

		/* ========== Methods ================ */

		public SimpleOrthogonalAlgorithmImpl(sbyte firstDestribution)
		{
			distribution = firstDestribution;
		}

		public virtual bool doLayout(ManagerRequest request, ManagerResponse response)
		{
			// A null request, response or graph returns false before any state is touched.
			if (request == null || response == null || request.getGraph() == null)
			{
				return false;
			}

			// Kept in a field because calculatePacked reads it when packing the component
			// lattices.
			visibleAreaProportion = request.getVisibleAreaProportion();

			Graph graph = request.getGraph();

			// Vertices and edges are repositioned in place, and the same graph object is then
			// handed to the response.
			processGraph(graph);

			response.setGraph(graph);

			return true;
		}
		
		private void processGraph(Graph graph)
		{
			// Each component's lattice starts with as many elements as it has vertices, so a
			// placement can give every vertex a distinct row and a distinct column.
			ArrayList connectedGraphs = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory().getTopolotyManager().getConnectedComponents(graph);
			int graphCount = connectedGraphs.size();

			int[] vertexCount = new int[graphCount];
			ArrayList[] centerVertices = new ArrayList[graphCount];
			Lattice[] lattices = new Lattice[graphCount];

			for (int i = 0; i < graphCount; i++)
			{
				GraphSubset graphSubset = (GraphSubset)connectedGraphs.get(i);
				
				vertexCount[i] = graphSubset.getSize(GraphElementType.VERTEX);
				lattices[i] = new Lattice(vertexCount[i]);

				centerVertices[i] = getVertexCollection(graphSubset);
				
				// Only one placement runs per component; any other distribution value only prints
				// a message.
				if (distribution == FLD_DUMMY)
				{
					processDummy(graph, (ArrayList)centerVertices[i], lattices[i]);
				}
				else if (distribution == FLD_TREE)
				{
					processTree(graph, (ArrayList)centerVertices[i], lattices[i]);
				}
				else if (distribution == FLD_BALANCED)
				{
					processBalanced(graph, (ArrayList)centerVertices[i], lattices[i]);
				}
				else
				{
					java.lang.System.err.println("ERRRRRRoRRRR!");
				}
			}

			// Each pass covers all components before the next pass starts. Edge infos read every
			// vertex position, lane allocation reads the edge infos, and sizing reads the added
			// rows and columns.
			for (int i = 0; i < graphCount; i++)
			{
				createEdgesInfo((GraphSubset)connectedGraphs.get(i));
			}

			for (int i = 0; i < graphCount; i++)
			{
				createEdgesInfo(graph, (ArrayList)centerVertices[i], lattices[i]);
			}

			for (int i = 0; i < graphCount; i++)
			{
				increaseLatticeElementSizes((ArrayList)centerVertices[i], lattices[i]);
			}

			// Packing needs every lattice's final width and height, so it waits until all element
			// sizes are set.
			calculatePacked(lattices);

			for (int i = 0; i < graphCount; i++)
			{
				createGraphGeometry((GraphSubset)connectedGraphs.get(i), (ArrayList)centerVertices[i], lattices[i], i);
			}
		}

		private void calculatePacked(Lattice[] lattices)
		{
			Dimension[] latticesDimensions = new Dimension[lattices.Length];
			
			for (int i = 0; i < lattices.Length; i++)
			{
				latticesDimensions[i] = new Dimension(lattices[i].getWidth(), lattices[i].getHeight());
			}
			
			// The returned offsets are indexed like lattices, and createGraphGeometry picks one by
			// component index.
			latticeOffsets = BoxInfo.packBoxes(latticesDimensions, 30, visibleAreaProportion);
		}

		private void createGraphGeometry(GraphSubset connectedGraph,
										 ArrayList vertices, 
										 Lattice lattice,
										 int graphIndex)
		{
			// Passing the packed offsets positions rows from the component's y offset and columns
			// from its x offset.
			lattice.setPositionsToElements(true, latticeOffsets[graphIndex].y);
			lattice.setPositionsToElements(false, latticeOffsets[graphIndex].x);

			for (int i = 0; i < vertices.size(); i++)
			{
				Vertex vertex = (Vertex)vertices.get(i);
				
				OrthogonalVertexInfo info = getVertexInfo(vertex);

				// A widened vertex spans the elements from its own number minus the added count up
				// to its own number, so the subtraction picks the first element of that band.
				Lattice.Element row = lattice.getElement(info.getRow().getNo() - info.getAddedRows(), true);
				Lattice.Element colomn = lattice.getElement(info.getColomn().getNo() - info.getAddedColomns(), false);

				// The vertex is shifted back by a tenth of its size; for example, width 100 at
				// column position 200 gives x = 190.
				vertex.setX(colomn.getPosition() - Utilities.floatToInt(vertex.getWidth() * 0.1f));
				vertex.setY(row.getPosition() - Utilities.floatToInt(vertex.getHeight() * 0.1f));
			}

			Iterator edges = connectedGraph.get(GraphElementType.SIMPLE_EDGE);
			while (edges.hasNext())
			{
				Edge edge = (Edge)edges.next();
				// By this point fixEdgeArrays has fixed every bend, so each edge is drawn from its
				// final OrthogonalEdgeInfo.
				getEdgeInfo(edge).createBodyWithOneBend(edge);
			}
		}

		private void increaseLatticeElementSizes(ArrayList vertices, Lattice lattice)
		{
			// calculate sizes of all lattice elements
			for (int i = 0; i < vertices.size(); i++)
			{
				Vertex vertex = (Vertex)vertices.get(i);
				OrthogonalVertexInfo info = getVertexInfo(vertex);

				// Height and width are scaled by 0.8 and split evenly over the vertex's band; for
				// example, height 50 with one added row gives 50 * 0.8 / 2 = 20 for both rows.
				float relativeElementSize = 0.8f;
				int rowSize = Utilities.floatToInt(vertex.getHeight() * relativeElementSize / (1 + info.getAddedRows()));
				int colSize = Utilities.floatToInt(vertex.getWidth() * relativeElementSize / (1 + info.getAddedColomns()));

				int rowNo = info.getRow().getNo();
				int colNo = info.getColomn().getNo();

				// setSize is called by every vertex that shares an element, so Lattice.Element
				// decides how those values combine.
				for (int j = 0; j <= info.getAddedRows(); j++)
				{
					Lattice.Element row = lattice.getElement(rowNo - j, true);
					row.setSize(rowSize);
				}

				for (int j = 0; j <= info.getAddedColomns(); j++)
				{
					Lattice.Element col = lattice.getElement(colNo - j, false);
					col.setSize(colSize);
				}

				// The last elements are given at least 30, even when the split size is smaller.
				info.increaseLastElementSizes(Math.max(30, rowSize), Math.max(30, colSize));
			}
		}

		/// <summary>
		/// Groups each vertex's edges by side, derives how many extra rows and columns the vertex
		/// needs, and then inserts those elements and puts each edge's bend on its own lane.
		/// </summary>
		private void createEdgesInfo(Graph graph, ArrayList vertices, Lattice lattice)
		{
			int vertexCount = vertices.size();

			for (int indexVertex = 0; indexVertex < vertexCount; indexVertex++)
			{
				Vertex vertex = (Vertex)vertices.get(indexVertex);
				
				OrthogonalVertexInfo info = getVertexInfo(vertex);
			
				int rowNo = info.getRow().getNo();
				int colNo = info.getColomn().getNo();
			
				ArrayList up = null;
				ArrayList down = null;
				ArrayList left = null;
				ArrayList right = null;
		
				//incoming edges
				ArrayList edges = graph.getIncomingSimpleEdges(vertex.getId());
				for (int indexEdge = 0; indexEdge < edges.size(); indexEdge++)
				{
					Edge edge = (Edge)edges.get(indexEdge);
					
					OrthogonalEdgeInfo edgeInfo = getEdgeInfo(edge);
					// An incoming edge's bend row is this vertex's own row, so only its column,
					// which is the start vertex's column, tells which side it arrives from.
					if (edgeInfo.getColomn().getNo() < colNo)
					{
						left = addEdgeToArray(left, edge);
					}
					else
					{
						right = addEdgeToArray(right, edge);
					}
				}
				
				//outgoing edges
				edges = graph.getOutgoingSimpleEdges(vertex.getId());
				for (int indexEdge = 0; indexEdge < edges.size(); indexEdge++)
				{
					Edge edge = (Edge)edges.get(indexEdge);
					
					OrthogonalEdgeInfo edgeInfo = getEdgeInfo(edge);
					// An outgoing edge's bend column is this vertex's own column, so its row,
					// which is the end vertex's row, decides the side.
					if (edgeInfo.getRow().getNo() < rowNo)
					{
						up = addEdgeToArray(up, edge);
					}
					else
					{
						down = addEdgeToArray(down, edge);
					}
				}
				
				// fixEdgeArrays later treats the GO_UP and GO_DOWN groups as row lanes and the
				// GO_RIGHT and GO_LEFT groups as column lanes.
				info.setIncidence(
					getIncidenceArray(left), OrthogonalVertexInfo.GO_UP);
				info.setIncidence(
					getIncidenceArray(right), OrthogonalVertexInfo.GO_DOWN);
				info.setIncidence(
					getIncidenceArray(up), OrthogonalVertexInfo.GO_RIGHT);
				info.setIncidence(
					getIncidenceArray(down), OrthogonalVertexInfo.GO_LEFT);
				
				// One element is needed per edge in the larger group, minus the one the vertex
				// already has; for example, three edges and one edge give 2 added rows, and no
				// edges give 0.
				info.setAddedRows(
					Math.max(
						Math.max(info.getIncidencesSize(OrthogonalVertexInfo.GO_UP), 
						         info.getIncidencesSize(OrthogonalVertexInfo.GO_DOWN)), 
						1) - 1);
				info.setAddedColomns(
					Math.max(
						Math.max(info.getIncidencesSize(OrthogonalVertexInfo.GO_RIGHT), 
						         info.getIncidencesSize(OrthogonalVertexInfo.GO_LEFT)), 
						1) - 1);
			}

			// Elements are inserted only in this second loop, after every vertex's counts are
			// known. Each vertex's lanes are assigned right after its own insertion.
			for (int i = 0; i < vertexCount; i++)
			{
				Vertex vertex = (Vertex)vertices.get(i);
				OrthogonalVertexInfo info = getVertexInfo(vertex);

				// The added elements go before the vertex's own row and column, which is why later
				// code reaches them as the vertex's number minus j.
				lattice.insertElementsBefore(info.getRow(), info.getAddedRows());
				lattice.insertElementsBefore(info.getColomn(), info.getAddedColomns());

				fixEdgeArrays(OrthogonalVertexInfo.GO_UP, vertex, info, true, lattice);
				fixEdgeArrays(OrthogonalVertexInfo.GO_DOWN, vertex, info, true, lattice);
				fixEdgeArrays(OrthogonalVertexInfo.GO_RIGHT, vertex, info, false, lattice);
				fixEdgeArrays(OrthogonalVertexInfo.GO_LEFT, vertex, info, false, lattice);
			}
		}

		/// <summary>
		/// Creates the list only on first use, so directions without edges stay null;
		/// processBalanced also uses this method to collect vertices.
		/// </summary>
		private ArrayList addEdgeToArray(ArrayList array, object edge)
		{
			if (array == null)
			{
				array = new ArrayList();
			}

			array.add(edge);

			return array;
		}

		private ArrayList getIncidenceArray(ArrayList array)
		{
			// Every missing group maps to the same static list, so adding to it would show up for
			// each vertex that shares it.
			return (array != null) ? array : emptyList;
		}

		/// <summary>
		/// Gives each edge in one incidence group its own lane, starting at the vertex's element
		/// and moving to lower numbers.
		/// </summary>
		private void fixEdgeArrays(sbyte directionIncidence,
								   Vertex vertex, 
						 		   OrthogonalVertexInfo vertexInfo, 
						 		   bool vertical,
						 		   Lattice lattice)
		{
			//true = row, false = col

			bool rowCol = true;
			
			ArrayList edges = vertexInfo.getIncidences(directionIncidence);

			// An empty group needs no lanes and returns before anything changes.
			if ((edges == null) || (edges.size() == 0))
			{
				return;
			}

			int vertexPosition = vertexInfo.getLatticeElement(vertical).getNo();
			
			ArrayList fromTopLeft = new ArrayList(); // egdes from top (rows) left (columns)
			ArrayList fromBottomRight = new ArrayList(); // edges from bottom (rows) right (columns)

			for (int i = 0; i < edges.size(); i++)
			{
				Edge edge = (Edge)edges.get(i);
				// Edges are split by the neighbour's element on the same axis: a lower number goes
				// to fromTopLeft, and an equal or higher number goes to fromBottomRight.
				OrthogonalVertexInfo neighbourInfo = getVertexInfo(edge.getAnotherEndPoint(vertex.getId()).getId());
				Lattice.Element position = neighbourInfo.getLatticeElement(vertical);

				if (position.getNo() < vertexPosition)
				{
					fromTopLeft.add(edge);
				}
				else
				{
					fromBottomRight.add(edge);
				}
			}

			// sort top (left) edges
			bool find = vertical ^ rowCol;
			
			int[] valuesTopLeft = new int[fromTopLeft.size()];
			for (int i = 0; i < fromTopLeft.size(); i++)
			{
				OrthogonalEdgeInfo info = getEdgeInfo((Edge)fromTopLeft.get(i));
				valuesTopLeft[i] = info.getLatticeElement(find).getNo();
			}

			// The two halves are sorted with opposite flags, and which half gets which flag flips
			// between GO_UP/GO_RIGHT and GO_DOWN/GO_LEFT.
			if (directionIncidence == OrthogonalVertexInfo.GO_UP || 
				directionIncidence == OrthogonalVertexInfo.GO_RIGHT)
			{
				fromTopLeft = SortCenter.sort(fromTopLeft, valuesTopLeft, true);
			}
			else
			{
				fromTopLeft = SortCenter.sort(fromTopLeft, valuesTopLeft, false);
			}

			// sort bottom (right) edges
			int[] valuesBottomRight = new int[fromBottomRight.size()];
			for (int i = 0; i < fromBottomRight.size(); i++)
			{
				OrthogonalEdgeInfo info = getEdgeInfo((Edge)fromBottomRight.get(i));
				valuesBottomRight[i] = info.getLatticeElement(find).getNo();
			}

			if (directionIncidence == OrthogonalVertexInfo.GO_UP || 
				directionIncidence == OrthogonalVertexInfo.GO_RIGHT)
			{
				fromBottomRight = SortCenter.sort(fromBottomRight, valuesBottomRight, false);
			}
			else
			{
				fromBottomRight = SortCenter.sort(fromBottomRight, valuesBottomRight, true);
			}

			// set sorted edges to the vertex
			edges = fromBottomRight;
			
			ListUtil.addAll(edges, fromTopLeft);
			
			// Edge i goes to element vertexPosition - i; for example, row 5 with three edges gives
			// rows 5, 4 and 3. A group never holds more than the added count plus one, so every
			// lane stays inside the band.
			for (int i = 0; i < edges.size(); i++)
			{
				OrthogonalEdgeInfo info = getEdgeInfo((Edge)edges.get(i));
				info.setLatticeElement(lattice.getElement(vertexPosition - i, vertical), vertical);
			}
		}

		/// <summary>
		/// The bend is placed at the end vertex's row and the start vertex's column, so the vertex
		/// infos of both ends must already exist.
		/// </summary>
		private void createEdgesInfo(GraphSubset connectedGraph)
		{
			Iterator edges = connectedGraph.get(GraphElementType.SIMPLE_EDGE);
			while (edges.hasNext())
			{
				Edge edge = (Edge)edges.next();
				
				OrthogonalVertexInfo startInfo = getVertexInfo(edge.getStart().getId());
				OrthogonalVertexInfo endInfo = getVertexInfo(edge.getEnd().getId());
				
				OrthogonalEdgeInfo info = new OrthogonalEdgeInfo(endInfo.getRow(), startInfo.getColomn());

				edgeInfos.put(edge.getId(), info);
			}
		}

		/// <summary>
		/// Places the highest-degree vertex at the middle row and column, then grows the rest
		/// outward from it through processTreeNeighbours.
		/// </summary>
		private void processTree(Graph graph, ArrayList vertices, Lattice lattice)
		{
			int count = vertices.size();

			bool[] rows = new bool[count];
			setArrayElements(rows, true);

			bool[] colomns = new bool[count];
			setArrayElements(colomns, true);

			bool[] visited = new bool[count];
			setArrayElements(visited, false);

			Vertex centerVertex = null;
			// The strict comparison below keeps the first vertex found among equal degrees.
			int maxDegree = int.MinValue;
			int maxDegreeVertexIndex = -1;

			for (int i = 0; i < count; i++)
			{
				Vertex vertex = (Vertex)vertices.get(i);
				GraphElementId vertexId = vertex.getId();
				int vertexDegree = graph.getVertexDegree(vertexId);

				if (maxDegree < vertexDegree)
				{
					maxDegree = vertexDegree;
					centerVertex = vertex;
					maxDegreeVertexIndex = i;
				}

				OrthogonalVertexInfo info = new OrthogonalVertexInfo();
				vertexInfos.put(vertexId, info);
			}

			OrthogonalVertexInfo centerInfo = getVertexInfo(centerVertex);

			// For example, five vertices give center (5 - 1) / 2 = 2.
			int center = (count - 1) / 2;
			centerInfo.setRow(lattice.getElement(center, true) );
			centerInfo.setColomn(lattice.getElement(center, false) );

			rows[center] = false;
			colomns[center] = false;
			
			visited[maxDegreeVertexIndex] = true;
			
			processTreeNeighbours(graph, vertices, visited, centerVertex, centerInfo, rows, colomns, lattice);
		}

		private void setArrayElements(bool[] array, bool value)
		{
			if (array == null)
			{
				return;
			}
			
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = value;
			}
		}

		/// <summary>
		/// All unvisited neighbours are placed and marked before any recursion, so every child of a
		/// vertex is placed before its grandchildren. Each child takes the free row and the free
		/// column nearest to its parent's.
		/// </summary>
		private void processTreeNeighbours(Graph graph, 
										   ArrayList vertices, 
										   bool[] visited, 
										   Vertex vertex, 
										   OrthogonalVertexInfo vertexInfo, 
										   bool[] rows,
										   bool[] colomns, 
										   Lattice lattice)
		{
			ArrayList connectedVertices = graph.getIncidentVertices(vertex.getId());
			int colNo = vertexInfo.getColomn().getNo();
			int rowNo = vertexInfo.getRow().getNo();

			ArrayList toProcess = new ArrayList();
			
			for (int i = 0; i < connectedVertices.size(); i++)
			{
				Vertex neighbour = (Vertex)connectedVertices.get(i);
				// visited is indexed by position in the component's vertex list, so each neighbour
				// is looked up there with indexOf.
				int neighbourIndex = vertices.indexOf(neighbour);

				if (visited[neighbourIndex] == true)
				{
					continue;
				}

				OrthogonalVertexInfo neighbourInfo = getVertexInfo(neighbour);
				
				int freeRow = setLatticeElement(rows, rowNo);
				int freeColomn = setLatticeElement(colomns, colNo);
				
				neighbourInfo.setRow(lattice.getElement(freeRow, true));
				neighbourInfo.setColomn(lattice.getElement(freeColomn, false));

				// Marking the row and the column as taken keeps each of them for one vertex only.
				rows[freeRow] = false;
				colomns[freeColomn] = false;
				
				visited[neighbourIndex] = true;
				
				toProcess.add(neighbour);
			}
			
			for (int i = 0; i < toProcess.size(); i++)
			{
				Vertex neighbour = (Vertex)toProcess.get(i);
				processTreeNeighbours(graph, 
									  vertices, 
									  visited,
									  neighbour, 
									  getVertexInfo(neighbour), 
									  rows,
									  colomns, 
									  lattice);
			}
		}

		/// <summary>
		/// Orders the vertices by in-degree to assign rows and by out-degree to assign columns,
		/// each through calculateRows.
		/// </summary>
		private void processDummy(Graph graph, ArrayList vertices, Lattice lattice)
		{
			int vertexCount = vertices.size();

			bool[] rows = new bool[vertexCount];
			bool[] colomns = new bool[vertexCount];

			setArrayElements(rows, true);
			setArrayElements(colomns, true);
			
			int[] inDegrees = new int[vertexCount];
			int[] outDegrees = new int[vertexCount];
			
			for (int i = 0; i < vertexCount; i++)
			{
				Vertex vertex = (Vertex)vertices.get(i);
				GraphElementId vertexId = vertex.getId();

				inDegrees[i] = graph.getVertexInDegree(vertexId);
				outDegrees[i] = graph.getVertexOutDegree(vertexId);

				OrthogonalVertexInfo info = new OrthogonalVertexInfo();
				vertexInfos.put(vertexId, info);
			}

			calculateRows(rows, 
						SortCenter.sort(vertices, inDegrees, true), 
						true, 
						lattice);

			calculateRows(colomns, 
						SortCenter.sort(vertices, outDegrees, true), 
						false, 
						lattice);
		}

		/// <summary>
		/// Rows come from predecessors earlier in the list and columns from successors later in the
		/// list, so each choice reads only positions already set.
		/// </summary>
		private void processBalanced(Graph graph, ArrayList vertices, Lattice lattice)
		{
			int vertexCount = vertices.size();
			
			bool[] rows = new bool[vertexCount];
			setArrayElements(rows, true);
			
			bool[] colomns = new bool[vertexCount];
			setArrayElements(colomns, true);

			ArrayList[] connectedCenterRows = new ArrayList[vertexCount];
			ArrayList[] connectedCenterColomns = new ArrayList[vertexCount];

			for (int i = 0; i < vertices.size(); i++)
			{
				Vertex vertex = (Vertex)vertices.get(i);
				GraphElementId vertexId = vertex.getId();

				vertexInfos.put(vertexId, new OrthogonalVertexInfo());

				ArrayList incomingEdges = graph.getIncomingSimpleEdges(vertexId);
				ArrayList outgoingEdges = graph.getOutgoingSimpleEdges(vertexId);

				for (int j = 0; j < incomingEdges.size(); j++)
				{
					Edge edge = (Edge)incomingEdges.get(j);
					Vertex from = (Vertex)edge.getStart();

					int vertexIndex = vertices.indexOf(from);

					// Only earlier start vertices count, because rows are assigned in list order
					// and theirs are already known.
					if (vertexIndex < i)
					{
						connectedCenterRows[i] = addEdgeToArray(connectedCenterRows[i], from);
					}
				}

				for (int j = 0; j < outgoingEdges.size(); j++)
				{
					Edge edge = (Edge)outgoingEdges.get(j);
					Vertex from = (Vertex)edge.getEnd();

					int vertexIndex = vertices.indexOf(from);

					// Only later end vertices count, because columns are assigned in reverse list
					// order.
					if (vertexIndex > i)
					{
						connectedCenterColomns[i] = addEdgeToArray(connectedCenterColomns[i], from);
					}
				}
			}
			
			for (int i = 0; i < vertices.size(); i++)
			{
				Vertex vertex = (Vertex)vertices.get(i);
				OrthogonalVertexInfo info = getVertexInfo(vertex);

				int row;
				
				if ((connectedCenterRows[i] != null) && (connectedCenterRows[i].size() != 0))
				{
					row = setLatticeElement(rows, getMeasure(connectedCenterRows[i], true));
				}
				else
				{
					// Without predecessors the search starts a third of the way in; for example,
					// seven vertices start at row 2, and the columns below start at (7 - 1) * 2 /
					// 3 = 4.
					row = setLatticeElement(rows, (vertexCount - 1) / 3);
				}
				info.setRow(lattice.getElement(row, true));
				
				rows[row] = false;
			}

			for (int i = vertices.size() - 1; i > -1; i--)
			{
				Vertex vertex = (Vertex)vertices.get(i);
				OrthogonalVertexInfo info = getVertexInfo(vertex);

				int colomn;
				
				if ((connectedCenterColomns[i] != null) && (connectedCenterColomns[i].size() != 0))
				{
					colomn = setLatticeElement(colomns, getMeasure(connectedCenterColomns[i], false));
				}
				else
				{
					colomn = setLatticeElement(colomns, (vertexCount - 1) * 2 / 3);
				}
				info.setColomn(lattice.getElement(colomn, false));
				
				colomns[colomn] = false;
			}
		}

		/// <summary>
		/// Integer average of lattice numbers on one axis; for example, rows 1 and 4 give 5 / 2 =
		/// 2. Callers pass only non-empty lists.
		/// </summary>
		private int getMeasure(ArrayList vertices, bool row)
		{
			int sum = 0;

			for (int i = 0; i < vertices.size(); i++)
			{
				OrthogonalVertexInfo info = getVertexInfo((Vertex)vertices.get(i));
				sum += info.getLatticeElement(row).getNo();
			}

			return (sum / vertices.size());
		}

		/// <summary>
		/// Assigns from the last vertex to the first, each taking the free slot nearest size / 2.
		/// With four vertices the last gets 2, then 3 and 1, and the first gets 0.
		/// </summary>
		private void calculateRows(bool[] free, ArrayList vertices, bool row, Lattice lattice)
		{
			int center = vertices.size() / 2;
			
			for (int i = vertices.size() - 1; i > -1; i--)
			{
				Vertex vertex = (Vertex)vertices.get(i);
				
				int position = setLatticeElement(free, center);
				OrthogonalVertexInfo info = getVertexInfo(vertex);
				info.setLatticeElement(lattice.getElement(position, row), row);
				
				free[position] = false;
			}
		}

		/// <summary>
		/// Checks index, then index + 1 before index - 1, then index + 2 before index - 2, and so
		/// on, and returns -1 if nothing is free. For example, free = [true, false, false, true]
		/// with index 1 gives 0.
		/// </summary>
		private int setLatticeElement(bool[] free, int index)
		{
			int count = free.Length;
			bool upper = true;
			bool lower = true;
			
			for (int i = 0; i < count; i++)
			{
				int latticeElementIndex1 = index + i;
				int latticeElementIndex2 = index - i;
				
				// Once a side runs off the array it stays off, because the distance only grows.
				if (latticeElementIndex1 >= count)
				{
					upper = false;
				}

				if (latticeElementIndex2 < 0)
				{
					lower = false;
				}

				if (upper == true && (free[latticeElementIndex1] == true))
				{
					return latticeElementIndex1;
				}

				if (lower == true && (free[latticeElementIndex2] == true))
				{
					return latticeElementIndex2;
				}
			}

			return -1;
		}


		private OrthogonalVertexInfo getVertexInfo(Vertex vertex)
		{
			return (OrthogonalVertexInfo) vertexInfos.get(vertex.getId());
		}

		private OrthogonalVertexInfo getVertexInfo(GraphElementId vertexId)
		{
			return (OrthogonalVertexInfo) vertexInfos.get(vertexId);
		}

		private OrthogonalEdgeInfo getEdgeInfo(Edge edge)
		{
			return (OrthogonalEdgeInfo) edgeInfos.get(edge.getId());
		}

		/// <summary>
		/// The order of this list fixes the indices that the placement methods use for their rows,
		/// columns and visited arrays.
		/// </summary>
		private ArrayList getVertexCollection(GraphSubset subset)
		{
			ArrayList result = new ArrayList(subset.getSize(GraphElementType.VERTEX));
			
			Iterator iterator = subset.get(GraphElementType.VERTEX);
			while (iterator.hasNext() == true)
			{
				result.add(iterator.next());
			}
			
			return result;
		}

		/// <summary>
		/// Its add and addAll overloads leave the list unchanged and return false.
		/// </summary>
		public class ReadOnlyEmptyList : ArrayList
		{
			public override void add(int index, object element) { }

			public override bool add(object o) { return false; }

			public override bool addAll(Collection c) { return false; }

			public override bool addAll(int index, Collection c) { return false; }
		}
		
		/// <summary>
		/// Builds a text dump of both info maps, with one "id : info" line per entry.
		/// </summary>
		private string toStr()
		{
			StringBuffer buffer = new StringBuffer("\n\t vert infos:");
			
			toStr(vertexInfos, buffer);
			
			buffer.append("\n\t edge infos:");
			
			toStr(edgeInfos, buffer);

			return buffer.ToString();
		}

		private void toStr(HashMap map, StringBuffer buffer)
		{
			Iterator iteratior = map.keySet().iterator();
			while(iteratior.hasNext() == true)
			{
				GraphElementId id = (GraphElementId) iteratior.next();
				buffer.append("\n\t");
				buffer.append(id);
				buffer.append(" : ");
				buffer.append(map.get(id));
			}
			buffer.append("\n");
		}
	}
}
