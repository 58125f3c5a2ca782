/*
 * Exposes an attribute member as a primitive property. TBoldAttributePropertyAdapter inherits
 * locator-based member lookup from TBoldMemberPropertyAdapter and overrides the content type,
 * collection view, equality, assignment and conversion. Value reads and writes go through
 * get_AsObject and set_AsObject, so equality and assignment work on boxed values, while conversion
 * is handed to the TBoldAttribute member. The nested tk class constructs adapters of this type.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Eco;
using Elrevia.Eco.UmlRt;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Internal.BoldFreeStandingValues;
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

		/// <summary> This type can be used to provide a property interface to an attribute accessed throug bold.
		///  <br />
		///  As well as being an IProperty, this type also supports the IPrimitive interface. 
		///  </summary>
        internal class TBoldAttributePropertyAdapter : TBoldMemberPropertyAdapter, Elrevia.Eco.ObjectRepresentation.IPrimitive, Elrevia.Eco.ObjectRepresentation.IElement
		{
			/// <summary>
			/// Follows the same pattern as tl. Its constructor also sets FClassParent to tl.bvs,
			/// and its __n44d8890f883820620ec58307 overloads return TBoldAttributePropertyAdapter
			/// instances.
			/// </summary>
			[System.CLSCompliantAttribute(false)]
			[System.Runtime.InteropServices.ComVisibleAttribute(false)]
			protected internal class tk : TBoldMemberPropertyAdapter.tl
			{
				public tk()
				{
					FInstanceTypeHandle = typeof(TBoldAttributePropertyAdapter).TypeHandle;
					FClassParent = TBoldMemberPropertyAdapter.tl.bvs;
				}
				static tk bvr;
				static tk()
				{
					bvr = new tk();
					global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldAttributePropertyAdapter).TypeHandle);
				}
				public override Object __n44d8890f883820620ec58307(Elrevia.Eco.Internal.BoldSystem.TBoldObjectLocator Locator, Elrevia.Eco.UmlRt.IStructuralFeature RtInfo) /* virtual*/
				{
					return new TBoldAttributePropertyAdapter(Locator, RtInfo);
				}
				public override Object __n44d8890f883820620ec58307() /* virtual*/
				{
					return new TBoldAttributePropertyAdapter();
				}
			}

			public override Elrevia.Eco.ObjectRepresentation.ContentType get_ContentType() {
				// An attribute always reports Primitive content.
				return Elrevia.Eco.ObjectRepresentation.ContentType.Primitive;
			}
			Elrevia.Eco.ObjectRepresentation.ContentType Elrevia.Eco.ObjectRepresentation.IElement.ContentType { get { return get_ContentType(); } }

			public override Elrevia.Eco.ObjectRepresentation.IElementCollection GetAsCollection() {
				// Creates a collection of the attribute type's collection type and adds this
				// adapter only when the value is non-null, then freezes the collection. For
				// example, a value of 5 gives a one-element collection and a null value gives an
				// empty one.
				Elrevia.Eco.ObjectRepresentation.IElementCollection TempResult = VariableFactoryService.CreateVariable(get_UMLType().CollectionType) as Elrevia.Eco.ObjectRepresentation.IElementCollection;
				if (get_AsObject() != null)
					TempResult.Add(this as Elrevia.Eco.ObjectRepresentation.IElement);
				(TempResult as Elrevia.Eco.Internal.BoldElements.IInternalElementAccess).GetInternalElement().MakeImmutable();
				return TempResult;
			}

			public override bool IsEqual(Elrevia.Eco.ObjectRepresentation.IElement Element) {
				// Compares boxed values with Equals; two null values are equal, and one null
				// value is not equal to a non-null one.
				return System.Object.Equals(get_AsObject(), Element.AsObject);
			}
			
			public override void  Assign(Elrevia.Eco.ObjectRepresentation.IElement Element) {
				// Copies only Element's boxed value into this member through set_AsObject. A null
				// Element throws ArgumentNullException instead of clearing the value.
				if (Element != null)
					set_AsObject(Element.AsObject);
				else
					throw new System.ArgumentNullException();
			}

			public override Elrevia.Eco.ObjectRepresentation.IElement ConvertTo(Elrevia.Eco.UmlRt.IClassifier Classifier) {
				// Conversion goes to the TBoldAttribute member. If the member is not an attribute,
				// AsTBoldAttribute returns null and the call throws.
				return AsTBoldAttribute().ConvertTo(Classifier);
			}

			public override Object ConvertToObject(Elrevia.Eco.UmlRt.IClassifier Classifier) {
				return AsTBoldAttribute().ConvertToObject(Classifier);
			}

			Elrevia.Eco.UmlRt.IDataType Elrevia.Eco.ObjectRepresentation.IPrimitive.UmlDataType
			{
				get {
					// Null when the member's BoldType is not an IDataType.
					return fRtInfo.BoldType as Elrevia.Eco.UmlRt.IDataType;
				}
			}

			internal TBoldAttribute AsTBoldAttribute()
			{
				return GetInternalElement() as TBoldAttribute;
			}
			
			static TBoldAttributePropertyAdapter()
			{
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
			}
			
			public TBoldAttributePropertyAdapter(Elrevia.Eco.Internal.BoldSystem.TBoldObjectLocator Locator, Elrevia.Eco.UmlRt.IStructuralFeature RtInfo) : base(Locator, RtInfo)
			{
			}
			
			public TBoldAttributePropertyAdapter()
			{
			}
			// Forwarder to inherited method
			public override Elrevia.Eco.ObjectRepresentation.IElement CloneValue(Boolean ReadOnly)
			{
				// Keeps the base copy path: a factory-made member assigned from this adapter, so
				// the value is read through get_AsObject.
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
			/// <summary>
			/// This class lists IElement again, so these explicit implementations bind Mutable,
			/// ReadOnly, IsProperty and AsObject here. Each one calls the base, so the behaviour
			/// matches the base adapter.
			/// </summary>
			Boolean Elrevia.Eco.ObjectRepresentation.IElement.Mutable { get { return get_Mutable(); } }
			// Forwarder to inherited method
			public new Boolean get_ReadOnly()
			{
				return base.get_ReadOnly();
			}
			Boolean Elrevia.Eco.ObjectRepresentation.IElement.ReadOnly { get { return get_ReadOnly(); } }
			// Forwarder to inherited method
			public new Boolean get_IsProperty()
			{
				return base.get_IsProperty();
			}
			Boolean Elrevia.Eco.ObjectRepresentation.IElement.IsProperty { get { return get_IsProperty(); } }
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
			Object Elrevia.Eco.ObjectRepresentation.IElement.AsObject { get { return get_AsObject(); } set { set_AsObject(value); } }
		}
	}
}
