/*
 * Base record holding an element's id, its parent's id and a synchronized flag.
 */
using com.tormera.modules.nlayout.identification;
namespace com.tormera.modules.nlayout.graph.info
{
	public interface GraphElementInfo
	{
		GraphElementId getId();
		void setId(GraphElementId id);
		GraphElementId getParentId();
		void setParentId(GraphElementId id);
		bool isSynchronized();
		void setSynchronized(bool isSynchronized);
	}
}
