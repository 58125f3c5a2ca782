/*
 * Type-checks and rewrites a parsed OCL expression tree in one visiting pass. Each Visit method
 * resolves names against the symbol table, the model in bHelp and the variable scopes in bEnv,
 * then sets the node's OCLType and IsConstant. Children are visited through Traverse or
 * TraverseList, and that is how a visit replaces its own node: it leaves the new node in
 * bSubResult, and the caller frees the old node and splices the new one in. Members and methods
 * that name a dot-notation operation become operation nodes, and operations applied to a
 * collection become Collect iterations. Arguments flagged by type checks get list-coercion
 * wrappers. bResubscribe is saved and restored around child visits, and iteration bodies are
 * visited between pushBinding and popBinding.
 */
namespace Elrevia.Eco.Internal.BoldOclSemantics
{
  using System;
  using System.Collections.Specialized;
  using Elrevia.Eco.Internal.BoldDefs;
  using Elrevia.Eco.Internal.BoldOclClasses;
  using Elrevia.Eco.Internal.BoldOclError;
  using Elrevia.Eco.UmlRt;
  
  /// <summary>
  /// A visitor instance carries state across one analysis: bSubResult must be null between child
  /// visits, and bEnv's binding stack must be balanced when a visit returns normally. Build it with
  /// the symbol helper, the symbol table and the environment before calling AcceptVisitor on the
  /// root.
  /// </summary>
  public class TBoldOclSemanticsVisitor : TBoldOclVisitor
  {
    // Root of the generated tree
    internal TBoldOclNode bSubResult;
    // Re-subscribe result or not ?
    internal Boolean bResubscribe;
    // Symboltable to use (Builtin or Complete OCL)
    internal TBoldSymbolDictionary bSymtab;
    // TBoldOclEnvironment object to use
    internal TBoldOclEnvironment bEnv;
    // The model for which to do the analysis
    internal TBoldOclSymbolHelp bHelp;
    /// <summary>
    /// Identify least common superclass of Type1 and Type2. If either has the
    /// state AnyObjectType, this is also the result.
    /// </summary>
    internal static TOclType LeastCommonSuperClass(TOclType Type1, TOclType Type2)
    {
      TOclType result;
      IClassifier r;
      if ((!Type1.IsObjectType() | !Type2.IsObjectType()))
        new EBoldInternal("LeastCommonSuperClass on non-classes");
      // This is tested before the model is consulted, so an operand that is the any-object type
      // gives that type without a common-ancestor lookup.
      if ((Object.Equals(Type1, TOclType.AnyObjectType()) | Object.Equals(Type2, TOclType.AnyObjectType())))
      {
        result = TOclType.AnyObjectType();
        return result;
      }
      // The model computes the shared ancestor classifier. When that ancestor is one of the
      // inputs, the caller's own TOclType instance is returned instead of a new wrapper. For
      // example, Person with its subclass Employee gives the Person argument back.
      r = Type1.UMLType.EcoClassifier.LeastCommonType(Type2.UMLType);
      if ((r == Type1.UMLType))
      {
        result = Type1;
        return result;
      }
      if ((r == Type2.UMLType))
      {
        result = Type2;
        return result;
      }
      // Only when the ancestor is a third class, such as the common parent of two sibling
      // subclasses, is a new TOclType built around it.
      result = new TOclType(r);
      return result;
    }
    
    /// <summary>
    /// Identify the lowest common supertype. If either type is anytype this
    /// is also the result. If no lowest supertype can be found anytype is the
    /// result.
    /// </summary>
    internal static TOclType LeastCommonSuperType(TOclType Type1, TOclType Type2)
    {
      TOclType result;
      // AnyType absorbs everything, so either operand being AnyType ends the search at once.
      if ((Object.Equals(Type1, TOclType.AnyType()) | Object.Equals(Type2, TOclType.AnyType())))
      {
        result = TOclType.AnyType();
        return result;
      }
      // Conformance picks the wider type whatever the argument order. For example, where Integer
      // conforms to Real, both (Integer, Real) and (Real, Integer) give Real.
      if (Type1.ConformsTo(Type2))
      {
        result = Type2;
        return result;
      }
      if (Type2.ConformsTo(Type1))
      {
        result = Type1;
        return result;
      }
      // Unrelated types, such as String and Integer where neither conforms to the other, widen to
      // AnyType instead of raising an error.
      result = TOclType.AnyType();
      return result;
    }
    
    /// <summary>
    /// The constructor only stores the three collaborators, so bResubscribe starts false and
    /// bSubResult starts null.
    /// </summary>
    public TBoldOclSemanticsVisitor(TBoldOclSymbolHelp Help, TBoldSymbolDictionary SymTab, TBoldOclEnvironment Env) : 
        base()
    {
      this.bHelp = Help;
      this.bEnv = Env;
      this.bSymtab = SymTab;
    }
    
    /// <summary>
    /// Each argument flagged with NeedsListCoercion is replaced in place by a coercion node that
    /// owns the original as Child and is typed as the collection of the child's type. Traverse and
    /// TraverseList strip such wrappers again if the argument is revisited, so calling this twice
    /// on the same node wraps an argument only while it is flagged.
    /// </summary>
    public void AddListCoercionOnArgs(TBoldOclOperation N)
    {
      for (int i = 0; i < (N.Args.Count()); i++)
      {
        if (N.Args[i].NeedsListCoercion)
        {
          TBoldOclLIstCoercion coercion = new TBoldOclLIstCoercion();
          coercion.Child = N.Args[i];
          coercion.OCLType = N.Args[i].OCLType.CollectionType();
          N.Args[i] = coercion;
        }
      }
    }
    
