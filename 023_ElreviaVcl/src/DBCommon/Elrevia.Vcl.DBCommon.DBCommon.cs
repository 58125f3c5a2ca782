/*
 * Scans SQL text into classified tokens and answers questions about a query from them.
 * NextSQLToken reads one token per call from a 1-based position that it advances, and it builds a
 * fresh SqlScanState each time. Callers loop over it and pass back the last clause keyword seen as
 * the current section, which changes how '*', DISTINCT and bare names are classified.
 * GetTableNameFromSQL, IsMultiTableQuery and InsertParamCondition walk to FROM and inspect what
 * follows, while GetIndexForOrderBy walks to ORDER BY and turns its entries into an index
 * definition. GetFieldInfo splits a dotted origin string, and two helpers copy or fill unmanaged
 * bytes.
 */
using System;
using System.Linq;
using System.Drawing;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.FMTBcd;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.SqlTimSt;
using static Elrevia.Vcl.Db.Unit;
using static Elrevia.Delphi.System.Unit;
using static Elrevia.Vcl.SysUtils.Unit;
using static Elrevia.Vcl.StrUtils.Unit;

namespace Elrevia.Vcl.DBCommon
{
	public class Unit
	{
		public const byte CANEXPRSIZE = 10;
		public const byte CANHDRSIZE = 8;
		public const byte CANEXPRVERSION = 2;
		/// <summary>
		/// Combines every clause flag from SELECT through FOR UPDATE, giving 32+64+...+8192 =
		/// 16352; the word-level flags (unknown, table, field, ascending, descending) and stEnd and
		/// stPredicate are left out.
		/// </summary>
		public const SqlSection SQLSections = Elrevia.Vcl.DBCommon.SqlSection.stSelect | Elrevia.Vcl.DBCommon.SqlSection.stFrom | Elrevia.Vcl.DBCommon.SqlSection.stWhere | Elrevia.Vcl.DBCommon.SqlSection.stGroupBy | Elrevia.Vcl.DBCommon.SqlSection.stHaving | Elrevia.Vcl.DBCommon.SqlSection.stUnion | Elrevia.Vcl.DBCommon.SqlSection.stPlan | Elrevia.Vcl.DBCommon.SqlSection.stOrderBy | Elrevia.Vcl.DBCommon.SqlSection.stForUpdate;
		internal static readonly TCANOperator[] ForwardCompareOps = new TCANOperator[]{
			TCANOperator.coEQ,
			TCANOperator.coNE,
			TCANOperator.coLT,
			TCANOperator.coGT,
			TCANOperator.coLE,
			TCANOperator.coGE,
		};
		internal static readonly global::System.UInt16 DefaultFlags = 0;
		/// <summary>
		/// Paired by index with ForwardCompareOps: EQ and NE map to themselves, LT to GE, GT to LE,
		/// LE to GT and GE to LT.
		/// </summary>
		internal static readonly TCANOperator[] ReverseCompareOps = new TCANOperator[]{
			TCANOperator.coEQ,
			TCANOperator.coNE,
			TCANOperator.coGE,
			TCANOperator.coLE,
			TCANOperator.coGT,
			TCANOperator.coLT,
		};
		internal static readonly TCANOperator[] ArithmeticOps = new TCANOperator[]{
			TCANOperator.coADD,
			TCANOperator.coSUB,
			TCANOperator.coMUL,
			TCANOperator.coDIV,
		};

		/// <summary>
		/// Runs before the first use of any member of Unit; InitializeModule has an empty body, so
		/// this only makes that call.
		/// </summary>
		static Unit()
		{
			InitializeModule();
		}

		/// <summary>
		/// Works like a 1-based Delphi Copy. An index below 1 is raised to 1, an index past the end
		/// or a count of zero or less yields "", and the count is cut to the characters left.
		/// Example: CopyText("abcde", 4, 10) cuts the count to 2 and returns "de". Null text has
		/// length 0, so it returns "".
		/// </summary>
		private static global::System.String CopyText(global::System.String text, int index, int count)
		{
			int length = text?.Length ?? 0;
			if(index < 1) index = 1;
			if((index > length) || (count <= 0)) return "";
			if(count > length - index + 1) count = length - index + 1;
			return text.Substring(index - 1, count);
		}

		/// <summary>
		/// Replaces the character at a 0-based index by rebuilding the string from a char array. An
		/// index outside the string throws from the array write.
		/// </summary>
		private static void SetCharAt(ref global::System.String text, int index, char value)
		{
			char[] chars = text.ToCharArray();
			chars[index] = value;
			text = new global::System.String(chars);
		}

		/// <summary>
		/// Peeks at the next token using a scratch position, and commits only on a match, meaning
		/// CompareText returns 0. On a match it appends " " plus that token to token and moves
		/// position past it; otherwise neither is changed. The peeked word's own class is ignored,
		/// only its text counts.
		/// </summary>
		internal static bool MatchKeyword([global::System.Runtime.InteropServices.In] 
		ref SqlScanState state, [global::System.Runtime.InteropServices.In] 
		ref int position, global::System.String keyword, ref global::System.String token)
		{
			bool result = default;
			int nextPosition = position;
			global::System.String nextToken;
			NextSQLToken(state.SQL, ref nextPosition, out nextToken, state.CurSection);
			result = CompareText(keyword, nextToken) == 0;
			if(result)
			{
				token = token + " " + nextToken;
				position = nextPosition;
			}
			return result;
		}

