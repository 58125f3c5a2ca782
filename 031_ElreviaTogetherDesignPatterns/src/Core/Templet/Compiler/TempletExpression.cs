using System;
using System.Collections;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler.Tokens;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Compiler
{
	/// <summary>
	/// This class impliment the functionalit of ITempletExpression
	/// </summary>
    /// <exclude/>
	internal class TempletExpression : ITempletExpression
	{
        private TempletOperation operation;
        private String sourceText;
        private ArrayList tokens = new ArrayList();
		/// <summary>
		/// A macro line takes its value from the source text with each macro key replaced by its
		/// token's value, not from concatenated tokens.
		/// </summary>
		private bool isMacroLine=false;
		/// <summary>
		/// Maps each macro key to its token. Adding the same key twice throws.
		/// </summary>
		private Hashtable macroTable = new Hashtable();

        /// <summary>
        /// Constructs an expression.
        /// </summary>
        /// <param name="objOwner">The operation which this expression belongs to </param>
        /// <param name="sSourceText">The source text of this operation, e.g., "name.print" </param>
        public TempletExpression(TempletOperation objOwner, String sSourceText)
        {
            this.operation = objOwner;
            this.sourceText = sSourceText;
        }

        //IExpression Methods
        public TempletVariableType ValueType
        {
            get 
            {
				TempletVariableType ret=TempletVariableType.TVT_Unknown;
				// A macro line always yields text, whatever its tokens' types are.
				if(this.isMacroLine)
					ret=TempletVariableType.TVT_String;
				else
				{
					if(this.Token!=null)
						ret = this.Token.ValueType;
				}
				return ret;
            }
        }

        public object Value
        {
			get
			{
				object ret=null;
				if(this.isMacroLine)
				{
					String strRet = this.sourceText;
					// Hashtable key order is not fixed, so overlapping macro keys may be replaced
					// in any order.
					foreach(String macroLetter in this.macroTable.Keys)
					{
						AbstractExpressionToken token = this.macroTable[macroLetter] as AbstractExpressionToken;
						String strValue = null;
						// Entity values contribute their "$name" property, and other non-string
						// values become null and fail.
						if(token.Value is Elrevia.Together.OpenAPI3.Model.Elements.Entity)
							strValue = (token.Value as Elrevia.Together.OpenAPI3.Model.Elements.Entity).getPropertyValue("$name");
						else
							strValue = token.Value as String;
						// The first token with no string value reports an error and makes the
						// whole line null.
						if (strValue == null)
						{
							this.Owner.appendError(TempletErrorType.Executor, DPResources.GetString("$error_null_concat"),token.SourceText, this.SourceText);
							strRet=null;
							break;
						}
						strRet=StringUtil.replaceMacro(strRet,macroLetter, strValue);
					}
					ret=strRet;
				}
				else
				{
                    // Several tokens are joined as strings. Any token whose value is not a string
                    // makes the result null and reports an error.
                    if (TokenCount > 1)
                    {
                        String concat = "";
                        for (int i=0; i<TokenCount; i++)
                        {
                            AbstractExpressionToken token = this[i];
                            String strValue = token.Value as String;
                            if (strValue == null)
                            {
                                this.Owner.appendError(TempletErrorType.Executor, DPResources.GetString("$error_null_concat"),token.SourceText, this.SourceText);
                                concat = null;
                                break;
                            }
                            concat += strValue;
                        }
                        ret =  concat;
                    }
                    else if (TokenCount == 1)
                    {
                        ret = this.Token.Value;
                    }
				}
				return ret;
            }
            set
            {
                // Only a single-token, non-macro expression with a writable token can be assigned,
                // and anything else reports an error instead of throwing.
                if (this.CanSetValue(value))
                    this.Token.Value = value;
                else
                    this.Owner.appendError(TempletErrorType.Executor, DPResources.GetString("$error_bad_set_value"), "" + value, this.SourceText);
            }
        }

        public object[] Values
        {
            get
            {
                if (TokenCount == 1 && !this.isMacroLine)
                {
                    return this.Token.Values;
                }
                // For several tokens or a macro line, the single combined value is wrapped in a
                // one-element array, which may hold null.
                object[] ret = new object[1];
                ret[0] = this.Value;
                return ret;
            }
        }

        public bool CanSetValue(object objValue)
        {
            bool ret = false;
            // TokenCount != 0 is checked first, so Token is non-null when ReadOnly is read.
            if (!this.isMacroLine && this.TokenCount != 0 && this.TokenCount <= 1
                && !this.Token.ReadOnly)
            {
                ret = this.Token.CanSetValue(objValue);
            }
            return ret;
        }

        //Internal Methods
        internal TempletContext Owner
        {
            get { return this.operation.Owner; }
        }

        internal TempletOperation Parent
        {
            get { return this.operation; }
        }

        /// <summary>
        /// Called by TempletOperation.setExpression to keep the back reference in step with the
        /// owning operation.
        /// </summary>
        internal void setParent(TempletOperation value)
        {
            this.operation = value;
        }

        /// <summary>
        /// The string representation of this expression
        /// </summary>
        public String SourceText
        {
            get { return this.sourceText; }
        }

        /// <summary>
        /// The count of the tokens.
        /// </summary>
        public int TokenCount
        {
            get { return this.tokens.Count; }
        }

        /// <summary>
        /// Gets a token by its index
        /// </summary>
        /// <param name="nIndex">The index of the token</param>
        /// <returns>A token which is a AbstractExpressionToken object</returns>
        public AbstractExpressionToken this[int nIndex]
        {
            get { return this.tokens[nIndex] as AbstractExpressionToken; }
        }

        /// <summary>
        /// Appends a token to the expression
        /// </summary>
        /// <param name="objToken">A token to be added</param>
        internal void AddToken(AbstractExpressionToken objToken)
        {
            this.tokens.Add(objToken);
        }

		/// <summary>
		/// The token joins both the ordered list and the macro table, so it also counts toward
		/// TokenCount.
		/// </summary>
		internal void AddToken(AbstractExpressionToken objToken,String macroTableFlag)
		{
			this.tokens.Add(objToken);
			this.macroTable.Add(macroTableFlag,objToken);
		}

		/// <summary>
		/// The last token, which decides whether a value is a constant string.
		/// </summary>
		internal AbstractExpressionToken LastToken
		{
			get { return this.TokenCount > 0 ? this[this.TokenCount - 1] : null; }
		}

		/// <summary>
		/// Whether the tokens resolve to one value type.
		/// </summary>
		internal bool IsValueResolved()
		{
			return this.TokenCount > 0 && this.Compile();
		}

		internal bool IsMacroLine
		{
			set{this.isMacroLine=value;}
			get{return this.isMacroLine;}
		}


        /// <summary>
        /// Indicates the first token, this is used for get/set value
        /// </summary>
		internal AbstractExpressionToken Token
        {
            get 
            {
                AbstractExpressionToken ret = null;
                if (this.tokens.Count > 0)
                    ret = this.tokens[0] as AbstractExpressionToken;
                return ret;
            }
        }

        /// <summary>
        /// Compile the expression to validate the value type inside.It checkes the operator like "a.b.c: 
        /// the output type of a must be the same as the input types of b..., if they don't match, an error
        /// will be reported.
        /// </summary>
        /// <returns>true if all token types match, false if otherwise.</returns>
        internal bool Compile()
        {
            bool bFlag = true;
            // Every token must share the first token's value type. Macro lines skip this check
            // because their value is always text.
            if (this.TokenCount > 1 && !this.isMacroLine)
            {
                TempletVariableType baseType = this.Token.ValueType;
                for (int i=1; i<this.TokenCount; i++)
                {
                    if (this[i].ValueType != baseType)
                    {
                        // Only the first mismatching token is reported.
                        this.Owner.Compiler.ReportErrorMessage(DPResources.GetString("$error_bad_type_chain",this.SourceText), "", this[i].SourceText);
                        bFlag = false;
                        break;
                    }
                }
            }
            return bFlag;
        }
    }
}
