/*
 * Evaluates a parsed OCL expression tree by visiting each node and leaving its value on the node
 * as an owned or referenced element. Each element read from the model is subscribed with one of
 * the two subscribers in FSubscriberBlock. Operations visit their arguments first, with a
 * short-circuit path for the ifName, orName and andName operations, then hand the argument nodes
 * to the symbol's Evaluate with the operation node as the result target. Iterations bind LoopVar
 * to each source item, visit the body and call Evaluate once per item. Member access reads a
 * property from one object or gathers it across a list. FSubscriberBlock is the shared state:
 * conditions swap it temporarily and then restore it.
 */
using Elrevia.Delphi;
using Elrevia.Eco.Internal.BoldOclClasses;
using Elrevia.Eco.Internal.BoldOclError;
using Elrevia.Eco.Internal.BoldOclTricks;
using Elrevia.Eco.Internal.BoldPortTemp;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.UmlRt;
using Elrevia.Eco.Internal.BoldUtils;
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace Elrevia.Eco.Internal.BoldOclEvaluator
{
    public class TBoldOclEvaluatorVisitor : TBoldOclVisitor
    {
        /// <summary>
        /// The subscriber pair given to every element read during evaluation; ResubscribeSubscriber
        /// or ValueChangeSubscriber is chosen per node by its Resubscribe flag.
        /// </summary>
        internal SubscriberPair FSubscriberBlock;
        /// <summary>
        /// Supplies the variable factory and the primitive OCL types that the literal visitors use.
        /// </summary>
        internal TBoldOclSymbolHelp FHelp;
        /// <summary>
        /// A constant receives its value from the factory at creation. A variable is created empty
        /// and is assigned the value only when it is non-null, so passing null gives an unset
        /// variable of the UML type.
        /// </summary>
        internal IElement CreateElement(TOclType oclType, object value, bool isConstant)
        {
            IElement element;
            if (isConstant)
                element = FHelp.VariableFactory.CreateConstant(oclType.UMLType, value);
            else
            {
                element = FHelp.VariableFactory.CreateVariable(oclType.UMLType);
                if (value != null)
                    element.AsObject= value;
            }
            return element;
        } /* CreateElement */
        public TBoldOclEvaluatorVisitor(SubscriberPair SubscriberBlock, TBoldOclSymbolHelp Help) : base()
        {
            this.FSubscriberBlock = SubscriberBlock;
            this.FHelp = Help;
        } /* TBoldOclEvaluatorVisitor.Create */
        /// <summary>
        /// Evaluates the child first and then references the child's value viewed as a collection;
        /// a null child value leaves this node referencing null, not an empty collection.
        /// </summary>
        public override void  VisitTBoldOclListCoercion(TBoldOclLIstCoercion N)
        {
            N.Child.AcceptVisitor(this);
            if (N.Child.Element != null)
                N.SetReferenceElement(N.Child.Element.GetAsCollection());
            else
                N.SetReferenceElement(null);
        } /* TBoldOclEvaluatorVisitor.VisitTBoldOclListCoercion */
        /// <summary>
        /// Methods go through the same path as operations, including the case-insensitive name
        /// check for the short-circuit operations.
        /// </summary>
        public override void  VisitTBoldOclMethod(TBoldOclMethod N)
        {
            VisitTBoldOclOperation(N);
        } /* TBoldOclEvaluatorVisitor.VisitTBoldOclMethod */
        /// <summary>
        /// Arguments are visited first, then the first NumberOfArgs argument nodes are passed to
        /// the symbol's Evaluate, and finally the result is subscribed. N.Args must therefore hold
        /// at least N.Symbol.NumberOfArgs nodes, or the indexing below fails.
        /// </summary>
        public override void  VisitTBoldOclOperation(TBoldOclOperation N)
        {
            int argIndex, argLimit, cleanupLimit;
            EBoldOclRunTimeError error;
            SubscriberPair savedSubscriberBlock;
            TBoldOclSymbolParameters parameters = default;
            parameters.__Initialize__();
            int visitLimit;
            Elrevia.Delphi.System.AnsiString operationName;
            operationName.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499(N.OperationName);
            Elrevia.Delphi.System.AnsiString ifName;
            ifName.Data = new byte[] {105, 102};
            Elrevia.Delphi.System.AnsiString orName;
            orName.Data = new byte[] {111, 114};
            Elrevia.Delphi.System.AnsiString andName;
            andName.Data = new byte[] {97, 110, 100};
            // The operation name is compared case-insensitively with ifName, orName and andName;
            // only these three skip arguments whose value is not needed.
            if (Elrevia.Eco.Internal.BoldUtils.Unit.AnsiSameText(operationName, ifName))
            {
                savedSubscriberBlock = FSubscriberBlock;
                // While the condition is visited, both slots hold the resubscribe subscriber. Any
                // element it reads therefore subscribes ResubscribeSubscriber even when that
                // node's Resubscribe flag is false. The saved pair is restored before a branch is
                // visited.
                FSubscriberBlock = new SubscriberPair(FSubscriberBlock.ResubscribeSubscriber, FSubscriberBlock.ResubscribeSubscriber);
                N.Args[0].AcceptVisitor(this);
                FSubscriberBlock = savedSubscriberBlock;
                // A null condition value counts as false, so Args[2] is visited; only a true value
                // visits Args[1].
                if (N.Args[0].Element != null && TBoxedBoolean.UnBox(TBoxedBoolean.cn.bfa, N.Args[0].Element.AsObject))
                    N.Args[1].AcceptVisitor(this);
                else
                    N.Args[2].AcceptVisitor(this);
            }
            else if (Elrevia.Eco.Internal.BoldUtils.Unit.AnsiSameText(operationName, orName))
            {
                savedSubscriberBlock = FSubscriberBlock;
                FSubscriberBlock = new SubscriberPair(FSubscriberBlock.ResubscribeSubscriber, FSubscriberBlock.ResubscribeSubscriber);
                N.Args[0].AcceptVisitor(this);
                FSubscriberBlock = savedSubscriberBlock;
                // Args[1] is visited only when Args[0] is null or false; a true Args[0] decides
                // the result alone. The unvisited argument is still passed to Evaluate below.
                if (! ((N.Args[0].Element != null && TBoxedBoolean.UnBox(TBoxedBoolean.cn.bfa, N.Args[0].Element.AsObject))))
                    N.Args[1].AcceptVisitor(this);
            }
            else if (Elrevia.Eco.Internal.BoldUtils.Unit.AnsiSameText(operationName, andName))
            {
                savedSubscriberBlock = FSubscriberBlock;
                FSubscriberBlock = new SubscriberPair(FSubscriberBlock.ResubscribeSubscriber, FSubscriberBlock.ResubscribeSubscriber);
                N.Args[0].AcceptVisitor(this);
                FSubscriberBlock = savedSubscriberBlock;
                // Args[1] is visited only when Args[0] is true; a null or false Args[0] leaves it
                // unvisited but still passed to Evaluate.
                if (N.Args[0].Element != null && TBoxedBoolean.UnBox(TBoxedBoolean.cn.bfa, N.Args[0].Element.AsObject))
                    N.Args[1].AcceptVisitor(this);
            }
            else
            {
                // Every other operation visits all arguments left to right. Three arguments give
                // visitLimit 2, raised to 3, so indexes 0, 1 and 2 are visited; with no arguments
                // visitLimit is -1 and the loop is skipped.
                int firstArg = 0;
                visitLimit = N.Args.Count() - 1;
                argIndex = firstArg;
                if (!(visitLimit < argIndex))
                {
                    visitLimit = visitLimit + 1;
                    do
                    {
                        N.Args[argIndex].AcceptVisitor(this);
                        argIndex = argIndex + 1;
                    }
                    while (!(argIndex == visitLimit));
                }
            }
            // Only Evaluate and its cleanup are inside this try, so errors raised while visiting
            // the arguments above keep their own position.
            try
            {
                Elrevia.Eco.Internal.BoldOclClasses.Unit.BoldClearOclSymbolParameters(ref parameters);
                try
                {
                    int firstParameter = 0;
                    argLimit = N.Symbol.NumberOfArgs - 1;
                    argIndex = firstParameter;
                    if (!(argLimit < argIndex))
                    {
                        argLimit = argLimit + 1;
                        do
                        {
                            // A primitive-typed argument that has no value and a non-abstract
                            // classifier gets a fresh empty element flagged
                            // HastemporaryDummyValue, so Evaluate receives an element instead of
                            // null.
                            if (N.Args[argIndex].OCLType.IsPrimitiveType() && N.Args[argIndex].Element == null && !N.Args[argIndex].OCLType.UMLType.EcoClassifier.IsAbstract)
                            {
                                N.Args[argIndex].SetOwnedElement(FHelp.CreateNewElement(N.Args[argIndex].OCLType, null, false));
                                N.Args[argIndex].HastemporaryDummyValue=true;
                            }
                            parameters.Nodes[argIndex] = N.Args[argIndex];
                            argIndex = argIndex + 1;
                        }
                        while (!(argIndex == argLimit));
                    }
                    // The operation node is the result target, and the current subscriber pair is
                    // passed along with the argument nodes.
                    parameters.Result = N;
                    parameters.SubscriberBlock = FSubscriberBlock;
                    N.Symbol.Evaluate(parameters);
                }
                finally
                {
                    int firstCleanup = 0;
                    cleanupLimit = N.Symbol.NumberOfArgs - 1;
                    argIndex = firstCleanup;
                    if (!(cleanupLimit < argIndex))
                    {
                        cleanupLimit = cleanupLimit + 1;
                        do
                        {
                            // Placeholders are removed even when Evaluate throws, so the argument
                            // is back to having no element. Clearing the flag keeps a later real
                            // value from being mistaken for a placeholder.
                            if (N.Args[argIndex].HastemporaryDummyValue)
                            {
                                N.Args[argIndex].SetReferenceElement(null);
                                N.Args[argIndex].HastemporaryDummyValue=false;
                            }
                            argIndex = argIndex + 1;
                        }
                        while (!(argIndex == cleanupLimit));
                    }
                }
            }
            catch (EBoldOclRunTimeError runTimeError)
            {
                Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = runTimeError;
                {
                    error = runTimeError;
                    // The runtime error is stamped with this operation's position, marked
                    // ErrorFixed, and rethrown as the same exception object.
                    error.fPosition = N.Position;
                    error.ErrorFixed = true;
                    throw;
                }
            }
            // The result is subscribed only when N references it rather than owns it; see
            // SubScribeToElem.
            SubScribeToElem(N);
        } /* TBoldOclEvaluatorVisitor.VisitTBoldOclOperation */
        /// <summary>
        /// Evaluates the source Args[0], gives N a fresh element of its own type and seeds it
        /// according to the iterator kind. For each source item it binds LoopVar, visits the body
        /// Args[1] and calls Evaluate with the body and LoopVar as nodes. The order-by kinds
        /// collect sort keys on a temporary node instead and then reorder with SortIteration.
        /// </summary>
        public override void  VisitTBoldOclIteration(TBoldOclIteration N)
        {
            TBoldOclSymbolParameters parameters = default;
            parameters.__Initialize__();
            parameters.SubscriberBlock = FSubscriberBlock;
            N.Args[0].AcceptVisitor(this);
            N.SetOwnedElement(CreateElement(N.OCLType, null, false));
            int index, sortLimit, loopLimit;
            TBoldOclNode sortNode;
            IElementCollection sortValues, sourceList;
            switch (N.IteratorSpecifier)
            {
                case TBoldOCLIteratorSpecifier.OclForAll:
                case TBoldOCLIteratorSpecifier.OclExists:
                    // ForAll starts true and Exists starts false, so an empty or null source gives
                    // true and false respectively; Unique starts true.
                    N.Element.AsObject = TBoxedBoolean.Box(TBoxedBoolean.cn.bfa, N.IteratorSpecifier == TBoldOCLIteratorSpecifier.OclForAll);
                    break;
                case TBoldOCLIteratorSpecifier.OclUnique:
                    N.Element.AsObject = TBoxedBoolean.Box(TBoxedBoolean.cn.bfa, true);
                    break;
                case TBoldOCLIteratorSpecifier.OCLCollect:
                case TBoldOCLIteratorSpecifier.OclSelect:
                case TBoldOCLIteratorSpecifier.OclReject:
                case TBoldOCLIteratorSpecifier.OclOrderBy:
                case TBoldOCLIteratorSpecifier.OclOrderDescending:
                    // The collection-producing kinds allow duplicates, and an object-list result
                    // has RemoveDeletedObjects turned off.
                    Elrevia.Eco.Internal.BoldOclTricks.Unit.SetAllowDuplicates(N.Element as IElementCollection);
                    if (N.Element is IObjectList)
                        (N.Element as IObjectList).RemoveDeletedObjects = false;
                    break;
                default:
                    throw new EBoldOCLAbort(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeUnKnownIterator"), new object[]{N.Position}, default(Elrevia.Eco.Internal.BoldOclError.agi));
            }
            // A null source value leaves N with its seeded value; for example, Collect over a null
            // source gives an empty collection.
            if (N.Args[0].Element != null)
            {
                parameters.Nodes[0] = N.Args[1];
                parameters.Nodes[1] = N.LoopVar;
                switch (N.IteratorSpecifier)
                {
                    case TBoldOCLIteratorSpecifier.OclOrderBy:
                    case TBoldOCLIteratorSpecifier.OclOrderDescending:
                        // Sort keys go into an untyped collection owned by a throwaway node, and
                        // that node, not N, is the result target during key collection.
                        // SortIteration then orders N from sourceList using those keys, after
                        // which the temporary node is freed.
                        sortNode = new TBoldOclNode();
                        sortValues = FHelp.VariableFactory.CreateUntypedElementCollection(true);
                        sortNode.SetOwnedElement(sortValues);
                        parameters.Result = sortNode;
                        sourceList = N.Args[0].Element as IElementCollection;
                        // EnsureRange is called over the whole list before indexing; an empty list
                        // calls it with 0 and -1 and the loop below is skipped.
                        sourceList.EnsureRange(0, sourceList.Count - 1);
                        int firstSorted = 0;
                        sortLimit = sourceList.Count - 1;
                        index = firstSorted;
                        if (!(sortLimit < index))
                        {
                            sortLimit = sortLimit + 1;
                            do
                            {
                                N.LoopVar.SetReferenceElement(sourceList[index]);
                                N.Args[1].AcceptVisitor(this);
                                parameters.Nodes[0] = N.Args[1];
                                parameters.Nodes[1] = N.LoopVar;
                                N.Symbol.Evaluate(parameters);
                                index = index + 1;
                            }
                            while (!(index == sortLimit));
                        }
                        Unit.SortIteration(N, sourceList, sortNode, N.IteratorSpecifier);
                        sortNode.Free();
                        break;
                    default:
                        parameters.Result = N;
                        sourceList = N.Args[0].Element as IElementCollection;
                        sourceList.EnsureRange(0, sourceList.Count - 1);
                        int firstElement = 0;
                        loopLimit = sourceList.Count - 1;
                        index = firstElement;
                        if (!(loopLimit < index))
                        {
                            loopLimit = loopLimit + 1;
                            do
                            {
                                // LoopVar is retyped to AnyType before each binding and unbound
                                // after each Evaluate, so it holds no element once the loop ends.
                                N.LoopVar.OCLType = TOclType.AnyType();
                                N.LoopVar.SetReferenceElement(sourceList[index]);
                                N.Args[1].AcceptVisitor(this);
                                parameters.Nodes[0] = N.Args[1];
                                parameters.Nodes[1] = N.LoopVar;
                                N.Symbol.Evaluate(parameters);
                                N.LoopVar.SetReferenceElement(null);
                                index = index + 1;
                            }
                            while (!(index == loopLimit));
                        }
                        break;
                }
            }
        } /* TBoldOclEvaluatorVisitor.VisitTBoldOclIteration */
        /// <summary>
        /// Evaluates MemberOf first. For a class-typed value it reads the member from that one
        /// object, or the qualified object when qualifiers exist. For a list-typed value it gathers
        /// the member across every object, and a null source value gives null. The context variable
        /// is passed by ref to the helpers, which read N and OldObjectList from it and set
        /// LoopObject.
        /// </summary>
        public override void  VisitTBoldOclMember(TBoldOclMember N)
        {
            br context = default;
            context.N = N;
            context.N.MemberOf.AcceptVisitor(this);
            if (context.N.MemberOf.Element != null)
            {
                if (context.N.MemberOf.Element.UmlType.ClassifierType == UmlRt.ClassifierType.Class)
                {
                    int qualifierLimit, qualifierIndex;
                    IObject ownerObject = null;
                    // A class-typed value whose content is not an object is rejected with the name
                    // of its UML type.
                    if (context.N.MemberOf.Element.ContentType == ContentType.Object)
                        ownerObject = context.N.MemberOf.Element as IObject;
                    else
                        if (context.N.MemberOf.Element != null)
                            throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sUnknownTypeOfMemberOf"), new object[]{(context.N.MemberOf.Element.UmlType as IModelElement).Name}, default(Elrevia.Eco.Internal.BoldDefs.afv));
                    // When the owner is null or holds nothing (Count 0), N gets a fresh empty
                    // element of its type instead of a property value.
                    if (ownerObject != null && (ownerObject as IObjectContainer).Count > 0)
                        if (context.N.Qualifier != null)
                        {
                            int firstQualifier = 0;
                            qualifierLimit = context.N.Qualifier.Count() - 1;
                            qualifierIndex = firstQualifier;
                            if (!(qualifierLimit < qualifierIndex))
                            {
                                qualifierLimit = qualifierLimit + 1;
                                do
                                {
                                    context.N.Qualifier[qualifierIndex].AcceptVisitor(this);
                                    qualifierIndex = qualifierIndex + 1;
                                }
                                while (!(qualifierIndex == qualifierLimit));
                            }
                            context.N.SetReferenceElement(GetQualifiedObject(this, ref context, ownerObject));
                        }
                        else
                            context.N.SetReferenceElement((ownerObject as IFeatured).Properties[context.N.MemberMeta]);
                    else
                        if (context.N.MemberOf.Element.ContentType == ContentType.Object)
                            context.N.SetOwnedElement(CreateElement(context.N.OCLType, null, false));
                        else
                            context.N.SetReferenceElement(null);
                }
                else
                {
                    // A non-class source must be list-typed. EnsureRange is called over its full
                    // range before the collectors index into it.
                    if (context.N.MemberOf.OCLType.IsListType())
                    {
                        context.OldObjectList = (context.N.MemberOf.Element as IObjectList);
                        (context.OldObjectList as IElementCollection).EnsureRange(0, (context.OldObjectList as IObjectContainer).Count - 1);
                        // The collector is chosen by member type: primitive members give one entry
                        // per object, object members one linked object per object, and list
                        // members a flattened concatenation.
                        if (context.N.MemberType.IsPrimitiveType())
                            context.N.SetOwnedElement(CollectPrimitiveMembers(ref context, this));
                        else
                            if (context.N.MemberType.IsObjectType())
                            context.N.SetOwnedElement(CollectObjectMembers(this, ref context));
                        else
                            if (context.N.MemberType.IsListType())
                            context.N.SetOwnedElement(CollectListMembers(this, ref context));
                        else
                            throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sUnknownTypeOfMember"), new object[]{context.N.MemberType.Name()}, default(Elrevia.Eco.Internal.BoldDefs.afv));
                    }
                    else
                        throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sUnknownTypeOfMember"), new object[]{(context.N.MemberOf.Element.UmlType as IModelElement).Name}, default(Elrevia.Eco.Internal.BoldDefs.afv));
                }
                // This runs only for a non-null MemberOf value and subscribes only a referenced
                // element. Collections built by the collectors are owned, so they are not
                // subscribed here; the collectors subscribe each property they read.
                SubScribeToElem(context.N);
            }
            else
                context.N.SetReferenceElement(null);
        } /* TBoldOclEvaluatorVisitor.VisitTBoldOclMember */
        /// <summary>
        /// Takes the bound variable's current element by reference and subscribes to it, with
        /// N.Resubscribe choosing the subscriber.
        /// </summary>
        public override void  VisitTBoldOclVariableReference(TBoldOclVariableReference N)
        {
            IElement element = N.VariableBinding.Element;
            N.SetReferenceElement(element);
            if (element != null)
                SubscribeToIElement(element, N.Resubscribe);
        } /* TBoldOclEvaluatorVisitor.VisitTBoldOclVariableReference */
        /// <summary>
        /// A literal of the enumeration the semantics gave it takes its literal's value, the name matched
        /// regardless of case as the light-weight node maker matches it; a name the enumeration has not is refused.
        /// </summary>
        public override void  VisitTBoldOclEnumLiteral(TBoldOclEnumLiteral N)
        {
            // An element already set is kept, so the literal lookup runs only on the first visit;
            // a node whose type is not an enumeration is left without an element.
            if (N.Element != null || !N.OCLType.isEnumType())
                return;
            IEnumerationLiteralCollection literals = ((IEnumerationType)N.OCLType.UMLType).Literals;
            for (int i = 0; i < literals.Count; i++)
                if (Elrevia.Eco.Internal.BoldUtils.Unit.AnsiSameText((Elrevia.Delphi.System.AnsiString)((IModelElement)literals[i]).Name, (Elrevia.Delphi.System.AnsiString)N.name))
                {
                    // The constant is a value of the enumeration's runtime ObjectType built from
                    // the literal's IntegerValue; for example, IntegerValue 2 gives the member
                    // whose underlying number is 2.
                    N.SetOwnedElement(CreateElement(N.OCLType, Enum.ToObject(N.OCLType.UMLType.ObjectType, literals[i].EcoEnumerationLiteral.IntegerValue), true));
                    return;
                }
            // The message is built from the pattern as the position, a colon, then the formatted
            // text naming the literal and the type.
            throw new EBoldOclRunTimeError("%d:%s", new object[] {N.Position, Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sEnumNameNotValid"), new object[] {N.name, N.OCLType.Name()})}, default(EBoldOCLErrorPosition));
        } /* TBoldOclEvaluatorVisitor.VisitTBoldOclEnumLiteral */
        /// <summary>
        /// Each of these literal visitors builds its constant only on the first visit and reuses it
        /// afterwards.
        /// </summary>
        public override void  VisitTBoldOclStrLiteral(TBoldOclStrLiteral N)
        {
            if (N.Element == null)
N.SetOwnedElement(CreateElement(FHelp.StringType, TBoxedString.Box(TBoxedString.ck.bex, N.StrValue), true));
        } /* TBoldOclEvaluatorVisitor.VisitTBoldOclStrLiteral */
        /// <summary>
        /// A numeric literal is stored as a boxed float of RealType.
        /// </summary>
        public override void  VisitTBoldOclNumericLiteral(TBoldOclNumericLiteral N)
        {
            if (N.Element == null)
N.SetOwnedElement(CreateElement(FHelp.RealType, TBoxedFloat.Box(TBoxedFloat.ct.bfg, N.FloatValue), true));
        } /* TBoldOclEvaluatorVisitor.VisitTBoldOclNumericLiteral */
        /// <summary>
        /// A date literal becomes a DateTimeType constant and a time literal a TimeSpanType
        /// constant, both built once.
        /// </summary>
        public override void  VisitTBoldOclDateLiteral(TBoldOCLDateLiteral N)
        {
            if (N.Element == null)
N.SetOwnedElement(CreateElement(FHelp.DateTimeType, TBoxedDateTime.Box(TBoxedDateTime.co.bfb, N.DateValue), true));
        } /* TBoldOclEvaluatorVisitor.VisitTBoldOclDateLiteral */
        public override void  VisitTBoldOclTimeLiteral(TBoldOCLTimeLiteral N)
        {
            if (N.Element == null)
N.SetOwnedElement(CreateElement(FHelp.TimeSpanType, TBoxedTimeSpan.Box(TBoxedTimeSpan.cp.bfc, N.TimeValue), true));
        } /* TBoldOclEvaluatorVisitor.VisitTBoldOclTimeLiteral */
        /// <summary>
        /// An integer literal is stored as a boxed integer of IntegerType.
        /// </summary>
        public override void  VisitTBoldOclIntLiteral(TBoldOclIntLiteral N)
        {
            if (N.Element == null)
N.SetOwnedElement(CreateElement(FHelp.IntegerType, TBoxedInteger.Box(TBoxedInteger.cm.bez, N.IntValue), true));
        } /* TBoldOclEvaluatorVisitor.VisitTBoldOclIntLiteral */
        /// <summary>
        /// Unlike the other literals, this one is refilled on every visit: the element is created
        /// once, then cleared and rebuilt, so ranges and items are re-evaluated each time.
        /// </summary>
        public override void  VisitTBoldOclCollectionLiteral(TBoldOClCollectionLiteral N)
        {
            if (!N.OwnsValue)
            {
                N.SetOwnedElement(CreateElement(N.OCLType, null, false));
                // A bag or a sequence keeps repeated elements; a set holds each once.
                if (N.CollectionKind != TBOCollectionKind.OCLSet)
                    Elrevia.Eco.Internal.BoldOclTricks.Unit.SetAllowDuplicates(N.Element as IElementCollection);
            }
            int index, rangeLimit, elementLimit;
            IElementCollection collection = N.Element as IElementCollection;
            collection.Clear();
            if (N.IsRange)
            {
                // Both bounds are visited and must have values. The range is inclusive: 2 to 4
                // adds Integer variables 2, 3 and 4, while 5 to 3 adds nothing.
                N.RangeStart.AcceptVisitor(this);
                N.RangeStop.AcceptVisitor(this);
                if (N.RangeStart.Element == null)
                    throw new EBoldOclRunTimeError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boertRangeNotAssigned"), new object[]{N.RangeStart.Position}, default(Elrevia.Eco.Internal.BoldOclError.agj));
                if (N.RangeStop.Element == null)
                    throw new EBoldOclRunTimeError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boertRangeNotAssigned"), new object[]{N.RangeStop.Position}, default(Elrevia.Eco.Internal.BoldOclError.agj));
                int rangeStart = TBoxedInteger.UnBox(TBoxedInteger.cm.bez, N.RangeStart.Element.AsObject);
                rangeLimit = TBoxedInteger.UnBox(TBoxedInteger.cm.bez, N.RangeStop.Element.AsObject);
                index = rangeStart;
                if (!(rangeLimit < index))
                {
                    rangeLimit = rangeLimit + 1;
                    do
                    {
                        collection.Add(CreateElement(FHelp.IntegerType, TBoxedInteger.Box(TBoxedInteger.cm.bez, index), false));
                        index = index + 1;
                    }
                    while (!(index == rangeLimit));
                }
            }
            else
            {
                int firstElement = 0;
                elementLimit = N.Elements.Count() - 1;
                index = firstElement;
                if (!(elementLimit < index))
                {
                    elementLimit = elementLimit + 1;
                    do
                    {
                        N.Elements[index].AcceptVisitor(this);
                        // Each element is added as it is, so a null element value is added as
                        // null; a set leaves out one equal to an element it holds.
                        if (N.CollectionKind != TBOCollectionKind.OCLSet || !Elrevia.Eco.Internal.BoldOclSymbolImplementations.SymbolLists.Contains(collection, N.Elements[index].Element))
                            collection.Add(N.Elements[index].Element);
                        index = index + 1;
                    }
                    while (!(index == elementLimit));
                }
            }
        } /* TBoldOclEvaluatorVisitor.VisitTBoldOclCollectionLiteral */
        /// <summary>
        /// Owned elements are skipped, so only a value the node references from elsewhere gets a
        /// subscription.
        /// </summary>
        public void  SubScribeToElem(TBoldOclNode N)
        {
            if (N.Element != null && !N.OwnsValue)
                SubscribeToIElement(N.Element, N.Resubscribe);
        } /* TBoldOclEvaluatorVisitor.SubScribeToElem */
        /// <summary>
        /// Resubscribe selects ResubscribeSubscriber and otherwise ValueChangeSubscriber. A null
        /// subscriber in the chosen slot means no subscription, with no fallback to the other slot.
        /// </summary>
        public void  SubscribeToIElement(IElement Element, bool Resubscribe)
        {
            if (Element != null)
                if (Resubscribe)
                {
                    if (FSubscriberBlock.ResubscribeSubscriber != null)
                        Element.SubscribeToValue(FSubscriberBlock.ResubscribeSubscriber);
                }
                else
                {
                    if (FSubscriberBlock.ValueChangeSubscriber != null)
                        Element.SubscribeToValue(FSubscriberBlock.ValueChangeSubscriber);
                }
        } /* TBoldOclEvaluatorVisitor.SubscribeToIElement */
        /// <summary>
        /// Runs Unit's class constructor before any member of this class is used.
        /// </summary>
        static TBoldOclEvaluatorVisitor()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
        /// <summary>
        /// Copies the already evaluated qualifier values in order, subscribes the resubscribe
        /// subscriber to the owner's member property, then looks up and subscribes the qualified
        /// object with those values. Callers must visit the qualifiers first.
        /// </summary>
        private static IObject GetQualifiedObject([In] TBoldOclEvaluatorVisitor visitor, [In] ref br context, IObject owner)
        {
            int index, limit;
            IElement[] qualifierValues = default;
            // qualifierValues starts null, so the resize step copies nothing and simply allocates
            // Qualifier.Count() entries, or zero if that count were negative.
            IElement[] oldValues = qualifierValues;
            IElement property;
            int qualifierCount = context.N.Qualifier.Count();
            IElement[] source = oldValues;
            int newLength = qualifierCount;
            if (qualifierCount < 0)
                newLength = 0;
            IElement[] resized = new IElement[newLength];
            IElement[] target = resized;
            if (qualifierCount > 0 && source != null)
            {
                int copyCount;
                if ((copyCount = source.Length) > qualifierCount)
                    copyCount = qualifierCount;
                if (copyCount > 0)
                    System.Array.Copy(source, target, copyCount);
            }
            qualifierValues = resized;
            int firstQualifier = 0;
            limit = context.N.Qualifier.Count() - 1;
            index = firstQualifier;
            if (!(limit < index))
            {
                limit = limit + 1;
                do
                {
                    qualifierValues[index] = context.N.Qualifier[index].Element;
                    index = index + 1;
                }
                while (!(index == limit));
            }
            property = (owner as IFeatured).Properties[context.N.MemberMeta];
            // The property is subscribed with Resubscribe true whatever N.Resubscribe says.
            visitor.SubscribeToIElement(property, true);
            return Elrevia.Eco.Internal.BoldOclTricks.Unit.GetByIndexAndSubscribe(property, qualifierValues, visitor.FSubscriberBlock);
        } /* GetQualifiedObject */
        /// <summary>
        /// Adds each object's property element in list order with duplicates kept; for example,
        /// three objects with the same attribute value give three entries. Each property is
        /// subscribed according to N.Resubscribe.
        /// </summary>
        private static IElementCollection CollectPrimitiveMembers([In] ref br context, [In] TBoldOclEvaluatorVisitor visitor)
        {
            int limit, index;
            IProperty property;
            IElementCollection result = (visitor.CreateElement(context.N.OCLType, null, false) as IElementCollection);
            Elrevia.Eco.Internal.BoldOclTricks.Unit.SetAllowDuplicates(result);
            int firstObject = 0;
            limit = (context.OldObjectList as IObjectContainer).Count - 1;
            index = firstObject;
            if (!(limit < index))
            {
                limit = limit + 1;
                do
                {
                    context.LoopObject = context.OldObjectList[index];
                    property = (context.LoopObject as IFeatured).Properties[context.N.MemberMeta];
                    result.Add(property);
                    visitor.SubscribeToIElement(property, context.N.Resubscribe);
                    index = index + 1;
                }
                while (!(index == limit));
            }
            return result;
        } /* CollectPrimitiveMembers */
        /// <summary>
        /// Flattens each object's member collection in order with duplicates kept; for example,
        /// objects with 2 and 3 related items give 5 entries. EnsureRelatedObjects is called once
        /// for the member, and only when the list is non-empty.
        /// </summary>
        private static IElementCollection CollectListMembers([In] TBoldOclEvaluatorVisitor visitor, [In] ref br context)
        {
            if ((context.OldObjectList as IObjectContainer).Count > 0)
                context.OldObjectList.EnsureRelatedObjects(context.N.MemberName);
            int innerLimit, innerIndex, index, limit;
            IElementCollection result = (visitor.CreateElement(context.N.OCLType, null, false) as IElementCollection);
            Elrevia.Eco.Internal.BoldOclTricks.Unit.SetAllowDuplicates(result);
            IElementCollection memberList;
            // Qualifiers are visited once, before the loop, so every object is looked up with the
            // same qualifier values and contributes one qualified object.
            if (context.N.Qualifier != null)
            {
                int firstQualifier = 0;
                int qualifierLimit = context.N.Qualifier.Count() - 1;
                index = firstQualifier;
                if (!(qualifierLimit < index))
                {
                    qualifierLimit = qualifierLimit + 1;
                    do
                    {
                        context.N.Qualifier[index].AcceptVisitor(visitor);
                        index = index + 1;
                    }
                    while (!(index == qualifierLimit));
                }
            }
            int firstObject = 0;
            limit = (context.OldObjectList as IObjectContainer).Count - 1;
            index = firstObject;
            if (limit < index)
                return result;
            limit = limit + 1;
            do
            {
                context.LoopObject = context.OldObjectList[index];
                if (context.N.Qualifier != null)
                    result.Add(GetQualifiedObject(visitor, ref context, context.LoopObject));
                else
                {
                    memberList = ((context.LoopObject as IFeatured).Properties[context.N.MemberMeta] as IElementCollection);
                    // The member collection itself is subscribed, not each of its items.
                    visitor.SubscribeToIElement(memberList, context.N.Resubscribe);
                    int firstMember = 0;
                    innerLimit = memberList.Count - 1;
                    innerIndex = firstMember;
                    if (!(innerLimit < innerIndex))
                    {
                        innerLimit = innerLimit + 1;
                        do
                        {
                            result.Add(memberList[innerIndex]);
                            innerIndex = innerIndex + 1;
                        }
                        while (!(innerIndex == innerLimit));
                    }
                }
                index = index + 1;
            }
            while (!(index == limit));
            return result;
        } /* CollectListMembers */
        /// <summary>
        /// Adds each object's single linked object and skips those whose Count is 0, so objects
        /// with nothing linked contribute no entry. EnsureRelatedObjects is called once for the
        /// member when the list is non-empty.
        /// </summary>
        private static IElementCollection CollectObjectMembers([In] TBoldOclEvaluatorVisitor visitor, [In] ref br context)
        {
            if ((context.OldObjectList as IObjectContainer).Count > 0)
                context.OldObjectList.EnsureRelatedObjects(context.N.MemberName);
            int limit, index;
            IObject member;
            IElementCollection result = (visitor.CreateElement(context.N.OCLType, null, false) as IElementCollection);
            Elrevia.Eco.Internal.BoldOclTricks.Unit.SetAllowDuplicates(result);
            int firstObject = 0;
            limit = (context.OldObjectList as IObjectContainer).Count - 1;
            index = firstObject;
            if (limit < index)
                return result;
            limit = limit + 1;
            do
            {
                context.LoopObject = context.OldObjectList[index];
                member = ((context.LoopObject as IFeatured).Properties[context.N.MemberMeta] as IObject);
                // The member is subscribed before the emptiness check, so an empty link is still
                // watched.
                visitor.SubscribeToIElement(member, context.N.Resubscribe);
                if ((member as IObjectContainer).Count > 0)
                    result.Add(member);
                index = index + 1;
            }
            while (!(index == limit));
            return result;
        } /* CollectObjectMembers */
    }
}
