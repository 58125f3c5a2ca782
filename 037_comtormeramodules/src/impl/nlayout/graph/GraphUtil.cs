/*
 * Static helpers for graph elements: id access and type tests that accept null, id comparison
 * through Comparable, a search for a shared ancestor along parent chains, edge update calls after
 * an end vertex moves, edge lookup through an owner graph, bulk translation, and two ways of
 * copying part of a graph into a new GraphImpl. Both copy methods give each new element a fresh id
 * from a new LongIdGenerator. They record old-to-new ids in the caller's idsMap, and the edge
 * passes then read that map to find the copied end vertices. separateGraphSubtractive also writes
 * the exclusions it derives into the caller's excludedSet.
 */
using System.Collections;


namespace com.tormera.modules.impl.nlayout.graph
{
    public abstract class GraphUtil
    {
        public static com.tormera.modules.nlayout.identification.GraphElementId getElementId(com.tormera.modules.nlayout.graph.GraphElement graphElement)
        {
            return graphElement != null ? graphElement.getId() : null;
        }

        public static com.tormera.modules.nlayout.identification.GraphElementId getElementId(com.tormera.modules.nlayout.graph.info.GraphElementInfo graphElementInfo)
        {
            return graphElementInfo != null ? graphElementInfo.getId() : null;
        }

        /// <summary>
        /// Equality goes through compareTo, so the id type must implement java.lang.Comparable. A
        /// null element or a null id gives false.
        /// </summary>
        public static bool elementHasId(com.tormera.modules.nlayout.graph.GraphElement element, com.tormera.modules.nlayout.identification.GraphElementId id)
        {
            if ((element != null) && (id != null))
            {
                return ((java.lang.Comparable)id).compareTo(element.getId()) == 0;
            }

            return false;
        }

        public static bool isVertex(com.tormera.modules.nlayout.graph.GraphElement graphElement)
        {
            return graphElement != null && (graphElement is com.tormera.modules.nlayout.graph.Vertex);
        }

        public static bool isEdge(com.tormera.modules.nlayout.graph.GraphElement graphElement)
        {
            return graphElement != null && (graphElement is com.tormera.modules.nlayout.graph.Edge);
        }

        public static bool isSimpleEdge(com.tormera.modules.nlayout.graph.GraphElement graphElement)
        {
            return graphElement != null && (graphElement is com.tormera.modules.nlayout.graph.SimpleEdge);
        }

        public static bool isSemiEdge(com.tormera.modules.nlayout.graph.GraphElement graphElement)
        {
            return graphElement != null && (graphElement is com.tormera.modules.nlayout.graph.SemiEdge);
        }

        /// <summary>
        /// True only for simple edges and vertices; semi edges give false.
        /// </summary>
        public static bool mayBeIncidentToEdge(com.tormera.modules.nlayout.graph.GraphElement graphElement)
        {
            return graphElement != null && ((graphElement is com.tormera.modules.nlayout.graph.SimpleEdge) || (graphElement is com.tormera.modules.nlayout.graph.Vertex));
        }

