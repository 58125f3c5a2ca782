using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
	/// <summary>Defines a criterion for searching inside <code>Container</code></summary>
	public interface UnaryPredicate:java.io.Serializable
	{
		
		/// <summary>Check if the given value satisfies a set criteria .</summary>
		/// <param name="obj">- a value to check
		/// </param>
		/// <returns><code>true</code>if given value satisfies a set criteria;
		/// <code>false</code> otherwise.
		/// 
		/// </returns>
		bool execute(object obj);
	}
}
