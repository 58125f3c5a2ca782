/*
 * Binary predicate that is true when the first object's Equals accepts the second.
 */
using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
	public sealed class EqualTo: BinaryPredicate
	{
		public bool execute(object obj, object obj1)
		{
			return obj.Equals(obj1);
		}
	
		public EqualTo()
		{
		}
	}
}
