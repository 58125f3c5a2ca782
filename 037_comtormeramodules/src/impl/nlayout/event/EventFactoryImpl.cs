/*
 * Builds the objects of the layout event interface, such as layout, partial, inner and label
 * requests, manager responses and print options. Each method constructs a new implementation
 * object from its arguments and returns it as the interface type. The factory keeps no state, so
 * every call returns a fresh object.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.awt;
using java.lang;
using java.util;
using com.tormera.modules.impl.nlayout.algorithm;
using com.tormera.modules.impl.nlayout.graph;
using com.tormera.modules.impl.nlayout.graph.info;
using com.tormera.modules.impl.nlayout.identification;
using com.tormera.modules.impl.nlayout.util;
using com.tormera.modules.impl.nlayout.util.operation;
using com.tormera.modules.nlayout.algorithm;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.impl.nlayout.@event;
using com.tormera.modules.nlayout.@event;

namespace com.tormera.modules.impl.nlayout.@event
{
	
	[JavaInterfaces("1;com/tormera/modules/nlayout/event/EventFactory;")]
	public class EventFactoryImpl : EventFactory
	{
		public virtual LabelsResetedRequest createLabelsResetedRequest(GraphElementId edgeId)
		{
			// The one-argument constructor leaves the label list null until addLabelInfo is called
			// on the request.
			return new LabelsResetedRequestImpl(edgeId);
		}
		
		public virtual BodyPredictionRequest createBodyPredictionRequest(GraphElementId edgeId, java.awt.Point actionPoint, int movedElementNo, bool elementEssence)
		{
			// All four arguments go to the constructor unchanged, in the same order.
			return new BodyPredictionRequestImpl(edgeId, actionPoint, movedElementNo, elementEssence);
		}
		
		public virtual LayoutRequest createLayoutRequest()
		{
			// Both the algorithm name and the print options start as null here.
			return new LayoutRequestImpl();
		}
		
		public virtual LayoutRequest createLayoutRequest(System.String algorithmName)
		{
			return new LayoutRequestImpl(algorithmName);
		}
		
		public virtual PartialLayoutRequest createPartialLayoutRequest()
		{
			// The request comes back with an empty info store already created, and vertex resizing
			// is allowed by default.
			return new PartialLayoutRequestImpl();
		}
		
		public virtual InnerLayoutRequest createInnerLayoutRequest()
		{
			return new InnerLayoutRequestImpl();
		}
		
		public virtual InnerLayoutRequest createInnerLayoutRequest(GraphElementId parentId, System.String algorithmName)
		{
			return new InnerLayoutRequestImpl(parentId, algorithmName);
		}


		public virtual ManagerResponse createManagerResponse()
		{
			// The fully qualified name picks the implementation in the algorithm package.
			return new com.tormera.modules.impl.nlayout.algorithm.ManagerResponseImpl();
		}
		
		/// <summary>
		/// Создает объект, содержащий в себе поля страницы печати.
		/// 
		/// </summary>
		/// <param name="pageSize">размеры страницы печати
		/// </param>
		/// <param name="fieldSize">размер рабочего поля
		/// </param>
		/// <returns> созданный объект
		/// </returns>
		public virtual PrintOptions createPrintOptions(java.awt.Dimension pageSize, java.awt.Dimension fieldSize)
		{
			// Both Dimension objects are kept by reference, so the width and height setters on the
			// options change the caller's own objects.
			return new PrintOptionsImpl(pageSize, fieldSize);
		}
	}
}
