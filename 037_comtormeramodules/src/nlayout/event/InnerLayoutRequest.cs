using System;

namespace com.tormera.modules.nlayout.@event
{
	
	using com.tormera.modules.nlayout.identification;
	
	/// <summary> Request for doing layout of the element that is parentId for some group</summary>
	public interface InnerLayoutRequest
	{
		/// <summary>
		/// The parent element is laid out with the named algorithm.
		/// </summary>
		void setParent(GraphElementId parentId);
		GraphElementId getParent();

		System.String getAlgorithmName();
		void setAlgorithmName(System.String algorithmName);
	}
}
