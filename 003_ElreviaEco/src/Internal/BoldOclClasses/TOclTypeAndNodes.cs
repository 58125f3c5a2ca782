/*
 * Defines the OCL type descriptor and the node classes of a parsed OCL expression tree. TOclType
 * either wraps a UML classifier or is one of six lazily created special instances with no
 * classifier, and its predicates and ConformsTo combine both forms. Each TBoldOclNode carries an
 * OCLType and holds either an element value, owned or referenced, or a classifier when it is a
 * type node; its boolean flags live in inherited flag storage. Node subclasses dispatch to the
 * matching TBoldOclVisitor method, pass ClearReferencedValues on to their children, and on Dispose
 * free the child nodes and TBoldOclNodeList instances they hold.
 */
namespace Elrevia.Eco.Internal.BoldOclClasses {
  using System;
  using Elrevia.Eco;
  using System.Collections;
  using Elrevia.Eco.Internal.BoldDefs;
  using Elrevia.Eco.Internal.BoldBase;
  using Elrevia.Eco.Internal.BoldUtils;
    /// <summary>
    /// Wraps a UML classifier in FUMLType, or leaves it null for the special instances from the
    /// static accessors. TOclType does not override Equals, so every Object.Equals check against
    /// those instances is a reference comparison.
    /// </summary>
    public class TOclType : Elrevia.Eco.Internal.BoldOclClasses.IInternalTypeAccess, Elrevia.Eco.Ocl.Support.IOclType {
    /// <summary>
    /// Null for the special instances, and set by the classifier constructor for every wrapped
    /// type.
    /// </summary>
    internal Elrevia.Eco.UmlRt.IClassifier FUMLType;
    /// <summary>
    /// Each of these fields caches one special instance, created on first request by its accessor.
    /// </summary>
    private static TOclType TOclType_AnyType_Var;
    private static TOclType TOclType_TypeType_Var;
    private static TOclType TOclType_AnyListType_Var;
    private static TOclType TOclType_ObjectListType_Var;
    private static TOclType TOclType_AnyObjectType_Var;
    private static TOclType TOclType_EnumLiteralType_Var;

    /// <summary>
    /// Unwraps an interface-typed argument to its TOclType and runs the internal ConformsTo; an
    /// argument not implementing IInternalTypeAccess raises EcoException carrying this object's
    /// runtime type name.
    /// </summary>
    public bool IOclType_ConformsTo(Elrevia.Eco.Ocl.Support.IOclType OclType)
    {
      bool Result;
      if (OclType is IInternalTypeAccess)
      {
        IInternalTypeAccess LInternalType = OclType as IInternalTypeAccess;
        Result = ConformsTo(LInternalType.GetType());
      }
      else
      {
        throw new EcoException(Elrevia.Eco.Internal.BoldOclError.Unit.boeParameterIsNotTOclType, new object[] { ((object)this).GetType().Name });
      }
      return Result;
    }

    bool Elrevia.Eco.Ocl.Support.IOclType.ConformsTo(Elrevia.Eco.Ocl.Support.IOclType OclType)
    {
      return IOclType_ConformsTo(OclType);
    }

    Elrevia.Eco.Ocl.Support.IOclType Elrevia.Eco.Ocl.Support.IOclType.CollectionType
    {
      get
      {
        return CollectionType();
      }
    }

    Elrevia.Eco.Ocl.Support.IOclType Elrevia.Eco.Ocl.Support.IOclType.ElementType
    {
      get
      {
        return ElementType();
      }
    }

        /// <summary>
        /// Returns this instance for the internal access interface. It hides object.GetType, so the
        /// exception in IOclType_ConformsTo casts to object first to get the runtime type name.
        /// </summary>
        public TOclType GetType() {
      return this;
    }
    
        /// <summary>
        /// Used by the static accessors to build instances whose FUMLType stays null; the argument
        /// value is ignored.
        /// </summary>
        protected internal TOclType([System.Runtime.InteropServices.DefaultParameterValue(0)] int FakeArgument) {
    }
    
