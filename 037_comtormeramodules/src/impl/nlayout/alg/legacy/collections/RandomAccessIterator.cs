namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
	/// <summary>Template method of <code> Iterator</code> set . </summary>
	/// <remarks>Provides additional opeartion - calculation <a>Iterator</a> position. </remarks>
	/// <seealso cref="com.tormera.modules.impl.nlayout.alg.legacy.collections.BidirectionalIterator">
	/// </seealso>
	public interface RandomAccessIterator : BidirectionalIterator
	{
		
		/// <summary>Returns the  integer <a>Iterator</a> posiytion in an  underlying container. </summary>
		/// <returns> The <code> integer</code> value of container position pointed by
		/// current position of <code> Iterator</code>.
		/// 
		/// </returns>
		int  index();
		
		/// <summary>Returns true if this iterator points to a previous value than another.</summary>
		/// <param name="randomaccessiterator">- the target <code> RandomAccessIterator</code> to compare with.
		/// 
		/// </param>
		/// 
		/// <returns> <code> True</code>if this iterator points to a previous value
		/// than <code> randomaccessiterator.</code> <code> False</code> otherwise.
		/// 
		/// </returns>
		bool  less(RandomAccessIterator randomaccessiterator);
		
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