        /// <summary>
        /// A linear scan that compares ids with compareTo. Entries are cast to GraphElement and
        /// must not be null, since getId is called on each one.
        /// </summary>
        public static bool arrayContainsGraphElement(java.util.ArrayList graphEements, com.tormera.modules.nlayout.identification.GraphElementId elementId)
        {
            if ((graphEements == null) || (elementId == null))
            {
                return false;
            }

            for (int i = 0; i < graphEements.size(); i += 1)
            {
                com.tormera.modules.nlayout.graph.GraphElement graphEement = (com.tormera.modules.nlayout.graph.GraphElement)graphEements.get(i);

                if (((java.lang.Comparable)graphEement.getId()).compareTo(elementId) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// For each ancestor of first, starting at its parent and going up, scans the whole parent
        /// chain of second and returns the first match. The result is therefore the matching
        /// ancestor nearest to first. Example: first sits under A under B, and second under C under
        /// B. A is not in second's chain (C, B) but B is, so B is returned. The two elements
        /// themselves are never compared, and an ancestor of first with a null id ends the search
        /// with null.
        /// </summary>
        public static com.tormera.modules.nlayout.graph.Vertex getNearestCommonPredecessor(com.tormera.modules.nlayout.graph.GraphElement first, com.tormera.modules.nlayout.graph.GraphElement second)
        {
            if (first == null || second == null)
            {
                return null;
            }

            for (com.tormera.modules.nlayout.graph.Vertex firstPar = first.getParent(); firstPar != null; firstPar = firstPar.getParent())
            {
                var firstPredId = firstPar.getId();
                if (firstPredId == null)
                {
                    return null;
                }

                for (com.tormera.modules.nlayout.graph.Vertex secondPar = second.getParent(); secondPar != null; secondPar = secondPar.getParent())
                {
                    if (((java.lang.Comparable)firstPredId).compareTo(secondPar.getId()) == 0)
                    {
                        return firstPar;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Works out which end of the edge lies on the vertex with updatedEndId and calls the
        /// matching update. The return value tells whether the edge touches that vertex at all.
        /// </summary>
        public static bool callAppropriateUpdate(EdgeImpl updatedEdge, com.tormera.modules.nlayout.identification.GraphElementId updatedEndId)
        {
            if (updatedEdge == null || updatedEndId == null)
            {
                return false;
            }

            bool startUpdated = updatedEdge.startsWith(updatedEndId);
            bool endUpdated = updatedEdge.endsWith(updatedEndId);

            // When both ends lie on the same vertex, the whole default body is recomputed instead
            // of one end, and labels are not repositioned here.
            if (startUpdated && endUpdated)
            {
                updatedEdge.calculateDefaultBody();
            }
            else if (startUpdated)
            {
                // Only one end moved, so only that end is updated, and the labels are placed again
                // after it.
                updatedEdge.updateStart();
                updatedEdge.positionLabels();
            }
            else if (endUpdated)
            {
                updatedEdge.updateEnd();
                updatedEdge.positionLabels();
            }

            return startUpdated || endUpdated;
        }

        /// <summary>
        /// Every entry must be an EdgeImpl. The result of each single-edge call is discarded.
        /// </summary>
        public static void callAppropriateUpdate(java.util.ArrayList updatedEdges, com.tormera.modules.nlayout.identification.GraphElementId updatedEndId)
        {
            if ((updatedEdges == null) || (updatedEndId == null))
            {
                return;
            }

            for (int i = 0; i < updatedEdges.size(); i += 1)
            {
                callAppropriateUpdate((EdgeImpl)updatedEdges.get(i), updatedEndId);
            }
        }

        /// <summary>
        /// Simple edges are looked up first and semi edges after them, all appended to one list in
        /// iterator order. The result is null when owner is null or both iterators are null, and an
        /// empty list when the iterators yield nothing.
        /// </summary>
        public static java.util.ArrayList getEdges(com.tormera.modules.impl.nlayout.graph.GraphImpl owner, java.util.Iterator simpleEdgeIds, java.util.Iterator semiEdgesIds)
        {
            if (owner == null)
            {
                return null;
            }

            java.util.ArrayList arrayList = null;

            if (simpleEdgeIds != null)
            {
                arrayList = new java.util.ArrayList();

                while (simpleEdgeIds.hasNext())
                {
                    arrayList.add(owner.getSimpleEdge((com.tormera.modules.nlayout.identification.GraphElementId)simpleEdgeIds.next()));
                }
            }

            if (semiEdgesIds != null)
            {
                if (arrayList == null)
                {
                    arrayList = new java.util.ArrayList();
                }

                while (semiEdgesIds.hasNext())
                {
                    arrayList.add(owner.getSemiEdge((com.tormera.modules.nlayout.identification.GraphElementId)semiEdgesIds.next()));
                }
            }

            return arrayList;
        }

        /// <summary>
        /// Each id is resolved through owner.getEdge. A null owner or a null iterator gives null.
        /// </summary>
        public static java.util.ArrayList getEdges(com.tormera.modules.impl.nlayout.graph.GraphImpl owner, java.util.Iterator edgeIds)
        {
            if ((owner == null) || (edgeIds == null))
            {
                return null;
            }

            java.util.ArrayList arrayList = null;
            arrayList = new java.util.ArrayList();

            while (edgeIds.hasNext())
            {
                arrayList.add(owner.getEdge((com.tormera.modules.nlayout.identification.GraphElementId)edgeIds.next()));
            }

            return arrayList;
        }

        /// <summary>
        /// Copies only the listed vertices into a new graph. It then copies each simple edge of
        /// nativeGraph whose two ends are both found in idsMap, together with a structure copy of
        /// its body. Every non-null entry of generativeSet must be a Vertex. idsMap receives the
        /// native id and the new id of each copied vertex and edge. The edge pass reads the map, so
        /// an end with no entry means that vertex was not copied and its edge is skipped.
        /// </summary>
        public static com.tormera.modules.nlayout.graph.Graph separateGraphAdditive(com.tormera.modules.nlayout.graph.Graph nativeGraph, java.util.List generativeSet, java.util.Map idsMap)
        {
            if ((nativeGraph == null) || (generativeSet == null) || (idsMap == null))
            {
                return null;
            }

            // The generator is new for each call, so ids in the new graph do not follow
            // nativeGraph's ids; idsMap is what relates the two.
            var idGenerator = new com.tormera.modules.impl.nlayout.identification.LongIdGenerator();

            var newGraph = new com.tormera.modules.impl.nlayout.graph.GraphImpl(idGenerator.getWhiteId());
            newGraph.setIdGenerator(idGenerator);

            for (int generIter = 0; generIter < generativeSet.size(); generIter += 1)
            {
                com.tormera.modules.nlayout.graph.GraphElement next = (com.tormera.modules.nlayout.graph.GraphElement)generativeSet.get(generIter);

                if (next == null)
                {
                    continue;
                }

                com.tormera.modules.nlayout.graph.Vertex generVert = (com.tormera.modules.nlayout.graph.Vertex)next;

                var newVert = new VertexImpl(idGenerator.getWhiteId());
                newVert.scan(generVert);
                newGraph.addVertex(newVert);
                idsMap.put(next.getId(), newVert.getId());
            }

            java.util.Iterator initialEdgesIt = nativeGraph.simpleEdges();

            while (initialEdgesIt.hasNext())
            {
                com.tormera.modules.nlayout.graph.SimpleEdge nextEdge = (com.tormera.modules.nlayout.graph.SimpleEdge)initialEdgesIt.next();
                com.tormera.modules.nlayout.identification.GraphElementId startId = (com.tormera.modules.nlayout.identification.GraphElementId)idsMap.get(nextEdge.getStart().getId());

                if (startId == null)
                {
                    continue;
                }

                com.tormera.modules.nlayout.identification.GraphElementId endId = (com.tormera.modules.nlayout.identification.GraphElementId)idsMap.get(nextEdge.getEnd().getId());

                if (endId == null)
                {
                    continue;
                }

                var edgeBody = nextEdge.getBody();

                var newEdge = new SimpleEdgeImpl(idGenerator.getWhiteId(), newGraph.getVertex((com.tormera.modules.nlayout.identification.GraphElementId)startId), newGraph.getVertex((com.tormera.modules.nlayout.identification.GraphElementId)endId), (edgeBody != null) ? edgeBody.getStructureCopy() : null);
                newGraph.addSimpleEdge(newEdge);
                idsMap.put(nextEdge.getId(), newEdge.getId());
            }

            return newGraph;
        }

        /// <summary>
        /// Copies every vertex that is not excluded, keeping the parent hierarchy, and then each
        /// simple edge whose own id and both ends are not excluded. Edge bodies are not copied.
        /// Descendants of excluded vertices, and edges with both ends excluded, are added to
        /// excludedSet, so the caller's list grows.
        /// </summary>
        public static com.tormera.modules.nlayout.graph.Graph separateGraphSubtractive(com.tormera.modules.nlayout.graph.Graph nativeGraph, java.util.List excludedSet, java.util.Map idsMap)
        {
            if (nativeGraph == null || idsMap == null)
            {
                return null;
            }

            var idGenerator = new com.tormera.modules.impl.nlayout.identification.LongIdGenerator();

            var newGraph = new com.tormera.modules.impl.nlayout.graph.GraphImpl(idGenerator.getWhiteId());
            newGraph.setIdGenerator(idGenerator);
            // Mapping the graph's own id lets a vertex whose parent id is the native graph's id
            // find the new graph's id through idsMap in the helper.
            idsMap.put(nativeGraph.getId(), newGraph.getId());

            var initialVertsIterator = nativeGraph.vertices();
            var remainingVerts = new java.util.ArrayList();

            while (initialVertsIterator.hasNext())
            {
                separatedGraphCreateChildHelper((com.tormera.modules.nlayout.graph.Vertex)initialVertsIterator.next(), newGraph, excludedSet, idsMap, remainingVerts);
            }

            // Holds the vertices met before their parent was copied. The helper removes each one
            // once it is copied or excluded, and the outer loop repeats until the list is empty.
            while (remainingVerts.size() != 0)
            {
                for (int i = 0; i < remainingVerts.size(); i += 1)
                {
                    com.tormera.modules.nlayout.graph.Vertex nextVert = (com.tormera.modules.nlayout.graph.Vertex)remainingVerts.get(i);
                    separatedGraphCreateChildHelper(nextVert, newGraph, excludedSet, idsMap, remainingVerts);
                }
            }

            var initialEdgesIterator = nativeGraph.simpleEdges();

            while (initialEdgesIterator.hasNext())
            {
                com.tormera.modules.nlayout.graph.Edge nextEdge = (com.tormera.modules.nlayout.graph.Edge)initialEdgesIterator.next();
                com.tormera.modules.nlayout.identification.GraphElementId startId = nextEdge.getStart().getId();
                com.tormera.modules.nlayout.identification.GraphElementId endId = nextEdge.getEnd().getId();

                // When both ends are excluded, the edge's own id is recorded as excluded before
                // the edge is skipped.
                if (com.tormera.modules.nlayout.geometry.ListUtil.contains(excludedSet, startId) && com.tormera.modules.nlayout.geometry.ListUtil.contains(excludedSet, endId))
                {
                    com.tormera.modules.nlayout.geometry.ListUtil.add(excludedSet, nextEdge.getId());
                    continue;
                }

                // An edge with only one excluded end is skipped without being recorded in
                // excludedSet.
                if (com.tormera.modules.nlayout.geometry.ListUtil.contains(excludedSet, nextEdge.getId()) || com.tormera.modules.nlayout.geometry.ListUtil.contains(excludedSet, startId) || com.tormera.modules.nlayout.geometry.ListUtil.contains(excludedSet, endId))
                {
                    continue;
                }

                // The end vertices are found by mapping the native ids through idsMap, which the
                // vertex pass above filled.
                var newEdge = new SimpleEdgeImpl(idGenerator.getWhiteId(), newGraph.getVertex((com.tormera.modules.nlayout.identification.GraphElementId)idsMap.get(startId)), newGraph.getVertex((com.tormera.modules.nlayout.identification.GraphElementId)idsMap.get(endId)));
                newGraph.addSimpleEdge(newEdge);
                idsMap.put(nextEdge.getId(), newEdge.getId());
            }

            return newGraph;
        }

        /// <summary>
        /// The checks run in order. A vertex that is already excluded is ignored. A vertex whose
        /// native parent is excluded is excluded too, so exclusion spreads down the hierarchy. A
        /// vertex whose parent has no copy yet is queued in remainingVerts, at most once. Any other
        /// vertex is copied with scan, attached to the copied parent, mapped in idsMap and removed
        /// from the queue.
        /// </summary>
        private static void separatedGraphCreateChildHelper(com.tormera.modules.nlayout.graph.Vertex nativeVertex, com.tormera.modules.nlayout.graph.Graph newGraph, java.util.List excludedSet, java.util.Map idsMap, java.util.ArrayList remainingVerts)
        {
            if (com.tormera.modules.nlayout.geometry.ListUtil.contains(excludedSet, nativeVertex.getId()))
            {
                return;
            }

            var nativeParent = nativeVertex.getParent().getId();

            if (com.tormera.modules.nlayout.geometry.ListUtil.contains(excludedSet, nativeParent))
            {
                com.tormera.modules.nlayout.geometry.ListUtil.add(excludedSet, nativeVertex.getId());
                com.tormera.modules.nlayout.geometry.ListUtil.remove(remainingVerts, nativeVertex);
                return;
            }

            var newParentId = (com.tormera.modules.nlayout.identification.GraphElementId)idsMap.get(nativeParent);

            var newParent = newGraph.getVertex(newParentId);

            if (newParent == null)
            {
                if (!remainingVerts.contains(nativeVertex))
                {
                    remainingVerts.add(nativeVertex);
                }

                return;
            }

            // The id comes from newGraph's own generator, which separateGraphSubtractive set
            // before any vertex was copied.
            var newVertex = new VertexImpl(newGraph.getIdGenerator().getWhiteId());
            newVertex.scan(nativeVertex);
            newVertex.setParent(newParent);
            newGraph.addVertex(newVertex);
            idsMap.put(nativeVertex.getId(), newVertex.getId());
            com.tormera.modules.nlayout.geometry.ListUtil.remove(remainingVerts, nativeVertex);
        }

        /// <summary>
        /// Moves every element by the same vector through its own applyParallelTranslation. Each
        /// item must be a GraphElement, and a null iterator or null vector does nothing.
        /// </summary>
        public static void applyParallelTranslation(java.util.Iterator elementsToMove, java.awt.Point moveVector)
        {
            if (elementsToMove == null || moveVector == null)
            {
                return;
            }

            while (elementsToMove.hasNext())
            {
                com.tormera.modules.nlayout.graph.GraphElement nextToMove = (com.tormera.modules.nlayout.graph.GraphElement)elementsToMove.next();
                nextToMove.applyParallelTranslation(moveVector);
            }
        }

        public GraphUtil()
        {
        }
    }
}
