/*
 * Keeps edges in step with the elements they attach to, by walking outward from a changed edge,
 * vertex or vertex list, asking each incident edge or semi-edge to update itself and gathering
 * everything touched into a GraphSubset tagged by case. Each public overload builds a
 * SequenceTraverser subclass: its elements() chooses what to visit and its doAction() updates and
 * records each one. The traverser is handed to GraphElementProcessorUser.process before
 * getResult() is read. The vertex cascade calls back into the edge cascade, so a vertex update
 * also reaches semi-edges hanging off its simple edges. EdgeImpl holds an edge's ends, body,
 * attach permissions, representation and labels, and routes bending, point moves and body
 * reduction to the helper picked by its representation code. ForestImpl indexes trees by the id of
 * their entry vertex.
 */
using System;
using System.Drawing;
using System.Text;

namespace com.tormera.modules.impl.nlayout.graph
{
    public abstract class CascadeUpdater
    {
        /// <summary>
        /// Updates every semi-edge incident to the given simple edge, then adds the edge itself to
        /// the result. A null edge gives null rather than an empty subset, so callers that merge
        /// results must allow for null.
        /// </summary>
        public static com.tormera.modules.nlayout.graph.GraphSubset cascadeEdgeUpdate(GraphImpl parentGraph, com.tormera.modules.nlayout.graph.SimpleEdge edge)
        {
            if (edge == null)
            {
                return null;
            }

            // The traverser visits parentGraph's semi-edges incident to this edge's id, so the
            // edge must already be registered in parentGraph for anything to be found.
            com.tormera.modules.impl.nlayout.graph.processor.SequenceTraverser processor = new EdgeUpdateTraverser(edge, parentGraph);
            com.tormera.modules.impl.nlayout.graph.processor.GraphElementProcessorUser.process(processor);

            com.tormera.modules.nlayout.graph.GraphSubset updated = (com.tormera.modules.nlayout.graph.GraphSubset)processor.getResult();
            // The edge itself is added to its own cascade result under SIMPLE_EDGE_CASE, while
            // edges reached through it are added under SEMI_EDGE_CASE by the traverser.
            updated.addTo(edge, com.tormera.modules.nlayout.graph.GraphSubset.SIMPLE_EDGE_CASE);

            return updated;
        }

        /// <summary>
        /// Updates each edge incident to the vertex. Simple edges that actually changed are
        /// cascaded further to their own semi-edges, so one vertex move can reach edges two steps
        /// away. A null vertex gives null; the debug log call runs first and sees the null too.
        /// </summary>
        public static com.tormera.modules.nlayout.graph.GraphSubset cascadeEdgeUpdate(GraphImpl parentGraph, com.tormera.modules.nlayout.graph.Vertex vertex)
        {
            Debug.logMe("\ncascadeEdgeUpdate(v) - called for vertex = \n " + vertex, false);
            
            if (vertex == null)
            {
                return null;
            }

            // Result of the traverser holds edges and semi-edges only; the vertex is added
            // afterwards so it sits under its own case.
            com.tormera.modules.impl.nlayout.graph.processor.SequenceTraverser processor = new VertexUpdateTraverser(vertex, parentGraph);
            com.tormera.modules.impl.nlayout.graph.processor.GraphElementProcessorUser.process(processor);

            com.tormera.modules.nlayout.graph.GraphSubset updated = (com.tormera.modules.nlayout.graph.GraphSubset)processor.getResult();
            // The vertex itself is added to the result under VERTEX_CASE; edges reached from it are
            // added under SEMI_EDGE_CASE.
            updated.addTo(vertex, com.tormera.modules.nlayout.graph.GraphSubset.VERTEX_CASE);

            return updated;
        }


        /// <summary>
        /// Runs the single-vertex cascade for each vertex in the list and merges the results. List
        /// entries that are not vertices are passed over, and nothing here checks the list itself
        /// for null.
        /// </summary>
        public static com.tormera.modules.nlayout.graph.GraphSubset cascadeEdgeUpdate(GraphImpl parentGraph, java.util.ArrayList vertices)
        {
            com.tormera.modules.impl.nlayout.graph.processor.SequenceTraverser processor = new VerticesUpdateTraverser(parentGraph, vertices);
            com.tormera.modules.impl.nlayout.graph.processor.GraphElementProcessorUser.process(processor);

            return (com.tormera.modules.nlayout.graph.GraphSubset)processor.getResult();
        }