    /// <summary>
    /// Validates one actual argument against a formal type from the symbol. It either throws, or
    /// sets the flag that later makes AddListCoercionOnArgs wrap the argument.
    /// </summary>
    public void CheckArgumentType(TBoldOclNode actArg, TOclType FormArg)
    {
      string msg;
      // A formal of AnyType accepts any argument, so no conformance test is made.
      if (!Object.Equals(FormArg, TOclType.AnyType()))
      {
        // A TypeType formal paired with a type node skips conformance, because the node's type
        // name is the value; any other pairing must conform.
        if (!Object.Equals(FormArg, TOclType.TypeType()) || !actArg.IsTypeNode)
        {
          // The abort carries the argument's position, its type name and the formal's type name.
          if (!actArg.OCLType.ConformsTo(FormArg))
          {
            msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeNoConform");
            throw new EBoldOCLAbort(msg, new System.Object[] {actArg.Position, actArg.OCLType.Name(), FormArg.Name()});
          }
        }
      }
      // The condition holds when the actual is not a list but the formal is, for example a single
      // Person passed where a collection is expected. The argument is only flagged here and is
      // wrapped later. This check runs even when the conformance test above was skipped.
      if ((!(actArg.OCLType.IsListType() || !FormArg.IsListType())))
        actArg.NeedsListCoercion = true;
    }
    
    /// <summary>
    /// Sets the operation's result type from its symbol's deduce method, using argument types that
    /// must already have been computed by traversal. A case that leaves OCLType null ends in the
    /// error raised below.
    /// </summary>
    public void DeduceBoldType(TBoldOclOperation N)
    {
      int i;
      StringCollection argTypes;
      string args;
      TOclType CommonType;
      TOclType R2;
      Boolean fromList;
      int offSet;
      int elemOffset;
      string msg;
      switch (N.Symbol.DeduceMethod)
      {
        case TBoldOclDeduceMethod.tbodNo:
        {
          N.OCLType = N.Symbol.ResultType;
          break;
        }
        case TBoldOclDeduceMethod.tbodCopyArg1:
        {
          N.OCLType = N.Args[0].OCLType;
          break;
        }
        case TBoldOclDeduceMethod.tbodCopyArg2:
        {
          N.OCLType = N.Args[1].OCLType;
          break;
        }
        case TBoldOclDeduceMethod.tbodCopyArg3:
        {
          N.OCLType = N.Args[2].OCLType;
          break;
        }
        // This yields a list either way: a collection argument is kept as it is, while an Integer
        // argument, for example, gives the Integer collection type.
        case TBoldOclDeduceMethod.tbodArg1AsList:
        {
          if (N.Args[0].OCLType.IsListType())
            N.OCLType = N.Args[0].OCLType;
          else
            N.OCLType = N.Args[0].OCLType.CollectionType();
          break;
        }
        case TBoldOclDeduceMethod.tbodListofArg2:
        {
          if (N.Args[1].OCLType.IsListType())
            N.OCLType = N.Args[1].OCLType;
          else
            N.OCLType = N.Args[1].OCLType.CollectionType();
          break;
        }
        // Takes the element type of the first argument. A non-list first argument is reported as
        // an error and is not coerced.
        case TBoldOclDeduceMethod.tbodCopyArg1Elem:
        {
          if (!N.Args[0].OCLType.IsListType())
          {
            msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeNonListArgumentToCopyArg1Elem");
            throw new EBoldOCLAbort(msg, new System.Object[] {N.Position});
          }
          N.OCLType = N.Args[0].OCLType.ElementType();
          break;
        }
        // Only iteration nodes have a loop variable. Any other node carrying this deduce method is
        // an internal error.
        case TBoldOclDeduceMethod.tbodCopyLoopVar:
        {
          if (!(N is TBoldOclIteration))
          {
            msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeOperationWithLoopvar");
            throw new EBoldOCLInternalError(msg, new System.Object[] {N.Position, N.Symbol.SymbolName});
          }
          N.OCLType = ((TBoldOclIteration)N).LoopVar.OCLType;
          break;
        }
        // Both methods compute a least common class or type of two adjacent arguments. tbodLCC
        // compares arguments 0 and 1; tbodLCC23 sets offSet to 1 and so compares arguments 1 and
        // 2.
        case TBoldOclDeduceMethod.tbodLCC:
        case TBoldOclDeduceMethod.tbodLCC23:
        {
          if ((N.Symbol.DeduceMethod == TBoldOclDeduceMethod.tbodLCC))
            offSet = 0;
          else
            offSet = 1;
          elemOffset = (offSet + 1);
          R2 = N.Args[offSet].OCLType;
          CommonType = N.Args[elemOffset].OCLType;
          fromList = false;
          // If either side is a list, the element types are compared, the non-list side is flagged
          // for list coercion, and the result is wrapped back into a collection. For example, a
          // collection of Employee and a single Person give R2 Employee, the Person argument is
          // flagged, the common class is Person, and the result is the collection of Person.
          if (R2.IsListType())
          {
            R2 = R2.ElementType();
            if (CommonType.IsListType())
              CommonType = CommonType.ElementType();
            else
              N.Args[elemOffset].NeedsListCoercion = true;
            fromList = true;
          }
          else
          {
            if (CommonType.IsListType())
            {
              N.Args[offSet].NeedsListCoercion = true;
              CommonType = CommonType.ElementType();
              fromList = true;
            }
          }
          // Objects are widened by class hierarchy and primitives by conformance. An object paired
          // with a primitive has no common type and aborts.
          if ((R2.IsObjectType() & CommonType.IsObjectType()))
            N.OCLType = LeastCommonSuperClass(R2, CommonType);
          else
          {
            if ((R2.IsPrimitiveType() & CommonType.IsPrimitiveType()))
              N.OCLType = LeastCommonSuperType(R2, CommonType);
            else
            {
              msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeNoCommonSuperClass");
              throw new EBoldOCLAbort(msg, new System.Object[] {N.Position, R2.Name(), CommonType.Name()});
            }
          }
          if (fromList)
            N.OCLType = N.OCLType.CollectionType();
          break;
        }
        case TBoldOclDeduceMethod.tbodType:
        {
          N.OCLType = N.Args[0].OCLType;
          break;
        }
        // The target type of a cast comes from the classifier held by the second argument, not
        // from its OCL type.
        case TBoldOclDeduceMethod.tbodTypecast:
        {
          N.OCLType = new TOclType(N.Args[1].ClassifierValue);
          break;
        }
        // If the first argument holds no classifier, OCLType is left untouched, and if it is still
        // null the error below is raised.
        case TBoldOclDeduceMethod.TbodObjectlist:
        {
          if ((N.Args[0].ClassifierValue != null))
            N.OCLType = new TOclType((N.Args[0].ClassifierValue.CollectionType as IClassifier));
          break;
        }
        case TBoldOclDeduceMethod.tbodListFromArg2:
        {
          N.OCLType = new TOclType((N.Args[1].ClassifierValue.CollectionType as IClassifier));
          break;
        }
      }
      // The error lists each argument as "Arg n: type" starting from 1, joined by ", ", together
      // with the operation name and the deduce method's name from deduceMethodNames.
      if ((N.OCLType == null))
      {
        argTypes = new StringCollection();
        for (i = 0; i < (N.Args.Count()); i++)
        {
          argTypes.Add(Elrevia.Vcl.SysUtils.Unit.Format("Arg %s: %s", new System.Object[] {Elrevia.Vcl.SysUtils.Unit.IntToStr((i + 1)), N.Args[i].OCLType.Name()}));
        }
        args = Elrevia.Eco.Internal.BoldUtils.Unit.BoldSeparateStringCollection(argTypes, ", ", "", "");
        Elrevia.Delphi.System.TObjectHelper.Free(argTypes);
        msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeunknownExprtypeinDeduce");
        throw new EBoldOCLError(msg, new System.Object[] {N.Position, N.OperationName, args, Unit.deduceMethodNames[((int)(N.Symbol.DeduceMethod))]});
      }
    }
    
