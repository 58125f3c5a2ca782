/*
 * Declares process, unprocess and isProcessed for types whose processed state can be queried.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	[com.ms.vjsharp.cor.JavaInterface()]
	public interface Processible
	{
		void  process();
		
		void  unprocess();
		
		bool isProcessed();
	}
}
