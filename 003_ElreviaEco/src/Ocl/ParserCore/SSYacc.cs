// The OCL front end's parser: the parser core (Elrevia.Eco.Ocl.ParserCore) that the backend's actions are written
// against is not in the first commit, nor are its generated tables. This is the smallest parser, by recursive
// descent, that recognises the OCL those actions build and calls them: navigation, operations with and without
// arguments, iterators with declarators, collection literals and ranges, literals of each kind, if, time
// expressions and qualifiers. The stack elements carry what each action hands to the next.
using System.Collections.Generic;
using Elrevia.Vcl.Classes;

namespace Elrevia.Eco.Ocl.ParserCore
{
	/// <summary>
	/// Primary picks one of these from the keyword that comes just before '{' and hands it to
	/// MakeCollectionKind.
	/// </summary>
	public enum CollectionKind { ckSet, ckBag, ckSequence, ckCollection }

	/// <summary>An element of the parser's stack: the lexeme of a token, or what an action made.</summary>
	public class SSYaccStackElement
	{
		/// <summary>
		/// Set only on elements made from a token by Token; the parser's empty placeholders for a
		/// missing time or qualifier leave it null.
		/// </summary>
		internal SSLexLexeme fLexeme;

		public SSLexLexeme lexeme() => fLexeme;
	}

	/// <summary>What the OCL actions keep on the stack: an offset, a name, a list of elements, a node, a range, a declarator's type.</summary>
	public class BoldOclStackElement : SSYaccStackElement
	{
		public int Offset;
		public string Name;
		public object List;
		public object Node;
		public object Start;
		public object Stop;
		public object DeclaratorTypeList;
		public bool SimpleTypeSpecifierIsEnum;

		public BoldOclStackElement(int Offs) { Offset = Offs; }

		/// <summary>
		/// MemberwiseClone is shallow, so the copy shares the List, Node, Start, Stop and
		/// DeclaratorTypeList objects with the original.
		/// </summary>
		public BoldOclStackElement Clone() => (BoldOclStackElement)MemberwiseClone();
	}

	/// <summary>The actions the parser calls as it recognises each construct.</summary>
	public interface IBoldOclParserCoreBackend
	{
		/// <summary>
		/// The parser builds each list from its last item back: for "a, b, c" it calls MakeList(c),
		/// then PushList(b, …) and PushList(a, …).
		/// </summary>
		BoldOclStackElement MakeList(BoldOclStackElement First, int Offs);
		BoldOclStackElement PushList(BoldOclStackElement First, BoldOclStackElement List, int Offs);
		BoldOclStackElement MakeEmptyList();
		BoldOclStackElement Make1Operation(string OpName, BoldOclStackElement arg1, int Offs);
		BoldOclStackElement Make2Operation(string OpName, BoldOclStackElement arg1, BoldOclStackElement arg2, int Offs);
		BoldOclStackElement Make3Operation(string OpName, BoldOclStackElement arg1, BoldOclStackElement arg2, BoldOclStackElement arg3, int Offs);
		BoldOclStackElement MakeUnaryMinus(string OpName, BoldOclStackElement arg1, int Offs);
		BoldOclStackElement MakeCollectionKind(CollectionKind Kind, int Offs);
		/// <summary>
		/// Gets the name element made from the word after '@'. In "x@pre", that word is pre.
		/// </summary>
		BoldOclStackElement MakeTimeExpression(BoldOclStackElement Kind, int Offs);
		BoldOclStackElement MakeName(BoldOclStackElement Name, int Offs);
		BoldOclStackElement MakeDeclarator(BoldOclStackElement VarName, BoldOclStackElement VarType, int Offs);
		BoldOclStackElement MakeRange(BoldOclStackElement Start, BoldOclStackElement Stop, int Offs);
		BoldOclStackElement MakeLiteralCollection(BoldOclStackElement CollectionType, BoldOclStackElement ExprListOrRange, int Offs);
		BoldOclStackElement MakeSimpleEnumType(BoldOclStackElement Enumeration, int Offs);
		BoldOclStackElement MakeSimplePath(BoldOclStackElement Path, int Offs);
		BoldOclStackElement MakeLiteralName(BoldOclStackElement Name, int Offs);
		BoldOclStackElement MakeLiteralString(BoldOclStackElement Str, int Offs);
		BoldOclStackElement MakeLiteralInt(BoldOclStackElement Int, int Offs);
		BoldOclStackElement MakeLiteralDate(BoldOclStackElement Date, int Offs);
		BoldOclStackElement MakeLiteralDateTime(BoldOclStackElement DateTime, int Offs);
		BoldOclStackElement MakeLiteralTime(BoldOclStackElement Time, int Offs);
		BoldOclStackElement MakeLiteralFloat(BoldOclStackElement Float, int Offs);
		BoldOclStackElement MakeFeatureCall(BoldOclStackElement DeclaratorName, BoldOclStackElement DeclaratorType, BoldOclStackElement ParamList, int Offs);
		/// <summary>
		/// Context is null for a name that starts an expression. Time and Qual are empty
		/// placeholders, not null, when absent.
		/// </summary>
		BoldOclStackElement MakeMember(BoldOclStackElement Context, BoldOclStackElement Name, BoldOclStackElement Time, BoldOclStackElement Qual, int Offs);
		BoldOclStackElement MakeMethod(BoldOclStackElement Context, BoldOclStackElement Name, BoldOclStackElement Time, BoldOclStackElement Qual, BoldOclStackElement Params, int Offs);
		/// <summary>
		/// Used for each call after '-&gt;'. Params is null when no parentheses follow, as in
		/// "-&gt;size".
		/// </summary>
		BoldOclStackElement MakeOperation(BoldOclStackElement Context, BoldOclStackElement Name, BoldOclStackElement Time, BoldOclStackElement Qual, BoldOclStackElement Params, int Offs);
	}