		/// <summary>
		/// Maps a word that NextSQLToken has already cut out to a TSQLToken, and the order of the
		/// tests matters. Empty text gives stEnd. "*" counts as all fields only in the SELECT
		/// section. A word that follows a '.' is a field name before any keyword is tried. Two-word
		/// keywords pull in the following word through MatchKeyword, which lengthens token and
		/// moves position. GROUP, FOR or ORDER without its partner word falls through to the last
		/// tests.
		/// </summary>
		internal static TSQLToken ClassifyToken([global::System.Runtime.InteropServices.In] 
		ref int position, [global::System.Runtime.InteropServices.In] 
		ref SqlScanState state, 
		ref global::System.String token)
		{
			int savedPosition = default;
			global::System.String savedToken = default;
			if((token?.Length ?? 0) == 0) return TSQLToken.stEnd;
			else if((token == "*") && (state.CurSection == TSQLToken.stSelect)) return TSQLToken.stAllFields;
			else if(state.DotStart) return TSQLToken.stFieldName;
			else if(((0) == (CompareText("DISTINCT", token))) && ((state.CurSection == TSQLToken.stSelect))) return TSQLToken.stDistinct;
			else if(((0) == (CompareText("ASC", token))) || ((0) == (CompareText("ASCENDING", token)))) return TSQLToken.stAscending;
			else if(((0) == (CompareText("DESC", token))) || ((0) == (CompareText("DESCENDING", token)))) return TSQLToken.stDescending;
			else if((0) == (CompareText("SELECT", token))) return TSQLToken.stSelect;
			else if((0) == (CompareText("AND", token))) return TSQLToken.stAnd;
			else if((0) == (CompareText("OR", token))) return TSQLToken.stOr;
			else if((0) == (CompareText("LIKE", token))) return TSQLToken.stLike;
			else if((0) == (CompareText("IS", token)))
			{
				// "IS NULL" is tried first; otherwise "IS NOT NULL" needs two more matches.
				if(MatchKeyword(ref state, ref position, "NULL", ref token)) return TSQLToken.stIsNull;
				else
				{
					// Saved because a matched NOT has already advanced position and lengthened
					// token. For "IS NOT 5" the text goes back to "IS" with position after it, and
					// the result is stValue.
					savedPosition = position;
					savedToken = token;
					if((MatchKeyword(ref state, ref position, "NOT", ref token)) && (MatchKeyword(ref state, ref position, "NULL", ref token))) return TSQLToken.stIsNotNull;
					else
					{
						position = savedPosition;
						token = savedToken;
						return TSQLToken.stValue;
					}

				}

			}

			else if((0) == (CompareText("FROM", token))) return TSQLToken.stFrom;
			else if((0) == (CompareText("WHERE", token))) return TSQLToken.stWhere;
			else if(((0) == (CompareText("GROUP", token))) && (MatchKeyword(ref state, ref position, "BY", ref token))) return TSQLToken.stGroupBy;
			else if((0) == (CompareText("HAVING", token))) return TSQLToken.stHaving;
			else if((0) == (CompareText("UNION", token))) return TSQLToken.stUnion;
			else if((0) == (CompareText("PLAN", token))) return TSQLToken.stPlan;
			else if(((0) == (CompareText("FOR", token))) && (MatchKeyword(ref state, ref position, "UPDATE", ref token))) return TSQLToken.stForUpdate;
			else if(((0) == (CompareText("ORDER", token))) && (MatchKeyword(ref state, ref position, "BY", ref token))) return TSQLToken.stOrderBy;
			else if((0) == (CompareText("NULL", token))) return TSQLToken.stValue;
			else if(state.CurSection == TSQLToken.stFrom) return TSQLToken.stTableName;
			else return TSQLToken.stFieldName;
		}

		/// <summary>
		/// TokenStart starts at -1, so only the first non-separator character of a word records its
		/// 1-based start; later characters leave it alone.
		/// </summary>
		internal static void MarkTokenStart([global::System.Runtime.InteropServices.In] 
		ref int position, [global::System.Runtime.InteropServices.In] 
		ref SqlScanState state)
		{
			if(state.TokenStart <= 0) state.TokenStart = position;
		}

