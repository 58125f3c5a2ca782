/*
 * Collection of vertex and edge info records, with emptiness checks and lookup by element id.
 */
using java.util;
using com.tormera.modules.nlayout.identification;
namespace com.tormera.modules.nlayout.graph.info
{
	public interface InfoStore
	{
		void addVertexInfo(VertexInfo vertexInfo);
		void addEdgeInfo(EdgeInfo edgeInfo);
		Iterator getVerticesInfos();
		Iterator getEdgesInfos();
		bool thereIsNoEdgeInfo();
		bool thereIsNoVertexInfo();
		bool containsInfoForVertex(GraphElementId vertexId);
		bool containsInfoForEdge(GraphElementId edgeId);
	}
}
