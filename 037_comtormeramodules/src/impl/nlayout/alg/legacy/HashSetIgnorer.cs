/*
 * Tells a conflict check which element pairs to skip by looking the pair up in a HashSet of
 * Conflict objects. ignoreConflict fills one reused scratch Conflict with the pair and tests
 * membership, so a lookup allocates nothing. Matching relies on Conflict's equality and hash code.
 */
using com.ms.vjsharp.cor;
using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	[JavaInterfaces("1;com/tormera/modules/impl/nlayout/alg/legacy/geometry/ConflictIgnorer;")]
	public sealed class HashSetIgnorer : com.tormera.modules.impl.nlayout.alg.legacy.geometry.ConflictIgnorer
	{
		private java.util.HashSet conflicts;

		private Conflict tempConflict;

		public bool ignoreConflict(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element e1, com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element e2)
		{
			tempConflict.set(e1, e2);
			return conflicts.contains(tempConflict);
		}

		public void clear()
		{
			conflicts.clear();
		}

		public void addConflict(Conflict conflict)
		{
			// The conflict is stored as given. Changing it after adding can hide it from lookups,
			// because the set places entries by their hash at insertion.
			conflicts.add(conflict);
		}

		public HashSetIgnorer()
		{
			conflicts = new java.util.HashSet();
			tempConflict = new Conflict();
		}

		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227076)]
		public System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