		/// <summary>
		/// Returns one token from 1-based position p and leaves p just after it. For words, p is
		/// left on the delimiter that ended them, so callers can test SQL[p-1]. Words end at space,
		/// CR, LF, '(', ',' or '.', and the last two never come back as tokens. Null or empty SQL
		/// gives stEnd with an empty Token.
		/// </summary>
		public static TSQLToken NextSQLToken([global::System.Runtime.InteropServices.In] string SQL, 
		ref int p, 
		out System.String Token, 
		TSQLToken CurSection)
		{
			SqlScanState state = default;
			state.CurSection = CurSection;
			state.SQL = SQL;
			state.TokenStart = -1;
			state.DotStart = false;
			int length = state.SQL?.Length ?? 0;
			while(p <= length)
			{
				switch(state.SQL[p - 1])
				{
					// A quote opens a quoted token that runs to the next identical quote. If that
					// quote never comes, p rewinds to just after the opening quote and scanning
					// goes on, so the quote becomes part of an ordinary word.
					case '"':
					case '\'':
					case '`':
						MarkTokenStart(ref p, ref state);
						char quote = state.SQL[p - 1];
						int quoteStart = p;
						do 
						{
							p = p + 1;
						}while(!((p > length) || (state.SQL[p - 1] == quote)));
						if(p > length)
						{
							p = quoteStart;
							p = p + 1;
						}
						else
						{
							p = p + 1;
							// The token runs from TokenStart through the closing quote and is
							// passed through DequotedStr with that quote character. A '.' right
							// after it marks it as a table qualifier, as in "My Table".col.
							Token = global::Elrevia.Vcl.SysUtils.Unit.DequotedStr(CopyText(state.SQL, state.TokenStart, p - state.TokenStart), quote);
							if(state.DotStart) return TSQLToken.stFieldName;
							if((p <= length) && (state.SQL[p - 1] == '.')) return TSQLToken.stTableName;
							return TSQLToken.stValue;
						}

						break;
					// A '/' starts a comment only when the next character is '*' or '/'; otherwise
					// it is skipped as part of the current word.
					case '/':
						MarkTokenStart(ref p, ref state);
						p = p + 1;
						if(p <= length)
						{
							char next = state.SQL[p - 1];
							if((next == '*')||(next == '/'))
							{
								if(state.SQL[p - 1] == '*')
								{
									do 
									{
										p = p + 1;
									}
									while((p <= length) && ((state.SQL[p - 1] != '*') || (p >= length) || (state.SQL[p] != '/')));
									if(p <= length) p = p + 2;
								}
								else
								{
									while((p <= length) && (state.SQL[p - 1] != '\n') && (state.SQL[p - 1] != '\r'))
										p = p + 1;
								}

								// The comment text, delimiters included, comes back as stComment.
								// A line comment stops before the CR or LF and does not consume
								// it.
								Token = CopyText(state.SQL, state.TokenStart, p - state.TokenStart);
								return TSQLToken.stComment;
							}
						
						}

						break;
					case '\n':
					case '\r':
					case ' ':
					case '(':
					case ',':
						// A separator ends a pending word, which ClassifyToken may lengthen with
						// following words. Without a pending word, the whole run of separators is
						// skipped.
						if(state.TokenStart > 0)
						{
							Token = CopyText(state.SQL, state.TokenStart, p - state.TokenStart);
							return ClassifyToken(ref p, ref state, ref Token);
						}

						while(p <= length)
						{
							char separator = state.SQL[p - 1];
							if((separator != '\n') && (separator != '\r') && (separator != ' ') && (separator != '(') && (separator != ',')) break;
							p = p + 1;
						}

						break;
					case '.':
						// A '.' after a word returns that word as a table qualifier and leaves p
						// on the dot. A leading '.' sets DotStart and is consumed. For "t.col",
						// the first call returns "t" (stTableName, p=2), and the next skips the
						// dot and returns "col" as stFieldName.
						if(state.TokenStart > 0)
						{
							Token = CopyText(state.SQL, state.TokenStart, p - state.TokenStart);
							return TSQLToken.stTableName;
						}

						state.DotStart = true;
						p = p + 1;
						break;
					case '<':
					case '=':
					case '>':
						// Comparison characters split off only at the start of a token, where the
						// run of '<', '=' and '>' is taken, so "<>" or ">=" is one stPredicate.
						// Inside a word they do not split it, so "a=1" stays one word.
						if(state.TokenStart < 1)
						{
							state.TokenStart = p;
							while((p <= length) && (state.SQL[p - 1] >= '<') && (state.SQL[p - 1] < '?'))
								p = p + 1;
							Token = CopyText(state.SQL, state.TokenStart, p - state.TokenStart);
							return TSQLToken.stPredicate;
						}

						p = p + 1;
						break;
					case '0':
					case '1':
					case '2':
					case '3':
					case '4':
					case '5':
					case '6':
					case '7':
					case '8':
					case '9':
						// A leading digit starts a number made of digits and dots, so "12.5" is
						// one stNumber; digits inside a word stay part of it.
						if(state.TokenStart < 1)
						{
							state.TokenStart = p;
							while((p <= length) && ((state.SQL[p - 1] == '.') || ((state.SQL[p - 1] >= '0') && (state.SQL[p - 1] <= '9'))))
								p = p + 1;
							Token = CopyText(state.SQL, state.TokenStart, p - state.TokenStart);
							return TSQLToken.stNumber;
						}

						p = p + 1;
						break;
					default:
						MarkTokenStart(ref p, ref state);
						p = p + 1;
						break;
				}
			}

			// At the end of the text a pending word is still classified, which may read nothing
			// further; with no word pending the result is stEnd.
			if(state.TokenStart > 0)
			{
				Token = CopyText(state.SQL, state.TokenStart, p - state.TokenStart);
				return ClassifyToken(ref p, ref state, ref Token);
			}
			else
			{
				Token = "";
				return TSQLToken.stEnd;
			}
		}

