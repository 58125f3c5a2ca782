using System.Diagnostics;
using System.Windows.Forms;
using Elrevia.Data.Common;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Eco;
using Elrevia.Eco.AbstractAttributeValues;
using Elrevia.Eco.Internal.BoldBDE;
using Elrevia.Eco.Internal.BMUpdator;
using Elrevia.Eco.Internal.BoldCheckLists;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldDpoManager;
using Elrevia.Eco.Internal.BoldElementList;
using Elrevia.Eco.Internal.BoldENode;
using Elrevia.Eco.Internal.BoldHashIndexes;
using Elrevia.Eco.Internal.BoldHashTable;
using Elrevia.Eco.Internal.BoldHolders;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldIdAccess;
using Elrevia.Eco.Internal.BOIdlist;
using Elrevia.Eco.Internal.BoldIndex;
using Elrevia.Eco.Internal.BoldIndexableList;
using Elrevia.Eco.Internal.BoldMemento;
using Elrevia.Eco.Internal.BoldMethodReps;
using Elrevia.Eco.Internal.BOMetaDef;
using Elrevia.Eco.Internal.BOMetaDefBuilder;
using Elrevia.Eco.Internal.BoldOid;
using Elrevia.Eco.Internal.BoldPropertyAccess;
using Elrevia.Eco.Internal.BORepresentationConst;
using Elrevia.Eco.Internal.BORepresentationRes;
using Elrevia.Eco.Internal.BoldReps;
using Elrevia.Eco.Internal.BoldRules;
using Elrevia.Eco.Internal.BOSystemIF;
using Elrevia.Eco.Internal.BoldTid;
using Elrevia.Eco.Internal.BoldUMLModel;
using Elrevia.Eco.Internal.BoldWeaklyList;
using Elrevia.Eco.Internal.DBAccess;
using Elrevia.Eco.Internal.ModelPersistence;
using Elrevia.Eco.Internal.NameConversion;
using Elrevia.Eco.Internal.SourceCode;
using Elrevia.Eco.Internal.SourceCodeModelDom;
using Elrevia.Eco.ObjectImplementation;
using Elrevia.Eco.ObjectMemento;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.PersistenceMapperInterfaces;
using Elrevia.Eco.RoleRt;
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
			// Only locators may be stored; the locator itself serves as the key.
			if (!(Item is TBoldObjectLocator)) System.Diagnostics.Debug.Assert(false, "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas(7024): " + "Assertion failure"); return Item;
		}
		public TBoldObjectLocator FindLocatorByLocator(TBoldObjectLocator BoldObjectLocator)
		{
			return Find(BoldObjectLocator) as TBoldObjectLocator;
		}
	}

	/// <summary>
	/// Passes member access and the IObject view straight through to the wrapped content, without
	/// any caching or checks.
	/// </summary>
	public class TBoldLoopback : ILoopBack, IObjectProvider
	{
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
