/*
 * Creates layout managers for a diagram type and property manager, builds algorithm info from a
 * service, and exposes the algorithm registry.
 */
namespace com.tormera.modules.nlayout
{
	using com.tormera.modules.nlayout.uml; 
	using com.tormera.modules.nlayout.adjustment;
	
	public interface LayoutFactory
	{
		LayoutManager createLayoutManager(DiagramType type, PropertyManager propertyManager);
		AlgorithmInfo createAlgorithmInfo(LService service);
		AlgorithmsKeeper getAlgorithmsKeeper();
	}
}
