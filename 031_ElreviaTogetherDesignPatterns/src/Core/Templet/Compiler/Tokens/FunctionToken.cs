/*
 * Resolves a named function call in a templet expression to model elements or strings drawn from
 * the owning TempletContext. The type and the values are both derived by matching functionName,
 * first against the fixed names and then against patterns through StringUtil.parseSample, which
 * returns null on a mismatch. The token is read-only, and DoGetValue takes the first entry of
 * DoGetValues.
 */
using System;
using System.Collections;

using Elrevia.Together.DesignPatterns.Core.Templet.Engine;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Compiler.Tokens
{
    /// <summary>
    /// This class is a token generated from a function call
    /// </summary>
    /// <exclude/>
    internal class FunctionToken : AbstractExpressionToken
    {
        private String functionName;

        public FunctionToken(TempletExpression objOwner, String sSource, String sFunctionName)
            : base(objOwner, sSource)
        {
            this.functionName = sFunctionName;
        }

        /// <summary>
        /// For example, "Get(Foo,Bar)" against "Get(0,1)" yields ["Foo","Bar"], which is not null,
        /// so the type is TVT_ModelElement; a name that matches no pattern stays TVT_Unknown.
        /// </summary>
        protected override TempletVariableType DoGetValueType()
        {
            TempletVariableType ret = TempletVariableType.TVT_Unknown;
            if ("Container".Equals(this.functionName)
                || "Container.Parent".Equals(this.functionName)
                || "Client".Equals(this.functionName)
                || "Supplier".Equals(this.functionName))
            {
                ret = TempletVariableType.TVT_ModelElement;
            }
            else if (StringUtil.parseSample("Container.Role(0)", functionName) != null)
            {
                ret = TempletVariableType.TVT_ModelElement;
            }
            else if (StringUtil.parseSample("Get(0,1)", functionName) != null)
            {
                ret = TempletVariableType.TVT_ModelElement;
            }
            else if (StringUtil.parseSample("Container.Parameter(0)", functionName) != null)
            {
                ret = TempletVariableType.TVT_String;
            }
            return ret;
        }

        /// <summary>
        /// Gives null when the function resolved to nothing, such as an unknown name or a missing
        /// element.
        /// </summary>
        protected override Object DoGetValue()
        {
            Object[] objs = DoGetValues();
            if (objs.Length == 0)
                return null;
            return objs[0];
        }

        protected override object[] DoGetValues()
        {
            if ("Container".Equals(this.functionName))
            {
                return new object[] {this.Owner.ApplyFor};
            }
            if ("Client".Equals(this.functionName))
                return new object[] { this.Owner.Client };
            if ("Supplier".Equals(this.functionName))
                return new object[] { this.Owner.Supplier };

            // If ApplyFor is not an Entity, control leaves this branch and reaches the final empty
            // array.
            if ("Container.Parent".Equals(this.functionName))
            {
                Entity entity = this.Owner.ApplyFor as Entity;
                if (entity != null)
                {
                    // getParent may give no Entity, and then no value is returned.
                    entity = entity.getParent() as Entity;
                    if (entity == null)
                        return new object[0];
                    String strMeta = entity.getUniqueName().getMetaclass();
                    // A parent that is a package or class diagram is skipped, and the diagram's
                    // own parent is returned instead.
                    if (strMeta.Equals("Package Diagram") || strMeta.Equals("Class Diagram"))
                    {
                        return new object[] { entity.getParent()};
                    }
                    return new object[] { entity };
                }
            }
            //Container.Role(role)
            else if (StringUtil.parseSample("Container.Role(0)", functionName) != null)
            {
                // For example, "Container.Role(Observer)" parses to "Observer", the text between
                // "(" and the closing ")".
                String strRole = StringUtil.parseSample("Container.Role(0)", functionName)[0] as String;
                Entity entity = this.Owner.ApplyFor as Entity;
                ArrayList ret = new ArrayList();
                if (entity != null)
                {
                    EntityEnumeration it = entity.children();
                    while (it.hasMoreElements())
                    {
                        Entity child = it.next();
                        // Only link children whose @supplierRole equals the role count; from each,
                        // every participant in the Supplier role is collected, so several elements
                        // may come back.
                        if (CompilerTables.IsLinkMetaclass(child.getUniqueName().getMetaclass()) &&
                            strRole.Equals(child.getPropertyValue("@supplierRole")))
                        {
                            ParticipantEnumeration participants = (child as Link).getParticipants();
                            while (participants.hasMoreElements())
                            {
                                Participant participant = participants.next();
                                if ("Supplier".Equals(participant.getRole()))
                                {
                                    ret.Add(participant.getElement());
                                }
                            }
                        }
                    }
                }
                Object[] result = new object[ret.Count];
                for (int i = 0; i < ret.Count; i++)
                    result[i] = ret[i];
                return result;
            }
            //Get(name, from)
            else if (StringUtil.parseSample("Get(0,1)", functionName) != null)
            {
                ArrayList list = StringUtil.parseSample("Get(0,1)", this.functionName);
                String name = list[0] as String;
                // Only the first argument is used as the element name; the second is parsed but
                // not read here.
                Entity baseEntity = this.Owner.getNamedElement(name);
                if (baseEntity != null)
                {
                    return new object[]{baseEntity};
                }
                return new Object[0];
            }
            //Container.Parameter(name)
            else  if(StringUtil.parseSample("Container.Parameter(0)",functionName)!=null)
            {
                String paramName = StringUtil.parseSample("Container.Parameter(0)", functionName)[0] as String;
                Entity ownerEntity = this.Owner.ApplyFor as Entity;
                ArrayList ret = new ArrayList();
                if (ownerEntity != null && paramName!=null)
                {
                    String name  = ownerEntity.getPropertyValue("PatternParameters");
                    if (name.Length > 0)
                    {
                        // Splitting on both ';' and '=' puts names at even indices and values at
                        // odd ones: "A=x;B=y" gives ["A","x","B","y"], so "B" yields "y".
                        String[] paramNameValue = name.Split(";"[0],"="[0]);
                        for (int i = 0; i < paramNameValue.Length; i+=2)
                        {
                            // The bound check skips a trailing name with no value, and a name that
                            // repeats adds each of its values.
                            if (paramName.Equals(paramNameValue[i]) && i + 1 < paramNameValue.Length)
                                ret.Add(paramNameValue[i + 1]);
                        }
                    }
                }
                Object[] result = new object[ret.Count];
                for (int i = 0; i < ret.Count; i++)
                    result[i] = ret[i];
                return result;
            }
            // Unknown function names land here, so DoGetValue returns null for them.
            return new object[0];
        }

        protected override void DoSetValue(object objValue)
        {
        }

        protected override bool DoCanSetValue(object objValue)
        {
            return false;
        }

        protected override bool DoIsReadOnly()
        {
            return true;
        }
    }
}
