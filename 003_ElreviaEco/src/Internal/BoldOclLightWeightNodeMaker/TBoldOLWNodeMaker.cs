/*
 * Converts a parsed OCL expression tree into a parallel tree of lightweight nodes by acting as a
 * visitor. Each Visit method stores its result in fRootNode, and each parent reads RootNode right
 * after visiting a child to attach that child. Constructs that cannot be converted call
 * SetFailure, which records a position and message but does not stop the walk. Every accepted
 * variable binding is added at the same index to VarBindings and OLWVarBindings, so
 * OLWBindingForVarBinding can map an original binding to its lightweight counterpart. References
 * to bindings not registered that way are visited on demand and kept in ExternalVarBindings, which
 * Dispose frees.
 */
namespace Elrevia.Eco.Internal.BoldOclLightWeightNodeMaker {
public class TBoldOLWNodeMaker : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclVisitor, System.IDisposable {
    /// <summary>
    /// Set only by SetFailure and never cleared, so Failed stays true even if later visits succeed.
    /// </summary>
    internal bool fFailed;
    /// <summary>
    /// Overwritten by every SetFailure call, so this position and FailureReason_ describe the last
    /// failure met in traversal order.
    /// </summary>
    internal int FailurePosition_;
    internal string FailureReason_;
    /// <summary>
    /// Result of the most recent Visit call; composite visits must assign it after visiting all
    /// their children, since each child visit overwrites it.
    /// </summary>
    internal Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWNode fRootNode;
    /// <summary>
    /// Index-parallel with fVarBindings: entry i is the lightweight node built for original binding
    /// i.
    /// </summary>
    internal System.Collections.ArrayList fOLWVarBindings;
    internal System.Collections.ArrayList fVarBindings;
    /// <summary>
    /// Lightweight bindings created for references whose binding had not been visited first;
    /// Dispose frees each entry.
    /// </summary>
    internal System.Collections.ArrayList fExternalVarBindings;
    internal Elrevia.Eco.Internal.BoldOclClasses.TBoldOclNode fOclRootNode;
    internal Elrevia.Eco.Internal.BoldOclClasses.TBoldOclEnvironment Env;
    internal Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp fHelp;
    protected internal bool Disposed_;
	protected internal System.Collections.ArrayList OLWVarBindings {
        get { return fOLWVarBindings; }
    }
	protected internal System.Collections.ArrayList VarBindings {
        get { return fVarBindings; }
    }
    /// <summary>
    /// Traversal continues after this call, so several failures can be recorded and only the last
    /// message and position are kept.
    /// </summary>
    protected internal void SetFailure(int Position, [System.Runtime.InteropServices.In] string Message) {
        fFailed = true;
        FailureReason_ = Message;
        FailurePosition_ = Position;
        fOclRootNode = null;
    }
    /// <summary>
    /// Only stores its arguments and checks the root's type; a root typed as a single object or a
    /// primitive fails at position 0 with that type's name in the message.
    /// </summary>
    public TBoldOLWNodeMaker(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclNode OclRootNode, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclEnvironment Env, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) {
        fOLWVarBindings = new System.Collections.ArrayList();
        fVarBindings = new System.Collections.ArrayList();
        this.fOclRootNode = OclRootNode;
        fExternalVarBindings = new System.Collections.ArrayList();
        this.Env = Env;
        this.fHelp = Help;
        if (!OclRootNode.OCLType.IsObjectListType()) {
            string format = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sResultMustBeObjectList");
            object[] args = new object[1];
            args[0] = OclRootNode.OCLType.Name();
            SetFailure(0, Elrevia.Vcl.SysUtils.Unit.Format(format,args));
        }
    }
    /// <summary>
    /// The Disposed_ guard makes a second call do nothing.
    /// </summary>
    public virtual void Dispose() {
        if (!Disposed_) {
            int limit, i;
            // The list goes through an object local because a ref argument must match the
            // parameter type exactly; the result is cast back into the field.
            object varBindings = fVarBindings;
            Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref varBindings);
            fVarBindings = varBindings as System.Collections.ArrayList;
            object olwVarBindings = fOLWVarBindings;
            Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref olwVarBindings);
            fOLWVarBindings = olwVarBindings as System.Collections.ArrayList;
            // Each external binding is freed before the list that holds it; the guard skips the
            // loop when the list is empty.
            limit = fExternalVarBindings.Count - 1;
            i = 0;
            if (limit >= i)
            {
                limit++;
                do {
                    Elrevia.Delphi.System.TObjectHelper.Free(fExternalVarBindings[i]);
                    i++;
                } while( i != limit);
            }
            object externalVarBindings = fExternalVarBindings;
            Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref externalVarBindings);
            fExternalVarBindings = externalVarBindings as System.Collections.ArrayList;
            Disposed_ = true;
        }
    }
    /// <summary>
    /// Leaves RootNode as it was.
    /// </summary>
    public  override void VisitTBoldOclNode(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclNode N) {
    }
    public  override void VisitTBoldOclListCoercion(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclLIstCoercion N) {
        // The child is converted first so that the coercion node can wrap the child's result taken
        // from RootNode.
        N.Child.AcceptVisitor(this);
        fRootNode = new Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWListCoercion(N.Position,RootNode);
    }
    public  override void VisitTBoldOclCollectionLiteral(Elrevia.Eco.Internal.BoldOclClasses.TBoldOClCollectionLiteral N) {
        // Fails without building a node, so RootNode keeps the previous visit's result.
        SetFailure(N.Position,Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sCollectionLiteralsNotSupported"));
    }
    public  override void VisitTBoldOclOperation(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclOperation N) {
        // Only the exact operation type is handled here; for a derived type nothing is built and
        // RootNode is left unchanged.
        if (N.GetType() == typeof(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclOperation)) {
            int limit, i;
            Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWOperation oWOperation = new Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWOperation(N.Position,N.OperationName);
            limit = N.Args.Count() - 1;
            i = 0;
            if (limit >= i)
            {
                limit++;
                do {
                    // Each argument is visited and its result read at once, before the next
                    // argument overwrites RootNode, which keeps the argument order.
                    N.Args[i].AcceptVisitor(this);
                    oWOperation.Args.Add(RootNode);
                    i++;
                } while( i != limit);
            }
            fRootNode = oWOperation;
            // Equality operators get extra checks; these assume exactly two arguments exist at
            // indexes 0 and 1.
            if (object.Equals(N.OperationName,"=") || object.Equals(N.OperationName,"<>")) {
                string enumName;
                Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWEnumLiteral oWEnumLiteral = null;
                enumName = "";
                Elrevia.Eco.Internal.BoldOclClasses.TOclType type_ = null;
                // Only the case with exactly one enum-literal side is resolved; with two literals
                // oWEnumLiteral stays null and no name lookup happens.
                if (N.Args[0] is Elrevia.Eco.Internal.BoldOclClasses.TBoldOclEnumLiteral && !(N.Args[1] is Elrevia.Eco.Internal.BoldOclClasses.TBoldOclEnumLiteral)) {
                    enumName = ((Elrevia.Eco.Internal.BoldOclClasses.TBoldOclEnumLiteral)(N.Args[0])).name;
                    type_ = N.Args[1].OCLType;
                    // The cast holds because visiting an enum literal always sets RootNode to a
                    // TBoldOLWEnumLiteral, and the arguments were added in order.
                    oWEnumLiteral = (Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWEnumLiteral)(oWOperation.Args[0]);
                }
                if (N.Args[1] is Elrevia.Eco.Internal.BoldOclClasses.TBoldOclEnumLiteral && !(N.Args[0] is Elrevia.Eco.Internal.BoldOclClasses.TBoldOclEnumLiteral)) {
                    enumName = ((Elrevia.Eco.Internal.BoldOclClasses.TBoldOclEnumLiteral)(N.Args[1])).name;
                    type_ = N.Args[0].OCLType;
                    oWEnumLiteral = (Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWEnumLiteral)(oWOperation.Args[1]);
                }
                // Comparing two booleans is recorded as a failure, but the method goes on to the
                // enum check.
                if (N.Args[0].OCLType.ConformsTo(fHelp.BooleanType) && N.Args[1].OCLType.ConformsTo(fHelp.BooleanType)) {
                    SetFailure(N.Position,Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sBooleanOperatorRequired"));
                }
                if (oWEnumLiteral != null) {
                    // Comparing a boolean with an enum literal fails, and the return skips the
                    // name lookup.
                    if (type_.ConformsTo(fHelp.BooleanType)) {
                        SetFailure(N.Position,Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sCannotCompareBooleanToLiteral"));
                        return;
                    }
                    bool found;
                    // Assumes the non-literal side has an enumeration as its UML type; any other
                    // type makes this cast throw.
                    Elrevia.Eco.UmlRt.IEnumerationLiteralCollection literals = ((Elrevia.Eco.UmlRt.IEnumerationType)(type_.UMLType)).Literals;
                    found = false;
                    limit = literals.Count - 1;
                    i = 0;
                    if (limit >= i)
                    {
                        limit++;
                        do {
                            Elrevia.Delphi.System.AnsiString literalName;
                            literalName.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499(((Elrevia.Eco.UmlRt.IModelElement)literals[i]).Name);
                            Elrevia.Delphi.System.AnsiString searchName;
                            searchName.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499(enumName);
                            // The first literal matching enumName under AnsiSameText supplies the
                            // integer; for example, with literals Red=0 and Green=1 and a search
                            // name that matches Green, Intvalue becomes 1 and the loop stops.
                            if (Elrevia.Eco.Internal.BoldUtils.Unit.AnsiSameText(literalName,searchName)) {
                                oWEnumLiteral.Intvalue = literals[i].EcoEnumerationLiteral.IntegerValue;
                                found = true;
                                break;
                            }
                            i++;
                        } while( i != limit);
                    }
                    // No matching literal leaves Intvalue unset and records a failure naming the
                    // literal and the type.
                    if (!found) {
                        int position = N.Position;
                        string format = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sEnumNameNotValid");
                        object[] args = new object[2];
                        args[0] = enumName;
                        args[1] = type_.Name();
                        SetFailure(position,Elrevia.Vcl.SysUtils.Unit.Format(format,args));
                    }
                }
            }
        }
    }
    public  override void VisitTBoldOclIteration(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclIteration N) {
        // The loop variable is visited first so that it is registered before the arguments;
        // references to it inside the arguments then resolve through OLWBindingForVarBinding
        // instead of becoming external bindings.
        N.LoopVar.AcceptVisitor(this);
        int limit, i;
        // The cast holds because both paths of VisitTBoldOclVariableBinding set RootNode to a
        // TBoldOLWVariableBinding.
        Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWIteration oWIteration = new Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWIteration(N.Position,N.OperationName,(Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWVariableBinding)(RootNode));
        limit = N.Args.Count() - 1;
        i = 0;
        if (limit >= i)
        {
            limit++;
            do {
                N.Args[i].AcceptVisitor(this);
                oWIteration.Args.Add(RootNode);
                i++;
            } while( i != limit);
        }
        fRootNode = oWIteration;
    }
    public  override void VisitTBoldOclMember(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclMember N) {
        // The owning expression is converted first, and its result in RootNode becomes the member
        // node's source.
        base.VisitTBoldOclMember(N);
        N.MemberOf.AcceptVisitor(this);
        int limit, i;
        Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWMember oWMember;
        bool isBoolean = N.OCLType.ConformsTo(fHelp.BooleanType);
        oWMember = new Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWMember(N.Position,N.MemberName,N.MemberMeta,RootNode,isBoolean);
        // Fails when neither the feature itself nor, through MainRolePersistent, its main role is
        // persistent; the member node is still built and returned.
        if (!N.MemberMeta.EcoStructuralFeature.Persistent && !Elrevia.Eco.Internal.BoldOclPMTricks.Unit.MainRolePersistent(N.MemberMeta)) {
            int position = N.Position;
            string format = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sPersistentMembersRequired");
            object[] args = new object[1];
            args[0] = ((Elrevia.Eco.UmlRt.IModelElement)N.MemberMeta).Name;
            SetFailure(position,Elrevia.Vcl.SysUtils.Unit.Format(format,args));
        }
        // Qualifiers are optional; when present, each is converted in order and appended after the
        // source has been captured.
        if (N.Qualifier != null) {
            limit = N.Qualifier.Count() - 1;
            i = 0;
            if (limit >= i)
            {
                limit++;
                do {
                    N.Qualifier[i].AcceptVisitor(this);
                    oWMember.Qualifier.Add(RootNode);
                    i++;
                } while( i != limit);
            }
        }
        // Assigned last because the qualifier visits overwrite RootNode.
        fRootNode = oWMember;
    }
    public  override void VisitTBoldOclMethod(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclMethod N) {
        // Fails without building a node, so RootNode keeps the previous result.
        SetFailure(N.Position,Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sMethodsNotSuported"));
    }
    public  override void VisitTBoldOclLiteral(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclLiteral N) {
    }
    public  override void VisitTBoldOclStrLiteral(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclStrLiteral N) {
        base.VisitTBoldOclStrLiteral(N);
        fRootNode = new Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWStrLiteral(N.Position,N.StrValue);
    }
    public  override void VisitTBoldOclNumericLiteral(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclNumericLiteral N) {
        // Only the exact numeric literal type becomes a float node; derived types leave RootNode
        // unchanged here.
        if (N.GetType() == typeof(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclNumericLiteral)) {
            fRootNode = new Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWFloatLiteral(N.Position,N.FloatValue);
        }
    }
    /// <summary>
    /// Carries only the name; the enclosing = or &lt;&gt; visit fills in Intvalue.
    /// </summary>
    public  override void VisitTBoldOclEnumLiteral(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclEnumLiteral N) {
        fRootNode = new Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWEnumLiteral(N.Position,N.name);
    }
    public  override void VisitTBoldOclDateLiteral(Elrevia.Eco.Internal.BoldOclClasses.TBoldOCLDateLiteral N) {
        fRootNode = new Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWDateLiteral(N.Position,N.DateValue);
    }
    public  override void VisitTBoldOclTimeLiteral(Elrevia.Eco.Internal.BoldOclClasses.TBoldOCLTimeLiteral N) {
        fRootNode = new Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWTimeLiteral(N.Position,N.TimeValue);
    }
    public  override void VisitTBoldOclIntLiteral(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclIntLiteral N) {
        fRootNode = new Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWIntLiteral(N.Position,N.IntValue);
    }
    public  override void VisitTBoldOclVariableBinding(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclVariableBinding N) {
        // Accepted when a value is bound or the static type is a single object; for example, an
        // unbound Integer variable takes the failure path.
        if ((N.Element != null || N.OCLType.IsObjectType())) {
            Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWVariableBinding var;
            // Class index: for an object type, its class's InternalIndex; for an object list, its
            // element class's index; for other types it stays -1.
            int mClassIndex = -1;
            if (N.OCLType.IsObjectType()) {
                mClassIndex = ((Elrevia.Eco.UmlRt.IClass)(N.OCLType.UMLType)).EcoClass.InternalIndex;
            }
            else if (N.OCLType.IsObjectListType()) {
                mClassIndex = ((Elrevia.Eco.UmlRt.IClass)(N.OCLType.ElementType().UMLType)).EcoClass.InternalIndex;
            }
            var = new Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWVariableBinding(N.Position,N.VariableName,mClassIndex);
            if (N.OCLType.IsObjectType()) {
                Elrevia.Eco.Internal.BoldId.TBoldObjectId id;
                // An object whose id is storable passes the id string as the external value; a
                // missing element, a non-object element or a non-storable id passes "-1" instead.
                if (N.Element != null && N.Element.ContentType == Elrevia.Eco.ObjectRepresentation.ContentType.Object) id = Elrevia.Eco.Internal.BoldOclPMTricks.Unit.GetIdForObject((Elrevia.Eco.ObjectRepresentation.IObject)(N.Element)); else id = null;
                if (((id != null  &&  id.IsStorable))) var.ExternalVarvalue = Elrevia.Eco.Internal.BoldPortTemp.TBoxedString.Box(Elrevia.Eco.Internal.BoldPortTemp.TBoxedString.ck.bex,id.AsString);
                else var.ExternalVarvalue = Elrevia.Eco.Internal.BoldPortTemp.TBoxedString.Box(Elrevia.Eco.Internal.BoldPortTemp.TBoxedString.ck.bex,"-1");
            }
            else {
                // Element is non-null here, because a type that is not a single object only gets
                // past the outer test with an element; content types other than Primitive leave
                // the external value unset.
                if (N.Element.ContentType == Elrevia.Eco.ObjectRepresentation.ContentType.Primitive) var.ExternalVarvalue = N.Element.AsObject;
            }
            // Both lists are appended together so the same index links the original binding to its
            // lightweight node.
            VarBindings.Add(N);
            OLWVarBindings.Add(var);
            fRootNode = var;
        }
        else {
            // A placeholder with class index -1 is returned but not registered, so
            // OLWBindingForVarBinding will not find it later.
            fRootNode = new Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWVariableBinding(N.Position,N.VariableName,-1);
            int position = N.Position;
            string format = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sIllegalTypeForLoopVar");
            object[] args = new object[1];
            args[0] = N.OCLType.Name();
            SetFailure(position,Elrevia.Vcl.SysUtils.Unit.Format(format,args));
        }
    }
    public  override void VisitTBoldOclVariableReference(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclVariableReference N) {
        // A binding already visited, such as an iteration's loop variable, is reused; otherwise
        // the binding is converted now and recorded as external.
        Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWVariableBinding olwBinding = OLWBindingForVarBinding(N.VariableBinding);
        if ((olwBinding == null)) {
            N.VariableBinding.AcceptVisitor(this);
            olwBinding = (Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWVariableBinding)(RootNode);
            // An accepted binding is registered during its visit, so further references to it
            // reuse this node and it is added here once; a rejected binding is added again for
            // each reference.
            ExternalVarBindings.Add(olwBinding);
        }
        fRootNode = new Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWVariableReference(N.Position,olwBinding);
    }
    public  override void VisitTBoldOclTypeNode(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclTypeNode N) {
        // Only class classifiers are converted, carrying the class's InternalIndex; other
        // classifier kinds fail with the type name.
        if (N.ClassifierValue.ClassifierType == Elrevia.Eco.UmlRt.ClassifierType.Class) fRootNode = new Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWTypeNode(N.Position,N.typeName,((Elrevia.Eco.UmlRt.IClass)(N.ClassifierValue)).EcoClass.InternalIndex); else {
            int position = N.Position;
            string format = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sTypeNotSupportedOnOLW");
            object[] args = new object[1];
            args[0] = N.typeName;
            SetFailure(position,Elrevia.Vcl.SysUtils.Unit.Format(format,args));
        }
    }
    public Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWVariableBinding OLWBindingForVarBinding(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclVariableBinding VarBinding) {
        int index;
        // Relies on the index pairing kept by VisitTBoldOclVariableBinding; returns null for a
        // binding that has not been visited.
        index = fVarBindings.IndexOf(VarBinding);
        if (index != (-1)) return fOLWVarBindings[index] as Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWVariableBinding; else return null;
    }
    [System.ComponentModel.BrowsableAttribute(false)]
    public Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWNode RootNode {
        get { return fRootNode; }
    }
    [System.ComponentModel.BrowsableAttribute(false)]
    public bool Failed {
        get { return fFailed; }
    }
    [System.ComponentModel.BrowsableAttribute(false)]
    public string FailureReason {
        get { return FailureReason_; }
    }
    [System.ComponentModel.BrowsableAttribute(false)]
    public int FailurePosition {
        get { return FailurePosition_; }
    }
    [System.ComponentModel.BrowsableAttribute(false)]
    public System.Collections.ArrayList ExternalVarBindings {
        get { return fExternalVarBindings; }
    }
    /// <summary>
    /// Forces the static initializer of Unit to run before this type is used.
    /// </summary>
    static TBoldOLWNodeMaker() {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
}

}
