/*
 * Creates Traverse records and hands out a TraversalCenter.
 */
namespace com.tormera.modules.nlayout.graph.structure
{
	public interface TraversalFactory
	{
		Traverse createTraverse();
		TraversalCenter getTraversalCenter();
	}
}
