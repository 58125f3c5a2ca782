using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
	/// <summary>Template method of <code> Iterator</code> set. </summary>
	/// <remarks>Supports following navigation methods:
	/// <ul>
	/// <li> Move straight to the next element(if it exists).
	/// <li> Move to a specified position relative to the current one
	/// (negative positions mean backward direction).
	/// </ul>
	/// 
	/// </remarks>
	/// <seealso cref="com.tormera.modules.impl.nlayout.alg.legacy.collections.Iterator">
	/// </seealso>
	public interface OutputIterator : ICloneable
	{
		
		/// <summary>Writes an object to the position defined by the current value of this iterator.</summary>
		/// <param name="obj">
		/// </param>
		void  put(System.Object obj);
		
		/// <summary>Moves this iterator to next position(C++ ++it). </summary>
		void  advance();
		
		/// <summary>Moves this iterator to value which is i more than the current one(C++ it += i).</summary>
		/// <param name="i">- difference value.
		/// 
		/// </param>
		void  advance(int i);
		
		/// <summary>Creates and returns a copy of this object. </summary>
		/// <remarks>The precise meaning of "copy"  may depend on the class of the object.
		/// 
		/// The general intent is that, for any object <code> x</code>,
		/// the expression: <br><code> x.clone() != x</code> <br>will be true, and that
		/// the expression: <br><code> x.clone().getClass() == x.getClass()</code>
		/// <br>will be <code> true</code>, but these are not absolute requirements.
		/// While it is typically the case that: <br><code> x.clone().equals(x)</code>
		/// <br>will be<code> false</code>.
		/// 
		/// </remarks>
		object MemberwiseClone();
	}
}
