/*
 * Extends ForwardIterator with retreat by one or i steps, current and indexed get, and indexed
 * put, and redeclares MemberwiseClone as a public member.
 */
using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
	
	[com.ms.vjsharp.cor.JavaInterface()]
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/impl/nlayout/alg/legacy/collections/ForwardIterator;")]
	public interface BidirectionalIterator : ForwardIterator
	{
		new System.Object MemberwiseClone();
		
		void  retreat();
		
		void  retreat(int i);
		
		// success/unsuccess retreat
		System.Object get(int i);
		
		System.Object get();
		
		void  put(int i, System.Object obj);
	}
}
