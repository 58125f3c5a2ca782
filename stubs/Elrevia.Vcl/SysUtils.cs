// Stand-in for the component library's SysUtils unit: the format settings (fixed here to English defaults, as
// the host's locale would set them), Format, number and date conversions and formats, time stamps, string
// routines, GUIDs and the exception helpers.
using System;
using System.Globalization;
using System.Text;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.SysUtils
{
    public enum TFloatFormat { ffGeneral, ffExponent, ffFixed, ffNumber, ffCurrency }

    [Flags]
    public enum TReplaceFlags { rfReplaceAll = 1, rfIgnoreCase = 2 }

    public struct TTimeStamp
    {
        public int Time;
        public int Date;
    }

    public struct TSysLocale
    {
        public bool FarEast;
        public bool MiddleEast;
        public int PriLangID;
    }

    public class EAbort : Exception { public EAbort(string msg) : base(msg) { } }
    public class EOutOfResources : Exception { public EOutOfResources(string msg) : base(msg) { } }
    /// <summary>The runtime's failed assertion, under the name the SysUtils unit gives it.</summary>
    public class EAssertionFailed : Elrevia.Delphi.System.EAssertionFailed { public EAssertionFailed(string msg) : base(msg) { } }

    public static class ExceptionHelper
    {
        static Exception Create(ClassReference Self, string Msg) =>
            (Exception)Activator.CreateInstance(Self.InstanceType, new object[] { Msg });
        public static Exception CreateFmt(ClassReference Self, string Msg, params object[] Args) => Create(Self, Unit.Format(Msg, Args));
        public static Exception CreateHelp(ClassReference Self, string Msg, int AHelpContext)
        {
            Exception e = Create(Self, Msg);
            // The help context is kept in Exception.Data under this key, unlike the library, whose
            // exceptions carry it in a HelpContext property.
            e.Data["HelpContext"] = AHelpContext;
            return e;
        }
        public static Exception CreateFmtHelp(ClassReference Self, string Msg, object[] Args, int AHelpContext) => CreateHelp(Self, Unit.Format(Msg, Args), AHelpContext);
        public static int HResult(Exception Self) => Self.HResult;
    }

    public partial class Unit
    {
        /// <summary>Line breaks made all CR LF (or all LF).</summary>
        public static string AdjustLineBreaks(string S, Elrevia.Delphi.System.TTextLineBreakStyle Style = Elrevia.Delphi.System.TTextLineBreakStyle.tlbsCRLF)
        {
            string lf = (S ?? "").Replace("\r\n", "\n").Replace('\r', '\n');
            return Style == Elrevia.Delphi.System.TTextLineBreakStyle.tlbsCRLF ? lf.Replace("\n", "\r\n") : lf;
        }
        public static string DecimalSeparator = ".";
        public static string ThousandSeparator = ",";
        public static string DateSeparator = "/";
        public static string TimeSeparator = ":";
        public static string ListSeparator = ",";
        public static string CurrencyString = "$";
        public static byte CurrencyFormat = 0;
        public static byte NegCurrFormat = 0;
        public static byte CurrencyDecimals = 2;
        public static string ShortDateFormat = "M/d/yyyy";
        public static string LongDateFormat = "dddd, MMMM d, yyyy";
        public static string ShortTimeFormat = "h:nn AMPM";
        public static string LongTimeFormat = "h:nn:ss AMPM";
        public static string TimeAMString = "AM";
        public static string TimePMString = "PM";
        public static TSysLocale SysLocale;

        /// <summary>TDateTime 0 is 30 Dec 1899; a time stamp counts days from 1 Jan 0001 (day 1).</summary>
        public const int DateDelta = 693594;
        public const int MSecsPerDay = 86400000;

        static NumberFormatInfo Numbers()
        {
            var nfi = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
            nfi.NumberDecimalSeparator = DecimalSeparator;
            nfi.NumberGroupSeparator = ThousandSeparator;
            return nfi;
        }

        static string Error(string key, params object[] args) =>
            Format(Elrevia.Delphi.System.Unit.LoadResString(typeof(SysConst.Unit), key), args);

        // ---- Format ----

        /// <summary>Delphi's Format: %[index:][-][width][.prec]type with d u x e f g n m p s; %% is a percent sign.</summary>
        public static string Format(string Fmt, object[] Args)
        {
            Args = Args ?? new object[0];
            var sb = new StringBuilder();
            int argIndex = 0, i = 0, n = Fmt?.Length ?? 0;
            while (i < n)
            {
                char c = Fmt[i++];
                if (c != '%') { sb.Append(c); continue; }
                if (i < n && Fmt[i] == '%') { sb.Append('%'); i++; continue; }
                int start = i;
                int? num = ReadNumber(Fmt, ref i, Args, ref argIndex);
                if (i < n && Fmt[i] == ':') { argIndex = num ?? 0; i++; num = null; }
                bool left = false;
                if (i < n && Fmt[i] == '-') { left = true; i++; }
                int? width = num ?? ReadNumber(Fmt, ref i, Args, ref argIndex);
                int? prec = null;
                if (i < n && Fmt[i] == '.') { i++; prec = ReadNumber(Fmt, ref i, Args, ref argIndex) ?? 0; }
                if (i >= n) throw new EConvertError(Error(SysConst.Unit.SInvalidFormat, Fmt));
                char type = char.ToLowerInvariant(Fmt[i++]);
                if (argIndex >= Args.Length) throw new EConvertError(Error(SysConst.Unit.SArgumentMissing, Fmt));
                string text = FormatArg(type, Args[argIndex++], prec, Fmt);
                if (width.HasValue && text.Length < width.Value) text = left ? text.PadRight(width.Value) : text.PadLeft(width.Value);
                sb.Append(text);
            }
            return sb.ToString();
        }

        static int? ReadNumber(string fmt, ref int i, object[] args, ref int argIndex)
        {
            if (i < fmt.Length && fmt[i] == '*') { i++; return Convert.ToInt32(args[argIndex++]); }
            int s = i;
            while (i < fmt.Length && char.IsDigit(fmt[i])) i++;
            return i > s ? int.Parse(fmt.Substring(s, i - s)) : (int?)null;
        }

        static string FormatArg(char type, object arg, int? prec, string fmt)
        {
            switch (type)
            {
                case 'd':
                case 'u':
                    {
                        if (!IsInteger(arg)) throw new EConvertError(Error(SysConst.Unit.SInvalidFormat, fmt));
                        long v = Convert.ToInt64(arg);
                        if (type == 'u' && v < 0) v = (long)(uint)v;
                        string digits = System.Math.Abs(v).ToString(CultureInfo.InvariantCulture);
                        if (prec.HasValue && digits.Length < prec.Value) digits = digits.PadLeft(prec.Value, '0');
                        return (v < 0 ? "-" : "") + digits;
                    }
                case 'x':
                    {
                        if (!IsInteger(arg)) throw new EConvertError(Error(SysConst.Unit.SInvalidFormat, fmt));
                        // The value is widened to 64 bits before hex conversion, so a negative int
                        // such as -1 gives sixteen F digits here. The library gives FFFFFFFF for a
                        // 32-bit integer.
                        string hex = Convert.ToInt64(arg).ToString("X");
                        return prec.HasValue && hex.Length < prec.Value ? hex.PadLeft(prec.Value, '0') : hex;
                    }
                case 'e': return FloatToStrF(ToFloat(arg, fmt), TFloatFormat.ffExponent, prec ?? 15, 3);
                case 'f': return FloatToStrF(ToFloat(arg, fmt), TFloatFormat.ffFixed, 18, prec ?? 2);
                case 'g': return FloatToStrF(ToFloat(arg, fmt), TFloatFormat.ffGeneral, prec ?? 15, 3);
                case 'n': return FloatToStrF(ToFloat(arg, fmt), TFloatFormat.ffNumber, 18, prec ?? 2);
                case 'm': return FloatToStrF(ToFloat(arg, fmt), TFloatFormat.ffCurrency, 18, prec ?? CurrencyDecimals);
                case 'p': return Convert.ToInt64(arg).ToString("X8");
                case 's':
                    {
                        string s = arg is byte[] shortString ? Elrevia.Delphi.System.Unit.ShortStringToString(shortString)
                            : arg is char[] chars ? new string(chars) : Convert.ToString(arg, CultureInfo.InvariantCulture) ?? "";
                        return prec.HasValue && s.Length > prec.Value ? s.Substring(0, prec.Value) : s;
                    }
            }
            throw new EConvertError(Error(SysConst.Unit.SInvalidFormat, fmt));
        }

        static bool IsInteger(object o) => o is int || o is long || o is short || o is byte || o is sbyte || o is ushort || o is uint || o is ulong;

        static double ToFloat(object o, string fmt)
        {
            if (o is string || o == null || o is bool) throw new EConvertError(Error(SysConst.Unit.SInvalidFormat, fmt));
            return Convert.ToDouble(o, CultureInfo.InvariantCulture);
        }

        public static void FmtStr(ref string Result, string Fmt, object[] Args) => Result = Format(Fmt, Args);

        // ---- numbers ----

        public static string IntToStr(int Value) => Value.ToString(CultureInfo.InvariantCulture);
        public static string IntToStr(long Value) => Value.ToString(CultureInfo.InvariantCulture);

        static bool TryParseInt(string s, out long v)
        {
            v = 0;
            s = s?.Trim();
            if (string.IsNullOrEmpty(s)) return false;
            bool neg = false;
            int i = 0;
            if (s[0] == '-' || s[0] == '+') { neg = s[0] == '-'; i = 1; }
            string body = s.Substring(i);
            if (body.StartsWith("$")) { if (!long.TryParse(body.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)) return false; }
            else if (body.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) { if (!long.TryParse(body.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)) return false; }
            else if (!long.TryParse(body, NumberStyles.None, CultureInfo.InvariantCulture, out v)) return false;
            if (neg) v = -v;
            return true;
        }

        public static bool TryStrToInt(string S, out int Value)
        {
            Value = 0;
            if (!TryParseInt(S, out long v) || v < int.MinValue || v > int.MaxValue) return false;
            Value = (int)v;
            return true;
        }

        public static int StrToIntDef(string S, int Default) => TryStrToInt(S, out int v) ? v : Default;

        public static int StrToInt(string S)
        {
            if (!TryStrToInt(S, out int v)) throw new EConvertError(Error(SysConst.Unit.SInvalidInteger, S));
            return v;
        }
        public static long StrToInt64(string S)
        {
            if (!TryParseInt(S, out long v)) throw new EConvertError(Error(SysConst.Unit.SInvalidInteger, S));
            return v;
        }
        public static ulong StrToUInt64(string S)
        {
            if (!ulong.TryParse(S?.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out ulong v)) throw new EConvertError(Error(SysConst.Unit.SInvalidInteger, S));
            return v;
        }

        public static bool TryStrToFloat(string S, out double Value) =>
            double.TryParse(S?.Trim(), NumberStyles.Float, Numbers(), out Value);
        public static double StrToFloat(string S)
        {
            if (!TryStrToFloat(S, out double v)) throw new EConvertError(Error(SysConst.Unit.SInvalidFloat, S));
            return v;
        }

        /// <summary>Delphi's FloatToStrF: Precision significant digits, Digits decimals (or exponent digits).</summary>
        public static string FloatToStrF(double Value, TFloatFormat Format, int Precision, int Digits)
        {
            if (double.IsNaN(Value)) return "NAN";
            if (double.IsPositiveInfinity(Value)) return "INF";
            if (double.IsNegativeInfinity(Value)) return "-INF";
            NumberFormatInfo nfi = Numbers();
            Precision = System.Math.Max(1, System.Math.Min(Precision, 18));
            int exponent = Value == 0 ? 0 : (int)System.Math.Floor(System.Math.Log10(System.Math.Abs(Value))) + 1;
            switch (Format)
            {
                case TFloatFormat.ffGeneral:
                    {
                        double rounded = double.Parse(Value.ToString("E" + (Precision - 1), CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        exponent = rounded == 0 ? 0 : (int)System.Math.Floor(System.Math.Log10(System.Math.Abs(rounded))) + 1;
                        if (exponent > Precision || exponent < -3)
                            return Exponent(rounded, Precision, System.Math.Max(Digits, 2), true, nfi);
                        return rounded.ToString("0." + new string('#', System.Math.Max(0, Precision - exponent)), nfi);
                    }
                case TFloatFormat.ffExponent:
                    return Exponent(Value, Precision, Digits, false, nfi);
                case TFloatFormat.ffFixed:
                case TFloatFormat.ffNumber:
                    if (exponent > Precision) return Exponent(Value, Precision, 3, true, nfi);
                    return Value.ToString((Format == TFloatFormat.ffNumber ? "#,##0" : "0") + (Digits > 0 ? "." + new string('0', System.Math.Min(Digits, 18)) : ""), nfi);
                default:
                    {
                        string number = System.Math.Abs(Value).ToString("#,##0" + (Digits > 0 ? "." + new string('0', System.Math.Min(Digits, 18)) : ""), nfi);
                        return Value < 0 && number.Trim('0', DecimalSeparator[0], ThousandSeparator[0]).Length > 0
                            ? AddNegCurrencySymbol(number, NegCurrFormat) : AddCurrencySymbol(number, CurrencyFormat);
                    }
            }
        }

        static string Exponent(double v, int precision, int digits, bool trim, NumberFormatInfo nfi)
        {
            string mant = new string(trim ? '#' : '0', System.Math.Max(0, precision - 1));
            string s = v.ToString("0." + mant + "E+" + new string('0', System.Math.Max(1, System.Math.Min(digits, 4))), nfi);
            return s.Replace(".E", "E");
        }

        public static string FloatToStr(double Value) => FloatToStrF(Value, TFloatFormat.ffGeneral, 15, 0);

        public static string CurrToStr(Currency Value) => FloatToStrF(Value, TFloatFormat.ffGeneral, 19, 0);
        public static string CurrToStrF(Currency Value, TFloatFormat Format, int Digits) => FloatToStrF(Value, Format, 19, Digits);
        public static string FormatCurr(string Format, Currency Value) => FormatFloat(Format, Value);

        public static bool TryStrToCurr(string S, out Currency Value)
        {
            Value = default;
            if (!decimal.TryParse(S?.Trim(), NumberStyles.Float, Numbers(), out decimal d) || d > 922337203685477.5807m || d < -922337203685477.5808m) return false;
            Value = d;
            return true;
        }

        /// <summary>Delphi's format masks: sections positive;negative;zero, with 0 # . , E+ and quoted text.</summary>
        public static string FormatFloat(string Format, double Value)
        {
            if (string.IsNullOrEmpty(Format)) return FloatToStr(Value);
            NumberFormatInfo nfi = Numbers();
            var sb = new StringBuilder();
            bool thousands = false;
            for (int i = 0; i < Format.Length; i++)
            {
                char c = Format[i];
                if (c == '"' || c == '\'')
                {
                    int j = Format.IndexOf(c, i + 1);
                    if (j < 0) j = Format.Length;
                    sb.Append('"').Append(Format, i + 1, j - i - 1).Append('"');
                    i = j;
                }
                else if (c == ',') thousands = true;
                else if (c == '\\' || c == '%' || c == '‰') sb.Append('\\').Append(c);
                else sb.Append(c);
            }
            string net = sb.ToString();
            if (thousands)
            {
                // Delphi groups the integer digits when a comma appears anywhere in the section.
                string[] sections = net.Split(';');
                for (int k = 0; k < sections.Length; k++)
                {
                    string sec = sections[k];
                    int first = sec.IndexOfAny(new[] { '0', '#' });
                    if (first >= 0) sections[k] = sec.Substring(0, first) + "#," + sec.Substring(first);
                }
                net = string.Join(";", sections);
            }
            return Value.ToString(net, nfi);
        }

        public static string AddCurrencySymbol(string Value, int CurrFormat) => AddCurrencySymbol(Value, CurrencyString, CurrFormat);

        /// <summary>Places the currency symbol as CurrencyFormat 0..3 says: $1, 1$, $ 1, 1 $.</summary>
        public static string AddCurrencySymbol(string Value, string CurrSymbol, int CurrFormat)
        {
            switch (CurrFormat)
            {
                case 0: return CurrSymbol + Value;
                case 1: return Value + CurrSymbol;
                case 2: return CurrSymbol + " " + Value;
                default: return Value + " " + CurrSymbol;
            }
        }

        public static string AddNegCurrencySymbol(string Value, int NegFormat) => AddNegCurrencySymbol(Value, CurrencyString, NegFormat);

        /// <summary>Places the symbol and the sign of a negative amount as NegCurrFormat 0..15 says.</summary>
        public static string AddNegCurrencySymbol(string Value, string CurrSymbol, int NegFormat)
        {
            string c = CurrSymbol;
            switch (NegFormat)
            {
                case 0: return "(" + c + Value + ")";
                case 1: return "-" + c + Value;
                case 2: return c + "-" + Value;
                case 3: return c + Value + "-";
                case 4: return "(" + Value + c + ")";
                case 5: return "-" + Value + c;
                case 6: return Value + "-" + c;
                case 7: return Value + c + "-";
                case 8: return "-" + Value + " " + c;
                case 9: return "-" + c + " " + Value;
                case 10: return Value + " " + c + "-";
                case 11: return c + " " + Value + "-";
                case 12: return c + " -" + Value;
                case 13: return Value + "- " + c;
                case 14: return "(" + c + " " + Value + ")";
                default: return "(" + Value + " " + c + ")";
            }
        }

        // ---- strings ----

        public static string Trim(string S) => (S ?? "").Trim(TrimChars());
        static char[] TrimChars() { var c = new char[33]; for (int i = 0; i <= 32; i++) c[i] = (char)i; return c; }
        /// <summary>
        /// ToLowerInvariant also lowers non-ASCII letters, unlike the library's LowerCase, which
        /// changes only A to Z.
        /// </summary>
        public static string LowerCase(string S) => (S ?? "").ToLowerInvariant();
        public static string WideUpperCase(string S) => (S ?? "").ToUpper(CultureInfo.CurrentCulture);
        public static int CompareStr(string S1, string S2) => string.CompareOrdinal(S1 ?? "", S2 ?? "");
        /// <summary>Compares with ASCII letters folded to upper case.</summary>
        public static int CompareText(string S1, string S2) => string.CompareOrdinal((S1 ?? "").ToUpperInvariant(), (S2 ?? "").ToUpperInvariant());
        /// <summary>
        /// This follows CompareText, which folds with ToUpperInvariant, so non-ASCII letters such
        /// as é and É compare equal here. The library's CompareText and SameText fold only a to z,
        /// whatever the summary above says.
        /// </summary>
        public static bool SameText(string S1, string S2) => CompareText(S1, S2) == 0;
        public static int AnsiCompareStr(string S1, string S2) => string.Compare(S1 ?? "", S2 ?? "", StringComparison.CurrentCulture);
        public static int AnsiCompareText(string S1, string S2) => string.Compare(S1 ?? "", S2 ?? "", StringComparison.CurrentCultureIgnoreCase);
        public static int AnsiCompareText(Elrevia.Delphi.System.AnsiString S1, Elrevia.Delphi.System.AnsiString S2) => AnsiCompareText(Elrevia.Delphi.System.Unit.StringOf(S1.Data), Elrevia.Delphi.System.Unit.StringOf(S2.Data));
        public static int WideCompareText(string S1, string S2) => AnsiCompareText(S1, S2);

        /// <summary>Removes the quotes around S and undoubles the quotes inside; S without a leading quote is returned as is.</summary>
        public static string DequotedStr(string S, char AQuote = '\'')
        {
            if (string.IsNullOrEmpty(S) || S[0] != AQuote) return S ?? "";
            var sb = new StringBuilder();
            int i = 1;
            while (i < S.Length)
            {
                if (S[i] == AQuote)
                {
                    if (i + 1 < S.Length && S[i + 1] == AQuote) { sb.Append(AQuote); i += 2; continue; }
                    break;
                }
                sb.Append(S[i++]);
            }
            return sb.ToString();
        }

        public static string StringReplace(string S, string OldPattern, string NewPattern, TReplaceFlags Flags)
        {
            if (string.IsNullOrEmpty(S) || string.IsNullOrEmpty(OldPattern)) return S ?? "";
            StringComparison cmp = (Flags & TReplaceFlags.rfIgnoreCase) != 0 ? StringComparison.CurrentCultureIgnoreCase : StringComparison.Ordinal;
            var sb = new StringBuilder();
            int pos = 0;
            while (pos <= S.Length)
            {
                int i = S.IndexOf(OldPattern, pos, cmp);
                if (i < 0) break;
                sb.Append(S, pos, i - pos).Append(NewPattern);
                pos = i + OldPattern.Length;
                if ((Flags & TReplaceFlags.rfReplaceAll) == 0) break;
            }
            return sb.Append(S.Substring(pos)).ToString();
        }

        // ---- GUIDs ----

        public static string GUIDToString(Guid Guid) => Guid.ToString("B").ToUpperInvariant();
        public static Guid StringToGUID(string S)
        {
            if (S == null || S.Length != 38 || !Guid.TryParseExact(S, "B", out Guid g))
                throw new EConvertError(Error(SysConst.Unit.SInvalidGUID, S));
            return g;
        }

        // ---- dates ----

        public static TTimeStamp DateTimeToTimeStamp(TDateTime DateTime)
        {
            double d = DateTime;
            long ms = (long)System.Math.Round(System.Math.Abs(d - System.Math.Truncate(d)) * MSecsPerDay);
            var ts = new TTimeStamp { Date = (int)System.Math.Truncate(d) + DateDelta, Time = (int)ms };
            return ts;
        }

        public static TDateTime TimeStampToDateTime(TTimeStamp TimeStamp)
        {
            ValidateTimeStamp(TimeStamp);
            double days = TimeStamp.Date - DateDelta;
            double frac = (double)TimeStamp.Time / MSecsPerDay;
            return (TDateTime)(days < 0 ? days - frac : days + frac);
        }

        static void ValidateTimeStamp(TTimeStamp ts)
        {
            if (ts.Time < 0 || ts.Time > MSecsPerDay || ts.Date <= 0)
                throw new EConvertError(Error(SysConst.Unit.SInvalidTimeStamp, ts.Date, ts.Time));
        }

        public static long TimeStampToMSecs(TTimeStamp TimeStamp)
        {
            ValidateTimeStamp(TimeStamp);
            return (long)TimeStamp.Date * MSecsPerDay + TimeStamp.Time;
        }

        public static TTimeStamp MSecsToTimeStamp(double MSecs)
        {
            if (MSecs <= 0) throw new EConvertError(Error(SysConst.Unit.SInvalidTimeStamp, 0, 0));
            long ms = (long)MSecs;
            return new TTimeStamp { Date = (int)(ms / MSecsPerDay), Time = (int)(ms % MSecsPerDay) };
        }

        public static bool TryEncodeDate(int Year, int Month, int Day, out TDateTime Date)
        {
            Date = default;
            if (Year < 1 || Year > 9999 || Month < 1 || Month > 12 || Day < 1 || Day > DateTime.DaysInMonth(Year, Month)) return false;
            Date = TDateTime.FromDateTime(new DateTime(Year, Month, Day));
            return true;
        }
        public static bool TryEncodeTime(int Hour, int Min, int Sec, int MSec, out TDateTime Time)
        {
            Time = default;
            if (Hour < 0 || Hour > 23 || Min < 0 || Min > 59 || Sec < 0 || Sec > 59 || MSec < 0 || MSec > 999) return false;
            Time = (TDateTime)((((Hour * 60 + Min) * 60 + Sec) * 1000 + MSec) / (double)MSecsPerDay);
            return true;
        }

        /// <summary>1 for Sunday to 7 for Saturday.</summary>
        public static int DayOfWeek(TDateTime DateTime) => DateTimeToTimeStamp(DateTime).Date % 7 + 1;

        public static string DateTimeToStr(TDateTime DateTime) { string s = ""; DateTimeToString(ref s, "", DateTime); return s; }
        /// <summary>The settings of this unit give the format; the provider is not consulted.</summary>
        public static string DateTimeToStr(TDateTime DateTime, IFormatProvider Provider) => DateTimeToStr(DateTime);

        /// <summary>
        /// Delphi date formats: c, d..dddddd, m..mmmm, yy, yyyy, h, hh, n, nn, s, ss, z, zzz, t, tt, am/pm, a/p, ampm,
        /// / and : for the separators, quoted text. An empty format is "c" (the time left out at midnight).
        /// </summary>
        public static void DateTimeToString(ref string Result, string Format, TDateTime DateTime)
        {
            var sb = new StringBuilder();
            AppendFormat(sb, string.IsNullOrEmpty(Format) ? "C" : Format, DateTime.ToDateTime(), DateTime, 0);
            Result = sb.ToString();
        }

        static void AppendFormat(StringBuilder sb, string f, DateTime t, TDateTime dt, int depth)
        {
            bool useClock12 = f.IndexOf("am/pm", StringComparison.OrdinalIgnoreCase) >= 0 || f.IndexOf("a/p", StringComparison.OrdinalIgnoreCase) >= 0
                || f.IndexOf("ampm", StringComparison.OrdinalIgnoreCase) >= 0;
            bool lastWasHour = false;
            int i = 0;
            while (i < f.Length)
            {
                char c = f[i];
                char u = char.ToUpperInvariant(c);
                int run = 1;
                while (i + run < f.Length && char.ToUpperInvariant(f[i + run]) == u) run++;
                switch (u)
                {
                    case '"':
                    case '\'':
                        {
                            int j = f.IndexOf(c, i + 1);
                            if (j < 0) j = f.Length;
                            sb.Append(f, i + 1, j - i - 1);
                            i = j + 1;
                            continue;
                        }
                    case 'C':
                        if (depth < 2)
                        {
                            AppendFormat(sb, ShortDateFormat, t, dt, depth + 1);
                            if (t.TimeOfDay.Ticks != 0) { sb.Append(' '); AppendFormat(sb, LongTimeFormat, t, dt, depth + 1); }
                        }
                        i++;
                        continue;
                    case 'D':
                        if (run >= 6) { if (depth < 2) AppendFormat(sb, LongDateFormat, t, dt, depth + 1); }
                        else if (run == 5) { if (depth < 2) AppendFormat(sb, ShortDateFormat, t, dt, depth + 1); }
                        else if (run == 4) sb.Append(CultureInfo.InvariantCulture.DateTimeFormat.GetDayName(t.DayOfWeek));
                        else if (run == 3) sb.Append(CultureInfo.InvariantCulture.DateTimeFormat.GetAbbreviatedDayName(t.DayOfWeek));
                        else if (run == 2) sb.Append(t.Day.ToString("00"));
                        else sb.Append(t.Day);
                        i += System.Math.Min(run, 6);
                        continue;
                    case 'M':
                        if (lastWasHour) { sb.Append(run >= 2 ? t.Minute.ToString("00") : t.Minute.ToString()); i += System.Math.Min(run, 2); continue; }
                        if (run >= 4) sb.Append(CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(t.Month));
                        else if (run == 3) sb.Append(CultureInfo.InvariantCulture.DateTimeFormat.GetAbbreviatedMonthName(t.Month));
                        else if (run == 2) sb.Append(t.Month.ToString("00"));
                        else sb.Append(t.Month);
                        i += System.Math.Min(run, 4);
                        continue;
                    case 'Y':
                        sb.Append(run <= 2 ? (t.Year % 100).ToString("00") : t.Year.ToString("0000"));
                        i += run;
                        continue;
                    case 'H':
                        {
                            int h = t.Hour;
                            if (useClock12) { h %= 12; if (h == 0) h = 12; }
                            sb.Append(run >= 2 ? h.ToString("00") : h.ToString());
                            i += System.Math.Min(run, 2);
                            lastWasHour = true;
                            continue;
                        }
                    case 'N': sb.Append(run >= 2 ? t.Minute.ToString("00") : t.Minute.ToString()); i += System.Math.Min(run, 2); continue;
                    case 'S': sb.Append(run >= 2 ? t.Second.ToString("00") : t.Second.ToString()); i += System.Math.Min(run, 2); continue;
                    case 'Z': sb.Append(run >= 3 ? t.Millisecond.ToString("000") : t.Millisecond.ToString()); i += System.Math.Min(run, 3); continue;
                    case 'T':
                        if (depth < 2) AppendFormat(sb, run >= 2 ? LongTimeFormat : ShortTimeFormat, t, dt, depth + 1);
                        i += System.Math.Min(run, 2);
                        continue;
                    case 'A':
                        // The am/pm and a/p markers always come out in lower case in this stub.
                        // The library keeps the case they are written in, so "AM/PM" gives "AM" or
                        // "PM" there.
                        if (string.Compare(f, i, "am/pm", 0, 5, StringComparison.OrdinalIgnoreCase) == 0) { sb.Append(t.Hour < 12 ? "am" : "pm"); i += 5; continue; }
                        if (string.Compare(f, i, "a/p", 0, 3, StringComparison.OrdinalIgnoreCase) == 0) { sb.Append(t.Hour < 12 ? "a" : "p"); i += 3; continue; }
                        if (string.Compare(f, i, "ampm", 0, 4, StringComparison.OrdinalIgnoreCase) == 0) { sb.Append(t.Hour < 12 ? TimeAMString : TimePMString); i += 4; continue; }
                        sb.Append(c); i++;
                        continue;
                    case '/': sb.Append(DateSeparator); i++; continue;
                    case ':': sb.Append(TimeSeparator); i++; continue;
                }
                if (char.IsLetter(c)) lastWasHour = false;
                sb.Append(c);
                i++;
            }
        }

        /// <summary>Reads a date in ShortDateFormat's order (month, day, year), an optional time h:n[:s[.z]] and AM/PM.</summary>
        public static bool TryStrToDateTime(string S, out TDateTime Value)
        {
            Value = default;
            string s = (S ?? "").Trim();
            if (s.Length == 0) return false;
            double date = 0;
            string timePart = s;
            int firstSep = s.IndexOf(DateSeparator, StringComparison.Ordinal);
            if (firstSep > 0)
            {
                int space = s.IndexOf(' ');
                string datePart = space > 0 ? s.Substring(0, space) : s;
                timePart = space > 0 ? s.Substring(space + 1).Trim() : "";
                string[] parts = datePart.Split(new[] { DateSeparator }, StringSplitOptions.None);
                if (parts.Length < 2 || parts.Length > 3) return false;
                var nums = new int[parts.Length];
                for (int k = 0; k < parts.Length; k++) if (!int.TryParse(parts[k], NumberStyles.None, CultureInfo.InvariantCulture, out nums[k])) return false;
                string order = DateOrder();
                int y = DateTime.Today.Year, m, d;
                if (parts.Length == 2)
                {
                    if (order == "DMY") { d = nums[0]; m = nums[1]; } else { m = nums[0]; d = nums[1]; }
                }
                else if (order == "DMY") { d = nums[0]; m = nums[1]; y = nums[2]; }
                else if (order == "YMD") { y = nums[0]; m = nums[1]; d = nums[2]; }
                else { m = nums[0]; d = nums[1]; y = nums[2]; }
                if (parts.Length == 3 && parts[order == "YMD" ? 0 : 2].Length <= 2) y += y < 50 ? 2000 : 1900;
                if (!TryEncodeDate(y, m, d, out TDateTime dd)) return false;
                date = dd;
            }
            double time = 0;
            if (timePart.Length > 0)
            {
                string t = timePart;
                int pm = -1;
                if (t.EndsWith(TimePMString, StringComparison.OrdinalIgnoreCase)) { pm = 1; t = t.Substring(0, t.Length - TimePMString.Length).Trim(); }
                else if (t.EndsWith(TimeAMString, StringComparison.OrdinalIgnoreCase)) { pm = 0; t = t.Substring(0, t.Length - TimeAMString.Length).Trim(); }
                string[] hms = t.Split(new[] { TimeSeparator }, StringSplitOptions.None);
                if (hms.Length < 2 || hms.Length > 3) return false;
                int ms = 0, sec = 0;
                if (!int.TryParse(hms[0], NumberStyles.None, CultureInfo.InvariantCulture, out int h)) return false;
                if (!int.TryParse(hms[1], NumberStyles.None, CultureInfo.InvariantCulture, out int n)) return false;
                if (hms.Length == 3)
                {
                    string[] sz = hms[2].Split(new[] { DecimalSeparator }, StringSplitOptions.None);
                    if (!int.TryParse(sz[0], NumberStyles.None, CultureInfo.InvariantCulture, out sec)) return false;
                    if (sz.Length > 1 && !int.TryParse(sz[1], NumberStyles.None, CultureInfo.InvariantCulture, out ms)) return false;
                }
                if (pm >= 0) { if (h < 1 || h > 12) return false; h = h % 12 + (pm == 1 ? 12 : 0); }
                if (!TryEncodeTime(h, n, sec, ms, out TDateTime tt)) return false;
                time = tt;
            }
            else if (firstSep <= 0) return false;
            Value = (TDateTime)(date < 0 ? date - time : date + time);
            return true;
        }

        static string DateOrder()
        {
            var sb = new StringBuilder();
            foreach (char c in ShortDateFormat.ToUpperInvariant())
                if ((c == 'D' || c == 'M' || c == 'Y') && sb.ToString().IndexOf(c) < 0) sb.Append(c);
            string o = sb.ToString();
            return o == "DMY" || o == "YMD" ? o : "MDY";
        }

        /// <summary>A date alone; a time part makes it invalid.</summary>
        public static TDateTime StrToDate(string S)
        {
            if ((S ?? "").Trim().IndexOf(' ') >= 0 || (S ?? "").IndexOf(DateSeparator, StringComparison.Ordinal) < 0 || !TryStrToDateTime(S, out TDateTime v))
                throw new EConvertError(Error(SysConst.Unit.SInvalidDate, S));
            return v;
        }

        /// <summary>A time alone, as a fraction of a day.</summary>
        public static TDateTime StrToTime(string S)
        {
            if ((S ?? "").IndexOf(DateSeparator, StringComparison.Ordinal) >= 0 || !TryStrToDateTime(S, out TDateTime v))
                throw new EConvertError(Error(SysConst.Unit.SInvalidTime, S));
            return v;
        }

        public static TDateTime StrToDateTime(string S)
        {
            if (!TryStrToDateTime(S, out TDateTime v)) throw new EConvertError(Error(SysConst.Unit.SInvalidDateTime, S));
            return v;
        }

        // ---- exceptions and objects ----

        public static void FreeAndNil(ref object Obj)
        {
            object o = Obj;
            Obj = null;
            TObjectHelper.Free(o);
        }

        public static void Abort() => throw new EAbort(Elrevia.Delphi.System.Unit.LoadResString(typeof(SysConst.Unit), SysConst.Unit.SOperationAborted));

        /// <summary>No message box here: the message goes to standard error.</summary>
        public static void ShowException(object ExceptObject, IntPtr ExceptAddr)
        {
            if (ExceptObject is Exception e) Console.Error.WriteLine(e.Message);
        }
    }
}