    /// <summary>
    /// Callers treat a null result as "no such symbol".
    /// </summary>
    public TBoldOclSymbol FindSymbol(String name)
    {
      return bSymtab[name];
    }
    
    /// <summary>
    /// The current flag is copied into OldReSubscribe and the flag is forced true. The caller must
    /// restore it afterwards, as VisitTBoldOclIteration does in its finally block.
    /// </summary>
    public void PushResubscribe(ref Boolean ReSubscribe, ref Boolean OldReSubscribe)
    {
      OldReSubscribe = ReSubscribe;
      ReSubscribe = true;
    }
    
    /// <summary>
    /// Tries to reinterpret a member or method node as a call to a dot-notation operation of the
    /// same name. On success the replacement is left in bSubResult and true is returned, but n
    /// itself gets no type; on failure n is untouched.
    /// </summary>
    public Boolean TestForOperation(TBoldOclNode n)
    {
      Boolean result = false;
      TBoldOclOperation Op;
      TBoldOclSymbol Symbol;
      string OpName;
      if ((n is TBoldOclMember))
        OpName = ((n as TBoldOclMember).MemberName);
      else
      {
        if ((n is TBoldOclMethod))
        OpName = ((n as TBoldOclMethod).OperationName);
      else
      {
        // The internal error is raised for any node kind other than member or method, with the
        // node's position filled into the message.
        string msg = "%d:Illegal call for TestForOperation";
        throw new EBoldOCLInternalError(msg, new System.Object[] {n.Position});
        }
      }
      Symbol = FindSymbol(OpName);
      // A name that is not in the symbol table, or whose symbol is not dot-notation, makes the
      // method return false so the caller can try other readings of the name.
      if (((Symbol != null)) && Symbol.IsDotNotation)
      {
        Op = new TBoldOclOperation();
        Op.Symbol = Symbol;
        Op.Resubscribe = bResubscribe;
        Op.OperationName = OpName;
        Op.Args = new TBoldOclNodeList();
        // The receiver becomes argument 0 and method arguments follow in order. Their slots in n
        // are set to null, so ownership moves to Op and freeing n later does not touch them.
        if ((n is TBoldOclMember))
        {
          Op.Args.Add((n as TBoldOclMember).MemberOf);
          (n as TBoldOclMember).MemberOf = null;
        }
        else
        {
          if ((n is TBoldOclMethod))
        {
          Op.Args.Add((n as TBoldOclMethod).MethodOf);
          for (int i = 0; i < ((n as TBoldOclMethod).Args.Count()); i++)
          {
            Op.Args.Add((n as TBoldOclMethod).Args[i]);
            (n as TBoldOclMethod).Args[i] = null;
          }
          (n as TBoldOclMethod).MethodOf = null;
        }
        }
        Op.Position = n.Position;
        // Op is visited at once. In the finally block, a replacement that Op's own visit produced
        // takes priority and Op is freed; otherwise Op becomes the replacement. Because this runs
        // even when the visit throws, the caller's Traverse still swaps n for whichever node
        // remains.
        try
        {
          Op.AcceptVisitor(this);
        }
        finally
        {
          if ((bSubResult == null))
            bSubResult = Op;
          else
            Op.Free();
        }
        // True means a rewrite took place, even though the caller returns without typing n itself.
        result = true;
      }
      return result;
    }
    
