using System;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Compiler
{
    /// <summary>
    /// This class is the implimentation of the TempletOperation interface.It encapsulates the
    /// concept of the operation.
    /// </summary>
    /// <exclude/>
    internal class TempletOperation : ITempletOperation
    {
        private TempletOperationType operationType;
        private String operationName;
        private TempletExpression expression;
        /// <summary>
        /// Owner resolves through this statement property, so it must not be null once Owner is
        /// used.
        /// </summary>
        private TempletStatementProperty statement;
        /// <summary>
        /// Constructs an operation.
        /// </summary>
        /// <param name="enType">The operation type</param>
        /// <param name="sName">Operation keyword</param>
        /// <param name="objOwner">The statement property which this operation lives in</param>
        public TempletOperation(TempletOperationType enType, String sName, TempletStatementProperty objOwner)
        {
            this.operationType = enType;
            this.operationName = sName;
            this.statement = objOwner;
            this.expression = null;
        }
        /// <summary>
        /// The type of the operation
        /// </summary>
        public TempletOperationType Type
        {
            get { return this.operationType; }
        }
        /// <summary>
        /// The name of the operation 
        /// </summary>
        public String Name
        {
            get { return this.operationName; }
        }
        /// <summary>
        /// Gets the value of the expression.
        /// </summary>
        public ITempletExpression Value
        {
            get { return this.expression; }
        }

        /// <summary>
        /// The templet context this operation belongs to.
        /// </summary>
        internal TempletContext Owner
        {
            get { return this.statement.Context; }
        }
        /// <summary>
        /// The statement this operation belongs to.
        /// </summary>
        internal TempletStatementProperty Parent
        {
            get { return this.statement; }
        }
        /// <summary>
        /// Sets a templet expression value
        /// </summary>
        /// <param name="expr">A templet expression</param>
        internal void setExpression(TempletExpression expr)
        {
            this.expression = expr;
            expr.setParent(this);
        }
    }
}