    public TOclType() {
    }
    
    /// <summary>
    /// A null classifier fails the assertion, so this constructor never yields a classifier-less
    /// type.
    /// </summary>
    public TOclType(Elrevia.Eco.UmlRt.IClassifier UMLType) {
      if (UMLType == null) throw new Elrevia.Vcl.SysUtils.EAssertionFailed("Assertion failure");
      FUMLType = UMLType;
    }
    
    /// <summary>
    /// Created on first call and reused afterwards, so later calls return the same instance that
    /// the reference checks compare against.
    /// </summary>
    public static TOclType AnyType() {
      if (TOclType_AnyType_Var == null) TOclType_AnyType_Var = new TOclType(0);
      return TOclType_AnyType_Var;
    }
    
    public static TOclType TypeType() {
      if (TOclType_TypeType_Var == null) TOclType_TypeType_Var = new TOclType(0);
      return TOclType_TypeType_Var;
    }
    
    public static TOclType AnyListType() {
      if (TOclType_AnyListType_Var == null) TOclType_AnyListType_Var = new TOclType(0);
      return TOclType_AnyListType_Var;
    }
    
    public static TOclType ObjectListType() {
      if (TOclType_ObjectListType_Var == null) TOclType_ObjectListType_Var = new TOclType(0);
      return TOclType_ObjectListType_Var;
    }
    
    public static TOclType AnyObjectType() {
      if (TOclType_AnyObjectType_Var == null) TOclType_AnyObjectType_Var = new TOclType(0);
      return TOclType_AnyObjectType_Var;
    }
    
    public static TOclType EnumLiteralType() {
      if (TOclType_EnumLiteralType_Var == null) TOclType_EnumLiteralType_Var = new TOclType(0);
      return TOclType_EnumLiteralType_Var;
    }
    
    /// <summary>
    /// Special instances get fixed display names; any other instance takes the name of its UML
    /// classifier through UMLType.
    /// </summary>
    public string Name() {
      if (Object.Equals(this, AnyType()))
        return "<ANY>";
      else if (Object.Equals(this, AnyListType()))
        return "Collection(<Any>)";
      else if (Object.Equals(this, AnyObjectType()))
        return "<Any Object>";
      else if (Object.Equals(this, ObjectListType()))
        return "Collection(<Any Object>)";
      else if (Object.Equals(this, TypeType()))
        return "<Type>";
      else
        return UMLType.Name;
    }
    
    /// <summary>
    /// A wrapped type is a list when its classifier kind is Collection; among the special instances
    /// only the two collection ones count.
    /// </summary>
    public bool IsListType() {
      if (FUMLType != null)
        return FUMLType.ClassifierType == Elrevia.Eco.UmlRt.ClassifierType.Collection;
      else
        return Object.Equals(this, AnyListType()) || Object.Equals(this, ObjectListType());
    }
    
    /// <summary>
    /// For a wrapped collection the element classifier must be a class, so a collection of a
    /// primitive gives false. The cast to ICollectionType is reached only after the Collection kind
    /// test passes.
    /// </summary>
    public bool IsObjectListType() {
      bool Result = false;
      if (Object.Equals(this, ObjectListType()))
        Result = true;
      else if (FUMLType != null)
        Result = (FUMLType.ClassifierType == Elrevia.Eco.UmlRt.ClassifierType.Collection) && ((FUMLType as Elrevia.Eco.UmlRt.ICollectionType).ElementType.ClassifierType == Elrevia.Eco.UmlRt.ClassifierType.Class);
      return Result;
    }
    
    public bool IsObjectType() {
      if (FUMLType != null)
        return FUMLType.ClassifierType == Elrevia.Eco.UmlRt.ClassifierType.Class;
      else
        return Object.Equals(this, AnyObjectType());
    }
    
    public bool IsPrimitiveType() {
      return (FUMLType != null) && (FUMLType.ClassifierType == Elrevia.Eco.UmlRt.ClassifierType.Primitive);
    }
    
