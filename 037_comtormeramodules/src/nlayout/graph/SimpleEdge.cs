/*
 * An edge between two vertices, with a settable hierarchical flag.
 */
namespace com.tormera.modules.nlayout.graph
{
	public interface SimpleEdge : Edge
	{
		Vertex getStartVertex();
		Vertex getEndVertex();
		bool isHierarchical();
		void setHierarchical(bool isHierarchical);
	}
}
