namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	/// <summary>A layouter of the legacy engine: automatic, incremental or semiautomatic.</summary>
	public interface AbstractLayouter : com.tormera.modules.impl.nlayout.alg.legacy.service.layout.Layouter
	{
	}
}
