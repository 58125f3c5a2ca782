/*
 * Supplies Delphi-style helpers for strings, numbers, date-times, files and types on top of .NET.
 * Many string routines count positions from 1, use 0 for "not found", and subtract 1 at each .NET
 * string access. Date-times are carried as OLE Automation day numbers inside TDateTime, and
 * currency is converted through decimal scaled by 10,000. Several methods work in pairs: each Try
 * parser backs a throwing version, StringCollectionToString and StringCollectionSetText join and
 * split on CRLF, and StringCollectionSetCommaText reads comma text like that written by
 * StringCollectionToCommatext, handing quoted items to ExtractQuotedString.
 */
namespace Elrevia.Eco.Internal.BoldUtils
{
    using System;
    using Elrevia.Delphi.System;
    using Elrevia.Eco.Internal.BoldCommonConst;
    using Elrevia.Eco.Internal.BoldDefs;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.SysUtils;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;

    public class Unit
    {
        public static bool BoldRunningAsDesignTimePackage;
        /// <summary>
        /// These constants are chained: MinsPerDay is 24 × 60, SecsPerDay is 1440 × 60, and
        /// MSecsPerDay is 86400 × 1000. MSecsPerDay matches the divisor TryEncodeTime uses.
        /// </summary>
        public const byte HoursPerDay = 0x18;
        public const byte MinsPerHour = 60;
        public const byte SecsPerMin = 60;
        public const ushort MSecsPerSec = 0x3e8;
        public const ushort MinsPerDay = 0x5a0;
        public const uint SecsPerDay = 0x15180;
        public const uint MSecsPerDay = 0x5265c00;