        /// <summary>
        /// Handles a group of vertices all shifted by moveVector. A simple edge with both ends in
        /// the group is translated whole; one with just one end there refreshes that end only.
        /// Semi-edges hanging off each simple edge are appended to the caller's incidentSemiEdges,
        /// which is filled as an output, and are then moved by EdgesUtil according to the common
        /// movement. The returned subset wraps the caller's own three lists.
        /// </summary>
        public static com.tormera.modules.nlayout.graph.GraphSubset cascadeEdgeUpdate(
            GraphImpl parentGraph, com.tormera.modules.impl.nlayout.graph.structure.impl.semiedges.SemiedgesKeeper semiEdgesKeeper, java.util.ArrayList vertices,
            java.awt.Point moveVector, java.util.ArrayList incidentSimpleEdges, java.util.ArrayList incidentSemiEdges)
        {
            java.util.ArrayList anEdges = new java.util.ArrayList();
            java.util.ArrayList semiEdges = new java.util.ArrayList();
            
            com.tormera.modules.nlayout.graph.SimpleEdge anEdge;

            // isStart[i] and isEnd[i] record whether edge i's start and end vertices are among the
            // moved vertices; both arrays line up index for index with incidentSimpleEdges.
            int laRzmr = incidentSimpleEdges.size();
            bool[] isStart = new bool[laRzmr];
            bool[] isEnd = new bool[laRzmr];

            for (int i = 0; i < laRzmr; i++)
            {
                anEdge = (com.tormera.modules.nlayout.graph.SimpleEdge)incidentSimpleEdges.get(i);

                isStart[i] = vertices.contains(anEdge.getStartVertex());
                isEnd[i] = vertices.contains(anEdge.getEndVertex());
            }

            // Example: with vertices {A, B}, edge A→B is translated by moveVector and its id goes
            // into both anEdges and semiEdges; A→C has isStart true and calls updateStart; C→A has
            // isStart false and calls updateEnd. All three ids go into semiEdges.
            for (int i = 0; i < laRzmr; i++)
            {
                anEdge = (com.tormera.modules.nlayout.graph.SimpleEdge)incidentSimpleEdges.get(i);

                if (isStart[i] && isEnd[i])
                {
                    anEdge.applyParallelTranslation(moveVector);
                    
                    anEdges.add(anEdge.getId());
                    semiEdges.add(anEdge.getId());
                }
                else
                {
                    // Only the start flag is tested here: any edge whose start is not in the group
                    // takes the updateEnd path.
                    if (isStart[i])
                    {
                        anEdge.updateStart();
                    }
                    else
                    {
                        anEdge.updateEnd();
                    }
                    semiEdges.add(anEdge.getId());
                }

                // Semi-edges attached to this simple edge are collected whichever branch ran, so
                // the later common movement sees semi-edges of both translated and partly moved
                // edges.
                com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.addAll(incidentSemiEdges,
                        parentGraph.getIncidentSemiEdges(anEdge.getId()));
            }

            // anEdges lists the edges translated whole and semiEdges every processed edge id;
            // EdgesUtil receives both lists together with the vertices and the vector.
            com.tormera.modules.impl.nlayout.graph.edge.EdgesUtil.moveSemiEdgesAccordingCommonMovement(
                    semiEdgesKeeper, incidentSemiEdges, vertices, anEdges, semiEdges, moveVector);

            return new GraphSubsetImpl(vertices, incidentSimpleEdges, incidentSemiEdges);
        }

        /// <summary>
        /// Traverser for the single-edge cascade; it reads the edge and graph set in its
        /// constructor, and result starts empty there and grows with each visited semi-edge.
        /// </summary>
        [com.ms.vjsharp.cor.InnerAttribute]
        [com.ms.vjsharp.cor.JavaFlags(32)]
        public class EdgeUpdateTraverser : com.tormera.modules.impl.nlayout.graph.processor.SequenceTraverser
        {

            /// <summary>
            /// Each visited element is cast to EdgeImpl and updated relative to the cascading
            /// edge's id; it is recorded as a semi-edge whether or not the update reported a
            /// change.
            /// </summary>
            public override void doAction(com.tormera.modules.nlayout.graph.GraphElement graphElement)
            {
                GraphUtil.callAppropriateUpdate((EdgeImpl)graphElement, edge.getId());
                result.addTo(graphElement, com.tormera.modules.nlayout.graph.GraphSubset.SEMI_EDGE_CASE);
            }

            public override object getResult()
            {
                return result;
            }

            /// <summary>
            /// Visits the semi-edges parentGraph reports as incident to the cascading edge's id.
            /// </summary>
            public override java.util.Iterator elements()
            {
                return com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.getIterator(parentGraph.getIncidentSemiEdges(edge.getId()));
            }

            private com.tormera.modules.nlayout.graph.GraphSubset result;
            [com.ms.vjsharp.cor.JavaFlags(16)] public readonly com.tormera.modules.nlayout.graph.SimpleEdge edge;
            [com.ms.vjsharp.cor.JavaFlags(16)] public readonly GraphImpl parentGraph;

