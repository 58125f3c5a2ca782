/*
 * Implements the layout algorithm interface by handing each layout call to a newly built
 * SimpleOrthogonalAlgorithmImpl, and supplies Java-style clone and string conversion through the
 * runtime's object helpers.
 */
namespace com.tormera.modules.impl.nlayout.alg.orthogonal
{


[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/algorithm/Algorithm;")]
public class SimpleOrthogonalAlgorithmDummy : com.tormera.modules.nlayout.algorithm.Algorithm
{
    public virtual bool doLayout(com.tormera.modules.nlayout.algorithm.ManagerRequest request, com.tormera.modules.nlayout.algorithm.ManagerResponse response)
    {
        // A new implementation is created on every call, so this object keeps no layout state
        // between calls.
        com.tormera.modules.impl.nlayout.alg.orthogonal.SimpleOrthogonalAlgorithmImpl _impl = new com.tormera.modules.impl.nlayout.alg.orthogonal.SimpleOrthogonalAlgorithmImpl(0);
        return _impl.doLayout(request, response);
    }
    [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
    [com.ms.vjsharp.cor.JavaFlags(4227076)]
    public virtual object MemberwiseClone()
    {
        // The helper's result is discarded; only the base class's shallow copy is returned.
        com.ms.vjsharp.lang.ObjectImpl.clone(this);
        return base.MemberwiseClone();
    }
    [com.ms.vjsharp.cor.JavaFlags(4227073)]
    public override System.String ToString()
    {
        return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
    }
    public SimpleOrthogonalAlgorithmDummy()
    {
    }
}
}
