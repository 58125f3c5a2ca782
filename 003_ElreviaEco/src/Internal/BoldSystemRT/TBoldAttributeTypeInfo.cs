/*
 * Describes one attribute value type at run time and exposes it through the model-element and
 * classifier interfaces. Sub- and super-type lists are built on first request and reused after
 * that. Type tests compare only by identity along the single SuperAttributeTypeInfo chain.
 * Conversion to another attribute type uses converters registered with AddConversion. The nested
 * pd class creates instances through the four-argument constructor.
 */
namespace Elrevia.Eco.Internal.BoldSystemRT {
    using System;
    using Elrevia.Eco.ObjectRepresentation;
    using Elrevia.Eco.UmlRt;

    public partial class TBoldAttributeTypeInfo : TBoldMemberTypeInfo, Elrevia.Eco.UmlRt.IModelElement, Elrevia.Eco.UmlRt.IClassifier, Elrevia.Eco.UmlRt.IEcoClassifier, IDataType {
        /// <summary>
        /// A new list is created on every call and nothing is kept.
        /// </summary>
        public Elrevia.Eco.UmlRt.IConstraintCollection get_Constraints() {
            return new Elrevia.Eco.Internal.BoldSystemRT.TBoldConstraintRTInfoList() as Elrevia.Eco.UmlRt.IConstraintCollection;
        }

        public Elrevia.Eco.UmlRt.ITaggedValueCollection get_TaggedValues() {
            // The adapter is given null, so these tagged values are not tied to any source.
            return new Elrevia.Eco.Internal.BoldSystemRT.TBoldTaggedValueCollectionAdapter(null) as Elrevia.Eco.UmlRt.ITaggedValueCollection;
        }

        /// <summary>
        /// Builds the list on the first call and returns that same collection on later calls, so
        /// attribute types added to the system afterwards are not picked up.
        /// </summary>
        public Elrevia.Eco.UmlRt.IClassifierCollection get_SubTypes() {
            if (b == null) {
                int index, lastIndex;
                TBoldSystemTypeInfo systemTypeInfo = (TBoldSystemTypeInfo)this.SystemTypeInfo;
                Elrevia.Eco.Internal.BoldSystemRT.TBoldAttributeTypeInfoList subTypes = new Elrevia.Eco.Internal.BoldSystemRT.TBoldAttributeTypeInfoList();
                int firstIndex = 0;
                // With Count 3, lastIndex becomes 2 here, is raised to 3 below, and the loop
                // visits indexes 0, 1 and 2. With Count 0, lastIndex is -1, the loop is skipped,
                // and the result is an empty list.
                lastIndex = ((Elrevia.Eco.Internal.BoldIndexableList.TBoldUnOrderedIndexableList)systemTypeInfo.AttributeTypes).Count - 1;
                index = firstIndex;
                if (lastIndex >= index) {
                    lastIndex += 1;
                    do {
                        // Only direct sub-types are collected: those whose super type is this
                        // instance itself, not types further down the chain.
                        if (object.Equals(((Elrevia.Eco.Internal.BoldSystemRT.TBoldAttributeTypeInfo)systemTypeInfo.AttributeTypes[index]).SuperAttributeTypeInfo, this)) subTypes.Add(systemTypeInfo.AttributeTypes[index]);
                        index += 1;
                    } while (index != lastIndex);
                }
                b = subTypes as Elrevia.Eco.UmlRt.IClassifierCollection;
            }
            return b;
        }

