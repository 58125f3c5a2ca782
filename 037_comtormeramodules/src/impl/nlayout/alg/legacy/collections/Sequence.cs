namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
	/// <summary> A <code>Sequence</code> is a <code>Container</code> that guarantees O(1) access time to
	/// positions of objects designated by <code>Iterator</code>s that remain valid in any case
	/// except for the operation <code>remove</code> that removes element that does not
	/// belong to <code>Sequence</code> or was removed previously.
	/// 
	/// </summary>
	/// <seealso cref="com.tormera.modules.impl.nlayout.alg.legacy.collections.Container">
	/// </seealso>
	public interface Sequence:Container
	{
		
		/// <summary>
		/// Declared again here so a clone of a Sequence is typed through this interface rather than
		/// through Container.
		/// </summary>
		object MemberwiseClone();
		
		/// <summary>Returns a value at specified at a specified position.</summary>
		/// <param name="i">- position or value.</param>
		/// <returns> The value at the specified position.</returns>
		object at(int i);
		
		/// <summary>Sets a value at specified at a specified position.</summary>
		/// <param name="obj">- the value being put.
		/// </param>
		/// <param name="i">- the specified position.
		/// 
		/// </param>
		void  put(int i, object obj);
		
		/// <summary>Returns the object at the back of this <code>Sequence.</code></summary>
		/// <returns> The last element.
		/// 
		/// </returns>
		object back();
		
		/// <summary>Returns the object at the front of this <code>Sequence</code>.</summary>
		/// <returns> The first element of the <code>Sequence</code>.
		/// 
		/// </returns>
		object front();
		
		/// <summary>Push the specified value to the front of this <code>Sequence</code>.</summary>
		/// <param name="obj">- the appended value.
		/// 
		/// </param>
		void  pushFront(object obj);
		
		/// <summary>Removes the first element from this <code>Sequence.</code></summary>
		/// <returns> The first element of the <code>Sequence.</code>
		/// 
		/// </returns>
		object popFront();
		
		/// <summary>Push the specified value to the end of this <code>Sequence.</code></summary>
		/// <param name="obj">- the value being appended. </param>
		void  pushBack(object obj);
		
		/// <summary>Removes an the last element of this <code>Sequence.</code></summary>
		/// <returns> the last element of the <code>Sequence.</code>
		/// 
		/// </returns>
		object popBack();
		
		/// <summary>Removes all elements of the <code>Sequence</code> equal to the specified value.</summary>
		/// <param name="obj">- The value to remove from the <code>Sequence.</code>
		/// 
		/// </param>
		/// <returns> The number of elements removed.
		/// 
		/// </returns>
		int  remove(object obj);
		
		
		/// <summary>Removes n elements of the <code>Sequence</code> equal to the specified value.</summary>
		/// <param name="obj">- The value to remove from the Sequence.
		/// </param>
		/// <param name="i">- Maximum number of elements to remove.
		/// 
		/// </param>
		/// <returns> The number of elements removed.
		/// 
		/// </returns>
		int  remove(object obj, int i);
		
		
		/// <summary>Removes i elements of the <code>Sequence</code> , between indices <code>f</code>
		/// and <code>l</code>, from the <code>Sequence.</code>
		/// 
		/// </summary>
		/// <param name="obj">- The value to remove from the <code>Sequence.</code></param>
		/// <param name="f">- The inclusive index to begin removal at.</param>
		/// <param name="l">- The exclusive upper bound at which removal ends.
		/// 
		/// </param>
		/// <returns> The number of elements removed.
		/// 
		/// </returns>
		int  remove(int f, int l, object obj);
		
		/// <summary>Counts the number of objects in the <code>Sequence</code> equal to the specified value.</summary>
		/// <param name="obj">- The value to count.
		/// 
		/// </param>
		/// <returns> The number of elements that matched; zero if none matched.
		/// 
		/// </returns>
		int  count(object obj);
		
		
		/// <summary>Counts the number of objects in the <code>Sequence</code>,
		/// between indices <code>f</code> and <code>l</code> , equal
		/// to the specified value.
		/// 
		/// </summary>
		/// <param name="obj">- The value to count.</param>
		/// <param name="f">- The index to begin counting at.</param>
		/// <param name="l">- The exclusive index to stop counting at.
		/// 
		/// </param>
		/// <returns> The number of elements that matched; zero if none matched.
		/// 
		/// </returns>
		int  count(int f, int l, object obj);
		
		/// <summary>Replaces all elements of the <code>Sequence</code> equal to the specified value with another
		/// value.
		/// 
		/// </summary>
		/// <param name="first">- the case value.</param>
		/// <param name="second">- the replacing value.
		/// 
		/// </param>
		/// <returns> The number of elements replaced.
		/// 
		/// </returns>
		int  replace(object first, object second);
		
		
		/// <summary>Replaces the elements of the <code>Sequence</code>, between indices <code>f</code>
		/// and <code>l</code>, equal to the specified value with another value.
		/// 
		/// </summary>
		/// <param name="f">- The index to begin replacing at.</param>
		/// <param name="l">- The exclusive index to stop replacing at.</param>
		/// <param name="first">- the case value.</param>
		/// <param name="second">- the replacing value.
		/// 
		/// </param>
		/// <returns> The number of elements replaced.
		/// 
		/// </returns>
		int  replace(int f, int l, object first, object second);
		
		/// <summary>Tests if a specified object is in this <code>Sequence</code>.</summary>
		/// <param name="obj">- the object.
		/// 
		/// </param>
		/// <returns> <code>true</code> if the specified object is an element of this
		/// <code>Sequence;</code> <code>false</code> otherwise.
		/// 
		/// </returns>
		bool  contains(object obj);
		
		
		/// <summary>Searches for the first element of the <code>Sequence</code>
		/// that has same value as indicated by a given key. </summary>
		/// <param name="obj">- the key
		/// 
		/// </param>
		int  indexOf(object obj);
		
		/// <summary>Searches for the first element of the <code>Sequence</code> at a position
		/// between two given indices
		/// that has same value as indicated by a given key.  </summary>
		/// <param name="obj">- the key
		/// </param>
		/// <param name="f">- The index where to begin the search.
		/// </param>
		/// <param name="l">- The exclusive index where to stop the search.
		/// 
		/// </param>
		int  indexOf(int f, int l, object obj);
	}
}
