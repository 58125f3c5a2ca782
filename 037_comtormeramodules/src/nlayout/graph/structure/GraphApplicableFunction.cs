/*
 * Callback given one traversed graph element at a time.
 */
namespace com.tormera.modules.nlayout.graph.structure
{
	public interface GraphApplicableFunction
	{
		void doSomething(TraversedGraphElement graphElement);
	}
}
