using System;
using System.Collections;
using System.Resources;


namespace Elrevia.Together.DesignPatterns.Core.Templet.Compiler
{
	/// <summary>
	/// The main compiler that checks and modifies operation value
	/// </summary>
	internal class ExpressionCompiler
	{
		private TempletExpression m_expression;
		private ArrayList m_tokenStrings = new ArrayList();
		/// <summary>
		/// Key is the full macro text including its first and last characters; value is the text
		/// between them.
		/// </summary>
		private Hashtable m_divisionResult = new Hashtable();

		/// <summary>
		/// Initializes a new instance of the ExpressionCompiler class
		/// </summary>
		/// <param name="objExpression">Operation right side value</param>
		public ExpressionCompiler(TempletExpression objExpression)
		{
			m_expression = objExpression;
		}
        
		/// <summary>
		/// Starts compiling
		/// </summary>
		/// <returns>True if the compiling has finished successfully, false otherwise</returns>
		public bool Compile()
		{
			bool compileResult = false;
			bool bAllTokensCompiled = true;

			// Must run first: the count of found macros decides which branch handles the
			// expression.
			DivideTokenStrings();

			// if the expression contains user defined macros
			if (m_divisionResult.Count > 0)
			{
				// analyzes if user defined macros are well formed
				m_expression.IsMacroLine = true;

				// for each user defined macro builds its token
				IDictionaryEnumerator myEnumerator = m_divisionResult.GetEnumerator();
				while (myEnumerator.MoveNext())
				{
					string key = (string)myEnumerator.Key;
					string value = (string)myEnumerator.Value;
					// Stops at the first token that fails; earlier tokens have already been added
					// to the expression.
					if(!BuildToken(value, key))
					{
						bAllTokensCompiled = false;
						break;
					}
				}
			}
			else
			{
				// If expression has no user defined macros it is considered to be a oridnary string.
				// We don't need to carry out analysis if user defined macros are well formed.
				BuildConstToken();

				// for each ordinary string builds its const token
				for (int i = 0; i < m_tokenStrings.Count; i++)
				{
					string str = m_tokenStrings[i] as string;
					if (!BuildToken(str, (string)null))
					{
						bAllTokensCompiled = false; 
						break;
					}
				}
			}

			if (bAllTokensCompiled)
				compileResult = true;

			return compileResult;
		}

		/// <summary>
		/// Adds the whole source text as a single token string
		/// </summary>
		private void BuildConstToken()
		{
			m_tokenStrings.Add(m_expression.SourceText);
		}

		/// <summary>
		/// Defines user provided macro names. Fills hashtable entries. Key field of hashtable entries
		/// contains full macro name including parenthesis signs; value field contains macro body 
		/// without parenthesis signs.
		/// </summary>
		private void DivideTokenStrings()
		{
			ArrayList Parameter = StringUtil.getAllUserDefinedMacros(m_expression.SourceText);
			if (Parameter.Count == 0)
				return;

			for (int i = 0; i < Parameter.Count; i++)
			{
				string key = (string)Parameter[i];
				// Strips one character from each end, for example "(abc)" gives "abc"; a key
				// shorter than two characters makes Substring throw.
				string value = key.Substring(1, key.Length - 2);
				// Hashtable.Add throws on a repeated key, so the same macro text appearing twice
				// in the source fails here.
				m_divisionResult.Add(key, value);
			}
		}

