using System;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Compiler.Tokens
{
    /// <summary>
    /// This is the abstaract base class of all expression token classes.
    /// </summary>
    /// <exclude/>
    internal abstract class AbstractExpressionToken 
    {
        /// <summary>
        /// Owner goes through the parent expression, so a token built without one throws when Owner
        /// is read.
        /// </summary>
        private TempletExpression parent;
        private String sourceText;
        /// <summary>
        /// Constsructs a AbstractExpressionToken.
        /// </summary>
        /// <param name="objOwner">The TempletExpression this token belongs to.</param>
        /// <param name="sSource">The TempletExpression's source string</param>
        protected AbstractExpressionToken(TempletExpression objOwner, String sSource)
        {
            this.parent = objOwner;
            this.sourceText = sSource;
        }

        /// <summary>
        /// Subclasses supply behaviour through these hooks, and the public members only forward to
        /// them.
        /// </summary>
        protected abstract TempletVariableType DoGetValueType();
        protected abstract Object DoGetValue();
        protected abstract object[] DoGetValues();
        protected abstract void DoSetValue(object objValue);
        protected abstract bool DoCanSetValue(object objValue);
        protected abstract bool DoIsReadOnly();

        public TempletVariableType ValueType
        {
            get { return DoGetValueType(); }
        }

        public object Value
        {
            get { return this.DoGetValue(); }
            set { this.DoSetValue(value); }
        }

        public object[] Values
        {
            get { return this.DoGetValues(); }
        }

        public bool ReadOnly
        {
            get { return DoIsReadOnly(); }
        }

        public bool CanSetValue(object objValue)
        {
            return DoCanSetValue(objValue);
        }

        /// <summary>
        /// Gets the source string of this token.
        /// </summary>
        public String SourceText
        {
            get { return this.sourceText; }
        }

        /// <summary>
        /// The templet context this token belongs to.
        /// </summary>
        internal TempletContext Owner
        {
            get { return this.parent.Owner; }
        }

        internal TempletExpression Expression
        {
            get { return this.parent; }
        }
    }
}