            public EdgeUpdateTraverser(com.tormera.modules.nlayout.graph.SimpleEdge edge, GraphImpl parentGraph)
            {
                this.edge = edge;
                this.parentGraph = parentGraph;
                result = new GraphSubsetImpl();
            }
        }

        /// <summary>
        /// Traverser for the single-vertex cascade; unlike the edge traverser it skips recording
        /// any edge whose update reports no change.
        /// </summary>
        [com.ms.vjsharp.cor.InnerAttribute]
        [com.ms.vjsharp.cor.JavaFlags(32)]
        public class VertexUpdateTraverser : com.tormera.modules.impl.nlayout.graph.processor.SequenceTraverser
        {

            public override void doAction(com.tormera.modules.nlayout.graph.GraphElement graphElement)
            {
                Debug.logMe("\ncascadeEdgeUpdate(v) - updated edge(before) = \n " + graphElement, false);
                EdgeImpl eLement = (EdgeImpl)graphElement;
                // callAppropriateUpdate returning false ends the visit for this edge: it is
                // neither recorded nor cascaded further.
                if (!GraphUtil.callAppropriateUpdate(eLement, vertex.getId()))
                {
                    return;
                }
                
                Debug.logMe("\ncascadeEdgeUpdate(v) - updated element(before) = \n " + graphElement, false);
                // A changed simple edge is not added directly; the nested edge cascade returns a
                // subset holding the edge under SIMPLE_EDGE_CASE plus its semi-edges, and
                // replenish merges that in. Other edges are recorded as semi-edges.
                if (eLement is com.tormera.modules.nlayout.graph.SimpleEdge)
                {
                    result.replenish(CascadeUpdater.cascadeEdgeUpdate(parentGraph, (com.tormera.modules.nlayout.graph.SimpleEdge)eLement));
                }
                else
                {
                    result.addTo(eLement, com.tormera.modules.nlayout.graph.GraphSubset.SEMI_EDGE_CASE);
                }
            }

            public override object getResult()
            {
                return result;
            }

            public override java.util.Iterator elements()
            {
                java.util.ArrayList incidentEdges = parentGraph.getIncidentEdges(vertex.getId());
                // A vertex with no incident-edge list in the graph yields a null iterator instead
                // of an empty one.
                if (incidentEdges == null)
                {
                    return null;
                }
                Debug.logMe("cascadeEdgeUpdate(v) - incEdges = \n " + incidentEdges, false);
                
                return incidentEdges.iterator();
            }

            private GraphSubsetImpl result;
            [com.ms.vjsharp.cor.JavaFlags(16)] public readonly GraphImpl parentGraph;
            [com.ms.vjsharp.cor.JavaFlags(16)] public readonly com.tormera.modules.nlayout.graph.Vertex vertex;

            public VertexUpdateTraverser(com.tormera.modules.nlayout.graph.Vertex vertex, GraphImpl parentGraph)
            {
                this.vertex = vertex;
                this.parentGraph = parentGraph;
                result = new GraphSubsetImpl();
            }
        }

        /// <summary>
        /// Traverser for the vertex-list cascade; it just merges the subsets produced by per-vertex
        /// cascades into one result.
        /// </summary>
        [com.ms.vjsharp.cor.InnerAttribute]
        [com.ms.vjsharp.cor.JavaFlags(32)]
        public class VerticesUpdateTraverser : com.tormera.modules.impl.nlayout.graph.processor.SequenceTraverser
        {

            public override void doAction(com.tormera.modules.nlayout.graph.GraphElement graphElement)
            {
                // Only elements the graph utility recognises as vertices are cascaded; anything
                // else in the list leaves the result unchanged.
                if (GraphUtil.isVertex(graphElement))
                {
                    result.replenish(CascadeUpdater.cascadeEdgeUpdate(parentGraph, (com.tormera.modules.nlayout.graph.Vertex)graphElement));
                }
            }

            public override object getResult()
            {
                return result;
            }

            /// <summary>
            /// Iterates the list passed to the constructor, in the list's own order.
            /// </summary>
            public override java.util.Iterator elements()
            {
                return com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.getIterator(vertices);
            }

            private com.tormera.modules.nlayout.graph.GraphSubset result;
            [com.ms.vjsharp.cor.JavaFlags(16)] public readonly GraphImpl parentGraph;
            [com.ms.vjsharp.cor.JavaFlags(16)] public readonly java.util.ArrayList vertices;

            public VerticesUpdateTraverser(GraphImpl parentGraph, java.util.ArrayList vertices)
            {
                this.parentGraph = parentGraph;
                this.vertices = vertices;
                result = new GraphSubsetImpl();
            }
        }


        public CascadeUpdater()
        {
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227076)] public virtual object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4227073)] public override String ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}