    /// <summary>
    /// Visits one child and returns the node that should take its place. That is the input itself,
    /// or the node a visit left in bSubResult, in which case the input is freed and bSubResult is
    /// cleared for the next visit. A coercion wrapper left from an earlier pass is stripped first,
    /// so the child is retyped and reflagged from scratch.
    /// </summary>
    public TBoldOclNode Traverse(TBoldOclNode InNode)
    {
      TBoldOclNode result;
      TBoldOclLIstCoercion Coercion;
      
      result = InNode;
      if ((result is TBoldOclLIstCoercion))
      {
        Coercion = (result as TBoldOclLIstCoercion);
        result = Coercion.Child;
        result.NeedsListCoercion = false;
        Coercion.Child = null;
        Coercion.Free();
      }
      // Each child is visited with the caller's current resubscribe flag and a cleared reference
      // element.
      result.Resubscribe = bResubscribe;
      result.SetReferenceElement(null);
      {
        // Visits such as VisitTBoldOclMember set bResubscribe true. A successful visit restores
        // the saved value so siblings are unaffected; a failing visit does not.
        Boolean OldResubscribe = bResubscribe;
        
        try
        {
          result.AcceptVisitor(this);
          bResubscribe = OldResubscribe;
        }
        finally
        {
          if ((bSubResult != null))
          {
            result.Free();
            result = bSubResult;
            bSubResult = null;
          }
        }
      }
      return result;
    }
    
    /// <summary>
    /// Does the same work as Traverse for each index from Start to Stop inclusive, writing
    /// replacements back into the list. For example, Start 1 with Stop Count-1 skips argument 0,
    /// and for a one-element list that range (1..0) visits nothing.
    /// </summary>
    public void TraverseList(TBoldOclNodeList List, int Start, int Stop)
    {
      for (int i = Start; i <= Stop; i++)
      {
        TBoldOclLIstCoercion Coercion;
        
        if ((List[i] is TBoldOclLIstCoercion))
        {
          Coercion = ((List[i] as TBoldOclLIstCoercion));
          List[i] = Coercion.Child;
          List[i].NeedsListCoercion = false;
          Coercion.Child = null;
          Coercion.Free();
        }
        List[i].Resubscribe = bResubscribe;
        List[i].SetReferenceElement(null);
        {
          Boolean OldResubscribe = bResubscribe;
          
          try
          {
            List[i].AcceptVisitor(this);
            bResubscribe = OldResubscribe;
          }
          finally
          {
            if ((bSubResult != null))
            {
              List[i].Free();
              List[i] = bSubResult;
              bSubResult = null;
            }
          }
        }
      }
    }
    
    public override void VisitTBoldOclCollectionLiteral(TBoldOClCollectionLiteral N)
    {
      int i;
      TOclType CommonType;
      
      // A range literal such as 1..n needs both ends to conform to Integer. It is typed as the
      // Integer collection and is constant only if both ends are constant.
      if (N.IsRange)
      {
        N.RangeStart = Traverse(N.RangeStart);
        N.RangeStop = Traverse(N.RangeStop);
        CommonType = bHelp.IntegerType;
        if (!N.RangeStart.OCLType.ConformsTo(CommonType))
        {
          string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeRangeMustBeInt");
          throw new EBoldOCLAbort(msg, new System.Object[] {N.RangeStart.Position});
        }
        if (!N.RangeStop.OCLType.ConformsTo(CommonType))
        {
          string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeRangeMustBeInt");
          throw new EBoldOCLAbort(msg, new System.Object[] {N.RangeStop.Position});
        }
        N.OCLType = CommonType.CollectionType();
        N.IsConstant = (N.RangeStop.IsConstant & N.RangeStart.IsConstant);
      }
      else
      {
        // An empty literal gets AnyType itself rather than a collection type, since no element
        // type can be known.
        if ((N.Elements.Count() == 0))
          N.OCLType = TOclType.AnyType();
        else
        {
          TraverseList(N.Elements, 0, (N.Elements.Count() - 1));
          // The first element seeds both the constancy and the element kind. Every later element
          // must be of the same kind (object or primitive) and is folded into the common type.
          N.IsConstant = N.Elements[0].IsConstant;
          if (N.Elements[0].OCLType.IsObjectType())
          {
            // Object elements fold through LeastCommonSuperClass. For example, {Manager, Employee,
            // Person}, where Manager is an Employee and Employee is a Person, gives Employee and
            // then Person, so the result is the collection of Person.
            CommonType = N.Elements[0].OCLType;
            for (i = 1; i <= (N.Elements.Count() - 1); i++)
            {
              N.IsConstant = (N.IsConstant && N.Elements[i].IsConstant);
              if (!N.Elements[i].OCLType.IsObjectType())
              {
                string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeElementnotConformToCollection");
                throw new EBoldOCLAbort(msg, new System.Object[] {N.Elements[i].Position});
              }
              CommonType = LeastCommonSuperClass(CommonType, N.Elements[i].OCLType);
            }
            N.OCLType = CommonType.CollectionType();
          }
          else
          {
            // Primitive elements fold through LeastCommonSuperType. {1, 2.5} gives Real where
            // Integer conforms to Real, while {1, 'a'} widens to AnyType.
            CommonType = N.Elements[0].OCLType;
            for (i = 1; i <= (N.Elements.Count() - 1); i++)
            {
              if (!N.Elements[i].OCLType.IsPrimitiveType())
              {
                string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeElementnotConformToCollection");
                throw new EBoldOCLAbort(msg, new System.Object[] {N.Elements[i].Position});
              }
              N.IsConstant = (N.IsConstant && N.Elements[i].IsConstant);
              CommonType = LeastCommonSuperType(CommonType, N.Elements[i].OCLType);
              if (CommonType == null)
              {
                string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeElementnotConformToCollection");
                throw new EBoldOCLAbort(msg, new System.Object[] {N.Elements[i].Position});
              }
            }
            N.OCLType = CommonType.CollectionType();
          }
        }
      }
    }
    
    /// <summary>
    /// Literal visits set a fixed type taken from bHelp and mark the node constant. Enum literals
    /// share one generic enum-literal type until an enclosing operation narrows it.
    /// </summary>
    public override void VisitTBoldOclEnumLiteral(TBoldOclEnumLiteral N)
    {
      N.OCLType = bHelp.EnumLiteralType;
      N.IsConstant = true;
    }
    
    public override void VisitTBoldOclIntLiteral(TBoldOclIntLiteral N)
    {
      N.OCLType = bHelp.IntegerType;
      N.IsConstant = true;
    }
    
