/*
 * Lays out a graph, or a subset of it, in horizontal layers and returns the result through the
 * response. A layout call reads the options, copies the graph into an SGraph, and then runs fixed
 * stages in order: layer assignment, crossing reduction inside each layer, x and y placement, edge
 * rerouting around vertices, and, outside print mode, packing of the connected components. The
 * stages share state through the internalGraph fields (layer numbers, relative positions, weights,
 * forces and coordinates), so each stage depends on what the earlier ones stored. In print mode
 * the shift helpers move vertices and layers so that they do not sit in page margins.
 */
namespace com.tormera.modules.impl.nlayout.alg.sugiyama {
    
    
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/algorithm/Algorithm;")]
    public class SugiyamaAlgorithm : com.tormera.modules.nlayout.algorithm.Algorithm {
        
        /// <summary>
        /// The graph taken from the request on each layout call. It is only checked for emptiness
        /// and used as the source of the internal copy.
        /// </summary>
        private com.tormera.modules.nlayout.graph.Graph externalGraph;
        
        /// <summary>
        /// Working copy built fresh on every layout call. Every stage reads and writes layer
        /// numbers, positions and coordinates here, and scanToExternalGraph turns it into the graph
        /// returned in the response.
        /// </summary>
        private com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SGraph internalGraph;
        
        /// <summary>
        /// Chooses the weight function in calculateWeight: 1 selects barycenter, 2 selects median,
        /// and any other value selects the hybrid blend.
        /// </summary>
        private sbyte layerOrderingHeuristics;
        
        /// <summary>
        /// Share of the barycenter in hybridWeight; the median gets the rest, 1 - hybridProportion.
        /// </summary>
        private double hybridProportion;
        
        /// <summary>
        /// Minimum free gap between neighbours in a layer, used by freeSpaceBetween. An eighth of
        /// it is the side margin for rerouted edges, and half of it is the gap between packed
        /// components.
        /// </summary>
        private int minHorizontalDistance;
        
        /// <summary>
        /// Gap added above each layer's tallest top extent in assignYCoordinates. An eighth of it
        /// is the vertical margin for rerouted edges, and half of it is the gap between stacked
        /// components.
        /// </summary>
        private int minVerticalDistance;
        
        private bool useHierarchicalEdges;
        
        /// <summary>
        /// True when the request carries print options. It turns on the page and span shifts and
        /// turns off arrangeComponents.
        /// </summary>
        private bool printMode;
        
        /// <summary>
        /// Page dimensions. They are read only while printMode is true, and offsets are taken
        /// modulo these sizes.
        /// </summary>
        private java.awt.Dimension pageSize;
        
        /// <summary>
        /// Width and height of the margin band at each page edge. Coordinates whose page offset
        /// falls inside the band count as outside the printable field.
        /// </summary>
        private java.awt.Dimension fieldSize;
        
        /// <summary>
        /// Set from the diagram type. When true, every tree edge decides layer direction by its
        /// orientation, and not only hierarchical edges.
        /// </summary>
        private bool reverseLayering;
        
        /// <summary>
        /// Start point for placement: x is the left bound for the first component, and y is the
        /// running y before the first layer's top extent is added.
        /// </summary>
        private java.awt.Point layoutOrigin;
        
        /// <summary>
        /// Top-left corner where arrangeComponents begins packing components.
        /// </summary>
        private java.awt.Point componentsOrigin;
        
        /// <summary>
        /// Static, so a layout call overwrites it for every instance; readProperties fills it from
        /// the justification option.
        /// </summary>
        public static sbyte outVertexAlignment;
        
        public static bool outHierarchyDirection;
        
        /// <summary>
        /// Sets defaults only. Every option-dependent field is read again in doLayoutInternal
        /// before use, so these values last only until the first layout call.
        /// </summary>
        public SugiyamaAlgorithm() {
            externalGraph = null;
            internalGraph = null;
            useHierarchicalEdges = true;
            printMode = false;
            reverseLayering = false;
            initOrigins();
        }
        
        /// <summary>
        /// Both points pass through CoordinateManager.checkPosition before any placement uses them.
        /// </summary>
        private void initOrigins() {
            layoutOrigin = new java.awt.Point(20, -20);
            com.tormera.modules.impl.nlayout.alg.sugiyama.structure.CoordinateManager.checkPosition(layoutOrigin);
            componentsOrigin = new java.awt.Point(20, 20);
            com.tormera.modules.impl.nlayout.alg.sugiyama.structure.CoordinateManager.checkPosition(componentsOrigin);
        }
        
        /// <summary>
        /// Reads the options from the PropertyProvider, so the property manager must be set first,
        /// as doLayoutInternal does. The numeric values are unboxed straight away, so a missing
        /// numeric property makes the intValue or doubleValue call throw. useHierarchicalEdges is
        /// forced back to true on every call.
        /// </summary>
        private void readProperties() {
            layerOrderingHeuristics = Constants.findLayerOrderingHeuristicsCorrespondence(((string)(PropertyProvider.getPropertyValue("option.layout.sugiyama.layerOrderingHeuristics"))));
            hybridProportion = ((java.lang.Double)(PropertyProvider.getPropertyValue("option.layout.sugiyama.hybridProportionParameter"))).doubleValue();
            minHorizontalDistance = ((java.lang.Integer)(PropertyProvider.getPropertyValue("option.layout.sugiyama.minHorizontalDistance"))).intValue();
            minVerticalDistance = ((java.lang.Integer)(PropertyProvider.getPropertyValue("minVerticalDistance"))).intValue();
            useHierarchicalEdges = true;
            outVertexAlignment = Constants.findVertexAlignCorrespondence(((string)(PropertyProvider.getPropertyValue("option.justification"))));
            outHierarchyDirection = Constants.findHierarchDirectionCorrespondence(((string)(PropertyProvider.getPropertyValue("option.inheritance"))));
        }
        
        /// <summary>
        /// Print mode is on exactly when the request has print options. pageSize and fieldSize are
        /// refreshed only then, and otherwise keep older values that the shift helpers never read.
        /// A null diagram type means normal layering, and the type codes 21 and 2 switch on reverse
        /// layering.
        /// </summary>
        public virtual void scanRequestOptions(com.tormera.modules.nlayout.algorithm.ManagerRequest request) {
            com.tormera.modules.nlayout.@event.PrintOptions printOptions = request.getPrintOptions();
            printMode = (printOptions != null);
            if (printMode) {
                pageSize = printOptions.getPageSize();
                fieldSize = printOptions.getFieldSize();
            }
            com.tormera.modules.nlayout.uml.DiagramType diagramType = request.getDiagramType();
            if ((diagramType == null)) {
                reverseLayering = false;
            }
            else {
                reverseLayering = ((diagramType.getType() == 21) 
                            || (diagramType.getType() == 2));
            }
        }
        
        /// <summary>
        /// Lays out only the given subset, with the internal graph built from the subset and the
        /// external graph's id generator.
        /// </summary>
        public virtual bool doLayoutForGraphSubset(com.tormera.modules.nlayout.algorithm.ManagerRequest request, com.tormera.modules.nlayout.algorithm.ManagerResponse response, com.tormera.modules.nlayout.graph.GraphSubset graphSubset) {
            return doLayoutInternal(request, response, graphSubset);
        }
        
        /// <summary>
        /// Lays out the whole request graph by passing a null subset.
        /// </summary>
        public virtual bool doLayout(com.tormera.modules.nlayout.algorithm.ManagerRequest request, com.tormera.modules.nlayout.algorithm.ManagerResponse response) {
            return doLayoutInternal(request, response, ((com.tormera.modules.nlayout.graph.GraphSubset)(null)));
        }
        
