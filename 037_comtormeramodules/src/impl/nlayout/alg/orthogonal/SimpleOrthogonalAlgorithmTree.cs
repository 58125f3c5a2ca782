/*
 * Exposes tree placement as an Algorithm: each doLayout call builds a fresh
 * SimpleOrthogonalAlgorithmImpl with FLD_TREE and returns its result.
 */
using com.tormera.modules.nlayout.algorithm;

namespace com.tormera.modules.impl.nlayout.alg.orthogonal
{
	public class SimpleOrthogonalAlgorithmTree : Algorithm
	{
		public virtual bool doLayout(ManagerRequest request, ManagerResponse response)
		{
			SimpleOrthogonalAlgorithmImpl algorithm =
				new SimpleOrthogonalAlgorithmImpl(SimpleOrthogonalAlgorithmImpl.FLD_TREE);

			return algorithm.doLayout(request, response);
		}
	}
}
