/*
 * Main entry point for layout work, holding an id generator, property manager and diagram type set
 * through its setters. Callers report vertex, edge and group changes through the created,
 * reshaped, deleted and updated methods, and request full, initial, partial or inner layouts.
 * Incremental methods return the adjusted element info or an InfoStore, while full layouts return
 * a LayoutResponse. Methods marked with JavaThrownExceptions can raise MethodCannotBeApplied.
 */
namespace com.tormera.modules.nlayout
{
	using com.ms.vjsharp.cor;

	using com.tormera.modules.nlayout.uml; 
	
	using com.tormera.modules.nlayout.graph.info;
	using com.tormera.modules.nlayout.identification;
	using com.tormera.modules.nlayout.algorithm;
	
	using com.tormera.modules.nlayout.@event;
	using com.tormera.modules.nlayout.adjustment;
	
	public interface LayoutManager
	{
		void setIdGenerator(IdGenerator idGenerator);
		void setPropertyManager(PropertyManager propertyManager);
		DiagramType getDiagramType();
		void setDiagramType(DiagramType diagramType);
		
		
		[JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		VertexInfo vertexCreated(VertexInfo vertexInfo, bool avoidOverlapping);
		
		
		[JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		InfoStore vertexReshaped(VertexInfo vertexInfo, bool avoidOverlapping);
		
		void vertexDeleted(GraphElementId vertexId);
		
		
		[JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		EdgeInfo edgeCreated(EdgeInfo edgeInfo, bool isBodyCalculationRequired);
		void edgeDeleted(GraphElementId edgeId);
		
		
		[JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		EdgeInfo labelsReseted(LabelsResetedRequest request);
		EdgeInfo bodyPredictionUtil(BodyPredictionRequest request);
		
		
		/// <summary>
		/// Group variants take and return an InfoStore covering several elements at once, with
		/// separate flags for vertex overlap and edge body recalculation.
		/// </summary>
		InfoStore selectedGroupCreated(InfoStore createdElements, bool avoidVertexOverlapping, bool recalculateEdgeBody);
		
		InfoStore selectedGroupReshaped(InfoStore reshapedElements, bool avoidVertexOverlapping, bool recalculateEdgeBody);
		
 		void selectedGroupDeleted(java.util.List deletedElementsIds);
		void selectedGroupUpdated(InfoStore updatedElements);
		
		
		/// <summary>
		/// Both take a LayoutRequest, which can name an algorithm, and return a LayoutResponse that
		/// lists vertex and edge infos along with changed flags.
		/// </summary>
		LayoutResponse doLayout(LayoutRequest request);
		LayoutResponse doInitialLayout(LayoutRequest request);
		
		
 		[JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		InfoStore orderEdges(java.util.List edgesIdsToOrder);
		
		
 		/// <summary>
 		/// The request carries its own InfoStore and per-vertex resize permissions.
 		/// </summary>
 		[JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		InfoStore doPartialLayout(PartialLayoutRequest request);
		
 		[JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		LayoutResponse doLayoutWith(LayoutRequest request);
		
		[JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		InnerLayoutResponse doInnerLayout(InnerLayoutRequest request);
		
 		[JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		InfoStore alignVertices(java.util.List verticesIdsToAlign, sbyte alignSide);
		
		
		[JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		InfoStore arrangeVertives(java.util.List verticesIdsToArange, java.awt.Point guidePoint);
		
			
		/// <summary>
		/// Representation code, an sbyte like the one taken by Edge.setRepresentation.
		/// </summary>
		void setEdgeRepresentation(sbyte edgeRepresentation);
		java.util.List getAlgorithmsNames();
		
	}
}