        /// <summary>
        /// Shared entry for both public calls. It returns false without touching the response when
        /// the request or response is null or the graph is empty. Options are still read before the
        /// emptiness check, so the fields and the static outputs change even then.
        /// </summary>
        private bool doLayoutInternal(com.tormera.modules.nlayout.algorithm.ManagerRequest request, com.tormera.modules.nlayout.algorithm.ManagerResponse response, com.tormera.modules.nlayout.graph.GraphSubset graphSubset) {
            if (((request == null) 
                        || (response == null))) {
                return false;
            }
            // Must come before readProperties, which reads through the PropertyProvider.
            PropertyProvider.setPropertyManager(request.getPropertyManager());
            readProperties();
            scanRequestOptions(request);
            externalGraph = request.getGraph();
            if (((externalGraph == null) 
                        || externalGraph.isEmpty())) {
                return false;
            }
            if ((graphSubset != null)) {
                internalGraph = new com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SGraph(graphSubset, externalGraph.getIdGenerator());
            }
            else {
                internalGraph = new com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SGraph(externalGraph);
            }
            // Order matters: ordering needs layer numbers, placement needs the relative positions,
            // and routing needs final coordinates. Packing then moves whole components.
            assignLayers();
            orderLayers();
            assignXCoordinates();
            routeEdgesAroundVertices();
            // In print mode components keep their placed positions, so the page shifts applied
            // during placement stay valid.
            if ((printMode == false)) {
                arrangeComponents();
            }
            response.setGraph(internalGraph.scanToExternalGraph());
            // Tells the caller that positions and edge shapes changed but vertex sizes did not.
            response.setVertexPositionsChanged(true);
            response.setVertexSizesChanged(false);
            response.setEdgeStructuresChanged(true);
            return true;
        }
        
        /// <summary>
        /// Gives each connected component's root the minimum layer number, then walks the layering
        /// forest from that root so that every tree child lands one layer above or below its
        /// parent. After the components are compressed, every edge whose ends are not in adjacent
        /// layers is collected, including edges whose ends share a layer (difference 0), and handed
        /// to restructureEdges.
        /// </summary>
        private void assignLayers() {
            com.tormera.modules.nlayout.graph.Forest forest = internalGraph.getLayeringForest(reverseLayering);
            java.util.Iterator roots = internalGraph.getCCRootsIterator();
            com.tormera.modules.nlayout.identification.GraphElementId rootId;
            while (roots.hasNext()) {
                rootId = ((com.tormera.modules.nlayout.graph.Vertex)(roots.next())).getId();
                internalGraph.setLayerNoToVertex(rootId, internalGraph.getMinLayerNo());
                assignLayersRecursive(forest.getTree(rootId), rootId);
            }
            internalGraph.compressComponents();
            java.util.ArrayList longEdges = new java.util.ArrayList();
            java.util.Iterator edges = internalGraph.getEdges();
            while (edges.hasNext()) {
                com.tormera.modules.nlayout.graph.SimpleEdge edge = ((com.tormera.modules.nlayout.graph.SimpleEdge)(edges.next()));
                com.tormera.modules.nlayout.identification.GraphElementId startId = edge.getStartVertex().getId();
                com.tormera.modules.nlayout.identification.GraphElementId endId = edge.getEndVertex().getId();
                int startLayer = internalGraph.getVertexLayerNo(startId);
                int endLayer = internalGraph.getVertexLayerNo(endId);
                // Catches both long edges (difference 2 or more) and edges inside one layer
                // (difference 0).
                if ((System.Math.Abs((startLayer - endLayer)) != 1)) {
                    longEdges.add(edge);
                }
            }
            internalGraph.restructureEdges(longEdges);
        }
        
        /// <summary>
        /// Gives each child of parentId a layer one away from the parent's layer, chosen by the
        /// bind edge, and then recurses into the child. Layers can end up below the root's layer,
        /// because a child may get parentLayer - 1.
        /// </summary>
        private void assignLayersRecursive(com.tormera.modules.nlayout.graph.Tree tree, com.tormera.modules.nlayout.identification.GraphElementId parentId) {
            if (tree.isLeaf(parentId)) {
                return;
            }
            int parentLayer = internalGraph.getVertexLayerNo(parentId);
            java.util.Iterator children = tree.getChildrenIds(parentId);
            while (children.hasNext()) {
                com.tormera.modules.nlayout.identification.GraphElementId childId = ((com.tormera.modules.nlayout.identification.GraphElementId)(children.next()));
                com.tormera.modules.nlayout.graph.SimpleEdge edge = ((com.tormera.modules.nlayout.graph.SimpleEdge)(tree.getBindEdge(childId)));
                int layer = parentLayer;
                // Without reverse layering, a hierarchical edge that starts at the parent puts the
                // child one layer up (startsWith true, compared with false, gives -1), and one
                // that ends at the parent puts the child one layer down. Non-hierarchical edges
                // always go down. With reverse layering every edge counts: an edge starting at the
                // parent gives +1, any other gives -1.
                if (((useHierarchicalEdges 
                            && edge.isHierarchical()) 
                            || reverseLayering)) {
                    if ((edge.startsWith(parentId) == reverseLayering)) {
                        layer = (layer + 1);
                    }
                    else {
                        layer = (layer - 1);
                    }
                }
                else {
                    layer = (layer + 1);
                }
                internalGraph.setLayerNoToVertex(childId, layer);
                assignLayersRecursive(tree, childId);
            }
        }
        