	/// <summary>The rules of a parser: the binary operators by level, loosest first.</summary>
	public abstract class SSYaccTable
	{
		/// <summary>
		/// Index 0 binds loosest. Binary recurses one level per index and reaches Unary past the
		/// last.
		/// </summary>
		public abstract string[][] OperatorLevels { get; }
	}

	/// <summary>OCL's binary operators: logical, relational, additive, multiplicative, each level left to right.</summary>
	public class BoldOclYaccTable : SSYaccTable
	{
		/// <summary>
		/// All four logical operators share one level and group left to right, so "a or b and c"
		/// becomes (a or b) and c.
		/// </summary>
		static readonly string[][] levels =
		{
			new[] { "and", "or", "xor", "implies" },
			new[] { "=", "<>", "<", ">", "<=", ">=" },
			new[] { "+", "-" },
			new[] { "*", "/", "div", "mod" }
		};

		public override string[][] OperatorLevels => levels;
	}

	/// <summary>Parses one expression, calling the backend's action for each construct; the result's Node is the expression's root.</summary>
	public class SSYacc
	{
		readonly SSYaccTable table;
		readonly IBoldOclParserCoreBackend backend;
		readonly SSLex lexer;
		List<SSLexLexeme> tokens;
		int index;

		/// <summary>
		/// Only the lexer is built here. The text is not read until Parse.
		/// </summary>
		public SSYacc(SSLexTable lexTable, SSYaccTable yaccTable, IBoldOclParserCoreBackend backend, string text)
		{
			table = yaccTable;
			this.backend = backend;
			lexer = new SSLex(lexTable, text);
		}

		public BoldOclStackElement Parse()
		{
			// The whole text is lexed before any action runs, so a lexical error throws
			// SSSyntaxError before the backend is called.
			tokens = lexer.Tokens();
			BoldOclStackElement result = Expression();
			// Text left over is an error at its offset. In "a b", a parses and b is not Eof.
			if (Current.Token != SSTokenKind.Eof) throw new SSSyntaxError(Current.Offset);
			return result;
		}

		SSLexLexeme Current => tokens[index];

		/// <summary>
		/// Clamps to the last token, which is always Eof, so looking past the end yields Eof rather
		/// than going out of range.
		/// </summary>
		SSLexLexeme Peek(int ahead) => tokens[System.Math.Min(index + ahead, tokens.Count - 1)];

		bool Is(string text) => Is(Current, text);

		/// <summary>
		/// The kind check keeps a string literal such as 'then' from being taken for the keyword,
		/// because its text has no quotes.
		/// </summary>
		static bool Is(SSLexLexeme lexeme, string text) =>
			(lexeme.Token == SSTokenKind.Symbol || lexeme.Token == SSTokenKind.Keyword) && lexeme.Text == text;

		SSLexLexeme Expect(string text)
		{
			if (!Is(text)) throw new SSSyntaxError(Current.Offset);
			return tokens[index++];
		}

		SSLexLexeme ExpectName()
		{
			if (Current.Token != SSTokenKind.Name) throw new SSSyntaxError(Current.Offset);
			return tokens[index++];
		}

		static BoldOclStackElement Token(SSLexLexeme lexeme) => new BoldOclStackElement(lexeme.Offset) { fLexeme = lexeme };

		BoldOclStackElement Expression() => Binary(0);

