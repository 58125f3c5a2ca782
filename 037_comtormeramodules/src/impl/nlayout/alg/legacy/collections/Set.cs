namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
	/// <summary>Provides searching and counting operations. </summary>
	/// <seealso cref="com.tormera.modules.impl.nlayout.alg.legacy.collections.Container">
	/// </seealso>
	/// <seealso cref="com.tormera.modules.impl.nlayout.alg.legacy.collections.ComparableSet">
	/// </seealso>
	public interface Set:Container
	{
		
		/// <summary>Searches for the value of the <code>Container</code>
		/// that has same value as indicated by a given key. </summary>
		/// <param name="obj">- the key
		/// 
		/// </param>
		/// <returns> The found value
		/// </returns>
		object get(object obj);
		
		
		/// <summary>Adds the given value to the <code>Container.</code>
		/// 
		/// </summary>
		/// <param name="obj">- the value to add.
		/// 
		/// </param>
		/// <returns> if the value had already existed in the set than it returns the old value. 
		/// If there is no such a value in the set than put returns <code>null.</code>
		/// 
		/// </returns>
		object put(object obj);
		
		
		/// <summary>Removes all values equal to the specified value from this <code>Container.</code></summary>
		/// <param name="obj"> - the value to be removed.
		/// 
		/// </param>
		/// <returns> the number of values removed.
		/// 
		/// </returns>
		int remove(object obj);
		
		
		/// <summary>Remove n values from this <code>Container</code> equal to the specified value.</summary>
		/// <returns> The number of elements actually removed.
		/// </returns>
		int remove(object obj, int i);
		
		
		/// <summary>Counts the number of objects in the <code>Container</code> equal to the specified value.</summary>
		/// <param name="obj">- the specified value.
		/// 
		/// </param>
		/// <returns> the number of objects in the <code>Container</code> equal to the specified value.
		/// 
		/// </returns>
		int count(object obj);
		
		/// <summary>
		/// Declared again so a clone of a Set is typed through this interface. Callers should not
		/// assume whether the elements are shared or copied.
		/// </summary>
		object MemberwiseClone();
	}
}
