/*
 * Algorithm entry point that hands each doLayout call to a new SimpleOrthogonalAlgorithmImpl built
 * with argument 2 and returns its result; no state is kept between calls.
 */
using com.tormera.modules.nlayout.algorithm;

namespace com.tormera.modules.impl.nlayout.alg.orthogonal
{
    public class SimpleOrthogonalAlgorithmBalanced : Algorithm
    {
        public virtual bool doLayout(ManagerRequest request, ManagerResponse response)
        {
            SimpleOrthogonalAlgorithmImpl algImpl = new SimpleOrthogonalAlgorithmImpl(2);
            return algImpl.doLayout(request, response);
        }
        public SimpleOrthogonalAlgorithmBalanced() : base()
        {
        }
    }
}
