// The OCL front end's lexer: the parser core (Elrevia.Eco.Ocl.ParserCore) that the backend's actions are written
// against is not in the first commit, nor are its generated tables. This is the smallest lexer that gives the
// tokens of the OCL those actions build: names, numbers, strings, enumeration, date and time literals, operators.
using System;
using System.Collections.Generic;

namespace Elrevia.Eco.Ocl.ParserCore
{
	/// <summary>The kinds of token the lexer gives.</summary>
	public enum SSTokenKind { Eof, Name, Integer, Float, String, EnumLiteral, Date, DateTime, Time, Symbol, Keyword }

	/// <summary>A token: its kind, its text (a string's text without its quotes) and its offset in the expression.</summary>
	public class SSLexLexeme
	{
		internal char[] text;
		public SSTokenKind Token;
		public int Offset;

		public SSLexLexeme(SSTokenKind token, string text, int offset)
		{
			Token = token;
			this.text = text == null ? null : text.ToCharArray();
			Offset = offset;
		}

		public char[] lexeme() => text;

		public string Text => text == null ? "" : new string(text);
	}

	/// <summary>The rules of a lexer: which words are keywords and which symbols it knows, longest first.</summary>
	public abstract class SSLexTable
	{
		public abstract bool IsKeyword(string word);

		public abstract string[] Symbols { get; }
	}

	/// <summary>Cuts an expression into lexemes after the rules of its table; an unknown character is a syntax error at its offset.</summary>
	public class SSLex
	{
		readonly SSLexTable table;
		readonly string source;
		int pos;

		public SSLex(SSLexTable table, string source)
		{
			this.table = table;
			this.source = source ?? "";
		}

		public List<SSLexLexeme> Tokens()
		{
			var result = new List<SSLexLexeme>();
			SSLexLexeme lexeme;
			do
			{
				lexeme = Next();
				result.Add(lexeme);
			}
			while (lexeme.Token != SSTokenKind.Eof);
			return result;
		}

		SSLexLexeme Next()
		{
			while (pos < source.Length && char.IsWhiteSpace(source[pos])) pos++;
			int start = pos;
			if (pos >= source.Length) return new SSLexLexeme(SSTokenKind.Eof, "", pos);
			char c = source[pos];
			if (char.IsLetter(c) || c == '_')
			{
				while (pos < source.Length && (char.IsLetterOrDigit(source[pos]) || source[pos] == '_')) pos++;
				string word = source.Substring(start, pos - start);
				return new SSLexLexeme(table.IsKeyword(word) ? SSTokenKind.Keyword : SSTokenKind.Name, word, start);
			}
			if (char.IsDigit(c))
			{
				Digits();
				bool isFloat = false;
				if (pos < source.Length - 1 && source[pos] == '.' && char.IsDigit(source[pos + 1]))
				{
					pos++;
					Digits();
					isFloat = true;
				}
				if (pos < source.Length && (source[pos] == 'e' || source[pos] == 'E'))
				{
					int mark = pos++;
					if (pos < source.Length && (source[pos] == '+' || source[pos] == '-')) pos++;
					if (pos < source.Length && char.IsDigit(source[pos])) { Digits(); isFloat = true; }
					else pos = mark;
				}
				return new SSLexLexeme(isFloat ? SSTokenKind.Float : SSTokenKind.Integer, source.Substring(start, pos - start), start);
			}
			if (c == '\'')
			{
				pos++;
				while (pos < source.Length && source[pos] != '\'')
					pos += source[pos] == '\\' && pos + 1 < source.Length ? 2 : 1;
				if (pos >= source.Length) throw new SSSyntaxError(start);
				string text = source.Substring(start + 1, pos - start - 1);
				pos++;
				return new SSLexLexeme(SSTokenKind.String, text, start);
			}
			if (c == '#')
			{
				pos++;
				if (pos < source.Length && char.IsDigit(source[pos]))
				{
					// #yyyy-mm-dd, #yyyy-mm-ddThh:mm[:ss] or #hh:mm[:ss], kept whole with the '#', as the actions read fixed places.
					while (pos < source.Length && (char.IsDigit(source[pos]) || source[pos] == '-' || source[pos] == ':' || source[pos] == 'T'))
						pos++;
					string text = source.Substring(start, pos - start);
					SSTokenKind kind = text.IndexOf('-') < 0 ? SSTokenKind.Time : text.IndexOf(':') < 0 ? SSTokenKind.Date : SSTokenKind.DateTime;
					return new SSLexLexeme(kind, text, start);
				}
				while (pos < source.Length && (char.IsLetterOrDigit(source[pos]) || source[pos] == '_')) pos++;
				if (pos == start + 1) throw new SSSyntaxError(start);
				return new SSLexLexeme(SSTokenKind.EnumLiteral, source.Substring(start + 1, pos - start - 1), start);
			}
			foreach (string symbol in table.Symbols)
				if (string.CompareOrdinal(source, pos, symbol, 0, symbol.Length) == 0)
				{
					pos += symbol.Length;
					return new SSLexLexeme(SSTokenKind.Symbol, symbol, start);
				}
			throw new SSSyntaxError(start);
		}

		void Digits()
		{
			while (pos < source.Length && char.IsDigit(source[pos])) pos++;
		}
	}

	/// <summary>A syntax error at an offset of the expression.</summary>
	public class SSSyntaxError : Exception
	{
		public readonly int Offset;

		public SSSyntaxError(int offset) : base("syntax error") { Offset = offset; }
	}

	/// <summary>OCL's lexer rules: its keywords and its symbols.</summary>
	public class BoldOclLexTable : SSLexTable
	{
		static readonly HashSet<string> keywords = new HashSet<string>(StringComparer.Ordinal)
		{
			"and", "or", "xor", "implies", "not", "div", "mod", "if", "then", "else", "endif", "Set", "Bag", "Sequence", "Collection"
		};
		static readonly string[] symbols = { "->", "..", "::", "<>", "<=", ">=", "(", ")", "{", "}", "[", "]", ",", ".", ":", "|", "=", "<", ">", "+", "-", "*", "/", "@" };

		public override bool IsKeyword(string word) => keywords.Contains(word);

		public override string[] Symbols => symbols;
	}
}