    public override void VisitTBoldOclDateLiteral(TBoldOCLDateLiteral N)
    {
      N.OCLType = bHelp.DateTimeType;
      N.IsConstant = true;
    }
    
    public override void VisitTBoldOclTimeLiteral(TBoldOCLTimeLiteral N)
    {
      N.OCLType = bHelp.TimeSpanType;
      N.IsConstant = true;
    }
    
    /// <summary>
    /// The name and arity are checked against the symbol first. Then the source collection
    /// (argument 0) is typed with resubscribe forced on, the loop variable's type is derived from
    /// it, and the body arguments are typed while the loop variable is bound.
    /// </summary>
    public override void VisitTBoldOclIteration(TBoldOclIteration N)
    {
      int i;
      Boolean OldReSub = false;
      
      N.Symbol = FindSymbol(N.OperationName);
      if ((N.Symbol == null))
      {
        string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeUndefinedOperation");
        throw new EBoldOCLAbort(msg, new System.Object[] {N.Position, N.OperationName});
      }
      if ((N.Args.Count() != N.Symbol.NumberOfArgs))
      {
        string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeWrongNumberOfArgs");
        throw new EBoldOCLAbort(msg, new System.Object[] {N.Position, N.Symbol.NumberOfArgs, N.Args.Count()});
      }
      // Resubscribe is forced on only for the source. The finally block restores the previous
      // value before the body is visited.
      PushResubscribe(ref bResubscribe, ref OldReSub);
      try
      {
        TraverseList(N.Args, 0, 0);
        CheckArgumentType(N.Args[0], N.Symbol[0]);
        N.IsConstant = N.Args[0].IsConstant;
      }
      finally
      {
        bResubscribe = OldReSub;
      }
      try
      {
        // An iteration without a loop variable gets one, and an unnamed loop variable gets a
        // generated name, so the body can always be bound to a variable.
        if ((N.LoopVar == null))
          N.LoopVar = new TBoldOclVariableBinding();
        if (String.IsNullOrEmpty(N.LoopVar.VariableName))
          N.LoopVar.VariableName = bEnv.MakeGenSymName();
        // If the source argument was flagged as a non-list, it is wrapped here, so its OCLType
        // becomes a collection before the loop variable's type is read from it.
        AddListCoercionOnArgs(N);
        N.LoopVar.SetReferenceElement(null);
        // Only an untyped (AnyType) loop variable is inferred, as the source's element type. For
        // example, a collection of Person gives a Person loop variable, while an explicitly typed
        // variable keeps its declared type.
        if (Object.Equals(N.LoopVar.OCLType, TOclType.AnyType()))
        {
          if (N.Args[0].OCLType.IsListType())
            N.LoopVar.OCLType = N.Args[0].OCLType.ElementType();
          else
          {
            string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeUnKnownTypeOfLoopVar");
            throw new EBoldOCLInternalError(msg, new System.Object[] {N.Position, N.Args[0].OCLType.Name()});
          }
        }
        // The binding is popped in the finally block, so the variable scope is balanced even when
        // typing the body throws.
        bEnv.pushBinding(N.LoopVar);
        try
        {
          TraverseList(N.Args, 1, (N.Args.Count() - 1));
          for (i = 1; i <= (N.Args.Count() - 1); i++)
          {
            N.IsConstant = (N.IsConstant && N.Args[i].IsConstant);
            CheckArgumentType(N.Args[i], N.Symbol[i]);
          }
        }
        finally
        {
          bEnv.popBinding();
        }
        // This second pass wraps the body arguments flagged by the checks above before the result
        // type is deduced from the final argument types.
        AddListCoercionOnArgs(N);
        DeduceBoldType(N);
      }
      catch
      {
        N.IsConstant = false;
        throw;
      }
    }
    