namespace com.tormera.modules.impl.nlayout.graph
{
    /// <summary>
    /// Shared base for edges: two end elements, each either a vertex or another edge, an optional
    /// body, attach permissions, a representation code, direction flags and optional labels.
    /// Subclasses supply copying and the ways of recomputing and refreshing the body and ends.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/Edge;")]
    public abstract class EdgeImpl : GraphElementImpl, com.tormera.modules.nlayout.graph.Edge
    {
        
        /// <summary>
        /// Null when the constructor was given a start that GraphUtil rejects as an edge end; the
        /// same holds for myEnd.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public com.tormera.modules.nlayout.graph.GraphElement myStart;
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public com.tormera.modules.nlayout.graph.GraphElement myEnd;
        
        /// <summary>
        /// Null until a body list is supplied or devastateBody runs; many methods here do nothing
        /// or return null while it is null.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody myBody;
        
        /// <summary>
        /// Returned by the getters only while the matching end is a vertex; with an edge at that
        /// end the getter gives null even if a value was set.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public com.tormera.modules.nlayout.graph.edge.BoxAttachPermission myStartAttachPermission;
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public com.tormera.modules.nlayout.graph.edge.BoxAttachPermission myEndAttachPermission;
        
        /// <summary>
        /// Selects the helper returned by getEdgeRepresentationUtil; only the linear and
        /// rectangular codes map to a helper.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public sbyte myRepresentation;
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public bool myDirection;
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public bool myDirected;

        /// <summary>
        /// Null stands for an edge with no labels; scanLabels sets it to null again when given an
        /// empty or null list.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public java.util.ArrayList myLabels;

        public abstract override com.tormera.modules.nlayout.graph.GraphElement getCopy();

        public abstract void calculateDefaultBody();

        public abstract void updateBody(java.util.ArrayList newBody);

        public abstract void updateEnds();

        public abstract void updateStart();

        public abstract void updateEnd();

        /// <summary>
        /// Same as the four-argument constructor with no body, so myBody stays null.
        /// </summary>
        public EdgeImpl(com.tormera.modules.nlayout.identification.GraphElementId id, com.tormera.modules.nlayout.graph.GraphElement start, com.tormera.modules.nlayout.graph.GraphElement end)
            : this(id, start, end, null)
        {
        }
        
        /// <summary>
        /// Defaults are linear representation, myDirection true and myDirected true. An end that
        /// GraphUtil says cannot be incident to an edge is dropped silently and left null.
        /// </summary>
        public EdgeImpl(com.tormera.modules.nlayout.identification.GraphElementId id, com.tormera.modules.nlayout.graph.GraphElement start, com.tormera.modules.nlayout.graph.GraphElement end, java.util.ArrayList body)
            : base(id)
        {

            myStart = null;
            myEnd = null;
            myBody = null;
            myRepresentation = com.tormera.modules.nlayout.graph.info.EdgeInfo.EDGE_REPRESENTATION_LINEAR;
            myDirection = true;
            myDirected = true;

            if (GraphUtil.mayBeIncidentToEdge(start))
            {
                myStart = start;
            }

            if (GraphUtil.mayBeIncidentToEdge(end))
            {
                myEnd = end;
            }

            // A null body keeps myBody null; otherwise a new SimpleEdgeBodyImpl is built from the
            // list.
            if (body != null)
            {
                myBody = new com.tormera.modules.impl.nlayout.graph.edge.SimpleEdgeBodyImpl(body);
            }
        }

        public virtual com.tormera.modules.nlayout.graph.GraphElement getStart()
        {
            return myStart;
        }

        public virtual com.tormera.modules.nlayout.graph.GraphElement getEnd()
        {
            return myEnd;
        }

        public virtual com.tormera.modules.nlayout.identification.GraphElementId getStartId()
        {
            return GraphUtil.getElementId(myStart);
        }

        public virtual com.tormera.modules.nlayout.identification.GraphElementId getEndId()
        {
            return GraphUtil.getElementId(myEnd);
        }

        /// <summary>
        /// Given the id at one end, returns the element at the other end; null when the id is null
        /// or matches neither end.
        /// </summary>
        public virtual com.tormera.modules.nlayout.graph.GraphElement getAnotherEndPoint(com.tormera.modules.nlayout.identification.GraphElementId antiGuideVertexId)
        {
            if (antiGuideVertexId == null)
            {
                return null;
            }
            
            // The start is tested first, so for an edge whose two ends share the id, the end
            // element is returned.
            if (startsWith(antiGuideVertexId))
            {
                return myEnd;
            }
            
            if (endsWith(antiGuideVertexId))
            {
                return myStart;
            }

            return null;
        }

        public virtual bool startsWith(com.tormera.modules.nlayout.identification.GraphElementId id)
        {
            return GraphUtil.elementHasId(myStart, id);
        }