        static Unit()
        {
            BoldRunningAsDesignTimePackage = false;
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldCommonConst.Unit).TypeHandle);
            civ();
        }

        /// <summary>
        /// Returns the 1-based position of the last character of S that appears in Delimiters, or 0
        /// when none does, because LastIndexOfAny returns -1. Example: delimiters ".\" with
        /// "a\b.txt" gives index 3, so the result is 4.
        /// </summary>
        public static int LastDelimiter([In] string Delimiters, [In] string S) =>
            S.LastIndexOfAny(Delimiters.ToCharArray()) + 1;

        /// <summary>
        /// A missing file gives TDateTime -1, so callers must test for that value before using the
        /// result as a date. Otherwise the result is the local last-write time as an OLE Automation
        /// date.
        /// </summary>
        public static TDateTime FileTimeStamp([In] string FileName)
        {
            if (!FileExists(FileName))
            {
                return (TDateTime)(-1);
            }
            return (TDateTime)File.GetLastWriteTime(FileName).ToOADate();
        }

        /// <summary>
        /// Builds the time as a fraction of a day; out-of-range parts leave time at its default and
        /// return false. Only upper bounds are checked because the parts are unsigned. Example:
        /// 6:00:00.000 gives 21,600,000 / 86,400,000 = 0.25, and 23:59:59.999 gives 86,399,999 ms,
        /// just below 1.
        /// </summary>
        internal static bool TryEncodeTime(ushort hour, ushort min, ushort sec, ushort msec, out TDateTime time)
        {
            bool result = false;
            time = default(TDateTime);
            if ((hour < 0x18) && (min < 60) && (sec < 60) && (msec < 0x3e8))
            {
                time = (TDateTime)((uint)((hour * 3600000) + (min * 60000) + (sec * 1000) + msec) / 86400000.0);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Throws EConvertError whenever TryEncodeTime rejects a part, for example hour 24 or msec
        /// 1000.
        /// </summary>
        public static TDateTime EncodeTime(ushort Hour, ushort Min, ushort Sec, ushort MSec)
        {
            TDateTime time;
            if (!TryEncodeTime(Hour, Min, Sec, MSec, out time))
            {
                throw new EConvertError("");
            }
            return time;
        }

        /// <summary>
        /// The three converters read TDateTime as an OLE Automation date and format it for the
        /// current culture. DateToStr keeps only the date and TimeToStr only the time.
        /// </summary>
        public static string DateToStr([In] TDateTime DateTime) => System.DateTime.FromOADate((double)DateTime).ToShortDateString();

        public static string TimeToStr([In] TDateTime DateTime) => System.DateTime.FromOADate((double)DateTime).ToLongTimeString();

        public static string DateTimeToStr([In] TDateTime DateTime) => System.DateTime.FromOADate((double)DateTime).ToString("");

        public static string LongLoggableTimeStamp() =>
            (System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToLongTimeString());

        /// <summary>
        /// Obj is passed by ref so the caller's own variable is null once TObjectHelper.Free has
        /// handled the object.
        /// </summary>
        public static void FreeAndNil(ref object Obj)
        {
            TObjectHelper.Free(Obj);
            Obj = null;
        }

        /// <summary>
        /// Splits the value into the whole part from op_Trunc and the leftover fraction. It
        /// rebuilds a count of ten-thousandths, which FromOACurrency turns into a decimal. Example:
        /// 12.3456 gives whole 12 and fraction 0.3456, so 120000 + 3456 = 123456, which becomes
        /// 12.3456m.
        /// </summary>
        internal static decimal CurrencyToDecimal([In] Currency value)
        {
            long whole = Currency.op_Trunc(value);
            Currency fraction = value - (Currency)whole;
            return decimal.FromOACurrency((whole * 0x2710L) + Currency.op_Trunc(fraction * (Currency)0x2710));
        }

        internal static Currency DecimalToCurrency([In] decimal value)
        {
            // ToOACurrency scales by 10,000 into a long and throws OverflowException outside the
            // OLE currency range. Dividing by 10000.0 then gives the value back as a double before
            // the cast. Example: 12.3456m gives 123456, which gives 12.3456.
            return (Currency)((double)decimal.ToOACurrency(value) / 10000.0);
        }

        /// <summary>
        /// The pattern allows up to four decimals and drops trailing zeros and a bare point, so
        /// 12.5 gives "12.5" and 3 gives "3".
        /// </summary>
        public static string CurrToStr(Currency Value) => CurrencyToDecimal(Value).ToString("0.####");

        /// <summary>
        /// Converts the double value directly with the general format of the current culture.
        /// </summary>
        public static string FloatToStr([Extended] double Value) => Value.ToString();

        /// <summary>
        /// NumberStyles.Any with the current culture accepts signs, currency symbols, group
        /// separators, parentheses and exponents. Any exception, including the overflow raised by
        /// DecimalToCurrency, gives false with value left at its default.
        /// </summary>
        internal static bool TryStrToCurr([In] string text, out Currency value)
        {
            bool result;
            value = default(Currency);
            try
            {
                value = DecimalToCurrency(decimal.Parse(text, NumberStyles.Any, NumberFormatInfo.CurrentInfo));
                result = true;
            }
            catch (System.Exception)
            {
                result = false;
            }
            return result;
        }

        public static Currency StrToCurr([In] string S)
        {
            Currency value;
            if (!TryStrToCurr(S, out value))
            {
                throw new EConvertError("");
            }
            return value;
        }

        /// <summary>
        /// Uses the same styles and culture as TryStrToCurr, but double.TryParse reports failure
        /// without throwing.
        /// </summary>
        internal static bool TryStrToFloat([In] string text, out double value) => double.TryParse(text, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out value);

        [return: Extended]
        public static double StrToFloat([In] string S)
        {
            double value;
            if (!TryStrToFloat(S, out value))
            {
                throw new EConvertError("");
            }
            return value;
        }

        /// <summary>
        /// Matching runs on searchText, which is upper-cased for rfIgnoreCase, while the output is
        /// copied from the untouched S, so unreplaced text keeps its casing. Each pass appends the
        /// text before the match and NewPattern, then cuts the match from both strings. Without
        /// rfReplaceAll only the first match is replaced. Example: "aXbx" with "x" to "-" and both
        /// flags gives "a-b-".
        /// </summary>
        public static string StringReplace([In] string S, [In] string OldPattern, [In] string NewPattern, TReplaceFlags Flags)
        {
            int position;
            StringBuilder builder;
            string searchText;
            string remaining;
            string pattern;
            if ((Flags & TReplaceFlags.rfIgnoreCase) != 0)
            {
                searchText = UpperCase(S);
                pattern = UpperCase(OldPattern);
            }
            else
            {
                searchText = S;
                pattern = OldPattern;
            }
            remaining = S;
            builder = new StringBuilder();
            while (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(searchText, "") != 0)
            {
                // The result is treated as a 1-based match position. A match at 2 copies one
                // character of remaining before NewPattern, and 0 copies the rest of remaining
                // unchanged and ends.
                position = Elrevia.Delphi.System.Unit.Pos(pattern, searchText);
                if (position == 0)
                {
                    builder.Append(remaining);
                    break;
                }
                builder.Append(remaining, 0, position - 1);
                builder.Append(NewPattern);
                // Both strings advance past the match by the pattern length. This keeps them
                // aligned, so later positions found in searchText still index the same characters
                // in remaining.
                remaining = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(remaining, position + (OldPattern?.Length ?? 0), 0x7fffffff);
                if ((Flags & TReplaceFlags.rfReplaceAll) == 0)
                {
                    builder.Append(remaining);
                    break;
                }
                searchText = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(searchText, position + (pattern?.Length ?? 0), 0x7fffffff);
            }
            return builder.ToString();
        }

        public static bool FileExists([In] string FileName) => File.Exists(FileName);

        /// <summary>
        /// Unlike BoldTrim, which strips every character up to space, string.Trim removes only
        /// Unicode white space. Control characters such as \x01 therefore stay here.
        /// </summary>
        public static string Trim([In] string s)
        {
            if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(s, "") == 0)
            {
                return "";
            }
            return s.Trim();
        }

        /// <summary>
        /// The two AnsiStrings go through the same helper before the culture-aware string.Compare.
        /// The true argument makes AnsiCompareText ignore case, and AnsiCompareStr passes false.
        /// The result is negative, zero or positive.
        /// </summary>
        public static int AnsiCompareText([In] AnsiString S1, [In] AnsiString S2) => string.Compare(Elrevia.Delphi.System.Unit.__n295aa26e710f203661a48328(S1.Data), Elrevia.Delphi.System.Unit.__n295aa26e710f203661a48328(S2.Data), true);

        public static int AnsiCompareStr([In] AnsiString S1, [In] AnsiString S2) => string.Compare(Elrevia.Delphi.System.Unit.__n295aa26e710f203661a48328(S1.Data), Elrevia.Delphi.System.Unit.__n295aa26e710f203661a48328(S2.Data), false);

        public static bool AnsiSameText([In] AnsiString S1, [In] AnsiString S2) => (AnsiCompareText(S1, S2) == 0);

        public static string AnsiUpperCase([In] string S) => S.ToUpper();

        public static string AnsiLowerCase([In] string S) => S.ToLower();

        public static string UpperCase([In] string S) => S.ToUpper();

        public static int MaxIntValue(int v1, int v2)
        {
            return (v1 < v2) ? v2 : v1;
        }

        public static int MinIntValue(int v1, int v2)
        {
            return (v1 > v2) ? v2 : v1;
        }

        public static double MaxValue(double v1, double v2)
        {
            return Math.Max(v1, v2);
        }

        public static double MinValue(double v1, double v2)
        {
            return Math.Min(v1, v2);
        }

        /// <summary>
        /// Math.Floor rounds toward negative infinity, so -1.5 gives -2 and 1.5 gives 1. The
        /// checked cast to long throws OverflowException for NaN or values outside long's range.
        /// </summary>
        public static int Floor(double v)
        {
            return (int)checked((long)Math.Round(Math.Floor(v)));
        }

        /// <summary>
        /// Accepts only ASCII '0' to '9', so digits from other scripts give false, unlike
        /// char.IsDigit.
        /// </summary>
        public static bool CharIsDigit(char ch)
        {
            int result;
            if ((ch < '0') || (ch > '9'))
            {
                result = 0;
            }
            else
            {
                result = 1;
            }
            return (result != 0);
        }

        /// <summary>
        /// Accepts only the ASCII letters A to Z and a to z, so accented or non-Latin letters give
        /// false.
        /// </summary>
        public static bool CharIsAlfaChar(char ch)
        {
            int result;
            if (((ch < 'A') || (ch > 'Z')) && ((ch < 'a') || (ch > 'z')))
            {
                result = 0;
            }
            else
            {
                result = 1;
            }
            return (result != 0);
        }

        /// <summary>
        /// Returns fixed English words whatever the current culture.
        /// </summary>
        public static string BooleanToString(bool BoolValue)
        {
            if (BoolValue)
            {
                return "True";
            }
            return "False";
        }

        /// <summary>
        /// Joins the items with Separator and wraps the result in PreString and PostString, but
        /// only when the list has items. An empty list gives "" without the wrappers. Example:
        /// ["a","b"] with "," "(" ")" gives "(a,b)".
        /// </summary>
        public static string BoldSeparateStringList(TStringList strings, [In] string Separator, [In] string PreString, [In] string PostString)
        {
            string result = "";
            if (strings.Count > 0)
            {
                // The loop stops one item before the end, so separators fall only between items.
                // The last item is appended after the loop.
                int lastButOne = strings.Count - 2;
                for (int i = 0; i <= lastButOne; i++)
                {
                    result = result + strings.get_Strings(i) + Separator;
                }
                result += strings.get_Strings(strings.Count - 1);
            }
            else
            {
                result = "";
            }
            if (strings.Count > 0)
            {
                result = PreString + result + PostString;
            }
            return result;
        }

        /// <summary>
        /// Gives the same result as BoldSeparateStringList for a StringCollection, built with a
        /// StringBuilder. An empty collection returns "" with no PreString or PostString.
        /// </summary>
        public static string BoldSeparateStringCollection(StringCollection strings, [In] string Separator, [In] string PreString, [In] string PostString)
        {
            StringBuilder result = new StringBuilder();
            if (strings.Count > 0)
            {
                result.Append(PreString);
                int lastButOne = strings.Count - 2;
                for (int i = 0; i <= lastButOne; i++)
                {
                    result.Append(strings[i]);
                    result.Append(Separator);
                }
                result.Append(strings[(strings.Count - 1)]);
                result.Append(PostString);
            }
            return result.ToString();
        }

        internal static bool IsLineBreakChar(char ch)
        {
            int result;
            if ((ch != '\r') && (ch != '\n'))
            {
                result = 0;
            }
            else
            {
                result = 1;
            }
            return (result != 0);
        }

        /// <summary>
        /// Space, comma and equals sign are the only characters after which BoldAppendToStrings may
        /// break a line longer than 80 characters.
        /// </summary>
        internal static bool IsWrapChar(char ch)
        {
            switch (ch)
            {
                case ' ':
                case ',':
                case '=':
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Appends aString to the last line, or to a new line, and then wraps that line so every
        /// line stays within 80 characters where a break point exists. Example: an 85-character
        /// line whose 70th character is a space keeps its first 70 characters, and the remaining 15
        /// become a new line. BeginUpdate and EndUpdate bracket the whole change.
        /// </summary>
        public static void BoldAppendToStrings(TStrings strings, [In] string aString, [In] bool ForceNewLine)
        {
            strings.BeginUpdate();
            try
            {
                string text = aString;
                int length = (text?.Length ?? 0);
                // Each CR or LF is located at 1-based i and passed as 0-based index i - 1, with a
                // space, to the helper. The helper works on the local copy text, so the caller's
                // aString is not affected.
                for (int i = 1; i <= length; i++)
                {
                    if (IsLineBreakChar(text[i - 1]))
                    {
                        Elrevia.Delphi.System.Unit.__ncafe2d68e7e29d260da0ace1(ref text, i - 1, ' ');
                    }
                }
                int lineIndex = (strings.Count - 1);
                // An empty list (index -1) or ForceNewLine starts a fresh line. Otherwise the text
                // joins the current last line.
                if ((lineIndex == -1) | ForceNewLine)
                {
                    strings.Add("");
                    lineIndex++;
                }
                strings.set_Strings(lineIndex, strings.get_Strings(lineIndex) + text);
                // lineIndex is always the last line here, so the Add below creates the line right
                // after it. Incrementing lineIndex then wraps that new line again if it still
                // exceeds 80 characters.
                while ((strings.get_Strings(lineIndex)?.Length ?? 0) > 80)
                {
                    int breakPos = 80;
                    // The scan moves back from character 80 to the nearest wrap character. If
                    // there is none in the first 80, breakPos stops at 1.
                    while (!IsWrapChar(strings.get_Strings(lineIndex)[(breakPos - 1)]) && (breakPos > 1))
                    {
                        breakPos--;
                    }
                    strings.Add(Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(strings.get_Strings(lineIndex), breakPos + 1, 0x10000));
                    strings.set_Strings(lineIndex, Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(strings.get_Strings(lineIndex), 1, breakPos));
                    lineIndex++;
                }
            }
            finally
            {
                // EndUpdate runs in finally so it is always paired with BeginUpdate, even when an
                // exception interrupts the append.
                strings.EndUpdate();
            }
        }

        /// <summary>
        /// Strips every character up to and including space from both ends, control characters
        /// included. If nothing needs stripping, the same string instance is returned. Null or
        /// all-blank input gives "". Example: "  ab\t" gives first 3 and last 4, so the result is
        /// "ab".
        /// </summary>
        public static string BoldTrim([In] string S)
        {
            int length = (S?.Length ?? 0);
            int last = length;
            int first = 1;
            while ((first <= last) && (S[first - 1] <= ' '))
            {
                first++;
            }
            if (first > last)
            {
                return "";
            }
            // No bound check is needed because the first loop stopped at a character above space,
            // so this scan cannot pass it.
            while (S[last - 1] <= ' ')
            {
                last--;
            }
            if ((first > 1) || (last < length))
            {
                return Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(S, first, (last - first) + 1);
            }
            return S;
        }

        /// <summary>
        /// Returns 0 for blank text and for a bare "n" or "*". Text without ".." is otherwise
        /// parsed whole, defaulting to 0. With "..", the text before it is parsed, defaulting to
        /// -1. Examples: "1..*" gives 1, "3" gives 3, and "x..3" gives -1.
        /// </summary>
        public static int GetLowerLimitForMultiplicity([In] string Multiplicity)
        {
            int rangePos = Elrevia.Delphi.System.Unit.Pos("..", Multiplicity);
            if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(Trim(Multiplicity), "") == 0)
            {
                return 0;
            }
            else if (rangePos == 0)
            {
                if ((Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(Multiplicity, "n") == 0) || (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(Multiplicity, "*") == 0))
                {
                    return 0;
                }
                else
                {
                    return Elrevia.Vcl.SysUtils.Unit.StrToIntDef(Trim(Multiplicity), 0);
                }
            }
            else
            {
                return Elrevia.Vcl.SysUtils.Unit.StrToIntDef(Trim(Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(Multiplicity, 1, (rangePos - 1))), -1);
            }
        }

        /// <summary>
        /// Returns 1 for blank text. The part after "..", or the whole text when there is no "..",
        /// is trimmed. "n", "*" or any unparsable text gives int.MaxValue. Examples: "0..*" and
        /// "1..x" give int.MaxValue, "1..5" gives 5, and "3" gives 3.
        /// </summary>
        public static int GetUpperLimitForMultiplicity([In] string Multiplicity)
        {
            int upperLimit;
            if ((Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(Multiplicity, "") == 0) || (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(BoldTrim(Multiplicity), "") == 0))
            {
                upperLimit = 1;
            }
            else
            {
                int rangePos = Elrevia.Delphi.System.Unit.Pos("..", Multiplicity);
                string upperText;
                if (rangePos == 0)
                {
                    upperText = Multiplicity;
                }
                else
                {
                    // Starting at rangePos + 2 skips both dots, so in "0..5" the two dots sit at 2
                    // and 3 and the upper text starts at 4.
                    upperText = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(Multiplicity, (rangePos + 2), 0x7fffffff);
                }
                upperText = Trim(upperText);
                if ((Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(upperText, "n") == 0) || (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(upperText, "*") == 0))
                {
                    upperLimit = 0x7fffffff;
                }
                else
                {
                    upperLimit = Elrevia.Vcl.SysUtils.Unit.StrToIntDef(upperText, 0x7fffffff);
                }
            }
            // A negative parsed value, as from "-2" or "0..-1", is treated as unbounded.
            if (upperLimit < 0)
            {
                upperLimit = 0x7fffffff;
            }
            return upperLimit;
        }

        public static int CharCount(char c, [In] string s)
        {
            int count = 0;
            // Null text has length 0, so it counts no matches.
            int length = (s?.Length ?? 0);
            for (int i = 0; i < length; i++)
            {
                if (s[i] == c)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// A null source gives a new empty list rather than null. The caller owns the returned
        /// list.
        /// </summary>
        public static TStringList StringCollectionToStringList(StringCollection strCollection)
        {
            TStringList result = new TStringList();
            if (strCollection != null)
            {
                int count = strCollection.Count;
                for (int i = 0; i < count; i++)
                {
                    result.Add(strCollection[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// A null source gives a new empty collection rather than null.
        /// </summary>
        public static StringCollection StringListToStringCollection(TStringList strList)
        {
            StringCollection result = new StringCollection();
            if (strList != null)
            {
                int count = strList.Count;
                for (int i = 0; i < count; i++)
                {
                    result.Add(strList.get_Strings(i));
                }
            }
            return result;
        }

        public static void StringCollectionToUpper(StringCollection strCollection)
        {
            if (strCollection != null)
            {
                int count = strCollection.Count;
                for (int i = 0; i < count; i++)
                {
                    // Changes the items in place, using current-culture upper-casing.
                    strCollection[i] = strCollection[i].ToUpper();
                }
            }
        }

        /// <summary>
        /// Produces comma text. Embedded double quotes are doubled, and an item is wrapped in
        /// double quotes when it contains a comma, a space, a single quote or a double quote. For example,
        /// [a, b,c, say "hi"] gives a,"b,c","say ""hi""".
        /// </summary>
        public static string StringCollectionToCommatext(StringCollection strCollection)
        {
            // The capacity is only an initial size hint and does not affect the text produced.
            StringBuilder result = new StringBuilder(((strCollection.Count << 1) + strCollection.ToString().Length));
            int count = strCollection.Count;
            for (int i = 0; i < count; i++)
            {
                string item = strCollection[i].Replace("\"", "\"\"");
                if ((item.IndexOf(',') > -1) || (item.IndexOf(' ') > -1) || ((item.IndexOf('\'') > -1) || (item.IndexOf('"') > -1)))
                {
                    item = "\"" + item + "\"";
                }
                result.Append(item);
                // The comma is appended only between items, so an empty collection gives "" and
                // there is no trailing comma.
                if (i < (strCollection.Count - 1))
                {
                    result.Append(',');
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Every item, the last included, is followed by CRLF. StringCollectionSetText reads this
        /// back without adding an empty final item.
        /// </summary>
        public static string StringCollectionToString(StringCollection strCol)
        {
            StringBuilder result = new StringBuilder();
            int count = strCol.Count;
            for (int i = 0; i < count; i++)
            {
                result.Append(strCol[i]);
                result.Append("\r\n");
            }
            return result.ToString();
        }

        public static void StringCollectionAppend(StringCollection targetCollection, StringCollection appendCollection)
        {
            int count = appendCollection.Count;
            for (int i = 0; i < count; i++)
            {
                targetCollection.Add(appendCollection[i]);
            }
        }

        /// <summary>
        /// Splits Value on CRLF into the cleared collection. Trailing text without a CRLF becomes a
        /// last item, but a trailing CRLF adds no empty item. Example: "a\r\nb\r\n" finds CRLF at 2
        /// and adds "a", then finds it at 5 and adds "b". start becomes 7, which is past the length
        /// of 6, so nothing more is added.
        /// </summary>
        public static void StringCollectionSetText(StringCollection strCol, string Value)
        {
            strCol.Clear();
            int start = 1;
            int lineEnd = Elrevia.Delphi.System.Unit.Pos("\r\n", Value);
            while (lineEnd > 0)
            {
                strCol.Add(Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(Value, start, lineEnd - start));
                start = lineEnd + 2;
                // IndexOf is 0-based, so start - 1 converts the 1-based start and + 1 converts the
                // hit back. A miss (-1) becomes 0 and ends the loop.
                lineEnd = Value.IndexOf("\r\n", start - 1) + 1;
            }
            if (start <= (Value?.Length ?? 0))
            {
                strCol.Add(Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(Value, start, (((Value?.Length ?? 0) - start) + 1)));
            }
        }

        /// <summary>
        /// position is 1-based and must point at the opening quote, or "" is returned. A doubled
        /// quote inside yields one quote. On return, position is just past the closing quote.
        /// Example: "a""b",x from position 1 gives a"b and leaves position at 7, the comma.
        /// </summary>
        internal static string ExtractQuotedString([In] string text, char quote, ref int position)
        {
            if ((Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(text, "") == 0) || (text[position - 1] != quote))
            {
                return "";
            }
            StringBuilder result = new StringBuilder();
            int length = (text?.Length ?? 0);
            bool done = false;
            position++;
            int start = position;
            while ((position <= length) && !done)
            {
                if (text[position - 1] == quote)
                {
                    // A quote at the last character, or one not followed by another quote, closes
                    // the item. Testing position == length first keeps text[position] inside the
                    // string.
                    if ((position == length) || (text[position] != quote))
                    {
                        result.Append(Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(text, start, position - start));
                        done = true;
                    }
                    else
                    {
                        position++;
                        result.Append(Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(text, start, position - start));
                        start = position + 1;
                    }
                }
                position++;
            }
            return result.ToString();
        }

        /// <summary>
        /// Clears strCol and fills it from comma text. Blanks (\x01 up to space) around items and
        /// commas are skipped. Quoted items may contain commas and spaces. Example: a, "b c" gives
        /// "a" and "b c". A comma at the very end adds an empty item, so "a," gives "a" and "".
        /// </summary>
        public static void StringCollectionSetCommaText(StringCollection strCol, string Value)
        {
            strCol.Clear();
            int length = Value.Length;
            int position = 1;
            while ((position <= length) && (Value[position - 1] >= '\x01') && (Value[position - 1] <= ' '))
            {
                position++;
            }
            if (position <= length)
            {
                do
                {
                    string item;
                    if (Value[(position - 1)] == '"')
                    {
                        item = ExtractQuotedString(Value, '"', ref position);
                    }
                    else
                    {
                        int start = position;
                        // An unquoted item ends at a comma or at any character up to space, so "a
                        // b" yields two items, "a" and "b".
                        while ((position <= length) && ((Value[(position - 1)] > ' ') && (Value[(position - 1)] != ',')))
                        {
                            position++;
                        }
                        item = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(Value, start, position - start);
                    }
                    strCol.Add(item);
                    while ((position <= length) && (Value[position - 1] >= '\x01') && (Value[position - 1] <= ' '))
                    {
                        position++;
                    }
                    if ((position <= length) && (Value[(position - 1)] == ','))
                    {
                        // Only a comma that is the last character adds the empty item here. Commas
                        // followed by more text rely on the next pass to add their item.
                        if ((position + 1) > length)
                        {
                            strCol.Add("");
                        }
                        do
                        {
                            position++;
                        }
                        while ((position <= length) && (Value[position - 1] >= '\x01') && (Value[position - 1] <= ' '));
                    }
                }
                while (position <= length);
            }
        }

        /// <summary>
        /// Matches the exact runtime type only, so an instance of a subclass gives false. A null o
        /// throws NullReferenceException.
        /// </summary>
        public static bool IsOfType(object o, Type t) => object.Equals(o.GetType(), t);

        /// <summary>
        /// True when the types are equal or type1 derives from type2. IsSubclassOf does not cover
        /// implemented interfaces, so an interface type2 gives false unless it equals type1.
        /// </summary>
        public static bool IsSameOrSubtype(Type type1, Type type2)
        {
            int result;
            if (!object.Equals(type1, type2) && !type1.IsSubclassOf(type2))
            {
                result = 0;
            }
            else
            {
                result = 1;
            }
            return (result != 0);
        }

        /// <summary>
        /// FullName includes the namespace, for example "System.String" rather than "String".
        /// </summary>
        public static string TypeName(Type aType) => aType.FullName;

        public static string TypeName(object aObject) => TObjectHelper.ClassName(Elrevia.Delphi.System.Unit.__nd4cd7ea24a2e75b168225417(aObject.GetType().TypeHandle));

        public static Type TypeOfObject(object aObject) => aObject.GetType();

        public static void civ()
        {
        }
    }
}