    public bool isEnumType() {
      return (FUMLType != null) && (FUMLType.ClassifierType == Elrevia.Eco.UmlRt.ClassifierType.Enumeration);
    }
    
    /// <summary>
    /// Branches are tried in order, and the first match decides. Example: this is AnyObjectType and
    /// the target is ObjectListType; the first four tests fail, then IsObjectListType gives false
    /// and IsObjectType gives true, so the result is true.
    /// </summary>
    public bool ConformsTo(TOclType OclType) {
      bool Result;
      if (Object.Equals(this, OclType))
        Result = true;
      else if (Object.Equals(OclType, AnyType()))
        Result = true;
      else if (Object.Equals(OclType, AnyListType()))
        Result = true;
      else if (Object.Equals(OclType, AnyObjectType()))
        Result = this.IsObjectType();
      else if (Object.Equals(OclType, ObjectListType()))
        Result = this.IsObjectListType() || this.IsObjectType();
      else if (Object.Equals(this, EnumLiteralType()))
        Result = OclType.isEnumType();
      else if ((OclType.FUMLType != null) && (FUMLType != null))
        Result = this.UMLType.EcoClassifier.ConformsTo(OclType.UMLType);
      else
        Result = false;
      return Result;
    }
    
    /// <summary>
    /// Precondition: this is not a list type. A wrapped type gets a fresh wrapper around its
    /// classifier's collection classifier on every call, so results compare unequal by reference.
    /// AnyObjectType maps to ObjectListType and AnyType to AnyListType; the other special instances
    /// throw.
    /// </summary>
    public TOclType CollectionType() {
      if (IsListType()) throw new Elrevia.Vcl.SysUtils.EAssertionFailed("Assertion failure");
      if (FUMLType != null)
        return new TOclType(FUMLType.CollectionType);
      else if (Object.Equals(this, AnyObjectType()))
        return ObjectListType();
      else if (Object.Equals(this, AnyType()))
        return AnyListType();
      else
        throw new EBoldInternal("No collection type available");
    }
    
    /// <summary>
    /// Reverse of CollectionType: requires a list type and returns a fresh wrapper of the
    /// collection's element classifier. ObjectListType maps back to AnyObjectType and AnyListType
    /// to AnyType; anything else throws.
    /// </summary>
    public TOclType ElementType() {
      if (!IsListType()) throw new Elrevia.Vcl.SysUtils.EAssertionFailed("Assertion failure");
      if ((FUMLType != null) && IsListType())
        return new TOclType((FUMLType as Elrevia.Eco.UmlRt.ICollectionType).ElementType);
      else if (Object.Equals(this, ObjectListType()))
        return AnyObjectType();
      else if (Object.Equals(this, AnyListType()))
        return AnyType();
      else
        throw new EBoldInternal("No element type available");
    }
    
    public bool HasUMLType() {
      return FUMLType != null;
    }
    
    /// <summary>
    /// Throws for special instances, so call HasUMLType first when the type may not be wrapped.
    /// </summary>
    public Elrevia.Eco.UmlRt.IClassifier UMLType {
       get {
        if (FUMLType != null)
          return FUMLType;
        else
          throw new EBoldInternal("Formal argument lacks UMLType");
      }
    }
  }
}
namespace Elrevia.Eco.Internal.BoldOclClasses {
  using System;
  using Elrevia.Eco;
  using System.Collections;
  using Elrevia.Eco.Internal.BoldDefs;
  using Elrevia.Eco.Internal.BoldBase;
  using Elrevia.Eco.Internal.BoldUtils;
  
