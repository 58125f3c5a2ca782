/*
 * A literal string token: its value and single-element value array are its own source text, its
 * type is always string, and it refuses and ignores every assignment.
 */
using System;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Compiler.Tokens
{
    /// <summary>
    /// This class is a token generated from a string constant value.
    /// </summary>
    /// <exclude/>
    internal class ConstStringToken : AbstractExpressionToken
    {
        public ConstStringToken(TempletExpression objOwner, String sSource)
            : base(objOwner, sSource)
        {
        }

        protected override TempletVariableType DoGetValueType()
        {
            return TempletVariableType.TVT_String;
        }

        protected override object DoGetValue()
        {
            return this.SourceText;
        }

        /// <summary>
        /// Always one element, even when the source text is empty or null.
        /// </summary>
        protected override object[] DoGetValues()
        {
            object[] ret = new object[1];
            ret[0] = this.SourceText;
            return ret;
        }

        /// <summary>
        /// Never reached through TempletExpression's setter, since DoIsReadOnly returns true and
        /// DoCanSetValue false, so a write is refused first.
        /// </summary>
        protected override void DoSetValue(object objValue)
        {
            /*Do nothing*/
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