        /// <summary>
        /// Reduces crossings one component at a time, largest first as sorted by
        /// getConnectedComponentsSortedByCardinality. Each round sweeps the layers downward using
        /// predecessor weights and then upward using successor weights, reordering each layer.
        /// Rounds repeat until the crossing count stops changing or reaches zero. layerOffsets
        /// gives the first relative position for each layer number, so the position ranges of
        /// different components do not overlap.
        /// </summary>
        private void orderLayers() {
            java.util.TreeMap layerOffsets = new java.util.TreeMap();
            int layerNo;
            for (layerNo = internalGraph.getMinLayerNo(); (layerNo <= internalGraph.getMaxLayerNo()); layerNo = (layerNo + 1)) {
                // Every layer starts numbering at position 1 for the first component.
                layerOffsets.put(new java.lang.Integer(layerNo), new java.lang.Integer(1));
            }
            java.util.ArrayList components = internalGraph.getConnectedComponentsSortedByCardinality();
            for (int componentIndex = 0; (componentIndex < components.size()); componentIndex = (componentIndex + 1)) {
                com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SGraphSubset component = ((com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SGraphSubset)(components.get(componentIndex)));
                java.util.TreeMap layers = internalGraph.getLayeredVertexCollectionForCC(component.getId());
                java.util.Iterator keys = layers.keySet().iterator();
                int[] layerNumbers = new int[layers.size()];
                int index;
                for (index = 0; (index < layerNumbers.Length); index = (index + 1)) {
                    layerNumbers[index] = ((java.lang.Integer)(keys.next())).intValue();
                }
                // Starting at 1 against int.MinValue makes the loop run at least one full
                // down-and-up round.
                int crossings = 1;
                int previousCrossings = int.MinValue;
                while (((crossings != previousCrossings) 
                            && (crossings != 0))) {
                    for (int down = 0; (down < layerNumbers.Length); down = (down + 1)) {
                        int currentLayer = layerNumbers[down];
                        java.lang.Integer layerKey = new java.lang.Integer(currentLayer);
                        java.util.ArrayList layerVertices = ((java.util.ArrayList)(layers.get(layerKey)));
                        for (int vertexIndex = 0; (vertexIndex < layerVertices.size()); vertexIndex = (vertexIndex + 1)) {
                            com.tormera.modules.nlayout.graph.Vertex vertex = ((com.tormera.modules.nlayout.graph.Vertex)(layerVertices.get(vertexIndex)));
                            com.tormera.modules.nlayout.identification.GraphElementId vertexId = vertex.getId();
                            // Downward sweep: a vertex is weighted by the positions of its
                            // predecessors, which are already ordered.
                            internalGraph.setVertexWeight(vertexId, calculateWeight(vertexId, true, currentLayer));
                        }
                        reorderLayer(layerVertices, layerOffsets);
                    }
                    for (int up = (layerNumbers.Length - 1); (up > -1); up = (up + -1)) {
                        int currentLayer = layerNumbers[up];
                        java.lang.Integer layerKey = new java.lang.Integer(currentLayer);
                        java.util.ArrayList layerVertices = ((java.util.ArrayList)(layers.get(layerKey)));
                        for (int vertexIndex = 0; (vertexIndex < layerVertices.size()); vertexIndex = (vertexIndex + 1)) {
                            com.tormera.modules.nlayout.graph.Vertex vertex = ((com.tormera.modules.nlayout.graph.Vertex)(layerVertices.get(vertexIndex)));
                            com.tormera.modules.nlayout.identification.GraphElementId vertexId = vertex.getId();
                            // Upward sweep: weights come from successors instead.
                            internalGraph.setVertexWeight(vertexId, calculateWeight(vertexId, false, currentLayer));
                        }
                        reorderLayer(layerVertices, layerOffsets);
                    }
                    previousCrossings = crossings;
                    crossings = internalGraph.calculateEdgeCrossings(component.getId());
                }
                // Computes the first position free in every layer after this component. Example:
                // with offsets of 1 and layer sizes 3 and 2, maxOffset = max(1, 1+3, 1+2) = 4, so
                // the next component starts at 4 in every layer, while this one used 1 to 3.
                int maxOffset = 1;
                for (int numberIndex = 0; (numberIndex < layerNumbers.Length); numberIndex = (numberIndex + 1)) {
                    int currentLayer = layerNumbers[numberIndex];
                    java.lang.Integer layerKey = new java.lang.Integer(currentLayer);
                    java.util.ArrayList layerVertices = ((java.util.ArrayList)(layers.get(layerKey)));
                    maxOffset = System.Math.Max(maxOffset, (((java.lang.Integer)(layerOffsets.get(layerKey))).intValue() + layerVertices.size()));
                }
                for (int layer = internalGraph.getMinLayerNo(); (layer <= internalGraph.getMaxLayerNo()); layer = (layer + 1)) {
                    layerOffsets.put(new java.lang.Integer(layer), new java.lang.Integer(maxOffset));
                }
            }
        }
        
        /// <summary>
        /// Sends the weight computation to the heuristic chosen by layerOrderingHeuristics; any
        /// value other than 1 or 2 falls through to the hybrid.
        /// </summary>
        private float calculateWeight(com.tormera.modules.nlayout.identification.GraphElementId vertexId, bool usePredecessors, int layerNo) {
            if ((layerOrderingHeuristics == 1)) {
                return barycenterWeight(vertexId, usePredecessors, layerNo);
            }
            if ((layerOrderingHeuristics == 2)) {
                return medianWeight(vertexId, usePredecessors, layerNo);
            }
            return hybridWeight(vertexId, usePredecessors, layerNo);
        }
        
        /// <summary>
        /// Mean relative position of the neighbours in the sweep direction. Example: neighbours at
        /// positions 2 and 5 give 3.5. A vertex with no such neighbours gets 1.
        /// </summary>
        private float barycenterWeight(com.tormera.modules.nlayout.identification.GraphElementId vertexId, bool usePredecessors, int layerNo) {
            java.util.ArrayList neighbours;
            float sum = 0f;
            if (usePredecessors) {
                neighbours = internalGraph.getLayeredPredecessors(vertexId, layerNo);
            }
            else {
                neighbours = internalGraph.getLayeredSuccessors(vertexId, layerNo);
            }
            int count = neighbours.size();
            if ((count == 0)) {
                return 1f;
            }
            for (int index = 0; (index < count); index = (index + 1)) {
                sum = (sum + internalGraph.getVertexRelativePosition(((com.tormera.modules.nlayout.graph.Vertex)(neighbours.get(index))).getId()));
            }
            return (sum / count);
        }
        
        /// <summary>
        /// Sorts the neighbours by relative position and takes a middle entry as the weight. A
        /// vertex with no neighbours gets 0, unlike the 1 that barycenterWeight returns.
        /// </summary>
        private float medianWeight(com.tormera.modules.nlayout.identification.GraphElementId vertexId, bool usePredecessors, int layerNo) {
            java.util.ArrayList neighbours;
            if (usePredecessors) {
                neighbours = internalGraph.getLayeredPredecessors(vertexId, layerNo);
            }
            else {
                neighbours = internalGraph.getLayeredSuccessors(vertexId, layerNo);
            }
            neighbours = internalGraph.sortVerticesAccordingToRelativePosition(neighbours);
            int count = neighbours.size();
            if ((count == 0)) {
                return 0f;
            }
            if ((((count % 2) == 0) 
                        || (count == 1))) {
                return internalGraph.getVertexRelativePosition(((com.tormera.modules.nlayout.graph.Vertex)(neighbours.get(((count - 1) / 2)))).getId());
            }
            return ((internalGraph.getVertexRelativePosition(((com.tormera.modules.nlayout.graph.Vertex)(neighbours.get(((count - 1) / 2)))).getId()) 
                        + internalGraph.getVertexRelativePosition(((com.tormera.modules.nlayout.graph.Vertex)(neighbours.get((((count - 1) / 2) - 1)))).getId())) 
                        / 2f);
        }
        
        /// <summary>
        /// Linear blend of both weights. Example: proportion 0.25, barycenter 3.5 and median 2 give
        /// 0.875 + 1.5 = 2.375.
        /// </summary>
        private float hybridWeight(com.tormera.modules.nlayout.identification.GraphElementId vertexId, bool usePredecessors, int layerNo) {
            float barycenter = barycenterWeight(vertexId, usePredecessors, layerNo);
            float median = medianWeight(vertexId, usePredecessors, layerNo);
            return ((float)(((hybridProportion * barycenter) 
                        + ((1d - hybridProportion) * median))));
        }
        
        /// <summary>
        /// Orders the layer by the weights already stored on the vertices, using insertion sort,
        /// and writes consecutive relative positions starting at the layer's offset. The list
        /// itself keeps its order; only the stored positions change. Ties keep their input order,
        /// because a vertex is inserted only before a strictly larger weight. Example: offset 4 and
        /// weights A=2, B=1, C=2 give B=4, A=5, C=6.
        /// </summary>
        private void reorderLayer(java.util.ArrayList vertices, java.util.TreeMap layerOffsets) {
            if ((vertices.size() == 0)) {
                return;
            }
            // All vertices in the list share one layer, so the first vertex supplies the layer
            // number for the offset lookup.
            int layerNo = internalGraph.getVertexLayerNo(((com.tormera.modules.nlayout.graph.Vertex)(vertices.get(0))).getId());
            java.util.ArrayList sorted = new java.util.ArrayList();
            for (int index = 0; (index < vertices.size()); index = (index + 1)) {
                com.tormera.modules.nlayout.identification.GraphElementId vertexId = ((com.tormera.modules.nlayout.graph.Vertex)(vertices.get(index))).getId();
                float weight = internalGraph.getVertexWeight(vertexId);
                int position;
                for (position = 0; (position < sorted.size()); position = (position + 1)) {
                    com.tormera.modules.nlayout.identification.GraphElementId sortedId = ((com.tormera.modules.nlayout.identification.GraphElementId)(sorted.get(position)));
                    float sortedWeight = internalGraph.getVertexWeight(sortedId);
                    if ((weight < sortedWeight)) {
                        sorted.add(position, vertexId);
                        break;
                    }
                }
                if ((position == sorted.size())) {
                    sorted.add(vertexId);
                }
            }
            int offset = ((java.lang.Integer)(layerOffsets.get(new java.lang.Integer(layerNo)))).intValue();
            for (int index = 0; (index < sorted.size()); index = (index + 1)) {
                com.tormera.modules.nlayout.identification.GraphElementId sortedId = ((com.tormera.modules.nlayout.identification.GraphElementId)(sorted.get(index)));
                internalGraph.setVertexRelativePosition(sortedId, (index + offset));
            }
        }
        
