/*
 * Single access point to the module's factories for graph elements, traversals, identifiers,
 * property descriptors, layout objects and events. Callers fetch a factory here and then create
 * objects through it.
 */
namespace com.tormera.modules.nlayout
{
	using com.tormera.modules.nlayout.graph;
	using com.tormera.modules.nlayout.graph.structure;
	using com.tormera.modules.nlayout.adjustment;
	using com.tormera.modules.nlayout.identification;
	using com.tormera.modules.nlayout.@event;
	
	public interface LayoutFactoryManager
	{

	 	GraphElementFactory getGraphElementFactory();

		TraversalFactory getTraversalFactory();
		
		IdentificationFactory getIdentificationFactory();
		
		PropertyDescriptorFactory getPropertyDescriptorFactory();

	 	LayoutFactory getLayoutFactory();
		
		EventFactory getEventFactory();
		
	}
}
