// Stand-in for the component library's form converter (assembly Elrevia.Vcl.LnkDfm, unit DfmConvert),
// which can't be had. TConvert.GetBytes reads a form file (.dfm/.nfm) in text form and hands back its
// binary form stream behind a 16-bit resource header (0xFF, type, name ending in a zero byte, flags,
// 32-bit size), as rescvt's DfmResourceReader reads it; a form already in binary form passes through.
// The text-to-binary conversion below could move to the base units' stand-in (stubs/Elrevia.Vcl) once
// that holds the component streaming code.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Elrevia.Vcl.DfmConvert
{
    /// <summary>
    /// Converts a form from text form by recursive descent over one private instance per call. Next
    /// scans the text into kind and token, advancing pos and counting lines. Convert primes the
    /// scan with one Next before ConvertObject, which writes an object's flags, class and name,
    /// then its properties through ConvertProperty and ConvertValue, then its child objects
    /// recursively. Each object, set, list and collection in the output ends with a vaNull byte,
    /// and integers take the smallest of the 8-, 16-, 32- or 64-bit forms that holds them. Any
    /// error throws a FormatException naming the file and line.
    /// </summary>
    public class TConvert
    {
        // Value types of the binary form stream
        const byte vaNull = 0, vaList = 1, vaInt8 = 2, vaInt16 = 3, vaInt32 = 4, vaExtended = 5,
            vaString = 6, vaIdent = 7, vaFalse = 8, vaTrue = 9, vaBinary = 10, vaSet = 11, vaLString = 12,
            vaNil = 13, vaCollection = 14, vaWString = 18, vaInt64 = 19;
        const ushort RT_RCDATA = 10, ResFlags = 0x1030;   // moveable, pure, discardable

        private string fileName, text;
        private int pos, line = 1;
        private char kind;     // 'i' identifier, 'n' integer, 'f' float, 's' string, else the symbol itself
        private string token;
        // Integers (decimal or $hex) and floats, with an optional minus sign
        private static readonly Regex Number = new Regex(@"\G-?(?:\$[0-9A-Fa-f]+|\d+(\.\d+)?([Ee][+-]?\d+)?)");
        private BinaryWriter output = new BinaryWriter(new MemoryStream());

        public static byte[] GetBytes(string fileName)
        {
            byte[] data = File.ReadAllBytes(fileName);
            if (IsSignature(data, 0))
            {
                return AddHeader(BinaryClassName(data), data);
            }
            if (data.Length > 3 && data[0] == 0xFF)
            {
                int i = Array.IndexOf(data, (byte) 0, 3);
                if (i > 0 && IsSignature(data, i + 7))
                {
                    return data;   // binary form with its resource header already
                }
            }
            string className;
            byte[] form = Convert(File.ReadAllText(fileName, Encoding.Default), fileName, out className);
            return AddHeader(className, form);
        }

        /// <summary>The binary form stream (no resource header) of a form in text form; name stands in errors.</summary>
        public static byte[] TextToBinary(string text, string name)
        {
            string className;
            return Convert(text, name, out className);
        }

        private static byte[] Convert(string text, string fileName, out string className)
        {
            TConvert convert = new TConvert();
            convert.fileName = fileName;
            convert.text = text;
            convert.Next();
            convert.output.Write(Encoding.ASCII.GetBytes("TPF0"));
            className = convert.ConvertObject();
            if (convert.kind != '\0')
            {
                convert.Error("end of file expected");
            }
            return ((MemoryStream) convert.output.BaseStream).ToArray();
        }

        private static bool IsSignature(byte[] data, int i)
        {
            return i >= 0 && data.Length >= i + 4 && Encoding.ASCII.GetString(data, i, 4) == "TPF0";
        }

        // The class name of the root object of a binary form stream: after the signature, an optional
        // flags byte (0xF0 | flags) with the child position as an integer value when flag 2 is set
        private static string BinaryClassName(byte[] data)
        {
            int i = 4;
            if (data.Length > i && (data[i] & 0xF0) == 0xF0)
            {
                if ((data[i++] & 2) != 0)
                {
                    byte type = data[i++];
                    i += type == vaInt8 ? 1 : type == vaInt16 ? 2 : 4;
                }
            }
            return Encoding.ASCII.GetString(data, i + 1, data[i]);
        }

        private static byte[] AddHeader(string name, byte[] form)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write((byte) 0xFF);
            writer.Write(RT_RCDATA);
            writer.Write(Encoding.ASCII.GetBytes(name));
            writer.Write((byte) 0);
            writer.Write(ResFlags);
            writer.Write(form.Length);
            writer.Write(form);
            return stream.ToArray();
        }

        private void Error(string message)
        {
            throw new FormatException(String.Format("{0}({1}): {2}", fileName, line, message));
        }

        private bool IsKeyword(string keyword)
        {
            return kind == 'i' && String.Compare(token, keyword, true, CultureInfo.InvariantCulture) == 0;
        }

        private string Ident()
        {
            if (kind != 'i')
            {
                Error("identifier expected");
            }
            string s = token;
            Next();
            return s;
        }

        private void Expect(char symbol)
        {
            if (kind != symbol)
            {
                Error(String.Format("'{0}' expected", symbol));
            }
            Next();
        }

        // Reads the next token into kind and token
        private void Next()
        {
            while (pos < text.Length && Char.IsWhiteSpace(text[pos]))
            {
                if (text[pos++] == '\n') line++;
            }
            token = "";
            if (pos >= text.Length)
            {
                kind = '\0';
                return;
            }
            char c = text[pos];
            int start = pos;
            Match number = Number.Match(text, pos);
            if (Char.IsLetter(c) || c == '_')
            {
                while (pos < text.Length && (Char.IsLetterOrDigit(text[pos]) || text[pos] == '_' || text[pos] == '.')) pos++;
                kind = 'i';
                token = text.Substring(start, pos - start);
            }
            else if (number.Success)
            {
                pos += number.Length;
                kind = number.Groups[1].Success || number.Groups[2].Success ? 'f' : 'n';
                token = number.Value;
            }
            else if (c == '\'' || c == '#')
            {
                // Quoted parts ('' stands for one quote) and character codes (#13, #$0D), with nothing between
                StringBuilder s = new StringBuilder();
                while (pos < text.Length && (text[pos] == '\'' || text[pos] == '#'))
                {
                    if (text[pos++] == '#')
                    {
                        start = pos;
                        while (pos < text.Length && (Char.IsLetterOrDigit(text[pos]) || text[pos] == '$')) pos++;
                        s.Append((char) ParseInteger(text.Substring(start, pos - start)));
                        continue;
                    }
                    while (true)
                    {
                        if (pos >= text.Length || text[pos] == '\n') Error("unterminated string");
                        if (text[pos] == '\'')
                        {
                            if (pos + 1 < text.Length && text[pos + 1] == '\'') pos++;
                            else break;
                        }
                        s.Append(text[pos++]);
                    }
                    pos++;
                }
                kind = 's';
                token = s.ToString();
            }
            else
            {
                kind = c;
                pos++;
            }
        }

        private long ParseInteger(string s)
        {
            bool negative = s.StartsWith("-");
            if (negative) s = s.Substring(1);
            long value;
            if (!(s.StartsWith("$")
                ? Int64.TryParse(s.Substring(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value)
                : Int64.TryParse(s, NumberStyles.None, CultureInfo.InvariantCulture, out value)))
            {
                Error(String.Format("invalid number '{0}'", s));
            }
            return negative ? -value : value;
        }

        private void WriteString(string s)   // a name: length byte and characters
        {
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            output.Write((byte) bytes.Length);
            output.Write(bytes);
        }

        private void WriteInteger(long value)
        {
            if (value >= SByte.MinValue && value <= SByte.MaxValue)
            {
                output.Write(vaInt8);
                output.Write((sbyte) value);
            }
            else if (value >= Int16.MinValue && value <= Int16.MaxValue)
            {
                output.Write(vaInt16);
                output.Write((short) value);
            }
            else if (value >= Int32.MinValue && value <= Int32.MaxValue)
            {
                output.Write(vaInt32);
                output.Write((int) value);
            }
            else
            {
                output.Write(vaInt64);
                output.Write(value);
            }
        }

        // object|inherited|inline [Name:] Class [position], its properties, its child objects, end
        private string ConvertObject()
        {
            int flags = IsKeyword("inherited") ? 1 : IsKeyword("inline") ? 4 : 0;
            if (flags == 0 && !IsKeyword("object"))
            {
                Error("'object' expected");
            }
            Next();
            string name = "", className = Ident();
            if (kind == ':')
            {
                Next();
                name = className;
                className = Ident();
            }
            if (kind == '[')
            {
                Next();
                if (kind != 'n') Error("integer expected");
                output.Write((byte) (0xF0 | flags | 2));
                WriteInteger(ParseInteger(token));
                Next();
                Expect(']');
            }
            else if (flags != 0)
            {
                output.Write((byte) (0xF0 | flags));
            }
            WriteString(className);
            WriteString(name);
            while (!IsKeyword("end") && !IsKeyword("object") && !IsKeyword("inherited") && !IsKeyword("inline"))
            {
                ConvertProperty();
            }
            output.Write(vaNull);
            while (!IsKeyword("end"))
            {
                ConvertObject();
            }
            output.Write(vaNull);
            Next();
            return className;
        }

        private void ConvertProperty()
        {
            WriteString(Ident());
            Expect('=');
            ConvertValue();
        }

        private void ConvertValue()
        {
            switch (kind)
            {
                case 'n':
                    WriteInteger(ParseInteger(token));
                    Next();
                    break;
                case 'f':
                    WriteExtended(Double.Parse(token, CultureInfo.InvariantCulture));
                    Next();
                    break;
                case 's':
                    string s = token;
                    Next();
                    while (kind == '+')
                    {
                        Next();
                        if (kind != 's') Error("string expected");
                        s += token;
                        Next();
                    }
                    WriteStringValue(s);
                    break;
                case 'i':
                    if (IsKeyword("False")) output.Write(vaFalse);
                    else if (IsKeyword("True")) output.Write(vaTrue);
                    else if (IsKeyword("nil")) output.Write(vaNil);
                    else if (IsKeyword("Null")) output.Write(vaNull);
                    else
                    {
                        output.Write(vaIdent);
                        WriteString(token);
                    }
                    Next();
                    break;
                case '[':
                    output.Write(vaSet);
                    Next();
                    while (kind != ']')
                    {
                        WriteString(Ident());
                        if (kind != ']') Expect(',');
                    }
                    output.Write(vaNull);
                    Next();
                    break;
                case '(':
                    output.Write(vaList);
                    Next();
                    while (kind != ')')
                    {
                        ConvertValue();
                    }
                    output.Write(vaNull);
                    Next();
                    break;
                case '<':
                    // Collection: items, each with an optional [order] and its properties
                    output.Write(vaCollection);
                    Next();
                    while (kind != '>')
                    {
                        if (!IsKeyword("item")) Error("'item' expected");
                        Next();
                        if (kind == '[')
                        {
                            Next();
                            if (kind != 'n') Error("integer expected");
                            WriteInteger(ParseInteger(token));
                            Next();
                            Expect(']');
                        }
                        output.Write(vaList);
                        while (!IsKeyword("end"))
                        {
                            ConvertProperty();
                        }
                        output.Write(vaNull);
                        Next();
                    }
                    output.Write(vaNull);
                    Next();
                    break;
                case '{':
                    // Binary data: hexadecimal digits, two a byte, up to the closing brace
                    MemoryStream data = new MemoryStream();
                    int digits = 0, b = 0;
                    for (; pos < text.Length && text[pos] != '}'; pos++)
                    {
                        char c = text[pos];
                        if (c == '\n') line++;
                        if (Char.IsWhiteSpace(c)) continue;
                        int d = Uri.IsHexDigit(c) ? Uri.FromHex(c) : -1;
                        if (d < 0) Error("invalid binary data");
                        b = b * 16 + d;
                        if (++digits % 2 == 0)
                        {
                            data.WriteByte((byte) b);
                            b = 0;
                        }
                    }
                    if (pos >= text.Length || digits % 2 != 0) Error("invalid binary data");
                    pos++;
                    output.Write(vaBinary);
                    output.Write((int) data.Length);
                    output.Write(data.ToArray());
                    Next();
                    break;
                default:
                    Error("property value expected");
                    break;
            }
        }

        // A string value: short or long in single bytes when plain ASCII, else in UTF-16
        private void WriteStringValue(string s)
        {
            bool ascii = true;
            foreach (char c in s)
            {
                if (c > 127) ascii = false;
            }
            if (!ascii)
            {
                output.Write(vaWString);
                output.Write(s.Length);
                output.Write(Encoding.Unicode.GetBytes(s));
            }
            else if (s.Length <= 255)
            {
                output.Write(vaString);
                output.Write((byte) s.Length);
                output.Write(Encoding.ASCII.GetBytes(s));
            }
            else
            {
                output.Write(vaLString);
                output.Write(s.Length);
                output.Write(Encoding.ASCII.GetBytes(s));
            }
        }

        // A float as a 10-byte extended: 64-bit mantissa with its leading one, then sign and 15-bit exponent
        private void WriteExtended(double value)
        {
            long bits = BitConverter.DoubleToInt64Bits(value);
            int exponent = (int) ((bits >> 52) & 0x7FF);
            ulong mantissa = 0;
            if (exponent != 0)
            {
                mantissa = (1UL << 63) | ((ulong) (bits & 0xFFFFFFFFFFFFFL) << 11);
                exponent += 16383 - 1023;
            }
            output.Write(vaExtended);
            output.Write(mantissa);
            output.Write((ushort) (exponent | (int) ((bits >> 48) & 0x8000)));
        }
    }
}
