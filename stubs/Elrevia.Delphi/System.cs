// Stand-in for the Delphi runtime's System unit (Elrevia.Delphi.System.Unit): string, short-string, set,
// resource-string and exception-state routines, some under the hashed names that the parts call.
// Each does the plain work its callers expect; the resource-string lookup returns the key.
using System;
using System.Text;

namespace Elrevia.Delphi.System
{
    /// <summary>A value that cannot be converted to the type asked for.</summary>
    public class EConvertError : Exception
    {
        public EConvertError(string message) : base(message) { }
    }

    public partial class Unit
    {
        /// <summary>The exception being handled; set by handlers around a re-raise.</summary>
        public static object __n27183e02080b4dd4d85181a9;
        public static object CurrentException;
        public static object CurrentExceptObject;
        public static object OutException;

        /// <summary>The exception being handled, as the last handler recorded it.</summary>
        public static object ExceptObject() => CurrentExceptObject ?? CurrentException ?? __n27183e02080b4dd4d85181a9;
        /// <summary>Records the exception a handler is handling (null when it is done with it).</summary>
        public static void __SetExceptObject(object E) => CurrentExceptObject = E;

        public static Encoding AnsiEncoding = Encoding.Default;

        // Resource strings: the runtime's lookup falls back to the key.
        public static string LoadResString(Type unit, string key) => key;
        public static string LoadResourceString(Type unit, string key) => key;
        public static string ResStringConst(Type unit, string key) => key;
        public static string LoadResStr(Type unit, string key) => key;
        public static string ResString(Type unit, string key) => key;
        public static string ResStringRecord(Type unit, string key) => key;
        /// <summary>Compares ordinally, as StrComp on null-terminated strings: negative, zero or positive.</summary>
        public static int StrComp(string S1, string S2) => string.CompareOrdinal(S1 ?? "", S2 ?? "");
        /// <summary>A failed Assert: raised as EAssertionFailed with the place it failed.</summary>
        public static void AssertFailure(string Message, string FileName, int LineNumber) =>
            throw new EAssertionFailed(Message + " (" + FileName + ", line " + LineNumber + ")");
        public static void Assert(string Message, string FileName, int LineNumber) => AssertFailure(Message, FileName, LineNumber);
        public static string __n1ed976cf218efd4876055e6d(Type unit, string key) => key;
        public static string Format(Type unit, string key) => key;
        public static string GetString(Type unit, string key) => key;
        /// <summary>The exception a handler is dealing with, as the handler sets it.</summary>
        public static object ExceptionContext;

        // The compiler's assertion call: a failed assertion raises, naming the source file and line the compiler put in.
        public static void __na9e2653a6652c9751c5e0669(string message, string file, int line) => AssertFailure(message, file, line);
        public static void Assert(bool condition, string message) { if (!condition) throw new EAssertionFailed(message); }

        // Ordinal string comparison; null is the empty string.
        public static int CompareStrings(string a, string b) => string.CompareOrdinal(a ?? "", b ?? "");
        public static int CompareString(string a, string b) => CompareStrings(a, b);
        public static int CompareStr(string a, string b) => CompareStrings(a, b);
        public static int __n5c13c701d68c16d38d30a747(string a, string b) => CompareStrings(a, b);

        /// <summary>Copy(S, Index, Count) with a 1-based index, clipped to the string.</summary>
        public static string Copy(string s, int index, int count)
        {
            s = s ?? "";
            if (index < 1) index = 1;
            if (index > s.Length || count <= 0) return "";
            return s.Substring(index - 1, Math.Min(count, s.Length - index + 1));
        }
        public static string __n96faef23f3f411bd0cf79c45(string s, int index, int count) => Copy(s, index, count);

        public static void Delete(ref string s, int index, int count)
        {
            s = s ?? "";
            if (index < 1 || index > s.Length || count <= 0) return;
            s = s.Remove(index - 1, Math.Min(count, s.Length - index + 1));
        }
        public static void __n69a0037439630d3c9fbaef53(ref string s, int index, int count) => Delete(ref s, index, count);

        public static void Insert(string source, ref string dest, int index)
        {
            dest = dest ?? "";
            index = Math.Max(1, Math.Min(index, dest.Length + 1));
            dest = dest.Insert(index - 1, source ?? "");
        }

        /// <summary>1-based position of Sub in S, 0 when absent.</summary>
        public static int Pos(string sub, string s)
        {
            if (string.IsNullOrEmpty(sub) || s == null) return 0;
            return s.IndexOf(sub, StringComparison.Ordinal) + 1;
        }

