/*
 * Wraps one graph element for a traversal; the element can be replaced.
 */
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;
namespace com.tormera.modules.nlayout.graph.structure
{
	public interface TraversedGraphElement
	{
		GraphElement getGraphElement();
		void setGraphElement(GraphElement element);
		GraphElementId getId();
	}
}