		/// <summary>
		/// Joins one "name = ?" (native) or "name = :name" term per parameter with " and ". Each
		/// name is wrapped in QuoteChar, and only with '"' are embedded quotes doubled. Example:
		/// params A and B, native, empty QuoteChar gives " where A = ? and B = ?".
		/// </summary>
		internal static global::System.String BuildParamCondition([global::System.Runtime.InteropServices.In] 
		ref ParamQueryContext context)
		{
			global::System.String result = default;
			for(int index = 0; index < context.Params.Count; index++)
			{
				global::System.String name = default;
				if(context.QuoteChar == "\"")
					name = "\"" + global::Elrevia.Vcl.SysUtils.Unit.StringReplace(context.Params[index].Name, "\"", "\"\"", global::Elrevia.Vcl.SysUtils.TReplaceFlags.rfReplaceAll) + "\"";
				else
					name = context.QuoteChar + context.Params[index].Name + context.QuoteChar;
				if(index > 0) result += " and ";
				if(context.Native)
					result += global::Elrevia.Vcl.SysUtils.Unit.Format("%s = ?", new object[]{ name });
				else
					result += global::Elrevia.Vcl.SysUtils.Unit.Format("%s = :%s", new object[]{ name, name });
			}

			// The test for " where " runs on the condition just built, not on the query, so
			// ordinary parameter names get the " where " prefix.
			if(global::Elrevia.Delphi.System.Unit.Pos(" where ", global::Elrevia.Vcl.SysUtils.Unit.LowerCase(result)) > 0)
				result = " and " + result;
			else
				result = " where " + result;
			return result;
		}

		internal static global::System.String InsertParamCondition([global::System.Runtime.InteropServices.In] 
		ref ParamQueryContext context)
		{
			global::System.String result = default;
			TSQLToken token = default;
			TSQLToken section = default;
			int position = 1;
			section = TSQLToken.stUnknown;
			global::System.String tokenText = default;
			// The section stays stUnknown here, so only the positions of FROM and the word after
			// it matter.
			do 
			{
				token = NextSQLToken(context.SQL, ref position, out tokenText, section);
			}
			while(!((token == TSQLToken.stFrom) || (token == TSQLToken.stEnd)));
			// Reads the table name so the condition goes right after it.
			if(token == TSQLToken.stFrom) NextSQLToken(context.SQL, ref position, out tokenText, section);
			// Example: "select * from Orders" (20 chars) leaves position 21, so the text gets " "
			// plus " where A = ?" appended. For "... Orders order by X", position sits on the
			// space after Orders, and the condition is spliced in before " order by X".
			if(position > (context.SQL?.Length ?? 0))
				result = context.SQL + " " + BuildParamCondition(ref context);
			else
			{
				global::System.String head = CopyText(context.SQL, 1, position - 1);
				global::System.String condition = BuildParamCondition(ref context);
				result = head + " " + condition + CopyText(context.SQL, position, (context.SQL?.Length ?? 0) - position + 1);
			}

			return result;
		}

		public static string AddParamSQLForDetail(Elrevia.Vcl.Db.TParams Params, string SQL, bool Native, [global::System.Runtime.InteropServices.DefaultParameterValue("")] 
		global::System.String QuoteChar)
		{
			string result = default;
			ParamQueryContext context = default;
			context.QuoteChar = QuoteChar;
			context.Native = Native;
			context.SQL = SQL;
			context.Params = Params;
			// Params is read without a null check; with no parameters the SQL comes back
			// unchanged.
			if(context.Params.Count > 0)
				result = InsertParamCondition(ref context);
			else
				result = context.SQL;
			return result;
		}

		public static string GetTableNameFromQuery([global::System.Runtime.InteropServices.In] string SQL)
		{
			string result = default;
			// Text with no "select" anywhere, in any case, is taken as a bare table name; a name
			// that contains "select" is parsed as SQL.
			if(global::Elrevia.Delphi.System.Unit.Pos("select", global::Elrevia.Vcl.SysUtils.Unit.LowerCase(SQL)) < 1) result = SQL;
			else result = GetTableNameFromSQL(SQL);
			return result;
		}

		/// <summary>
		/// Returns the first table after FROM, joined with its dotted prefixes, or "" when there is
		/// no FROM or no name follows it.
		/// </summary>
		public static string GetTableNameFromSQL([global::System.Runtime.InteropServices.In] string SQL)
		{
			string result = default;
			TSQLToken token = default;
			TSQLToken section = default;
			int position = default;
			global::System.String tokenText = default;
			result = "";
			position = 1;
			section = TSQLToken.stUnknown;
			do 
			{
				token = NextSQLToken(SQL, ref position, out tokenText, section);
				// Clause keywords are exactly the TSQLToken values from stSelect (5) through
				// stForUpdate (13); each one found becomes the section passed to the next call.
				if((token >= TSQLToken.stSelect) && (token < TSQLToken.stEnd)) section = token;
			}
			while(!((token == TSQLToken.stFrom) || (token == TSQLToken.stEnd)));
			if(token == TSQLToken.stFrom)
				do
				{
					token = NextSQLToken(SQL, ref position, out tokenText, section);
					if((token >= TSQLToken.stSelect) && (token < TSQLToken.stEnd)) section = token;
					else if((token == TSQLToken.stTableName) || (token == TSQLToken.stValue))
					{
						// A trailing ';' on the name is dropped.
						if(global::Elrevia.Vcl.StrUtils.Unit.RightStr(tokenText, 1) == ";")
							tokenText = global::Elrevia.Vcl.StrUtils.Unit.LeftStr(tokenText, (tokenText?.Length ?? 0) - 1);
						result = tokenText;
						// Each '.' left at position pulls in the next part. "from db.dbo.T where"
						// yields "db", "dbo" (ended by the dot) and then "T" (field name, after a
						// dot), so the result is "db.dbo.T".
						while((position <= (SQL?.Length ?? 0)) && (SQL[position - 1] == '.') && (token != TSQLToken.stEnd))
						{
							token = NextSQLToken(SQL, ref position, out tokenText, section);
							result = result + "." + tokenText;
						}

						break;
					}
				}
				while((section == TSQLToken.stFrom) && (token != TSQLToken.stTableName) && (token != TSQLToken.stEnd));

			return result;
		}