        public virtual bool endsWith(com.tormera.modules.nlayout.identification.GraphElementId id)
        {
            return GraphUtil.elementHasId(myEnd, id);
        }

        public virtual bool vertexIncidentToStart(com.tormera.modules.nlayout.identification.GraphElementId vertexId)
        {
            return this.elementIncidentToVertex(vertexId, myStart);
        }

        public virtual bool vertexIncidentToEnd(com.tormera.modules.nlayout.identification.GraphElementId vertexId)
        {
            return this.elementIncidentToVertex(vertexId, myEnd);
        }

        /// <summary>
        /// Checks whether an end element touches the vertex: a vertex end must carry the id itself,
        /// while an edge end counts when either of that edge's own ends carries it. Example: a
        /// semi-edge attached to edge E whose start is vertex V gives true for V.
        /// </summary>
        private bool elementIncidentToVertex(com.tormera.modules.nlayout.identification.GraphElementId vertexId, com.tormera.modules.nlayout.graph.GraphElement element)
        {
            if (vertexId == null || element == null)
            {
                return false;
            }

            if (GraphUtil.isVertex(element))
            {
                return GraphUtil.elementHasId(element, vertexId);
            }

            // Anything that is not a vertex is cast to Edge here, so an end element must be one or
            // the other.
            return GraphUtil.elementHasId(((com.tormera.modules.nlayout.graph.Edge)element).getStart(), vertexId) || GraphUtil.elementHasId(((com.tormera.modules.nlayout.graph.Edge)element).getEnd(), vertexId) ? true : false;
        }

        /// <summary>
        /// An edge counts as valid while at least one end survived the constructor's check.
        /// </summary>
        public override bool isValid()
        {
            return myStart != null || myEnd != null ? true : false;
        }
        
        public virtual bool isLoop()
        {
            return myStart.Equals(myEnd);
        }

        public virtual bool isSemi()
        {
            return false;
        }

        /// <summary>
        /// Null arguments are ignored, so a permission once set can only be replaced, never cleared
        /// through these setters.
        /// </summary>
        public virtual void setStartAttachPermission(com.tormera.modules.nlayout.graph.edge.BoxAttachPermission boxAttachPermission)
        {
            if (boxAttachPermission != null)
            {
                myStartAttachPermission = boxAttachPermission;
            }
        }

        public virtual void setEndAttachPermission(com.tormera.modules.nlayout.graph.edge.BoxAttachPermission boxAttachPermission)
        {
            if (boxAttachPermission != null)
            {
                myEndAttachPermission = boxAttachPermission;
            }
        }

        public virtual com.tormera.modules.nlayout.graph.edge.BoxAttachPermission getStartAttachPermission()
        {
            return GraphUtil.isVertex(myStart) ? myStartAttachPermission : null;
        }

        public virtual com.tormera.modules.nlayout.graph.edge.BoxAttachPermission getEndAttachPermission()
        {
            return GraphUtil.isVertex(myEnd) ? myEndAttachPermission : null;
        }

        public virtual com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody getBody()
        {
            return myBody;
        }
        
        /// <summary>
        /// A null list leaves the current body untouched; otherwise the body is replaced by a new
        /// SimpleEdgeBodyImpl.
        /// </summary>
        public virtual void setBody(java.util.ArrayList body)
        {
            if (body != null)
            {
                myBody = new com.tormera.modules.impl.nlayout.graph.edge.SimpleEdgeBodyImpl(body);
            }
        }

        /// <summary>
        /// Empties the body in place, or creates an empty one when there is none, so myBody is
        /// non-null afterwards.
        /// </summary>
        public virtual void devastateBody()
        {
            if (myBody != null)
            {
                myBody.clear();
            }
            else
            {
                myBody = new com.tormera.modules.impl.nlayout.graph.edge.SimpleEdgeBodyImpl(new java.util.ArrayList());
            }
        }

        /// <summary>
        /// A missing body counts as empty, which makes bodySegmentIsAttached give false for edges
        /// without a body.
        /// </summary>
        public virtual bool bodyIsEmpty()
        {
            return myBody == null || myBody.isEmpty() ? true : false;
        }

        public virtual bool bodyIsValid()
        {
            return myBody != null && myBody.isValid();
        }

        public override java.awt.Rectangle getBounds()
        {
            return myBody == null ? null : myBody.getBounds();
        }

        /// <summary>
        /// Shifts the body and then every label by the same vector, so labels keep their offsets
        /// from the body; a null body or label list is passed over.
        /// </summary>
        public override void applyParallelTranslation(java.awt.Point moveVector)
        {
            if (myBody != null)
            {
                myBody.applyParallelTranslation(moveVector);
            }

            for (int i = 0; myLabels != null && i < myLabels.size(); i++)
            {
                ((com.tormera.modules.nlayout.graph.edge.Label) myLabels.get(i)).applyParallelTranslation(moveVector);
            }
        }

