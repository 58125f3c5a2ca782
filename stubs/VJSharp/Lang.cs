// Stand-in for the J# runtime's java.lang classes (vjslib): boxes, Math, StringBuffer, Class, System
// and the exceptions, as Java defines them.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace java.lang
{
    public interface Comparable
    {
        int compareTo(object o);
    }

    public interface Cloneable
    {
    }

    public class Throwable : global::System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        /// <summary>
        /// A Throwable made without a message returns .NET's default Message text here, where
        /// java.lang.Throwable.getMessage returns null.
        /// </summary>
        public virtual string getMessage() { return Message; }
        public virtual void printStackTrace() { global::System.Console.Error.WriteLine(this); }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class CloneNotSupportedException : Exception
    {
        public CloneNotSupportedException(string message) : base(message) { }
    }

    public class InstantiationException : Exception
    {
        public InstantiationException(string message) : base(message) { }
    }

    public class IllegalAccessException : Exception
    {
        public IllegalAccessException(string message) : base(message) { }
    }

    public class ClassNotFoundException : Exception
    {
        public ClassNotFoundException(string message) : base(message) { }
    }

    public class NegativeArraySizeException : RuntimeException
    {
        public NegativeArraySizeException() { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
    }

    public class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException(string message) : base(message) { }
    }

    public class UnsupportedOperationException : RuntimeException
    {
        public UnsupportedOperationException() { }
    }

    /// <summary>A class object; one per type, so it can be a map key.</summary>
    public sealed class Class
    {
        private static readonly Dictionary<Type, Class> classes = new Dictionary<Type, Class>();
        private readonly Type type;

        private Class(Type type) { this.type = type; }

        public static Class FromType(Type type)
        {
            if (type == null) return null;
            lock (classes)
            {
                Class c;
                if (!classes.TryGetValue(type, out c)) classes[type] = c = new Class(type);
                return c;
            }
        }

        public static Class forName(string name)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = assembly.GetType(name, false);
                if (t != null) return FromType(t);
            }
            throw new ClassNotFoundException(name);
        }

        public string getName() { return type.FullName; }

        public ClassLoader getClassLoader() { return ClassLoader.system; }

        public object newInstance()
        {
            if (type.IsAbstract || type.IsInterface) throw new InstantiationException(type.FullName);
            var ctor = type.GetConstructor(Type.EmptyTypes);
            // A class with no public parameterless constructor throws IllegalAccessException here;
            // Java throws InstantiationException when a class has no nullary constructor at all.
            if (ctor == null || !ctor.IsPublic) throw new IllegalAccessException(type.FullName);
            try { return ctor.Invoke(null); }
            catch (global::System.Reflection.TargetInvocationException e) { throw e.InnerException; }
        }

        public override string ToString() { return (type.IsInterface ? "interface " : "class ") + type.FullName; }
    }

    public class ClassLoader
    {
        internal static readonly ClassLoader system = new ClassLoader();

        public virtual Class loadClass(string name) { return Class.forName(name); }
    }

    public sealed class Math
    {
        private static java.util.Random generator;

        public static int abs(int a) { return a < 0 ? -a : a; }
        public static int max(int a, int b) { return a >= b ? a : b; }
        public static int min(int a, int b) { return a <= b ? a : b; }
        public static double min(double a, double b) { return global::System.Math.Min(a, b); }

        /// <summary>Java rounds half up: floor(a + 0.5), the sum taken in the argument's precision, with Java's saturating cast.</summary>
        public static long round(double a) { return com.ms.vjsharp.util.Utilities.doubleToLong(global::System.Math.Floor(a + 0.5d)); }
        public static int round(float a) { return com.ms.vjsharp.util.Utilities.doubleToInt(global::System.Math.Floor((float)(a + 0.5f))); }

        public static double ceil(double a) { return global::System.Math.Ceiling(a); }
        public static double sqrt(double a) { return global::System.Math.Sqrt(a); }
        public static double sin(double a) { return global::System.Math.Sin(a); }
        public static double cos(double a) { return global::System.Math.Cos(a); }

        public static double random()
        {
            if (generator == null) generator = new java.util.Random();
            return generator.nextDouble();
        }
    }

    public sealed class System
    {
        public static readonly java.io.PrintStream @out = new java.io.PrintStream(Console.Out);
        public static readonly java.io.PrintStream err = new java.io.PrintStream(Console.Error);

        public static long currentTimeMillis() { return (DateTime.UtcNow.Ticks - 621355968000000000L) / 10000L; }

    }

    public sealed class StringBuffer
    {
        private readonly global::System.Text.StringBuilder sb;

        public StringBuffer() { sb = new global::System.Text.StringBuilder(); }
        public StringBuffer(string s) { sb = new global::System.Text.StringBuilder(s); }

        public StringBuffer append(string s) { sb.Append(s ?? "null"); return this; }
        public StringBuffer append(object o) { sb.Append(com.ms.vjsharp.lang.ObjectImpl.jloToString(o)); return this; }
        public StringBuffer append(bool b) { sb.Append(b ? "true" : "false"); return this; }
        public StringBuffer append(int i) { sb.Append(i); return this; }
        public StringBuffer append(float f) { sb.Append(Float.toString(f)); return this; }
        public StringBuffer append(double d) { sb.Append(Double.toString(d)); return this; }
        public int length() { return sb.Length; }
        /// <summary>
        /// An index outside the text in charAt or setCharAt throws .NET's own out-of-range
        /// exception here, not Java's StringIndexOutOfBoundsException, so a catch of the Java
        /// exception does not see it.
        /// </summary>
        public char charAt(int index) { return sb[index]; }
        public void setCharAt(int index, char c) { sb[index] = c; }
        public override string ToString() { return sb.ToString(); }
    }

    public class InterruptedException : Exception
    {
        public InterruptedException() { }
    }

    /// <summary>java.lang.Character: the character classes the code asks for.</summary>
    public sealed class Character
    {
        public static bool isDigit(char c) { return char.IsDigit(c); }

        /// <summary>A letter, digit, currency symbol or connecting mark ('_'), as Java allows
        /// after an identifier's first character.</summary>
        public static bool isJavaIdentifierPart(char c)
        {
            switch (char.GetUnicodeCategory(c))
            {
                case UnicodeCategory.UppercaseLetter: case UnicodeCategory.LowercaseLetter: case UnicodeCategory.TitlecaseLetter:
                case UnicodeCategory.ModifierLetter: case UnicodeCategory.OtherLetter: case UnicodeCategory.LetterNumber:
                case UnicodeCategory.DecimalDigitNumber: case UnicodeCategory.CurrencySymbol: case UnicodeCategory.ConnectorPunctuation:
                case UnicodeCategory.NonSpacingMark: case UnicodeCategory.SpacingCombiningMark:
                    return true;
                default:
                    return false;
            }
        }
    }

    public abstract class Number
    {
        public abstract int intValue();
        public abstract double doubleValue();
        public virtual sbyte byteValue() { return (sbyte)intValue(); }
    }

    public sealed class Integer : Number, Comparable
    {
        private readonly int value;

        public Integer(int value) { this.value = value; }

        public static int parseInt(string s)
        {
            int i;
            if (s == null || !int.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out i))
                throw new NumberFormatException(s);
            return i;
        }

        public static string toString(int i) { return i.ToString(CultureInfo.InvariantCulture); }

        public override int intValue() { return value; }
        public override double doubleValue() { return value; }
        public int compareTo(object o) { int v = ((Integer)o).value; return value < v ? -1 : value == v ? 0 : 1; }
        public override bool Equals(object o) { return o is Integer && ((Integer)o).value == value; }
        public override int GetHashCode() { return value; }
        public override string ToString() { return toString(value); }
    }

    public sealed class Long
    {
        public static string toString(long l) { return l.ToString(CultureInfo.InvariantCulture); }
    }

    public sealed class Byte : Number, Comparable
    {
        private readonly sbyte value;

        public Byte(sbyte value) { this.value = value; }

        public override sbyte byteValue() { return value; }
        public override int intValue() { return value; }
        public override double doubleValue() { return value; }
        public int compareTo(object o) { return value - ((Byte)o).value; }
        public override bool Equals(object o) { return o is Byte && ((Byte)o).value == value; }
        public override int GetHashCode() { return value; }
        public override string ToString() { return value.ToString(CultureInfo.InvariantCulture); }
    }

    public sealed class Double : Number, Comparable
    {
        /// <summary>Java's MIN_VALUE is the smallest positive double, not the most negative one.</summary>
        public const double MIN_VALUE = double.Epsilon;
        private readonly double value;

        public Double(double value) { this.value = value; }

        public static double parseDouble(string s)
        {
            double d;
            if (s == null || !double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                throw new NumberFormatException(s);
            return d;
        }

        /// <summary>Java's form: always a decimal point ("1.0"), "NaN", "Infinity".</summary>
        public static string toString(double d)
        {
            if (double.IsNaN(d)) return "NaN";
            if (double.IsPositiveInfinity(d)) return "Infinity";
            if (double.IsNegativeInfinity(d)) return "-Infinity";
            // Java switches to E notation below 0.001 and from 10^7 up, but "R" does not: 10000000
            // gives "10000000.0" here and "1.0E7" in Java, and 0.0001 gives "0.0001" here and
            // "1.0E-4" in Java.
            string s = d.ToString("R", CultureInfo.InvariantCulture);
            if (s.IndexOf('.') < 0 && s.IndexOf('E') < 0) s += ".0";
            return s;
        }

        public override int intValue() { return com.ms.vjsharp.util.Utilities.doubleToInt(value); }
        public override double doubleValue() { return value; }
        /// <summary>
        /// Unlike java.lang.Double, -0.0 and 0.0 compare and test equal here, and NaN sorts below
        /// every other value rather than above, because .NET's double ordering does so.
        /// </summary>
        public int compareTo(object o) { return value.CompareTo(((Double)o).value); }
        public override bool Equals(object o) { return o is Double && ((Double)o).value.Equals(value); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return toString(value); }
    }

    public sealed class Float
    {
        public static string toString(float f)
        {
            if (float.IsNaN(f) || float.IsInfinity(f)) return Double.toString(f);
            // The same notation gap as in Double.toString holds here, so very large and very small
            // floats print differently from Java's Float.toString.
            string s = f.ToString("R", CultureInfo.InvariantCulture);
            if (s.IndexOf('.') < 0 && s.IndexOf('E') < 0) s += ".0";
            return s;
        }
    }

    public sealed class Boolean : Comparable
    {
        public static readonly Boolean TRUE = new Boolean(true);
        public static readonly Boolean FALSE = new Boolean(false);
        private readonly bool value;

        public Boolean(bool value) { this.value = value; }

        public static Boolean valueOf(bool b) { return b ? TRUE : FALSE; }
        public static Boolean valueOf(string s) { return valueOf(s != null && s.Equals("true", StringComparison.OrdinalIgnoreCase)); }

        public bool booleanValue() { return value; }
        public int compareTo(object o) { return value == ((Boolean)o).value ? 0 : value ? 1 : -1; }
        public override bool Equals(object o) { return o is Boolean && ((Boolean)o).value == value; }
        public override int GetHashCode() { return value ? 1231 : 1237; }
        public override string ToString() { return value ? "true" : "false"; }
    }

    public class NullPointerException : RuntimeException
    {
        public NullPointerException() { }
    }

    public class NumberFormatException : IllegalArgumentException
    {
        public NumberFormatException(string message) : base(message) { }
    }
}