    /// <summary>
    /// Base node of the expression tree. A node is in element mode or type mode, switched by the
    /// Set methods, and the Element and ClassifierValue getters throw in the wrong mode.
    /// </summary>
    public class TBoldOclNode : Elrevia.Eco.Internal.BoldBase.TBoldFlaggedObject {
    /// <summary>
    /// Distinct single-bit masks, each passed to the inherited GetElementFlag and SetElementFlag to
    /// store one boolean.
    /// </summary>
    private const int bonfNeedsCoercion = 2;
    private const int bonfIsConstant = 4;
    private const int bonfResubscribe = 8;
    private const int bonfHasTemporaryDummy = 16;
    private const int bonfOwnsValue = 32;
    /// <summary>
    /// Holds the value in element mode; FClassifierValue holds it in type mode, and FIsTypeNode
    /// says which mode applies.
    /// </summary>
    internal Elrevia.Eco.ObjectRepresentation.IElement FElement;
    internal Elrevia.Eco.UmlRt.IClassifier FClassifierValue;
    internal bool FIsTypeNode;
    protected internal TOclType fOCLType;
    public int Position;
    
    /// <summary>
    /// The type starts as AnyType until something assigns a more specific one.
    /// </summary>
    public TBoldOclNode() {
      fOCLType = TOclType.AnyType();
      IsConstant = false;
    }
    
    /// <summary>
    /// Does nothing here; each subclass overrides it to call its own Visit method on the visitor.
    /// </summary>
    public virtual void AcceptVisitor(TBoldOclVisitor V) {
    }
    
