namespace com.tormera.modules.nlayout.@event
{
	
	using com.tormera.modules.nlayout.graph.info;
	using com.tormera.modules.nlayout.algorithm;   
	
	/// <summary> Layout response containing new positions of points to draw nodes and links. </summary>
	public interface LayoutResponse
	{
		/// <summary>
		/// The changed-flags read here follow the ManagerResponse that is set.
		/// </summary>
		void setManagerResponse(ManagerResponse managerResponse);
		
		bool getResult();
		void setResult(bool doLayoutResult);
		
		java.util.Iterator getVerticesInfos();
		
		java.util.Iterator getEdgesInfos();
		
		bool wereVertexPositionsChanged();
		bool wereVertexSizesChanged();
		bool wereEdgeStructuresChanged();
	}
}