    /// <summary>
    /// Resolves a navigation such as x.name, or a bare name. Depending on the name, it produces a
    /// typed member node, a variable reference, a rewritten operation or a class-extent collection.
    /// </summary>
    public override void VisitTBoldOclMember(TBoldOclMember N)
    {
      TOclType MemType;
      TOclType CollElementType;
      IClass UMClass;
      IFeature Feature;
      IAssociationEnd Role;
      TBoldOclVariableReference ImpPick;
      TBoldOclVariableBinding Var;
      IClassifier NewType;
      int i;
      
      // Member access forces bResubscribe on. Traverse restores the caller's value after this
      // visit succeeds.
      bResubscribe = true;
      if ((bHelp.Model == null))
      {
        string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeExpressionNeedsContext");
        throw new EBoldOCLAbort(msg, new System.Object[] {N.Position});
      }
      // A bare name is first looked up as a variable. If none is found, it becomes a member of the
      // current implicit variable, which is attached as the receiver so the rest of the method
      // works as for x.name.
      if ((N.MemberOf == null))
      {
        Var = bEnv.Lookup(N.MemberName);
        if ((Var == null))
        {
          ImpPick = new TBoldOclVariableReference();
          ImpPick.VariableBinding = bEnv.CurrentImplicitVariable();
          ImpPick.VariableName = ImpPick.VariableBinding.VariableName;
          ImpPick.OCLType = ImpPick.VariableBinding.OCLType;
          ImpPick.Position = N.Position;
          N.MemberOf = ImpPick;
        }
        else
        {
          // A bare name that is a variable replaces the whole member node with a variable
          // reference through bSubResult, so none of the member handling below runs.
          ImpPick = new TBoldOclVariableReference();
          ImpPick.VariableBinding = Var;
          ImpPick.VariableName = N.MemberName;
          ImpPick.Position = N.Position;
          ImpPick.OCLType = Var.OCLType;
          if (Object.Equals(ImpPick.OCLType, TOclType.AnyType()))
          {
            string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeVariableNotAssigned");
            throw new EBoldOCLInternalError(msg, new System.Object[] {N.Position, ImpPick.VariableName});
          }
          bSubResult = ImpPick;
          return;
        }
      }
      else
        N.MemberOf = Traverse(N.MemberOf);
      MemType = N.MemberOf.OCLType;
      // A receiver of AnyType has no features to search. The name is tried as an operation and
      // otherwise as a class name, giving that class's collection type.
      if (Object.Equals(MemType, TOclType.AnyType()))
      {
        if (!TestForOperation(N))
        {
          UMClass = (bHelp.Model.GetClassifierByName(N.MemberName) as IClass);
          if ((UMClass == null))
          {
            string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeUnknownClass");
            throw new EBoldOCLAbort(msg, new System.Object[] {N.Position, N.MemberName});
          }
          N.OCLType = new TOclType((UMClass.CollectionType as IClassifier));
          N.MemberType = null;
        }
      }
      else
      {
        // Navigation from a collection looks the feature up on the element class.
        if (MemType.IsListType())
          CollElementType = MemType.ElementType();
        else
          CollElementType = MemType;
        if (CollElementType.IsObjectType())
        {
          UMClass = (CollElementType.UMLType as IClass);
          N.MemberMeta = UMClass.EcoClass.AllStructuralFeatures.GetItemByName(N.MemberName);
          if ((N.MemberMeta != null))
          {
            // Feature multiplicity decides the member's type. A 0..* or 1..3 feature gives the
            // collection of its type, while a 0..1 or 1..1 feature gives the type itself.
            if (N.MemberMeta.Multiplicity.IsUnbounded || N.MemberMeta.Multiplicity.Upper > 1)
              NewType = N.MemberMeta.Type.CollectionType;
            else
              NewType = N.MemberMeta.Type;
            N.MemberType = new TOclType(NewType);
          }
          else
          {
            // An unknown feature name may still be a dot-notation operation. Only when that also
            // fails is the unknown-member error raised, naming the element type.
            N.MemberType = TOclType.AnyType();
            if (!TestForOperation(N))
            {
              string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeUnknownMember");
              throw new EBoldOCLAbort(msg, new System.Object[] {N.Position, N.MemberName, CollElementType.Name()});
            }
          }
          // A qualified navigation must name an association end that declares qualifiers, and must
          // supply exactly as many qualifier values as it declares.
          if (N.Qualifier != null)
          {
            Feature = UMClass.EcoClass.AllStructuralFeatures.GetItemByName(N.MemberName);
            if (Feature.FeatureType == FeatureType.AssociationEnd)
              Role = (Feature as IAssociationEnd);
            else
            {
              string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sOnlyRolesMayBeQualified");
              throw new EBoldOCLAbort(msg, new System.Object[] {N.Position});
            }
            if ((Role.Qualifiers.Count == 0))
            {
              string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sRoleNotQualified");
              throw new EBoldOCLAbort(msg, new System.Object[] {N.Position, UMClass.Name, Role.Name});
            }
            if ((N.Qualifier.Count() != Role.Qualifiers.Count))
            {
              string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeWrongNumberOfArgs");
              throw new EBoldOCLAbort(msg, new System.Object[] {N.Position, Role.Qualifiers.Count, N.Qualifier.Count()});
            }
            if (Role.Multiplicity.IsUnbounded || Role.Multiplicity.Upper > 0 || (N.MemberOf != null && N.MemberOf.OCLType.IsListType()))
              N.OCLType = N.MemberType;
            else
              N.OCLType = new TOclType(Role.OtherEnd.Type);
            // The qualifier values are typed, then each is checked in order against the declared
            // type of the qualifier at the same index.
            TraverseList(N.Qualifier, 0, (N.Qualifier.Count() - 1));
            for (i = 0; i <= (Role.Qualifiers.Count - 1); i++)
            {
              CheckArgumentType(N.Qualifier[i], new TOclType(Role.Qualifiers[i].Type));
            }
          }
          else
          {
            // Navigating a single-valued member from a collection gives a collection. For example,
            // employees.name over a String attribute gives the collection of String, while a
            // member that is already collection-valued keeps its own type.
            if ((!N.MemberType.IsListType() && MemType.IsListType()))
              N.OCLType = N.MemberType.CollectionType();
            else
              N.OCLType = N.MemberType;
          }
        }
        else
        {
          // Primitive values and type values have no features, so a member on them must resolve as
          // a dot-notation operation or the visit aborts.
          if (CollElementType.IsPrimitiveType())
          {
            if (!TestForOperation(N))
            {
              string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeMemberofAttr");
              throw new EBoldOCLAbort(msg, new System.Object[] {N.Position, CollElementType.Name(), N.MemberName});
            }
          }
          else
          {
            if ((Object.Equals(CollElementType, TOclType.TypeType()) && !TestForOperation(N)))
            {
              string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeMemberofType");
              throw new EBoldOCLAbort(msg, new System.Object[] {N.Position, CollElementType.Name(), N.MemberName});
            }
          }
        }
      }
      // Member access depends on object state, so a member node is never constant.
      N.IsConstant = false;
    }
    
    /// <summary>
    /// A method call with no receiver is applied to the current implicit variable. The call must
    /// then resolve as a dot-notation operation, whose node replaces this one; otherwise an
    /// internal error names the operation and the receiver type.
    /// </summary>
    public override void VisitTBoldOclMethod(TBoldOclMethod N)
    {
      String ErrName;
      TBoldOclVariableReference ImpPick;
      
      if ((N.MethodOf == null))
      {
        ImpPick = new TBoldOclVariableReference();
        ImpPick.VariableBinding = bEnv.CurrentImplicitVariable();
        ImpPick.VariableName = ImpPick.VariableBinding.VariableName;
        ImpPick.OCLType = ImpPick.VariableBinding.OCLType;
        ImpPick.Position = N.Position;
        
        N.MethodOf = ImpPick;
      }
      if (!TestForOperation(N))
      {
        if ((N.MethodOf != null))
          ErrName = N.MethodOf.OCLType.Name();
        else
          ErrName = "?";
        throw new EBoldInternal("%d: Unknown operation %s, context: %s", new System.Object[] {N.Position, N.OperationName, ErrName});
      }
    }
    