		/// <summary>
		/// Creates a token and adds it to TempExpression object. Translates operation sample
		/// into model element value or finds templet variable or function.
		/// </summary>
		/// <param name="tokenValue">Operation right side sample</param>
		/// <param name="userDefinedMacro">User provided macro</param>
		/// <returns>True if the token has been added, false if the error has occured.</returns>
		private bool BuildToken(string tokenValue, string userDefinedMacro)
		{
			bool result = false;

			char first;
			// An empty token gets a space as its first character so it falls through to a constant
			// string token.
			if (tokenValue.Length > 0)
				first = tokenValue[0];
			else
				first = ' ';

			InternalAPI.Templet.ITempletVariable vTempletVariable;
			Compiler.Tokens.AbstractExpressionToken expToken = null;

			// if operation parameter if a model element sample find out what particular element is meant and build a token
			if ('@'.Equals(first))
			{
				vTempletVariable = FindVariable(tokenValue);
				if (vTempletVariable != null)
				{
					expToken = new Compiler.Tokens.VariableToken(m_expression, tokenValue, vTempletVariable);
				}
				else
					m_expression.Owner.Compiler.ReportErrorMessage(DPResources.GetString("$error_variable_not_found", tokenValue), "", tokenValue);
			}
				// for operations we check if the statement is ok
			else if ('#'.Equals(first))
			{
				string functionName = null;
				// On failure CheckFunctionRightValue has already reported the error, so nothing
				// more is reported here.
				if (CheckFunctionRightValue(tokenValue, ref functionName))
				{
					expToken = new Compiler.Tokens.FunctionToken(m_expression, tokenValue, functionName);
				}
			}
			else
			{
				// if any other string builds a const string token
				expToken = new Compiler.Tokens.ConstStringToken(m_expression, tokenValue);
			}

			// if the token has been built we try to add it to a TempletExpression
			if (expToken != null)
			{
				// if a token is ordinary or const string one we add it to the end of existing ones
				if (userDefinedMacro == null)
					m_expression.AddToken(expToken);
				// if a token is a user defined one we add it to the entry by users key
				else
					m_expression.AddToken(expToken, userDefinedMacro);
			
				result = true;
			}

			return result;
		}

		/// <summary>
		/// Finds out what templet operation is meant by templet operation seample provided.
		/// </summary>
		/// <param name="sVariableName">Templet operation sample</param>
		/// <returns>Templet operation found; null if not found</returns>
		private InternalAPI.Templet.ITempletVariable FindVariable(string sVariableName)
		{
			InternalAPI.Templet.ITempletVariable result = null;

			// It can not be less than two characters due to '@' character presence.
			if(sVariableName.Length < 2)
				m_expression.Owner.Compiler.ReportErrorMessage(DPResources.GetString("$error_variable_invalid_name", sVariableName), "", sVariableName);
			else
			{
				// Cut out '@' symbol.
				string sAdjustedVariableName = sVariableName.Remove(0, 1);

				// Tries to resolve the statement.
				result = ((InternalAPI.Templet.IInputParameters)m_expression.Owner.Templet).getInputParameter(sAdjustedVariableName);

				// We can allso find templet variable by its output name.
				if (result == null)
					result = m_expression.Owner.Templet.getOutputParameter(sAdjustedVariableName);

				if (result == null)
						result = m_expression.Owner.Templet.getVariable(sAdjustedVariableName);
			}
 
			return result;
		}

		/// <summary>
		/// Checks if the function usage was corrected.
		/// </summary>
		/// <param name="sRightValue">Operation right side sample</param>
		/// <param name="functionName">Function name to be filled up</param>
		/// <returns>True if usage was correct, false otherwise</returns>
		private bool CheckFunctionRightValue(string sRightValue, ref string functionName)
		{
			bool objFunctionCorrect = false;

			// A lone "#" has no function name and is reported as invalid.
			if(sRightValue.Length < 2)
				m_expression.Owner.Compiler.ReportErrorMessage(DPResources.GetString("$error_function_invalid_name", sRightValue), "", sRightValue);
			else
			{
				// Cuts '#' symbol.
				functionName = sRightValue.Remove(0, 1);

				// checks if operation is in the function table.
				if("Container".Equals(functionName) || 
					"Container.Parent".Equals(functionName) || 
					"Client".Equals(functionName) || 
					"Supplier".Equals(functionName) || 
					StringUtil.parseSample("Container.Role(0)", functionName) != null  ||		
					StringUtil.parseSample("Get(0,1)", functionName) != null  ||		
					StringUtil.parseSample("Container.Parameter(0)", functionName) != null)   
				{
					objFunctionCorrect = true;
				}
				else
					m_expression.Owner.Compiler.ReportErrorMessage(DPResources.GetString("$error_function_not_found", sRightValue), "", sRightValue);
			}

			return objFunctionCorrect;
		}
	}
}