		/// <summary>
		/// Starts true, so a query with no FROM or no table name after FROM counts as multi-table.
		/// After the first table (and any dotted parts), the breaks keep true and falling through
		/// sets false.
		/// </summary>
		public static bool IsMultiTableQuery([global::System.Runtime.InteropServices.In] string SQL)
		{
			bool result = default;
			TSQLToken token = default;
			TSQLToken section = default;
			int position = default;
			position = 1;
			section = TSQLToken.stUnknown;
			result = true;
			global::System.String tokenText = default;
			do 
			{
				token = NextSQLToken(SQL, ref position, out tokenText, section);
				if((token >= TSQLToken.stSelect) && (token < TSQLToken.stEnd)) section = token;
			}
			while(!((token == TSQLToken.stFrom) || (token == TSQLToken.stEnd)));
			if(token == TSQLToken.stFrom)
				do
				{
					token = NextSQLToken(SQL, ref position, out tokenText, section);
					if((token >= TSQLToken.stSelect) && (token < TSQLToken.stEnd)) section = token;
					else if((token == TSQLToken.stTableName) || (token == TSQLToken.stValue))
					{
						while((position <= (SQL?.Length ?? 0)) && (SQL[position - 1] == '.') && (token != TSQLToken.stEnd))
							token = NextSQLToken(SQL, ref position, out tokenText, section);

						if(position <= (SQL?.Length ?? 0))
						{
							// A comma right after the name, or one character later as in "A ,B",
							// signals a second table.
							if(SQL[position - 1] == ',')
							{
								break;
							}
							if((position < (SQL?.Length ?? 0)) && (SQL[position] == ','))
							{
								break;
							}

							// Reads the word after the table, usually an alias or a clause
							// keyword; a keyword moves the section on.
							token = NextSQLToken(SQL, ref position, out tokenText, section);
							if((token >= TSQLToken.stSelect) && (token < TSQLToken.stEnd)) section = token;
							TSQLToken previousToken = token;
							// Any "inner join " or "outer join " from here to the end of the text
							// counts as a join.
							if((position < (SQL?.Length ?? 0)) && ((PosEx("inner join ", SQL, position) >= 1) || (PosEx("outer join ", SQL, position) >= 1)))
							{
								break;
							}

							token = NextSQLToken(SQL, ref position, out tokenText, section);
							// Two name words in a row signal a second table. In "from A join B",
							// "join" and "B" are both classified as table names in the FROM
							// section, while "from A B where" ends with a where clause and falls
							// through to false.
							if((token == TSQLToken.stTableName) && (previousToken == TSQLToken.stTableName))
							{
								break;
							}
						}

						result = false;
						break;
					}
				}
				while((section == TSQLToken.stFrom) && (token != TSQLToken.stTableName) && (token != TSQLToken.stEnd));

			return result;
		}

		/// <summary>
		/// Builds a ';'-separated list; a null or empty list yields item alone, so "A" plus "B"
		/// gives "A;B".
		/// </summary>
		internal static global::System.String AppendListItem([global::System.Runtime.InteropServices.In] 
		global::System.String list, [global::System.Runtime.InteropServices.In] 
		global::System.String item)
		{
			global::System.String result = list;
			if(!string.IsNullOrEmpty(list))
				result = list + ";" + item;
			else
				result = item;
			return result;
		}