        /// <summary>
        /// Places the components one after another from left to right. The one origin copy is
        /// passed to every component, and each placement advances origin.x past that component's
        /// right edge.
        /// </summary>
        private void assignXCoordinates() {
            java.util.ArrayList components = internalGraph.getConnectedComponentsSortedByCardinality();
            java.awt.Point origin = new java.awt.Point(layoutOrigin);
            for (int index = 0; (index < components.size()); index = (index + 1)) {
                com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SGraphSubset component = ((com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SGraphSubset)(components.get(index)));
                assignXCoordinatesForComponent(component, origin);
            }
        }
        
        /// <summary>
        /// Starts from an even spread, then repeatedly runs a downward sweep that pulls each vertex
        /// toward its predecessors and an upward sweep that pulls it toward its successors. Rounds
        /// stop when the total force equals the previous round's total. Y coordinates are assigned
        /// next, and finally origin.x is moved right of the component's widest layer for the next
        /// component.
        /// </summary>
        private void assignXCoordinatesForComponent(com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SGraphSubset component, java.awt.Point origin) {
            java.util.TreeMap layers = internalGraph.getLayeredVertexCollectionForCC(component.getId());
            int firstLayer = ((java.lang.Integer)(layers.firstKey())).intValue();
            int lastLayer = ((java.lang.Integer)(layers.lastKey())).intValue();
            // Different negative seeds make the first comparison fail, so at least one round
            // always runs.
            float totalForce = -1f;
            float previousForce = -2f;
            int startX = origin.x;
            placeInitialXCoordinates(component.getId(), startX);
            while ((totalForce != previousForce)) {
                for (int layerNo = firstLayer; (layerNo <= lastLayer); layerNo = (layerNo + 1)) {
                    java.util.ArrayList layerVertices = ((java.util.ArrayList)(layers.get(new java.lang.Integer(layerNo))));
                    int index;
                    for (index = 0; (index < layerVertices.size()); index = (index + 1)) {
                        com.tormera.modules.nlayout.identification.GraphElementId vertexId = ((com.tormera.modules.nlayout.graph.Vertex)(layerVertices.get(index))).getId();
                        float force = calculateForce(vertexId, layerNo, false);
                        internalGraph.setVertexForceValue(vertexId, force);
                        shiftVertex(layerVertices, vertexId, index, force, origin);
                    }
                }
                for (int layerNo = lastLayer; (layerNo >= firstLayer); layerNo = (layerNo + -1)) {
                    java.util.ArrayList layerVertices = ((java.util.ArrayList)(layers.get(new java.lang.Integer(layerNo))));
                    for (int index = 0; (index < layerVertices.size()); index = (index + 1)) {
                        com.tormera.modules.nlayout.identification.GraphElementId vertexId = ((com.tormera.modules.nlayout.graph.Vertex)(layerVertices.get(index))).getId();
                        float force = calculateForce(vertexId, layerNo, true);
                        internalGraph.setVertexForceValue(vertexId, force);
                        shiftVertex(layerVertices, vertexId, index, force, origin);
                    }
                }
                previousForce = totalForce;
                totalForce = calculateTotalForce();
            }
            assignYCoordinates(component.getId());
            int layerIndex;
            for (layerIndex = firstLayer; (layerIndex <= lastLayer); layerIndex = (layerIndex + 1)) {
                java.util.ArrayList layerVertices = ((java.util.ArrayList)(layers.get(new java.lang.Integer(layerIndex))));
                if ((layerVertices.size() != 0)) {
                    com.tormera.modules.nlayout.identification.GraphElementId lastId = ((com.tormera.modules.nlayout.graph.Vertex)(layerVertices.get((layerVertices.size() - 1)))).getId();
                    // Takes the largest right edge over all layers, plus a gap derived from
                    // minVerticalDistance, so the next component cannot overlap this one in any
                    // layer.
                    origin.x = System.Math.Max(origin.x, ((internalGraph.getVertexX(lastId) 
                                    + internalGraph.getVertexRDistance(lastId)) 
                                    + com.ms.vjsharp.util.Utilities.floatToInt((minVerticalDistance * 1.5f))));
                }
            }
        }
        
        /// <summary>
        /// Puts each layer's vertices left to right in relative-position order, starting at startX,
        /// with a fixed gap of 63 between neighbouring extents. Example: startX 20 and a vertex
        /// with left and right distance 30 gives x = 50; the next cursor is 50 + 63 + 30 = 143, so
        /// a following vertex with left distance 20 sits at 163. In print mode each x is pushed so
        /// the vertex span avoids page margins.
        /// </summary>
        private void placeInitialXCoordinates(com.tormera.modules.nlayout.identification.GraphElementId componentId, int startX) {
            java.util.TreeMap layers = internalGraph.getLayeredVertexCollectionForCC(componentId);
            int firstLayer = ((java.lang.Integer)(layers.firstKey())).intValue();
            int lastLayer = ((java.lang.Integer)(layers.lastKey())).intValue();
            int gap = 63;
            for (int layerNo = firstLayer; (layerNo <= lastLayer); layerNo = (layerNo + 1)) {
                java.util.ArrayList layerVertices = ((java.util.ArrayList)(layers.get(new java.lang.Integer(layerNo))));
                layerVertices = internalGraph.sortVerticesAccordingToRelativePosition(layerVertices);
                // Stores the sorted list back under the same layer key, so later reads of this map
                // see the order that matches the relative positions.
                layers.put(new java.lang.Integer(layerNo), layerVertices);
                int x = startX;
                for (int index = 0; (index < layerVertices.size()); index = (index + 1)) {
                    com.tormera.modules.nlayout.graph.Vertex vertex = ((com.tormera.modules.nlayout.graph.Vertex)(layerVertices.get(index)));
                    com.tormera.modules.nlayout.identification.GraphElementId vertexId = vertex.getId();
                    x = (x + internalGraph.getVertexLDistance(vertexId));
                    x = (x + horizontalSpanShift((x - internalGraph.getVertexLDistance(vertexId)), (x + internalGraph.getVertexRDistance(vertexId))));
                    internalGraph.setVertexX(vertexId, x);
                    x = ((x + gap) 
                                + internalGraph.getVertexRDistance(vertexId));
                }
            }
        }
        
