// Stand-in for the rest of the SysUtils unit that the data units call: file names and files, case and trimming,
// dates split into parts, hex, GUID comparison, the OS error routines, safe library loading and Delphi date
// formats turned into .NET ones.
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.SysUtils
{
    /// <summary>Marks a string that holds a file name.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class TFileNameAttribute : Attribute { }

    /// <summary>An operating-system call failed; ErrorCode is its error number.</summary>
    public class EOSError : Exception
    {
        public int ErrorCode;
        public EOSError(string msg) : base(msg) { }
    }

    public partial class Unit
    {
        public static string HexDisplayPrefix = "$";

        // File names take either slash as the path delimiter.
        static int LastDelimiter(string FileName, string delimiters)
        {
            for (int i = (FileName?.Length ?? 0) - 1; i >= 0; i--)
                if (delimiters.IndexOf(FileName[i]) >= 0) return i;
            return -1;
        }

        public static string ExtractFileExt(string FileName)
        {
            int i = LastDelimiter(FileName, ".\\/:");
            return i >= 0 && FileName[i] == '.' ? FileName.Substring(i) : "";
        }

        public static string ChangeFileExt(string FileName, string Extension)
        {
            FileName = FileName ?? "";
            int i = LastDelimiter(FileName, ".\\/:");
            return (i >= 0 && FileName[i] == '.' ? FileName.Substring(0, i) : FileName) + Extension;
        }

        /// <summary>The directory part with its trailing delimiter.</summary>
        public static string ExtractFilePath(string FileName) { int i = LastDelimiter(FileName, "\\/:"); return i < 0 ? "" : FileName.Substring(0, i + 1); }
        public static string ExtractFileName(string FileName) { int i = LastDelimiter(FileName, "\\/:"); return (FileName ?? "").Substring(i + 1); }

        /// <summary>The directory part, without a trailing delimiter unless it is a root.</summary>
        public static string ExtractFileDir(string FileName)
        {
            int i = LastDelimiter(FileName, "\\/:");
            if (i > 0 && (FileName[i] == '\\' || FileName[i] == '/') && LastDelimiter(FileName.Substring(0, i), "\\/:") != i - 1 && FileName[i - 1] != ':') i--;
            return i < 0 ? "" : FileName.Substring(0, i + 1);
        }

        /// <summary>Whether the 1-based Index of S is a path delimiter.</summary>
        public static bool IsPathDelimiter(string S, int Index) => S != null && Index >= 1 && Index <= S.Length && (S[Index - 1] == '\\' || S[Index - 1] == '/');

        static string Native(string FileName) => (FileName ?? "").Replace('\\', Path.DirectorySeparatorChar);
        public static bool FileExists(string FileName) => File.Exists(Native(FileName));

        /// <summary>Creates (or empties) the file and opens it for writing.</summary>
        public static FileStream FileCreate(string FileName) => new FileStream(Native(FileName), FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
        public static void FileClose(FileStream Handle) => Handle?.Dispose();

        public static string UpperCase(string S)
        {
            var sb = new StringBuilder(S ?? "");
            for (int i = 0; i < sb.Length; i++) if (sb[i] >= 'a' && sb[i] <= 'z') sb[i] = (char)(sb[i] - 32);
            return sb.ToString();
        }
        public static string AnsiUpperCase(string S) => (S ?? "").ToUpper(CultureInfo.CurrentCulture);
        public static string AnsiUpperCaseFileName(string S) => AnsiUpperCase(S);
        public static int AnsiPos(string Substr, string S) => Elrevia.Delphi.System.Unit.Pos(Substr, S);
        public static int AnsiPos(Elrevia.Delphi.System.AnsiString Substr, Elrevia.Delphi.System.AnsiString S) =>
            AnsiPos(Elrevia.Delphi.System.Unit.StringOf(Substr.Data), Elrevia.Delphi.System.Unit.StringOf(S.Data));

        public static string TrimLeft(string S) => (S ?? "").TrimStart(TrimChars());
        public static string TrimRight(string S) => (S ?? "").TrimEnd(TrimChars());

        public static string QuotedStr(string S) => "'" + (S ?? "").Replace("'", "''") + "'";

        public static string IntToHex(long Value, int Digits) => Value.ToString("X" + global::System.Math.Max(Digits, 0), CultureInfo.InvariantCulture);

        public static Currency StrToCurr(string S)
        {
            if (!TryStrToCurr(S, out Currency v)) throw new EConvertError(Format(Elrevia.Delphi.System.Unit.LoadResString(typeof(SysConst.Unit), SysConst.Unit.SInvalidFloat), new object[] { S }));
            return v;
        }

        public static void DecodeDate(TDateTime DateTime, ref ushort Year, ref ushort Month, ref ushort Day) =>
            TDateTime.DecodeDateTime(DateTime, out Year, out Month, out Day, out _, out _, out _, out _);
        public static void DecodeTime(TDateTime DateTime, ref ushort Hour, ref ushort Min, ref ushort Sec, ref ushort MSec) =>
            TDateTime.DecodeDateTime(DateTime, out _, out _, out _, out Hour, out Min, out Sec, out MSec);
        public static TDateTime Now() => TDateTime.FromDateTime(DateTime.Now);

        public static string DateToStr(TDateTime Date) { string s = ""; DateTimeToString(ref s, "ddddd", Date); return s; }
        public static string TimeToStr(TDateTime Time) { string s = ""; DateTimeToString(ref s, "tt", Time); return s; }

        public static bool IsEqualGUID(Guid guid1, Guid guid2) => guid1 == guid2;

        public static void Sleep(int milliseconds) => Thread.Sleep(milliseconds);

        public static string SysErrorMessage(int ErrorCode) => new Win32Exception(ErrorCode).Message;

        /// <summary>
        /// The library's RaiseLastOSError puts the error code into a "System Error. Code:" message
        /// and uses a separate unknown-error message when the last error is zero. This stub throws
        /// the bare system text for whatever code it reads, including zero.
        /// </summary>
        public static void RaiseLastOSError()
        {
            int code = (int)Windows.Unit.GetLastError();
            throw new EOSError(SysErrorMessage(code)) { ErrorCode = code };
        }

        /// <summary>LoadLibrary; the error mode that Windows takes here has no meaning for the system loader.</summary>
        public static int SafeLoadLibrary(string FileName, uint ErrorMode) => Windows.Unit.LoadLibrary(FileName);

        /// <summary>The thread must run in the apartment model that a COM server asks for.</summary>
        public static void CheckThreadingModel(ApartmentState Model)
        {
            ApartmentState current = Thread.CurrentThread.GetApartmentState();
            // A started thread keeps its apartment (Mono refuses the change); objects made in this process need none.
            if (current != ApartmentState.Unknown && current != Model)
                try { Thread.CurrentThread.TrySetApartmentState(Model); } catch (ThreadStateException) { }
        }

        /// <summary>A Delphi date-time format (see DateTimeToString) as a .NET custom format giving the same text.</summary>
        public static string ConvertDelphiDateTimeFormat(string Format)
        {
            if (string.IsNullOrEmpty(Format)) Format = "c";
            bool clock12 = Format.IndexOf("am/pm", StringComparison.OrdinalIgnoreCase) >= 0 || Format.IndexOf("a/p", StringComparison.OrdinalIgnoreCase) >= 0
                || Format.IndexOf("ampm", StringComparison.OrdinalIgnoreCase) >= 0;
            var sb = new StringBuilder();
            bool lastWasHour = false;
            for (int i = 0; i < Format.Length;)
            {
                char c = char.ToLowerInvariant(Format[i]);
                int n = 1;
                while (i + n < Format.Length && char.ToLowerInvariant(Format[i + n]) == c) n++;
                string rest = Format.Substring(i);
                if (c == '"' || c == '\'')
                {
                    int end = Format.IndexOf(Format[i], i + 1);
                    if (end < 0) end = Format.Length;
                    sb.Append('\'').Append(Format.Substring(i + 1, end - i - 1).Replace("'", "\\'")).Append('\'');
                    i = end + 1;
                    continue;
                }
                if (rest.StartsWith("am/pm", StringComparison.OrdinalIgnoreCase)) { sb.Append("tt"); i += 5; continue; }
                if (rest.StartsWith("ampm", StringComparison.OrdinalIgnoreCase)) { sb.Append("tt"); i += 4; continue; }
                if (rest.StartsWith("a/p", StringComparison.OrdinalIgnoreCase)) { sb.Append('t'); i += 3; continue; }
                switch (c)
                {
                    case 'c': sb.Append(ConvertDelphiDateTimeFormat(ShortDateFormat)).Append(' ').Append(ConvertDelphiDateTimeFormat(LongTimeFormat)); n = 1; break;
                    case 'd':
                        if (n >= 6) sb.Append(ConvertDelphiDateTimeFormat(LongDateFormat));
                        else if (n == 5) sb.Append(ConvertDelphiDateTimeFormat(ShortDateFormat));
                        else sb.Append('d', n);
                        break;
                    case 'm': sb.Append(lastWasHour ? 'm' : 'M', global::System.Math.Min(n, lastWasHour ? 2 : 4)); break;
                    case 'y': sb.Append(n <= 2 ? "yy" : "yyyy"); break;
                    case 'h': sb.Append(clock12 ? 'h' : 'H', global::System.Math.Min(n, 2)); lastWasHour = true; i += n; continue;
                    case 'n': sb.Append('m', global::System.Math.Min(n, 2)); break;
                    case 's': sb.Append('s', global::System.Math.Min(n, 2)); break;
                    case 'z': sb.Append(n >= 3 ? "fff" : "f"); break;
                    case 't': sb.Append(ConvertDelphiDateTimeFormat(n >= 2 ? LongTimeFormat : ShortTimeFormat)); break;
                    case '/': sb.Append('\'').Append(DateSeparator).Append('\''); break;
                    case ':': sb.Append('\'').Append(TimeSeparator).Append('\''); break;
                    default: sb.Append('\\').Append(Format[i]); n = 1; break;
                }
                if (c != ' ') lastWasHour = false;
                i += n;
            }
            return sb.ToString();
        }
    }
}
