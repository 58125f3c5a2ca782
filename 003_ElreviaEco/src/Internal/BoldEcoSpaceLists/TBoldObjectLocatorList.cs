/*
 * Holds object locators in order without owning them and answers membership tests. Short lists are
 * scanned; longer ones use a locator hash index created on first need. EnsureLazyCreateIndexes
 * also forces that index, and InitMembersIndex calls it, so the locator index exists before any
 * members index is added.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldEcoSpaceLists;
using Elrevia.Eco.Internal.BoldHashIndexes;
using Elrevia.Eco.Internal.BoldIndex;
using Elrevia.Eco.Internal.BoldIndexableList;
using Elrevia.Eco.Internal.BORepresentationConst;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldEcoSpaceLists
{
	// unit BoldEcoSpaceLists

	public class TBoldObjectLocatorList : TBoldObjectAttributeIndexList
	{
		internal TBoldLocatorHashIndex GetLocatorIndex()
		{
			// The locator index is added only while the list has no unordered index, and its slot
			// goes into the static Unit.SecondIndexSlot.
			if (UnorderedIndexCount == 0) Elrevia.Eco.Internal.BoldIndexableList.Unit.SetIndexVariable(ref Unit.SecondIndexSlot, AddIndex(new TBoldLocatorHashIndex())); return GetIndex(Unit.SecondIndexSlot) as TBoldLocatorHashIndex;
		}
		internal TBoldObjectLocator GetLocator(int index)
		{
			return base[index] as TBoldObjectLocator;
		}
		internal void SetLocator(int index, TBoldObjectLocator value)
		{
			base[index] = value;
		}
		internal bool IsLocatorInList(TBoldObjectLocator Locator)
		{
			// Null is never found. With up to 10 entries IndexOf scans the list; from 11 on, the
			// hash index is used and created if needed. Example: Count 10 runs the scan, while
			// Count 11 calls FindLocatorByLocator.
			bool k = Locator != null; if (k) if (Count > 10) k = LocatorIndex.FindLocatorByLocator(Locator) != null; else k = !(IndexOf(Locator) == -1); return k;
		}
		internal TBoldLocatorHashIndex LocatorIndex
		{
			get
			{
				return GetLocatorIndex();
			}
		}
		protected internal override void EnsureLazyCreateIndexes()
		{
			base.EnsureLazyCreateIndexes();
			GetLocatorIndex();
		}
		public TBoldObjectLocatorList()
		{
			SetIndexCapacity(1); OwnsEntries = false;
		}
		public void Add(TBoldObjectLocator NewLocator)
		{
			base.Add(NewLocator);
		}
		public TBoldObjectLocatorList Clone()
		{
			// The copy holds the same locators in the same order; no members index is set up on
			// it.
			TBoldObjectLocatorList result = new TBoldObjectLocatorList();
			for (int i = 0; i < Count; i++)
				result.Add(this[i]);
			return result;
		}
		public void Ensure(TBoldObjectLocator NewLocator)
		{
			// Adds the locator only when it is absent, so repeated calls leave one entry.
			if (!(get_LocatorInList(NewLocator))) Add(NewLocator);
		}
		[IndexerName("Locators")]
		[Browsable(false)]
		public new TBoldObjectLocator this[int index]
		{
			get
			{
				return GetLocator(index);
			}
			set
			{
				SetLocator(index, value);
			}
		}
		/// <summary>The locator's place in the list, -1 when it is not in it.</summary>
		public int cpj(TBoldObjectLocator Locator)
		{
			return IndexOf(Locator);
		}
		[SpecialName]
		public bool get_LocatorInList(TBoldObjectLocator Locator)
		{
			return IsLocatorInList(Locator);
		}
	}
}
