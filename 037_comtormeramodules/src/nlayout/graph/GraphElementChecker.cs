/*
 * A yes-or-no test applied to one graph element at a time.
 */
namespace com.tormera.modules.nlayout.graph
{
	public interface GraphElementChecker
	{
		bool checkCondition(GraphElement graphElement);
	}
}