        public virtual java.util.ArrayList getTemplate()
        {
            return myBody == null ? null : myBody.getTemplate();
        }
        
        public virtual void completeBody(java.util.ArrayList template)
        {
            if (myBody != null)
            {
                myBody.completeBody(template);
            }
        }

        /// <summary>
        /// The template is read before separateSceleton and passed back to completeBody afterwards,
        /// so the rebuilt body follows the template the body had before the split.
        /// </summary>
        public virtual void positionAdornments()
        {
            if (myBody != null)
            {
                java.util.ArrayList template = getTemplate();
                myBody.separateSceleton();
                myBody.completeBody(template);
            }
        }

        public virtual com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody getBodyCopy()
        {
            return myBody == null ? null : myBody.getCopy();
        }

        /// <summary>
        /// Delegates to the helper for the current representation; with an unknown representation
        /// code nothing happens.
        /// </summary>
        public virtual void reduceBody()
        {
            com.tormera.modules.impl.nlayout.graph.edge.EdgeRepresentation representation = getEdgeRepresentationUtil();
            if (representation != null)
            {
                representation.reduceBody(this);
            }
        }

        public virtual bool bodyIsValidLogically()
        {
            return givenEdgeBodyIsValidLogically(myBody);
        }

        /// <summary>
        /// A body counts as logically valid only when both its start and end segments reach their
        /// end elements.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual bool givenEdgeBodyIsValidLogically(com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody someBody)
        {
            return startBodySegmentIsAttached(someBody) && endBodySegmentIsAttached(someBody) ? true : false;
        }
        
        public virtual bool startBodySegmentIsAttached(com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody someBody)
        {
            bool result = this.bodySegmentIsAttached(someBody, myStart, true);

            Debug.logMe("##!##startBodySegmentIsAttached returns " + (result ? "true" : "false"), false);
            return result;
        }

        public virtual bool endBodySegmentIsAttached(com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody someBody)
        {
            bool result = this.bodySegmentIsAttached(someBody, myEnd, false);
            Debug.logMe("##!##endBodySegmentIsAttached returns " + (result ? "true" : "false"), false);

            return result;
        }

        /// <summary>
        /// For a vertex end, tests whether the body's attach segments on that side meet the vertex
        /// bounds. For an edge end, takes the outer point of the first or last core segment and
        /// asks the other edge's body whether it deals with that point. A null end element, or a
        /// missing or empty body, gives false.
        /// </summary>
        private bool bodySegmentIsAttached(com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody someBody, com.tormera.modules.nlayout.graph.GraphElement endPoint, bool atStart)
        {
            if (endPoint == null || bodyIsEmpty())
            {
                return false;
            }

            // atStart picks the start attach segments; otherwise the end attach segments are
            // tested.
            if (endPoint is com.tormera.modules.nlayout.graph.Vertex)
            {
                return this.segmentsIntersectRect(!atStart ? someBody.getEndAttachSegment() : someBody.getStartAttachSegment(), endPoint.getBounds());
            }

            com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody body = ((com.tormera.modules.nlayout.graph.Edge)endPoint).getBody();

            if (body == null || body.isEmpty())
            {
                return false;
            }

            // At the start the out point of the first core segment is used, at the end the in
            // point of the last core segment.
            java.awt.Point point = !atStart ? ((com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)someBody.getLastCoreSegment()).getInPoint() : ((com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine)someBody.getFirstCoreSegment()).getOutPoint();

            return body.dealsWithPoint(point);
        }

        private bool segmentsIntersectRect(com.tormera.modules.nlayout.geometry.PlaneSegment[] segments, java.awt.Rectangle rect)
        {
            bool intersects = false;

            if (segments != null && rect != null)
            {
                com.tormera.modules.nlayout.geometry.PlaneSegment[] v = segments;
                for (int i = 0; i < v.Length; i++)
                {
                    com.tormera.modules.nlayout.geometry.PlaneSegment planeSegment = v[i];

                    if (planeSegment != null)
                    {
                        // Once intersects is true it stays true; the result is whether any non-null
                        // segment meets the rectangle bound. Null segments are skipped, and a null
                        // or empty array gives false.
                        intersects = intersects || planeSegment.intersectsWithRectBound(rect);
                    }
                }
            }

            return intersects;
        }

        /// <summary>
        /// Returns false without touching labels when there is no body. With a body, the
        /// representation helper performs the bend, and labels are repositioned afterwards even
        /// when no helper exists for the representation.
        /// </summary>
        public virtual bool bend(java.awt.Point bendPoint, int segmentNo)
        {
            bool bent = false;

            if (myBody == null)
            {
                return bent;
            }
            com.tormera.modules.impl.nlayout.graph.edge.EdgeRepresentation representation = getEdgeRepresentationUtil();

            if (representation != null)
            {
                bent = representation.bend(this, bendPoint, segmentNo);
            }

            positionLabels();

            return bent;
        }

