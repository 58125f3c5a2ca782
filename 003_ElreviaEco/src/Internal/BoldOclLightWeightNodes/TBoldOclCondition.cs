/*
 * Holds an OCL condition as a lightweight node tree, together with the object ids it applies to
 * and an environment node list. The constructor creates the Context and Env lists, while RootNode
 * and OclExpr stay null until set through their properties. AddToContext turns a single object or
 * a whole collection into object ids and appends them to Context, and throws for any other kind of
 * element. Dispose frees the three owned members once.
 */
namespace Elrevia.Eco.Internal.BoldOclLightWeightNodes
{
    using Elrevia.Eco.Internal.BoldCondition;
    using Elrevia.Eco.Internal.BoldId;
    using Elrevia.Eco.Internal.BoldOclError;
    using Elrevia.Eco.ObjectRepresentation;
    using Elrevia.Eco.UmlRt;
    using System;
    using System.ComponentModel;

    public class TBoldOclCondition : TBoldConditionWithClass, IDisposable
    {
        internal TBoldOLWNode FRootNode;
        internal TBoldObjectIdList FContext;
        internal TBoldOLWNodeList FEnv;
        internal string FOclExpr;
        /// <summary>
        /// Set by Dispose so that a second call frees nothing.
        /// </summary>
        protected internal bool Disposed_;

        static TBoldOclCondition()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclLightWeightNodes.Unit).TypeHandle);
        }

        public TBoldOclCondition()
        {
            // Context and Env exist from construction on, so AddToContext and callers of Env can
            // use them without checking for null until Dispose.
            this.FContext = new TBoldObjectIdList();
            this.FEnv = new TBoldOLWNodeList();
        }

        public virtual void Dispose()
        {
            if (!this.Disposed_)
            {
                // FreeAndNil takes its argument by ref as object. Each field is therefore copied
                // to an object local, freed, and the nulled local is cast back into the field.
                object context = this.FContext;
                Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref context);
                this.FContext = (TBoldObjectIdList) context;
                object env = this.FEnv;
                Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref env);
                this.FEnv = (TBoldOLWNodeList) env;
                object rootNode = this.FRootNode;
                Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref rootNode);
                this.FRootNode = (TBoldOLWNode) rootNode;
                this.Disposed_ = true;
            }
        }

        public override string get_StreamName() => 
            "OCLCondition";

        /// <summary>
        /// A null element is ignored and adds nothing.
        /// </summary>
        public void AddToContext(IElement Element)
        {
            if (Element != null)
            {
                if (Element.ContentType == ContentType.Object)
                {
                    TBoldObjectId value = Elrevia.Eco.Internal.BoldOclPMTricks.Unit.GetIdForObject(Element as IObject);
                    // An object for which no id is found adds nothing to Context.
                    if (value != null)
                    {
                        this.Context.Add(value);
                    }
                }
                else if (Element.ContentType == ContentType.Collection)
                {
                    IElementCollection elements = Element as IElementCollection;
                    // The full range is requested before reading. For example, a 3-item collection
                    // asks for 0..2, then adds the id of each item in order. Here each id is added
                    // as returned, with no null filter.
                    elements.EnsureRange(0, elements.Count - 1);
                    int last = elements.Count - 1;
                    for (int i = 0; i <= last; i++)
                    {
                        this.Context.Add(Elrevia.Eco.Internal.BoldOclPMTricks.Unit.GetIdForObject(elements[i] as IObject));
                    }
                }
                else if (Element != null)
                {
                    // Any other content type raises EBoldOCLError of kind
                    // NotAllowedForSQLEvaluation, with the element's UML type name as the message
                    // argument.
                    string @string = Elrevia.Delphi.System.Unit.GetString(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit), "Elrevia.Eco.Internal.BoldOclConst:sNotAllowedForSQLEvaluation");
                    object[] args = new object[] { ((IModelElement) Element.UmlType).Name };
                    throw new EBoldOCLError(@string, args, EBoldOCLError.Kind.NotAllowedForSQLEvaluation);
                }
            }
        }

        [Browsable(false)]
        public TBoldOLWNode RootNode
        {
            get => 
                this.FRootNode;
            set => 
                this.FRootNode = value;
        }

        [Browsable(false)]
        public TBoldObjectIdList Context =>
            this.FContext;

        [Browsable(false)]
        public TBoldOLWNodeList Env =>
            this.FEnv;

        [Browsable(false)]
        public string OclExpr
        {
            get => 
                this.FOclExpr;
            set => 
                this.FOclExpr = value;
        }
    }
}