		/// <summary>
		/// Collects the ORDER BY entries into a new TIndexDef until another clause keyword or the
		/// end. Named entries are kept only if DataSet.FindField finds them, and a qualified
		/// "t.Name" contributes "Name". Numbers are 1-based positions. For "order by Name desc, 2",
		/// Fields is "Name;&lt;second field&gt;" and DescFields is "Name". Returns null when there
		/// is no ORDER BY or no entry resolves.
		/// </summary>
		public static global::Elrevia.Vcl.Db.TIndexDef GetIndexForOrderBy([global::System.Runtime.InteropServices.In] 
		string SQL, global::Elrevia.Vcl.Db.TDataSet DataSet)
		{
			global::Elrevia.Vcl.Db.TIndexDef result = default;
			TSQLToken token = default;
			TSQLToken section = default;
			int fieldNumber = default;
			global::System.String fieldName = default;
			int position = default;
			global::System.String lastFieldName = default;
			result = null;
			position = 1;
			section = TSQLToken.stUnknown;
			global::System.String tokenText = default;
			do 
			{
				token = NextSQLToken(SQL, ref position, out tokenText, section);
				if((token >= TSQLToken.stSelect) && (token < TSQLToken.stEnd)) section = token;
			}
			while(!((token == TSQLToken.stOrderBy) || (token == TSQLToken.stEnd)));
			if(token == TSQLToken.stOrderBy)
			{
				result = new global::Elrevia.Vcl.Db.TIndexDef(null);
				try 
				{
					do 
					{
						token = NextSQLToken(SQL, ref position, out tokenText, section);
						if((token >= TSQLToken.stSelect) && (token < TSQLToken.stEnd)) section = token;
						else
						{
							switch(token)
							{
								case TSQLToken.stFieldName:
									fieldName = tokenText;
									// In this do-while, continue jumps to the loop test, so an
									// unknown name is skipped and does not change lastFieldName.
									if(DataSet.FindField(fieldName) == null)
									{
										continue;
									}

									result.Fields = AppendListItem(result.Fields, fieldName);
									lastFieldName = fieldName;
									break;
								case TSQLToken.stDescending:
									// DESC applies to lastFieldName, which only a named and found
									// entry sets; a numbered entry does not update it, and ASC
									// tokens are ignored.
									result.DescFields = AppendListItem(result.DescFields, lastFieldName);
									break;
								case TSQLToken.stNumber:
									fieldNumber = global::Elrevia.Vcl.SysUtils.Unit.StrToInt(tokenText);
									// A position within the created fields uses Fields; beyond
									// FieldCount it falls back to FieldDefs, and a position past
									// both is skipped.
									if(DataSet.FieldCount >= fieldNumber)
										fieldName = DataSet.Fields[fieldNumber - 1].FieldName;
									else
									{
										if(DataSet.FieldDefs.Count < fieldNumber)
										{
											continue;
										}

										fieldName = DataSet.FieldDefs[fieldNumber - 1].Name;
									}

									result.Fields = AppendListItem(result.Fields, fieldName);
									break;
							}

						}

					}while((section == TSQLToken.stOrderBy) && (token != TSQLToken.stEnd));
				}
				finally 
				{
					// Runs even when an exception leaves the loop, so an index with no fields is
					// freed and null is returned.
					if(string.IsNullOrEmpty(result.Fields))
					{
						result.Free();
						result = null;
					}

				}

			}

			return result;
		}

		/// <summary>
		/// Reads one part of a dotted origin from cursor.Current. It skips spaces and dots, returns
		/// "" at a '\0' or at the end, and in those cases leaves Current unchanged. A part starting
		/// with '"' runs to the closing quote; otherwise it runs to '.'. A backslash copies the
		/// next character literally, so "a\.b" gives "a.b". For db."my.tab".col the parts are "db",
		/// "my.tab" and "col".
		/// </summary>
		internal static global::System.String ReadOriginPart([global::System.Runtime.InteropServices.In] 
		ref OriginCursor cursor)
		{
			global::System.String result = default;
			int position = default;
			int outPosition = default;
			char terminator = default;
			result = "";
			position = cursor.Current;
			outPosition = 1;
			while((position <= cursor.Len) && ((cursor.Origin[position - 1] == '\0') || (cursor.Origin[position - 1] == ' ') || (cursor.Origin[position - 1] == '.')))
			{
				if(cursor.Origin[position - 1] == '\0') return result;
				position++;
			}

			if(position <= cursor.Len)
			{
				terminator = '.';
				if(cursor.Origin[position - 1] == '"')
				{
					terminator = '"';
					position++;
				}

				result = result.PadRight(cursor.Len);
				while((position <= cursor.Len) && (cursor.Origin[position - 1] != terminator) && (cursor.Origin[position - 1] != '\0'))
				{
					if(cursor.Origin[position - 1] == '\\')
					{
						position++;
						// A backslash at the end or before '\0' is copied itself.
						if(position > cursor.Len || cursor.Origin[position - 1] == '\0') position--;
					}

					SetCharAt(ref result, outPosition - 1, cursor.Origin[position - 1]);
					position++;
					outPosition++;
				}

				result = result.Substring(0, outPosition - 1);
				// The closing quote is consumed; a terminating dot is left for the next call's
				// skip.
				if(terminator == '"' && position <= cursor.Len && cursor.Origin[position - 1] != '\0') position++;
				cursor.Current = position;
			}

			return result;
		}

		/// <summary>
		/// Splits Origin into at most five parts and stops at the first empty one. With one to
		/// three parts, the last is the field, the one before it the table and the one before that
		/// the database; missing parts become "". The result is true only when field and table are
		/// both non-empty, so "DB.T.F" and "T.F" succeed, while "F" sets the fields but returns
		/// false. An empty or null Origin, or four or more parts, returns false without touching
		/// FieldInfo.
		/// </summary>
		public static global::System.Boolean GetFieldInfo([global::System.Runtime.InteropServices.In] 
		string Origin, 
		ref TFieldInfo FieldInfo)
		{
			global::System.Boolean result = default;
			OriginCursor cursor = default;
			cursor.Origin = Origin;
			int index = default;
			global::System.String[] parts = new global::System.String[5];

			result = false;
			if(!string.IsNullOrEmpty(cursor.Origin))
			{
				cursor.Current = 1;
				cursor.Len = cursor.Origin?.Length ?? 0;
				index = -1;
				do 
				{
					index++;
					parts[index] = ReadOriginPart(ref cursor);
				}while(!((string.IsNullOrEmpty(parts[index])) || (index == 4)));
				if(index != 4)
				{
					// Index points at the empty terminating part, so stepping back reaches the
					// last real part.
					index--;
					if(index >= 0)
					{
						FieldInfo.OriginalFieldName = parts[index];
						index--;
					}
					else
						FieldInfo.OriginalFieldName = "";
					if(index >= 0)
					{
						FieldInfo.TableName = parts[index];
						index--;
					}
					else
						FieldInfo.TableName = "";
					if(index >= 0)
						FieldInfo.DatabaseName = parts[index];
					else
						FieldInfo.DatabaseName = "";
					result = !(string.IsNullOrEmpty(FieldInfo.OriginalFieldName)
					|| string.IsNullOrEmpty(FieldInfo.TableName));
				}

			}

			return result;
		}