        /// <summary>
        /// Same pattern as positionAdornments around the move: template saved, skeleton separated,
        /// helper moves the point, body completed from the saved template, then labels
        /// repositioned. With no body, false is returned and nothing changes.
        /// </summary>
        public virtual bool movePoint(java.awt.Point actionPoint, int movedElementNo)
        {
            bool moved = false;

            if (myBody == null)
            {
                return moved;
            }

            java.util.ArrayList template = myBody.getTemplate();
            myBody.separateSceleton();

            com.tormera.modules.impl.nlayout.graph.edge.EdgeRepresentation representation = getEdgeRepresentationUtil();

            if (representation != null)
            {
                moved = representation.movePoint(this, actionPoint, movedElementNo);
            }

            myBody.completeBody(template);

            positionLabels();

            return moved;
        }

        public virtual java.util.ArrayList getLabels()
        {
            return myLabels;
        }

        public virtual void setLabels(java.util.ArrayList labels)
        {
            myLabels = labels;
        }

        /// <summary>
        /// Builds a new list with one info per label in label order; null when the edge has no
        /// label list.
        /// </summary>
        public virtual java.util.ArrayList getLabelsInfos()
        {
            if (myLabels == null)
            {
                return null;
            }

            java.util.ArrayList labelsInfo = new java.util.ArrayList();

            java.util.Iterator it = myLabels.iterator();

            while (it.hasNext())
            {
                labelsInfo.add(((com.tormera.modules.nlayout.graph.edge.Label) it.next()).getInfo());
            }

            return labelsInfo;
        }

        /// <summary>
        /// Rebuilds the label list from infos. A null or empty list removes all labels by setting
        /// myLabels to null; null entries are skipped, so the result can have fewer labels than
        /// infos.
        /// </summary>
        public virtual void scanLabels(java.util.ArrayList labelInfos)
        {
            if (labelInfos == null || labelInfos.size() == 0)
            {
                myLabels = null;
                return;
            }

            // Reuses the existing list when there is one, clearing it first, so any caller holding
            // that list sees the new labels.
            this.resetLabels();
            for (int i = 0; i < labelInfos.size(); i++)
            {
                com.tormera.modules.nlayout.graph.info.LabelInfo labelInfo = (com.tormera.modules.nlayout.graph.info.LabelInfo)labelInfos.get(i);

                if (labelInfo == null)
                {
                    continue;
                }

                com.tormera.modules.nlayout.graph.edge.Label label = new com.tormera.modules.impl.nlayout.graph.edge.LabelImpl();
                label.scanInfo(labelInfo);
                myLabels.add(label);
            }
        }

        public virtual java.util.Iterator getLabelsIterator()
        {
            return myLabels != null ? myLabels.iterator() : null;
        }

        private void resetLabels()
        {
            if (myLabels != null)
            {
                myLabels.clear();
            }
            else
            {
                myLabels = new java.util.ArrayList();
            }
        }

        public virtual void positionLabels()
        {
            HelperService.getLabelHelper().positionLabels(this);
        }

        public virtual bool getDirection()
        {
            return myDirection;
        }

        public virtual void setDirection(bool direction)
        {
            myDirection = direction;
        }

        public virtual bool isDirected()
        {
            return myDirected;
        }

        public virtual void setDirected(bool directed)
        {
            myDirected = directed;
        }

        public virtual void setRepresentation(sbyte newRepresentation)
        {
                myRepresentation = newRepresentation;
        }

        public virtual sbyte getRepresentation()
        {
            return myRepresentation;
        }

