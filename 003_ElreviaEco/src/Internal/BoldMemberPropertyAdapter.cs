using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;
using Elrevia.Eco;
using Elrevia.Eco.UmlRt;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Internal.BoldFreeStandingValues;
using Elrevia.Eco.Internal.BoldSqlSymbols;
using Elrevia.Eco.Internal.BoldSQLQuery;
using Elrevia.Eco.Internal.BoldOcl;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldUtils;
using Elrevia.Eco.Ocl;
using Elrevia.Data.Provider;
using Elrevia.Delphi;
using Elrevia.Vcl;

namespace Elrevia.Eco.Internal
{
	namespace BoldSystem
	{

		/// <summary> The functionality that most of the property adapters share are implemented in this class. It can be used as basis
		///  for implementing a property interface to a bold member. A TBoldMemberPropertyAdapter
		///  decorates a TBoldMember (which not a part of the IProperty hierarchy) with an IElement interface. </summary>
		/// <seealso cref="Elrevia.Eco.Internal.BoldSystem.TBoldMemberPropertyAdapter"> </seealso>
        internal partial class TBoldMemberPropertyAdapter : Elrevia.Eco.ObjectRepresentation.IProperty, Elrevia.Eco.ObjectRepresentation.IElement, Elrevia.Eco.Internal.BoldElements.IInternalElementAccess, IInternalVersioned
		{
			/// <summary>
			/// Class reference for the member adapter; it has no parent assignment because it is
			/// the root of the adapter class-reference chain.
			/// </summary>
			[System.CLSCompliantAttribute(false)]
			[System.Runtime.InteropServices.ComVisibleAttribute(false)]
			protected internal class tl : __na21253d601aa31a4612b438b
			{
				public tl()
				{
					FInstanceTypeHandle = typeof(TBoldMemberPropertyAdapter).TypeHandle;
				}
				internal static tl bvs;
				static tl()
				{
					bvs = new tl();
					global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldMemberPropertyAdapter).TypeHandle);
				}
				/// <summary>
				/// Virtual constructors overridden by each adapter's class reference so a factory
				/// can create the right adapter kind.
				/// </summary>
				public virtual Object __n44d8890f883820620ec58307(Elrevia.Eco.Internal.BoldSystem.TBoldObjectLocator Locator, Elrevia.Eco.UmlRt.IStructuralFeature RtInfo)
				{
					return new TBoldMemberPropertyAdapter(Locator, RtInfo);
				}
				public virtual Object __n44d8890f883820620ec58307()
				{
					return new TBoldMemberPropertyAdapter();
				}
			}

			/// <summary>
			/// The adapter stores only the locator and feature info, not the member itself, so
			/// every access resolves the member again through the locator.
			/// </summary>
			private TBoldObjectLocator BoldObjectLocator;
			protected Elrevia.Eco.Internal.BoldSystemRT.TBoldMemberRTInfo fRtInfo;

			public Boolean get_IsProperty() {
				return true;
			}

			public Boolean get_ReadOnly() {
				// A derived member is writable only when it is also reverse derived; plain stored
				// members are never read-only here.
				return fRtInfo.IsDerived && !fRtInfo.IsReverseDerived;
			}

			public Object get_AsObject() {
				// EnsuredBoldObject makes sure the object is available before it is read.
				// LoopbackIndex, not index, addresses the member for value access.
				return BoldObjectLocator.EnsuredBoldObject.a().get_MemberByIndex(fRtInfo.LoopbackIndex);
			}

			public void set_AsObject(Object Value) {
				BoldObjectLocator.EnsuredBoldObject.a().set_MemberByIndex(fRtInfo.LoopbackIndex, Value);
			}

			public Boolean get_Mutable() {
				return GetInternalElement().Mutable;
			}

			public virtual Elrevia.Eco.ObjectRepresentation.IElement CloneValue(Boolean ReadOnly) {
				// The clone is a free-standing member of the same type, detached from the owning
				// object, and the current value is copied into it.
				TBoldMember TempResult = TBoldMemberFactory.CreateMemberFromBoldType(TBoldMemberFactory.rp.btw, fRtInfo.BoldType);
				TempResult.AsIElement().Assign(this as Elrevia.Eco.ObjectRepresentation.IElement);
				// With ReadOnly set, the copy is frozen after the value is assigned, because
				// assigning after freezing would not be allowed.
				if (ReadOnly)
					TempResult.MakeImmutable();
				return TempResult as Elrevia.Eco.ObjectRepresentation.IElement;
			}