		/// <summary>
		/// Returns true exactly for the numeric types listed, from smallint through FMTBcd, and
		/// false for all others.
		/// </summary>
		internal static global::System.Boolean IsStringFieldType([global::System.Runtime.InteropServices.In] 
		global::Elrevia.Vcl.Db.TFieldType fieldType)
		{
			switch(fieldType)
			{
				case global::Elrevia.Vcl.Db.TFieldType.ftSmallint:
				case global::Elrevia.Vcl.Db.TFieldType.ftInteger:
				case global::Elrevia.Vcl.Db.TFieldType.ftWord:
				case global::Elrevia.Vcl.Db.TFieldType.ftFloat:
				case global::Elrevia.Vcl.Db.TFieldType.ftCurrency:
				case global::Elrevia.Vcl.Db.TFieldType.ftBCD:
				case global::Elrevia.Vcl.Db.TFieldType.ftAutoInc:
				case global::Elrevia.Vcl.Db.TFieldType.ftLargeint:
				case global::Elrevia.Vcl.Db.TFieldType.ftFMTBcd:
					return true;
				default:
					return false;
			}
		}

		internal static global::System.Boolean IsDateTimeFieldType([global::System.Runtime.InteropServices.In] 
		global::Elrevia.Vcl.Db.TFieldType fieldType)
		{
			return (fieldType == global::Elrevia.Vcl.Db.TFieldType.ftDate)
			|| (fieldType == global::Elrevia.Vcl.Db.TFieldType.ftTime)
			|| (fieldType == global::Elrevia.Vcl.Db.TFieldType.ftDateTime)
			|| (fieldType == global::Elrevia.Vcl.Db.TFieldType.ftTimeStamp);
		}

		/// <summary>
		/// Advances position by one and returns false when the character there is another quote.
		/// Otherwise, if a quote still occurs at or after position, it peeks at the token after any
		/// spaces and ')'. A field name or stUnknown there makes the result false and undoes the
		/// advance.
		/// </summary>
		internal static global::System.Boolean SkipStringLiteral(global::System.String text, 
		ref int position)
		{
			global::System.Boolean result = default;
			position++;
			int length = text?.Length ?? 0;
			result = !((position <= length) && (text[position - 1] == '\''));
			if((result && (position <= length)) && (PosEx("'", text, position) >= 1))
			{
				global::System.String nextText = default;
				int nextPosition = position;
				// This scan cannot run past the end because PosEx found a quote at or after
				// nextPosition, and a quote stops it.
				while((text[nextPosition - 1] == ' ') || (text[nextPosition - 1] == ')'))
					nextPosition++;

				TSQLToken nextToken = NextSQLToken(text, ref nextPosition, out nextText, TSQLToken.stValue);
				if((nextToken == TSQLToken.stUnknown) || (nextToken == TSQLToken.stFieldName))
				{
					result = false;
					position--;
				}

			}

			return result;
		}

		public static void CopyBuffer(global::System.IntPtr Source, global::System.IntPtr Dest, global::System.UInt32 Len)
		{
			// With Len 0, (int)(0u - 1) is -1 in the default unchecked context, so nothing is
			// copied. Bytes are copied one at a time from offset 0 upward.
			int last = (int)(Len - 1);
			for(int index = 0; index <= last; index++)
				global::System.Runtime.InteropServices.Marshal.WriteByte(Dest, index, global::System.Runtime.InteropServices.Marshal.ReadByte(Source, index));
		}

		public static void InitializeBuffer([global::System.Runtime.InteropServices.In] 
		global::System.IntPtr Buffer, global::System.Int32 Size, global::System.Byte Value)
		{
			// A Size of zero or less writes nothing.
			for(int index = 0; index <= Size - 1; index++)
				global::System.Runtime.InteropServices.Marshal.WriteByte(Buffer, index, Value);
		}

		public static void InitializeModule()
		{
		}

	}

