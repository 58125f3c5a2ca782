/*
 * Combines InputIterator and OutputIterator into a cursor that advances one or i steps, measures
 * distance to another ForwardIterator and returns a Container through getContainer.
 */
using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
	
	[com.ms.vjsharp.cor.JavaInterface()]
	[com.ms.vjsharp.cor.JavaInterfaces("2;com/tormera/modules/impl/nlayout/alg/legacy/collections/InputIterator;com/tormera/modules/impl/nlayout/alg/legacy/collections/OutputIterator;")]
	public interface ForwardIterator : InputIterator, OutputIterator
	{
		void  advance();
		
		void  advance(int i);
		
		int distance(ForwardIterator forwarditerator);
		
		new System.Object MemberwiseClone();
		Container getContainer();
	}
}
