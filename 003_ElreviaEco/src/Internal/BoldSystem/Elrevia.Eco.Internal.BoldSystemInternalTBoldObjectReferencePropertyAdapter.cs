/*
 * Presents a single-object reference member as an object element. The nested Factory creates
 * adapters. Assignment, conversion and most IObject members (class, services, deletion,
 * properties, count, clearing, locator) are passed straight to the TBoldObjectReference returned
 * by InternalReference. GetAsCollection builds a read-only collection holding this adapter, or an
 * empty one when nothing is referenced. The public methods at the end re-expose inherited members,
 * each as a plain call to the base.
 */
namespace Elrevia.Eco.Internal.BoldSystem {
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;


	using Elrevia.Eco.UmlRt;
	using Elrevia.Eco.UmlRtOclAccess;
	using Elrevia.Eco.ObjectRepresentation;
	using Elrevia.Eco.ObjectAccess;
	using Elrevia.Eco.ObjectAccessInternal;
	using Elrevia.Eco.Persistence;
	using Elrevia.Eco.PersistenceAccess;
	using Elrevia.Eco.PersistenceExtended;
	using Elrevia.Eco.PersistenceMapper;
	using Elrevia.Eco.PersistenceXMLSchema;
	using Elrevia.Eco.Server;
	using Elrevia.Eco.EcoObjects;
	using Elrevia.Eco.EcoObjectsInternal;
	using Elrevia.Eco;
	using Elrevia.Eco.UmlOclAccess;
	using Elrevia.Eco.Internal.BoldSystemRT;
	using Elrevia.Eco.Collections;

