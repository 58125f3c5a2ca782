/*
 * Static helpers that keep edge data consistent when the graph changes. The semiedge helpers
 * remove the semiedges tied to a vertex or simple edge, and shift or partly update semiedges whose
 * ends took part in a move. The label helper repositions labels on every edge and returns those
 * edges in a subset. getEdgeTemplates and completeEdges run the nested collector and completer
 * through GraphElementProcessorUser.process. The collector builds a map from edge id to the body's
 * template, and the completer looks up each edge's entry by the same id and hands it to
 * completeBody.
 */
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout;

namespace com.tormera.modules.impl.nlayout.graph.edge 
{
    using Point = java.awt.Point;
    using ArrayList = java.util.ArrayList;
    using HashMap = java.util.HashMap;
    using Iterator = java.util.Iterator;
    using Graph = com.tormera.modules.nlayout.graph.Graph;
    using Edge = com.tormera.modules.nlayout.graph.Edge;
    using GraphElement = com.tormera.modules.nlayout.graph.GraphElement;
    using SimpleEdge = com.tormera.modules.nlayout.graph.SimpleEdge;
    using SimpleEdgeBody = com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody;
    using GraphSubset = com.tormera.modules.nlayout.graph.GraphSubset;
    using SemiedgesKeeper = com.tormera.modules.impl.nlayout.graph.structure.impl.semiedges.SemiedgesKeeper;
    using SequenceTraverser = com.tormera.modules.impl.nlayout.graph.processor.SequenceTraverser;
    using SequenceProcessor = com.tormera.modules.impl.nlayout.graph.processor.SequenceProcessor;
    using GraphElementProcessorUser = com.tormera.modules.impl.nlayout.graph.processor.GraphElementProcessorUser;
    using CollectionUtil = com.tormera.modules.impl.nlayout.util.operation.CollectionUtil;

    public abstract class EdgesUtil
    {
        /// <summary>
        /// Remove all semiedges incident with the specified vertex.
        /// The parent graph is used to determine the simple edges incident with the specified vertex.
        /// After that the semiedges incident with these simple edges are removed.
        /// </summary>
        public static void deleteIncidentSemiEdgesDeeply(SemiedgesKeeper semiedgesKeeper, GraphElementId vertexId,
            Graph parentGraph)
        {
            ArrayList incidentSimpleEdges;
            int i;
            if (semiedgesKeeper == null || vertexId == null)
                return;
            // Semiedges attached to the vertex itself are removed first. The loop then removes
            // those attached to each simple edge that the parent graph reports at the vertex, so
            // parentGraph must be non-null.
            semiedgesKeeper.removeSemiEdges(semiedgesKeeper.getIncidentSemiEdge(vertexId));
            incidentSimpleEdges = parentGraph.getIncidentSimpleEdges(vertexId);
            for (i = 0; i < incidentSimpleEdges.size(); i++)
            {
                deleteSemiEdgesIncidentToSimpleEdge(semiedgesKeeper, (SimpleEdge)incidentSimpleEdges.get(i));
            }
        }

        /// <summary>
        /// Remove all semiedges incident with the specified simple edge.
        /// </summary>
        public static void deleteSemiEdgesIncidentToSimpleEdge(SemiedgesKeeper semiedgesKeeper, SimpleEdge edge)
        {
            if (semiedgesKeeper == null || edge == null)
                return;
            semiedgesKeeper.removeSemiEdges(semiedgesKeeper.getIncidentSemiEdge(edge.getId()));
        }