        /// <summary>
        /// Stacks the layers downward from layoutOrigin.y. Every vertex in a layer gets the same y,
        /// sized by the layer's largest top and bottom distances. Example: y = -20, maxTop 15 and
        /// minVerticalDistance 40 give y = 35 for the layer; after adding maxBottom 15 the next
        /// layer starts from 50.
        /// </summary>
        private void assignYCoordinates(com.tormera.modules.nlayout.identification.GraphElementId componentId) {
            java.util.TreeMap layers = internalGraph.getLayeredVertexCollectionForCC(componentId);
            int firstLayer = ((java.lang.Integer)(layers.firstKey())).intValue();
            int lastLayer = ((java.lang.Integer)(layers.lastKey())).intValue();
            int y = layoutOrigin.y;
            for (int layerNo = firstLayer; (layerNo <= lastLayer); layerNo = (layerNo + 1)) {
                java.util.ArrayList layerVertices = ((java.util.ArrayList)(layers.get(new java.lang.Integer(layerNo))));
                int maxTop = int.MinValue;
                int maxBottom = int.MinValue;
                for (int index = 0; (index < layerVertices.size()); index = (index + 1)) {
                    com.tormera.modules.nlayout.identification.GraphElementId vertexId = ((com.tormera.modules.nlayout.graph.Vertex)(layerVertices.get(index))).getId();
                    int top = internalGraph.getVertexTDistance(vertexId);
                    if ((top > maxTop)) {
                        maxTop = top;
                    }
                    int bottom = internalGraph.getVertexBDistance(vertexId);
                    if ((bottom > maxBottom)) {
                        maxBottom = bottom;
                    }
                }
                y = (y + (maxTop + minVerticalDistance));
                // In print mode this moves the whole layer band, from y - maxTop to y + maxBottom,
                // off page margins.
                y = (y + verticalSpanShift((y - maxTop), (y + maxBottom)));
                for (int index = 0; (index < layerVertices.size()); index = (index + 1)) {
                    internalGraph.setVertexY(((com.tormera.modules.nlayout.graph.Vertex)(layerVertices.get(index))).getId(), y);
                }
                y = (y + maxBottom);
            }
        }
        
        /// <summary>
        /// Moves one vertex by the whole-number size of its force, to the left for negative force
        /// and to the right for positive force; zero force does nothing. If the neighbour on that
        /// side leaves less than the needed room, it is first pushed away recursively by the
        /// missing amount, and the shift is then capped at the room actually freed. The left edge
        /// never goes past origin.x. Example: shift 10 with room 4 pushes the left neighbour by -6,
        /// then the room is measured again.
        /// </summary>
        private void shiftVertex(java.util.ArrayList layerVertices, com.tormera.modules.nlayout.identification.GraphElementId vertexId, int index, float force, java.awt.Point origin) {
            int minDistance = minHorizontalDistance;
            int shift = com.ms.vjsharp.util.Utilities.floatToInt(System.Math.Abs(force));
            int x = internalGraph.getVertexX(vertexId);
            if ((force < 0f)) {
                if ((index > 0)) {
                    com.tormera.modules.nlayout.identification.GraphElementId leftId = ((com.tormera.modules.nlayout.graph.Vertex)(layerVertices.get((index - 1)))).getId();
                    int space = freeSpaceBetween(leftId, vertexId, minDistance);
                    if ((space < shift)) {
                        shiftVertex(layerVertices, leftId, (index - 1), (space - shift), origin);
                        space = freeSpaceBetween(leftId, vertexId, minDistance);
                    }
                    // The cap keeps the shift within [0, space], so a crowded vertex may not move
                    // at all.
                    shift = System.Math.Max(System.Math.Min(shift, space), 0);
                }
                // Keeps the vertex's left edge at or right of the component origin.
                int newX = System.Math.Max((origin.x + internalGraph.getVertexLDistance(vertexId)), (x - shift));
                newX = (newX + horizontalSpanShift((newX - internalGraph.getVertexLDistance(vertexId)), (newX + internalGraph.getVertexRDistance(vertexId))));
                internalGraph.setVertexX(vertexId, newX);
            }
            else {
                if ((force > 0f)) {
                    if ((index < (layerVertices.size() - 1))) {
                        com.tormera.modules.nlayout.identification.GraphElementId rightId = ((com.tormera.modules.nlayout.graph.Vertex)(layerVertices.get((index + 1)))).getId();
                        int space = freeSpaceBetween(vertexId, rightId, minDistance);
                        if ((space < shift)) {
                            shiftVertex(layerVertices, rightId, (index + 1), (shift - space), origin);
                            space = freeSpaceBetween(vertexId, rightId, minDistance);
                        }
                        shift = System.Math.Max(System.Math.Min(shift, space), 0);
                    }
                    // Moving right has no upper bound apart from a pushed right neighbour.
                    int newX = System.Math.Max((origin.x + internalGraph.getVertexLDistance(vertexId)), (x + shift));
                    newX = (newX + horizontalSpanShift((newX - internalGraph.getVertexLDistance(vertexId)), (newX + internalGraph.getVertexRDistance(vertexId))));
                    internalGraph.setVertexX(vertexId, newX);
                }
            }
        }
        
        /// <summary>
        /// Horizontal room left between the right edge of leftId and the left edge of rightId after
        /// the minimum distance. Example: left x = 100 with right distance 30, right x = 200 with
        /// left distance 30, and minDistance 20 give 200 - 100 - 30 - 30 - 20 = 20. A negative
        /// result means the two are closer than allowed.
        /// </summary>
        private int freeSpaceBetween(com.tormera.modules.nlayout.identification.GraphElementId leftId, com.tormera.modules.nlayout.identification.GraphElementId rightId, int minDistance) {
            int space = internalGraph.getVertexX(rightId);
            space = (space - internalGraph.getVertexX(leftId));
            space = (space - internalGraph.getVertexRDistance(leftId));
            space = (space - internalGraph.getVertexLDistance(rightId));
            space = (space - minDistance);
            return space;
        }
        
        /// <summary>
        /// Convergence measure for the placement loop. For every vertex of the internal graph, it
        /// sums the x differences to the other ends of all incident edges and adds the absolute
        /// value of that sum. The loop only compares this value with the previous one.
        /// </summary>
        private float calculateTotalForce() {
            float total = 0f;
            java.util.Iterator vertexIds = internalGraph.getVerticesIds();
            while (vertexIds.hasNext()) {
                com.tormera.modules.nlayout.identification.GraphElementId vertexId = ((com.tormera.modules.nlayout.identification.GraphElementId)(vertexIds.next()));
                java.util.Iterator edges = internalGraph.getIncidentSimpleEdges(vertexId);
                int x = internalGraph.getVertexX(vertexId);
                float force = 0f;
                while (edges.hasNext()) {
                    com.tormera.modules.nlayout.graph.SimpleEdge edge = ((com.tormera.modules.nlayout.graph.SimpleEdge)(edges.next()));
                    // A compareTo result of 0 identifies the vertex as the edge start, so the
                    // other end is the end vertex.
                    if ((((com.tormera.modules.nlayout.identification.GraphElementId)(edge.getStartVertex().getId())).compareTo(vertexId) == 0)) {
                        force = (force + (x - internalGraph.getVertexX(edge.getEndVertex().getId())));
                    }
                    else {
                        force = (force + (x - internalGraph.getVertexX(edge.getStartVertex().getId())));
                    }
                }
                total = (total + ((float)(System.Math.Abs(force))));
            }
            return total;
        }
        
        /// <summary>
        /// Force is the distance from the vertex to the midpoint of the first and last neighbour in
        /// list order, on the predecessor or successor side. Example: neighbours at 100 and 200
        /// with x = 120 give middle 150 and force +30, a pull to the right. A vertex with no
        /// neighbours on that side gets 0 and stays put.
        /// </summary>
        private float calculateForce(com.tormera.modules.nlayout.identification.GraphElementId vertexId, int layerNo, bool useSuccessors) {
            com.tormera.modules.nlayout.graph.Vertex vertex = internalGraph.getVertex(vertexId);
            java.util.ArrayList neighbours;
            if (useSuccessors) {
                neighbours = internalGraph.getLayeredSuccessors(vertexId, layerNo);
            }
            else {
                neighbours = internalGraph.getLayeredPredecessors(vertexId, layerNo);
            }
            int count = neighbours.size();
            if ((count == 0)) {
                return 0f;
            }
            int x = internalGraph.getVertexX(vertex.getId());
            com.tormera.modules.nlayout.identification.GraphElementId firstId = ((com.tormera.modules.nlayout.graph.Vertex)(neighbours.get(0))).getId();
            com.tormera.modules.nlayout.identification.GraphElementId lastId = ((com.tormera.modules.nlayout.graph.Vertex)(neighbours.get((count - 1)))).getId();
            int middle = ((internalGraph.getVertexX(firstId) 
                        + internalGraph.getVertexX(lastId)) 
                        / 2);
            return ((float)((middle - x)));
        }
        
