/*
 * Splits a filter or expression text into tokens for the parser. Each NextToken call skips blanks,
 * classifies the text at the current 1-based position, stores the token's kind, its text and where
 * it began, and leaves the position just past it. All state lives in the parser's fields, so calls
 * must come one at a time and in order; lastToken keeps the previous kind for look-back. An
 * unclosed name or string, an unknown character, or IS without NULL is reported through the
 * database error routines.
 */
namespace Elrevia.Vcl.DBCommon
{
	using System;
	using Elrevia.Vcl.Db;
	using Elrevia.Vcl.DBConsts;

	public partial class TExprParser
	{
		internal TDataSet dataSet;

		/// <summary>
		/// Reads the token at the 1-based position into token and tokenText and moves past it.
		/// Words are symbols, except LIKE, IN, IS NULL and IS NOT NULL, which are operators. A
		/// name in [brackets] or "double quotes" is a field name. A 'quoted' text (quotes doubled
		/// inside) and a number are literals; useFloatLiterals tells which of the two it was.
		/// </summary>
		internal void NextToken()
		{
			string text = this.exprText ?? "";
			int length = text.Length;
			this.lastToken = this.token;
			this.tokenText = "";
			SkipBlank(text);
			this.tokenStart = this.position;
			// A null character also counts as the end, so text padded with '\0' stops there.
			if (this.position > length || text[this.position - 1] == '\0')
			{
				this.token = TExprToken.etEnd;
				return;
			}
			char ch = text[this.position - 1];
			if (char.IsLetter(ch) || ch == '_')
			{
				this.tokenText = ReadWord(text);
				this.token = TExprToken.etSymbol;
				if (SysUtils.Unit.CompareText(this.tokenText, "LIKE") == 0) this.token = TExprToken.etLIKE;
				else if (SysUtils.Unit.CompareText(this.tokenText, "IN") == 0) this.token = TExprToken.etIN;
				else if (SysUtils.Unit.CompareText(this.tokenText, "IS") == 0)
				{
					// After IS, the next one or two words are read at once, so IS NULL and IS NOT
					// NULL each become a single token while tokenText stays "IS".
					SkipBlank(text);
					string next = ReadWord(text);
					if (SysUtils.Unit.CompareText(next, "NOT") == 0)
					{
						SkipBlank(text);
						next = ReadWord(text);
						this.token = TExprToken.etISNOTNULL;
					}
					else this.token = TExprToken.etISNULL;
					if (SysUtils.Unit.CompareText(next, "NULL") != 0)
						Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SInvalidKeywordUse"), new object[] { next }, null);
				}
				return;
			}
			if (ch == '[' || ch == '"')
			{
				char close = ch == '[' ? ']' : '"';
				// Searches from the 0-based index just after the opening mark. For example, "[ID]"
				// at position 1 gives end 3, the name "ID" and a new position of 5, one past the
				// text.
				int end = text.IndexOf(close, this.position);
				if (end < 0)
					Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprNameError"), new object[] { text.Substring(this.position - 1) }, null);
				this.tokenText = text.Substring(this.position, end - this.position);
				this.position = end + 2;
				this.token = TExprToken.etName;
				return;
			}
			if (ch == '\'')
			{
				var literal = new System.Text.StringBuilder();
				int p = this.position + 1;
				while (true)
				{
					if (p > length)
						Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprStringError"), null);
					if (text[p - 1] == '\'')
					{
						// A doubled quote adds one quote and scanning goes on, so 'it''s' yields
						// it's.
						if (p < length && text[p] == '\'') { literal.Append('\''); p += 2; continue; }
						p++;
						break;
					}
					literal.Append(text[p - 1]);
					p++;
				}
				this.position = p;
				this.tokenText = literal.ToString();
				this.token = TExprToken.etLiteral;
				this.useFloatLiterals = false;
				return;
			}
			if (char.IsDigit(ch) || (ch.ToString() == this.decimalSeparator && this.position < length && char.IsDigit(text[this.position])))
			{
				int p = this.position;
				// Takes the whole run of digits, separators and exponent marks. A sign is kept
				// only right after E or e, so with '.' as separator 1.5E-3 is one literal, while
				// 1-3 stops at the minus.
				while (p <= length && (char.IsDigit(text[p - 1]) || text[p - 1].ToString() == this.decimalSeparator
					|| text[p - 1] == 'E' || text[p - 1] == 'e'
					|| ((text[p - 1] == '+' || text[p - 1] == '-') && (text[p - 2] == 'E' || text[p - 2] == 'e'))))
					p++;
				this.tokenText = text.Substring(this.position - 1, p - this.position);
				this.position = p;
				this.token = TExprToken.etLiteral;
				this.useFloatLiterals = true;
				return;
			}
			// Moving past the first character first lets next2 look at the character after it, for
			// the two-character operators <>, <= and >=.
			this.position++;
			char next2 = this.position <= length ? text[this.position - 1] : '\0';
			switch (ch)
			{
				case '(': this.token = TExprToken.etLParen; break;
				case ')': this.token = TExprToken.etRParen; break;
				case ',': this.token = TExprToken.etComma; break;
				case '=': this.token = TExprToken.etEQ; break;
				case '+': this.token = TExprToken.etADD; break;
				case '-': this.token = TExprToken.etSUB; break;
				case '*': this.token = TExprToken.etMUL; break;
				case '/': this.token = TExprToken.etDIV; break;
				case '<':
					if (next2 == '>') { this.token = TExprToken.etNE; this.position++; }
					else if (next2 == '=') { this.token = TExprToken.etLE; this.position++; }
					else this.token = TExprToken.etLT;
					break;
				case '>':
					if (next2 == '=') { this.token = TExprToken.etGE; this.position++; }
					else this.token = TExprToken.etGT;
					break;
				default:
					Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SExprInvalidChar"), new object[] { ch.ToString() }, null);
					break;
			}
			// The operator's text is cut from tokenStart, so <> gives two characters and ( gives
			// one.
			this.tokenText = text.Substring(this.tokenStart - 1, this.position - this.tokenStart);
		}

		/// <summary>The set SkipBlanks passes over: the characters 1 to 32 (controls and the space).</summary>
		static readonly byte[] blanks = { 0xFE, 0xFF, 0xFF, 0xFF, 0x01 };

		void SkipBlank(string text)
		{
			// The cursor carries the position and length to the shared SkipBlanks, which advances
			// it by reference; the new position is then written back.
			var cursor = new ScanCursor { P = this.position, Len = text.Length };
			SkipBlanks(this, ref cursor, blanks);
			this.position = cursor.P;
		}

		/// <summary>Letters, digits, '_' and '.', so a qualified name such as Orders.ID is one word.</summary>
		string ReadWord(string text)
		{
			// Stops at the first character outside the set and leaves position there; an empty
			// string comes back when nothing matches.
			int start = this.position;
			while (this.position <= text.Length && (char.IsLetterOrDigit(text[this.position - 1]) || text[this.position - 1] == '_' || text[this.position - 1] == '.'))
				this.position++;
			return text.Substring(start - 1, this.position - start);
		}
	}
}
