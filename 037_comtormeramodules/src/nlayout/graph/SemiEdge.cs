/*
 * An edge whose start and end each may or may not be a vertex.
 */
namespace com.tormera.modules.nlayout.graph
{
	public interface SemiEdge : Edge
	{
		bool startIsVertex();
		bool endIsVertex();
	}
}
