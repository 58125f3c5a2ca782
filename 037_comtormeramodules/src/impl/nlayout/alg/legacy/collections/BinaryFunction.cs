/*
 * Declares a serializable two-argument function object whose execute maps two objects to one
 * object result.
 */
using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
	
	[com.ms.vjsharp.cor.JavaInterface()]
	[com.ms.vjsharp.cor.JavaInterfaces("1;java/io/Serializable;")]
	public interface BinaryFunction : java.io.Serializable
	{
		System.Object execute(System.Object obj, System.Object obj1);
	}
}
