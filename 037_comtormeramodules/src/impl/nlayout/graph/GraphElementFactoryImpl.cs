/*
 * Builds the layout graph's objects (vertices, simple, semi and super edges, edge segment shapes,
 * labels, info records, graphs, subsets, trees and forests) by returning a new concrete
 * implementation from each create method. Overloads either take the initial id, position, size or
 * body list, or leave those to the implementation's constructor. The only state is a topology
 * manager that is created on first request and then reused.
 */
using java.util;
using java.awt;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.edge;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.impl.nlayout.graph.edge;
using com.tormera.modules.impl.nlayout.graph.info;
 
namespace com.tormera.modules.impl.nlayout.graph {
    public class GraphElementFactoryImpl : GraphElementFactory {
        /// <summary>
        /// Cached topology manager; it stays null until getTopolotyManager first runs, then holds
        /// that one instance for the life of this factory.
        /// </summary>
        private TopologyManager myManager;
        
        public GraphElementFactoryImpl() {
            myManager = null;
        }
      
        public virtual Vertex createVertex(GraphElementId id) {
            return new VertexImpl(id);
        }
		
        public virtual Vertex createVertex(GraphElementId id, Point position, Dimension size) {
            return new VertexImpl(id, position, size);
        }
		
        /// <summary>
        /// A fresh empty ArrayList is made on each call, so no two edges built here share a body
        /// list; use the next overload to supply one.
        /// </summary>
        public virtual SimpleEdge createSimpleEdge(GraphElementId id, Vertex start, Vertex end) {
            return new SimpleEdgeImpl(id, start, end, new ArrayList());
        }
		
        public virtual SimpleEdge createSimpleEdge(GraphElementId id, Vertex start, Vertex end, ArrayList body) {
            return new SimpleEdgeImpl(id, start, end, body);
        }
		
        /// <summary>
        /// Unlike createSimpleEdge, this overload passes no body list, so any default body is left
        /// to the SemiEdgeImpl constructor; the ends may be any GraphElement, not only vertices.
        /// </summary>
        public virtual SemiEdge createSemiEdge(GraphElementId id, GraphElement start, GraphElement end) {
            return new SemiEdgeImpl(id, start, end);
        }
		
        public virtual SemiEdge createSemiEdge(GraphElementId id, GraphElement start, GraphElement end, ArrayList body) {
            return new SemiEdgeImpl(id, start, end, body);
        }
		
        public virtual SuperEdge createSuperEdge(GraphElementId id) {
            return new SuperEdgeImpl(id);
        }
		
        public virtual SuperEdge createSuperEdge(GraphElementId id, ArrayList banches) {
            return new SuperEdgeImpl(id, banches);
        }
		
        /// <summary>
        /// Each segment shape comes in a no-argument form and a form taking its geometry: a line
        /// takes out and in points, a rotated box its center and size, a stable box its position
        /// and size.
        /// </summary>
        public virtual EdgeSegmentLine createEdgeSegmentLine() {
            return new EdgeSegmentLineImpl();
        }
		
        public virtual EdgeSegmentLine createEdgeSegmentLine(Point outPoint, Point inPoint) {
            return new EdgeSegmentLineImpl(outPoint, inPoint);
        }
		
        public virtual EdgeSegmentRotatedBox createEdgeSegmentRotatedBox() {
            return new EdgeSegmentRotatedBoxImpl();
        }
		
        public virtual EdgeSegmentRotatedBox createEdgeSegmentRotatedBox(Point center, Dimension size) {
            return new EdgeSegmentRotatedBoxImpl(center, size);
        }
		
        public virtual EdgeSegmentStableBox createEdgeSegmentStableBox() {
            return new EdgeSegmentStableBoxImpl();
        }
		
        public virtual EdgeSegmentStableBox createEdgeSegmentStableBox(Point position, Dimension size) {
            return new EdgeSegmentStableBoxImpl(position, size);
        }
		
        public virtual BoxAttachPermission createBoxAttachPermission() {
            return new BoxAttachPermissionImpl();
        }
		
        /// <summary>
        /// The fully qualified return type keeps the edge Label interface apart from
        /// java.awt.Label, which the java.awt import also brings in.
        /// </summary>
        public virtual com.tormera.modules.nlayout.graph.edge.Label createEdgeLabel(Point position, Dimension size) {
            return new LabelImpl(position, size);
        }
		
        /// <summary>
        /// Info records refer to the vertex or edge they describe by its GraphElementId, not by the
        /// element object.
        /// </summary>
        public virtual VertexInfo createVertexInfo(GraphElementId vertexId)	{
            return new VertexInfoImpl(vertexId);
        }
		
        public virtual VertexInfo createVertexInfo(GraphElementId vertexId, Point position, Dimension size) {
            return new VertexInfoImpl(vertexId, position, size);
        }
		
        public virtual EdgeInfo createEdgeInfo(GraphElementId edgeId) {
            return new EdgeInfoImpl(edgeId);
        }
		
        public virtual EdgeInfo createEdgeInfo(GraphElementId edgeId, GraphElementId startVertexId, 
											  GraphElementId endVertexId, ArrayList body) {
            return new EdgeInfoImpl(edgeId, startVertexId, endVertexId, body);
        }
		
        public virtual LabelInfo createLabelInfo() {
            return new LabelInfoImpl();
        }
		
        public virtual InfoStore createInfoStore() {
            return new InfoStoreImpl();
        }
		
        public virtual Graph createGraph(GraphElementId id) {
            return new GraphImpl(id);
        }
		
        public virtual Graph createGraph(GraphElementId id, Point position, Dimension size) {
            return new GraphImpl(id, position, size);
        }
		
        public virtual GraphSubset createGraphSubset() {
            return new GraphSubsetImpl();
        }
		
        public virtual Tree createTree(GraphElementId id) {
            return new TreeImpl(id);
        }
		
        public virtual Forest createForest() {
            return new ForestImpl();
        }
		
        /// <summary>
        /// Creates the manager on the first call and returns that same instance on every later
        /// call, so all users of this factory share one topology manager.
        /// </summary>
        public virtual TopologyManager getTopolotyManager() {
            if(myManager == null) {
                myManager = (TopologyManager)(new TopologyManagerImpl());
            }
			
            return myManager;
        }
    }
}