    public override void VisitTBoldOclNumericLiteral(TBoldOclNumericLiteral N)
    {
      N.OCLType = bHelp.RealType;
      N.IsConstant = true;
    }
    
    /// <summary>
    /// Operations built as methods (IsMethod) keep the Symbol they already carry; all others look
    /// their symbol up by name. Arguments are typed, checked and possibly wrapped before the result
    /// type is deduced.
    /// </summary>
    public override void VisitTBoldOclOperation(TBoldOclOperation N)
    {
      int i;
      TOclType Common;
      TOclType Common2;
      
      if (!N.IsMethod)
      {
        N.Symbol = FindSymbol(N.OperationName);
        if ((N.Symbol == null))
        {
          string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeUndefinedOperation");
          throw new EBoldOCLAbort(msg, new System.Object[] {N.Position, N.OperationName});
        }
      }
      
      // Constancy starts true and is ANDed with every argument's, so a single non-constant
      // argument makes the operation non-constant.
      N.IsConstant = true;
      try
      {
        // For "if", "or" and "and", matched case-insensitively, the first argument is typed with
        // resubscribe forced on. The flag is then restored for the remaining arguments.
        if ((Elrevia.Eco.Internal.BoldUtils.Unit.AnsiSameText(((Elrevia.Delphi.System.AnsiString)(N.OperationName)), ((Elrevia.Delphi.System.AnsiString)("if"))) || Elrevia.Eco.Internal.BoldUtils.Unit.AnsiSameText(((Elrevia.Delphi.System.AnsiString)(N.OperationName)), ((Elrevia.Delphi.System.AnsiString)("or"))) || Elrevia.Eco.Internal.BoldUtils.Unit.AnsiSameText(((Elrevia.Delphi.System.AnsiString)(N.OperationName)), ((Elrevia.Delphi.System.AnsiString)("and"))))) {
          Boolean OldResubscribe = bResubscribe;
          
          bResubscribe = true;
          TraverseList(N.Args, 0, 0);
          bResubscribe = OldResubscribe;
        }
        else
        {
          TraverseList(N.Args, 0, 0);
        }
        // When a collection is passed where the symbol's first formal is not a list, the call is
        // rewritten into an implicit Collect. For example, an operation taking one String, applied
        // to a collection of String, becomes a Collect over the collection. The rewritten
        // operation is checked when the Collect visits it, so this node stops here.
        if ((N.Args[0].OCLType.IsListType() && !N.Symbol[0].IsListType()))
        {
          FixImplicitCollect(N);
          return;
        }
        // Arity is checked only after the collect rewrite, because the rewritten operation is
        // revisited with its own arguments.
        if ((N.Args.Count() != N.Symbol.NumberOfArgs))
        {
          string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeWrongNumberOfArgs");
          throw new EBoldOCLAbort(msg, new System.Object[] {N.Position, N.Symbol.NumberOfArgs, N.Args.Count()});
        }
        TraverseList(N.Args, 1, (N.Args.Count() - 1));
        // An enum literal compared with an enumeration's value takes that enumeration, as the light-weight node
        // maker reads it from the other operand: the evaluator finds the literal's value in it.
        for (i = 0; N.Args.Count() == 2 && i <= 1; i++)
          if (N.Args[i] is TBoldOclEnumLiteral && N.Args[1 - i].OCLType.isEnumType())
            N.Args[i].OCLType = N.Args[1 - i].OCLType;
        for (i = 0; i <= (N.Args.Count() - 1); i++)
        {
          N.IsConstant = (N.IsConstant && N.Args[i].IsConstant);
          CheckArgumentType(N.Args[i], N.Symbol[i]);
        }
        // Flagged arguments are wrapped before the type is deduced, so the deduction sees the
        // final argument nodes.
        AddListCoercionOnArgs(N);
        DeduceBoldType(N);
        // For symbols that need a common argument type, the element types of arguments 0 and 1
        // must conform in at least one direction. For example, Integer with Real passes where
        // Integer conforms to Real, while String with Integer aborts.
        if (N.Symbol.ArgsNeedCommonType)
        {
          Common = N.Args[0].OCLType;
          if (Common.IsListType())
            Common = Common.ElementType();
          Common2 = N.Args[1].OCLType;
          if (Common2.IsListType())
            Common2 = Common2.ElementType();
          if ((!Common2.ConformsTo(Common) && !Common.ConformsTo(Common2)))
          {
            string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sArgumentsDoNotConform");
            throw new EBoldOCLAbort(msg, new System.Object[] {N.Position, N.Symbol.SymbolName, Common.Name(), Common2.Name()});
          }
        }
      }
      catch
      {
        N.IsConstant = false;
        throw;
      }
    }
    
    public override void VisitTBoldOclStrLiteral(TBoldOclStrLiteral N)
    {
      N.OCLType = bHelp.StringType;
      N.IsConstant = true;
    }
    
