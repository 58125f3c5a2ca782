using System;
using System.Collections;
using Elrevia.Data.Common;
using Elrevia.Data.Schema;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldPortTemp;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BORepresentationConst;
using Elrevia.Eco.Internal.PersistenceConst;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.Services;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.UmlRt;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BoldSystem
{
	/// <summary>
	/// Tracks the objects of one system that are dirty and notifies subscribers whenever that set
	/// changes. The list may hold objects that are no longer dirty until EnsuredDirtyObjects prunes
	/// them.
	/// </summary>
	public class TBoldDirtyListHandler : IDirtyListService
	{
		#region Fields
		private TBoldSystem fSystem;
		private ArrayList fDirtyObjects;
		private bool fListNeedsCleanup;
		private Publisher fPublisher;
		#endregion


		#region Methods
		public IObjectList AllDirtyObjects()
		{
			IObjectList list;
			int count;

			// The result is built as a list typed on the root class, so any dirty object fits.
			// Every element is read through EnsuredDirtyObjects, so pruning has happened before
			// the count is taken.
			list = fSystem.VariableFactoryService.CreateVariable(fSystem.BoldSystemTypeInfo.get_ListTypeInfoByElement(fSystem.BoldSystemTypeInfo.RootClassTypeInfo) as IClassifier) as IObjectList;
			count = EnsuredDirtyObjects().Count;
			for (int i = 0; i < count; i++)
				list.Add(EnsuredDirtyObjects()[i] as IObject);
			// A clone is returned, so callers that add to or remove from the result never change
			// the internal dirty list.
			return ((IElement) list).CloneValue(true) as IObjectList;
		}

		public bool HasDirtyObjects()
		{
			// Pruning runs first, so objects that turned clean since the last invalidation do not
			// count.
			return EnsuredDirtyObjects().Count > 0;
		}

		public void Subscribe(ISubscriber subscriber)
		{
			fPublisher.AddSubscription(subscriber);
		}

		/// <summary>
		/// Prunes lazily. The pass runs only after InvalidateDirtyList has set the flag, and each
		/// object that is no longer dirty is handed back to the system.
		/// </summary>
		private ArrayList EnsuredDirtyObjects()
		{
			ArrayList Result;
			TBoldObject LObj;
			int i;

			if (fListNeedsCleanup)
			{
				i = 0;
				// The index advances only when an object is kept. A removed entry shifts the next
				// one into slot i, so it must be checked again at the same index. This relies on
				// fSystem.c removing the entry from fDirtyObjects; otherwise the loop never ends.
				while (i < fDirtyObjects.Count)
				{
					LObj = TBoldSystemUtils.BoldObjectForIObject(fDirtyObjects[i] as IObject);
					if (LObj == null)
						Unit.EAssertFailure("Invalid object in fDirtyObjects: " + TObjectHelper.ClassName(TObjectHelper.ClassType(LObj)));
					if (!LObj.BoldDirty)
						fSystem.c(LObj);
					else
						i++;
				};
				// The flag is cleared only after the whole list has been walked, so an assertion
				// failure partway through leaves it set and the next call prunes again.
				fListNeedsCleanup = false;
			};
			Result = fDirtyObjects;
			return Result;
		}
		/// <summary>
		/// No duplicate check is made here, so callers must add an object only once.
		/// </summary>
		internal void AddDirtyObject(IObject Obj)
		{
			fDirtyObjects.Add(Obj);
			fPublisher.Send(this, new ElementChangedEventArgs((IElement) Obj));
		}

		internal void RemoveDirtyObject(IObject Obj)
		{
			fDirtyObjects.Remove(Obj);
			fPublisher.Send(this, new ElementChangedEventArgs((IElement) Obj));
		}

		/// <summary>
		/// The list is not touched here; it is only marked for pruning on the next read, while
		/// subscribers are still told right away.
		/// </summary>
		internal void InvalidateDirtyList(IObject Obj)
		{
			fListNeedsCleanup = true;
			fPublisher.Send(this, new ElementChangedEventArgs((IElement) Obj));
		}


		#endregion
		public TBoldDirtyListHandler(TBoldSystem system)
		{
			fSystem = system;
			fDirtyObjects = new ArrayList();
			fListNeedsCleanup = false;
			fPublisher = new Publisher();
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		public TClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		new public static string ClassName(TMetaClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		public static bool ClassNameIs(TMetaClass Self, string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		public static TClass ClassParent(TMetaClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		new public static Type ClassInfo(TMetaClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		public static bool InheritsFrom(TMetaClass Self, TClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		public static System.Reflection.MemberInfo MethodAddress(TMetaClass Self, string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		public static string MethodName(TMetaClass Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		new public object FieldAddress(string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		static TBoldDirtyListHandler()
		 { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }
}
