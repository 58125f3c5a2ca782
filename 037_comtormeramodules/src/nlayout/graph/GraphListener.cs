/*
 * Callback with no arguments, signalling that a graph's content changed.
 */
namespace com.tormera.modules.nlayout.graph
{
	public interface GraphListener
	{
		void contentChanged();
	}
}