			Elrevia.Eco.UmlRt.IClassifier Elrevia.Eco.ObjectRepresentation.IElement.UmlType
			{
				get {
					return fRtInfo.BoldType.AsIClassifier();
				}
			}

			public void  SubscribeToValue(Elrevia.Eco.Subscription.ISubscriber Subscriber) {
				BoldObjectLocator.SubscribeToMember(fRtInfo, Subscriber);
			}

			public Elrevia.Eco.ObjectRepresentation.IFeatured get_Owner() {
				return BoldObjectLocator as Elrevia.Eco.ObjectRepresentation.IFeatured;
			}

			public Elrevia.Eco.UmlRt.IStructuralFeature get_StructuralFeature() {
				return fRtInfo as Elrevia.Eco.UmlRt.IStructuralFeature;
			}

			public Elrevia.Eco.Internal.BoldElements.TBoldElement GetInternalElement() {
				// Members are fetched by index, while get_AsObject uses LoopbackIndex; the two
				// indexes are not interchangeable.
				return BoldObjectLocator.EnsuredBoldObject.get_BoldMembers(fRtInfo.index);
			}

			public Elrevia.Eco.ObjectRepresentation.IElement InternalAtTime(System.Int32 version) {
				// Resolves the same member in the object's version at the given time; when no such
				// version exists this returns null.
				Elrevia.Eco.Internal.BoldSystem.TBoldObjectLocator ol = BoldObjectLocator.AtTime(version);
				if (ol != null)
					return ol.EnsuredBoldObject.get_BoldMembers(fRtInfo.index) as Elrevia.Eco.ObjectRepresentation.IElement;
				else
					return null;
			}

			public System.Int32 InternalGetVersion() {
				// The version is the timestamp carried in the object id.
				return BoldObjectLocator.BoldObjectID.TimeStamp;
			}

			protected Elrevia.Eco.Services.IVariableFactoryService VariableFactoryService
			{
				get {
					return BoldObjectLocator.BoldSystem.VariableFactoryService;
				}
			}
			
			public TBoldMemberPropertyAdapter(TBoldObjectLocator Locator, Elrevia.Eco.UmlRt.IStructuralFeature RtInfo) : base()
			{
				BoldObjectLocator = Locator;
				// The feature interface is unwrapped to its implementing runtime info object; a
				// feature not backed by TBoldMemberRTInfo leaves fRtInfo null.
				fRtInfo = Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(RtInfo as Object) as Elrevia.Eco.Internal.BoldSystemRT.TBoldMemberRTInfo;
			}
			
			/// <summary>
			/// These helpers forward Delphi TObject-style class operations to the runtime helper
			/// for this adapter.
			/// </summary>
			public void Free()
			{
				Elrevia.Delphi.System.TObjectHelper.Free(this);
			}

			[return: Elrevia.Delphi.System.TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
			public __na21253d601aa31a4612b438b ClassType()
			{
				return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
			}

			public static String ClassName(Elrevia.Eco.Internal.BoldSystem.TBoldMemberPropertyAdapter.tl Self)
			{
				return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
			}

			public static Boolean ClassNameIs(Elrevia.Eco.Internal.BoldSystem.TBoldMemberPropertyAdapter.tl Self, [In] System.String Name)
			{
				return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
			}

			[return: Elrevia.Delphi.System.TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
			public static __na21253d601aa31a4612b438b ClassParent(Elrevia.Eco.Internal.BoldSystem.TBoldMemberPropertyAdapter.tl Self)
			{
				return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
			}

			public static System.Type ClassInfo(Elrevia.Eco.Internal.BoldSystem.TBoldMemberPropertyAdapter.tl Self)
			{
				return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
			}

			public static Boolean InheritsFrom(Elrevia.Eco.Internal.BoldSystem.TBoldMemberPropertyAdapter.tl Self, [Elrevia.Delphi.System.TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))] __na21253d601aa31a4612b438b AClass)
			{
				return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
			}

			public static MemberInfo MethodAddress(Elrevia.Eco.Internal.BoldSystem.TBoldMemberPropertyAdapter.tl Self, [In] System.String AName)
			{
				return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
			}

			public static String MethodName(Elrevia.Eco.Internal.BoldSystem.TBoldMemberPropertyAdapter.tl Self, MemberInfo ACode)
			{
				return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
			}

