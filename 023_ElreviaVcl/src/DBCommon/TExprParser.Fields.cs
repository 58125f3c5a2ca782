/*
 * Holds the state one parse shares across its methods: the expression text with a 1-based scan
 * position and token start, the current and previous token, the options and field name, the node
 * builder, and the encoded result with its size.
 */
using System;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.DBConsts;
using Elrevia.Vcl.SysUtils;

namespace Elrevia.Vcl.DBCommon
{
	
	public partial class TExprParser
	{
		internal string decimalSeparator;
		
		internal TFilterExpr filterExpr;
		
		internal byte[] fieldMap;
		
		internal string exprText;
		
		internal int position;
		
		internal int tokenStart;
		
		internal string tokenText;
		
		internal string trueText;
		
		internal string falseText;
		
		internal TExprToken token;
		
		internal TExprToken lastToken;
		
		internal byte[] filterData;
		
		internal bool useFloatLiterals;
		
		internal int dataSize;
		
		internal TParserOptions parserOptions;
		
		internal string fieldName;
		
		internal TBits depFields;
		
		protected internal bool Disposed_;
		
		/// <summary>
		/// Moves cursor.P forward while it stays within cursor.Len and the call on blanks with the
		/// current character code and 32 returns true. P counts from 1, so the character read is
		/// exprText[P - 1].
		/// </summary>
		private static void SkipBlanks([System.Runtime.InteropServices.In] TExprParser parser, [System.Runtime.InteropServices.In] ref ScanCursor cursor, byte[] blanks)
		{
			while (cursor.P <= cursor.Len && Elrevia.Delphi.System.Unit.__n46ad78fe9814556cf167f535(blanks, Convert.ToInt32((parser.exprText[cursor.P - 1])), 32)) cursor.P = cursor.P + 1;
		}
	}
}
