/*
 * A traversal callback that also hands back a result.
 */
namespace com.tormera.modules.nlayout.graph.structure
{
	public interface GraphApplicableFunctionWithResult : GraphApplicableFunction
	{
		System.Object getResult();
	}
}
