/*
 * Declares a storage contract for vertices and simple edges keyed by GraphElementId, with
 * incidence, direction and neighbour queries, deletion, counts, iterators and membership tests.
 * Unlike Graph it knows only SimpleEdge.
 */
using java.util;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;
namespace com.tormera.modules.nlayout.graph.structure
{
	public interface GraphStructure
	{
		bool addVertex(Vertex vertex);
		bool addEdge(SimpleEdge edge);
		Vertex getVertex();
		Vertex getVertex(GraphElementId vertexId);
		SimpleEdge getEdge(GraphElementId edgeId);
		ArrayList getIncidentEdges(GraphElementId vertexId);
		ArrayList getIncomingEdges(GraphElementId vertexId);
		ArrayList getOutgoingEdges(GraphElementId vertexId);
		ArrayList getIncidentVertices(GraphElementId vertexId);
		ArrayList getChildren(GraphElementId vertexId);
		bool deleteStar(GraphElementId vertexId);
		bool deleteEdge(GraphElementId edgeId);
		/// <summary>
		/// Deletes by an id that may name either a vertex or an edge.
		/// </summary>
		bool deleteElement(GraphElementId elementId);
		bool isEmpty();
		int getVerticesAmount();
		int getEdgesAmount();
		Iterator verticesIds();
		Iterator vertices();
		Iterator edgesIds();
		Iterator edges();
		bool containsVertex(GraphElementId vertexId);
		bool containsEdge(GraphElementId edgeId);
	}
}
