// Stand-in for the Classes unit's component writing: TWriter writes the binary form stream that TReader reads
// (names, typed values, collections, components with their children). A component's properties are its public
// read-write properties of plain types, string lists and collections that are browsable; a child component is a
// control whose parent it is.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Text;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Classes
{
    public partial class TWriter
    {
        /// <summary>
        /// BufSize is ignored here: every value goes straight to Stream, so Position is always the
        /// stream's own position. Delphi's TWriter instead buffers up to BufSize bytes and writes
        /// them on FlushBuffer or when it is freed.
        /// </summary>
        public TWriter(TStream Stream, int BufSize) : this(Stream) { }
        public Component Root;
        public int Position => (int)Stream.Position;
        void Byte(byte b) => Stream.WriteBuffer(new[] { b }, 1);
        void Bytes(byte[] b) { if (b.Length > 0) Stream.WriteBuffer(b, b.Length); }

        public void WriteSignature() => Bytes(Encoding.ASCII.GetBytes("TPF0"));
        public void WriteValue(TValueType Value) => Byte((byte)Value);
        /// <summary>A name: a length byte and its characters.</summary>
        public void WriteStr(string Value)
        {
            byte[] b = Encoding.UTF8.GetBytes(Value ?? "");
            Byte((byte)b.Length);
            Bytes(b);
        }
        public void WriteListBegin() => WriteValue(TValueType.vaList);
        public void WriteListEnd() => WriteValue(TValueType.vaNull);
        public void WriteIdent(string Ident)
        {
            if (string.Equals(Ident, "False", StringComparison.OrdinalIgnoreCase)) WriteValue(TValueType.vaFalse);
            else if (string.Equals(Ident, "True", StringComparison.OrdinalIgnoreCase)) WriteValue(TValueType.vaTrue);
            else if (string.Equals(Ident, "nil", StringComparison.OrdinalIgnoreCase)) WriteValue(TValueType.vaNil);
            else { WriteValue(TValueType.vaIdent); WriteStr(Ident); }
        }
        public void WriteInteger(long Value)
        {
            if (Value >= sbyte.MinValue && Value <= sbyte.MaxValue) { WriteValue(TValueType.vaInt8); Byte((byte)(sbyte)Value); }
            else if (Value >= short.MinValue && Value <= short.MaxValue) { WriteValue(TValueType.vaInt16); Bytes(BitConverter.GetBytes((short)Value)); }
            else if (Value >= int.MinValue && Value <= int.MaxValue) { WriteValue(TValueType.vaInt32); Bytes(BitConverter.GetBytes((int)Value)); }
            else { WriteValue(TValueType.vaInt64); Bytes(BitConverter.GetBytes(Value)); }
        }
        /// <summary>A string value: short or long in single bytes when plain ASCII, else in UTF-16.</summary>
        public void WriteStringValue(string Value)
        {
            Value = Value ?? "";
            bool ascii = true;
            foreach (char c in Value) if (c > 127) ascii = false;
            if (!ascii) { WriteValue(TValueType.vaWString); Bytes(BitConverter.GetBytes(Value.Length)); Bytes(Encoding.Unicode.GetBytes(Value)); }
            else if (Value.Length <= 255) { WriteValue(TValueType.vaString); Byte((byte)Value.Length); Bytes(Encoding.ASCII.GetBytes(Value)); }
            else { WriteValue(TValueType.vaLString); Bytes(BitConverter.GetBytes(Value.Length)); Bytes(Encoding.ASCII.GetBytes(Value)); }
        }
        public void WriteDouble(double Value) { WriteValue(TValueType.vaDouble); Bytes(BitConverter.GetBytes(Value)); }

        /// <summary>Writes one value of any type TReader.ReadVariant gives back.</summary>
        public void WriteVariant(object Value)
        {
            switch (Value)
            {
                case null: WriteValue(TValueType.vaNil); break;
                case DBNull _: WriteValue(TValueType.vaNull); break;
                case bool b: WriteValue(b ? TValueType.vaTrue : TValueType.vaFalse); break;
                case string s: WriteStringValue(s); break;
                case TIdent i: WriteIdent(i.Name); break;
                case Enum e: WriteEnum(e); break;
                case double d: WriteDouble(d); break;
                case float f: WriteDouble(f); break;
                case decimal m: WriteDouble((double)m); break;
                case byte[] bytes: WriteValue(TValueType.vaBinary); Bytes(BitConverter.GetBytes(bytes.Length)); Bytes(bytes); break;
                case string[] set: WriteValue(TValueType.vaSet); foreach (string n in set) WriteStr(n); WriteStr(""); break;
                case TCollection c: WriteCollection(c); break;
                case TStrings strings: WriteListBegin(); for (int i = 0; i < strings.Count; i++) WriteStringValue(strings.get_Strings(i)); WriteListEnd(); break;
                case System.Collections.IList list when !(Value is string):
                    WriteListBegin(); foreach (object o in list) WriteVariant(o); WriteListEnd(); break;
                case IConvertible c when c.GetTypeCode() >= TypeCode.SByte && c.GetTypeCode() <= TypeCode.UInt64: WriteInteger(Convert.ToInt64(Value, CultureInfo.InvariantCulture)); break;
                default: WriteStringValue(Convert.ToString(Value, CultureInfo.InvariantCulture)); break;
            }
        }
        void WriteEnum(Enum e)
        {
            Type t = e.GetType();
            if (t.IsDefined(typeof(FlagsAttribute), false))
            {
                long bits = Convert.ToInt64(e);
                WriteValue(TValueType.vaSet);
                foreach (object v in Enum.GetValues(t))
                {
                    long b = Convert.ToInt64(v);
                    if (b != 0 && (bits & b) == b) WriteStr(Enum.GetName(t, v));
                }
                WriteStr("");
            }
            else if (Enum.IsDefined(t, e)) WriteIdent(e.ToString());
            else WriteInteger(Convert.ToInt64(e));
        }

        /// <summary>A collection: each item's properties.</summary>
        public void WriteCollection(TCollection Value)
        {
            WriteValue(TValueType.vaCollection);
            if (Value != null)
                for (int i = 0; i < Value.Count; i++)
                {
                    WriteListBegin();
                    WriteProperties(Value.get_Items(i));
                    WriteListEnd();
                }
            WriteListEnd();
        }

        /// <summary>The public read-write properties of plain types, string lists and collections that are browsable.</summary>
        public void WriteProperties(object Instance)
        {
            foreach (PropertyInfo p in Instance.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (p.GetIndexParameters().Length > 0 || !p.CanRead || p.Name == "Name" || p.Name == "Tag" || p.Name == "Parent" || p.Name == "Site" || p.Name == "Container") continue;
                if (p.GetCustomAttribute<BrowsableAttribute>(true)?.Browsable == false) continue;
                Type t = p.PropertyType;
                bool plain = t.IsEnum || t.IsPrimitive || t == typeof(string);
                bool list = typeof(TStrings).IsAssignableFrom(t) || typeof(TCollection).IsAssignableFrom(t);
                if (!(plain && p.CanWrite && p.GetSetMethod() != null) && !list) continue;
                if (Instance.GetType().GetProperties().Length > 0 && HasNewerDeclaration(Instance.GetType(), p)) continue;
                object value;
                try { value = p.GetValue(Instance); } catch (TargetInvocationException) { continue; }
                if (value == null) continue;
                if (value is string s && s.Length == 0) continue;
                if (value is TStrings strings && strings.Count == 0) continue;
                if (value is TCollection c && c.Count == 0) continue;
                WriteStr(p.Name);
                WriteVariant(value);
            }
            WriteListEnd();
        }
        static bool HasNewerDeclaration(Type type, PropertyInfo p)
        {
            foreach (PropertyInfo q in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
                if (q.Name == p.Name && q != p && p.DeclaringType.IsAssignableFrom(q.DeclaringType) && q.DeclaringType != p.DeclaringType) return true;
            return false;
        }

        public void WriteRootComponent(Component Root)
        {
            this.Root = Root;
            WriteSignature();
            WriteComponent(Root);
        }
        /// <summary>A component: its class and name, its properties, then the controls it is the parent of.</summary>
        public void WriteComponent(Component Component)
        {
            WriteStr(Component.GetType().Name);
            WriteStr(TComponentHelper.get_Name(Component));
            WriteProperties(Component);
            if (Component is Controls.TWinControl parent)
                foreach (Controls.TControl child in parent.FControls)
                    if (!string.IsNullOrEmpty(child.Name)) WriteComponent(child);
            WriteListEnd();
        }
    }

    public partial class TReader
    {
        /// <summary>Reads a collection value into Collection.</summary>
        public void ReadCollection(TCollection Collection)
        {
            Collection.BeginUpdate();
            try
            {
                if (ReadValue() != TValueType.vaCollection) throw new EReadError("Invalid property value");
                Stream.Position -= 1;
                var items = (List<List<(string, object)>>)ReadVariant();
                Collection.Clear();
                foreach (var props in items)
                {
                    TCollectionItem item = Collection.Add();
                    foreach (var (n, v) in props) SetProperty(item, n, v);
                }
            }
            finally { Collection.EndUpdate(); }
        }
    }

    public abstract partial class TStream
    {
        public void WriteComponent(Component Instance) => new TWriter(this).WriteRootComponent(Instance);
        public Component ReadComponent(Component Instance) => new TReader(this).ReadRootComponent(Instance);
    }

    public partial class Unit
    {
        /// <summary>Two collections are equal when they stream to the same bytes.</summary>
        public static bool CollectionsEqual(TCollection C1, TCollection C2, Component Owner1, Component Owner2)
        {
            if (C1 == null || C2 == null) return C1 == C2;
            var s1 = new TMemoryStream();
            var s2 = new TMemoryStream();
            new TWriter(s1).WriteCollection(C1);
            new TWriter(s2).WriteCollection(C2);
            return s1.Size == s2.Size && System.Linq.Enumerable.SequenceEqual(s1.Memory, s2.Memory);
        }
    }
}

namespace Elrevia.Vcl.Classes
{
    /// <summary>The bytes of a memory stream in one array exactly as long as the stream, so Memory is the stream's own content.</summary>
    internal class TExactMemory : System.IO.Stream
    {
        byte[] buffer = new byte[0];
        long position;
        public byte[] Buffer => buffer;
        public override bool CanRead => true;
        public override bool CanSeek => true;
        public override bool CanWrite => true;
        public override long Length => buffer.Length;
        public override long Position { get => position; set => position = value; }
        public override void Flush() { }
        public override int Read(byte[] dest, int offset, int count)
        {
            int n = (int)System.Math.Max(0, System.Math.Min(count, buffer.Length - position));
            Array.Copy(buffer, position, dest, offset, n);
            position += n;
            return n;
        }
        public override long Seek(long offset, System.IO.SeekOrigin origin) =>
            position = origin == System.IO.SeekOrigin.Begin ? offset : origin == System.IO.SeekOrigin.Current ? position + offset : buffer.Length + offset;
        public override void SetLength(long value) { Array.Resize(ref buffer, (int)value); if (position > value) position = value; }
        public override void Write(byte[] src, int offset, int count)
        {
            if (position + count > buffer.Length) Array.Resize(ref buffer, (int)(position + count));
            Array.Copy(src, offset, buffer, position, count);
            position += count;
        }
    }

    public abstract partial class TStream
    {
        /// <summary>Reads Count little-endian bytes into an integer; the number of bytes read.</summary>
        public int Read(ref int Buffer, int Count)
        {
            var b = new byte[4];
            int n = Read(ref b, 0, System.Math.Min(Count, 4));
            Buffer = BitConverter.ToInt32(b, 0);
            return n;
        }
        /// <summary>Writes a 16-bit resource header named Name (type RCDATA) whose size FixupResourceHeader fills in later; FixupInfo is where the size goes.</summary>
        public void WriteResourceHeader(string Name, out int FixupInfo)
        {
            var header = new List<byte> { 0xFF, 10, 0 };
            header.AddRange(Encoding.ASCII.GetBytes((Name ?? "").ToUpperInvariant()));
            header.AddRange(new byte[] { 0, 0x30, 0x10 });
            WriteBuffer(header.ToArray(), header.Count);
            FixupInfo = (int)Position;
            WriteBuffer(new byte[4], 4);
        }
        /// <summary>Writes the size of what follows the header into it.</summary>
        public void FixupResourceHeader(int FixupInfo)
        {
            long end = Position;
            Position = FixupInfo;
            WriteBuffer(BitConverter.GetBytes((int)(end - FixupInfo - 4)), 4);
            Position = end;
        }
        /// <summary>Steps over a 16-bit resource header (0xFF, type, name ending in a zero byte, flags, size).</summary>
        public void ReadResHeader()
        {
            byte b = 0;
            ReadBuffer(ref b, 1);
            if (b != 0xFF) throw new EReadError("Invalid stream format");
            var skip = new byte[2];
            ReadBuffer(skip, 2);
            do ReadBuffer(ref b, 1); while (b != 0);
            ReadBuffer(new byte[6], 6);
        }
    }

    public partial class TMemoryStream
    {
        public void LoadFromStream(TStream Stream)
        {
            Stream.Position = 0;
            Size = 0;
            CopyFrom(Stream, 0);
            Position = 0;
        }
        public void LoadFromFile(string FileName) { using (var f = new TFileStream(FileName, TFileStream.fmOpenRead)) LoadFromStream(f); }
        public void SaveToFile(string FileName) { using (var f = new TFileStream(FileName, TFileStream.fmCreate)) SaveToStream(f); }
    }

    public partial class Unit
    {
        /// <summary>A form in text (from Input's position) as a binary form stream behind a resource header named after its class.</summary>
        public static void ObjectTextToResource(TStream Input, TStream Output)
        {
            var text = new byte[Input.Size - Input.Position];
            Input.ReadBuffer(text, text.Length);
            byte[] binary = Elrevia.Vcl.DfmConvert.TConvert.TextToBinary(Encoding.UTF8.GetString(text), "form");
            var body = new TMemoryStream();
            body.WriteBuffer(binary, binary.Length);
            body.Position = 0;
            var reader = new TReader(body);
            reader.ReadSignature();
            TFilerFlags flags = 0;
            int pos = 0;
            reader.ReadPrefix(ref flags, ref pos);
            Output.WriteResourceHeader(reader.ReadStr(), out int fixup);
            Output.WriteBuffer(binary, binary.Length);
            Output.FixupResourceHeader(fixup);
        }
        public static void ObjectResourceToText(TStream Input, TStream Output)
        {
            Input.ReadResHeader();
            ObjectBinaryToText(Input, Output);
        }
        /// <summary>A binary form stream (from Input's position) as text: object Name: TClass, its properties, its children, end.</summary>
        public static void ObjectBinaryToText(TStream Input, TStream Output)
        {
            var reader = new TReader(Input);
            var sb = new StringBuilder();
            reader.ReadSignature();
            WriteObjectText(reader, sb, "");
            byte[] bytes = Encoding.UTF8.GetBytes(sb.ToString());
            Output.WriteBuffer(bytes, bytes.Length);
        }
        static void WriteObjectText(TReader reader, StringBuilder sb, string indent)
        {
            TFilerFlags flags = 0;
            int pos = 0;
            reader.ReadPrefix(ref flags, ref pos);
            string className = reader.ReadStr(), name = reader.ReadStr();
            sb.Append(indent).Append((flags & TFilerFlags.ffInherited) != 0 ? "inherited " : (flags & TFilerFlags.ffInline) != 0 ? "inline " : "object ")
              .Append(name.Length > 0 ? name + ": " : "").Append(className);
            if ((flags & TFilerFlags.ffChildPos) != 0) sb.Append(" [").Append(pos).Append(']');
            sb.Append("\r\n");
            while (!reader.EndOfList())
            {
                sb.Append(indent).Append("  ").Append(reader.ReadStr()).Append(" = ");
                WriteValueText(reader.ReadVariant(), sb, indent + "  ");
                sb.Append("\r\n");
            }
            reader.ReadListEnd();
            while (!reader.EndOfList()) WriteObjectText(reader, sb, indent + "  ");
            reader.ReadListEnd();
            sb.Append(indent).Append("end\r\n");
        }
        static void WriteValueText(object value, StringBuilder sb, string indent)
        {
            switch (value)
            {
                case null: sb.Append("nil"); break;
                case DBNull _: sb.Append("Null"); break;
                case bool b: sb.Append(b ? "True" : "False"); break;
                case TIdent i: sb.Append(i.Name); break;
                case string s: sb.Append(QuoteText(s)); break;
                case double d: sb.Append(d.ToString("R", CultureInfo.InvariantCulture)); break;
                case string[] set: sb.Append('[').Append(string.Join(", ", set)).Append(']'); break;
                case byte[] bytes:
                    sb.Append('{');
                    for (int i = 0; i < bytes.Length; i++) { if (i % 32 == 0) sb.Append("\r\n").Append(indent).Append("  "); sb.Append(bytes[i].ToString("X2")); }
                    sb.Append('}');
                    break;
                case List<List<(string, object)>> items:
                    sb.Append('<');
                    foreach (var props in items)
                    {
                        sb.Append("\r\n").Append(indent).Append("  item");
                        foreach (var (n, v) in props) { sb.Append("\r\n").Append(indent).Append("    ").Append(n).Append(" = "); WriteValueText(v, sb, indent + "    "); }
                        sb.Append("\r\n").Append(indent).Append("  end");
                    }
                    sb.Append('>');
                    break;
                case List<object> list:
                    sb.Append('(');
                    foreach (object o in list) { sb.Append("\r\n").Append(indent).Append("  "); WriteValueText(o, sb, indent + "  "); }
                    sb.Append(')');
                    break;
                default: sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture)); break;
            }
        }
        /// <summary>A string as the text form writes it: quoted parts, with #nn for characters below a space.</summary>
        static string QuoteText(string s)
        {
            if (s.Length == 0) return "''";
            var sb = new StringBuilder();
            bool quoted = false;
            foreach (char c in s)
            {
                if (c < ' ') { if (quoted) { sb.Append('\''); quoted = false; } sb.Append('#').Append((int)c); continue; }
                if (!quoted) { sb.Append('\''); quoted = true; }
                sb.Append(c == '\'' ? "''" : c.ToString());
            }
            if (quoted) sb.Append('\'');
            return sb.ToString();
        }
    }
}