	/// <summary>
	/// Per-call scanner state. TokenStart is the 1-based start of the pending word, or -1 when none
	/// has begun; DotStart marks a word that follows a '.'.
	/// </summary>
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto)]
	internal struct SqlScanState
	{
		public
		global::System.String SQL;
		public
		TSQLToken CurSection;
		public
		global::System.Boolean DotStart;
		public
		global::System.Int32 TokenStart;
	}

	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto)]
	internal struct ParamQueryContext
	{
		public
		global::Elrevia.Vcl.Db.TParams Params;
		public
		string QuoteChar;
		public
		global::System.Boolean Native;
		public
		string SQL;
	}

	/// <summary>
	/// Bit flags where member n of TSQLToken maps to 1 &lt;&lt; n; for example stSelect (5) is 32
	/// and stPredicate (15) is 32768, which fills the ushort.
	/// </summary>
	[global::System.FlagsAttribute, global::System.SerializableAttribute]
	[global::Elrevia.Delphi.System.TSetElementType(typeof(global::Elrevia.Vcl.DBCommon.TSQLToken))]
	public enum SqlSection : ushort
	{
		stUnknown = 1,
		stTableName = 2,
		stFieldName = 4,
		stAscending = 8,
		stDescending = 16,
		stSelect = 32,
		stFrom = 64,
		stWhere = 128,
		stGroupBy = 256,
		stHaving = 512,
		stUnion = 1024,
		stPlan = 2048,
		stOrderBy = 4096,
		stForUpdate = 8192,
		stEnd = 16384,
		stPredicate = 32768,
	}

	/// <summary>
	/// Current is the 1-based read position in Origin and Len is its length; ReadOriginPart
	/// advances Current past each part it finds.
	/// </summary>
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto)]
	internal struct OriginCursor
	{
		public
		global::System.Int32 Current;
		public
		global::System.Int32 Len;
		public
		global::System.String Origin;
	}

	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto)]
	internal struct SqlPosition
	{
		public
		global::System.Int32 P;
		public
		global::System.Int32 Len;
	}

	public enum NODEClass : byte
	{
		nodeNULL = 0,
		nodeUNARY = 1,
		nodeBINARY = 2,
		nodeCOMPARE = 3,
		nodeFIELD = 4,
		nodeCONST = 5,
		nodeTUPLE = 6,
		nodeCONTINUE = 7,
		nodeUDF = 8,
		nodeLIST = 9,
		nodeFUNC = 10,
		nodeLISTELEM = 11,
	}

	public enum TCANOperator : byte
	{
		coNOTDEFINED = 0,
		coISBLANK = 1,
		coNOTBLANK = 2,
		coEQ = 3,
		coNE = 4,
		coGT = 5,
		coLT = 6,
		coGE = 7,
		coLE = 8,
		coNOT = 9,
		coAND = 10,
		coOR = 11,
		coTUPLE2 = 12,
		coFIELD2 = 13,
		coCONST2 = 14,
		coMINUS = 15,
		coADD = 16,
		coSUB = 17,
		coMUL = 18,
		coDIV = 19,
		coMOD = 20,
		coREM = 21,
		coSUM = 22,
		coCOUNT = 23,
		coMIN = 24,
		coMAX = 25,
		coAVG = 26,
		coCONT = 27,
		coUDF2 = 28,
		coCONTINUE2 = 29,
		coLIKE = 30,
		coIN = 31,
		coLIST2 = 32,
		coUPPER = 33,
		coLOWER = 34,
		coFUNC2 = 35,
		coLISTELEM2 = 36,
		coASSIGN = 37,
	}

	public enum TExprNodeKind : byte
	{
		enField = 0,
		enConst = 1,
		enOperator = 2,
		enFunc = 3,
	}

	public enum TExprScopeKind : byte
	{
		skField = 0,
		skAgg = 1,
		skConst = 2,
	}

	public enum TExprToken : byte
	{
		etEnd = 0,
		etSymbol = 1,
		etName = 2,
		etLiteral = 3,
		etLParen = 4,
		etRParen = 5,
		etEQ = 6,
		etNE = 7,
		etGE = 8,
		etLE = 9,
		etGT = 10,
		etLT = 11,
		etADD = 12,
		etSUB = 13,
		etMUL = 14,
		etDIV = 15,
		etComma = 16,
		etLIKE = 17,
		etISNULL = 18,
		etISNOTNULL = 19,
		etIN = 20,
	}

	public enum TParserOption : byte
	{
		poExtSyntax = 0,
		poAggregate = 1,
		poDefaultExpr = 2,
		poUseOrigNames = 3,
		poFieldNameGiven = 4,
		poFieldDepend = 5,
	}

	/// <summary>
	/// Flag form of TParserOption: option n maps to 1 &lt;&lt; n, so poUseOrigNames (3) is 8.
	/// </summary>
	[global::System.FlagsAttribute, global::System.SerializableAttribute]
	[global::Elrevia.Delphi.System.TSetElementType(typeof(global::Elrevia.Vcl.DBCommon.TParserOption))]
	public enum TParserOptions : byte
	{
		poExtSyntax = 1,
		poAggregate = 2,
		poDefaultExpr = 4,
		poUseOrigNames = 8,
		poFieldNameGiven = 16,
		poFieldDepend = 32,
	}

	/// <summary>
	/// The numbering matters: callers treat stSelect through stForUpdate (5 to 13) as clause
	/// keywords by the range test against stEnd, so values inserted there would change which tokens
	/// switch the section.
	/// </summary>
	public enum TSQLToken : byte
	{
		stUnknown = 0,
		stTableName = 1,
		stFieldName = 2,
		stAscending = 3,
		stDescending = 4,
		stSelect = 5,
		stFrom = 6,
		stWhere = 7,
		stGroupBy = 8,
		stHaving = 9,
		stUnion = 10,
		stPlan = 11,
		stOrderBy = 12,
		stForUpdate = 13,
		stEnd = 14,
		stPredicate = 15,
		stValue = 16,
		stIsNull = 17,
		stIsNotNull = 18,
		stLike = 19,
		stAnd = 20,
		stOr = 21,
		stNumber = 22,
		stAllFields = 23,
		stComment = 24,
		stDistinct = 25,
	}

}
