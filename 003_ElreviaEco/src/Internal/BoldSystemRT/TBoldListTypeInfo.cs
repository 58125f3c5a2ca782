/*
 * Models a collection type whose members share one element type, and exposes it through the
 * classifier, collection and data type interfaces. Most classifier answers are fixed: the kind is
 * Bag, the type is never abstract, and sub types, super types, features, constraints and tagged
 * values are new collections built on each call. Element type, CLR object type, type comparison
 * and conformance are all worked out from the element type info. The nested pq class creates
 * instances from an element type, a system type info and a list class.
 */
using System;
using Elrevia.Delphi.System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Delphi;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Vcl.SysUtils;
using Elrevia.Eco.Internal.RTModelConst;
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldSystemRT {
	public partial class TBoldListTypeInfo: TBoldMemberTypeInfo, IClassifier, IEcoClassifier, ICollectionType, IDataType, IModelElement {
		/// <summary>
		/// Forces the static constructor of Unit to run before this type is used.
		/// </summary>
		static TBoldListTypeInfo() {
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		
		protected internal override bool IsSame(IModelElement Value) {
			return base.IsSame(Value);
		}
		
		public string get_Name() {
			return base.get_Name();
		}
		
		/// <summary>
		/// Only class and attribute type infos are passed on as classifiers; a missing element type
		/// yields null, and any other kind throws a formatted exception naming both class names.
		/// </summary>
		public IClassifier get_ElementType() {
			if (ListElementTypeInfo == null)
				return null;
			else if (ListElementTypeInfo is TBoldClassTypeInfo)
				return (TBoldClassTypeInfo)ListElementTypeInfo as IClassifier;
			else if (ListElementTypeInfo is TBoldAttributeTypeInfo)
				return (TBoldAttributeTypeInfo)ListElementTypeInfo as IClassifier;
			else
				throw ExceptionHelper.CreateFmt(Elrevia.Delphi.System.Unit.__nd4cd7ea24a2e75b168225417(typeof(Exception).TypeHandle), Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(RTModelConst.Unit), "Elrevia.Eco.Internal.RTModelConst:sUnknownElementType"), new object[] {TBoldFlaggedObject.ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as TBoldListTypeInfo.pq), TBoldFlaggedObject.ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(ListElementTypeInfo) as TBoldElementTypeInfo.ml)});
		}
		
		public CollectionTypeKind get_Kind() {
			return CollectionTypeKind.Bag;
		}
		
		/// <summary>
		/// A new list is built on every call, so changes a caller makes to it are not seen by later
		/// calls; the next four getters work the same way.
		/// </summary>
		public IClassifierCollection get_SubTypes() {
			return new TBoldClassTypeInfoList() as IClassifierCollection;
		}
		
		public IClassifierCollection get_SuperTypes() {
			return new TBoldClassTypeInfoList() as IClassifierCollection;
		}
		
		public IFeatureCollection get_Features() {
			return new TBoldMemberRTInfoList() as IFeatureCollection;
		}
		
		public IConstraintCollection get_Constraints() {
			return new TBoldConstraintRTInfoList() as IConstraintCollection;
		}
		
		public ITaggedValueCollection get_TaggedValues() {
			return new TBoldTaggedValueCollectionAdapter(null) as ITaggedValueCollection;
		}
		
		public IEcoClassifier get_EcoClassifier() {
			return this as IEcoClassifier;
		}
		
		public bool get_IsAbstract() {
			return false;
		}
		
		public IEcoTypeSystem get_TypeSystem() {
			return (TBoldSystemTypeInfo)SystemTypeInfo as IEcoTypeSystem;
		}
		
		public ClassifierType get_ClassifierType() {
			return ClassifierType.Collection;
		}
		
		public ICollectionType get_CollectionType() {
			return null;
		}
		
		/// <summary>
		/// Builds a zero-length array of the element's CLR type and returns its type, so an element
		/// type of string gives string[]; it needs a non-null element type.
		/// </summary>
		public Type get_ObjectType() {
			return System.Array.CreateInstance(ListElementTypeInfo.AsIClassifier().ObjectType, 0).GetType();
		}
		
		/// <summary>
		/// Only another collection can share a common type, and the answer is taken from the two
		/// element types; a null or non-collection argument gives null.
		/// </summary>
		public IClassifier LeastCommonType(IClassifier Classifier) {
			IClassifier LeastCommonType;
			if (Classifier != null && Classifier.ClassifierType == ClassifierType.Collection) {
				LeastCommonType = get_ElementType().EcoClassifier.LeastCommonType((Classifier as ICollectionType).ElementType);
			}
			else {
				LeastCommonType = null;
			}
			return LeastCommonType;
		}
		
		/// <summary>
		/// Unlike LeastCommonType, this reads ClassifierType straight away, so the argument must
		/// not be null.
		/// </summary>
		public bool IsA(IClassifier Classifier) {
			bool IsA;
			if (Classifier.ClassifierType == ClassifierType.Collection) {
				IsA = get_ElementType().EcoClassifier.IsA((Classifier as ICollectionType).ElementType);
			}
			else {
				IsA = false;
			}
			return IsA;
		}
		
		/// <summary>
		/// Routes interface calls to ConformsToClassifier, which only defers to the base class.
		/// </summary>
		bool IEcoClassifier.ConformsTo(IClassifier classifier) {
			return ConformsToClassifier(classifier);
		}
		
		/// <summary>
		/// The Representation argument is not used; an element whose AsString is Person gives
		/// "Collection(Person)".
		/// </summary>
		public override string GetStringRepresentation(int Representation) {
			string GetStringRepresentation;
			if (ListElementTypeInfo != null) {
				GetStringRepresentation = ("Collection(" + ListElementTypeInfo.AsString + ")");
			}
			else {
				GetStringRepresentation = "Collection()";
			}
			return GetStringRepresentation;
		}
		
		/// <summary>
		/// Only list types can match. A target with no element type accepts any list; otherwise
		/// this list needs an element type that conforms, so Collection(Student) conforms to
		/// Collection(Person) when Student conforms to Person, but Collection() does not.
		/// </summary>
		public override bool ConformsTo(TBoldElementTypeInfo CompareElement) {
			bool ConformsTo;
			if (CompareElement is TBoldListTypeInfo) {
				TBoldListTypeInfo CompareListElement;
				CompareListElement = (TBoldListTypeInfo)CompareElement;
				if (CompareListElement.ListElementTypeInfo != null && (ListElementTypeInfo == null || !ListElementTypeInfo.ConformsTo(CompareListElement.ListElementTypeInfo))) {
					ConformsTo = false;
				}
				else {
					ConformsTo = true;
				}
			}
			else {
				ConformsTo = false;
			}
			return ConformsTo;
		}
		
		public override IClassifier AsIClassifier() {
			return this as IClassifier;
		}
		
		protected internal bool ConformsToClassifier(IClassifier classifier) {
			return base.ConformsToClassifier(classifier);
		}
		
		[Browsable(false)]
		[TAliasType(typeof(TClass))]
		public __na21253d601aa31a4612b438b ListClass {
			[return:TAliasType(typeof(TClass))]
			get { return FListClass; }
		}
		
		[Browsable(false)]
		public TBoldElementTypeInfo ListElementTypeInfo {
			get { return FListElementTypeInfo; }
		}
		
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class pq: TBoldMemberTypeInfo.pc {
			/// <summary>
			/// Records the instance type handle and the parent class reference for
			/// TBoldListTypeInfo.
			/// </summary>
			public pq() {
				FInstanceTypeHandle = typeof(TBoldListTypeInfo).TypeHandle;
				FClassParent = TBoldMemberTypeInfo.pc.brj;
			}
			
			/// <summary>
			/// Stores one shared instance in bsq, then runs the static constructor of
			/// TBoldListTypeInfo.
			/// </summary>
			static pq() {
				bsq = new TBoldListTypeInfo.pq();
				RuntimeHelpers.RunClassConstructor(typeof(TBoldListTypeInfo).TypeHandle);
			}
			
			/// <summary>
			/// Passes its three arguments straight to the TBoldListTypeInfo constructor.
			/// </summary>
			protected internal override object __n44d8890f883820620ec58307(TBoldElementTypeInfo ListElementTypeInfo, TBoldSystemTypeInfo SystemTypeInfo, [TAliasType(typeof(TClass))] __na21253d601aa31a4612b438b ListClass) {
				return new TBoldListTypeInfo(ListElementTypeInfo, SystemTypeInfo, ListClass);
			}
		}
	}
}
