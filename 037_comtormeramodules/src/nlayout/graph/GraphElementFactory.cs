/*
 * Declares one place that builds every part of the layout model: vertices, the three edge kinds,
 * line and box edge segments with attach permissions, edge labels, vertex, edge and label info
 * records and their store, and graphs, subsets, trees and forests. Most kinds come in two
 * overloads, one taking only an id or nothing, the other also taking geometry such as a Point and
 * Dimension or a body list. The factory also hands out a TopologyManager.
 */
using java.util;
using com.tormera.modules.nlayout.graph.edge;
using java.awt;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.graph.info;
namespace com.tormera.modules.nlayout.graph
{
	public interface GraphElementFactory
	{
		Vertex createVertex(GraphElementId id);
		Vertex createVertex(GraphElementId id, Point position, Dimension size);
		SimpleEdge createSimpleEdge(GraphElementId id, Vertex start, Vertex end);
		SimpleEdge createSimpleEdge(GraphElementId id, Vertex start, Vertex end, ArrayList body);
		/// <summary>
		/// SemiEdge ends are general GraphElements rather than Vertex, so an end may be something
		/// other than a vertex.
		/// </summary>
		SemiEdge createSemiEdge(GraphElementId id, GraphElement start, GraphElement end);
		SemiEdge createSemiEdge(GraphElementId id, GraphElement start, GraphElement end, ArrayList body);
		SuperEdge createSuperEdge(GraphElementId id);
		SuperEdge createSuperEdge(GraphElementId id, ArrayList banches);
		EdgeSegmentLine createEdgeSegmentLine();
		EdgeSegmentLine createEdgeSegmentLine(Point outPoint, Point inPoint);
		EdgeSegmentRotatedBox createEdgeSegmentRotatedBox();
		EdgeSegmentRotatedBox createEdgeSegmentRotatedBox(Point center, Dimension size);
		EdgeSegmentStableBox createEdgeSegmentStableBox();
		EdgeSegmentStableBox createEdgeSegmentStableBox(Point position, Dimension size);
		BoxAttachPermission createBoxAttachPermission();
		Label createEdgeLabel(Point position, Dimension size);
		VertexInfo createVertexInfo(GraphElementId vertexId);
		VertexInfo createVertexInfo(GraphElementId vertexId, Point position, Dimension size);
		EdgeInfo createEdgeInfo(GraphElementId edgeId);
		/// <summary>
		/// Unlike the edge constructors, this overload names the end vertices by id, not by object.
		/// </summary>
		EdgeInfo createEdgeInfo(GraphElementId edgeId, GraphElementId startVertexId, GraphElementId endVertexId, ArrayList body);
		LabelInfo createLabelInfo();
		InfoStore createInfoStore();
		Graph createGraph(GraphElementId id);
		Graph createGraph(GraphElementId id, Point position, Dimension size);
		GraphSubset createGraphSubset();
		Tree createTree(GraphElementId id);
		Forest createForest();
		TopologyManager getTopolotyManager();
	}
}
