/*
 * Class references for the string key and the two abstract hash indexes, each recording its type's
 * handle. A class hash index must map every item to a key class.
 */
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BoldHashIndexes
{
	public partial class TBoldStringKey
	{
		public class dv : ClassReference
		{
			public static readonly dv bgh = new dv();
			public dv() { FInstanceTypeHandle = typeof(TBoldStringKey).TypeHandle; }
		}
	}

	public abstract partial class TBoldObjectHashIndex
	{
		public class dy : ClassReference
		{
			public dy() { FInstanceTypeHandle = typeof(TBoldObjectHashIndex).TypeHandle; }
		}
	}

	public abstract partial class TBoldClassHashIndex
	{
		/// <summary>
		/// Each concrete class hash index decides which class reference keys a given item.
		/// </summary>
		protected internal abstract ClassReference ItemAsKeyClass(object Item);

		public class dz : ClassReference
		{
			public dz() { FInstanceTypeHandle = typeof(TBoldClassHashIndex).TypeHandle; }
		}
	}

	public class Unit
	{
		static Unit()
		{
			// The index unit's static setup runs before any use of this unit.
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndex.Unit).TypeHandle);
		}
	}
}