        /// <summary>
        /// Holds at most one entry, the direct super type, and holds none for a root type. It is
        /// built once, like the sub-type list.
        /// </summary>
        public Elrevia.Eco.UmlRt.IClassifierCollection get_SuperTypes() {
            if (aus == null) {
                Elrevia.Eco.Internal.BoldSystemRT.TBoldAttributeTypeInfoList superTypes = new Elrevia.Eco.Internal.BoldSystemRT.TBoldAttributeTypeInfoList();
                if (this.SuperAttributeTypeInfo != null) superTypes.Add(this.SuperAttributeTypeInfo);
                aus = superTypes as Elrevia.Eco.UmlRt.IClassifierCollection;
            }
            return aus;
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public Elrevia.Eco.Internal.BoldSystemRT.TBoldAttributeTypeInfo SuperAttributeTypeInfo {
            get {
                return aur;
            }
        }

        public Elrevia.Eco.UmlRt.IFeatureCollection get_Features() {
            return new Elrevia.Eco.Internal.BoldSystemRT.TBoldFeatureRTInfoList() as Elrevia.Eco.UmlRt.IFeatureCollection;
        }

        public Elrevia.Eco.UmlRt.IEcoClassifier get_EcoClassifier() {
            return this;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool get_IsAbstract() {
            return false;
        }

        /// <summary>
        /// Both this method and the next assume SystemTypeInfo is a TBoldSystemTypeInfo.
        /// </summary>
        public Elrevia.Eco.UmlRt.IEcoTypeSystem get_TypeSystem() {
            return (TBoldSystemTypeInfo)this.SystemTypeInfo as Elrevia.Eco.UmlRt.IEcoTypeSystem;
        }

        public Elrevia.Eco.UmlRt.ICollectionType get_CollectionType() {
            // The system type info supplies the list type whose element type is this attribute
            // type.
            return ((TBoldSystemTypeInfo)this.SystemTypeInfo).get_ListTypeInfoByElement(this) as Elrevia.Eco.UmlRt.ICollectionType;
        }

        /// <summary>
        /// Returns the same type as BoxedContentType, which is the type passed to the constructor.
        /// </summary>
        public Type get_ObjectType() {
            return a;
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public object DefaultContent {
            get {
                return auq;
            }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public Type BoxedContentType {
            get {
                return a;
            }
        }

        /// <summary>
        /// Returns Classifier's attribute type if it is this type or one of its ancestors, found by
        /// walking SuperAttributeTypeInfo upward. Because BoldIsA is identity only, two types that
        /// merely share an ancestor give null once the walk passes the root. Non-attribute
        /// classifiers give null straight away.
        /// </summary>
        public IClassifier LeastCommonType(IClassifier Classifier) {
            IClassifier Result = default(IClassifier);
            TBoldAttributeTypeInfo PIType = null;
            {
                object classifierObject = Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(Classifier);
                if (classifierObject != null && (classifierObject is TBoldAttributeTypeInfo)) {
                    PIType = (Elrevia.Eco.Internal.BoldSystemRT.TBoldAttributeTypeInfo)classifierObject;
                    if (this.BoldIsA(PIType)) Result = PIType;
                    else if (PIType.BoldIsA(this)) Result = this;
                    else if (this.SuperAttributeTypeInfo != null) Result = this.SuperAttributeTypeInfo.AsIClassifier().EcoClassifier.LeastCommonType(Classifier);
                    else Result = null;
                } else Result = null;
            }
            return Result;
        }

        /// <summary>
        /// True only when Classifier resolves to this exact attribute type instance, since BoldIsA
        /// checks identity.
        /// </summary>
        public bool IsA(IClassifier Classifier) {
            bool Result = false;
            Result = Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(Classifier) is TBoldAttributeTypeInfo;
            if (Result) Result = this.BoldIsA((Elrevia.Eco.Internal.BoldSystemRT.TBoldAttributeTypeInfo)Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(Classifier));
            return Result;
        }

        protected internal TBoldAttributeTypeInfo(string ExpressionName, Type BoxedContentType, TBoldSystemTypeInfo SystemTypeInfo, object DefaultContent) : 
                base(ExpressionName, SystemTypeInfo) {
            aut = new Elrevia.Eco.Internal.BoldSystemRT.TConverterEntryList();
            a = BoxedContentType;
            // Without a default, an empty boxed value of the content type is created, so
            // DefaultContent is set even when null is passed in.
            if (DefaultContent == null) DefaultContent = Elrevia.Eco.Internal.BoldPortTemp.TBoxed.CreateEmpty(Elrevia.Eco.Internal.BoldPortTemp.TBoxed.cj.bew, a);
            auq = DefaultContent;
        }

        /// <summary>
        /// Registers a one-way conversion. It is later looked up by target type in ConvertElementTo
        /// and OldConformsTo.
        /// </summary>
        public void AddConversion(TBoldAttributeTypeInfo ToType, Elrevia.Eco.ObjectRepresentation.ElementConverter Converter) {
            this.aut.Add(new Elrevia.Eco.Internal.BoldSystemRT.TConverterEntry(ToType, Converter));
        }

        /// <summary>
        /// Tries, in order, identity (the element's own object), a collection target (the element's
        /// collection form), and then a converter registered for the target attribute type.
        /// </summary>
        public object ConvertElementTo(IElement Element, IClassifier Classifier) {
            object Result = null;
            if (object.Equals(Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(Classifier), this)) Result = Element.AsObject;
            else if (Classifier.ClassifierType == ClassifierType.Collection) Result = ((Elrevia.Eco.ObjectRepresentation.IElement)Element.GetAsCollection()).AsObject;
            else {
                {
                    Elrevia.Eco.Internal.BoldSystemRT.TConverterEntry Converter;
                    Converter = aut[((Elrevia.Eco.Internal.BoldSystemRT.TBoldAttributeTypeInfo)Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(Classifier))];
                    if (Converter != null) Result = Converter.Convert(Element);
                }
            }
            // A missing converter and a converter that returns null both end here. The error names
            // the source type and the target type.
            if (Result == null) {
                string message = (string)Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.RTModelConst.Unit), 
                        "Elrevia.Eco.Internal.RTModelConst:sTypesDoNotConform");
                object[] args = new object[] {((Elrevia.Eco.UmlRt.IModelElement)this.AsIClassifier()).Name, ((Elrevia.Eco.UmlRt.IModelElement)Classifier).Name};
                throw new Elrevia.Eco.Internal.BoldDefs.EBoldBadConvertion(message, args, default(Elrevia.Eco.Internal.BoldDefs.afv));
            }
            return Result;
        }

        /// <summary>
        /// Answers true only when aType is this very instance. Other attribute types, including
        /// ancestors, give false.
        /// </summary>
        public bool BoldIsA(Elrevia.Eco.Internal.BoldElements.TBoldElementTypeInfo aType) {
            bool Result = false;
            if (aType is TBoldAttributeTypeInfo) {
                if (object.Equals(aType, this)) Result = true;
            } else Result = false;
            return Result;
        }

        public override IClassifier AsIClassifier() {
            return this;
        }

        /// <summary>
        /// Conforms when CompareElement is this type, when a conversion to that attribute type has
        /// been registered, or when it is a list type whose element type is null or one this type
        /// conforms to.
        /// </summary>
        public override bool OldConformsTo(Elrevia.Eco.Internal.BoldElements.TBoldElementTypeInfo CompareElement) {
            bool Result = false;
            if (object.Equals(CompareElement, this)) Result = true;
            else if (CompareElement is TBoldAttributeTypeInfo) Result = this.aut[(TBoldAttributeTypeInfo)CompareElement] != null;
            else if (CompareElement is TBoldListTypeInfo) Result = ((CompareElement as TBoldListTypeInfo).ListElementTypeInfo == null) || this.OldConformsTo((CompareElement as TBoldListTypeInfo).ListElementTypeInfo);
            return Result;
        }

        static TBoldAttributeTypeInfo () {
            // Forces the class constructor of the BoldSystemRT Unit type to run before this class
            // is used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Eco.Internal.BoldSystemRT.Unit).TypeHandle);
        }

        protected internal new bool ConformsToClassifier(IClassifier classifier)
        {
            // Simply forwards to the base implementation. The explicit IEcoClassifier.ConformsTo
            // below routes through here.
            return base.ConformsToClassifier(classifier);
        }

        bool Elrevia.Eco.UmlRt.IEcoClassifier.ConformsTo(IClassifier classifier)
        {
            return this.ConformsToClassifier(classifier);
        }

        protected internal override bool IsSame(IModelElement Value)
        {
            // Adds nothing to the base comparison.
            return base.IsSame(Value);
        }

        public new string get_Name()
        {
            // Hides the inherited get_Name but returns the same value.
            return base.get_Name();
        }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliant(false)]
        public partial class pd : Elrevia.Eco.Internal.BoldSystemRT.TBoldMemberTypeInfo.pc {
            /// <summary>
            /// Each new instance records TBoldAttributeTypeInfo as the type it creates and links to
            /// pc.brj as its parent.
            /// </summary>
            public pd() {
                this.FInstanceTypeHandle = typeof(global::Elrevia.Eco.Internal.BoldSystemRT.TBoldAttributeTypeInfo).TypeHandle;
                this.FClassParent = Elrevia.Eco.Internal.BoldSystemRT.TBoldMemberTypeInfo.pc.brj;
            }

            static pd() {
                // Sets brk to a new pd and then makes sure TBoldAttributeTypeInfo's own class
                // constructor has run.
                Elrevia.Eco.Internal.BoldSystemRT.TBoldAttributeTypeInfo.pd.brk = new Elrevia.Eco.Internal.BoldSystemRT.TBoldAttributeTypeInfo.pd();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Eco.Internal.BoldSystemRT.TBoldAttributeTypeInfo).TypeHandle);
            }

            /// <summary>
            /// Factory override that passes all four arguments unchanged to the protected
            /// constructor, so a null DefaultContent is still replaced there.
            /// </summary>
            protected internal override object __n44d8890f883820620ec58307(string ExpressionName, Type BoxedContentType, TBoldSystemTypeInfo SystemTypeInfo, object DefaultContent) {
                return new TBoldAttributeTypeInfo(ExpressionName, BoxedContentType, SystemTypeInfo, DefaultContent);
            }
        }
    }
}
