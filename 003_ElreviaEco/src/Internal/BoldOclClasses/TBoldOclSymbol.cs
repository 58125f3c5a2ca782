namespace Elrevia.Eco.Internal.BoldOclClasses {
    using System;
    using System.ComponentModel;
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using MemberInfo = System.Reflection.MemberInfo;
    using ConstructorInfo = System.Reflection.ConstructorInfo;
    using TypeCode = System.TypeCode;
    using FieldInfo = System.Reflection.FieldInfo;
    using MemberTypes = System.Reflection.MemberTypes;
    using Elrevia.Eco.Internal.BoldOclConst;
    using Unit = Elrevia.Delphi.System.Unit;
    using Elrevia.Eco.Internal.BoldPortTemp;
    using Elrevia.Eco.Internal.BoldDefs;
    using Elrevia.Eco.ObjectRepresentation;
    using Elrevia.Eco.Internal.BoldOclError;
    using Elrevia.Eco.UmlRt;
    using Elrevia.Eco.Ocl.Support;
    using Elrevia.Eco.Services;

    /// <summary>
    /// Base class for an operation symbol of the expression language. It records the name, the
    /// formal argument types, the result type or deduce method, and the notation. Descendants set
    /// these in Init and compute the result in Evaluate.
    /// </summary>
    public abstract partial class TBoldOclSymbol : IOclOperation, IOclTypeCollection {
        internal TBoldOclSymbolHelp FHelp;
        internal string FSymbolName;
        internal TOclType[] FFormalArguments;
        internal TBoldOclDeduceMethod FDeduceMethod;
        internal TOclType FResultType;
        internal bool FIsDotNotation;
        internal bool FIsPostFix;
        internal int FHelpContext;
        internal bool FArgsNeedCommonType;
        public TBoldOclSymbol(TBoldOclSymbolHelp Help) {
            FHelp = Help;
            Init();
            // Init runs first because this[0] reads the arguments it sets through InternalInit.
            // Init is virtual and runs before any derived constructor body, so it must not depend
            // on derived fields. It must also set at least one formal argument: with none, this[0]
            // throws. The expression is false only when the first argument is a list type and the
            // symbol is not a postfix symbol whose first argument is AnyType. Any non-list first
            // argument, or a postfix symbol on AnyType, gives dot notation.
            FIsDotNotation = !((!IsPostFix || !object.Equals(this[0], TOclType.AnyType())) && this[0].IsListType());
        }
        /// <remarks>
        /// <para>Might need overriding by descendents.</para>
        /// </remarks>
        public virtual bool IsReadOnly(TBoldOclOperation Operation) {
            // By default the result of every operation is read-only. Descendants override this
            // where an operation yields a writable value.
            return true;
        }
        /// <remarks>
        /// <para> Should call inherited.</para>
        /// </remarks>
        protected internal abstract void Init();
        public abstract void Evaluate([System.Runtime.InteropServices.InAttribute()] TBoldOclSymbolParameters Params);
        public string Name {
            get {
                return SymbolName;
            }
        }
        /// <summary>
        /// The symbol is its own parameter collection, so Count and the indexer read the same
        /// array.
        /// </summary>
        public IOclTypeCollection FormalParameters {
            get {
                return this;
            }
        }
        /// <summary>
        /// The explicit interface indexer returns the same TOclType as the public indexer, typed as
        /// IOclType for the interface.
        /// </summary>
        IOclType IOclTypeCollection.this[int index] {
            get {
                return GetFormalArguments(index) as IOclType;
            }
        }
        public int Count {
            get {
                return GetNumberOfArgs();
            }
        }
        /// <remarks>
        /// <para>Returns the object for index.</para>
        /// </remarks>
        /// <seealso cref="Elrevia.Eco.Internal.BoldOclClasses.TOclType"/>
        [System.Runtime.CompilerServices.IndexerNameAttribute("FormalArguments")]
        [BrowsableAttribute(false)]
        public TOclType this[int index] {
            get {
                return GetFormalArguments(index);
            }
        }
        protected internal TOclType GetFormalArguments(int index) {
            return FFormalArguments[index];
        }
        protected internal int GetNumberOfArgs() {
            // This returns 0 instead of throwing when Init has not yet assigned the argument
            // array.
            return FFormalArguments != null ? FFormalArguments.Length : 0;
        }
        /// <remarks>
        /// <para>Only used in setup.</para>
        /// </remarks>
        protected internal void InternalInit([System.Runtime.InteropServices.InAttribute()] string Name, [System.Runtime.InteropServices.InAttribute()] TOclType[] Args, TBoldOclDeduceMethod DeduceMethod, TOclType resultType, bool IsPostfix, int HelpContext, [System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] bool ArgsNeedCommonType) {
            FSymbolName = Name;
            FHelpContext = HelpContext;
            // A null Args array gives a symbol with zero formal arguments.
            int numberOfArgs = Args != null ? Args.Length : 0;
            FFormalArguments = new TOclType[numberOfArgs];
            for (int i = 0; i < numberOfArgs; i++) {
                // A null entry in Args means the argument accepts any type, so it is stored as
                // AnyType. The stored array therefore never holds null.
                if (Args [ i ] == null) FFormalArguments [ i ] = TOclType.AnyType(); else FFormalArguments [ i ] = Args [ i ];
            }
            // The deduce method is kept only when no result type is given. If a result type is
            // passed, DeduceMethod is ignored and FDeduceMethod stays null. A set deduce method
            // therefore always goes with an AnyType result.
            if (resultType != null) FResultType = resultType; else {
                FResultType = TOclType.AnyType();
                FDeduceMethod = DeduceMethod;
            }
            FIsPostFix = IsPostfix;
            FArgsNeedCommonType = ArgsNeedCommonType;
        }
        /// <remarks>
        /// <para>Returns a boolean value from Element.</para>
        /// </remarks>
        protected internal bool XBoolean(IElement Element) {
            // A null element reads as false. A non-null element of a type that does not conform to
            // Boolean throws in ConvertElement.
            if (Element == null) return false; else return TBoxedBoolean.UnBox(TBoxedBoolean.cn.bfa, Help.ConvertElement(Help.BooleanType, Element));
        }
        /// <remarks>
        /// <para>Returns an integer value from Element.</para>
        /// </remarks>
        protected internal int XInteger(IElement Element) {
            // A null element reads as 0. A non-conforming element throws in ConvertElement.
            if (Element == null) return 0; else return TBoxedInteger.UnBox(TBoxedInteger.cm.bez, Help.ConvertElement(Help.IntegerType, Element));
        }
        /// <remarks>
        /// <para>Returns an TBoldOclList value from Element.</para>
        /// </remarks>
        protected internal IElementCollection XList(IElement Element) {
            {
                IElementCollection result = null;
                // An element that is not a collection gives null, just as a null element does.
                // Callers must check for null.
                if (Element != null && Element is IElementCollection) result = Element as IElementCollection;
                return result;
            }
        }
        /// <remarks>
        /// <para>Returns a DateTime value from Element.</para>
        /// </remarks>
        protected internal DateTime XDateTime(IElement Element) {
            // A null element reads as DateTime.MinValue.
            if (Element == null) return DateTime.MinValue; else return TBoxedDateTime.UnBox(TBoxedDateTime.co.bfb, Help.ConvertElement(Help.DateTimeType, Element));
        }
        /// <remarks>
        /// <para>Returns a TimeSpan value from Element.</para>
        /// </remarks>
        protected internal TimeSpan XTimeSpan(IElement Element) {
            // A null element reads as TimeSpan.Zero.
            if (Element == null) return TimeSpan.Zero; else return TBoxedTimeSpan.UnBox(TBoxedTimeSpan.cp.bfc, Help.ConvertElement(Help.TimeSpanType, Element));
        }
        /// <remarks>
        /// <para>Returns a double value from Element.</para>
        /// </remarks>
        protected internal double XNumeric(IElement Element) {
            // A null element reads as 0. The value is converted through RealType, so any element
            // conforming to Double is accepted.
            if (Element == null) return 0d; else return TBoxedFloat.UnBox(TBoxedFloat.ct.bfg, Help.ConvertElement(Help.RealType, Element));
        }
        /// <remarks>
        /// <para>Returns a string value WideString from Element.</para>
        /// </remarks>
        protected internal string XString(IElement Element) {
            // A null element reads as the empty string, not null.
            if (Element == null) return ""; else return TBoxedString.UnBox(TBoxedString.ck.bex, Help.ConvertElement(Help.StringType, Element));
        }
        /// <remarks>
        /// <para>Returns a type .</para>
        /// <para>OCLExpression must be a type (like Account).</para>
        /// </remarks>
        protected internal IClassifier XType(TBoldOclNode Elem) {
            // A node that is not a type gives null. Only nodes flagged as types carry a classifier
            // value.
            if (Elem.FIsTypeNode) return Elem.ClassifierValue; else return null;
        }
        protected internal TBoldOclSymbolHelp Help {
            get {
                return FHelp;
            }
        }
        [BrowsableAttribute(false)]
        public bool IsDotNotation {
            get {
                return FIsDotNotation;
            }
        }
        /// <remarks>
        /// <para>True if this is a standard operator (e.g. like != in 3 != 5)</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public bool IsPostFix {
            get {
                return FIsPostFix;
            }
        }
        /// <remarks>
        /// <para>The same as Length(FormalArguments).</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public int NumberOfArgs {
            get {
                return GetNumberOfArgs();
            }
        }
        /// <remarks>
        /// <para>DeduceMethod is set if ResultType is AnyType.</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public TBoldOclDeduceMethod DeduceMethod {
            get {
                return FDeduceMethod;
            }
        }
        /// <remarks>
        /// <para>Required unless Deduce method is set.</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public TOclType ResultType {
            get {
                return FResultType;
            }
        }
        [BrowsableAttribute(false)]
        public string SymbolName {
            get {
                return FSymbolName;
            }
        }
        [BrowsableAttribute(false)]
        public bool ArgsNeedCommonType {
            get {
                return FArgsNeedCommonType;
            }
        }
        /// <remarks>
        /// <para>Indicates what element delivers the Help if this symbol causes an exception.</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public int HelpContext {
            get {
                return FHelpContext;
            }
        }
    }
    /// <summary>
    /// This class holds the standard value types and services shared by all symbols. It creates,
    /// converts and copies the elements that symbols produce during evaluation.
    /// </summary>
    public class TBoldOclSymbolHelp {
        internal TOclType FIntegerType;
        internal TOclType FBooleanType;
        internal TOclType FRealType;
        internal TOclType FDateTimeType;
        internal TOclType FTimeSpanType;
        internal TOclType FFloatType;
        internal TOclType FStringType;
        internal TOclType FTypeType;
        internal TOclType FAnyType;
        internal TOclType FEnumLiteralType;
        internal TOclType FObjectType;
        internal TOclType FListType;
        internal TOclType FObjectListType;
        internal TOclType FNumericListType;
        internal TOclType FTimeSpanListType;
        internal TOclType FDateTimeListType;
        internal TOclType FStringListType;
        internal TOclType FConstraintListType;
        internal IVariableFactoryService FOwningVariableFactory;
        internal IOclService FOCLService;
        internal IExtentService FExtentService;
        internal IVersionService FVersionService;
        internal IEcoTypeSystem FModel;
        public IElement CreateNewElement(IClassifier UMLType, object InitialValue, bool IsConstant) {
            IElement result;
            // A constant gets its value when it is created. A variable is created first and
            // assigned afterwards. A null InitialValue leaves the variable with whatever value the
            // factory gives it.
            if (IsConstant) result = FOwningVariableFactory.CreateConstant(UMLType, InitialValue); else {
                result = FOwningVariableFactory.CreateVariable(UMLType);
                if (InitialValue != null) result.AsObject = InitialValue;
            }
            return result;
        }
        /// <summary>
        /// The element created here is owned by the node s. Its type is the narrower of the node's
        /// type and t.
        /// </summary>
        internal void AssignReadOnly(TBoldOclNode s, TOclType t, [System.Runtime.InteropServices.DefaultParameterValueAttribute(null)] object InitialValue) {
            TOclType SubType;
            // The node's own type is kept when it conforms to t, so a more specific type is not
            // widened to t. Otherwise the element is created with t.
            if (s.OCLType.ConformsTo(t)) SubType = s.OCLType; else SubType = t;
            s.SetOwnedElement(CreateNewElement(SubType, InitialValue, false));
        }
        public IElement CreateNewElement(TOclType FormalArgument, object InitialValue, bool IsConstant) {
            return CreateNewElement(FormalArgument.UMLType, InitialValue, IsConstant);
        }
        /// <remarks>
        /// <para>Converts the value of Element into a format for assign it as a parameter value.</para>
        /// </remarks>
        public object ConvertElement(IClassifier ToType, IElement Element) {
            // This throws EBoldInternal, naming both types, when the element's type does not
            // conform to ToType. It never returns a partly converted value. Element must not be
            // null.
            if (Element.UmlType.EcoClassifier.ConformsTo(ToType)) return Element.ConvertToObject(ToType); else throw new EBoldInternal(Elrevia.Vcl.SysUtils.Unit.Format("ConvertElement: (%s) does not conform to (%s)", new object[] { ((IModelElement)Element.UmlType).Name, ((IModelElement)ToType).Name }));
        }
        /// <remarks>
        /// <para>Converts the value of Element into a format for assign it as a parameter value..</para>
        /// </remarks>
        public object ConvertElement(TOclType ToType, IElement Element) {
            return ConvertElement(ToType.UMLType, Element);
        }
        /// <remarks>
        /// <para>Creates an IElement and assigns it to s._Element.</para>
        /// </remarks>
        public void MakeNewNumeric(TBoldOclNode El, double value) {
            // The value is boxed and stored as a new element owned by the node, a decimal where
            // the node's type is Decimal. It is never created as a constant, so later steps may
            // take it over or change it.
            AssignReadOnly(El, RealType, El.OCLType.HasUMLType() && El.OCLType.UMLType.ObjectType == typeof(decimal) ? (decimal)value : TBoxedFloat.Box(TBoxedFloat.ct.bfg, value));
        }
        /// <remarks>
        /// <para>Creates an IElement and assigns it to s._Element.</para>
        /// </remarks>
        public void MakeNewTimeSpan(TBoldOclNode El, TimeSpan value) {
            AssignReadOnly(El, TimeSpanType, TBoxedTimeSpan.Box(TBoxedTimeSpan.cp.bfc, value));
        }
        /// <remarks>
        /// <para>Creates an IElement and assigns it to s._Element.</para>
        /// </remarks>
        public void MakeNewDateTime(TBoldOclNode El, DateTime value) {
            AssignReadOnly(El, DateTimeType, TBoxedDateTime.Box(TBoxedDateTime.co.bfb, value));
        }
        /// <remarks>
        /// <para>Creates an IElement and assigns it to s._Element.</para>
        /// </remarks>
        public void MakeNewBoolean(TBoldOclNode El, bool value) {
            AssignReadOnly(El, BooleanType, TBoxedBoolean.Box(TBoxedBoolean.cn.bfa, value));
        }
        /// <remarks>
        /// <para>Creates an IElement and assigns it to s._Element.</para>
        /// </remarks>
        public void MakeNewInteger(TBoldOclNode El, int value) {
            AssignReadOnly(El, IntegerType, TBoxedInteger.Box(TBoxedInteger.cm.bez, value));
        }
        /// <remarks>
        /// <para>Creates an IElement and assigns it to s._Element.</para>
        /// </remarks>
        public void MakeNewString(TBoldOclNode El, string value) {
            AssignReadOnly(El, StringType, TBoxedString.Box(TBoxedString.ck.bex, value));
        }
        /// <remarks>
        /// <para>Assigns an IElement clone of Src.Element to s._Element.</para>
        /// </remarks>
        public void TransferOrClone(TBoldOclNode source, TBoldOclNode dest) {
            if (source.FIsTypeNode) throw new EBoldInternal("Cant't make type writeable");
            // The type check comes first, so a type node is never copied. A null element becomes a
            // null reference on dest. A value the source owns is moved with TransferValue rather
            // than copied. Otherwise dest gets an owned clone, which leaves the element the source
            // only references untouched.
            if (source.Element == null) dest.SetReferenceElement(null); else if (source.OwnsValue) source.TransferValue(dest); else dest.SetOwnedElement(source.Element.CloneValue(false));
        }
        /// <remarks>
        /// <para>A boolean type returned as part of the language construct</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public TOclType BooleanType {
            get {
                return FBooleanType;
            }
        }
        /// <remarks>
        /// <para>Used for rules (Constraints) and operations.</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public TOclType ConstraintListType {
            get {
                return FConstraintListType;
            }
        }
        /// <remarks>
        /// <para>A datetime type</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public TOclType DateTimeType {
            get {
                return FDateTimeType;
            }
        }
        [BrowsableAttribute(false)]
        public TOclType EnumLiteralType {
            get {
                return FEnumLiteralType;
            }
        }
        /// <remarks>
        /// <para>A real type returned as part of the language construct</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public TOclType RealType {
            get {
                return FRealType;
            }
        }
        /// <remarks>
        /// <para>An integer type returned as part of the language construct.</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public TOclType IntegerType {
            get {
                return FIntegerType;
            }
        }
        [BrowsableAttribute(false)]
        public TOclType TimeSpanType {
            get {
                return FTimeSpanType;
            }
        }
        /// <remarks>
        /// <para>Used for all OCLExpressions that are collection of DateTime.</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public TOclType DateTimeListType {
            get {
                return FDateTimeListType;
            }
        }
        /// <remarks>
        /// <para>Used for all OCLExpressions that are collection of real.</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public TOclType NumericListType {
            get {
                return FNumericListType;
            }
        }
        /// <remarks>
        /// <para>Used when the OCLExpression is any object type, avoiding object versioning, which would occur if  ObjectType were used.</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public TOclType ObjectListType {
            get {
                return FObjectListType;
            }
        }
        /// <remarks>
        /// <para>A string type returned as part of the language construct.</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public TOclType StringType {
            get {
                return FStringType;
            }
        }
        [BrowsableAttribute(false)]
        public TOclType StringListType {
            get {
                return FStringListType;
            }
        }
        [BrowsableAttribute(false)]
        public TOclType TimeSpanListType {
            get {
                return FTimeSpanListType;
            }
        }
        /// <remarks>
        /// <para>An abstract type returned as part of the language construct.</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public TOclType AnyType {
            get {
                return FAnyType;
            }
        }
        /// <remarks>
        /// <para>Used for all OCLExpressions that are collection of the AnyType.</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public TOclType ListType {
            get {
                return FListType;
            }
        }
        /// <remarks>
        /// <para>Abstract object type, used when the operation is expecting a single object.</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public TOclType ObjectType {
            get {
                return FObjectType;
            }
        }
        /// <remarks>
        /// <para>Type when argument is expecting a type.</para>
        /// <para>Filled in by the operation.</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public TOclType TypeType {
            get {
                return FTypeType;
            }
        }
        /// <remarks>
        /// <para>Contains the meta model.</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public IEcoTypeSystem Model {
            get {
                return FModel;
            }
        }
        /// <remarks>
        /// <para>Provides access to the VariableFactory.</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public IVariableFactoryService VariableFactory {
            get {
                return FOwningVariableFactory;
            }
        }
        /// <remarks>
        /// <para>Provides acess to the OCL service.</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public IOclService OCLService {
            get {
                return FOCLService;
            }
        }
        /// <remarks>
        /// <para>Provides acess to the extent service</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public IExtentService ExtentService {
            get {
                return FExtentService;
            }
        }
        /// <remarks>
        /// <para>Provides acess to the Version service</para>
        /// </remarks>
        [BrowsableAttribute(false)]
        public IVersionService VersionService {
            get {
                return FVersionService;
            }
        }
        public TBoldOclSymbolHelp(IEcoTypeSystem TypeSystem, IVariableFactoryService VariableFactoryService, IOclService OCLService, IExtentService ExtentService, IVersionService VersionService, ref bool ErrorsEncountered) {
            this.FModel = TypeSystem;
            // Only the variable factory is asserted, because every CreateNewElement call goes
            // through it. The other services may be null, and the properties that expose them then
            // return null.
            if (VariableFactoryService == null) Elrevia.Delphi.System.Unit.AssertFailure("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\OCL\\BoldOclClasses.pas", 1047);
            this.FOwningVariableFactory = VariableFactoryService;
            this.FOCLService = OCLService;
            this.FExtentService = ExtentService;
            this.FVersionService = VersionService;
            this.FTypeType = TOclType.TypeType();
            this.FAnyType = TOclType.AnyType();
            this.FEnumLiteralType = TOclType.EnumLiteralType();
            // RealType and FloatType both wrap Double but are separate TOclType instances.
            this.FRealType = new TOclType((IClassifier)TypeSystem.PredefinedTypes.Double);
            this.FStringType = new TOclType((IClassifier)TypeSystem.PredefinedTypes.String);
            this.FIntegerType = new TOclType((IClassifier)TypeSystem.PredefinedTypes.Int32);
            this.FBooleanType = new TOclType((IClassifier)TypeSystem.PredefinedTypes.Boolean);
            this.FFloatType = new TOclType((IClassifier)TypeSystem.PredefinedTypes.Double);
            this.FDateTimeType = new TOclType((IClassifier)TypeSystem.PredefinedTypes.DateTime);
            this.FTimeSpanType = new TOclType((IClassifier)TypeSystem.PredefinedTypes.TimeSpan);
            this.FObjectType = TOclType.AnyObjectType();
            this.FListType = TOclType.AnyListType();
            this.FObjectListType = TOclType.ObjectListType();
            // The list types are built from the element types assigned above, so these lines must
            // stay after those assignments. Moving them earlier would read a null type.
            this.FNumericListType = new TOclType(RealType.UMLType.CollectionType);
            this.FTimeSpanListType = new TOclType(TimeSpanType.UMLType.CollectionType);
            this.FDateTimeListType = new TOclType(DateTimeType.UMLType.CollectionType);
            this.FStringListType = new TOclType(StringType.UMLType.CollectionType);
            // The constraint list is a collection of Boolean, one result per constraint.
            this.FConstraintListType = new TOclType(BooleanType.UMLType.CollectionType);
        }
    }
}
