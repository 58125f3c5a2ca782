/*
 * Collects string and SQL helpers: integer min and max, random strings, character stripping,
 * dialect-dependent identifier quoting and unquoting, splitting a database name into server,
 * protocol and path, and adding a parameter WHERE clause to a query. AddIBParamSQLForDetail packs
 * its inputs into a QueryRequest and passes it by ref to AppendParamsToSql, which finds where the
 * clause goes, and on to BuildParamWhereClause, which writes the conditions. The only non-constant
 * field is CopyMasterFieldToDetail, which the static constructor sets to false after initializing
 * its dependencies.
 */
using System;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.DBCommon;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBXConst;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.SysConst;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.WinUtils;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.IBUtils
{
	public class Unit
	{
	public const string CRLF = "\u000D\u000A";
	public const char CR = (char)(13);
	public const char LF = (char)(10);
	public const char TAB = (char)(9);
	public const char NULL_TERMINATOR = (char)(0);
	public static bool CopyMasterFieldToDetail;
	public static int Max(int n1, int n2)
	{
		int result = default(int);
	
		if (n1 > n2)
			result = n1;
		else
			result = n2;
	
		return result;
	}

	public static int Min(int n1, int n2)
	{
		int result = default(int);
	
		if (n1 < n2)
			result = n1;
		else
			result = n2;
	
		return result;
	}

	/// <summary>
	/// Appends IntToStr of RandomInteger results until the text is at least iLength long, then
	/// passes an overlong result to __n96faef23f3f411bd0cf79c45 with 1 and iLength. An iLength of
	/// zero or below skips both steps and returns an empty string.
	/// </summary>
	public static string RandomString(int iLength)
	{
		string result = default(string);
	
		result = "";
		while (result.Length < iLength)
			result += SysUtils.Unit.IntToStr(RandomInteger(0, 0x7FFFFFFF));
	
		if (result.Length > iLength)
			result = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(result, 1, iLength);
	
		return result;
	}

	public static int RandomInteger(int iLow, int iHigh)
	{
		int result = default(int);
	
		result = Elrevia.Delphi.System.Unit.Random(iHigh - iLow) + (iLow);
	
		return result;
	}

	/// <summary>
	/// Walks st with a 1-based index and converts each character with __n83b7ffbd5ea2d3d219decf45.
	/// A character is kept, in its original order, only when AnsiPos finds it nowhere in
	/// CharsToStrip. A null or empty st skips the loop and returns an empty string.
	/// </summary>
	public static string StripString(string st, AnsiString CharsToStrip)
	{
		string result = default(string);
	
		int I = 0;
		string S = "";
		I = 1;
		int stop = st?.Length ?? 0;
		if (stop >= I)
		{
			stop++;
			do
			{
				AnsiString CharText;
				CharText.Data = Elrevia.Delphi.System.Unit.__n83b7ffbd5ea2d3d219decf45(st[(I)-1]);
				if (SysUtils.Unit.AnsiPos(CharText, CharsToStrip) == 0)
					S += st[(I)-1];
				
				I++;
			}
			while(I != stop);
		}
	
		result = S;
	
		return result;
	}

	/// <summary>
	/// Dialect 1 always yields the trimmed, upper-cased name. In other dialects, a value beginning
	/// with a double quote keeps its case: every double quote inside it is doubled and a new pair
	/// is put around the result. Any other value is upper-cased.
	/// </summary>
	public static string FormatIdentifier(int Dialect, string Value)
	{
		string result = default(string);
	
		Value = SysUtils.Unit.Trim(Value);
		if (Dialect == 1)
			Value = SysUtils.Unit.AnsiUpperCase(Value);
		else if (!string.IsNullOrEmpty(Value) && (Value[0] == '"'))
			Value = '"' + SysUtils.Unit.StringReplace(SysUtils.Unit.TrimRight(Value), "\u0022", "\u0022\u0022", TReplaceFlags.rfReplaceAll) + '"';
		else
			Value = SysUtils.Unit.AnsiUpperCase(Value);
		
		result = Value;
	
		return result;
	}

	/// <summary>
	/// In dialects other than 1, a value starting with a double quote goes to
	/// __n69a0037439630d3c9fbaef53 at position 1 and at its final position. Each pair of double
	/// quotes is then collapsed to one and the case is kept. Dialect 1 values and unquoted values
	/// are upper-cased.
	/// </summary>
	public static string FormatIdentifierValue(int Dialect, string Value)
	{
		string result = default(string);
	
		Value = SysUtils.Unit.Trim(Value);
		if (Dialect == 1)
			Value = SysUtils.Unit.AnsiUpperCase(Value);
		else if (!string.IsNullOrEmpty(Value) && (Value[0] == '"'))
		{
			Elrevia.Delphi.System.Unit.__n69a0037439630d3c9fbaef53(ref Value, 1, 1);
			Elrevia.Delphi.System.Unit.__n69a0037439630d3c9fbaef53(ref Value, Value?.Length ?? 0, 1);
			Value = SysUtils.Unit.StringReplace(Value, "\u0022\u0022", "\u0022", TReplaceFlags.rfReplaceAll);
		}
		else
			Value = SysUtils.Unit.AnsiUpperCase(Value);
		
		result = Value;
	
		return result;
	}

	/// <summary>
	/// Performs exactly the same steps as FormatIdentifierValue, so both return the same result for
	/// the same dialect and value.
	/// </summary>
	public static string ExtractIdentifier(int Dialect, string Value)
	{
		string result = default(string);
	
		Value = SysUtils.Unit.Trim(Value);
		if (Dialect == 1)
			Value = SysUtils.Unit.AnsiUpperCase(Value);
		else if (!string.IsNullOrEmpty(Value) && (Value[0] == '"'))
		{
			Elrevia.Delphi.System.Unit.__n69a0037439630d3c9fbaef53(ref Value, 1, 1);
			Elrevia.Delphi.System.Unit.__n69a0037439630d3c9fbaef53(ref Value, Value?.Length ?? 0, 1);
			Value = SysUtils.Unit.StringReplace(Value, "\u0022\u0022", "\u0022", TReplaceFlags.rfReplaceAll);
		}
		else
			Value = SysUtils.Unit.AnsiUpperCase(Value);
		
		result = Value;
	
		return result;
	}

	/// <summary>
	/// Unlike FormatIdentifier, dialects other than 1 neither trim nor check for an existing quote;
	/// every value is wrapped. With Dialect 3, my"col becomes "my""col"; with Dialect 1, " name "
	/// becomes NAME.
	/// </summary>
	public static string QuoteIdentifier(int Dialect, string Value)
	{
		string result = default(string);
	
		if (Dialect == 1)
			Value = SysUtils.Unit.AnsiUpperCase(SysUtils.Unit.Trim(Value));
		else
			Value = '"' + SysUtils.Unit.StringReplace(Value, "\u0022", "\u0022\u0022", TReplaceFlags.rfReplaceAll) + '"';
		
		result = Value;
	
		return result;
	}

	/// <summary>
	/// Builds one equality per parameter, in Params order, joined by " and ". Native requests use ?
	/// placeholders; others use the quoted name after a colon. For example, Dialect 3, non-native,
	/// with params A and B gives "A" = :"A" and "B" = :"B". result starts as null, which the first
	/// += treats as empty.
	/// </summary>
	internal static string BuildParamWhereClause(ref QueryRequest c)
	{
		string result = default(string);
	
		int I = 0;
		int stop = (c.Params.Count - 1);
		I = 0;
		if (stop >= I)
		{
			stop++;
			do
			{
				if (I > 0)
					result += " and ";
				
				if (c.Native)
					result += SysUtils.Unit.Format("%s = ?", new object[]{QuoteIdentifier(c.Dialect, c.Params[I].Name)});
				else
					result += SysUtils.Unit.Format("%0:s = :%0:s", new object[]{QuoteIdentifier(c.Dialect, c.Params[I].Name)});
				
				I++;
			}
			while(I != stop);
		}
	
		if (Elrevia.Delphi.System.Unit.Pos(" where ", SysUtils.Unit.LowerCase(result)) > 0)
			result = " and " + result;
		else
			result = " where " + result;
		
		return result;
	}

	/// <summary>
	/// Scans tokens from position 1 until FROM or the end of the text; after FROM it reads one more
	/// token so J moves past it. If J is then beyond the SQL, the clause is appended after a space.
	/// Otherwise __n96faef23f3f411bd0cf79c45 takes the text before and from J, with the clause
	/// placed between. With no FROM, the scan reaches stEnd and the clause goes at the end.
	/// </summary>
	internal static string AppendParamsToSql(ref QueryRequest c)
	{
		string result = default(string);
	
		TSQLToken NextToken;
		TSQLToken CurSection = TSQLToken.stUnknown;
		string DelimitedIdent = "";
		int J = 1;
		do
		{
			NextToken = DBCommon.Unit.NextSQLToken(c.SQL, ref J, out DelimitedIdent, CurSection);
		}
		while(NextToken != TSQLToken.stFrom && NextToken != TSQLToken.stEnd);
		if (NextToken == TSQLToken.stFrom)
			DBCommon.Unit.NextSQLToken(c.SQL, ref J, out DelimitedIdent, CurSection);
		
		if (J > (c.SQL?.Length ?? 0))
			result = c.SQL + " " + BuildParamWhereClause(ref c);
		else
			result = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(c.SQL, 1, J - 1) + " " + BuildParamWhereClause(ref c) + Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(c.SQL, J, (c.SQL?.Length ?? 0) - J + 1);
		
		return result;
	}

	/// <summary>
	/// Params must not be null because Count is read directly; with zero parameters the SQL is
	/// returned unchanged and no token scan runs.
	/// </summary>
	public static string AddIBParamSQLForDetail(TParams Params, string SQL, bool Native, int Dialect)
	{
		string result = default(string);
	
		QueryRequest c = default(QueryRequest);
	
		c.Dialect = Dialect;
		c.Native = Native;
		c.SQL = SQL;
		c.Params = Params;
		result = c.SQL;
		if (c.Params.Count > 0)
			result = AppendParamsToSql(ref c);
	
		return result;
	}

	/// <summary>
	/// Picks the protocol by the first pattern that matches. A double backslash anywhere means
	/// NamedPipe; otherwise no colon, or a colon at position 2, means Local. A colon elsewhere
	/// means SPX when an @ is present and TCP when it is not. For C:\data\x.gdb the colon is at 2,
	/// so the result is Local, with the whole name as DatabasePath and ServerName empty.
	/// </summary>
	public static void DecomposeDatabaseName(string DatabaseName, ref string ServerName, ref string Protocol, ref string DatabasePath)
	{
	
		int colonpos = 0;
		int atpos = 0;
		if (Elrevia.Delphi.System.Unit.Pos("\u005C\u005C", DatabaseName) != 0)
		{
			Protocol = "NamedPipe";
			DatabaseName = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(DatabaseName, 3, DatabaseName?.Length ?? 0);
			colonpos = Elrevia.Delphi.System.Unit.Pos("\u005C", DatabaseName);
			// When no backslash remains in the shortened name, IBError is raised with
			// ibxeUnknownError and this branch assigns neither ServerName nor DatabasePath.
			if (colonpos == 0)
				Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeUnknownError, new object[]{null});
			else
			{
				ServerName = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(DatabaseName, 1, colonpos - 1);
				DatabasePath = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(DatabaseName, colonpos + 1, DatabaseName?.Length ?? 0);
			}
		}
		else
		{
			colonpos = Elrevia.Delphi.System.Unit.Pos(":", DatabaseName);
			if (colonpos == 0 || (colonpos == 2))
			{
				DatabasePath = DatabaseName;
				ServerName = "";
				Protocol = "Local";
			}
			else
			{
				atpos = Elrevia.Delphi.System.Unit.Pos("@", DatabaseName);
				if (atpos == 0)
				{
					Protocol = "TCP";
					ServerName = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(DatabaseName, 1, colonpos - 1);
					DatabasePath = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(DatabaseName, colonpos + 1, DatabaseName?.Length ?? 0);
				}
				else
				{
					Protocol = "SPX";
					ServerName = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(DatabaseName, 1, atpos - 1);
					DatabasePath = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(DatabaseName, atpos + 1, DatabaseName?.Length ?? 0);
				}
			}
		}
	
	}

	public static void InitializeDefaults()
	{
		CopyMasterFieldToDetail = false;
	}
	
	static Unit()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBCommon.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBXConst.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IB.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.WinUtils.Unit).TypeHandle);
		InitializeDefaults();
	}
	}
}
