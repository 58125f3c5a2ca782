/*
 * Declares a serializable two-argument test whose execute takes two objects and returns a boolean.
 */
using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
	
	[com.ms.vjsharp.cor.JavaInterface()]
	[com.ms.vjsharp.cor.JavaInterfaces("1;java/io/Serializable;")]
	public interface BinaryPredicate : java.io.Serializable
	{
		bool execute(System.Object obj, System.Object obj1);
	}
}
