/*
 * Declares a cloneable, serializable collection contract: size and maxSize, emptiness, clearing,
 * element enumeration, start and finish ForwardIterators, add, and two remove overloads taking
 * enumerations. ToString, Equals and MemberwiseClone are redeclared so they belong to the
 * interface.
 */
using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
	[com.ms.vjsharp.cor.JavaInterface()]
	[com.ms.vjsharp.cor.JavaInterfaces("2;java/lang/Cloneable;java/io/Serializable;")]
	public interface Container : System.ICloneable, java.io.Serializable
	{
		new System.Object MemberwiseClone();
		new System.String ToString();
		bool Equals(System.Object obj);
		int size();
		int maxSize();
		bool isEmpty();
		void  clear();
		java.util.Enumeration elements();
		ForwardIterator start();
		ForwardIterator finish();
		System.Object add(System.Object obj);
		// success/unsuccess add
		System.Object remove(java.util.Enumeration enumeration);
		// removed obj/no any
		int remove(java.util.Enumeration enumeration, java.util.Enumeration enumeration1);
	}
}
