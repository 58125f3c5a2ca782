using System;

namespace com.tormera.modules.nlayout.@event
{
		
	using com.tormera.modules.nlayout.identification;
	
	/// <summary> An interface to deal with the objects used in layout communication. Layout should always use
	/// the interface to create instances of the objects.
	/// </summary>
	public interface EventFactory
	{
		/// <summary>
		/// Layout code creates its request and response objects through this factory.
		/// </summary>
		LabelsResetedRequest createLabelsResetedRequest(GraphElementId edgeId);
		BodyPredictionRequest createBodyPredictionRequest(GraphElementId edgeId, java.awt.Point actionPoint, int movedElementNo, bool elementEssence);
		
	  PrintOptions createPrintOptions(java.awt.Dimension pageSize, java.awt.Dimension fieldSize);
	  
	  LayoutRequest createLayoutRequest();
	  /// <summary>
	  /// With no algorithm name given, the choice of algorithm is left to the layout side.
	  /// </summary>
	  LayoutRequest createLayoutRequest(System.String algorithmName);
	  
	  PartialLayoutRequest createPartialLayoutRequest();
	  
	  InnerLayoutRequest createInnerLayoutRequest();
	  InnerLayoutRequest createInnerLayoutRequest(GraphElementId parentId, System.String algorithmName);
		
		com.tormera.modules.nlayout.algorithm.ManagerResponse createManagerResponse();
	}
}
