// Stand-in for the component library's Variants unit. A Variant is a plain object: null is Unassigned, DBNull is
// Null, arrays are .NET arrays. The routines give the variant type codes, the conversions between types (numbers
// and dates to and from text by SysUtils' rules) and custom variant types registered by the parts.
using System;
using System.Collections.Generic;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Variants
{
    /// <summary>Marks a parameter, field or result that holds a Variant.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class VariantAttribute : Attribute { }

    public class EVariantError : Exception { public EVariantError(string msg) : base(msg) { } }
    public class EVariantTypeCastError : EVariantError { public EVariantTypeCastError(string msg) : base(msg) { } }

    public partial class Unit
    {
        public const int varEmpty = 0, varNull = 1, varSmallint = 2, varInteger = 3, varSingle = 4, varDouble = 5,
            varCurrency = 6, varDate = 7, varOleStr = 8, varBoolean = 11, varVariant = 12,
            varDecimal = 14, varShortInt = 16, varByte = 17, varWord = 18, varLongWord = 19, varInt64 = 20,
            varUInt64 = 21, varObject = 0x49, varString = 0x100, varTypeMask = 0xFFF, varArray = 0x2000;
        const int FirstCustomType = 0x10F;

        static readonly Dictionary<Type, int> customTypes = new Dictionary<Type, int>();

        /// <summary>Gives a .NET type its own variant type code.</summary>
        public static int RegisterCustomVariantType(Type AType)
        {
            lock (customTypes)
            {
                if (!customTypes.TryGetValue(AType, out int code)) customTypes[AType] = code = FirstCustomType + customTypes.Count;
                return code;
            }
        }

        public static object Null() => DBNull.Value;
        public static object Unassigned() => null;
        public static bool VarIsNull(object V) => V is DBNull;
        public static bool VarIsClear(object V) => V == null;
        public static bool VarIsArray(object V) => V is Array;

        public static int VarType(object V)
        {
            switch (V)
            {
                case null: return varEmpty;
                case DBNull _: return varNull;
                case short _: return varSmallint;
                case int _: return varInteger;
                case float _: return varSingle;
                case double _: return varDouble;
                case Currency _: return varCurrency;
                case decimal _: return varDecimal;
                case TDateTime _: return varDate;
                case DateTime _: return varDate;
                case string _: return varOleStr;
                case char _: return varOleStr;
                case bool _: return varBoolean;
                case sbyte _: return varShortInt;
                case byte _: return varByte;
                case ushort _: return varWord;
                case uint _: return varLongWord;
                case long _: return varInt64;
                case ulong _: return varUInt64;
                case Array a:
                    {
                        Type e = a.GetType().GetElementType();
                        return varArray | (e == typeof(object) ? varVariant : VarType(e.IsValueType ? Activator.CreateInstance(e) : e == typeof(string) ? "" : null));
                    }
            }
            lock (customTypes) return customTypes.TryGetValue(V.GetType(), out int code) ? code : varObject;
        }

        /// <summary>An array with the given [low, high] pair per dimension, of variants or of one simple type.</summary>
        public static object VarArrayCreate(int[] Bounds, int AVarType)
        {
            int dims = Bounds.Length / 2;
            var lengths = new int[dims];
            var lows = new int[dims];
            for (int i = 0; i < dims; i++)
            {
                lows[i] = Bounds[2 * i];
                lengths[i] = Bounds[2 * i + 1] - Bounds[2 * i] + 1;
                if (lengths[i] < 0) throw new EVariantError(Elrevia.Delphi.System.Unit.LoadResString(typeof(SysConst.Unit), SysConst.Unit.SVarArrayBounds));
            }
            // Only varByte gives a typed array; any other AVarType, varInteger and varDouble
            // included, gives an array of objects, whereas the library's VarArrayCreate makes
            // elements of the type asked for.
            Type element = AVarType == varByte ? typeof(byte) : typeof(object);
            if (dims == 1 && lows[0] == 0) return Array.CreateInstance(element, lengths[0]);
            return Array.CreateInstance(element, lengths, lows);
        }

        public static int VarArrayHighBound(object A, int Dim) => ((Array)A).GetUpperBound(Dim - 1);

        /// <summary>Null and Unassigned give the empty string.</summary>
        public static string VarToStr(object V) => V == null || V is DBNull ? "" : VariantHelper.ToStr(V);

        public static void VarCast(ref object Dest, object Source, int AVarType) => Dest = VarAsType(Source, AVarType);

        public static object VarAsType(object V, int AVarType)
        {
            switch (AVarType & varTypeMask)
            {
                case varEmpty: return null;
                case varNull: return DBNull.Value;
                case varSmallint: return (short)VariantHelper.ToInt64(V);
                case varInteger: return (int)VariantHelper.ToInt64(V);
                case varSingle: return (float)VariantHelper.ToDouble(V);
                case varDouble: return VariantHelper.ToDouble(V);
                case varCurrency: return (Currency)VariantHelper.ToDecimal(V);
                case varDate: return VariantHelper.ToDateTime(V);
                case varOleStr:
                case varString: return VariantHelper.ToStr(V);
                case varBoolean: return VariantHelper.ToBool(V);
                case varShortInt: return (sbyte)VariantHelper.ToInt64(V);
                case varByte: return (byte)VariantHelper.ToInt64(V);
                case varWord: return (ushort)VariantHelper.ToInt64(V);
                case varLongWord: return (uint)VariantHelper.ToInt64(V);
                case varInt64: return VariantHelper.ToInt64(V);
                case varDecimal: return VariantHelper.ToDecimal(V);
                case varVariant: return V;
            }
            if (V != null && VarType(V) == AVarType) return V;
            throw VariantHelper.CastError(V, AVarType);
        }
    }

    /// <summary>The value of a Variant, converted on demand to what it is assigned to.</summary>
    public struct VariantValue
    {
        public readonly object Value;
        public VariantValue(object value) { Value = value; }

        public static implicit operator string(VariantValue v) => VariantHelper.ToStr(v.Value);
        public static implicit operator int(VariantValue v) => checked((int)VariantHelper.ToInt64(v.Value));
        public static implicit operator short(VariantValue v) => checked((short)VariantHelper.ToInt64(v.Value));
        public static implicit operator ushort(VariantValue v) => checked((ushort)VariantHelper.ToInt64(v.Value));
        public static implicit operator byte(VariantValue v) => checked((byte)VariantHelper.ToInt64(v.Value));
        public static implicit operator long(VariantValue v) => VariantHelper.ToInt64(v.Value);
        public static implicit operator double(VariantValue v) => VariantHelper.ToDouble(v.Value);
        public static implicit operator float(VariantValue v) => (float)VariantHelper.ToDouble(v.Value);
        public static implicit operator decimal(VariantValue v) => VariantHelper.ToDecimal(v.Value);
        public static implicit operator bool(VariantValue v) => VariantHelper.ToBool(v.Value);
        public static implicit operator TDateTime(VariantValue v) => VariantHelper.ToDateTime(v.Value);
        public static implicit operator Currency(VariantValue v) => (Currency)VariantHelper.ToDecimal(v.Value);
        public static implicit operator byte[](VariantValue v) => v.Value as byte[] ?? (v.Value == null ? new byte[0] : throw VariantHelper.CastError(v.Value, Unit.varArray | Unit.varByte));
    }

    public static class VariantHelper
    {
        public static VariantValue op_Implicit(object Value) => new VariantValue(Value);
        public static object op_Implicit(string Value) => Value;
        public static object op_Implicit(int Value) => Value;
        public static object op_Implicit(short Value) => Value;
        public static object op_Implicit(long Value) => Value;
        public static object op_Implicit(double Value) => Value;
        public static object op_Implicit(bool Value) => Value;
        public static object op_Implicit(byte[] Value) => Value;
        public static object op_Implicit(TDateTime Value) => Value;
        public static object op_Implicit(Currency Value) => Value;

        public static object get_Items(object V, int[] Indices) => ((Array)V).GetValue(Indices);
        public static void set_Items(object V, int[] Indices, object Value) => ((Array)V).SetValue(Value, Indices);

        internal static EVariantTypeCastError CastError(object V, int toType) =>
            new EVariantTypeCastError(SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.LoadResString(typeof(SysConst.Unit), SysConst.Unit.SInvalidVarCast),
                new object[] { Unit.VarType(V), toType }));

        static bool IsNumber(object V) => V is int || V is long || V is short || V is byte || V is sbyte || V is ushort || V is uint || V is ulong
            || V is double || V is float || V is decimal || V is Currency;

        /// <summary>Unassigned is the empty string; Null cannot become text.</summary>
        public static string ToStr(object V)
        {
            switch (V)
            {
                case null: return "";
                case DBNull _: throw CastError(V, Unit.varOleStr);
                case string s: return s;
                case bool b: return b ? "True" : "False";
                case TDateTime d: return SysUtils.Unit.DateTimeToStr(d);
                case DateTime d: return SysUtils.Unit.DateTimeToStr(TDateTime.FromDateTime(d));
                case double d: return SysUtils.Unit.FloatToStr(d);
                case float f: return SysUtils.Unit.FloatToStr(f);
                case Currency c: return SysUtils.Unit.FloatToStr(c);
                case decimal m: return SysUtils.Unit.FloatToStr((double)m);
            }
            return Convert.ToString(V, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static double ToDouble(object V)
        {
            switch (V)
            {
                case null: return 0;
                case DBNull _: throw CastError(V, Unit.varDouble);
                case string s: return SysUtils.Unit.StrToFloat(s);
                case bool b: return b ? -1 : 0;
                case TDateTime d: return d;
                case Currency c: return c;
            }
            if (IsNumber(V) || V is IConvertible) return Convert.ToDouble(V, System.Globalization.CultureInfo.InvariantCulture);
            throw CastError(V, Unit.varDouble);
        }

        public static decimal ToDecimal(object V)
        {
            switch (V)
            {
                case Currency c: return c;
                case decimal m: return m;
                case long l: return l;
                case int i: return i;
            }
            return (decimal)ToDouble(V);
        }

        /// <summary>Numbers round to the nearest integer, halves to even.</summary>
        public static long ToInt64(object V)
        {
            switch (V)
            {
                case null: return 0;
                case DBNull _: throw CastError(V, Unit.varInteger);
                case bool b: return b ? -1 : 0;
                case string s:
                    if (SysUtils.Unit.TryStrToInt(s, out int i)) return i;
                    return (long)System.Math.Round(SysUtils.Unit.StrToFloat(s), MidpointRounding.ToEven);
                case long l: return l;
                case int n: return n;
                case ulong u: return checked((long)u);
            }
            return (long)System.Math.Round(ToDouble(V), MidpointRounding.ToEven);
        }

        /// <summary>Text must read True or False (any case) or a number; numbers are true when not zero.</summary>
        public static bool ToBool(object V)
        {
            switch (V)
            {
                case null: return false;
                case DBNull _: throw CastError(V, Unit.varBoolean);
                case bool b: return b;
                case string s:
                    if (string.Equals(s.Trim(), "True", StringComparison.OrdinalIgnoreCase)) return true;
                    if (string.Equals(s.Trim(), "False", StringComparison.OrdinalIgnoreCase)) return false;
                    if (SysUtils.Unit.TryStrToFloat(s, out double d)) return d != 0;
                    throw CastError(V, Unit.varBoolean);
            }
            return ToDouble(V) != 0;
        }

        public static TDateTime ToDateTime(object V)
        {
            switch (V)
            {
                case null: return default;
                case DBNull _: throw CastError(V, Unit.varDate);
                case TDateTime d: return d;
                case DateTime d: return TDateTime.FromDateTime(d);
                case string s: return SysUtils.Unit.StrToDateTime(s);
            }
            return (TDateTime)ToDouble(V);
        }
    }
}
