// Stand-in for the Classes unit's component streaming: TReader reads a binary form stream ("TPF0": each component
// as its class and name, its properties as name and typed value, its children, each list ending in a zero byte),
// makes the components and sets their properties by reflection (nested names such as Font.Name, string lists,
// collections, enumerations and sets by name, events bound to the root's methods, component references fixed up
// once the whole form is read). Classes are found among those registered and those the loaded assemblies hold.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Text;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Classes
{
    [Flags] public enum TFilerFlags : byte { ffInherited = 1, ffChildPos = 2, ffInline = 4 }
    public enum TValueType : byte
    {
        vaNull, vaList, vaInt8, vaInt16, vaInt32, vaExtended, vaString, vaIdent, vaFalse, vaTrue, vaBinary, vaSet, vaLString,
        vaNil, vaCollection, vaSingle, vaCurrency, vaDate, vaWString, vaInt64, vaUTF8String, vaDouble
    }
    public delegate void TReaderError(TReader Reader, string Message, ref bool Handled);
    public delegate void TFindMethodEvent(TReader Reader, string MethodName, ref MemberInfo Address, ref bool Error);
    public delegate void TFindComponentClassEvent(TReader Reader, string ClassName, ref ClassReference ComponentClass);

    public partial class TReader
    {
        /// <summary>
        /// BufSize is ignored here and reads go straight to the stream, whereas Delphi's TReader
        /// allocates a read buffer of that size.
        /// </summary>
        public TReader(TStream Stream, int BufSize) : this(Stream) { }
        public Component Root, Owner;
        public TReaderError OnError;
        public TFindMethodEvent OnFindMethod;
        public TFindComponentClassEvent OnFindComponentClass;
        readonly List<(object Instance, PropertyPath Path, string Name)> fixups = new List<(object, PropertyPath, string)>();

        public int Position { get => (int)Stream.Position; set => Stream.Position = value; }
        byte ReadByte() { byte b = 0; Stream.ReadBuffer(ref b, 1); return b; }
        byte[] ReadBytes(int count) { var b = new byte[count]; if (count > 0) Stream.ReadBuffer(b, count); return b; }

        public void ReadSignature()
        {
            if (Encoding.ASCII.GetString(ReadBytes(4)) != "TPF0") throw new EReadError("Invalid stream format");
        }
        public TValueType ReadValue() => (TValueType)ReadByte();
        public TValueType NextValue() { TValueType v = ReadValue(); Stream.Position -= 1; return v; }
        public bool EndOfList() => NextValue() == TValueType.vaNull;
        public void ReadListBegin() { if (ReadValue() != TValueType.vaList) throw new EReadError("Invalid property value"); }
        /// <summary>
        /// Any byte is consumed as the list end here without being checked, whereas Delphi's
        /// ReadListEnd raises an error unless the byte is vaNull.
        /// </summary>
        public void ReadListEnd() => ReadValue();
        /// <summary>A name: a length byte and its characters.</summary>
        public string ReadStr() => Encoding.UTF8.GetString(ReadBytes(ReadByte()));
        public void ReadPrefix(ref TFilerFlags Flags, ref int AChildPos)
        {
            Flags = 0;
            if ((NextValue() & (TValueType)0xF0) != (TValueType)0xF0) return;
            Flags = (TFilerFlags)(ReadByte() & 0x0F);
            if ((Flags & TFilerFlags.ffChildPos) != 0) AChildPos = (int)ReadInt64Value(ReadValue());
        }
        long ReadInt64Value(TValueType type)
        {
            switch (type)
            {
                case TValueType.vaInt8: return (sbyte)ReadByte();
                case TValueType.vaInt16: return BitConverter.ToInt16(ReadBytes(2), 0);
                case TValueType.vaInt32: return BitConverter.ToInt32(ReadBytes(4), 0);
                case TValueType.vaInt64: return BitConverter.ToInt64(ReadBytes(8), 0);
                default: throw new EReadError("Invalid property value");
            }
        }
        /// <summary>
        /// A vaInt64 value is also accepted here and truncated to 32 bits, whereas Delphi's
        /// ReadInteger accepts only vaInt8, vaInt16 and vaInt32 and raises a property value error
        /// for anything else.
        /// </summary>
        public int ReadInteger() => (int)ReadInt64Value(ReadValue());

        /// <summary>One value of any type: integers, floats, strings, identifiers (as TIdent), sets (string arrays), lists, collections, binary data.</summary>
        public object ReadVariant() => ReadAnyValue(ReadValue());
        object ReadAnyValue(TValueType type)
        {
            switch (type)
            {
                case TValueType.vaInt8: case TValueType.vaInt16: case TValueType.vaInt32: return (int)ReadInt64Value(type);
                case TValueType.vaInt64: return ReadInt64Value(type);
                case TValueType.vaExtended:
                    {
                        ulong mantissa = BitConverter.ToUInt64(ReadBytes(8), 0);
                        int se = BitConverter.ToUInt16(ReadBytes(2), 0), exponent = se & 0x7FFF;
                        double d = mantissa == 0 ? 0 : mantissa / global::System.Math.Pow(2, 63) * global::System.Math.Pow(2, exponent - 16383);
                        return (se & 0x8000) != 0 ? -d : d;
                    }
                case TValueType.vaDouble: return BitConverter.ToDouble(ReadBytes(8), 0);
                case TValueType.vaSingle: return (double)BitConverter.ToSingle(ReadBytes(4), 0);
                case TValueType.vaString: return Encoding.Default.GetString(ReadBytes(ReadByte()));
                case TValueType.vaLString: return Encoding.Default.GetString(ReadBytes(BitConverter.ToInt32(ReadBytes(4), 0)));
                case TValueType.vaUTF8String: return Encoding.UTF8.GetString(ReadBytes(BitConverter.ToInt32(ReadBytes(4), 0)));
                case TValueType.vaWString: return Encoding.Unicode.GetString(ReadBytes(BitConverter.ToInt32(ReadBytes(4), 0) * 2));
                case TValueType.vaIdent: return new TIdent(ReadStr());
                case TValueType.vaFalse: return false;
                case TValueType.vaTrue: return true;
                case TValueType.vaNil: return null;
                case TValueType.vaNull: return DBNull.Value;
                case TValueType.vaBinary: return ReadBytes(BitConverter.ToInt32(ReadBytes(4), 0));
                case TValueType.vaSet:
                    {
                        var names = new List<string>();
                        for (string s = ReadStr(); s != ""; s = ReadStr()) names.Add(s);
                        return names.ToArray();
                    }
                case TValueType.vaList:
                    {
                        var list = new List<object>();
                        while (!EndOfList()) list.Add(ReadVariant());
                        ReadListEnd();
                        return list;
                    }
                case TValueType.vaCollection:
                    {
                        var items = new List<List<(string, object)>>();
                        while (!EndOfList())
                        {
                            TValueType t = NextValue();
                            if (t == TValueType.vaInt8 || t == TValueType.vaInt16 || t == TValueType.vaInt32) ReadInteger();
                            ReadListBegin();
                            var props = new List<(string, object)>();
                            while (!EndOfList()) props.Add((ReadStr(), ReadVariant()));
                            ReadListEnd();
                            items.Add(props);
                        }
                        ReadListEnd();
                        return items;
                    }
                default: throw new EReadError("Invalid property value");
            }
        }
        public void SkipValue() => ReadVariant();

        /// <summary>Reads the form into Root (made from its class when null); component references are fixed up at the end.</summary>
        public Component ReadRootComponent(Component Root)
        {
            ReadSignature();
            TFilerFlags flags = 0;
            int pos = 0;
            ReadPrefix(ref flags, ref pos);
            string className = ReadStr(), name = ReadStr();
            if (Root == null) Root = (Component)Activator.CreateInstance(FindComponentClass(className), new object[] { null });
            this.Root = Root;
            Owner = Root;
            TComponentHelper.GetSiteObject(Root).ComponentState |= TComponentState.csLoading | TComponentState.csReading;
            var loaded = new List<Component> { Root };
            try
            {
                if (name != "" && TComponentHelper.get_Name(Root) != name) TComponentHelper.SetName(Root, UniqueRootName(Root, name));
                ReadProperties(Root);
                while (!EndOfList()) ReadChild(Root, loaded);
                ReadListEnd();
                foreach (var f in fixups)
                {
                    Component target = TComponentHelper.FindComponent(Root, f.Name) ?? (string.Equals(TComponentHelper.get_Name(Root), f.Name, StringComparison.OrdinalIgnoreCase) ? Root : null);
                    if (target != null) f.Path.Set(f.Instance, target);
                }
            }
            finally
            {
                foreach (Component c in loaded) TComponentHelper.GetSiteObject(c).ComponentState &= ~TComponentState.csReading;
            }
            foreach (Component c in loaded)
            {
                if (c is IComponentDesignHooks hooks) hooks.Loaded(); else TComponentHelper.Loaded(c);
            }
            return Root;
        }
        /// <summary>
        /// This reads a whole form, signature included, into the component given, whereas Delphi's
        /// ReadComponent reads one component that follows in an already opened stream.
        /// </summary>
        public Component ReadComponent(Component Component) => ReadRootComponent(Component);

        /// <summary>A root read while its owner already holds one of that name (a second form of a class) gets Name_1, Name_2...</summary>
        static string UniqueRootName(Component Root, string Name)
        {
            Component owner = TComponentHelper.get_Owner(Root);
            if (owner == null || TComponentHelper.FindComponent(owner, Name) == null) return Name;
            for (int i = 1; ; i++)
                if (TComponentHelper.FindComponent(owner, Name + "_" + i) == null) return Name + "_" + i;
        }

        void ReadChild(Component Parent, List<Component> loaded)
        {
            TFilerFlags flags = 0;
            int pos = 0;
            ReadPrefix(ref flags, ref pos);
            string className = ReadStr(), name = ReadStr();
            Component child = (flags & TFilerFlags.ffInherited) != 0 ? TComponentHelper.FindComponent(Root, name) : null;
            if (child == null)
            {
                Type type = FindComponentClass(className);
                child = (Component)Activator.CreateInstance(type, new object[] { Root });
                TComponentHelper.GetSiteObject(child).ComponentState |= TComponentState.csLoading | TComponentState.csReading;
                if (name != "") TComponentHelper.SetName(child, name);
                FieldInfo field = Root.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
                if (field != null && field.FieldType.IsInstanceOfType(child)) field.SetValue(Root, child);
            }
            loaded.Add(child);
            this.Parent = Parent;
            PropertyPath.Find(child.GetType(), "Parent")?.SetIfAccepts(child, Parent);
            ReadProperties(child);
            while (!EndOfList()) ReadChild(child, loaded);
            ReadListEnd();
        }

        void ReadProperties(object Instance)
        {
            while (!EndOfList())
            {
                string name = ReadStr();
                object value = ReadVariant();
                try { SetProperty(Instance, name, value); }
                catch (Exception e) when (!(e is EReadError))
                {
                    bool handled = false;
                    OnError?.Invoke(this, e.Message, ref handled);
                    if (!handled) throw new EReadError("Error reading " + name + ": " + e.Message);
                }
            }
            ReadListEnd();
        }

        void SetProperty(object Instance, string Name, object Value)
        {
            string[] parts = Name.Split('.');
            object target = Instance;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                PropertyPath step = PropertyPath.Find(target.GetType(), parts[i]) ?? throw new EReadError("Property " + Name + " does not exist");
                target = step.Get(target);
            }
            string last = parts[parts.Length - 1];
            if (target is TStrings strings && string.Equals(last, "Strings", StringComparison.OrdinalIgnoreCase))
            {
                strings.Clear();
                foreach (object s in (List<object>)Value) strings.Add(Convert.ToString(s, CultureInfo.InvariantCulture));
                return;
            }
            PropertyPath path = PropertyPath.Find(target.GetType(), last);
            if (path == null)
            {
                bool handled = false;
                OnError?.Invoke(this, "Property " + Name + " does not exist", ref handled);
                if (handled) return;
                throw new EReadError("Property " + Name + " does not exist");
            }
            Type type = path.Type;
            if (Value is List<List<(string, object)>> items)
            {
                var collection = (TCollection)path.Get(target);
                collection.Clear();
                foreach (var props in items)
                {
                    TCollectionItem item = collection.Add();
                    foreach (var (n, v) in props) SetProperty(item, n, v);
                }
                return;
            }
            if (Value is List<object> list && typeof(TStrings).IsAssignableFrom(type))
            {
                var s = (TStrings)path.Get(target);
                s.Clear();
                foreach (object o in list) s.Add(Convert.ToString(o, CultureInfo.InvariantCulture));
                return;
            }
            if (typeof(Delegate).IsAssignableFrom(type))
            {
                string method = ((TIdent)Value).Name;
                MemberInfo address = Root.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
                bool error = address == null;
                OnFindMethod?.Invoke(this, method, ref address, ref error);
                if (address is MethodInfo m) path.Set(target, Delegate.CreateDelegate(type, Root, m));
                else if (error) throw new EReadError("Invalid property value: method " + method + " not found");
                return;
            }
            if (Value is TIdent ident && !type.IsEnum && !type.IsPrimitive && type != typeof(string) && !(type.IsValueType && typeof(IConvertible).IsAssignableFrom(type)))
            {
                if (ident.Name == "nil") path.Set(target, null); else fixups.Add((target, path, ident.Name));
                return;
            }
            path.Set(target, ConvertValue(Value, type));
        }

        static object ConvertValue(object Value, Type type)
        {
            Type underlying = type.IsEnum ? Enum.GetUnderlyingType(type) : type;
            if (type.IsEnum)
            {
                if (Value is TIdent ident) return Enum.Parse(type, ident.Name, true);
                if (Value is string[] names)
                {
                    long bits = 0;
                    foreach (string n in names) bits |= Convert.ToInt64(Enum.Parse(type, n, true));
                    return Enum.ToObject(type, bits);
                }
                return Enum.ToObject(type, Convert.ChangeType(Value, underlying, CultureInfo.InvariantCulture));
            }
            if (Value is TIdent id) return type == typeof(string) ? id.Name : Convert.ChangeType(id.Name, type, CultureInfo.InvariantCulture);
            if (type == typeof(object)) return Value;
            if (Value is byte[] && type == typeof(byte[])) return Value;
            return Convert.ChangeType(Value, type, CultureInfo.InvariantCulture);
        }

        static readonly Dictionary<string, Type> registered = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// A second class with the same name silently replaces the first here, whereas Delphi's
        /// RegisterClass raises an error when a different class of that name is already registered.
        /// </summary>
        internal static void Register(Type type) { lock (registered) registered[type.Name] = type; }
        internal static Type Registered(string name) { lock (registered) return registered.TryGetValue(name, out Type t) ? t : null; }
        Type FindComponentClass(string ClassName)
        {
            if (OnFindComponentClass != null)
            {
                ClassReference reference = null;
                OnFindComponentClass(this, ClassName, ref reference);
                if (reference != null) return reference.InstanceType;
            }
            Type found = Unit.GetClassType(ClassName);
            return found ?? throw new EClassNotFound("Class " + ClassName + " not found");
        }
    }

    /// <summary>
    /// This derives directly from Exception here, whereas Delphi's EClassNotFound derives from
    /// EFilerError, so handlers written for EFilerError will not catch it.
    /// </summary>
    public class EClassNotFound : Exception { public EClassNotFound(string Msg) : base(Msg) { } }

    /// <summary>An identifier read as a value: an enumeration's name, an event's method or a component's name.</summary>
    public class TIdent
    {
        public readonly string Name;
        public TIdent(string Name) { this.Name = Name; }
        public override string ToString() => Name;
    }

    /// <summary>A readable and writable member found by name without case: a property (its most derived declaration), a field, or set_/get_ methods.</summary>
    public class PropertyPath
    {
        PropertyInfo prop; FieldInfo fld; MethodInfo getter, setter;
        public Type Type => prop?.PropertyType ?? fld?.FieldType ?? getter?.ReturnType ?? setter.GetParameters()[0].ParameterType;
        public static PropertyPath Find(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (PropertyInfo p in t.GetProperties(flags))
                    if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase) && p.GetIndexParameters().Length == 0 && (p.CanWrite || p.CanRead))
                    {
                        PropertyInfo writable = p;
                        for (Type b = t; writable != null && !writable.CanWrite && b.BaseType != null; b = b.BaseType)
                            writable = b.BaseType.GetProperty(p.Name, flags) ?? writable;
                        return new PropertyPath { prop = p.CanWrite ? p : writable ?? p, getter = p.CanRead ? p.GetGetMethod(true) : null };
                    }
                MethodInfo set = t.GetMethod("set_" + name, flags);
                if (set != null && set.GetParameters().Length == 1) return new PropertyPath { setter = set, getter = t.GetMethod("get_" + name, flags, null, Type.EmptyTypes, null) };
                FieldInfo f = t.GetField(name, flags);
                if (f != null && !typeof(Component).IsAssignableFrom(f.FieldType)) return new PropertyPath { fld = f };
            }
            return null;
        }
        public object Get(object target) => getter != null ? getter.Invoke(target, null) : prop != null ? prop.GetValue(target) : fld?.GetValue(target);
        public void Set(object target, object value)
        {
            try
            {
                if (prop != null && prop.CanWrite) prop.SetValue(target, value);
                else if (setter != null) setter.Invoke(target, new[] { value });
                else if (fld != null) fld.SetValue(target, value);
            }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
        public void SetIfAccepts(object target, object value) { if (value == null || Type.IsInstanceOfType(value)) Set(target, value); }
    }

    public partial class Unit
    {
        static object activeClassGroup;
        /// <summary>Makes the group of AClass the one class names are looked up in; the group that was active. All registered classes form one group here.</summary>
        public static TClass ActivateClassGroup(object AClass)
        {
            object previous = activeClassGroup;
            activeClassGroup = AClass;
            return previous as TClass;
        }
        /// <summary>Sets or clears the designing state of a component (and, when asked, of the components it owns).</summary>
        public static void SetComponentDesigning(Component AComponent, bool Value, bool SetChildren) => TComponentHelper.SetDesigning(AComponent, Value, SetChildren);
        static readonly object classLock = new object();
        /// <summary>Registers the classes that form files name.</summary>
        public static void RegisterClasses(ClassReference[] AClasses) { foreach (ClassReference c in AClasses) TReader.Register(c.InstanceType); }
        public static void RegisterClass(ClassReference AClass) => TReader.Register(AClass.InstanceType);
        /// <summary>A registered class, else a component class of that name (without regard to case) in a loaded assembly.</summary>
        public static Type GetClassType(string ClassName)
        {
            lock (classLock)
            {
                Type found = TReader.Registered(ClassName);
                if (found != null) return found;
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (Type t in types)
                        if (t != null && string.Equals(t.Name, ClassName, StringComparison.OrdinalIgnoreCase) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) { found = t; break; }
                    if (found != null) break;
                }
                return found;
            }
        }
    }
}