        public static string StringOfChar(char c, int count) => count > 0 ? new string(c, count) : "";
        public static string CharToString(char c) => c.ToString();
        public static string __n52585a4b315c98648166f32b(char c) => c.ToString();

        public static byte[] BytesOf(string s) => AnsiEncoding.GetBytes(s ?? "");
        public static byte[] WideBytesOf(string s) => Encoding.Unicode.GetBytes(s ?? "");
        public static string StringOf(byte[] bytes) => bytes == null ? "" : AnsiEncoding.GetString(bytes);
        public static string __n433a4fb8f6cf7cb9320e9275(byte[] bytes) => StringOf(bytes);
        public static string __n16eb5097114ff07bbe98cdfa(byte[] bytes) => StringOf(bytes);

        /// <summary>Delphi's Round: halves go to the even neighbour.</summary>
        public static long Round(double x) => (long)Math.Round(x, MidpointRounding.ToEven);
        public static long DoubleToComp(double x) => Round(x);
        public static long __nc995c433d07adee8dfab3c3e(double x) => Round(x);

        // Sets of up to 256 elements are bit arrays of Size bytes.
        public static bool InSet(byte[] set, int value, int size) =>
            set != null && value >= 0 && value < size * 8 && (value >> 3) < set.Length && (set[value >> 3] & (1 << (value & 7))) != 0;
        public static bool __n46ad78fe9814556cf167f535(byte[] set, int value, int size) => InSet(set, value, size);

        /// <summary>A set held in SrcSize bytes whose first element is SrcLow, as a set of DestSize bytes starting at DestLow.</summary>
        public static ulong __n6ffda8d2dab056e496fa4ef9(ulong value, int destSize, int destLow, int srcSize, int srcLow)
        {
            int shift = destLow - srcLow;
            ulong moved = shift >= 0 ? value >> shift : value << -shift;
            return destSize >= 8 ? moved : moved & ((1UL << (destSize * 8)) - 1);
        }
        public static void CopySet(ref byte[] dest, byte[] source, int size)
        {
            dest = new byte[size];
            if (source != null) Array.Copy(source, dest, Math.Min(size, source.Length));
        }

        // Short strings are byte arrays whose first byte holds the length.
        public static void StringToShortString(ref byte[] dest, int maxLen, string s)
        {
            byte[] bytes = BytesOf(s);
            int n = Math.Min(Math.Min(bytes.Length, maxLen), 255);
            dest = new byte[maxLen + 1];
            dest[0] = (byte)n;
            Array.Copy(bytes, 0, dest, 1, n);
        }
        public static void AssignShortString(ref byte[] dest, byte[] source, int maxLen)
        {
            int n = Math.Min(source[0], maxLen);
            dest = new byte[maxLen + 1];
            dest[0] = (byte)n;
            Array.Copy(source, 1, dest, 1, n);
        }
        public static void CopyShortString(ref byte[] dest, int destSize, byte[] source, int index, int count)
        {
            int len = source[0];
            if (index < 1) index = 1;
            int n = index > len || count <= 0 ? 0 : Math.Min(Math.Min(count, len - index + 1), destSize - 1);
            dest = new byte[destSize];
            dest[0] = (byte)n;
            Array.Copy(source, index, dest, 1, n);
        }
        public static string ShortStringToString(byte[] s) => s == null ? "" : AnsiEncoding.GetString(s, 1, s[0]);

        // AnsiString conversions.
        public static byte[] __nb13b4484d67b9c3774c37499(string s) => BytesOf(s);
        public static string __n295aa26e710f203661a48328(byte[] data) => StringOf(data);

        /// <summary>S[Index] := C, the index counted from 0.</summary>
        public static void __ncafe2d68e7e29d260da0ace1(ref string s, int index, char c)
        {
            char[] chars = s.ToCharArray();
            chars[index] = c;
            s = new string(chars);
        }

        /// <summary>The class reference of the type with this handle.</summary>
        public static ClassReference __nd4cd7ea24a2e75b168225417(RuntimeTypeHandle handle) => GetClassReference(handle);

        public static ClassReference GetClassOf(object obj) => TObjectHelper.ClassType(obj);
        public static ClassReference __nef0726f7190bd53527b35cfc(object obj) => TObjectHelper.ClassType(obj);
    }
}
