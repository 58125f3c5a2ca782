// Stand-in for the J# runtime (vjslib, vjscor): the metadata attributes that the J# compiler puts on
// Java classes and members, and the helpers in com.ms.vjsharp.* that its generated code calls.
using System;

namespace com.ms.vjsharp.cor
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class JavaFlagsAttribute : Attribute
    {
        public JavaFlagsAttribute(int flags) { }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class JavaThrownExceptionsAttribute : Attribute
    {
        public JavaThrownExceptionsAttribute(string exceptions) { }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class JavaInterfacesAttribute : Attribute
    {
        public JavaInterfacesAttribute(string interfaces) { }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class JavaInterfaceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class InnerAttribute : Attribute
    {
    }
}

namespace com.ms.vjsharp.lang
{
    /// <summary>java.lang.Object's methods, called on any .NET object.</summary>
    public class ObjectImpl
    {
        public static string jloToString(object o)
        {
            if (o == null) return "null";
            if (o is bool b) return b ? "true" : "false";
            return o.ToString();
        }

        public static string toString(object o) { return o.ToString(); }

        public static java.lang.Class getClass(object o) { return java.lang.Class.FromType(o.GetType()); }



        /// <summary>Object.clone: a shallow copy; Java throws CloneNotSupportedException for classes not marked Cloneable.</summary>
        public static object clone(object o)
        {
            if (!(o is java.lang.Cloneable) && !o.GetType().IsArray)
                throw new java.lang.CloneNotSupportedException(o.GetType().FullName);
            return typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(o, null);
        }
    }

    /// <summary>java.lang.String's methods on System.String.</summary>
    public class StringImpl
    {
        public static bool equals(string s, object o) { return o is string t && string.Equals(s, t, StringComparison.Ordinal); }

        public static int hashCode(string s)
        {
            int h = 0;
            foreach (char c in s) h = unchecked(31 * h + c);
            return h;
        }

        public static int length(string s) { return s.Length; }
        public static string substring(string s, int begin) { return s.Substring(begin); }
        public static string substring(string s, int begin, int end) { return s.Substring(begin, end - begin); }
        public static int indexOf(string s, string t, int from) { return s.IndexOf(t, from, StringComparison.Ordinal); }
        public static int indexOf(string s, int c) { return s.IndexOf((char)c); }

        /// <summary>new String(text): the same text.</summary>
        public static string createString(string s) { return s; }

        /// <summary>new String(bytes, encoding); an encoding .NET does not know is unsupported.</summary>
        public static string createString(sbyte[] bytes, string encodingName)
        {
            return GetEncoding(encodingName).GetString((byte[])(Array)bytes);
        }

        internal static global::System.Text.Encoding GetEncoding(string name)
        {
            try
            {
                global::System.Text.Encoding encoding = global::System.Text.Encoding.GetEncoding(name);
                return encoding is global::System.Text.UTF8Encoding ? new global::System.Text.UTF8Encoding(false) : encoding;
            }
            catch (ArgumentException)
            {
                throw new java.io.UnsupportedEncodingException(name);
            }
        }

    }
}

namespace com.ms.vjsharp.util
{
    /// <summary>Java's conversions and calls that the J# compiler emits as helper calls.</summary>
    public class Utilities
    {
        /// <summary>Java's (int) cast of a float: NaN gives 0, values out of range give the nearest bound.</summary>
        public static int floatToInt(float f) { return doubleToInt(f); }

        public static int doubleToInt(double d)
        {
            if (double.IsNaN(d)) return 0;
            if (d >= int.MaxValue) return int.MaxValue;
            if (d <= int.MinValue) return int.MinValue;
            return (int)d;
        }

        public static long doubleToLong(double d)
        {
            if (double.IsNaN(d)) return 0;
            if (d >= long.MaxValue) return long.MaxValue;
            if (d <= long.MinValue) return long.MinValue;
            return (long)d;
        }

        public static int callCompareTo(java.lang.Comparable c, object o) { return c.compareTo(o); }
    }
}