			public Object FieldAddress([In] System.String AName)
			{
				return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
			}

			public void  Dispatch(ref System.Object Message)
			{
				Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
			}
			
			static TBoldMemberPropertyAdapter()
			{
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
			}
			
			public TBoldMemberPropertyAdapter() : base()
			{
			}
		}

		/// <summary> This class is decorating a boldobject reference to the IProperty, IElement and IObject interfaces. Along with
		///  the decoration it keeps track of the bold object that is referenced and the rttype for the member. The behaviour
		///  of the adapter depend on the kind of member/property that is used. </summary>
		/// <seealso cref="Elrevia.Eco.Internal.BoldSystem.TBoldObjectReference">  </seealso>
		/// <seealso cref="Elrevia.Eco.Internal.BoldSystem.TBoldObjectReference">  </seealso>
		/// <seealso cref="Elrevia.Eco.Internal.BoldSystem.TBoldMemberPropertyAdapter">  </seealso>
        internal partial class TBoldObjectReferencePropertyAdapter : TBoldMemberPropertyAdapter, Elrevia.Eco.ObjectRepresentation.IObject, Elrevia.Eco.ObjectRepresentation.IFeatured, Elrevia.Eco.ObjectRepresentation.IElement, Elrevia.Eco.ObjectRepresentation.IObjectContainer
		{
			/// <summary>
			/// Class reference for the single object reference adapter, parented to the member
			/// adapter class reference.
			/// </summary>
			[System.CLSCompliantAttribute(false)]
			[System.Runtime.InteropServices.ComVisibleAttribute(false)]
			protected internal class tm : TBoldMemberPropertyAdapter.tl
			{
				public tm()
				{
					FInstanceTypeHandle = typeof(TBoldObjectReferencePropertyAdapter).TypeHandle;
					FClassParent = TBoldMemberPropertyAdapter.tl.bvs;
				}
				static tm bvt;
				static tm()
				{
					bvt = new tm();
					global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldObjectReferencePropertyAdapter).TypeHandle);
				}
				public override Object __n44d8890f883820620ec58307(Elrevia.Eco.Internal.BoldSystem.TBoldObjectLocator Locator, Elrevia.Eco.UmlRt.IStructuralFeature RtInfo) /* virtual*/
				{
					return new TBoldObjectReferencePropertyAdapter(Locator, RtInfo);
				}
				public override Object __n44d8890f883820620ec58307() /* virtual*/
				{
					return new TBoldObjectReferencePropertyAdapter();
				}
			}

			public override Elrevia.Eco.ObjectRepresentation.ContentType get_ContentType() {
				return Elrevia.Eco.ObjectRepresentation.ContentType.Object;
			}

			/// <summary>
			/// Reports the UML class of the referenced object instead of the feature's type.
			/// </summary>
			public override Elrevia.Eco.UmlRt.IClassifier get_UMLType() {
				return get_UMLClass();
			}

			public override Elrevia.Eco.ObjectRepresentation.IElementCollection GetAsCollection() {
				Elrevia.Eco.ObjectRepresentation.IElementCollection TempResult;
				// When the reference is empty there is no object class to use, so the collection
				// type comes from the feature's declared type.
				if (get_Count() == 0)
					TempResult = VariableFactoryService.CreateVariable(get_StructuralFeature().Type_.CollectionType) as Elrevia.Eco.ObjectRepresentation.IElementCollection;
				else {
					TempResult = VariableFactoryService.CreateVariable(get_UMLType().CollectionType) as Elrevia.Eco.ObjectRepresentation.IElementCollection;
					TempResult.Add(this as Elrevia.Eco.ObjectRepresentation.IElement);
				}
				(TempResult as Elrevia.Eco.Internal.BoldElements.IInternalElementAccess).GetInternalElement().MakeImmutable();
				return TempResult;
			}

			public override Boolean IsEqual(Elrevia.Eco.ObjectRepresentation.IElement Element) {
				// All object operations delegate to the underlying TBoldObjectReference resolved
				// afresh on each call. A member of another kind gives a null and throws.
				return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectReference).IsEqual(Element);
			}
			
			public override void  Assign(Elrevia.Eco.ObjectRepresentation.IElement Element) {
				(GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectReference).IVariable_Assign(Element);
			}

			public override Elrevia.Eco.ObjectRepresentation.IElement CloneValue(Boolean ReadOnly) {
				return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectReference).CloneValue(ReadOnly);
			}

			public override Elrevia.Eco.ObjectRepresentation.IElement ConvertTo(Elrevia.Eco.UmlRt.IClassifier Classifier) {
				return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectReference).ConvertTo(Classifier);
			}

			public override Object ConvertToObject(Elrevia.Eco.UmlRt.IClassifier Classifier) {
				return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectReference).ConvertToObject(Classifier);
			}

			public Elrevia.Eco.ObjectRepresentation.IPropertyCollection get_Properties() {
				return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectReference).get_Properties();
			}

			public System.Int32 get_Count() {
				return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectReference).get_Count();
			}

			public void  Clear() {
				(GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectReference).Clear();
			}

			Elrevia.Eco.UmlRt.IClass Elrevia.Eco.ObjectRepresentation.IObjectContainer.UmlClass
			{
				get {
					return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectReference).get_UMLClass();
				}
			}

			public Elrevia.Eco.ObjectRepresentation.IEcoServiceProvider get_ServiceProvider() {
				return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectReference).get_ServiceProvider();
			}

			public Boolean get_Deleted() {
				return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectReference).get_Deleted();
			}

			public void  Delete() {
				(GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectReference).Delete();
			}

			internal TBoldObjectReference AsTBoldObjectReference()
			{
				return GetInternalElement() as TBoldObjectReference;
			}
			
			static TBoldObjectReferencePropertyAdapter()
			{
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
			}
			
			public TBoldObjectReferencePropertyAdapter(Elrevia.Eco.Internal.BoldSystem.TBoldObjectLocator Locator, Elrevia.Eco.UmlRt.IStructuralFeature RtInfo) : base(Locator, RtInfo)
			{
			}
			
			public TBoldObjectReferencePropertyAdapter()
			{
			}
			// Forwarder to inherited method
			public new void  SubscribeToValue(Elrevia.Eco.Subscription.ISubscriber Subscriber)
			{
				base.SubscribeToValue(Subscriber);
			}
			// Forwarder to inherited method
			public new Boolean get_Mutable()
			{
				return base.get_Mutable();
			}
			// Forwarder to inherited method
			public new Boolean get_ReadOnly()
			{
				return base.get_ReadOnly();
			}
			// Forwarder to inherited method
			public new Boolean get_IsProperty()
			{
				return base.get_IsProperty();
			}
			// Forwarder to inherited method
			public new Object get_AsObject()
			{
				return base.get_AsObject();
			}
			// Forwarder to inherited method
			public new void  set_AsObject(Object Value)
			{
				base.set_AsObject(Value);
			}
		}

		/// <summary> This class is decorating a boldobjectlist to the IProperty, IElement and IObject interfaces. Along with the
		///  decoration it keeps track of the bold object that owns the list and the rttype for the member. The behaviour
		///  of the adapter depend on the kind of member/property that is used. </summary>
		/// <seealso cref="Elrevia.Eco.Internal.BoldSystem.TBoldObjectList">  </seealso>
		/// <seealso cref="Elrevia.Eco.Internal.BoldSystem.TBoldObjectList">  </seealso>
		/// <seealso cref="Elrevia.Eco.Internal.BoldSystem.TBoldMemberPropertyAdapter">  </seealso>
        internal class TBoldObjectListPropertyAdapter : TBoldMemberPropertyAdapter, Elrevia.Eco.ObjectRepresentation.IObjectList, Elrevia.Eco.ObjectRepresentation.IElementCollection, Elrevia.Eco.ObjectRepresentation.IElement, Elrevia.Eco.ObjectRepresentation.IObjectContainer
		{
			/// <summary>
			/// Class reference for the object list adapter, parented to the member adapter class
			/// reference.
			/// </summary>
			[System.CLSCompliantAttribute(false)]
			[System.Runtime.InteropServices.ComVisibleAttribute(false)]
			protected internal class tn : TBoldMemberPropertyAdapter.tl
			{
				public tn()
				{
					FInstanceTypeHandle = typeof(TBoldObjectListPropertyAdapter).TypeHandle;
					FClassParent = TBoldMemberPropertyAdapter.tl.bvs;
				}
				static tn bvu;
				static tn()
				{
					bvu = new tn();
					global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldObjectListPropertyAdapter).TypeHandle);
				}
				public override Object __n44d8890f883820620ec58307(Elrevia.Eco.Internal.BoldSystem.TBoldObjectLocator Locator, Elrevia.Eco.UmlRt.IStructuralFeature RtInfo) /* virtual*/
				{
					return new TBoldObjectListPropertyAdapter(Locator, RtInfo);
				}
				public override Object __n44d8890f883820620ec58307() /* virtual*/
				{
					return new TBoldObjectListPropertyAdapter();
				}
			}

			public override Elrevia.Eco.ObjectRepresentation.ContentType get_ContentType() {
				return Elrevia.Eco.ObjectRepresentation.ContentType.Collection;
			}

			public override Elrevia.Eco.ObjectRepresentation.IElementCollection GetAsCollection() {
				// The adapter is itself the collection, so changes made through the result affect
				// the live list.
				return this as Elrevia.Eco.ObjectRepresentation.IElementCollection;
			}

			public override Boolean IsEqual(Elrevia.Eco.ObjectRepresentation.IElement Element) {
				return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).IsEqual(Element);
			}
			
			public override void  Assign(Elrevia.Eco.ObjectRepresentation.IElement Element) {
				(GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).IVariable_Assign(Element);
			}

			public override Elrevia.Eco.ObjectRepresentation.IElement ConvertTo(Elrevia.Eco.UmlRt.IClassifier Classifier) {
				return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).ConvertTo(Classifier);
			}

			public override Object ConvertToObject(Elrevia.Eco.UmlRt.IClassifier Classifier) {
				return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).ConvertToObject(Classifier);
			}

			Elrevia.Eco.UmlRt.IClass Elrevia.Eco.ObjectRepresentation.IObjectContainer.UmlClass
			{
				get {
					return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).get_UmlClass();
				}
			}

			public System.Int32 get_Count() {
				return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).get_Count();
			}

			public void  Clear() {
				(GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).Clear();
			}

			/// <summary>
			/// Explicit interface members that route the collections' Clear, RemoveAt, Add and
			/// similar calls to the single public implementation, so all interfaces behave the
			/// same.
			/// </summary>
			void Elrevia.Eco.ObjectRepresentation.IElementCollection.Clear()
			{
				this.Clear();
			}

			void Elrevia.Eco.ObjectRepresentation.IObjectContainer.Clear()
			{
				this.Clear();
			}

			public Elrevia.Eco.ObjectRepresentation.IObject get_Item(System.Int32 index) {
				return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).get_Item(index);
			}

			public void  set_Item(System.Int32 index, Elrevia.Eco.ObjectRepresentation.IObject Value) {
				(GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).set_Item(index, Value);
			}

			public Boolean get_RemoveDeletedObjects() {
				return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).get_RemoveDeletedObjects();
			}

			public void  set_RemoveDeletedObjects(Boolean value) {
				(GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).set_RemoveDeletedObjects(value);
			}

			public void  Add(Elrevia.Eco.ObjectRepresentation.IObject value) {
				(GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).IObjectList_Add(value);
			}

			public Boolean Contains(Elrevia.Eco.ObjectRepresentation.IObject value) {
				return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).IObjectList_Contains(value);
			}

			public System.Int32 IndexOf(Elrevia.Eco.ObjectRepresentation.IObject value) {
				return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).IObjectList_IndexOf(value);
			}

			public void  Insert(System.Int32 index, Elrevia.Eco.ObjectRepresentation.IObject value) {
				(GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).IObjectList_Insert(index, value);
			}

			public void  Remove(Elrevia.Eco.ObjectRepresentation.IObject value) {
				(GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).IObjectList_Remove(value);
			}

			public void  RemoveAt(System.Int32 index) {
				(GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).RemoveAt(index);
			}

			void Elrevia.Eco.ObjectRepresentation.IElementCollection.RemoveAt(System.Int32 index)
			{
				this.RemoveAt(index);
			}

			void Elrevia.Eco.ObjectRepresentation.IObjectList.RemoveAt(System.Int32 index)
			{
				this.RemoveAt(index);
			}

			public void  EnsureRelatedObjects(System.String MemberName) {
				(GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).EnsureRelatedObjects(MemberName);
			}

			/// <summary>
			/// Element indexer access goes through the list's IElementCollection methods, separate
			/// from the IObject-typed get_Item and set_Item.
			/// </summary>
			Elrevia.Eco.ObjectRepresentation.IElement Elrevia.Eco.ObjectRepresentation.IElementCollection.this[System.Int32 index]
			{
				get {
					return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).IElementCollection_get_Item(index);
				}
				set {
					(GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).IElementCollection_set_Item(index, value);
				}
			}

			public void  IElementCollection_Add(Elrevia.Eco.ObjectRepresentation.IElement value) {
				(GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).IElementCollection_Add(value);
			}

			void Elrevia.Eco.ObjectRepresentation.IElementCollection.Add(Elrevia.Eco.ObjectRepresentation.IElement value)
			{
				this.IElementCollection_Add(value);
			}

			public Boolean IElementCollection_Contains(Elrevia.Eco.ObjectRepresentation.IElement value) {
				return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).Contains(value);
			}

			Boolean Elrevia.Eco.ObjectRepresentation.IElementCollection.Contains(Elrevia.Eco.ObjectRepresentation.IElement value)
			{
				return this.IElementCollection_Contains(value);
			}

			public System.Int32 IElementCollection_IndexOf(Elrevia.Eco.ObjectRepresentation.IElement value) {
				return (GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).IElementCollection_IndexOf(value);
			}

			System.Int32 Elrevia.Eco.ObjectRepresentation.IElementCollection.IndexOf(Elrevia.Eco.ObjectRepresentation.IElement value)
			{
				return this.IElementCollection_IndexOf(value);
			}

			public void  IElementCollection_Insert(System.Int32 index, Elrevia.Eco.ObjectRepresentation.IElement value) {
				(GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).IElementCollection_Insert(index, value);
			}

			void Elrevia.Eco.ObjectRepresentation.IElementCollection.Insert(System.Int32 index, Elrevia.Eco.ObjectRepresentation.IElement value)
			{
				this.IElementCollection_Insert(index, value);
			}

			public void  IElementCollection_Remove(Elrevia.Eco.ObjectRepresentation.IElement value) {
				(GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).Remove(value);
			}

			void Elrevia.Eco.ObjectRepresentation.IElementCollection.Remove(Elrevia.Eco.ObjectRepresentation.IElement value)
			{
				this.IElementCollection_Remove(value);
			}

			Elrevia.Eco.UmlRt.ICollectionType Elrevia.Eco.ObjectRepresentation.IElementCollection.UmlCollectionType
			{
				get {
					// Casts the member type to a collection type; a non-collection type yields
					// null.
					return fRtInfo.BoldType as Elrevia.Eco.UmlRt.ICollectionType;
				}
			}

			public void  EnsureRange(System.Int32 FromIndex, System.Int32 ToIndex) {
				(GetInternalElement() as Elrevia.Eco.Internal.BoldSystem.TBoldObjectList).EnsureRange(FromIndex, ToIndex);
			}

			internal TBoldObjectList AsTBoldObjectList()
			{
				return GetInternalElement() as TBoldObjectList;
			}
			
			static TBoldObjectListPropertyAdapter()
			{
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
			}
			
			public TBoldObjectListPropertyAdapter(Elrevia.Eco.Internal.BoldSystem.TBoldObjectLocator Locator, Elrevia.Eco.UmlRt.IStructuralFeature RtInfo) : base(Locator, RtInfo)
			{
			}
			
			public TBoldObjectListPropertyAdapter()
			{
			}
			// Forwarder to inherited method
			public override Elrevia.Eco.ObjectRepresentation.IElement CloneValue(Boolean ReadOnly)
			{
				return base.CloneValue(ReadOnly);
			}
			// Forwarder to inherited method
			public new void  SubscribeToValue(Elrevia.Eco.Subscription.ISubscriber Subscriber)
			{
				base.SubscribeToValue(Subscriber);
			}
			// Forwarder to inherited method
			public new Boolean get_Mutable()
			{
				return base.get_Mutable();
			}
			// Forwarder to inherited method
			public new Boolean get_ReadOnly()
			{
				return base.get_ReadOnly();
			}
			// Forwarder to inherited method
			public new Boolean get_IsProperty()
			{
				return base.get_IsProperty();
			}
			// Forwarder to inherited method
			public override Elrevia.Eco.UmlRt.IClassifier get_UMLType()
			{
				return base.get_UMLType();
			}
			// Forwarder to inherited method
			public new Object get_AsObject()
			{
				return base.get_AsObject();
			}
			// Forwarder to inherited method
			public new void  set_AsObject(Object Value)
			{
				base.set_AsObject(Value);
			}
		}
	}
}
