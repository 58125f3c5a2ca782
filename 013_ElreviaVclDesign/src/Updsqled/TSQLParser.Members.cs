namespace Elrevia.Vcl.Design.Updsqled
{
	/// <summary>
	/// The update SQL parser's tokenizer: a token is a name (quoted names keep their case), a prefix "alias." before
	/// a name, a number, a comma, "=", a parenthesis or anything else; the text still to read is source.
	/// </summary>
	public partial class TSQLParser
	{
		public void Free() { }

		/// <summary>Reads the next token from source; asked again once the text has ended, it throws, ending the scans that run past it.</summary>
		internal TSQLToken a()
		{
			if (token == TSQLToken.stEnd && source.Length == 0 && tokenSource != null)
				throw new System.InvalidOperationException("End of SQL");
			string s = (source ?? "").TrimStart();
			tokenSource = s;
			symbolQuoted = false;
			int length;
			if (s.Length == 0) { tokenString = ""; source = ""; return token = TSQLToken.stEnd; }
			char c = s[0];
			if (c == '"' || c == '[')
			{
				int end = s.IndexOf(c == '"' ? '"' : ']', 1);
				if (end < 0) end = s.Length;
				tokenString = s.Substring(1, end - 1);
				length = System.Math.Min(end + 1, s.Length);
				symbolQuoted = true;
				token = TSQLToken.stSymbol;
			}
			else if (char.IsLetter(c) || c == '_' || c == '$')
			{
				length = 1;
				while (length < s.Length && (char.IsLetterOrDigit(s[length]) || s[length] == '_' || s[length] == '$')) length++;
				tokenString = s.Substring(0, length);
				token = TSQLToken.stSymbol;
			}
			else if (char.IsDigit(c))
			{
				length = 1;
				while (length < s.Length && (char.IsDigit(s[length]) || s[length] == '.')) length++;
				tokenString = s.Substring(0, length);
				source = s.Substring(length);
				return token = TSQLToken.stNumber;
			}
			else
			{
				tokenString = c.ToString();
				source = s.Substring(1);
				return token = c == ',' ? TSQLToken.stComma : c == '=' ? TSQLToken.stEQ : c == '(' ? TSQLToken.stLParen : c == ')' ? TSQLToken.stRParen : TSQLToken.stOther;
			}
			// A name followed by a dot is the alias of the name after it.
			if (length < s.Length && s[length] == '.') { length++; token = TSQLToken.stAlias; }
			source = s.Substring(length);
			return token;
		}
	}
}