        /// <summary>
        /// Bends edges that cross vertices between their ends. For each edge spanning different
        /// layers, it finds a horizontal channel below everything near the upper end and above
        /// everything near the lower end, and a span that clears the intersected vertices. A free y
        /// is picked in that band, and two bend points are recorded there. The bends are applied
        /// only after all channels are chosen, so channel reservations from earlier edges are not
        /// changed by bending.
        /// </summary>
        private void routeEdgesAroundVertices() {
            internalGraph.setAbsoluteVertexCoordinates();
            internalGraph.calculateDefaultEdgeBodies();
            java.util.TreeMap channels = new java.util.TreeMap();
            java.util.Iterator edges = internalGraph.getEdges();
            java.util.TreeMap startBends = new java.util.TreeMap();
            java.util.TreeMap endBends = new java.util.TreeMap();
            // Margins are an eighth of the minimum distances; for example, 40 gives 5.
            int verticalMargin = (minVerticalDistance / 8);
            int horizontalMargin = (minHorizontalDistance / 8);
            while (edges.hasNext()) {
                com.tormera.modules.nlayout.graph.SimpleEdge edge = ((com.tormera.modules.nlayout.graph.SimpleEdge)(edges.next()));
                // Edges inside one layer are left with their default bodies.
                if ((internalGraph.getVertexLayerNo(edge.getStart().getId()) == internalGraph.getVertexLayerNo(edge.getEnd().getId()))) {
                    continue;
                }
                java.util.ArrayList[] intersected = internalGraph.getIntersectedVertices(edge);
                if (((intersected[0].size() == 0) 
                            && (intersected[1].size() == 0))) {
                    continue;
                }
                bool downward = (internalGraph.getVertexLayerNo(edge.getStartVertex().getId()) < internalGraph.getVertexLayerNo(edge.getEndVertex().getId()));
                com.tormera.modules.nlayout.graph.Vertex upperVertex;
                com.tormera.modules.nlayout.graph.Vertex lowerVertex;
                java.util.ArrayList upperIntersected;
                java.util.ArrayList lowerIntersected;
                // From the swap below, intersected[0] belongs to the start-vertex side and
                // intersected[1] to the end side. Normalising to upper and lower ends lets the
                // rest of the loop ignore edge direction.
                if (downward) {
                    upperVertex = edge.getStartVertex();
                    lowerVertex = edge.getEndVertex();
                    upperIntersected = intersected[0];
                    lowerIntersected = intersected[1];
                }
                else {
                    upperVertex = edge.getEndVertex();
                    lowerVertex = edge.getStartVertex();
                    upperIntersected = intersected[1];
                    lowerIntersected = intersected[0];
                }
                bool leftToRight = (internalGraph.getVertexX(upperVertex.getId()) < internalGraph.getVertexX(lowerVertex.getId()));
                // The band's top begins just below the upper vertex and is lowered below every
                // intersected vertex on the upper side; the bottom is raised above every
                // intersected vertex on the lower side.
                int top = ((internalGraph.getVertexY(upperVertex.getId()) 
                            + internalGraph.getVertexBDistance(upperVertex.getId())) 
                            + verticalMargin);
                int bottom = ((internalGraph.getVertexY(lowerVertex.getId()) 
                            - internalGraph.getVertexTDistance(lowerVertex.getId())) 
                            - verticalMargin);
                int startX = -1;
                int endX = -1;
                int upperIndex;
                for (upperIndex = 0; (upperIndex < upperIntersected.size()); upperIndex = (upperIndex + 1)) {
                    com.tormera.modules.nlayout.identification.GraphElementId upperId = ((com.tormera.modules.nlayout.graph.Vertex)(upperIntersected.get(upperIndex))).getId();
                    int upperBottom = ((internalGraph.getVertexY(upperId) 
                                + internalGraph.getVertexBDistance(upperId)) 
                                + verticalMargin);
                    if ((upperBottom > top)) {
                        top = upperBottom;
                    }
                }
                int lowerIndex;
                for (lowerIndex = 0; (lowerIndex < lowerIntersected.size()); lowerIndex = (lowerIndex + 1)) {
                    com.tormera.modules.nlayout.identification.GraphElementId lowerId = ((com.tormera.modules.nlayout.graph.Vertex)(lowerIntersected.get(lowerIndex))).getId();
                    int lowerTop = ((internalGraph.getVertexY(lowerId) 
                                - internalGraph.getVertexTDistance(lowerId)) 
                                - verticalMargin);
                    if ((lowerTop < bottom)) {
                        bottom = lowerTop;
                    }
                }
                // The start x sits just outside the intersected group on the side facing the lower
                // end, or, when nothing intersects above, just beside the upper vertex toward the
                // lower end. The end x mirrors this at the lower end.
                if ((upperIntersected.size() != 0)) {
                    if (leftToRight) {
                        com.tormera.modules.nlayout.identification.GraphElementId firstId = ((com.tormera.modules.nlayout.graph.Vertex)(upperIntersected.get(0))).getId();
                        startX = ((internalGraph.getVertexX(firstId) 
                                    - internalGraph.getVertexLDistance(firstId)) 
                                    - horizontalMargin);
                    }
                    else {
                        com.tormera.modules.nlayout.identification.GraphElementId lastId = ((com.tormera.modules.nlayout.graph.Vertex)(upperIntersected.get((upperIntersected.size() - 1)))).getId();
                        startX = ((internalGraph.getVertexX(lastId) 
                                    + internalGraph.getVertexRDistance(lastId)) 
                                    + horizontalMargin);
                    }
                }
                else {
                    if (leftToRight) {
                        startX = ((internalGraph.getVertexX(upperVertex.getId()) 
                                    + internalGraph.getVertexRDistance(upperVertex.getId())) 
                                    + horizontalMargin);
                    }
                    else {
                        startX = ((internalGraph.getVertexX(upperVertex.getId()) 
                                    - internalGraph.getVertexLDistance(upperVertex.getId())) 
                                    - horizontalMargin);
                    }
                }
                if ((lowerIntersected.size() != 0)) {
                    if (leftToRight) {
                        com.tormera.modules.nlayout.identification.GraphElementId lastId = ((com.tormera.modules.nlayout.graph.Vertex)(lowerIntersected.get((lowerIntersected.size() - 1)))).getId();
                        endX = ((internalGraph.getVertexX(lastId) 
                                    + internalGraph.getVertexRDistance(lastId)) 
                                    + horizontalMargin);
                    }
                    else {
                        com.tormera.modules.nlayout.identification.GraphElementId firstId = ((com.tormera.modules.nlayout.graph.Vertex)(lowerIntersected.get(0))).getId();
                        endX = ((internalGraph.getVertexX(firstId) 
                                    - internalGraph.getVertexLDistance(firstId)) 
                                    - horizontalMargin);
                    }
                }
                else {
                    if (leftToRight) {
                        endX = ((internalGraph.getVertexX(lowerVertex.getId()) 
                                    - internalGraph.getVertexLDistance(lowerVertex.getId())) 
                                    - horizontalMargin);
                    }
                    else {
                        endX = ((internalGraph.getVertexX(lowerVertex.getId()) 
                                    + internalGraph.getVertexRDistance(lowerVertex.getId())) 
                                    + horizontalMargin);
                    }
                }
                com.tormera.modules.nlayout.geometry.LineSegment span = new com.tormera.modules.nlayout.geometry.LineSegment(((float)(startX)), ((float)(endX)));
                // Reserves the span in the chosen row, so a later edge whose span overlaps it goes
                // to another row.
                int channelY = findFreeChannel(channels, new com.tormera.modules.nlayout.geometry.LineSegment(((float)(top)), ((float)(bottom))), span);
                java.util.ArrayList channelSegments = ((java.util.ArrayList)(channels.get(new java.lang.Integer(channelY))));
                if ((channelSegments == null)) {
                    channelSegments = new java.util.ArrayList();
                    channels.put(new java.lang.Integer(channelY), channelSegments);
                }
                channelSegments.add(span);
                // Bend points are stored in the edge's own direction, so the start bend is always
                // the one nearer the edge's start vertex.
                if (downward) {
                    startBends.put(edge.getId(), new java.awt.Point(startX, channelY));
                    endBends.put(edge.getId(), new java.awt.Point(endX, channelY));
                }
                else {
                    startBends.put(edge.getId(), new java.awt.Point(endX, channelY));
                    endBends.put(edge.getId(), new java.awt.Point(startX, channelY));
                }
            }
            java.util.Iterator bentEdgeIds = startBends.keySet().iterator();
            while (bentEdgeIds.hasNext()) {
                com.tormera.modules.nlayout.identification.GraphElementId edgeId = ((com.tormera.modules.nlayout.identification.GraphElementId)(bentEdgeIds.next()));
                com.tormera.modules.nlayout.graph.SimpleEdge bentEdge = internalGraph.getEdge(edgeId);
                internalGraph.bendEdge(bentEdge, ((java.awt.Point)(startBends.get(edgeId))), ((java.awt.Point)(endBends.get(edgeId))), internalGraph.getVertexCCId(bentEdge.getStart().getId()));
            }
        }
        