    [System.ComponentModel.Browsable(false)]
    public Elrevia.Eco.ObjectRepresentation.IElement Element {
      get {
        if (FIsTypeNode) throw new EBoldInternal("TBoldOclNode.get_Element, node is type");
        return FElement;
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    public TOclType OCLType {
      get {
        return fOCLType;
      }
      set {
        // A null type is rejected, so OCLType stays non-null after construction.
        if (value == null) throw new Elrevia.Vcl.SysUtils.EAssertionFailed("Assertion failure");
        fOCLType = value;
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    public bool NeedsListCoercion {
      get {
        return GetElementFlag(bonfNeedsCoercion);
      }
      set {
        SetElementFlag(bonfNeedsCoercion, value);
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    public bool IsConstant {
      get {
        return GetElementFlag(bonfIsConstant);
      }
      set {
        SetElementFlag(bonfIsConstant, value);
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    public bool Resubscribe {
      get {
        return GetElementFlag(bonfResubscribe);
      }
      set {
        SetElementFlag(bonfResubscribe, value);
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    public bool HastemporaryDummyValue {
      get {
        return GetElementFlag(bonfHasTemporaryDummy);
      }
      set {
        SetElementFlag(bonfHasTemporaryDummy, value);
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    public bool OwnsValue {
      get {
        return GetElementFlag(bonfOwnsValue);
      }
      set {
        SetElementFlag(bonfOwnsValue, value);
      }
    }
    
    /// <summary>
    /// Type nodes are rejected. An owned value is cloned before it is returned, so the caller gets
    /// a copy independent of the node; a referenced value is returned as it is.
    /// </summary>
    public Elrevia.Eco.ObjectRepresentation.IElement GetResult() {
      Elrevia.Eco.ObjectRepresentation.IElement Result;
      if (IsTypeNode) throw new EBoldInternal("Evaluator should never return a type");
      Result = Element;
      if ((Result != null) && OwnsValue) {
        Result = Result.CloneValue(true);
        // A cloned object list is set to drop deleted objects.
        if (Result is Elrevia.Eco.ObjectRepresentation.IObjectList)
          (Result as Elrevia.Eco.ObjectRepresentation.IObjectList).RemoveDeletedObjects = true;
      }
      return Result;
    }
    
    /// <summary>
    /// Switches to element mode and marks the node as owner of the value, so GetResult will clone
    /// it.
    /// </summary>
    public void SetOwnedElement(Elrevia.Eco.ObjectRepresentation.IElement NewValue) {
      FIsTypeNode = false;
      OwnsValue = true;
      FElement = NewValue;
    }
    
    /// <summary>
    /// Switches to element mode without ownership, so ClearReferencedValues may drop the value
    /// later.
    /// </summary>
    public void SetReferenceElement(Elrevia.Eco.ObjectRepresentation.IElement NewValue) {
      FIsTypeNode = false;
      OwnsValue = false;
      FElement = NewValue;
    }
    
    public void SetReferenceClassifier(Elrevia.Eco.UmlRt.IClassifier NewValue) {
      // Precondition: OCLType must already be TypeType, so assign the type before calling this.
      if (!Object.Equals(fOCLType, TOclType.TypeType())) throw new Elrevia.Vcl.SysUtils.EAssertionFailed("Assertion failure");
      FIsTypeNode = true;
      OwnsValue = false;
      FClassifierValue = NewValue;
    }
    
    /// <summary>
    /// Moves the value, the mode flag and the ownership to Target. The source keeps its mode but
    /// loses its element, its classifier and its ownership, so only one node owns the value
    /// afterwards.
    /// </summary>
    public void TransferValue(TBoldOclNode Target) {
      Target.FIsTypeNode = FIsTypeNode;
      Target.FElement = FElement;
      Target.FClassifierValue = FClassifierValue;
      Target.OwnsValue = OwnsValue;
      OwnsValue = false;
      FElement = null as Elrevia.Eco.ObjectRepresentation.IElement;
      FClassifierValue = null as Elrevia.Eco.UmlRt.IClassifier;
    }
    
    /// <summary>
    /// Drops only referenced values; owned values stay. Subclasses call this first and then pass
    /// the call on to their child nodes.
    /// </summary>
    public virtual void ClearReferencedValues() {
      if (!OwnsValue)
        FElement = null as Elrevia.Eco.ObjectRepresentation.IElement;
    }
    
    [System.ComponentModel.Browsable(false)]
    public bool IsTypeNode {
       get {
        return FIsTypeNode;
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    public Elrevia.Eco.UmlRt.IClassifier ClassifierValue {
       get {
        if (!FIsTypeNode) throw new EBoldInternal("Node is not type node");
        return FClassifierValue;
      }
    }
    
    /// <summary>
    /// Only constant nodes are read-only here; operations and members override this.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public virtual bool IsReadOnly {
       get {
        return IsConstant;
      }
    }
  }
}
namespace Elrevia.Eco.Internal.BoldOclClasses {



  using Elrevia.Eco;
  using Elrevia.Eco.Internal.BoldOclClasses;
  using System.Collections;
  using Elrevia.Eco.Internal.BoldDefs;
  using Elrevia.Eco.Internal.BoldBase;
  using Elrevia.Eco.Internal.BoldUtils;
  
  
    public partial class TBoldOclVisitor {
    /// <summary>
    /// Double-dispatch targets with empty defaults, so a visitor overrides only the node kinds it
    /// handles. TBoldOclNode's own AcceptVisitor is empty and does not reach this method.
    /// </summary>
    public virtual void VisitTBoldOclNode(TBoldOclNode N) {
    }
    
    public virtual void VisitTBoldOclListCoercion(TBoldOclLIstCoercion N) {
    }
    
    public virtual void VisitTBoldOclCollectionLiteral(TBoldOClCollectionLiteral N) {
    }
    
    public virtual void VisitTBoldOclOperation(TBoldOclOperation N) {
    }
    
    public virtual void VisitTBoldOclIteration(TBoldOclIteration N) {
    }
    
    public virtual void VisitTBoldOclMember(TBoldOclMember N) {
    }
    
    public virtual void VisitTBoldOclMethod(TBoldOclMethod N) {
    }
    
    public virtual void VisitTBoldOclLiteral(TBoldOclLiteral N) {
    }
    
    public virtual void VisitTBoldOclStrLiteral(TBoldOclStrLiteral N) {
    }
    
    public virtual void VisitTBoldOclNumericLiteral(TBoldOclNumericLiteral N) {
    }
    
    public virtual void VisitTBoldOclEnumLiteral(TBoldOclEnumLiteral N) {
    }
    
    public virtual void VisitTBoldOclIntLiteral(TBoldOclIntLiteral N) {
    }
    
    public virtual void VisitTBoldOclMomentLiteral(TBoldOCLMomentLiteral N) {
    }
    
    public virtual void VisitTBoldOclDateLiteral(TBoldOCLDateLiteral N) {
    }
    
    public virtual void VisitTBoldOclTimeLiteral(TBoldOCLTimeLiteral N) {
    }
    
    public virtual void VisitTBoldOclVariableBinding(TBoldOclVariableBinding N) {
    }
    
    public virtual void VisitTBoldOclVariableReference(TBoldOclVariableReference N) {
    }
    
    public virtual void VisitTBoldOclTypeNode(TBoldOclTypeNode N) {
    }
  }
  
  
  
    /// <summary>
    /// Wraps a single child node, which ClearReferencedValues reaches as well.
    /// </summary>
    public class TBoldOclLIstCoercion : TBoldOclNode {
    public TBoldOclNode Child;
    
    public override void AcceptVisitor(TBoldOclVisitor V) {
      V.VisitTBoldOclListCoercion(this);
    }
    
    public override void ClearReferencedValues() {
      base.ClearReferencedValues();
      if (Child != null)
        Child.ClearReferencedValues();
    }
  }
  
  
    /// <summary>
    /// Holds either a list of element nodes or a start and stop node, with IsRange telling which;
    /// all of them are freed on Dispose.
    /// </summary>
    public class TBoldOClCollectionLiteral : TBoldOclLiteral, System.IDisposable {
    public TBOCollectionKind CollectionKind;
    public bool IsRange;
    public TBoldOclNode RangeStart;
    public TBoldOclNode RangeStop;
    public TBoldOclNodeList Elements;
    protected internal bool Disposed_;
    
    
    public virtual void Dispose() {
      if (!Disposed_) {
        object LRangeStart = RangeStart;
        // FreeAndNil takes an object by ref, so the node goes through a local and the nulled
        // result is written back to the field.
        Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref LRangeStart);
        RangeStart = LRangeStart as TBoldOclNode;
        object LRangeStop = RangeStop;
        Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref LRangeStop);
        RangeStop = LRangeStop as TBoldOclNode;
        if (Elements != null) {
          // Frees each element node before the list that holds them is freed.
          Elements.ClearAndFree();
          object LElements = Elements;
          Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref LElements);
          Elements = LElements as TBoldOclNodeList;
        }
        // The flag makes repeated Dispose calls do nothing.
        Disposed_ = true;
      }
    }
    
    public override void AcceptVisitor(TBoldOclVisitor V) {
      V.VisitTBoldOclCollectionLiteral(this);
    }
    
    /// <summary>
    /// Passes the clear on to the elements and to both range bounds, skipping any that are null.
    /// </summary>
    public override void ClearReferencedValues() {
      base.ClearReferencedValues();
      if (Elements != null)
        Elements.ClearReferencedValues();
      if (RangeStart != null)
        RangeStart.ClearReferencedValues();
      if (RangeStop != null)
        RangeStop.ClearReferencedValues();
    }
  }
  
  
    /// <summary>
    /// Common base of the literal nodes; subclasses without their own AcceptVisitor reach
    /// VisitTBoldOclLiteral.
    /// </summary>
    public class TBoldOclLiteral : TBoldOclNode {
    public override void AcceptVisitor(TBoldOclVisitor V) {
      V.VisitTBoldOclLiteral(this);
    }
  }
  
  
    public partial class TBoldOclNodeList {
    /// <summary>
    /// Untyped ArrayList whose entries are nodes or null; GetItems checks the type on every read.
    /// </summary>
    internal ArrayList FItems;
    
    public TBoldOclNodeList() {
      this.FItems = new ArrayList();
    }
    
    internal TBoldOclNode GetItems(int Index) {
      // A non-null entry that is not a node fails the assertion; a null entry comes back as null.
      if (FItems[Index] != null && !(FItems[Index] is TBoldOclNode)) throw new Elrevia.Vcl.SysUtils.EAssertionFailed("Assertion failure");
      return FItems[Index] as TBoldOclNode;
    }
    
    internal void SetItems(int Index, TBoldOclNode Value) {
      FItems[Index] = Value;
    }
    
    [System.Runtime.CompilerServices.IndexerName("Items")]
    [System.ComponentModel.Browsable(false)]
    public TBoldOclNode this[int index] {
      get {
        return GetItems(index);
      }
      set {
        SetItems(index, value);
      }
    }
    
    /// <summary>
    /// Returns the index at which the node was stored, as ArrayList.Add does.
    /// </summary>
    public int Add(TBoldOclNode Item) {
      return FItems.Add(Item);
    }
    
    public void Clear() {
      FItems.Clear();
    }
    
    public void ClearAndFree() {
      // Walks from the last item to the first, freeing each non-null node and nulling its slot,
      // then empties the list.
      for (int I = Count() - 1; I >= 0; I--) {
        this[I]?.Free();
        this[I] = null as TBoldOclNode;
      }
      FItems.Clear();
    }
    
    public void Delete(int index) {
      FItems.RemoveAt(index);
    }
    
    public void Insert(int index, TBoldOclNode Item) {
      FItems.Insert(index, Item);
    }
    
    public void Remove(TBoldOclNode Item) {
      FItems.Remove(Item);
    }
    
    public int Count() {
      return FItems.Count;
    }
    
    /// <summary>
    /// Visits every item in order and calls it directly, so every slot must hold a node.
    /// </summary>
    public void ClearReferencedValues() {
      {
        int LINDEX  = 0;
        for (int LTO = this.Count() - 1; LINDEX <= LTO; LINDEX++) {
          this[LINDEX].ClearReferencedValues();
        }
      }
    }
  }
  
  
    /// <summary>
    /// An operation call; its argument nodes in Args are owned and freed on Dispose.
    /// </summary>
    public class TBoldOclOperation : TBoldOclNode, System.IDisposable {
    public TBoldOCLIteratorSpecifier IteratorSpecifier;
    public bool IsMethod;
    public TBoldOclNodeList Args;
    public TBoldOclSymbol Symbol;
    public string OperationName;
    protected internal bool Disposed_;
    
    
    public virtual void Dispose() {
      if (!Disposed_) {
        if (Args != null) {
          // Frees each argument node and nulls its slot, then frees the list itself.
          for (int i = 0; i <= Args.Count() - 1; i++) {
            Args[i]?.Free();
            Args[i] = null as TBoldOclNode;
          }
          object LArgs = Args;
          Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref LArgs);
          Args = LArgs as TBoldOclNodeList;
        }
        Disposed_ = true;
      }
    }
    
    public override void AcceptVisitor(TBoldOclVisitor V) {
      V.VisitTBoldOclOperation(this);
    }
    
    /// <summary>
    /// Read-only when the node is constant or when its Symbol reports it so; Symbol must be set
    /// before this is read.
    /// </summary>
    public override bool IsReadOnly {
      get {
        return (this.IsConstant || this.Symbol.IsReadOnly(this));
      }
    }
    
    public override void ClearReferencedValues() {
      base.ClearReferencedValues();
      if (Args != null)
        Args.ClearReferencedValues();
    }
  }
  
  
    /// <summary>
    /// An operation with a loop variable, which ClearReferencedValues reaches after the arguments.
    /// </summary>
    public class TBoldOclIteration : TBoldOclOperation {
    public TBoldOclVariableBinding LoopVar;
    
    public override void AcceptVisitor(TBoldOclVisitor V) {
      V.VisitTBoldOclIteration(this);
    }
    
    public override void ClearReferencedValues() {
      base.ClearReferencedValues();
      if (LoopVar != null)
        LoopVar.ClearReferencedValues();
    }
  }
  
  
    /// <summary>
    /// Binds the name in VariableName to a node; it uses the base node's value handling.
    /// </summary>
    public class TBoldOclVariableBinding : TBoldOclNode {
    public string VariableName;
    
    public override void AcceptVisitor(TBoldOclVisitor V) {
      V.VisitTBoldOclVariableBinding(this);
    }
  }
  
  
    /// <summary>
    /// Access of a member named MemberName on the owner node in MemberOf, with optional qualifier
    /// nodes. Both are freed on Dispose.
    /// </summary>
    public class TBoldOclMember : TBoldOclNode, System.IDisposable {
    internal TBoldOclNode FMemberOf;
    public string MemberName;
    public TOclType MemberType;
    public TBoldOclNodeList Qualifier;
    public Elrevia.Eco.UmlRt.IStructuralFeature MemberMeta;
    protected internal bool Disposed_;
    
    public virtual void Dispose() {
      if (!Disposed_) {
        object LMemberOf = FMemberOf;
        Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref LMemberOf);
        FMemberOf = LMemberOf as TBoldOclNode;
        if (Qualifier != null) {
          Qualifier.ClearAndFree();
          object LQualifier = Qualifier;
          Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref LQualifier);
          Qualifier = LQualifier as TBoldOclNodeList;
        }
        Disposed_ = true;
      }
    }
    
    public override void AcceptVisitor(TBoldOclVisitor V) {
      V.VisitTBoldOclMember(this);
    }
    
    /// <summary>
    /// Writable only if the owner is not a list, there is no qualifier, and the feature is
    /// non-derived or reverse-derived. Example: an unqualified member of a single object that is
    /// derived and reverse-derived gives false, so it is writable. MemberOf and MemberMeta must be
    /// set.
    /// </summary>
    public override bool IsReadOnly {
      get {
        return !((!MemberOf.OCLType.IsListType())
              && (Qualifier == null)
              && ((!MemberMeta.EcoStructuralFeature.IsDerived) || (MemberMeta.EcoStructuralFeature.IsReverseDerived)));
      }
    }
    
    [System.ComponentModel.Browsable(false)]
    public TBoldOclNode MemberOf {
       get {
        return FMemberOf;
      }
      set {
        FMemberOf = value;
      }
    }
    
    /// <summary>
    /// Passes the clear on to the owner node.
    /// </summary>
    public override void ClearReferencedValues() {
      base.ClearReferencedValues();
      if (MemberOf != null)
        MemberOf.ClearReferencedValues();
    }
  }
  
  
    /// <summary>
    /// An operation whose receiver is held in MethodOf; MethodOf_AddedToArgs records whether the
    /// receiver is also in Args.
    /// </summary>
    public class TBoldOclMethod : TBoldOclOperation {
    public TBoldOclNode MethodOf;
    public bool MethodOf_AddedToArgs;
    
    public override void Dispose() {
      if (!Disposed_) {
        // When the receiver is in Args, the base Dispose frees it with the other arguments, so it
        // is freed here only when it is not.
        if (!MethodOf_AddedToArgs)
          MethodOf?.Free();
        MethodOf = null as TBoldOclNode;
        // Disposed_ is set only after the base call, because the base Dispose checks the same flag
        // and would skip the argument cleanup if it were already set.
        base.Dispose();
        Disposed_ = true;
      }
    }
    
    public override void AcceptVisitor(TBoldOclVisitor V) {
      V.VisitTBoldOclMethod(this);
    }
    
    public override void ClearReferencedValues() {
      base.ClearReferencedValues();
      if (MethodOf != null)
        MethodOf.ClearReferencedValues();
    }
  }
  
  
    /// <summary>
    /// A string literal; its text is in StrValue.
    /// </summary>
    public class TBoldOclStrLiteral : TBoldOclLiteral {
    public string StrValue;
    
    public override void AcceptVisitor(TBoldOclVisitor V) {
      V.VisitTBoldOclStrLiteral(this);
    }
  }
  
  
    /// <summary>
    /// A numeric literal whose value is kept as a double in FloatValue.
    /// </summary>
    public class TBoldOclNumericLiteral : TBoldOclLiteral {
    public double FloatValue;
    
    public override void AcceptVisitor(TBoldOclVisitor V) {
      V.VisitTBoldOclNumericLiteral(this);
    }
  }
}
