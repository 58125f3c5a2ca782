using System;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Compiler
{
    /// <summary>
    /// Provides Templet's compiling service.
    /// </summary>
    internal class TempletCompiler
    {
        /// <summary>
        /// The context owns the templet, and its Templet must be a TempletImpl, otherwise impl is
        /// null and Compile throws.
        /// </summary>
        private TempletContext context;
        private TempletImpl impl;
        /// <summary>
        /// Constructs a templet compiler with a given templet context
        /// </summary>
        /// <param name="objContext">The templet context which publishs the templet</param>
        public TempletCompiler(TempletContext objContext)
        {
            this.context = objContext;
            this.impl = objContext.Templet as TempletImpl;
        }

        /// <summary>
        /// Try to compile all expressions in the templet. Actually this method will call all tokens to 
        /// check the value type.
        /// </summary>
        /// <returns>true if success, false if failed.</returns>
        public bool Compile()
        {
            bool bFlag = true;
            // Statements compile in order, and the first failure stops the loop, so later
            // statements are not checked and report no errors.
            for(int i=0; i<impl.StatementCount; i++)
            {
                TempletStatement stmt = impl.getStatement(i) as TempletStatement;
                if (this.doCompile(stmt) == false)
                {
                    bFlag = false;
                    break;
                }
            }
            return bFlag;
        }

        private bool doCompile(TempletStatement stmt)
        {
            bool bFlag = true;
            StatementCompiler compiler = new StatementCompiler(stmt);
            bFlag = compiler.Compile();
            return bFlag;
        }

        /// <summary>
        /// Reports a error message
        /// </summary>
        /// <param name="sMessage">A plain message</param>
        /// <param name="sSubMessage">A key which can be retrived from the resource</param>
        /// <param name="sSource">The code source</param>
        internal void ReportErrorMessage(String sMessage, String sSubMessage, String sSource)
        {
            // Every compiler message is reported under the Compiler error type, whatever its
            // source.
            this.context.appendError(Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletErrorType.Compiler,
                sMessage, sSubMessage, sSource);
        }
        
    }
}