		/// <summary>
		/// Left to right within a level. For "8 - 3 * 2", the additive level takes 8, sees '-', and
		/// parses 3 * 2 one level down. Make2Operation("*") then comes before Make2Operation("-").
		/// "8 - 3 - 2" gives (8 - 3) - 2.
		/// </summary>
		BoldOclStackElement Binary(int level)
		{
			if (level == table.OperatorLevels.Length) return Unary();
			BoldOclStackElement left = Binary(level + 1);
			// Without the kind check, a string literal '+' or 'and', whose text carries no quotes,
			// would be read as an operator.
			while (System.Array.IndexOf(table.OperatorLevels[level], Current.Text) >= 0 && (Current.Token == SSTokenKind.Symbol || Current.Token == SSTokenKind.Keyword))
			{
				SSLexLexeme op = tokens[index++];
				BoldOclStackElement right = Binary(level + 1);
				left = backend.Make2Operation(op.Text, left, right, op.Offset);
			}
			return left;
		}

		BoldOclStackElement Unary()
		{
			// Unary sits below every binary level and recurses, so "- - x" nests two
			// MakeUnaryMinus calls and "-a.b" negates a.b.
			if (Is("-"))
			{
				SSLexLexeme op = tokens[index++];
				return backend.MakeUnaryMinus("-", Unary(), op.Offset);
			}
			// Binds tighter than any binary operator: "not a = b" becomes (not a) = b.
			if (Is("not"))
			{
				SSLexLexeme op = tokens[index++];
				return backend.Make1Operation("not", Unary(), op.Offset);
			}
			return Postfix();
		}

		BoldOclStackElement Postfix()
		{
			BoldOclStackElement result = Primary();
			// Applies calls left to right. The consumed '.' or '->' decides arrow, so "a.b->size"
			// is an operation on a member of a.
			while (Is(".") || Is("->"))
				result = FeatureCall(result, tokens[index++].Text == "->");
			return result;
		}

		BoldOclStackElement Primary()
		{
			SSLexLexeme lexeme = Current;
			switch (lexeme.Token)
			{
				case SSTokenKind.Integer: index++; return backend.MakeLiteralInt(Token(lexeme), lexeme.Offset);
				case SSTokenKind.Float: index++; return backend.MakeLiteralFloat(Token(lexeme), lexeme.Offset);
				case SSTokenKind.String: index++; return backend.MakeLiteralString(Token(lexeme), lexeme.Offset);
				case SSTokenKind.Date: index++; return backend.MakeLiteralDate(Token(lexeme), lexeme.Offset);
				case SSTokenKind.DateTime: index++; return backend.MakeLiteralDateTime(Token(lexeme), lexeme.Offset);
				case SSTokenKind.Time: index++; return backend.MakeLiteralTime(Token(lexeme), lexeme.Offset);
				case SSTokenKind.EnumLiteral:
					index++;
					// The lexeme's text has no '#'. The name element is wrapped by
					// MakeLiteralName.
					return backend.MakeLiteralName(backend.MakeName(Token(lexeme), lexeme.Offset), lexeme.Offset);
				// The name is not consumed here. FeatureCall reads it as a call with a null
				// context.
				case SSTokenKind.Name: return FeatureCall(null, false);
			}
			// Parentheses only group. The inner node is returned with no action of its own.
			if (Is("("))
			{
				index++;
				BoldOclStackElement inner = Expression();
				Expect(")");
				return inner;
			}
			if (Is("if"))
			{
				index++;
				BoldOclStackElement condition = Expression();
				Expect("then");
				BoldOclStackElement thenPart = Expression();
				Expect("else");
				BoldOclStackElement elsePart = Expression();
				Expect("endif");
				// The else part is required, and the node takes the offset of 'if'.
				return backend.Make3Operation("if", condition, thenPart, elsePart, lexeme.Offset);
			}
			// A collection keyword with no '{' after it, as in a bare "Set", reaches the final
			// syntax error, since keywords are not names.
			if ((Is("Set") || Is("Bag") || Is("Sequence") || Is("Collection")) && Is(Peek(1), "{"))
			{
				// Skips the keyword and '{'.
				index += 2;
				CollectionKind kind = lexeme.Text == "Set" ? CollectionKind.ckSet : lexeme.Text == "Bag" ? CollectionKind.ckBag :
					lexeme.Text == "Sequence" ? CollectionKind.ckSequence : CollectionKind.ckCollection;
				BoldOclStackElement kindElement = backend.MakeCollectionKind(kind, lexeme.Offset);
				BoldOclStackElement items;
				if (Is("}"))
					items = backend.MakeEmptyList();
				else
				{
					BoldOclStackElement first = Expression();
					// A range can follow only the first expression. "Sequence{1..5}" gives
					// MakeRange(1, 5), but in "Sequence{1, 2..5}" ListFrom finds '..' where '}'
					// must be and throws.
					if (Is(".."))
					{
						SSLexLexeme range = tokens[index++];
						items = backend.MakeRange(first, Expression(), range.Offset);
					}
					else
						items = ListFrom(first, "}");
				}
				// ListFrom only checks for '}'. It is consumed here.
				Expect("}");
				return backend.MakeLiteralCollection(kindElement, items, lexeme.Offset);
			}
			throw new SSSyntaxError(lexeme.Offset);
		}

