using System;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Compiler.Tokens
{
    /// <summary>
    /// Represends a expression token which is a variable.
    /// </summary>
    /// <exclude/>
    internal class VariableToken : AbstractExpressionToken
    {
        private ITempletVariable variable;
        /// <summary>
        /// Constructs the VariableToken object.
        /// </summary>
        /// <param name="objOwner">The expression this token belongs to</param>
        /// <param name="sSource">The source string of the variable which can be a variable name of a constant string</param>
        /// <param name="objVariable">The real variable object</param>
        public VariableToken(TempletExpression objOwner, String sSource, ITempletVariable objVariable)
            : base(objOwner, sSource)
        {
            this.variable = objVariable;
        }

        /// <summary>
        /// Gets the value type
        /// </summary>
        /// <returns>The type of the variable</returns>
        protected override TempletVariableType DoGetValueType()
        {
            return this.variable.Type;
        }

        /// <summary>
        /// Gets the value, if the variable is an array, the first one will be returned.
        /// </summary>
        /// <returns>The value</returns>
        protected override Object DoGetValue()
        {
            // Array variables expose their first element as the single value, or null if the array
            // is empty.
            if (this.variable.Value is Object[])
            {
                Object[] values = this.variable.Value as Object[];
                if (values.Length > 0)
                    return values[0];
                return null;
            }
            return this.variable.Value;
        }

        /// <summary>
        /// Gets the value. A variable will be wraped into the array.
        /// </summary>
        /// <returns>The values as an array</returns>
        protected override object[] DoGetValues()
        {
            if (this.variable.Value is Object[])
            {
                // The variable's own array is returned, not a copy.
                return this.variable.Value as Object[];
            }
            
            // A null scalar yields an empty array, not an array holding null.
            if (this.variable.Value != null)
                return new Object[] { this.variable.Value };
            return new Object[0];
            
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="objValue">value</param>
        protected override void DoSetValue(object objValue)
        {
            // Type mismatches are reported as executor errors rather than thrown.
            if (this.CanSetValue(objValue))
                this.variable.Value = objValue;
            else
                Expression.Owner.appendError(TempletErrorType.Executor, DPResources.GetString("$error_bad_assign_type"),
                    "", this.SourceText);
        }

        /// <summary>
        /// Checks whether the value can be assigned to the variable.
        /// </summary>
        /// <param name="objValue">value</param>
        /// <returns>true if the type match, false if otherwise.</returns>
        protected override bool DoCanSetValue(object objValue)
        {
            bool ret = false;
            // Only string and model element types accept assignment. Any other type refuses every
            // value.
            switch (variable.Type)
            {
                case TempletVariableType.TVT_String:
                    ret = objValue is String; break;
                case TempletVariableType.TVT_ModelElement:
                    ret = objValue is Element || objValue is Element[]; break;
            }
            return ret;
        }

        /// <summary>
        /// Indicates whether this token is read only.
        /// </summary>
        /// <returns>false</returns>
        protected override bool DoIsReadOnly()
        {
            return false;
        }

    }
}
