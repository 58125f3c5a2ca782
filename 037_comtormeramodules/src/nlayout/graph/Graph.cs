/*
 * Declares the contract for a mutable graph of vertices and several edge kinds (plain, dummy,
 * simple, semi and super), all addressed by GraphElementId. Callers add elements through the add
 * methods, which report a bool, and remove them by id with deleteEdge or deleteStar. They query
 * incidence, in and out neighbours, degrees, counts and id or element iterators. An IdGenerator
 * can be attached to the graph for making ids.
 */
using java.util;

using com.tormera.modules.nlayout.identification;
namespace com.tormera.modules.nlayout.graph
{
	/// <summary>
	/// Because a Graph is itself a Vertex, it has a position, size and parent, so one graph can sit
	/// as a vertex inside another.
	/// </summary>
	public interface Graph : Vertex
	{
		bool addVertex(Vertex vertex);
		bool addDummyVertex(Vertex vertex);
		bool addEdge(Edge edge);
		bool addDummyEdge(Edge edge);
		bool addSimpleEdge(SimpleEdge edge);
		bool addSemiEdge(SemiEdge edge);
		bool addSuperEdge(SuperEdge edge);
		bool deleteEdge(GraphElementId edgeId);
		bool deleteStar(GraphElementId vertexId);
		Vertex getVertex();
		Vertex getVertex(GraphElementId vertexId);
		Edge getEdge(GraphElementId edgeId);
		SimpleEdge getSimpleEdge(GraphElementId edgeId);
		SemiEdge getSemiEdge(GraphElementId edgeId);
		GraphElement getGraphElement(GraphElementId graphElementId);
		ArrayList getIncidentSimpleEdges(GraphElementId vertexId);
		ArrayList getIncidentSuperEdges(GraphElementId vertexId);
		ArrayList getIncidentSemiEdges(GraphElementId vertexId);
		ArrayList getIncomingSimpleEdges(GraphElementId vertexId);
		ArrayList getOutgoingSimpleEdges(GraphElementId vertexId);
		ArrayList getIncidentLoopEdges(GraphElementId vertexId);
		ArrayList getIncidentVertices(GraphElementId vertexId);
		ArrayList getChildren(GraphElementId vertexId);
		int getVertexDegree(GraphElementId vertexId);
		int getVertexInDegree(GraphElementId vertexId);
		int getVertexOutDegree(GraphElementId vertexId);
		/// <summary>
		/// Returns the same HashMap type that completeEdges accepts, so templates taken here can be
		/// fed back there.
		/// </summary>
		java.util.HashMap getEdgeTemplates();
		void completeEdges(java.util.HashMap edgeTemplates);
		bool isEmpty();
		int getVerticesAmount();
		int getEdgesAmount();
		Iterator verticesIds();
		Iterator simpleEdgesIds();
		Iterator semiEdgesIds();
		Iterator superEdgesIds();
		Iterator simpleEdges();
		Iterator semiEdges();
		Iterator vertices();
		bool containsVertex(GraphElementId vertexId);
		bool containsEdge(GraphElementId edgeId);
		bool containsSimpleEdge(GraphElementId edgeId);
		bool containsSemiEdge(GraphElementId edgeId);
		IdGenerator getIdGenerator();
		void setIdGenerator(IdGenerator idGenerator);
		Vertex getMaxDegreeVertex();
	}
}
