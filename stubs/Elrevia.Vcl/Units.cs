// Stand-in for the component library's small routine units: Math, StrUtils, DateUtils and MaskUtils.
using System;
using System.Text;

namespace Elrevia.Vcl.Math
{
    public class Unit
    {
        public static int Max(int A, int B) => A > B ? A : B;
        public static long Max(long A, long B) => A > B ? A : B;
        public static double Max(double A, double B) => A > B ? A : B;
        public static int Min(int A, int B) => A < B ? A : B;
        public static long Min(long A, long B) => A < B ? A : B;
        public static double Min(double A, double B) => A < B ? A : B;

        /// <summary>Zero within Epsilon; 0 picks a tolerance of 1E-12 times 1000.</summary>
        public static bool IsZero(double A, double Epsilon = 0) => System.Math.Abs(A) <= (Epsilon == 0 ? 1E-12 : Epsilon);
    }
}

namespace Elrevia.Vcl.StrUtils
{
    public class Unit
    {
        public static string LeftStr(string AText, int ACount) => Elrevia.Delphi.System.Unit.Copy(AText, 1, ACount);
        /// <summary>1-based position of the first character of S, at or after StartIdx, that is in Delimiters; 0 when none is.</summary>
        public static int FindDelimiter(string Delimiters, string S, int StartIdx = 1)
        {
            for (int i = System.Math.Max(StartIdx, 1); i <= (S?.Length ?? 0); i++)
                if ((Delimiters ?? "").IndexOf(S[i - 1]) >= 0) return i;
            return 0;
        }
        /// <summary>1-based position of SubStr in S at or after Offset; 0 when absent.</summary>
        public static int PosEx(string SubStr, string S, int Offset = 1)
        {
            if (string.IsNullOrEmpty(SubStr) || S == null || Offset < 1 || Offset > S.Length) return 0;
            return S.IndexOf(SubStr, Offset - 1, StringComparison.Ordinal) + 1;
        }

        public static string RightStr(string AText, int ACount)
        {
            int len = AText?.Length ?? 0;
            return ACount >= len ? AText ?? "" : Elrevia.Delphi.System.Unit.Copy(AText, len - ACount + 1, ACount);
        }
    }
}

namespace Elrevia.Vcl.DateUtils
{
    public class Unit
    {
        public static int DaysInAMonth(int AYear, int AMonth) => DateTime.DaysInMonth(AYear, AMonth);
    }
}

namespace Elrevia.Vcl.MaskUtils
{
    /// <summary>Marks a string property that holds an edit mask.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class TEditMaskAttribute : Attribute { }

    public class Unit
    {
        /// <summary>
        /// Lays Value into an edit mask "mask;keep-literals;blank": L l A a C c 0 9 # take a character of Value (the
        /// blank character when it runs out), &gt; and &lt; change the case, \ quotes, : and / are the time and date
        /// separators, and other characters are literals (skipped in Value when it holds the literals).
        /// </summary>
        public static string FormatMaskText(string EditMask, string Value)
        {
            string[] parts = (EditMask ?? "").Split(';');
            string mask = parts[0];
            bool keepLiterals = parts.Length < 2 || parts[1] != "0";
            char blank = parts.Length > 2 && parts[2].Length > 0 ? parts[2][0] : ' ';
            var sb = new StringBuilder();
            int v = 0, caseMode = 0;
            Value = Value ?? "";
            for (int i = 0; i < mask.Length; i++)
            {
                char m = mask[i];
                if (m == '!') continue;
                if (m == '>') { caseMode = i + 1 < mask.Length && mask[i + 1] == '<' ? 0 : 1; if (caseMode == 0) i++; continue; }
                if (m == '<') { caseMode = -1; continue; }
                if ("LlAaCc09#".IndexOf(m) >= 0)
                {
                    char ch = v < Value.Length ? Value[v++] : blank;
                    sb.Append(caseMode > 0 ? char.ToUpper(ch) : caseMode < 0 ? char.ToLower(ch) : ch);
                    continue;
                }
                string literal = m == '\\' && i + 1 < mask.Length ? mask[++i].ToString() : m == ':' ? SysUtils.Unit.TimeSeparator
                    : m == '/' ? SysUtils.Unit.DateSeparator : m == '_' ? " " : m.ToString();
                sb.Append(literal);
                if (keepLiterals && string.CompareOrdinal(Value, v, literal, 0, literal.Length) == 0) v += literal.Length;
            }
            return sb.ToString();
        }
    }
}