        /// <summary>
        /// Scans the band from top to bottom in steps of 5 and returns the first row that has no
        /// reservations or whose reserved segments all miss the span. Example: band 100 to 120,
        /// with row 100 holding an overlapping segment and row 105 unused, gives 105. If every row
        /// in the band conflicts, or the band is empty, the band's top is returned.
        /// </summary>
        private int findFreeChannel(java.util.TreeMap channels, com.tormera.modules.nlayout.geometry.LineSegment range, com.tormera.modules.nlayout.geometry.LineSegment span) {
            int result = com.ms.vjsharp.util.Utilities.floatToInt(range.getMin());
            int max = com.ms.vjsharp.util.Utilities.floatToInt(range.getMax());
            int step = 5;
            int position;
            for (position = result; (position <= max); position = (position + step)) {
                java.util.ArrayList segments = ((java.util.ArrayList)(channels.get(new java.lang.Integer(position))));
                if ((segments == null)) {
                    result = position;
                    break;
                }
                int count = segments.size();
                int index;
                for (index = 0; (index < count); index = (index + 1)) {
                    com.tormera.modules.nlayout.geometry.LineSegment segment = ((com.tormera.modules.nlayout.geometry.LineSegment)(segments.get(index)));
                    if (segment.intersectsWithAnotherSegment(span)) {
                        break;
                    }
                }
                if ((index == count)) {
                    result = position;
                    break;
                }
            }
            return result;
        }
        
        /// <summary>
        /// Packs the connected components, after ordering and merging, starting from
        /// componentsOrigin. Components are stacked down a column or laid along a row. When the
        /// current strip has too little room, a new strip starts, and its direction is picked so
        /// that the occupied area grows along its shorter side. Each component is moved by the
        /// offset from its bounds' corner to the cursor.
        /// </summary>
        private void arrangeComponents() {
            java.util.TreeMap components = internalGraph.getConnectedComponents();
            if (((components == null) 
                        || (components.size() == 0))) {
                return;
            }
            java.util.TreeMap bounds = internalGraph.calculateCCsBounds();
            java.util.ArrayList order = sortAndMergeComponents(bounds, components);
            int verticalGap = (minVerticalDistance / 2);
            int horizontalGap = (minHorizontalDistance / 2);
            bool vertical = true;
            bool horizontal = false;
            bool direction = vertical;
            // The 1x1 seed rectangle gives the first placement something to compare against.
            // Example: occupied (20,20,1,1) and cursor (21,20); a box of height 100 fails the
            // vertical room test (20 + 1 - 20 = 1 < 100), and since the right extent 21 is not
            // greater than the bottom extent 21, a vertical strip starts at (21,20).
            java.awt.Rectangle box = new java.awt.Rectangle(componentsOrigin.x, componentsOrigin.y, 1, 1);
            java.awt.Point start = new java.awt.Point(box.x, box.y);
            java.awt.Rectangle occupied = new java.awt.Rectangle(start.x, start.y, box.width, box.height);
            java.awt.Point cursor = new java.awt.Point((occupied.x + occupied.width), occupied.y);
            java.util.Iterator keys = order.iterator();
            while (keys.hasNext()) {
                object key = keys.next();
                box = ((java.awt.Rectangle)(bounds.get(key)));
                // Room left in the current strip: for a column, the distance from the cursor to
                // the occupied bottom; for a row, the distance from the cursor to the occupied
                // right edge.
                if ((((direction == vertical) 
                            && ((occupied.y 
                                + (occupied.height - cursor.y)) 
                                < box.height)) 
                            || ((direction == horizontal) 
                            && ((occupied.x 
                                + (occupied.width - cursor.x)) 
                                < box.width)))) {
                    // A wider-than-tall occupied area gets a new row below it; otherwise a new
                    // column starts to its right.
                    if (((occupied.x + occupied.width) 
                                > (occupied.y + occupied.height))) {
                        direction = horizontal;
                    }
                    else {
                        direction = vertical;
                    }
                    if ((direction == horizontal)) {
                        cursor.x = start.x;
                        cursor.y = (occupied.y + occupied.height);
                    }
                    if ((direction == vertical)) {
                        cursor.x = (occupied.x + occupied.width);
                        cursor.y = start.y;
                    }
                }
                java.awt.Point offset = new java.awt.Point((cursor.x - box.x), (cursor.y - box.y));
                com.tormera.modules.impl.nlayout.alg.sugiyama.structure.CoordinateManager.checkPosition(offset);
                ((com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SGraphSubset)(components.get(key))).move(offset);
                box.x = cursor.x;
                box.y = cursor.y;
                // Grows the occupied area by the placed box padded with the gaps, passing occupied
                // as the third argument to hold the result.
                com.tormera.modules.nlayout.geometry.BoxInfo.joinBoxes(occupied, new java.awt.Rectangle(box.x, box.y, (box.width + horizontalGap), (box.height + verticalGap)), occupied);
                if ((direction == vertical)) {
                    cursor.y = (cursor.y + (box.height + verticalGap));
                }
                if ((direction == horizontal)) {
                    cursor.x = (cursor.x + (box.width + horizontalGap));
                }
            }
        }
        
