/*
 * Controllers that hold the contents of object lists as lists of object locators, and that turn
 * calls on elements into calls on locators. The abstract controller checks that incoming elements
 * are objects and passes their locators to the AddLocator/InsertLocator/SetLocator family. On
 * reads it resolves locators back to objects. TBoldObjectListController stores the locators and
 * wraps each edit in StartModify, Changed and EndModify, and it can subscribe to object removal.
 * TBoldClassListController holds the objects of one class and its subclasses, and passes add,
 * delete, fetch and unload notifications up the superclass chain. It refills itself from a current
 * superclass list, a database fetch or the in-memory locators, and it keeps one snapshot list per
 * timestamp for AtTime.
 */
namespace Elrevia.Eco.Internal.BoldSystem
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using Elrevia.Eco.Internal.BoldDefs;
	using Elrevia.Eco.Internal.BoldElements;

	#region TBoldAbstractObjectListController

	/// <summary>
	/// Base for controllers whose owning list is a TBoldObjectList; the element operations accept
	/// only TBoldObject values and forward each one's BoldObjectLocator to the locator methods that
	/// a subclass implements.
	/// </summary>
	public abstract class TBoldAbstractObjectListController : TBoldListController
	{
		/// <summary>
		/// Class-reference object for this controller type: its constructor records the instance
		/// type handle and links FClassParent to the parent controller's class object, so the chain
		/// of these objects mirrors the inheritance chain.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class  @__Class : TBoldListController.__Class
		{
			public @__Class()
			{
				FInstanceTypeHandle = typeof(TBoldAbstractObjectListController).TypeHandle;
				FClassParent = TBoldListController.@__Class.@__ClassUnit;
			}

			public static @__Class @__ClassUnit;

			/// <summary>
			/// Creates the one shared __ClassUnit and then forces the controller type's static
			/// constructor to run, so the class object exists before any controller of this type is
			/// used.
			/// </summary>
			static  @__Class()
			{
				@__ClassUnit = new @__Class();
				RuntimeHelpers.RunClassConstructor(typeof(TBoldAbstractObjectListController).TypeHandle);
			}
			public override object __New(TBoldList OwningList)
			{
				return Activator.CreateInstance(typeof(TBoldAbstractObjectListController), new object[]{OwningList});
			}
		}


		// constructor:

		public TBoldAbstractObjectListController(TBoldList OwningList)
			: base(OwningList)
		{
		}


		// properties:


		protected internal TBoldObjectList GetObjectList()
		{
			// OwningList has the general list type; when it is not an object list, the as-cast
			// below yields null.
			if (!(OwningList is TBoldObjectList))
				Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669(
					"Assertion failure", 
					@"C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldSystem.pas", 
					6803);
			return OwningList as TBoldObjectList;
		}


		protected internal TBoldObjectList OwningObjectList
		{
			get
			{
				return GetObjectList();
			}
		}

		// methods:

		protected internal virtual void PrepareClear()
		{
		}


		/// <summary>
		/// The element is reduced to its locator, so storage and lookup work on locators rather
		/// than on object references.
		/// </summary>
		public override void AddElement(TBoldElement Element)
		{
			if (!(Element is TBoldObject))
				Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669(
					"Assertion failure", 
					@"C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldSystem.pas", 
					6766);
			AddLocator((Element as TBoldObject).BoldObjectLocator);
		}

		/// <summary>
		/// Point-in-time access is refused by default; only controllers whose HandlesAtTime returns
		/// true override this and GetTimeStamp. The exception message is formatted with this
		/// controller's class name.
		/// </summary>
		public virtual TBoldMember AtTime(int Time)
		{
			throw new EBoldInternal(
				Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
					typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), 
					"Elrevia.Eco.Internal.BORepresentationConst:sAtTimeNotHandled"), 
				new object[]{TBoldAbstractController.ClassName(
					Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(
						this) as __Class)}, 
				TBoldExceptionConstructorKind.CreateFmt);
		}

		public virtual int GetTimeStamp()
		{
			throw new EBoldInternal(
				Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
					typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), 
					"Elrevia.Eco.Internal.BORepresentationConst:sAtTimeNotHandled"), 
				new object[]{TBoldAbstractController.ClassName(
					Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(
						this) as __Class)}, 
				TBoldExceptionConstructorKind.CreateFmt);
		}

		/// <summary>
		/// EnsureBoldObject is called before BoldObject is read, so a locator whose object is not
		/// yet present still yields an object.
		/// </summary>
		public override TBoldElement GetElement(int index)
		{
			TBoldObjectLocator Locator;
			Locator = GetLocator(index);
			Locator.EnsureBoldObject();
			return Locator.BoldObject;
		}

		public virtual bool HandlesAtTime()
		{
			return false;
		}

		public override bool IncludesElement(TBoldElement Item)
		{
			if (!(Item is TBoldObject))
				Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669(
					"Assertion failure", 
					@"C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldSystem.pas", 
					6814);
			return IncludesLocator((Item as TBoldObject).BoldObjectLocator);
		}

		public override int IndexOfElement(TBoldElement Item)
		{
			if (!(Item is TBoldObject))
				Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669(
					"Assertion failure", 
					@"C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldSystem.pas", 
					6820);
			return IndexOfLocator((Item as TBoldObject).BoldObjectLocator);
		}

		public override void InsertElement(int index, TBoldElement Element)
		{
			if (!(Element is TBoldObject))
				Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669(
					"Assertion failure", 
					@"C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldSystem.pas", 
					6826);
			InsertLocator(index, (Element as TBoldObject).BoldObjectLocator);
		}

		public override void SetElement(int index, TBoldElement Value)
		{
			if (!(Value is TBoldObject))
				Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669(
					"Assertion failure", 
					@"C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldSystem.pas", 
					6837);
			SetLocator(index, (Value as TBoldObject).BoldObjectLocator);
		}

		/// <summary>
		/// Hook for releasing the stored contents without notification; it is empty here, and
		/// TBoldObjectListController clears its locator list.
		/// </summary>
		public virtual void FreeContent()
		{
			// intentionally left blank
		}


		/// <summary>
		/// Removes from the last index down, so each removal leaves the indexes still to visit
		/// unchanged; with Count 3 it removes 2, 1 and then 0. Each removal goes through the
		/// virtual RemoveByIndex, so on a class list the objects themselves are deleted.
		/// </summary>
		public virtual void Clear()
		{
			int i;
			for (i = Count - 1; i >= 0; i--)
			{
				RemoveByIndex(i);
			}
		}

	}
	
	#endregion TBoldAbstractObjectListController

}