        /// <summary>
        /// Maps the representation code to its helper: linear gives the linear helper, rectangular
        /// gives the orthogonal one, and any other code gives null, which turns reduceBody, bend
        /// and movePoint into no-ops.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual com.tormera.modules.impl.nlayout.graph.edge.EdgeRepresentation getEdgeRepresentationUtil()
        {
            switch (myRepresentation)
            {
                case com.tormera.modules.nlayout.graph.info.EdgeInfo.EDGE_REPRESENTATION_LINEAR:
                    {
                        return com.tormera.modules.impl.nlayout.graph.edge.EdgeRepresentationManager.getLinearEdgeRepresentationUtil();
                    }

                case com.tormera.modules.nlayout.graph.info.EdgeInfo.EDGE_REPRESENTATION_RECTANGULAR:
                    {
                        return com.tormera.modules.impl.nlayout.graph.edge.EdgeRepresentationManager.getOrthogonalEdgeRepresentationUtil();
                    }

                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Snapshot of the edge carrying its id, end ids, a structure copy of the body when
        /// present, labels and representation. Both attach permissions are set to null, so scanning
        /// this info back leaves an edge's existing permissions as they were.
        /// </summary>
        public virtual com.tormera.modules.nlayout.graph.info.EdgeInfo getInfo()
        {
            com.tormera.modules.nlayout.graph.info.EdgeInfo edgeInfo = new com.tormera.modules.impl.nlayout.graph.info.EdgeInfoImpl(base.getId(), getStartId(), getEndId(), myBody != null ? myBody.getStructureCopy() : null);
            
            edgeInfo.setLabelsInfos(getLabelsInfos());
            edgeInfo.setEndAttachPermission(null);
            edgeInfo.setStartAttachPermission(null);
            edgeInfo.setEdgeRepresentation(myRepresentation);
            
            return edgeInfo;
        }

        /// <summary>Takes the body, representation and labels of the given edge.</summary>
        public override void scan(com.tormera.modules.nlayout.graph.GraphElement elementToScan)
        {
            // Goes through the other edge's getInfo, whose null attach permissions leave this
            // edge's own permissions unchanged.
            scanInfo(((com.tormera.modules.nlayout.graph.Edge) elementToScan).getInfo());
        }

        /// <summary>
        /// A null info changes nothing. Body and attach permissions are taken only when present in
        /// the info, while representation and labels are always overwritten, so missing labels in
        /// the info clear this edge's labels.
        /// </summary>
        public virtual void scanInfo(com.tormera.modules.nlayout.graph.info.EdgeInfo info)
        {
            if (info == null)
            {
                return;
            }
            setBody(info.getBody());
            
            com.tormera.modules.nlayout.graph.edge.BoxAttachPermission sap = info.getStartAttachPermission();
            if (sap != null)
            {
                setStartAttachPermission(sap);
            }

            com.tormera.modules.nlayout.graph.edge.BoxAttachPermission eap = info.getEndAttachPermission();
            if (eap != null)
            {
                setEndAttachPermission(eap);
            }
            
            setRepresentation(info.getEdgeRepresentation());
            
            scanLabels(info.getLabelsInfos());
        }

        /// <summary>
        /// Draws nothing when either the graphics context or the body is missing.
        /// </summary>
        public override void paint(java.awt.Graphics g)
        {
            if (g != null && myBody != null)
            {
                myBody.paint(g);
            }
        }
        
        public override String ToString()
        {
            return "Edge:[ id=" + base.getId() + "; startId=" + getStartId() + "; endId=" + getEndId() + "; parentId=" + GraphUtil.getElementId(base.getParent()) + ";\n\t body = " + myBody + ";\n\t representation = " + com.tormera.modules.impl.nlayout.graph.edge.EdgeRepresentationManager.getEdgeRepresentationUtil(myRepresentation) + ";\n\t labels = " + (myLabels != null ? "\n" + myLabels : "no") + ";\n\t data = " + myData;
        }

    }

}


namespace com.tormera.modules.impl.nlayout.graph
{
    /// <summary>
    /// Collection of trees keyed by entry vertex id; each id holds at most one tree.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/Forest;")]
    public class ForestImpl : com.tormera.modules.nlayout.graph.Forest
    {
        /// <summary>
        /// A TreeMap keeps ids sorted, so the ids must be mutually comparable, and iteration
        /// follows that sorted order rather than insertion order.
        /// </summary>
        private java.util.TreeMap myTrees;

        public ForestImpl()
        {
            myTrees = new java.util.TreeMap();
        }

        /// <summary>
        /// Adding a second tree with the same entry vertex id replaces the first.
        /// </summary>
        public virtual void addTree(com.tormera.modules.nlayout.graph.Tree tree)
        {
            myTrees.put(tree.getEntryVertex().getId(), tree);
        }

        /// <summary>
        /// Gives null when no tree is stored under the id.
        /// </summary>
        public virtual com.tormera.modules.nlayout.graph.Tree getTree(com.tormera.modules.nlayout.identification.GraphElementId entryVertexId)
        {
            return (com.tormera.modules.nlayout.graph.Tree) myTrees.get(entryVertexId);
        }

        public virtual java.util.Iterator getEntryVerticesIds()
        {
            return myTrees.keySet().iterator();
        }

        /// <summary>
        /// Lists the trees in sorted order of their entry vertex ids, one per line, between a
        /// header and a closing bracket.
        /// </summary>
        public override String ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("Forest = [trees:\n");

            java.util.Iterator it = myTrees.keySet().iterator();

            while (it.hasNext())
            {
                sb.Append(com.ms.vjsharp.lang.ObjectImpl.toString(myTrees.get(it.next())));
                sb.Append("\n");
            }
            
            sb.Append("]\n");

            return sb.ToString();
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227076)] public virtual new Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
    }
}