        /// <summary>
        /// Sorts components roughly left to right by their bounds, then merges each run of
        /// neighbours in that order whose boxes intersect into the first one of the run. Merged
        /// components are removed from both maps. The survivors are returned sorted by edge count
        /// in descending order, so packing places the most connected components first.
        /// </summary>
        private java.util.ArrayList sortAndMergeComponents(java.util.TreeMap bounds, java.util.TreeMap components) {
            java.util.ArrayList sorted = new java.util.ArrayList();
            java.util.Iterator keys = bounds.keySet().iterator();
            while (keys.hasNext()) {
                com.tormera.modules.nlayout.identification.GraphElementId id = ((com.tormera.modules.nlayout.identification.GraphElementId)(keys.next()));
                java.awt.Rectangle box = ((java.awt.Rectangle)(bounds.get(id)));
                int index;
                for (index = 0; (index < sorted.size()); index = (index + 1)) {
                    java.awt.Rectangle other = ((java.awt.Rectangle)(bounds.get(sorted.get(index))));
                    // A box is inserted before the first entry lying wholly to its right;
                    // otherwise it goes at the end.
                    if ((other.x > (box.x + box.width))) {
                        sorted.add(index, id);
                        break;
                    }
                }
                if ((index == sorted.size())) {
                    sorted.add(id);
                }
            }
            java.util.ArrayList merged = new java.util.ArrayList();
            java.awt.Rectangle currentBox = null;
            com.tormera.modules.nlayout.identification.GraphElementId currentId = null;
            java.util.Iterator sortedIterator = sorted.iterator();
            while (sortedIterator.hasNext()) {
                com.tormera.modules.nlayout.identification.GraphElementId id = ((com.tormera.modules.nlayout.identification.GraphElementId)(sortedIterator.next()));
                java.awt.Rectangle box = ((java.awt.Rectangle)(bounds.get(id)));
                if ((currentBox == null)) {
                    currentBox = box;
                    currentId = id;
                }
                else {
                    if (com.tormera.modules.nlayout.geometry.BoxInfo.boxesIntersect(box, currentBox)) {
                        // The merged box is grown and stored under the surviving id, and it stays
                        // the comparison box, so a chain of overlaps folds into one component.
                        com.tormera.modules.nlayout.geometry.BoxInfo.joinBoxes(currentBox, box, currentBox);
                        ((com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SGraphSubset)(components.get(currentId))).merge(((com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SGraphSubset)(components.get(id))));
                        bounds.put(currentId, currentBox);
                        bounds.remove(id);
                        components.remove(id);
                        merged.add(id);
                    }
                    else {
                        currentBox = box;
                        currentId = id;
                    }
                }
            }
            java.util.Iterator mergedIterator = merged.iterator();
            while (mergedIterator.hasNext()) {
                com.tormera.modules.nlayout.geometry.ListUtil.remove(sorted, mergedIterator.next());
            }
            java.util.ArrayList result = new java.util.ArrayList();
            java.util.HashMap edgeCounts = new java.util.HashMap();
            java.util.Iterator remaining = sorted.iterator();
            while (remaining.hasNext()) {
                com.tormera.modules.nlayout.identification.GraphElementId id = ((com.tormera.modules.nlayout.identification.GraphElementId)(remaining.next()));
                com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SGraphSubset component = ((com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SGraphSubset)(components.get(id)));
                int edgeCount = component.getEdgesAmount();
                edgeCounts.put(id, new java.lang.Integer(edgeCount));
                int index;
                for (index = 0; (index < result.size()); index = (index + 1)) {
                    com.tormera.modules.nlayout.identification.GraphElementId otherId = ((com.tormera.modules.nlayout.identification.GraphElementId)(result.get(index)));
                    // Strict comparison keeps equal edge counts in their left-to-right order.
                    if ((edgeCount > ((java.lang.Integer)(edgeCounts.get(otherId))).intValue())) {
                        result.add(index, id);
                        break;
                    }
                }
                if ((index == result.size())) {
                    result.add(id);
                }
            }
            return result;
        }
        
        /// <summary>
        /// Distance to move x into the printable field of a page, or 0 outside print mode and
        /// inside the field. Example with page width 600 and field 50: x = 620 (offset 20) gives
        /// 30, and x = 580 (offset 580 &gt; 550) gives 600 - 580 + 50 = 70; both land at 650.
        /// </summary>
        private int horizontalPageShift(int x) {
            if ((printMode == false)) {
                return 0;
            }
            int offset = (x % pageSize.width);
            if ((offset < fieldSize.width)) {
                return (fieldSize.width - offset);
            }
            if ((offset > (pageSize.width - fieldSize.width))) {
                return ((pageSize.width - offset) 
                            + fieldSize.width);
            }
            return 0;
        }
        
        /// <summary>
        /// Vertical counterpart of horizontalPageShift, using page and field heights.
        /// </summary>
        private int verticalPageShift(int y) {
            if ((printMode == false)) {
                return 0;
            }
            int offset = (y % pageSize.height);
            if ((offset < fieldSize.height)) {
                return (fieldSize.height - offset);
            }
            if ((offset > (pageSize.height - fieldSize.height))) {
                return ((pageSize.height - offset) 
                            + fieldSize.height);
            }
            return 0;
        }
        
        /// <summary>
        /// Shift for a horizontal span from start to end so that it lies within one page's
        /// printable field. A span wider than the field only gets its start aligned. A span with
        /// both ends inside the same page's field stays put. A span that crosses into a later page
        /// has its start moved to that next page's field edge. Example with page 600 and field 50:
        /// span 560 to 640 gives 600 + 50 - 560 = 90.
        /// </summary>
        private int horizontalSpanShift(int start, int end) {
            if ((printMode == false)) {
                return 0;
            }
            if ((System.Math.Abs((end - start)) 
                        > (pageSize.width - (2 * fieldSize.width)))) {
                return horizontalPageShift(start);
            }
            int startOffset = (start % pageSize.width);
            int endOffset = (end % pageSize.width);
            int startPage = (start / pageSize.width);
            int endPage = (end / pageSize.width);
            bool startInside = isInsideHorizontalField(startOffset);
            bool endInside = isInsideHorizontalField(endOffset);
            if (startInside) {
                if (endInside) {
                    if ((startPage == endPage)) {
                        return 0;
                    }
                }
            }
            if ((startPage < endPage)) {
                return ((pageSize.width + fieldSize.width) - startOffset);
            }
            // The remaining case returns the shift that puts the start at the field edge of the
            // start's own page.
            return (fieldSize.width - startOffset);
        }
        
        /// <summary>
        /// Vertical counterpart of horizontalSpanShift, applied to whole layer bands in
        /// assignYCoordinates.
        /// </summary>
        private int verticalSpanShift(int start, int end) {
            if ((printMode == false)) {
                return 0;
            }
            if ((System.Math.Abs((end - start)) 
                        > (pageSize.height - (2 * fieldSize.height)))) {
                return verticalPageShift(start);
            }
            int startOffset = (start % pageSize.height);
            int endOffset = (end % pageSize.height);
            int startPage = (start / pageSize.height);
            int endPage = (end / pageSize.height);
            bool startInside = isInsideVerticalField(startOffset);
            bool endInside = isInsideVerticalField(endOffset);
            if (startInside) {
                if (endInside) {
                    if ((startPage == endPage)) {
                        return 0;
                    }
                }
            }
            if ((startPage < endPage)) {
                return ((pageSize.height + fieldSize.height) - startOffset);
            }
            return (fieldSize.height - startOffset);
        }
        
        /// <summary>
        /// True when a page offset lies in the printable band [field, page - field]; always true
        /// outside print mode, so the span shifts see every position as inside.
        /// </summary>
        private bool isInsideHorizontalField(int offset) {
            if ((printMode == false)) {
                return true;
            }
            if (((offset < fieldSize.width) 
                        || (offset > (pageSize.width - fieldSize.width)))) {
                return false;
            }
            return true;
        }
        
        private bool isInsideVerticalField(int offset) {
            if ((printMode == false)) {
                return true;
            }
            if (((offset < fieldSize.height) 
                        || (offset > (pageSize.height - fieldSize.height)))) {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Text dump of both graphs, one per labelled block.
        /// </summary>
        public override string ToString() {
            return new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("SugiyamaAlgorithm: externalGraph:\n").append(externalGraph).ToString()).append("\n").ToString()).append("internalGraph: \n").ToString()).append(internalGraph).ToString()).append("\n").ToString();
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
    }
}