namespace Elrevia.Eco.Internal.BoldObjectListControllers
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using Elrevia.Eco.Internal.BoldDefs;
	using Elrevia.Eco.Internal.BoldSystem;
	using Elrevia.Eco.Internal.BoldSystemRT;
	using Elrevia.Eco.Internal.BoldValueInterfaces;
	using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
	using Elrevia.Eco.Internal.BoldDomainElement;
	using Elrevia.Eco.Internal.BoldEcoSpaceLists;
	using Elrevia.Eco.Internal.BoldId;
	using Elrevia.Eco.ObjectRepresentation;
	using Elrevia.Eco.Subscription;
	using Elrevia.Eco.UmlRt;

	#region TBoldObjectListController

	/// <summary>
	/// Concrete controller that keeps the locators in FLocatorList and, when the owning list asks
	/// for it, subscribes to the removal of the objects it holds.
	/// </summary>
	public class TBoldObjectListController : TBoldAbstractObjectListController, IDisposable
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		new public class  @__Class : TBoldAbstractObjectListController.__Class
		{
			public @__Class()
			{
				FInstanceTypeHandle = typeof(TBoldObjectListController).TypeHandle;
				FClassParent = TBoldAbstractObjectListController.@__Class.@__ClassUnit;
			}

			public static TBoldObjectListController.@__Class @__ClassUnit;

			static  @__Class()
			{
				@__ClassUnit = new TBoldObjectListController.@__Class();
				RuntimeHelpers.RunClassConstructor(typeof(TBoldObjectListController).TypeHandle);
			}
			public override object __New(TBoldObjectList OwningList)
			{
				return new TBoldObjectListController(OwningList);
			}
		}


		/// <summary>
		/// Declared as the attribute-index list but created as a TBoldObjectLocatorList;
		/// GetLocatorList casts it back to that type, and GetLocatorByQualifiersAndSubscribe uses
		/// it through its declared type.
		/// </summary>
		internal TBoldObjectAttributeIndexList  FLocatorList;
		/// <summary>
		/// Adapter handed to the extent service as the subscriber for object removal; Dispose and
		/// DropSubscriptions deactivate it.
		/// </summary>
		internal TBoldObjectDeletedAdapter FSubscriber;


		// constructor:

		public TBoldObjectListController(TBoldObjectList OwningList)
			: base(OwningList)
		{
			FLocatorList = new TBoldObjectLocatorList();
			FSubscriber = new TBoldObjectDeletedAdapter(this);
		}


		/// <summary>
		/// Runs only once, guarded by Disposed_: it frees the locator list through FreeAndNil,
		/// which hands back the cleared reference, and it deactivates the subscriber before
		/// dropping it.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				object TempObject = FLocatorList as System.Object;
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref TempObject);
				FLocatorList = TempObject as TBoldObjectAttributeIndexList;
				FSubscriber.Deactivate();
				FSubscriber = null;
				Disposed_ = true;
			}
		}

		// properties:


		[Browsable(false)]
		public TBoldObjectLocatorList LocatorList
		{
			get
			{
				return GetLocatorList();
			}
		}

		// methods:

		public override void AddLocator(TBoldObjectLocator Locator)
		{
			// Each edit is bracketed. StartModify must succeed before the list is touched, and on
			// failure BoldRaiseLastFailure is called with the operation name. Changed notifies
			// after the edit, and EndModify closes the bracket.
			if (!StartModify())
				Elrevia.Eco.Internal.BoldSystem.Unit.BoldRaiseLastFailure(OwningList, "AddLocator", "");
			LocatorList.Add(Locator);
			// The subscription follows the add and is made only when the owning list has
			// SubscribeToObjectsInList set.
			SubscribeToObjectDeleted(Locator);
			Changed();
			EndModify();
		}

		/// <summary>
		/// Does nothing when the removed object's locator is not in the list, so unrelated or
		/// repeated notifications cause no change.
		/// </summary>
		internal void RemoveDeletedObject(IObject obj)
		{
			TBoldObjectLocator Locator;
			Locator = TBoldSystemUtils.LocatorForIObject(obj);
			if (LocatorList.get_LocatorInList(Locator))
			{
				LocatorList.Remove(Locator);
				Changed();
			}
		}

		/// <summary>
		/// Sets the content of the list based on a list of object ids
		/// </summary>
		/// <param name="List">
		/// A list of ids. This method makes no assumptions as to what order the ids are in.
		/// </param>
		public void SetContentFromIdList(TBoldObjectIdList List)
		{
			// PreChange runs before the list is cleared and Changed runs after it is refilled, so
			// the whole replacement is one change. Ids are resolved with get_EnsuredLocatorByID
			// and added in the given order. Unlike AddLocator, this path has no StartModify
			// bracket and makes no removal subscription.
			int __for1;
			int i;
			PreChange();
			LocatorList.Clear();
			__for1 = List.Count - 1;
			for (i = 0; i <= __for1; i++)
			{
				LocatorList.Add(BoldSystem.get_EnsuredLocatorByID(List.get_ObjectIds(i)));
			}
			Changed();
		}

		internal TBoldObjectLocatorList GetLocatorList()
		{
			return FLocatorList as TBoldObjectLocatorList;
		}

		public override int GetCount()
		{
			return LocatorList.Count;
		}

		public override TBoldObjectLocator GetLocator(int index)
		{
			return LocatorList[index];
		}

		protected internal override TBoldMember_Proxy GetProxyObject(TBoldDomainElementProxyMode Mode)
		{
			return new TBoldObjectList_Proxy(OwningMember, Mode);
		}

		public override IObject GetLocatorByQualifiersAndSubscribe(IElement[] MemberList, SubscriberPair SubscriberBlock)
		{
			TBoldObjectAttributeIndexList List;
			List = FLocatorList;
			// A qualified lookup needs a members index over the list. The index is built on first
			// use, after EnsureContentsCurrent, from the role's qualifiers. A role that is
			// unqualified or has no role info raises EcoException naming this method.
			if (!LocatorList.HasMembersIndex)
			{
				if ((OwningObjectList.BoldRoleRTInfo != null) && (OwningObjectList.BoldRoleRTInfo.IsQualified))
				{
					OwningObjectList.EnsureContentsCurrent();
					LocatorList.InitMembersIndex(OwningObjectList as IObjectList, OwningObjectList.BoldRoleRTInfo.InternalQualifiers as IStructuralFeatureCollection);
				}
				else
				{
					throw new EcoException(
						Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
							typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), 
							"Elrevia.Eco.Internal.BORepresentationConst:sRoleNotQualified"), 
						new object[]{TBoldAbstractController.ClassName(
							Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(
								this) as __Class), "GetLocatorByQualifiersAndSubscribe"}, 
						TBoldExceptionConstructorKind.CreateFmt);
				}
			}
			// List and LocatorList refer to the same FLocatorList object, so the index built above
			// is the one queried here.
			return List.GetLocatorByAttributesAndSubscribe(MemberList, SubscriberBlock);
		}

		public override bool IncludesLocator(TBoldObjectLocator Locator)
		{
			return LocatorList.get_LocatorInList(Locator);
		}

		public override int IndexOfLocator(TBoldObjectLocator Locator)
		{
			return LocatorList.IndexOf(Locator);
		}

		public override void InsertLocator(int index, TBoldObjectLocator Locator)
		{
			if (!StartModify())
				Elrevia.Eco.Internal.BoldSystem.Unit.BoldRaiseLastFailure(OwningList, "InsertLocator", "");
			LocatorList.Insert(index, Locator);
			SubscribeToObjectDeleted(Locator);
			Changed();
			EndModify();
		}

		public override void MakeDbCurrent()
		{
			// intentionally left blank
		}


		public override void Move(int CurrentIndex, int NewIndex)
		{
			if (!StartModify())
				Elrevia.Eco.Internal.BoldSystem.Unit.BoldRaiseLastFailure(OwningList, "Move", "");
			LocatorList.Move(CurrentIndex, NewIndex);
			Changed();
			EndModify();
		}

		/// <summary>
		/// Walks backward so that removals do not shift indexes still to be checked, and drops each
		/// locator that belongs to System. It uses InternalRemoveByIndex, so no modify bracket is
		/// opened.
		/// </summary>
		private static void RemoveLocatorsOfSystem(TBoldObjectListController List, TBoldSystem System)
		{
			int i;
			for (i = List.Count - 1; i >= 0; i--)
			{
				if (object.Equals(List.LocatorList[i].BoldSystem, System))
				{
					List.InternalRemoveByIndex(i);
				}
			}
		}

		/// <summary>
		/// Removes without the StartModify/EndModify bracket but still calls Changed; RemoveByIndex
		/// adds the bracket around it.
		/// </summary>
		internal void InternalRemoveByIndex(int index)
		{
			TBoldObjectLocator L;
			L = LocatorList[index];
			LocatorList.RemoveByIndex(index);
			Changed();
		}

		public override void RemoveByIndex(int index)
		{
			if (!StartModify())
				Elrevia.Eco.Internal.BoldSystem.Unit.BoldRaiseLastFailure(OwningList, "RemoveByIndex", "");
			InternalRemoveByIndex(index);
			EndModify();
		}

		public override void SetLocator(int index, TBoldObjectLocator Locator)
		{
			if (!StartModify())
				Elrevia.Eco.Internal.BoldSystem.Unit.BoldRaiseLastFailure(OwningList, "SetLocator", "");
			// A null locator means removal; RemoveByIndex opens its own StartModify/EndModify
			// bracket inside this one.
			if (Locator == null)
			{
				RemoveByIndex(index);
			}
			else
			{
				LocatorList[index] = Locator;
				SubscribeToObjectDeleted(Locator);
				Changed();
			}
			EndModify();
		}

		/// <summary>
		/// The subscription is made on the extent service of the locator's own system and is keyed
		/// by the object's UML class rather than by the object. It is skipped unless the owning
		/// list sets SubscribeToObjectsInList.
		/// </summary>
		protected internal virtual void SubscribeToObjectDeleted(TBoldObjectLocator Locator)
		{
			if (OwningObjectList.SubscribeToObjectsInList)
				Locator.BoldSystem.ExtentService.SubscribeToObjectRemoved(FSubscriber as ISubscriber, ((IObjectContainer)Locator.AsIObject()).UmlClass);
		}

		/// <summary>
		/// Deactivates the current adapter and creates a fresh one, so later
		/// SubscribeToObjectDeleted calls still have a subscriber. After Dispose, when FSubscriber
		/// is null, nothing happens.
		/// </summary>
		public void DropSubscriptions()
		{
			if (FSubscriber != null)
			{
				FSubscriber.Deactivate();
				FSubscriber = null;
				FSubscriber = new TBoldObjectDeletedAdapter(this);
			}
		}

		/// <summary>
		/// Empties the locators without Changed and without a modify bracket.
		/// </summary>
		public override void FreeContent()
		{
			LocatorList.Clear();
		}

		/// <summary>
		/// Subscribes only when a locator's system differs from the previous locator's system. For
		/// example, locators from systems A, A, B, A subscribe for the first, third and fourth
		/// entries.
		/// </summary>
		public void Resubscribe()
		{
			int i;
			int __for1;
			TBoldObjectLocator Locator;
			TBoldSystem LastBoldSystem;
			LastBoldSystem = null;
			__for1 = Count - 1;
			for (i = 0; i <= __for1; i++)
			{
				Locator = LocatorList[i];
				if (!object.Equals(Locator.BoldSystem, LastBoldSystem))
				{
					SubscribeToObjectDeleted(LocatorList[i]);
					LastBoldSystem = Locator.BoldSystem;
				}
			}
		}

	}
	
	#endregion TBoldObjectListController

	#region TBoldClassListController

	/// <summary>
	/// Controller for a class extent list. It holds the existing objects of one class and its
	/// subclasses and is kept in step by ObjectAdded and ObjectDeleted rather than by per-object
	/// subscriptions.
	/// </summary>
	public class TBoldClassListController : TBoldObjectListController
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		new public class  @__Class : TBoldObjectListController.__Class
		{
			public @__Class()
			{
				FInstanceTypeHandle = typeof(TBoldClassListController).TypeHandle;
				FClassParent = TBoldObjectListController.@__Class.@__ClassUnit;
			}

			public static TBoldClassListController.@__Class @__ClassUnit;

			static  @__Class()
			{
				@__ClassUnit = new TBoldClassListController.@__Class();
				RuntimeHelpers.RunClassConstructor(typeof(TBoldClassListController).TypeHandle);
			}
			public override object __New(TBoldObjectList OwningList)
			{
				return new TBoldClassListController(OwningList);
			}
		}


		/// <summary>
		/// Snapshot lists created by AtTime, at most one per requested timestamp. The list is
		/// created lazily and freed, along with its entries, in Dispose.
		/// </summary>
		internal ArrayList FAtTimeCleanups;
		/// <summary>
		/// Timestamp at which the content is valid: int.MaxValue marks the current extent, and any
		/// other value marks a snapshot made by AtTime.
		/// </summary>
		internal int FValidAtTime;
		/// <summary>
		/// Publishers raised at the end of add and delete handling, with the owning list as sender
		/// and the object's locator in the event args.
		/// </summary>
		internal Publisher FObjectAddedPublisher;
		internal Publisher FObjectDeletedPublisher;

		internal ArrayList GetAtTimeCleanups()
		{
			if (FAtTimeCleanups == null)
			{
				FAtTimeCleanups = new ArrayList();
			}
			return FAtTimeCleanups;
		}


		// constructor:
		public TBoldClassListController(TBoldObjectList OwningList)
			: base(OwningList)
		{
			FValidAtTime = int.MaxValue;
			FObjectAddedPublisher = new Publisher();
			FObjectDeletedPublisher = new Publisher();
		}


		/// <summary>
		/// Runs base.Dispose first, which itself sets Disposed_, then frees every snapshot list
		/// before freeing the list that held them.
		/// </summary>
		public override void Dispose()
		{
			int i;
			int __for1;
			if (!Disposed_)
			{
				base.Dispose();
				if (FAtTimeCleanups != null)
				{
					__for1 = FAtTimeCleanups.Count - 1;
					for (i = 0; i <= __for1; i++)
					{
						Elrevia.Delphi.System.TObjectHelper.Free(FAtTimeCleanups[i]);
					}
				}
				object TempObject = FAtTimeCleanups as System.Object;
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref TempObject);
				FAtTimeCleanups = TempObject as ArrayList;
				Disposed_ = true;
			}
		}


		// properties:


		internal ArrayList AtTimeCleanups
		{
			get
			{
				return GetAtTimeCleanups();
			}
		}

		/// <summary>
		/// The owning list's BoldType is expected to be a TBoldListTypeInfo whose element type is a
		/// class; otherwise the as-casts give null.
		/// </summary>
		protected internal TBoldClassTypeInfo GetClassTypeInfo()
		{
			TBoldListTypeInfo ListTypeInfo;
			ListTypeInfo = OwningList.BoldType as TBoldListTypeInfo;
			return ListTypeInfo.ListElementTypeInfo as TBoldClassTypeInfo;
		}


		protected internal TBoldClassTypeInfo ClassTypeInfo
		{
			get
			{
				return GetClassTypeInfo();
			}
		}

		// methods:


		internal void FetchFromSuperList(TBoldObjectList superList)
		{
			// Copies from a current superclass list each object whose class is this class or a
			// subclass of it. The copy goes through OwningList.Add, so the normal element path and
			// modify bracket apply.
			int __for1;
			int i;
			{
				__for1 = superList.Count - 1;
				for (i = 0; i <= __for1; i++)
				{
					if (superList[i].BoldClassTypeInfo.BoldIsA(ClassTypeInfo))
						OwningList.Add(superList[i]);
				}
			}
		}

		/// <summary>
		/// Scans every locator in the system and keeps the objects that are loaded, not persistent,
		/// existing, and of this class or a subclass. The traverser is disconnected and freed after
		/// the scan.
		/// </summary>
		internal void AddNonPersistentObjects()
		{
			TBoldObjectLocator Locator;
			TBoldLocatorListTraverser Traverser;
			Traverser = OwningList.BoldSystem.Locators.CreateTraverser();
			while (!Traverser.EndOfList)
			{
				Locator = Traverser.locator;
				// and the object is not yet persistent
				if (((Locator.BoldObject != null))
					&& (!Locator.BoldObject.BoldPersistent) && 
				// and the object exists
				(Locator.BoldObject.BoldExistenceState == TBoldExistenceState.besExisting) && 
				// and the classes works out
				(Locator.BoldObject.BoldClassTypeInfo.BoldIsA(ClassTypeInfo)))
					LocatorList.Add(Locator);
				Traverser.Next();
			}
			Traverser.DisconnectTraverser();
			Traverser.Free();
		}

		internal TBoldObjectList GetUpToDateSuperList()
		{
			TBoldClassTypeInfo ti;
			// Snapshot lists return null, so they never copy from the current superclass lists.
			if (FValidAtTime != int.MaxValue)
				return null;
			// find superclass that is up to date
			for (ti = ClassTypeInfo.SuperClassTypeInfo;((ti != null)) && (OwningList.BoldSystem[ti.TopSortedIndex].BoldPersistenceState != TBoldValuePersistenceState.bvpsCurrent); ti = ti.SuperClassTypeInfo)
				;
			// The loop above climbs SuperClassTypeInfo until it finds a superclass extent in state
			// bvpsCurrent. For C deriving from B deriving from A, with only A current, it skips B
			// and returns A's list; if no superclass is current it returns null.
			if (ti != null)
				return OwningList.BoldSystem[ti.TopSortedIndex];
			else
				return null;
		}

		internal TBoldObjectId GetObjectIdByIndex(int index)
		{
			TBoldObjectLocator L;
			L = LocatorList[index];
			return L.BoldObjectID;
		}

		/// <summary>
		/// Reconciles the list with an id list, without StartModify. The input is cloned, so the
		/// caller's list is left unchanged, and a null input is treated as empty.
		/// </summary>
		internal void SetFromIdList(TBoldObjectIdList list, TBoldDomainElementProxyMode Mode)
		{
			int i;
			int __for1;
			TBoldObjectIdList OriginalContent;
			if (list != null)
			{
				OriginalContent = list.Clone();
			}
			else
			{
				OriginalContent = new TBoldObjectIdList();
			}
			// In bdepPMIn mode the copy first loses the ids of deleted objects. It then gains the
			// ids of modified, existing dirty objects of this class and of all non-persistent
			// ones.
			if (Mode == TBoldDomainElementProxyMode.bdepPMIn)
			{
				// Walks backward so that RemoveByIndex on the copy does not shift indexes not yet
				// visited.
				for (i = OriginalContent.Count - 1; i >= 0; i--)
				{
					TBoldObjectLocator locator;
					locator = BoldSystem.Locators[OriginalContent.get_ObjectIds(i)];
					if ((locator != null) && (locator.BoldObject != null) && (locator.BoldObject.BoldExistenceState == TBoldExistenceState.besDeleted))
						OriginalContent.RemoveByIndex(i);
				}
				{
					__for1 = (BoldSystem.DirtyListService.AllDirtyObjects()).Count - 1;
					for (i = 0; i <= __for1; i++)
					{
						TBoldObject BoldObject;
						BoldObject = TBoldSystemUtils.BoldObjectForIObject(BoldSystem.DirtyListService.AllDirtyObjects()[i]);
						if (BoldObject.BoldClassTypeInfo.BoldIsA(ClassTypeInfo) && (BoldObject.BoldExistenceState == TBoldExistenceState.besExisting) && (BoldObject.BoldPersistenceState == TBoldValuePersistenceState.bvpsModified))
							OriginalContent.Add(BoldObject.BoldObjectLocator.BoldObjectID);
					}
				}
				AddNonPersistentIds(this, OriginalContent);
			}
			// Locators whose id is absent from the copy are removed without Changed. The additions
			// below go through EnsureIdInList, which adds only ids not yet present.
			for (i = GetCount() - 1; i >= 0; i--)
			{
				if (!OriginalContent.get_IdInList(GetLocator(i).BoldObjectID))
					LocatorList.RemoveByIndex(i);
			}
			__for1 = OriginalContent.Count - 1;
			for (i = 0; i <= __for1; i++)
			{
				EnsureIdInList(this, OriginalContent.get_ObjectIds(i));
			}
		}

		/// <summary>
		/// Extent lists are kept current through ObjectDeleted, so no per-object subscription is
		/// made.
		/// </summary>
		protected internal override void SubscribeToObjectDeleted(TBoldObjectLocator Locator)
		{
			// intentionally left blank
		}


		protected internal override TBoldMember_Proxy GetProxyObject(TBoldDomainElementProxyMode Mode)
		{
			return new TBoldClassList_Proxy(OwningMember, Mode);
		}

		/// <summary>
		/// Returns the controller of the direct superclass's extent list, found in the system by
		/// TopSortedIndex, or null for a root class.
		/// </summary>
		public TBoldClassListController GetSuperController()
		{
			TBoldClassTypeInfo SuperClass;
			SuperClass = ClassTypeInfo.SuperClassTypeInfo;
			if (SuperClass != null)
			{
				TBoldObjectList list;
				list = BoldSystem[SuperClass.TopSortedIndex];
				return TBoldAbstractController.GetControllerForMember(
					Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(
						this) as __Class, list) as TBoldClassListController;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// This method is called when an object of the class this object list contains,
		/// or who subclasses it, is created in the BoldObjectSpace. 
		/// </summary>
		public void ObjectAdded(IObject BoldObject)
		{
			// Superclasses are notified first and recursively, so for C under B under A the lists
			// update in the order A, B, C. The locator is stored only when the list is not
			// bvpsInvalid, but subscribers are notified in every case.
			TBoldClassListController superController;
			TBoldObjectLocator locator;
			superController = GetSuperController();
			if (superController != null)
				superController.ObjectAdded(BoldObject);
			locator = TBoldSystemUtils.LocatorForIObject(BoldObject);
			if (OwningList.BoldPersistenceState != TBoldValuePersistenceState.bvpsInvalid)
				base.AddLocator(locator);
			FObjectAddedPublisher.Send(OwningList, new ElementChangedEventArgs(locator as IElement));
		}

		/// <summary>
		/// This method is called when an object of the class this object list contains,
		/// or who subclasses it is deleted in the BoldObjectSpace
		/// </summary>
		public void ObjectDeleted(IObject BoldObject)
		{
			TBoldClassListController superController;
			TBoldObjectLocator locator;
			superController = GetSuperController();
			if (superController != null)
				superController.ObjectDeleted(BoldObject);
			locator = TBoldSystemUtils.LocatorForIObject(BoldObject);
			if (OwningList.BoldPersistenceState != TBoldValuePersistenceState.bvpsInvalid)
			{
				// A persistent class in a persistent system drops just this locator; in any other
				// case the whole list is invalidated instead.
				if (ClassTypeInfo.Persistent && OwningList.BoldSystem.BoldPersistent)
				{
					LocatorList.Remove(TBoldSystemUtils.LocatorForIObject(BoldObject));
					Changed();
				}
				else
				{
					OwningList.Invalidate();
				}
			}
			FObjectDeletedPublisher.Send(OwningList, new ElementChangedEventArgs(locator as IElement));
		}

		/// <summary>
		/// This method is called when an object of the class this object list contains,
		/// of who subclasses it is fetched from the database.
		/// </summary>
		public void ObjectFetched(IObject BoldObject)
		{
			// Only forwards the notification up the superclass chain; no list changes here on
			// fetch.
			TBoldClassListController superController;
			superController = GetSuperController();
			if (superController != null)
				superController.ObjectFetched(BoldObject);
		}

		/// <summary>
		/// This method is called when an object of the class this object list contains,
		/// or who subclasses it is unloaded from the BoldObjectSpace.
		/// </summary>
		public void ObjectUnLoaded(IObject BoldObject)
		{
			// Only forwards the notification up the superclass chain; no list changes here on
			// unload.
			TBoldClassListController superController;
			superController = GetSuperController();
			if (superController != null)
				superController.ObjectUnLoaded(BoldObject);
		}

		private static void EnsureLocatorInList(TBoldClassListController List, TBoldObjectLocator Locator)
		{
			if (Locator == null)
				Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669(
					"Assertion failure", 
					@"C:\Builds\TP\bold\Source\ObjectSpace\BORepresentation\BoldObjectListControllers.pas", 
					530);
			// Adds the locator only when it is absent, between PreChange and Changed, so a locator
			// that is already present causes no notification.
			if (!List.IncludesLocator(Locator))
			{
				List.PreChange();
				List.LocatorList.Add(Locator);
				List.Changed();
			}
		}

		private static void EnsureIdInList(TBoldClassListController List, TBoldObjectId Id)
		{
			EnsureLocatorInList(List, List.BoldSystem.get_EnsuredLocatorByID(Id));
		}

		/// <summary>
		/// Runs the same scan as AddNonPersistentObjects but collects ids, and it does not check
		/// the existence state.
		/// </summary>
		private static void AddNonPersistentIds(TBoldClassListController List, TBoldObjectIdList IdList)
		{
			TBoldObjectLocator Locator;
			TBoldLocatorListTraverser Traverser;
			Traverser = List.OwningList.BoldSystem.Locators.CreateTraverser();
			while (!Traverser.EndOfList)
			{
				Locator = Traverser.locator;
				// and the object is not yet persistent
				if (((Locator.BoldObject != null))
					&& (!Locator.BoldObject.BoldPersistent) && 
				// and the classes works out
				(Locator.BoldObject.BoldClassTypeInfo.BoldIsA(List.ClassTypeInfo)))
					IdList.Add(Locator.BoldObjectID);
				Traverser.Next();
			}
			Traverser.DisconnectTraverser();
			Traverser.Free();
		}

		public void SubscribeToObjectAdded(ISubscriber Subscriber)
		{
			FObjectAddedPublisher.AddSubscription(Subscriber);
		}

		public void SubscribeToObjectRemoved(ISubscriber Subscriber)
		{
			FObjectDeletedPublisher.AddSubscription(Subscriber);
		}

		/// <summary>
		/// Time int.MaxValue returns the current extent list from the system. For any other time,
		/// an existing snapshot whose controller's FValidAtTime equals Time is reused, and if
		/// several match the last one wins. Otherwise a new list is created, stamped with Time and
		/// kept in AtTimeCleanups, so two calls with Time 5 return the same list.
		/// </summary>
		public override TBoldMember AtTime(int Time)
		{
			int i;
			int __for1;
			TBoldMember result;
			if (Time == int.MaxValue)
			{
				result = BoldSystem[((TBoldClassTypeInfo)((TBoldListTypeInfo)OwningList.BoldType).ListElementTypeInfo).TopSortedIndex];
			}
			else
			{
				result = null;
				__for1 = AtTimeCleanups.Count - 1;
				for (i = 0; i <= __for1; i++)
				{
					if (((TBoldClassListController)TBoldAbstractController.GetControllerForMember(
						Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(
							this) as __Class, (TBoldObjectList)AtTimeCleanups[i])).FValidAtTime == Time)
						result = (TBoldObjectList)AtTimeCleanups[i];
				}

				if (result == null)
				{
					result = new TBoldObjectList(BoldSystem, (TBoldListTypeInfo)OwningList.BoldType, TBoldObjectListConstructorKind.CreateWithTypeInfo);
					(TBoldAbstractController.GetControllerForMember(
						Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(
							this) as __Class, result) as TBoldClassListController).FValidAtTime = Time;
					AtTimeCleanups.Add(result);
				}
			}
			return result;
		}

		public override bool HandlesAtTime()
		{
			return true;
		}

		public override int GetTimeStamp()
		{
			return FValidAtTime;
		}

		public override void MakeDbCurrent()
		{
			TBoldObjectList superList;
			// For a persistent class in a persistent system, the content comes from a current
			// superclass list when there is one, or else from a database fetch at FValidAtTime,
			// and the list becomes bvpsCurrent. Otherwise the in-memory non-persistent objects are
			// added and the list becomes bvpsTransient.
			if (ClassTypeInfo.Persistent && OwningList.BoldSystem.BoldPersistent)
			{
				superList = GetUpToDateSuperList();
				if (superList != null)
					FetchFromSuperList(superList);
				else
					DbFetchClassForMember(ClassTypeInfo as IClass, FValidAtTime);
				OwningList.BoldPersistenceState = TBoldValuePersistenceState.bvpsCurrent;
			}
			else
			{
				AddNonPersistentObjects();
				OwningList.BoldPersistenceState = TBoldValuePersistenceState.bvpsTransient;
			}
		}

		/// <summary>
		/// Removing from an extent deletes the object itself; the locator list is not edited here.
		/// </summary>
		public override void RemoveByIndex(int index)
		{
			LocatorList[index].EnsuredBoldObject.Delete();
		}

	}

	#endregion TBoldClassListController

}
