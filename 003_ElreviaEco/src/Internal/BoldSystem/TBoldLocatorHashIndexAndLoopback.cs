/*
 * Supplies the locator-keyed hash index that locator lists use for membership tests. Also supplies
 * a loopback that passes every member and object request straight to the content it was built
 * with.
 */
using System.Diagnostics;
using System.Windows.Forms;
using Elrevia.Data.Common;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Eco;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldHashIndexes;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldIndex;
using Elrevia.Eco.Internal.BoldIndexableList;
using Elrevia.Eco.Internal.BORepresentationConst;
using Elrevia.Eco.ObjectImplementation;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.UmlRt;
using Elrevia.Vcl;

namespace Elrevia.Eco.Internal.BoldSystem
{
	// unit BoldSystem

	public class TBoldLocatorHashIndex : TBoldObjectHashIndex
	{
		protected internal override object ItemAsKeyObject(object Item)
		{
			// Each locator is its own key, so a lookup finds the stored entry that is the same
			// locator. A non-locator only trips a debug assertion.
			if (!(Item is TBoldObjectLocator)) System.Diagnostics.Debug.Assert(false, "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas(7024): " + "Assertion failure"); return Item;
		}
		public TBoldObjectLocator FindLocatorByLocator(TBoldObjectLocator BoldObjectLocator)
		{
			return Find(BoldObjectLocator) as TBoldObjectLocator;
		}
	}

	public class TBoldLoopback : ILoopBack, IObjectProvider
	{
		/// <summary>
		/// Every loopback call is forwarded unchanged to this content.
		/// </summary>
		internal IContent content;

		public object get_MemberByIndex(int index)
		{
			return content.get_MemberByIndex(index);
		}
		public void set_MemberByIndex(int index, object value)
		{
			content.set_MemberByIndex(index, value);
		}
		public IObject AsIObject()
		{
			return content.AsIObject();
		}
		public TBoldLoopback(IContent content)
		{
			this.content = content;
		}
	}
}