    /// <summary>
    /// A bare identifier parsed as a type name is resolved by checking for a model class, a
    /// variable, and a feature of the implicit variable's class. A variable or a feature replaces
    /// this node through bSubResult; a model class keeps the node as a type.
    /// </summary>
    public override void VisitTBoldOclTypeNode(TBoldOclTypeNode N)
    {
      IClassifier NewType;
      TOclType CurrentImplictType;
      TOclType CollType;
      TBoldOclVariableReference ImpPick;
      TBoldOclNode res;
      
      NewType = bHelp.Model.GetClassifierByName(N.typeName);
      // The implicit variable's type is read before the checks, so it is available for the feature
      // search below.
      CurrentImplictType = bEnv.CurrentImplicitVariable().OCLType;
      if ((NewType == null))
      {
        TBoldOclVariableBinding Var = bEnv.Lookup(N.typeName);
        if ((Var != null))
        {
          ImpPick = new TBoldOclVariableReference();
          ImpPick.VariableBinding = Var;
          ImpPick.VariableName = N.typeName;
          ImpPick.Position = N.Position;
          ImpPick.OCLType = Var.OCLType;
          if (Object.Equals(ImpPick.OCLType, TOclType.AnyType()))
          {
            string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeVariableNotAssigned");
            throw new EBoldOCLInternalError(msg, new System.Object[] {N.Position, ImpPick.VariableName});
          }
          bSubResult = ImpPick;
          return;
        }
        CollType = null;
        // When the implicit variable is an object or a collection of objects, its element class is
        // searched for a feature with this name.
        if (CurrentImplictType.IsObjectType())
          CollType = CurrentImplictType;
        if ((CurrentImplictType.IsListType() && CurrentImplictType.ElementType().IsObjectType()))
          CollType = CurrentImplictType.ElementType();
        // A matching feature is turned into a new member node, which is traversed at once. The
        // node returned by that traversal becomes this node's replacement.
        if (((CollType != null) && ((CollType.UMLType as IClass).EcoClass.AllStructuralFeatures.GetItemByName(N.typeName) != null))) {
          res = new TBoldOclMember();
          (res as TBoldOclMember).MemberName = N.typeName;
          (res as TBoldOclMember).Position = N.Position;
          res = Traverse(res);
          bSubResult = res;
          return;
        }
        if ((NewType == null))
        {
          string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeunknownType");
          throw new EBoldOCLAbort(msg, new System.Object[] {N.Position, N.typeName});
        }
      }
      // A model class turns the node into a type value: typed as TypeType and referring to the
      // classifier.
      N.OCLType = TOclType.TypeType();
      N.SetReferenceClassifier(NewType);
    }
    
    /// <summary>
    /// Binds the reference to the innermost visible binding of its name. An unknown name is an
    /// internal error, and a binding still typed as AnyType aborts as unassigned.
    /// </summary>
    public override void VisitTBoldOclVariableReference(TBoldOclVariableReference N)
    {
      N.VariableBinding = bEnv.Lookup(N.VariableName);
      if ((N.VariableBinding == null))
      {
        string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeUnknownVariable");
        throw new EBoldOCLInternalError(msg, new System.Object[] {N.Position, N.VariableName});
      }
      N.OCLType = N.VariableBinding.OCLType;
      if (Object.Equals(N.OCLType, TOclType.AnyType()))
      {
        string msg = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeVariableNotAssigned");
        throw new EBoldOCLAbort(msg, new System.Object[] {N.Position, N.VariableName});
      }
    }
    
    /// <summary>
    /// Rewrites op(col, a, b) into col-&gt;Collect(v | op(v, a, b)), using a fresh generated name
    /// v. The new operation copies N's receiver fields when N is a method node. The resulting node
    /// is left in bSubResult, so the caller's Traverse frees N and puts it in N's place.
    /// </summary>
    private void FixImplicitCollect(TBoldOclOperation N)
    {
      TBoldOclOperation OperationSelect;
      TBoldOclIteration Iteration;
      TBoldOclNodeList CollectToBig;
      TBoldOclNode Col;
      string VarName;
      TBoldOclVariableReference varref;
      int i;
      int ArgCount;
      TBoldOclVariableBinding implVar;
      
      if ((N is TBoldOclMethod))
      {
        OperationSelect = new TBoldOclMethod();
        (OperationSelect as TBoldOclMethod).MethodOf = (N as TBoldOclMethod).MethodOf;
        (OperationSelect as TBoldOclMethod).MethodOf_AddedToArgs = (N as TBoldOclMethod).MethodOf_AddedToArgs;
      }
      else
        OperationSelect = new TBoldOclOperation();
      // The collection and then each remaining argument are moved out of N; deleting index 0 each
      // time leaves N.Args empty. Only these moved nodes end up in the new tree.
      Col = N.Args[0];
      N.Args.Delete(0);
      VarName = bEnv.MakeGenSymName();
      varref = new TBoldOclVariableReference();
      varref.VariableName = VarName;
      varref.Position = N.Position;
      OperationSelect.OperationName = N.OperationName;
      OperationSelect.Position = N.Position;
      OperationSelect.Args = new TBoldOclNodeList();
      OperationSelect.Args.Add(varref);
      ArgCount = N.Args.Count();
      for (i = 0; i < ArgCount; i++)
      {
        OperationSelect.Args.Add(N.Args[0]);
        N.Args.Delete(0);
      }
      // The loop variable binding is given only its name. VisitTBoldOclIteration infers its type
      // from the collection's elements when that type is AnyType, so the variable reference v
      // resolves while the body is visited.
      Iteration = new TBoldOclIteration();
      Iteration.IteratorSpecifier = TBoldOCLIteratorSpecifier.OCLCollect;
      Iteration.OperationName = "Collect";
      Iteration.Position = N.Position;
      Iteration.Args = new TBoldOclNodeList();
      Iteration.Args.Add(Col);
      Iteration.Args.Add(OperationSelect);
      implVar = new TBoldOclVariableBinding();
      implVar.VariableName = VarName;
      Iteration.LoopVar = implVar;
      // A one-element list lets TraverseList visit the iteration and apply any replacement. The
      // finally block takes out whichever node remains and nulls its slot before freeing the list,
      // so that node survives as bSubResult even if the visit threw.
      CollectToBig = new TBoldOclNodeList();
      CollectToBig.Add(Iteration);
      try
      {
        TraverseList(CollectToBig, 0, 0);
      }
      finally
      {
        bSubResult = CollectToBig[0];
        CollectToBig[0] = null;
        CollectToBig.Free();
      }
    }
  }
}
