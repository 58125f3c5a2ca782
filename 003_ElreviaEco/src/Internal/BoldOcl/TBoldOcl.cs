namespace Elrevia.Eco.Internal.BoldOcl
{
    using System;
    using System.Runtime.InteropServices;
    using Elrevia.Delphi.System;
    using Elrevia.Eco.Internal.BoldOclClasses;
    using Elrevia.Eco.Internal.BoldOclConst;
    using Elrevia.Eco.Internal.BoldOclError;
    using Elrevia.Eco.Internal.BoldOclEvaluator;
    using Elrevia.Eco.Internal.BoldOclLightWeightNodeMaker;
    using Elrevia.Eco.Internal.BoldOclLightWeightNodes;
    using Elrevia.Eco.Internal.BoldOclSemantics;
    using Elrevia.Eco.Internal.BoldPortTemp;
    using Elrevia.Eco.Internal.BoldBase;
    using Elrevia.Eco.Internal.BoldUtils;
    using Elrevia.Eco.ObjectRepresentation;
    using Elrevia.Eco.Ocl.Support;
    using Elrevia.Eco.Services;
    using Elrevia.Eco.Subscription;
    using Elrevia.Eco.UmlRt;
    /// <summary>
    ///  The <c>TBoldOcl</c> class wraps the symbol table and parser to allow
    ///  easier evaluation of strings from outside the boldocl units.
    /// <para>
    ///  The interface exposes the methods <c>Evaluate</c>, <c>DefineVariable</c>,
    ///  <c>ExpressionType</c>, <c>ExpressionModelInfo</c> and <c>ExpressionIsReadOnly</c>.
    ///  </para>
    /// <para>
    ///  If the OCL string does not parse, an exception is raised. To determine which member
    ///  a string evaluates to, <c>ExpressionType</c> and <c>ExpressionModelInfo</c> are provided.
    ///  If the evaluation string does not type check properly for
    ///  the context, an exception is raised.
    ///  </para>
    /// <para>
    ///  The environment of the class can
    ///  be manipulated through the <c>DefineVariable</c> method. All external variables passed to
    ///  the <c>TBoldOcl</c> methods will be added to the environment in which evaluation
    ///  and type checking is performed.
    ///  </para>
    /// <para>
    ///  Note that <c>TBoldOcl</c> supports subscription. Subscription
    ///  is used when evaluating ocl, in order to recalculate the value automatically when something
    ///  in the underlying model is changed.
    ///  </para>
    /// </summary>
    public partial class TBoldOcl : IOclService, IOclTypeFactory, IOclTypeService, IDisposable
    {
        ///<summary>
        ///  The <c>dictionary</c> caches all earlier evaluated OCL-expressions.
        ///</summary>
        internal TBoldOClDictionary dictionary;
        ///<summary>
        ///  The <c>symbolDictionary</c> is the symbol table used when evaluating OCL-expressions.
        ///</summary>
        internal TBoldSymbolDictionary symbolDictionary;
        ///<summary>
        ///  The <c>typeSystem</c> UML-model the TBoldOCL evaluates against.
        ///</summary>
        internal IEcoTypeSystem typeSystem;
        ///<summary>
        ///  The <c>globalEnvironment</c> stores OCL variable declarations.
        ///</summary>
        internal TBoldOclEnvironment globalEnvironment;
        ///<summary>
        ///  The <c>fitForEvaluation</c> indicates if the evaluator can be used.
        ///</summary>
        internal bool fitForEvaluation;
        protected internal bool Disposed_;
        /// <summary>
        /// Evaluates an OCL-expression using <c>root</c> as self.
        /// </summary>
        /// <param name="root">The value of the self variable used in evaluation.</param>
        /// <param name="Context">Context for compilation, typically either described by
        /// root given above or a metaclass to indicate the context when evaluation only using
        /// metaoperations.</param>
        /// <param name="vars">The list of external variables that should be available</param>
        /// <param name="expression">The string containing the OCL expression
        /// that should be evaluated.</param>
        /// <param name="reevaluateSubscriber">A subscriber that is triggered when value evaluated changes.</param>
        /// <param name="resubscribeSubscriber">A subscriber that is triggered when elements accessed when
        /// evaluating changes.</param>
        /// <returns>The value of the evaluation of the ocl</returns>
        public IElement EvaluateAndSubscribe(IElement root, IClassifier Context, IExternalVariableList vars, string expression, ISubscriber reevaluateSubscriber, ISubscriber resubscribeSubscriber)
        {
            IElement result;
            if (string.IsNullOrEmpty(expression))
            {
                // if the expression doesn't exist, we can still subscribe to the element
                if (((object) reevaluateSubscriber != null) && ((object) root != null))
                    root.SubscribeToValue(reevaluateSubscriber);
                result = root;
            }
            else
                result = Evaluate(expression, root, Context, new SubscriberPair(reevaluateSubscriber, resubscribeSubscriber), false, vars);
            return result;
        }

        /// <summary>
        /// Evaluates an OCL-expression using <c>root</c> as self.
        /// </summary>
        /// <param name="root">The value of the self variable used in evaluation.</param>
        /// <param name="expression">The string containing the OCL expression
        /// that should be evaluated.</param>
        /// <param name="reevaluateSubscriber">A subscriber that is triggered when value evaluated changes.</param>
        /// <param name="resubscribeSubscriber">A subscriber that is triggered when elements accessed when
        /// evaluating changes.</param>
        /// <returns>The value of the evaluation of the ocl</returns>
        public IElement EvaluateAndSubscribe(IElement root, string expression, ISubscriber reevaluateSubscriber, ISubscriber resubscribeSubscriber)
        {
            return EvaluateAndSubscribe(root, null, null, expression, reevaluateSubscriber, resubscribeSubscriber);
        }
        /// <summary>
        /// Evaluates an OCL-expression using <c>root</c> as self.
        /// </summary>
        /// <param name="root">The value of the self variable used in evaluation.</param>
        /// <param name="vars">The list of external variables that should be available</param>
        /// <param name="expression">The string containing the OCL expression
        /// that should be evaluated.</param>
        /// <param name="reevaluateSubscriber">A subscriber that is triggered when value evaluated changes.</param>
        /// <param name="resubscribeSubscriber">A subscriber that is triggered when elements accessed when
        /// evaluating changes.</param>
        /// <returns>The value of the evaluation of the ocl</returns>
        public IElement EvaluateAndSubscribe(IElement root, IExternalVariableList vars, string expression, ISubscriber reevaluateSubscriber, ISubscriber resubscribeSubscriber)
        {
            return EvaluateAndSubscribe(root, null, vars, expression, reevaluateSubscriber, resubscribeSubscriber);
        }
        /// <summary>
        ///  Evaluates an OCL-expression using <c>root</c> as self.
        /// </summary>
        /// <param name="root">The value of the self variable used in evaluation.</param>
        /// <param name="Context">Context for compilation, typically either described by
        /// root given above or a metaclass to indicate the context when evaluation only using
        /// metaoperations.</param>
        /// <param name="expression">The string containing the OCL expression
        /// that should be evaluated.</param>
        /// <param name="reevaluateSubscriber">A subscriber that is triggered when value evaluated changes.</param>
        /// <param name="resubscribeSubscriber">A subscriber that is triggered when elements accessed when
        /// evaluating changes.</param>
        /// <returns>The value of the evaluation of the ocl</returns>
        public IElement EvaluateAndSubscribe(IElement root, IClassifier Context, string expression, ISubscriber reevaluateSubscriber, ISubscriber resubscribeSubscriber)
        {
            return EvaluateAndSubscribe(root, Context, null, expression, reevaluateSubscriber, resubscribeSubscriber);
        }
        /// <summary>
        /// The static type of the expression, as defined
        /// by the UML model, and variables using the static types of the external
        /// variables.
        /// </summary>
        /// <param name="Expression">The text of the expression</param>
        /// <param name="Context">The static type for the expression</param>
        /// <param name="ReRaise">If set the exception will be re-raised</param>
        /// <param name="VariableList">List of additional top level variables</param>
        /// <returns>The type of the evaluated expression</returns>
        public IClassifier ExpressionType([In] string Expression, IClassifier Context, bool ReRaise, [In] IExternalVariableList VariableList)
        {
            IClassifier Result = default(IClassifier);
            TBoldOclEnvironment Environment;
            TBoldOclEntry Entry = default(TBoldOclEntry);
            // An expression that is empty or only whitespace is not analyzed; its type is the
            // context itself, so a null context gives null.
            if (string.IsNullOrEmpty(Elrevia.Eco.Internal.BoldUtils.Unit.Trim(Expression)))
                Result = Context;
            else
            {
                // A fresh child of the global environment holds this call's variables, so they
                // never leak into the shared definitions.
                Environment = new TBoldOclEnvironment(this.globalEnvironment);
                // Variables are bound by type only here; analysis needs no current values.
                VariablesToEnvironment(Environment, VariableList, false);
                try
                {
                    try
                    {
                        SemanticAnalyzeExpression(Expression, Context, false, ref Entry, Environment);
                        if ((Entry != null) && Entry.Ocl.OCLType.HasUMLType())
                            Result = Entry.Ocl.OCLType.UMLType;
                    }
                    catch (EBoldOCLAbort E)
                    {
                        Elrevia.Delphi.System.Unit.ExceptionContext = E;
                        Result = null;
                        if (ReRaise)
                            throw;
                        Elrevia.Delphi.System.Unit.ExceptionContext = null;
                    }
                    catch (EBoldOCLError E)
                    {
                        Elrevia.Delphi.System.Unit.ExceptionContext = E;
                        Result = null;
                        if (ReRaise)
                            throw;
                        Elrevia.Delphi.System.Unit.ExceptionContext = null;
                    }
                }
                finally
                {
                    // Entries kept by the dictionary stay cached and are only released for other
                    // callers; entries the dictionary does not own were made for this call alone
                    // and are freed here.
                    if (Entry != null)
                    {
                        if (Entry.OwnedByDictionary)
                            Entry.UsedByOtherEvaluation = false;
                        else
                        {
                            Entry.Free();
                            Entry = null;
                        }
                    }
                    Environment.Free();
                }
            }
            return Result;
        }

        /// <summary>
        /// The static type of the expression, as defined
        /// by the UML model.
        /// </summary>
        /// <param name="Expression">The text of the expression</param>
        /// <param name="Context">The static type for the expression</param>
        /// <param name="ReRaise">If set the exception will be re-raised</param>
        /// <returns>The type of the evaluated expression</returns>
        public IClassifier ExpressionType([In] string Expression, IClassifier Context, bool ReRaise)
        {
            return ExpressionType(Expression, Context, ReRaise, null);
        }

        /// <summary>
        /// Returns the model element that corresponds to the final member expressed
        /// by the OCL, if the OCL expresses an access to a member. Null is returned
        /// otherwise.
        /// </summary>
        /// <param name="Expression">OCL Expression. I.e. member access expression</param>
        /// <param name="Context">Static type for the expression</param>
        /// <param name="ReRaise">Reraise analysis-time exceptions</param>
        /// <returns>The model info</returns>
        public IStructuralFeature ExpressionModelInfo([In] string Expression, IClassifier Context, bool ReRaise)
        {
            return ExpressionModelInfo(Expression, Context, ReRaise, null);
        }

        /// <summary>
        /// Returns the model element that corresponds to the final member expressed
        /// by the OCL, if the OCL expresses an access to a member. Null is returned
        /// otherwise.
        /// </summary>
        /// <param name="Expression">OCL Expression. I.e. member access expression</param>
        /// <param name="Context">Static type for the expression</param>
        /// <param name="ReRaise">Reraise analysis-time exceptions</param>
        /// <param name="VariableList">Top level variable list</param>
        /// <returns>The model info</returns>
        public IStructuralFeature ExpressionModelInfo([In] string Expression, IClassifier Context, bool ReRaise, [In] IExternalVariableList VariableList)
        {
            IStructuralFeature Result = default(IStructuralFeature);
            TBoldOclEnvironment Environment;
            TBoldOclEntry Entry = default(TBoldOclEntry);
            // A blank expression denotes no member, so null is returned without analysis.
            if (string.IsNullOrEmpty(Elrevia.Eco.Internal.BoldUtils.Unit.Trim(Expression)))
                Result = null;
            else
            {
                Environment = new TBoldOclEnvironment(this.globalEnvironment);
                VariablesToEnvironment(Environment, VariableList, false);
                try
                {
                    try
                    {
                        SemanticAnalyzeExpression(Expression, Context, false, ref Entry, Environment);
                        // Only an expression whose analyzed node is a member access yields a
                        // feature; any other expression, such as an operation call or a literal,
                        // gives null.
                        if ((Entry != null) && (Entry.Ocl is TBoldOclMember))
                            Result = ((TBoldOclMember) Entry.Ocl).MemberMeta;
                    }
                    catch (EBoldOCLAbort E)
                    {
                        Elrevia.Delphi.System.Unit.ExceptionContext = E;
                        Result = null;
                        if (ReRaise)
                            throw;
                        Elrevia.Delphi.System.Unit.ExceptionContext = null;
                    }
                    catch (EBoldOCLError E)
                    {
                        Elrevia.Delphi.System.Unit.ExceptionContext = E;
                        Result = null;
                        if (ReRaise)
                            throw;
                        Elrevia.Delphi.System.Unit.ExceptionContext = null;
                    }
                }
                finally
                {
                    if (Entry != null)
                    {
                        if (Entry.OwnedByDictionary)
                            Entry.UsedByOtherEvaluation = false;
                        else
                        {
                            Entry.Free();
                            Entry = null;
                        }
                    }
                    Environment.Free();
                }
            }
            return Result;
        }

        /// <summary>
        ///  <c>ExpressionIsReadOnly</c> indicates if the
        ///  expression is an assignable expression or not.
        /// <para>
        /// Returns true if the expression is read only and false if assignment would be
        ///  possible.
        /// </para>
        /// </summary>
        public bool ExpressionIsReadOnly([In] string Expression, IClassifier Context, bool ReRaise)
        {
            return ExpressionIsReadOnly(Expression, Context, ReRaise, null);
        }
        /// <summary>
        ///  <c>ExpressionIsReadOnly</c> indicates if the
        ///  expression is an assignable expression or not.
        /// <para>
        /// Returns true if the expression is read only and false if assignment would be
        ///  possible.
        /// </para>
        /// </summary>
        public bool ExpressionIsReadOnly([In] string Expression, IClassifier Context, bool ReRaise, [In] IExternalVariableList VariableList)
        {
            bool Result = false;
            TBoldOclEnvironment Environment;
            TBoldOclEntry Entry = default(TBoldOclEntry);
            // A blank expression counts as assignable, which is the opposite of the failure cases
            // below, where the result is true.
            if (string.IsNullOrEmpty(Elrevia.Eco.Internal.BoldUtils.Unit.Trim(Expression)))
                Result = false;
            else
            {
                Environment = new TBoldOclEnvironment(this.globalEnvironment);
                VariablesToEnvironment(Environment, VariableList, false);
                try
                {
                    try
                    {
                        SemanticAnalyzeExpression(Expression, Context, false, ref Entry, Environment);
                        if (Entry != null)
                            Result = Entry.Ocl.IsReadOnly;
                    }
                    catch (EBoldOCLAbort E)
                    {
                        Elrevia.Delphi.System.Unit.ExceptionContext = E;
                        // An expression that fails analysis is reported as read only, so callers
                        // never try to assign through it.
                        Result = true;
                        if (ReRaise)
                            throw;
                        Elrevia.Delphi.System.Unit.ExceptionContext = null;
                    }
                    catch (EBoldOCLError E)
                    {
                        Elrevia.Delphi.System.Unit.ExceptionContext = E;
                        Result = true;
                        if (ReRaise)
                            throw;
                        Elrevia.Delphi.System.Unit.ExceptionContext = null;
                    }
                }
                finally
                {
                    if (Entry != null)
                    {
                        if (Entry.OwnedByDictionary)
                            Entry.UsedByOtherEvaluation = false;
                        else
                        {
                            Entry.Free();
                            Entry = null;
                        }
                    }
                    Environment.Free();
                }
            }
            return Result;
        }


        /// <summary>
        /// Create a derived element with live ocl evaluation against a root element
        /// </summary>
        /// <param name="root">The root element for the ocl evaluation</param>
        /// <param name="expression">The ocl expression</param>
        /// <returns>Returns the derived element</returns>
        public IElement GetDerivedElement(IElement root, string expression)
        {
            return new DerivedElement(root, this, expression) as IElement;
        }
        /// <summary>
        /// Returns all available OCL Operations in the language
        /// </summary>
        /// <returns>An Interface representing all available OCL Operations in the language. </returns>
        public IOclOperationCollection InstalledOclOperations()
        {
            return SymbolTable as IOclOperationCollection;
        }

        /// <summary>
        /// Creates a retrieve condition with the specified root element as the context with which the OCL should be evaluated.
        /// </summary>
        /// <param name="root">The reference element for OCL evaluation.</param>
        /// <param name="vars">The list of external variables that should be passed along to the evaluation.
        /// </param>
        /// <param name="expression">The OCL string to evaluate</param>
        /// <returns>A retrieve condition that can be executed
        /// </returns>
        public AbstractCondition CreateRetrieveCondition(IElement root, IExternalVariableList vars, string expression)
        {
            if (!this.fitForEvaluation)
                throw new EBoldOclRunTimeError(Elrevia.Delphi.System.Unit.Format(typeof(global::Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sEvaluatorUnfitForEvaluation"));
            TBoldOclEnvironment Environment;
            EBoldOCLAbort E;
            EBoldOCLError E0;
            Exception E1;
            AbstractCondition Result = default(AbstractCondition);
            IClassifier RootType;
            TBoldOclEntry entry = default(TBoldOclEntry);
            Result = null;
            Environment = null;
            Unit.BoldOCLLog(expression);
            try
            {
                ++Unit.logCounter;
                if (root != null)
                    RootType = root.UmlType;
                else
                    RootType = null;
                try
                {
                    Environment = new TBoldOclEnvironment(this.globalEnvironment);
                    VariablesToEnvironment(Environment, vars, true);
                    // The analyzer may raise errors itself only when no external variables are
                    // given, since its cached entries are then independent of per-call variables.
                    SemanticAnalyzeExpression(expression, RootType, ((vars) == (null)), ref entry, Environment);
                    // A constant expression that has already been evaluated once keeps its result,
                    // so building a condition is skipped and null is returned.
                    if (!entry.Ocl.IsConstant || !entry.EvaluatedOnce)
                    {
                        // Self must be bound to the root before the node maker runs, because the
                        // condition is built from the bound values.
                        entry.SelfVar.SetReferenceElement(root);
                        Result = CreateConditionInternal(expression, root, entry, Environment);
                    }
                }
                catch (EBoldOCLAbort E4)
                {
                    Elrevia.Delphi.System.Unit.ExceptionContext = E4;
                    E = E4;
                    E.OCL = expression;
                    // The expression text is attached before the error is rethrown, so the message
                    // shows which OCL failed.
                    E.FixError();
                    throw;
                }
                catch (EBoldOCLError E2)
                {
                    Elrevia.Delphi.System.Unit.ExceptionContext = E2;
                    E0 = E2;
                    E0.OCL = expression;
                    E0.FixError();
                    throw;
                }
                catch (Exception E3)
                {
                    Elrevia.Delphi.System.Unit.ExceptionContext = E3;
                    E1 = E3;
                    throw;
                }
            }
            finally
            {
                // The environment is freed before the entry is released; an exception before it
                // was created leaves it null, and Free is expected to accept that.
                Environment.Free();
                if (entry != null)
                {
                    if (entry.OwnedByDictionary)
                    {
                        // A cached entry must drop references to this call's values so it does not
                        // keep root objects or variables alive between evaluations.
                        entry.ClearReferencedValues();
                        entry.UsedByOtherEvaluation = false;
                    }
                    else
                    {
                        entry.Free();
                        entry = null;
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Create an OCL-Type class for the supplied classifier
        /// </summary>
        /// <param name="classifier">The classifier to create the OCL type for</param>
        /// <returns>Returns an interface for the OCL Type</returns>
        public IOclType TypeForClassifier(IClassifier classifier)
        {
            return new TOclType(classifier) as IOclType;
        }
        /// <summary>
        /// The OCL type class for the OCL type class. This OCL type does not have a
        /// UML match.
        /// </summary>
        public IOclType TypeType
        {
            get
            {
                return TOclType.TypeType() as IOclType;
            }
        }

        internal TBoldOclNode SemanticAnalyzeExpression(string str, IClassifier context, bool ReRaise, ref TBoldOclEntry Entry, TBoldOclEnvironment Environment)
        {
            TBoldOclSemanticsVisitor SemanticVisitor;
            EBoldOCLAbort E;
            EBoldOCLError E0;
            TBoldOclNode Result;
            int EnvSize;
            // Looks up or creates the entry for str and does
            // a semantical traversal of its node unless the
            // entry can be reused as it is.
            try
            {
                // CreateMeta finds or creates the cached entry for str; a null entry means parsing
                // failed without raising, and null is returned.
                CreateMeta(str, ReRaise, ref Entry, context);
                if (Entry == null)
                {
                    Result = null;
                    Elrevia.Delphi.System.Unit.ExceptionContext = null;
                    return Result;
                }
                // if this expression has been analyzed before
                // and the current context class conforms to the last one,
                // or the TBoldOclNode is constant, simply return without tampering this entry
                if ((!Entry.firstSemanticPass && (context) != (null) && context.EcoClassifier.ConformsTo(Entry.Context)) || (Entry.Ocl != null && Entry.Ocl.IsConstant))
                {
                    Result = Entry.Ocl;
                    Elrevia.Delphi.System.Unit.ExceptionContext = null;
                    return Result;
                }
                // From here the entry is retyped for the new context, so the old self binding is
                // replaced rather than changed in place.
                Entry.Context = context;
                Entry.Model = this.typeSystem;
                // The environment size is recorded so the pop below can be checked to leave the
                // stack exactly as it was.
                EnvSize = Environment.Count;
                Entry.SelfVar.Free();
                Entry.SelfVar = new TBoldOclVariableBinding();
                Entry.SelfVar.VariableName = "self";
                // Without a context self is typed as the any type, so members are checked loosely.
                if (Entry.Context != null)
                    Entry.SelfVar.OCLType = new TOclType(Entry.Context);
                else
                    Entry.SelfVar.OCLType = TOclType.AnyType();
                Environment.pushBinding(Entry.SelfVar);
                SemanticVisitor = new TBoldOclSemanticsVisitor(this.symbolDictionary.help, this.symbolDictionary, Environment);
                try
                {
                    try
                    {
                        Entry.Ocl = SemanticVisitor.Traverse(Entry.Ocl);
                    }
                    catch (EBoldOCLAbort E1)
                    {
                        Elrevia.Delphi.System.Unit.ExceptionContext = E1;
                        E = E1;
                        E.OCL = Entry.OclString;
                        // Clearing the context after a failure makes sure the next call does not
                        // take the reuse path with a half analyzed node.
                        Entry.Context = null;
                        throw;
                    }
                    catch (EBoldOCLError E2)
                    {
                        Elrevia.Delphi.System.Unit.ExceptionContext = E2;
                        E0 = E2;
                        E0.OCL = Entry.OclString;
                        Entry.Context = null;
                        throw;
                    }
                    catch (Exception E3)
                    {
                        Elrevia.Delphi.System.Unit.ExceptionContext = E3;
                        Exception E4 = E3;
                        Entry.Context = null;
                        // Any other exception from traversal is wrapped as an abort with position
                        // -1, so callers only see OCL exception types.
                        throw new EBoldOCLAbort("%d: %s", new object[] {(sbyte) (-1), E4.Message}, default(EBoldOCLErrorKind));
                    }
                }
                finally
                {
                    SemanticVisitor.Free();
                    // Only the self binding is popped; if traversal left extra bindings on the
                    // stack the size check reports an internal error.
                    Environment.popBinding();
                    if (EnvSize != Environment.Count)
                        throw new EBoldOCLInternalError(Elrevia.Delphi.System.Unit.Format(typeof(global::Elrevia.Eco.Internal.BoldOclError.Unit), "Elrevia.Eco.Internal.BoldOclError:boeEnvSizeError"), new object[] {(byte) 0, EnvSize, Environment.Count}, default(EBoldOCLErrorLine));
                }
                // The flag is cleared only after a successful traversal, so a failed entry is
                // analyzed again next time.
                Entry.firstSemanticPass = false;
                Result = Entry.Ocl;
            }
            catch (EBoldOCLAbort E5)
            {
                Elrevia.Delphi.System.Unit.ExceptionContext = E5;
                E = E5;
                E.OCL = str;
                E.FixError();
                throw;
            }
            catch (EBoldOCLError E6)
            {
                Elrevia.Delphi.System.Unit.ExceptionContext = E6;
                E0 = E6;
                E0.OCL = str;
                E0.FixError();
                throw;
            }
            return Result;
        }
        internal AbstractCondition CreateConditionInternal([In] string OclText, IElement RootElement, TBoldOclEntry Entry, TBoldOclEnvironment Environment)
        {
            TBoldOLWNodeMaker LWNodeMaker;
            // A new condition is built on each call; no earlier structure is reused.
            TBoldOclCondition RetrieveCondition = new TBoldOclCondition();

            // this method creates a whole new data structure for retrieve
            // and discards any old one. We currently do not reuse any
            // old structure.
            LWNodeMaker = new TBoldOLWNodeMaker(Entry.Ocl, Environment, this.symbolDictionary.help);
            AbstractCondition Result = RetrieveCondition as AbstractCondition;
            try
            {
                Entry.Ocl.AcceptVisitor(LWNodeMaker);
                // The node maker records its failures instead of throwing, so the first failure is
                // turned into a runtime error with its position and reason.
                if (LWNodeMaker.Failed)
                    throw new EBoldOclRunTimeError("%d:%s", new object[] {LWNodeMaker.FailurePosition, LWNodeMaker.FailureReason}, default(EBoldOCLErrorPosition));

                // set ocl-expression
                RetrieveCondition.OclExpr = OclText;
                int BindingCount = LWNodeMaker.ExternalVarBindings.Count;
                for (int i = 0; i < BindingCount; i++)
                    RetrieveCondition.Env.Add(LWNodeMaker.ExternalVarBindings[i] as TBoldOLWVariableBinding);
                // The external bindings now belong to the condition's environment, so the maker's
                // list is cleared before the maker is freed.
                LWNodeMaker.ExternalVarBindings.Clear();
                RetrieveCondition.RootNode = LWNodeMaker.RootNode;
                // add to context
                RetrieveCondition.AddToContext(RootElement);
                // The result is taken to be a collection of a class; its element type gives the
                // class index the retrieval is sorted by.
                RetrieveCondition.TopSortedIndex = (Entry.Ocl.OCLType.ElementType().UMLType as IClass).EcoClass.InternalIndex;
            }
            finally
            {
                LWNodeMaker.Free();
            }
            return Result;
        }
        internal void EvaluateInPS([In] string OclText, IElement RootElement, TBoldOclEntry Entry, TBoldOclEnvironment Environment)
        {
            // createretrievecondition is not called on the result because we do not want to store the condition
            IObjectList list;
            IPersistenceService p;
            // Evaluation in the persistence layer needs an extent service that is also a
            // persistence service; otherwise a runtime error is raised.
            if (Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(this.symbolDictionary.help.ExtentService) is IPersistenceService)
                p = Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(this.symbolDictionary.help.ExtentService) as IPersistenceService;
            else
                throw new EBoldOclRunTimeError("%d:%s", new object[] {(byte) 0, Elrevia.Delphi.System.Unit.Format(typeof(global::Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sCannotPerformPSEvalWithoutSystem")}, default(EBoldOCLErrorPosition));
            list = p.GetAllWithCondition(CreateConditionInternal(OclText, RootElement, Entry, Environment));
            // The retrieved list becomes the node's owned result, just as in-memory evaluation
            // leaves its result on the node.
            Entry.Ocl.SetOwnedElement(list);
        }
        internal void VariablesToEnvironment(TBoldOclEnvironment Environment, [In] IExternalVariableList VariableList, bool ValueIsCurrentValue)
        {
            if (VariableList != null)
            {
                TBoldOclVariableBinding Binding;
                int VariableCount = VariableList.Count;
                for (int i = 0; i < VariableCount; i++)
                {
                    Binding = new TBoldOclVariableBinding();
                    IExternalVariable Variable = VariableList[i];
                    Binding.VariableName = Variable.Name;
                    // Current values are bound only when the caller is evaluating; type checking
                    // binds names and types alone.
                    if (ValueIsCurrentValue)
                        Binding.SetReferenceElement(Variable.Element);
                    IClassifier UMLType = Variable.StaticUmlType;
                    // Every external variable must have a static type, even when only its value is
                    // used, or an error naming the variable is raised.
                    if (UMLType == null)
                        throw new EBoldOCLError(Elrevia.Delphi.System.Unit.Format(typeof(global::Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sVariablelacksType"), new object[] { Variable.Name }, default(EBoldOCLErrorArgs));
                    else
                        Binding.OCLType = new TOclType(UMLType);
                    // Bindings are pushed in list order, so when a later variable has the same
                    // name it hides the earlier one on lookup.
                    Environment.pushBinding(Binding);
                }
            }
        }
        public TBoldOcl(IEcoTypeSystem Model,
            IVariableFactoryService VariableFactory,
            IExtentService ExtentService,
            IVersionService VersionService)
            : base()
            {
            this.typeSystem = Model;
            this.dictionary = new TBoldOClDictionary();
            // The symbol dictionary constructor may clear this flag by reference; if it does,
            // Evaluate and CreateRetrieveCondition always throw.
            this.fitForEvaluation = true;
            this.symbolDictionary = new TBoldSymbolDictionary(Model, VariableFactory, (object) this as IOclService, ExtentService, VersionService, ref this.fitForEvaluation);
            // The symbol table must be filled before the built-in variables are made, since they
            // use its boolean and integer types.
            TBoldOclSymbolFactoryManager.Instance().InitializeSymbolTable(this.symbolDictionary);
            IElement TrueObj = SymbolTable.help.CreateNewElement(this.symbolDictionary.help.BooleanType, TBoxedBoolean.Box(TBoxedBoolean.cn.bfa, true), true);
            DefineVariable("true", TrueObj, this.symbolDictionary.help.BooleanType.UMLType, true);
            IElement FalseObj = SymbolTable.help.CreateNewElement(this.symbolDictionary.help.BooleanType, TBoxedBoolean.Box(TBoxedBoolean.cn.bfa, false), true);
            DefineVariable("false", FalseObj, this.symbolDictionary.help.BooleanType.UMLType, true);
            // timeStampNow is bound to int.MaxValue as a fixed integer value, not a clock reading.
            IElement NowTimestampObj = SymbolTable.help.CreateNewElement(this.symbolDictionary.help.IntegerType, TBoxedInteger.Box(TBoxedInteger.cm.bez, int.MaxValue), true);
            DefineVariable("timeStampNow", NowTimestampObj, this.symbolDictionary.help.IntegerType.UMLType, true);
            // nil has no value and is typed as the null type, so it can be compared with any
            // reference.
            DefineVariable("nil", null, Model.PredefinedTypes.NullType, false);
        }

        /// <summary>
        /// Frees the cache of evaluated OCL expressions, the symbol table and the
        /// variable environment.
        /// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
                // FreeAndNil needs an object reference, so each field goes through a temporary and
                // is cast back; after this the fields are null.
                object tempObject = this.dictionary;
                Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref tempObject);
                this.dictionary = tempObject as TBoldOClDictionary;
                object tempObject0 = this.symbolDictionary;
                Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref tempObject0);
                this.symbolDictionary = tempObject0 as TBoldSymbolDictionary;
                object tempObject1 = this.globalEnvironment;
                Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref tempObject1);
                this.globalEnvironment = tempObject1 as TBoldOclEnvironment;
				Disposed_ = true;
			}
		}

        /// <summary>
        /// The symbol table used when evaluating ocl expressions.
        /// </summary>
		[System.ComponentModel.BrowsableAttribute(false)]
		public Elrevia.Eco.Internal.BoldOclClasses.TBoldSymbolDictionary SymbolTable
		{
			get
			{
				return this.symbolDictionary;
			}
		}
        /// <summary>
        /// <para>
        /// Defines an OCL variable that can be used when evaluating expressions. 
        /// Typically this will be used to define references to outer context.
        /// </para>
        /// You may supply both an UML model type and an ObjectRepresentation value. 
        /// If the provided VariableType is nil, the type of the VarValue supplied
        /// is used.
        /// <para>
        /// Note that nil defines a builtin variable used when one wishes to check 
        /// for nullreferences in a writable element.
        /// </para>
        /// </summary>
		public void DefineVariable([In] string VariableName, IElement VarValue, IClassifier VariableType, bool OwnValue)
		{
			// The global environment is created on first use, because the constructor defines the
			// built-in variables before anything else sets it.
			if (this.globalEnvironment == null)
				this.globalEnvironment = new Elrevia.Eco.Internal.BoldOclClasses.TBoldOclEnvironment(null);
			Elrevia.Eco.Internal.BoldOclClasses.TBoldOclVariableBinding Binding = this.globalEnvironment.Lookup(VariableName);
			// Defining a name again updates the existing binding instead of adding a second one.
			if (Binding == null)
			{
                Binding = new Elrevia.Eco.Internal.BoldOclClasses.TBoldOclVariableBinding();
                Binding.VariableName = VariableName;
				this.globalEnvironment.pushBinding(Binding);
			}
			// The explicit type wins; with neither type nor value the earlier type, or none, is
			// left as it was.
			if (VariableType != null)
				Binding.OCLType = new Elrevia.Eco.Internal.BoldOclClasses.TOclType(VariableType);
			else
				if (VarValue != null)
				Binding.OCLType = new Elrevia.Eco.Internal.BoldOclClasses.TOclType(VarValue.UmlType);
			if (VarValue == null)
				Binding.SetReferenceElement(null);
			else
				if (OwnValue)
				Binding.SetOwnedElement(VarValue);
			else
				Binding.SetReferenceElement(VarValue);
		}

		
        /// <summary>
        /// <para>
        /// Evaluates an OCL expression with RootElement as self.
        /// </para>
        /// </summary>
        /// <param name="Ocl">
        /// the expression to evaluate
        /// </param>
        /// <param name="RootElement">
        /// a referenced element, may be null in which case Context should be provided.
        /// </param>
        /// <param name="Context">
        /// The static type for the expression; if null it is taken from the root element
        /// </param>
        /// <param name="SubscriberBlock">
        /// the subscribers used during evaluation
        /// </param>
        /// <param name="EvaluateInPS">
        /// Indicates if the OCL evaluation should be evaluated in the persistencesystem or not.
        /// </param>
        /// <param name="VariableList">
        /// external variables used in the OCL expression.
        /// </param>
		public IElement Evaluate(string Ocl, IElement RootElement, IClassifier Context, SubscriberPair SubscriberBlock, [DefaultParameterValue(false)] bool EvaluateInPS, [In] [DefaultParameterValue(null)] IExternalVariableList VariableList)
		{
			if (!this.fitForEvaluation)
				throw new Elrevia.Eco.Internal.BoldOclError.EBoldOclRunTimeError(Elrevia.Delphi.System.Unit.Format(typeof(global::Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sEvaluatorUnfitForEvaluation"));
			Elrevia.Eco.Internal.BoldOclClasses.TBoldOclEnvironment Environment = null;
			IClassifier RootType;
			TBoldOclEntry Entry = default(TBoldOclEntry);
			Elrevia.Eco.Internal.BoldOclEvaluator.TBoldOclEvaluatorVisitor EvalVisitor;
			Unit.BoldOCLLog(Ocl);
			try
			{
				++Unit.logCounter;
				// The static type comes from Context first, then from the root element. For an
				// empty value container the declared type of its property is used, as it carries
				// no runtime type.
				if (Context != null)
					RootType = Context;
				else
					if (RootElement != null)
				{
					if (RootElement.ContentType == Elrevia.Eco.ObjectRepresentation.ContentType.Object && ((Elrevia.Eco.ObjectRepresentation.IObjectContainer)(RootElement as Elrevia.Eco.ObjectRepresentation.IObject)).Count == 0)
						RootType = (RootElement as Elrevia.Eco.ObjectRepresentation.IProperty).StructuralFeature.Type;
					else
						RootType = RootElement.UmlType;
				}
				else
					RootType = null;
				try
				{
					Environment = new Elrevia.Eco.Internal.BoldOclClasses.TBoldOclEnvironment(this.globalEnvironment);
					VariablesToEnvironment(Environment, VariableList, true);
					// With no external variables the analyzer may raise errors itself; otherwise
					// errors arrive through the catch blocks below.
					SemanticAnalyzeExpression(Ocl, RootType, ((VariableList) == (null)), ref Entry, Environment);
					// A constant expression is evaluated once and then served from its cached
					// node; anything else is evaluated again on every call.
					if (!Entry.Ocl.IsConstant || !Entry.EvaluatedOnce)
					{
						// Self is rebound on every evaluation, since the cached entry may have
						// been last used with another root.
						Entry.SelfVar.SetReferenceElement(RootElement);
						if (EvaluateInPS)
							this.EvaluateInPS(Ocl, RootElement, Entry, Environment);
						else
						{
							EvalVisitor = new Elrevia.Eco.Internal.BoldOclEvaluator.TBoldOclEvaluatorVisitor(SubscriberBlock, SymbolTable.help);
							try
							{
								Entry.Ocl.AcceptVisitor(EvalVisitor);
							}
							finally
							{
								EvalVisitor.Free();
							}
						}
						// The flag is set only after evaluation succeeds, so a failed constant is
						// evaluated again next time.
						Entry.EvaluatedOnce = true;
					}
					// The result is read from the node before the finally block clears referenced
					// values from cached entries.
					return Entry.Ocl.GetResult();
				}
				catch (Elrevia.Eco.Internal.BoldOclError.EBoldOCLAbort E)
				{
					Elrevia.Delphi.System.Unit.ExceptionContext = E;
					Elrevia.Eco.Internal.BoldOclError.EBoldOCLAbort E0 = E;
					E0.OCL = Ocl;
					E0.FixError();
					throw;
				}
				catch (Elrevia.Eco.Internal.BoldOclError.EBoldOCLError E1)
				{
					Elrevia.Delphi.System.Unit.ExceptionContext = E1;
					Elrevia.Eco.Internal.BoldOclError.EBoldOCLError E0 = E1;
					E0.OCL = Ocl;
					E0.FixError();
					throw;
				}
				catch (Exception E2)
				{
					Elrevia.Delphi.System.Unit.ExceptionContext = E2;
					Exception E0 = E2;
					throw;
				}
			}
			finally
			{
				Environment.Free();
				if (Entry != null)
				{
					if (Entry.OwnedByDictionary)
					{
						Entry.ClearReferencedValues();
						Entry.UsedByOtherEvaluation = false;
					}
					else
					{
						Entry.Free();
						Entry = null;
					}
				}
			}
		}
		
        public void Free()
        {
            Elrevia.Delphi.System.TObjectHelper.Free(this);
            return;
        }
        /// <summary>
        /// Returns the actual class type of the instance on which it is called.
        /// </summary>
        [return: Elrevia.Delphi.System.TAliasTypeAttribute(typeof(TClass))]
        public __na21253d601aa31a4612b438b ClassType()
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
        }
        /// <summary>
        /// Returns the name of the actual class type of the instance on which it is called.
        /// </summary>
        public static string ClassName(TBoldOcl.MetaClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        /// <summary>
        /// Returns True if the name of the class type equals <c>Name</c>.
        /// </summary>
        public static bool ClassNameIs(TBoldOcl.MetaClass Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        /// <summary>
        /// Returns the class pointer associated with the parent class of the actual class type of the instance on which it is called.
        /// </summary>
        [return: Elrevia.Delphi.System.TAliasTypeAttribute(typeof(TClass))]
        public static __na21253d601aa31a4612b438b ClassParent(TBoldOcl.MetaClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        /// <summary>
        /// Returns the metadata (RTTI) of the current class.
        /// </summary>
        /// <returns>A Type instance that describes the current class</returns>    
        public static System.Type ClassInfo(TBoldOcl.MetaClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        /// <summary>
        /// Returns True if the current class is the same as the class in the <c>AClass</c> 
        /// parameter or if the current class is a descendant of <c>AClass</c>. <c>InheritsFrom</c> returns False otherwise.
        /// </summary>
        /// <param name="AClass">A Tclass element that specifies a class type.</param>
        /// <returns></returns>
        public static bool InheritsFrom(TBoldOcl.MetaClass Self, __na21253d601aa31a4612b438b AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        /// <summary>
        /// Returns the reflection class (MemberInfo) being named by the string AName, or null if the method cannot be found.
        /// </summary>
        public static System.Reflection.MemberInfo MethodAddress(TBoldOcl.MetaClass Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        /// <summary>
        /// Returns the method name of the method being named by the reflection class (MemberInfo), or null if the method cannot be found.
        /// </summary>
        public static string MethodName(TBoldOcl.MetaClass Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }
        /// <summary>
        /// Returns the address of the specified class field.
        /// </summary>
        public Object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
        /// <summary>
        /// Processes a message sent to a program object, skipping the default message-handling code of the object's inherited methods.
        /// </summary>
        public void Dispatch(ref Object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
        static TBoldOcl()
        {
            // Running the unit's class constructor first makes sure its static state, such as the
            // evaluation counter used here, is set up before any instance is made.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
