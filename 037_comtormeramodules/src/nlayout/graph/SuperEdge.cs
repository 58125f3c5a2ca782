/*
 * A graph element that exposes its branches only as an iterator of ids.
 */
using java.util;
using com.tormera.modules.nlayout.identification;
namespace com.tormera.modules.nlayout.graph
{
	public interface SuperEdge : GraphElement
	{
		Iterator getBranchesIds();
	}
}