	internal class TBoldObjectReferencePropertyAdapter : TBoldMemberPropertyAdapter, IObject, IInternalObjectAccess {
		[CLSCompliantAttribute(false)]
		[ComVisibleAttribute(false)]
		protected internal class Factory : TBoldMemberPropertyAdapter.tt {
			public Factory() {
				FInstanceTypeHandle = typeof(TBoldObjectReferencePropertyAdapter).TypeHandle;
				FClassParent = TBoldMemberPropertyAdapter.tt.bwt;
			}
			static Factory() {
				bwu = new TBoldObjectReferencePropertyAdapter.Factory();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldObjectReferencePropertyAdapter).TypeHandle);
			}
			public override object __n44d8890f883820620ec58307(TBoldMember Member) {
				return new TBoldObjectReferencePropertyAdapter(Member);
			}
			public override object __n44d8890f883820620ec58307(TBoldObjectLocator Locator, Elrevia.Eco.UmlRt.IStructuralFeature RtInfo) {
				return new TBoldObjectReferencePropertyAdapter(Locator, RtInfo);
			}
			public override object __n44d8890f883820620ec58307() {
				return new TBoldObjectReferencePropertyAdapter();
			}
		}
		public override Elrevia.Eco.ObjectRepresentation.ContentType get_ContentType() {
			return Elrevia.Eco.ObjectRepresentation.ContentType.Object;
		}
		//*ts* function GetUMLType: TBoldClassifier;
		public override Elrevia.Eco.UmlRt.IClassifier get_UMLType() {
			//*ts* begin result:= UMLClass;
			return this.get_UMLClass();
			//*ts* end;
		}
		/// <summary>
		/// There are two paths. With Count 0, the collection type comes from the structural
		/// feature's declared type and nothing is added. With any other Count, for example 1, it
		/// comes from UMLType and this adapter is added as the only element. Both paths call
		/// MakeImmutable, so the caller cannot change the returned collection.
		/// </summary>
		public override Elrevia.Eco.ObjectRepresentation.IElementCollection GetAsCollection() {
			Elrevia.Eco.ObjectRepresentation.IElementCollection Result;
			//*ts* if count=0 then
			if (this.get_Count() == 0) {
				//*ts* result:= (BoldSystemRT.SystemType.CreateVariable(StructuralFeature.Type_.CollectionType.QocType)) as IBoldElementCollection
				Result = ((this.ayy.BoldType.SystemTypeInfo as Elrevia.Eco.Internal.BoldSystemRT.TBoldSystemTypeInfo).CreateVariable(
					this.get_StructuralFeature().Type_.CollectionType)) as Elrevia.Eco.ObjectRepresentation.IElementCollection;
			}
			//*ts* else
			else {
				//*ts* result:= (BoldSystemRT.SystemType.CreateVariable(UMLType.CollectionType.QocType)) as IBoldElementCollection;
				Result = ((this.ayy.BoldType.SystemTypeInfo as Elrevia.Eco.Internal.BoldSystemRT.TBoldSystemTypeInfo).CreateVariable(
					this.get_UMLType().CollectionType)) as Elrevia.Eco.ObjectRepresentation.IElementCollection;
				//*ts* result.Add(self as IBoldElement);
				Result.Add((this as Elrevia.Eco.ObjectRepresentation.IElement));
			}
			//*ts* (result as IBoldElementTypeInfo).Element.MakeImmutable;
			(Result as Elrevia.Eco.Internal.BoldElements.IInternalElementAccess).GetInternalElement().MakeImmutable();
			return Result;
		}
		/// <summary>
		/// Element must not be null, since its AsObject is read directly. Values are compared with
		/// object.Equals, so two empty references count as equal.
		/// </summary>
		public override bool IsEqual(Elrevia.Eco.ObjectRepresentation.IElement Element) {
			return object.Equals(this.get_AsObject(), Element.AsObject);
		}
		/// <summary>
		/// No null check is done here, unlike the attribute adapter. A null Element goes on to
		/// IVariable_Assign as it is.
		/// </summary>
		public override void Assign(Elrevia.Eco.ObjectRepresentation.IElement Element) {
			//*ts* begin a.Assign(value); end;
			this.InternalReference().IVariable_Assign(Element);
		}
		public override Elrevia.Eco.ObjectRepresentation.IElement ConvertTo(Elrevia.Eco.UmlRt.IClassifier Classifier) {
			//*ts* result:= a.ConvertTo(Classifier);
			return this.InternalReference().ConvertTo(Classifier);
		}
		public override object ConvertToObject(Elrevia.Eco.UmlRt.IClassifier Classifier) {
			//*ts* result:= a.ConvertToObject(Classifier);
			return this.InternalReference().ConvertToObject(Classifier);
		}
		/// <summary>
		/// This is an explicit interface implementation, so it is reachable only through an IObject
		/// reference.
		/// </summary>
		Elrevia.Eco.UmlRt.IClass IObject.UmlClass {
			get {
				//*ts* begin result:= a.UMLClass; end;
				return this.InternalReference().get_UMLClass();
			}
		}
		public Elrevia.Eco.ObjectRepresentation.IEcoServiceProvider get_ServiceProvider() {
			//*ts* begin result:= a.ServiceProvider; end;
			return this.InternalReference().get_ServiceProvider();
		}
		public bool get_Deleted() {
			//*ts* begin result:= a.Deleted; end;
			return this.InternalReference().get_Deleted();
		}
		/// <summary>
		/// Deletion acts on the reference's own Delete.
		/// </summary>
		public void Delete() {
			//*ts* begin a.Delete; end;
			this.InternalReference().Delete();
		}
		public Elrevia.Eco.ObjectRepresentation.IPropertyCollection get_Properties() {
			return this.InternalReference().get_Properties();
		}
		/// <summary>
		/// GetAsCollection branches on this value to decide between an empty and a one-element
		/// collection.
		/// </summary>
		public int get_Count() {
			//*ts* begin result:= a.Count; end;
			return this.InternalReference().get_Count();
		}
		public void Clear() {
			//*ts* begin a.Clear; end;
			this.InternalReference().Clear();
		}
		/// <summary>
		/// Gives persistence-level callers the locator behind the reference without going through
		/// the object itself.
		/// </summary>
		public TBoldObjectLocator GetInternalLocator() {
			return this.InternalReference().GetInternalLocator();
		}
		/// <summary>
		/// Throws InvalidCastException if the wrapped element is not a TBoldObjectReference. Every
		/// delegating member above calls this, so each call fetches the element again through
		/// GetInternalElement.
		/// </summary>
		internal TBoldObjectReference InternalReference() {
			return (TBoldObjectReference) this.GetInternalElement();
		}
		/// <summary>
		/// Forces the Unit class constructor to run before this adapter type is first used.
		/// </summary>
		static TBoldObjectReferencePropertyAdapter() {
			//& RunClassConstructor.begin
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Eco.Internal.BoldSystem.Unit).TypeHandle);
			//& RunClassConstructor.end
		}
		public TBoldObjectReferencePropertyAdapter(Elrevia.Eco.Internal.BoldSystem.TBoldMember Member) : 
				base(Member) {
		}
		public TBoldObjectReferencePropertyAdapter(TBoldObjectLocator Locator, Elrevia.Eco.UmlRt.IStructuralFeature RtInfo) : 
				base(Locator, RtInfo) {
		}
		public TBoldObjectReferencePropertyAdapter() : 
				base() {
		}
		public Elrevia.Eco.ObjectRepresentation.IElement CloneValue(bool ReadOnly) {
			return base.CloneValue(ReadOnly);
		}
		public void SubscribeToValue(Elrevia.Eco.Subscription.ISubscriber Subscriber) {
			base.SubscribeToValue(Subscriber);
		}
		public bool get_Mutable() {
			return base.get_Mutable();
		}
		public bool get_ReadOnly() {
			return base.get_ReadOnly();
		}
		public bool get_IsProperty() {
			return base.get_IsProperty();
		}
		public object get_AsObject() {
			return base.get_AsObject();
		}
		public void set_AsObject(object Value) {
			base.set_AsObject(Value);
		}
	}
}
