/*
 * Request for a partial layout, carrying an InfoStore of elements plus resize permissions: a
 * default permission and per-vertex allow and forbid entries. The two isVertex methods query these
 * entries separately.
 */
namespace com.tormera.modules.nlayout.@event
{
	using com.tormera.modules.nlayout.graph.info;
	using com.tormera.modules.nlayout.identification;
	
	public interface PartialLayoutRequest
	{
		void setDefaultResizePermission(bool defaultResizePermission);
		bool getDefaultResizePermission();

		void forbidResizeVertex(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
		
		void allowResizeVertex(com.tormera.modules.nlayout.identification.GraphElementId vertexId);

		bool isVertexAllowedToBeResized(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
		
		bool isVertexFordibbenToBeResized(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
			
		InfoStore getInfoStore();
	}
}
