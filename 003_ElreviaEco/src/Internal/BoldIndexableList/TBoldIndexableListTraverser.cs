using System;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldIndex;

namespace Elrevia.Eco.Internal.BoldIndexableList
{
	public partial class TBoldUnOrderedIndexableList
	{
		internal void SetOption(TBoldIndexableListOptionsSet Option, bool Value)
		{
			if (Value) FOptions |= Option; else FOptions &= ~Option;
		}

		internal void SetOwnsEntries(bool Value) => SetOption(TBoldIndexableListOptionsSet.iloOwnsEntries, Value);
		internal void SetKnowsSupportsNil(bool Value) => SetOption(TBoldIndexableListOptionsSet.iloKnowsSupportsNil, Value);
		internal void SetSupportsNil(bool Value) => SetOption(TBoldIndexableListOptionsSet.iloSupportsNil, Value);

		/// <summary>Frees the indexes, and the entries when the list owns them.</summary>
		public virtual void Dispose()
		{
			if (Disposed_) return;
			Disposed_ = true;
			FOptions |= TBoldIndexableListOptionsSet.iloDestroying;
			Clear();
			FIndexes = null;
		}

		public class dt : ClassReference
		{
			public dt()
			{
				FInstanceTypeHandle = typeof(TBoldUnOrderedIndexableList).TypeHandle;
			}
		}
	}

	/// <summary>
	/// Walks the items of an indexable list through the traverser of one of its indexes.
	/// </summary>
	public class TBoldIndexableListTraverser
	{
		readonly TBoldIndexTraverser indexTraverser;

		public TBoldIndexableListTraverser(TBoldIndexTraverser IndexTraverser)
		{
			indexTraverser = IndexTraverser;
		}

		public bool EndOfList => indexTraverser.EndOfList;
		public object Item => indexTraverser.Item;
		public void Next() => indexTraverser.Next();
		public void Free() => indexTraverser.Free();
	}

	public class Unit
	{
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndex.Unit).TypeHandle);
		}

		/// <summary>
		/// Keeps the slot at which every list of one kind adds its index: the first list sets it,
		/// the others must add theirs at the same slot.
		/// </summary>
		public static void SetIndexVariable(ref int IndexVariable, int Index)
		{
			if (IndexVariable == -1) IndexVariable = Index;
			else if (IndexVariable != Index) throw new Elrevia.Vcl.SysUtils.EAssertionFailed("Assertion failure");
		}
	}
}