		/// <summary>The expressions of a list after its first, up to the closing symbol, as one list element.</summary>
		BoldOclStackElement ListFrom(BoldOclStackElement first, string closing)
		{
			// The caller has already parsed the first item, so the list is never empty when it
			// reaches MakeList.
			var items = new List<BoldOclStackElement> { first };
			while (Is(","))
			{
				index++;
				items.Add(Expression());
			}
			// Checks for the closing symbol without consuming it. The caller's Expect takes it.
			if (!Is(closing)) throw new SSSyntaxError(Current.Offset);
			return MakeList(items);
		}

		BoldOclStackElement MakeList(List<BoldOclStackElement> items)
		{
			// Builds the list from its last item back, so "a, b, c" becomes PushList(a,
			// PushList(b, MakeList(c))). Each step takes its item's own offset.
			BoldOclStackElement list = backend.MakeList(items[items.Count - 1], items[items.Count - 1].Offset);
			for (int i = items.Count - 2; i >= 0; i--)
				list = backend.PushList(items[i], list, items[i].Offset);
			return list;
		}

		BoldOclStackElement PathName()
		{
			var names = new List<BoldOclStackElement>();
			do
			{
				// Skips the '::' before each name after the first. "A::B::c" gives a list of three
				// name elements.
				if (names.Count > 0) index++;
				SSLexLexeme name = ExpectName();
				names.Add(backend.MakeName(Token(name), name.Offset));
			}
			while (Is("::"));
			return MakeList(names);
		}

		BoldOclStackElement FeatureCall(BoldOclStackElement context, bool arrow)
		{
			// The first name's offset serves for the whole call and for its placeholder time and
			// qualifier.
			int offset = Current.Offset;
			BoldOclStackElement name = PathName();
			// An empty element with no node stands for a missing time, so the backend never gets
			// null here.
			BoldOclStackElement time = new BoldOclStackElement(offset);
			if (Is("@"))
			{
				index++;
				SSLexLexeme kind = ExpectName();
				time = backend.MakeTimeExpression(backend.MakeName(Token(kind), kind.Offset), kind.Offset);
			}
			BoldOclStackElement qualifier = new BoldOclStackElement(offset);
			if (Is("["))
			{
				index++;
				// "x[a, b]" yields a two-element qualifier list.
				qualifier = ListFrom(Expression(), "]");
				Expect("]");
			}
			// Stays null when no '(' follows. That null sends "a.m" to MakeMember, while "a.m()"
			// goes to MakeMethod with a non-null element from MakeFeatureCall.
			BoldOclStackElement parameters = null;
			if (Is("("))
				parameters = Parameters();
			if (arrow)
				return backend.MakeOperation(context, name, time, qualifier, parameters, offset);
			if (parameters != null)
				return backend.MakeMethod(context, name, time, qualifier, parameters, offset);
			return backend.MakeMember(context, name, time, qualifier, offset);
		}

		/// <summary>'(' [declarator '|'] [expression {',' expression}] ')': the declarator's name and type and the arguments.</summary>
		BoldOclStackElement Parameters()
		{
			int offset = Expect("(").Offset;
			BoldOclStackElement declaratorName = null, declaratorType = null, arguments = null;
			// A name followed by '|' or ':' opens a declarator, as in "->select(x | x.a)" or
			// "->collect(x : T | …)". Otherwise, the name starts the first argument.
			if (Current.Token == SSTokenKind.Name && (Is(Peek(1), "|") || Is(Peek(1), ":")))
			{
				declaratorName = Token(tokens[index++]);
				if (Is(":"))
				{
					int typeOffset = tokens[index++].Offset;
					// The type is a path handed to MakeSimplePath at the offset of ':'.
					declaratorType = backend.MakeSimplePath(PathName(), typeOffset);
				}
				Expect("|");
			}
			// Empty parentheses leave arguments null.
			if (!Is(")"))
				arguments = ListFrom(Expression(), ")");
			Expect(")");
			// Bundles the declarator and arguments at the offset of '('. Any part may be null.
			return backend.MakeFeatureCall(declaratorName, declaratorType, arguments, offset);
		}
	}
}
