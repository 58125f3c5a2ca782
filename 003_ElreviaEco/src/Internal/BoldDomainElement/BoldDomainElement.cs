/*
 * Wraps a domain element together with a proxy mode, and keeps an unordered collection of domain
 * elements that it does not own. Membership is tested through a hash index keyed on the element
 * itself. The collection registers that index in its constructor under the static Unit.IndexSlot,
 * and Includes reads the index back from that same slot.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldEcoSpaceLists;
using Elrevia.Eco.Internal.BoldHashIndexes;
using Elrevia.Eco.Internal.BoldIndex;
using Elrevia.Eco.Internal.BoldIndexableList;
using Elrevia.Eco.Internal.BORepresentationConst;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldDomainElement
{
	// unit BoldDomainElement

	public class TBoldDomainElement_Proxy
	{
		internal TBoldDomainElementProxyMode mode;
		internal TBoldDomainElement proxedElement;

		/// <summary>
		/// Always throws EBoldInternal, formatting sUnsupportedMode with this proxy's runtime class
		/// name, the caller's function name and the mode as a number, so a caller can reject a mode
		/// it does not handle.
		/// </summary>
		protected internal void UnsupportedMode(TBoldDomainElementProxyMode Mode, string Func)
		{
			throw new EBoldInternal(Elrevia.Eco.Internal.BORepresentationConst.Unit.sUnsupportedMode, new object[] {Elrevia.Delphi.System.TObjectHelper.ClassName(Elrevia.Delphi.System.TObjectHelper.ClassType(this)), Func, (sbyte)(byte)Mode}, default(afv));
		}
		public TBoldDomainElement_Proxy(TBoldDomainElement ProxedElement, TBoldDomainElementProxyMode Mode)
		{
			proxedElement = ProxedElement; mode = Mode;
		}
		[Browsable(false)]
		public TBoldDomainElement ProxedElement
		{
			get
			{
				return proxedElement;
			}
		}
		[Browsable(false)]
		public TBoldDomainElementProxyMode Mode
		{
			get
			{
				return mode;
			}
		}
	}

	public class TBoldDomainElementCollection : TBoldUnOrderedIndexableList
	{
		protected internal override TBoldIndexableListTraverser CreateTraverserInstance(TBoldIndexTraverser IndexTraverser)
		{
			return new TBoldDomainElementCollectionTraverser(IndexTraverser);
		}
		public TBoldDomainElementCollection()
		{
			// AddIndex's result and the static Unit.IndexSlot, which every collection shares, both
			// go to SetIndexVariable; Includes later reads its index from that slot.
			OwnsEntries = false; Elrevia.Eco.Internal.BoldIndexableList.Unit.SetIndexVariable(ref Unit.IndexSlot, AddIndex(new TBoldDomainElementCollectionIndex()));
		}
		public void Add(TBoldDomainElement item)
		{
			base.Add(item);
		}
		public bool Includes(TBoldDomainElement item)
		{
			// The hash index keys each entry by the entry object, so an element counts as included
			// only when that same instance was added. The type check only reports in debug builds.
			if (!(this[Unit.IndexSlot] is TBoldDomainElementCollectionIndex)) System.Diagnostics.Debug.Assert(false, "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldDomainElement.pas(174,11): " + "Assertion failure"); return (this[Unit.IndexSlot] as TBoldDomainElementCollectionIndex).FindByObject(item) != null;
		}
		public new TBoldDomainElementCollectionTraverser CreateTraverser()
		{
			// The cast relies on CreateTraverserInstance above producing this traverser type; any
			// other type yields null and trips the debug assertion.
			TBoldDomainElementCollectionTraverser j = base.CreateTraverser() as TBoldDomainElementCollectionTraverser; if (j == null) System.Diagnostics.Debug.Assert(false, "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldDomainElement.pas(169,9): " + "Assertion failure"); return j;
		}
	}

	public class TBoldDomainElementCollectionTraverser : TBoldIndexableListTraverser
	{
		internal TBoldDomainElement GetItem()
		{
			if (!(base.Item is TBoldDomainElement)) System.Diagnostics.Debug.Assert(false, "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldDomainElement.pas(192,9): " + "Assertion failure"); return base.Item as TBoldDomainElement;
		}
		[Browsable(false)]
		public new TBoldDomainElement Item
		{
			get
			{
				return GetItem();
			}
		}
		public TBoldDomainElementCollectionTraverser(TBoldIndexTraverser IndexTraverser) : base (IndexTraverser) { }
	}

	internal class TBoldDomainElementCollectionIndex : TBoldObjectHashIndex
	{
		/// <summary>
		/// Each entry is its own key, so FindByObject in Includes matches by element instance.
		/// </summary>
		protected internal override object ItemAsKeyObject(object Item)
		{
			return Item;
		}
	}
}
