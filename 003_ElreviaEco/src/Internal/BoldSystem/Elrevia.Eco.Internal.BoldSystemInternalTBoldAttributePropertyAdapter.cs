/*
 * Presents an attribute member as a primitive element. The nested Factory builds adapters, and
 * value, equality and conversion work is forwarded to the TBoldAttribute returned by
 * GetInternalElement. GetAsCollection wraps the current value in a read-only collection. The
 * public methods at the end re-expose inherited members, each as a plain call to the base.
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

	internal class TBoldAttributePropertyAdapter : TBoldMemberPropertyAdapter, IPrimitive {
		[CLSCompliantAttribute(false)]
		[ComVisibleAttribute(false)]
		protected internal class Factory : TBoldMemberPropertyAdapter.tt {
			public Factory() {
				FInstanceTypeHandle = typeof(TBoldAttributePropertyAdapter).TypeHandle;
				FClassParent = TBoldMemberPropertyAdapter.tt.bwt;
			}
			static Factory() {
				bws = new TBoldAttributePropertyAdapter.Factory();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldAttributePropertyAdapter).TypeHandle);
			}
			/// <summary>
			/// Each overload matches one adapter constructor: from a live member, from a locator
			/// plus feature metadata, or with no arguments.
			/// </summary>
			public override object __n44d8890f883820620ec58307(TBoldMember Member) {
				return new TBoldAttributePropertyAdapter(Member);
			}
			public override object __n44d8890f883820620ec58307(TBoldObjectLocator Locator, Elrevia.Eco.UmlRt.IStructuralFeature RtInfo) {
				return new TBoldAttributePropertyAdapter(Locator, RtInfo);
			}
			public override object __n44d8890f883820620ec58307() {
				return new TBoldAttributePropertyAdapter();
			}
		}
		public override Elrevia.Eco.ObjectRepresentation.ContentType get_ContentType() {
			return Elrevia.Eco.ObjectRepresentation.ContentType.Primitive;
		}
		/// <summary>
		/// The collection type comes from the attribute's UML type and is created through the
		/// system type info of ayy.BoldType. A null value yields an empty collection. Any other
		/// value, say 5, yields one element, and that element is this adapter itself, not a copy of
		/// 5. MakeImmutable freezes the result before it is returned, so callers cannot add to it.
		/// </summary>
		public override Elrevia.Eco.ObjectRepresentation.IElementCollection GetAsCollection() {
			Elrevia.Eco.ObjectRepresentation.IElementCollection Result;
			//*ts* begin result:= (BoldSystemRT.SystemType.CreateVariable(UMLType.CollectionType.QocType)) as IBoldElementCollection;
			Result = ((this.ayy.BoldType.SystemTypeInfo as Elrevia.Eco.Internal.BoldSystemRT.TBoldSystemTypeInfo).CreateVariable(
				this.get_UMLType().CollectionType)) as Elrevia.Eco.ObjectRepresentation.IElementCollection;
			//*ts* if AsObject <> nil then
			if (this.get_AsObject() != null) {
				//*ts* result.Add(self as IBoldElement);
				Result.Add((this as Elrevia.Eco.ObjectRepresentation.IElement));
			}
			//*ts* (result as IBoldElementTypeInfo).Element.MakeImmutable;
			(Result as Elrevia.Eco.Internal.BoldElements.IInternalElementAccess).GetInternalElement().MakeImmutable();
			return Result;
		}
		/// <summary>
		/// Uses object.Equals on the boxed values, so two nulls count as equal. Element must not be
		/// null, because its AsObject is read without a check.
		/// </summary>
		public override bool IsEqual(Elrevia.Eco.ObjectRepresentation.IElement Element) {
			//*ts* begin result:= asobject=value.asobject; end;
			return object.Equals(this.get_AsObject(), Element.AsObject);
		}
		/// <summary>
		/// A null Element is ignored and the current value stays. Otherwise only the raw value is
		/// copied across.
		/// </summary>
		public override void Assign(Elrevia.Eco.ObjectRepresentation.IElement Element) {
			if (Element != null) {
				this.set_AsObject(Element.AsObject);
			}
		}
		public override Elrevia.Eco.ObjectRepresentation.IElement ConvertTo(IClassifier Classifier) {
			return this.InternalAttribute().ConvertTo(Classifier);
		}
		public override object ConvertToObject(Elrevia.Eco.UmlRt.IClassifier Classifier) {
			return this.InternalAttribute().ConvertToObject(Classifier);
		}
		/// <summary>
		/// The direct cast throws if BoldType is not a TBoldAttributeTypeInfo. The following as
		/// yields null only if that type info does not implement IDataType.
		/// </summary>
		Elrevia.Eco.UmlRt.IDataType IPrimitive.UmlDataType {
			get {
				return (global::Elrevia.Eco.Internal.BoldSystemRT.TBoldAttributeTypeInfo) this.ayy.BoldType as Elrevia.Eco.UmlRt.IDataType;
			}
		}
		/// <summary>
		/// Throws InvalidCastException when the wrapped element is not a TBoldAttribute. Both
		/// conversion methods depend on this call.
		/// </summary>
		internal TBoldAttribute InternalAttribute() {
			return (TBoldAttribute) this.GetInternalElement();
		}
		/// <summary>
		/// Forces the Unit class constructor to run before this type is used.
		/// </summary>
		static TBoldAttributePropertyAdapter() {
			//& RunClassConstructor.begin
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Eco.Internal.BoldSystem.Unit).TypeHandle);
			//& RunClassConstructor.end
		}
		public TBoldAttributePropertyAdapter(Elrevia.Eco.Internal.BoldSystem.TBoldMember Member) : 
				base(Member) {
		}
		public TBoldAttributePropertyAdapter(TBoldObjectLocator Locator, Elrevia.Eco.UmlRt.IStructuralFeature RtInfo) : 
				base(Locator, RtInfo) {
		}
		public TBoldAttributePropertyAdapter() : 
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
		public override Elrevia.Eco.UmlRt.IClassifier get_UMLType() {
			return base.get_UMLType();
		}
		public object get_AsObject() {
			return base.get_AsObject();
		}
		public void set_AsObject(object Value) {
			base.set_AsObject(Value);
		}
	}
}
