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
        public void WriteDescendent(Component Root, Component AAncestor) => WriteRootComponent(Root);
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
            return System.Linq.Enumerable.SequenceEqual(s1.Memory, s2.Memory);
        }
    }
}