        /// <summary>
        /// Decides, for each valid semiedge, whether each of its ends moved. A vertex end counts as
        /// translated when the vertex object is in movedVertices. An edge end counts as translated
        /// when its id is in parallelTranstatedSimpleEdgesIds, and as moved when its id is in
        /// updatesSimpleEdgesIds. Null or invalid entries are skipped.
        /// </summary>
        public static void moveSemiEdgesAccordingCommonMovement(SemiedgesKeeper semiedgesKeeper,
            ArrayList updatedSemiedges, ArrayList movedVertices,
            ArrayList parallelTranstatedSimpleEdgesIds,
            ArrayList updatesSimpleEdgesIds, Point moveVector)
        {
            if (semiedgesKeeper == null || updatedSemiedges == null || moveVector == null)
                return;
            for (int i = 0; i < updatedSemiedges.size(); i++)
            {
                SemiEdgeImpl semiedge;
                bool start_movedByParallelTranslation, start_movedByMovement;
                bool end_movedByParallelTranslation, end_movedByMovement;
                semiedge = (SemiEdgeImpl)updatedSemiedges.get(i);
                if (semiedge == null || !semiedge.isValid())
                    continue;
                start_movedByParallelTranslation =
                    (!semiedge.startIsVertex() ?
                    CollectionUtil.contains(parallelTranstatedSimpleEdgesIds, semiedge.getStartId())
                    : CollectionUtil.contains(movedVertices, semiedge.getStart())
                    );
                start_movedByMovement = !semiedge.startIsVertex() &&
                    CollectionUtil.contains(updatesSimpleEdgesIds, semiedge.getStartId());
                end_movedByParallelTranslation =
                    (!semiedge.endIsVertex() ?
                    CollectionUtil.contains(parallelTranstatedSimpleEdgesIds, semiedge.getEndId())
                    : CollectionUtil.contains(movedVertices, semiedge.getEnd())
                    );
                end_movedByMovement = !semiedge.endIsVertex() &&
                    CollectionUtil.contains(updatesSimpleEdgesIds, semiedge.getEndId());
                // The whole semiedge is shifted by moveVector only when both ends were translated;
                // otherwise each end is flagged for update if it moved in either way. Example: a
                // start vertex in movedVertices and an end edge whose id is only in
                // updatesSimpleEdgesIds give updateSomeEnds(true, true). If neither end matched,
                // both flags are false.
                if (start_movedByParallelTranslation && end_movedByParallelTranslation)
                {
                    semiedge.applyParallelTranslation(moveVector);
                }
                else
                {
                    semiedge.updateSomeEnds((start_movedByParallelTranslation || start_movedByMovement),
                        (end_movedByParallelTranslation || end_movedByMovement));
                }
            }
        }

        /// <summary>
        /// Repositions the labels of every non-null edge and adds each iterated edge to the
        /// returned subset with the argument 2.
        /// </summary>
        public static GraphSubset positionLabels(GraphImpl graph)
        {
            Iterator allEdges;
            GraphSubset invalidElements;
            allEdges = graph.getAllEdges();
            invalidElements = (GraphSubset)new GraphSubsetImpl();
            while (allEdges.hasNext())
            {
                EdgeImpl edge;
                edge = (EdgeImpl)allEdges.next();
                if (edge != null)
                {
                    edge.positionLabels();
                }
                invalidElements.addTo(edge, 2);
            }
            return invalidElements;
        }

        /// <summary>
        /// The collector's elements() supplies all edges and process drives doAction over them. The
        /// returned map is the collector's own map, keyed by edge id, with null for edges that have
        /// no body.
        /// </summary>
        public static HashMap getEdgeTemplates(GraphImpl graph)
        {
            SequenceTraverser getTemplates;
            getTemplates = new EdgeTemplatesCollector(graph);
            GraphElementProcessorUser.process(getTemplates);
            return (HashMap)getTemplates.getResult();
        }

        /// <summary>
        /// Each edge with a body receives the map entry for its id, cast to ArrayList, so entries
        /// must be lists or null. An id missing from the map yields null.
        /// </summary>
        public static void completeEdges(GraphImpl graph, HashMap edgeTemplates)
        {
            SequenceProcessor completeEdges;
            completeEdges = new EdgesCompleter(edgeTemplates, graph);
            GraphElementProcessorUser.process(completeEdges);
        }

        public class EdgeTemplatesCollector : SequenceTraverser
        {
            /// <summary>
            /// Created in the constructor, filled by doAction and returned as it is by getResult. A
            /// repeated id overwrites the earlier template.
            /// </summary>
            private HashMap templates;

            public readonly GraphImpl graph;

            public override void doAction(GraphElement graphElement)
            {
                SimpleEdgeBody edgeBody;
                // Expects every element to be an Edge, since elements() iterates getAllEdges.
                edgeBody = ((Edge)graphElement).getBody();
                templates.put(graphElement.getId(), (edgeBody != null ? edgeBody.getTemplate() : null));
            }

            public override object getResult()
            {
                return templates;
            }

            public override Iterator elements()
            {
                return graph.getAllEdges();
            }

            public EdgeTemplatesCollector(GraphImpl graph)
            {
                this.graph = graph;
                templates = new HashMap();
            }
        }

        public class EdgesCompleter : SequenceProcessor
        {
            public readonly HashMap edgeTemplates;

            public readonly GraphImpl graph;

            public override void doAction(GraphElement graphElement)
            {
                SimpleEdgeBody edgeBody;
                // Null elements and edges without a body are skipped.
                if (graphElement == null)
                    return;
                GraphElementId id;
                id = graphElement.getId();
                edgeBody = ((Edge)graphElement).getBody();
                if (edgeBody != null)
                    edgeBody.completeBody((ArrayList)edgeTemplates.get(id));
            }

            public override Iterator elements()
            {
                return graph.getAllEdges();
            }

            public EdgesCompleter(HashMap edgeTemplates, GraphImpl graph)
            {
                this.edgeTemplates = edgeTemplates;
                this.graph = graph;
            }
        }
    }
}
