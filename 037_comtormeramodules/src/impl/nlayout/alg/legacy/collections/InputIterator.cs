/*
 * Declares a cloneable Enumeration cursor that reports atBegin and atEnd, returns the current
 * element with get, and advances one or i steps.
 */
using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
	[com.ms.vjsharp.cor.JavaInterface()]
	[com.ms.vjsharp.cor.JavaInterfaces("2;java/util/Enumeration;java/lang/Cloneable;")]
	public interface InputIterator : java.util.Enumeration, System.ICloneable
	{
		bool atBegin();
		bool atEnd();
		System.Object get();
		
		void  advance();
		
		void  advance(int i);
		
		new System.Object MemberwiseClone();
	}
}
