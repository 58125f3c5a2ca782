/*
 * Converts between strings, typed values and their boxed object form. CreateBoxedFromString parses
 * text by looking up a public Parse method on the target type through reflection, BoxedAsString
 * formats a value back to text, and CreateEmpty builds a blank value of a given type. Each TBoxed
 * subclass has a Box that wraps a typed value as object and a MetaType that gives the CLR type
 * used, and most also have an UnBox that casts back; none of these reads its Self argument.
 */
using System;
using System.Globalization;
using System.Reflection;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;
using TClassRef = Elrevia.Delphi.System.ClassReference;

namespace Elrevia.Eco.Internal.BoldPortTemp
{
	public partial class TBoxed : System.Object
	{
		/// <summary>
		/// Strings come back unchanged. Any other type must have a public static Parse:
		/// Parse(string, IFormatProvider) with the invariant culture is tried first when
		/// invariantCulture is true, so "1.5" becomes the double 1.5 on any locale. Otherwise, or
		/// when that overload is absent, Parse(string) is used, and a type with neither raises
		/// EcoException naming its full type name.
		/// </summary>
		public static object CreateBoxedFromString(Type objectType, string value, bool invariantCulture)
		{
			object Result = default(object);
			MethodInfo method = default(MethodInfo);
			Type[] paramTypes = default(Type[]);
			object[] @params = default(object[]);
			if (Object.Equals(objectType, typeof(System.String)))
				Result = value;
			else
			{
				// Must start null, because the check after the invariant attempt uses it to tell
				// whether a two-argument Parse was found and called.
				method = null;
				if (invariantCulture)
				{
					Array.Resize(ref paramTypes, 2);
					paramTypes[0] = typeof(string);
					paramTypes[1] = typeof(IFormatProvider);
					// GetMethod matches this exact parameter list among public methods, so a Parse
					// with other parameter types is not picked.
					method = objectType.GetMethod("Parse", paramTypes);
					if (method != null)
					{
						Array.Resize(ref @params, 2);
						@params[0] = value;
						@params[1] = CultureInfo.InvariantCulture;
						// A null target works only for static methods; an exception thrown inside
						// Parse reaches the caller wrapped in TargetInvocationException.
						Result = method.Invoke(null, @params);
					}
				}
				// Reached when invariantCulture is false or the type has no two-argument Parse;
				// for int the text "42" then goes through int.Parse and yields a boxed 42.
				if (method == null)
				{
					Array.Resize(ref paramTypes, 1);
					paramTypes[0] = typeof(string);
					method = objectType.GetMethod("Parse", paramTypes);
					if (method != null)
					{
						Array.Resize(ref @params, 1);
						@params[0] = value;
						Result = method.Invoke(null, @params);
					}
					else
						throw new BoldDefs.EcoException(BoldCommonConst.Unit.sParseMethodNotFound, new object[] {objectType.FullName});
				}
			}
			return Result;
		}
		
		/// <summary>
		/// Strings are returned as they are. IFormattable values are written with an empty format
		/// under the invariant culture when invariantCulture is true, so 1234.5 becomes "1234.5"
		/// whatever the local decimal separator, and under the current culture otherwise.
		/// Anything else uses its own ToString, and a null value throws.
		/// </summary>
		public static string BoxedAsString(object value, bool invariantCulture)
		{
			// String is tested first and returned unchanged through TBoxedString.UnBox, so only
			// other IFormattable types get the culture-aware format.
			if (value is System.String)
				return TBoxedString.UnBox(TBoxedString.ck.bex, value);
			else if (value is IFormattable)
				return ((IFormattable)value).ToString("", invariantCulture ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture);
			else
				return value.ToString();
		}
		
		/// <summary>
		/// Arrays come back with length zero and their element type, strings as "", and any other
		/// type from its public parameterless constructor. A value type such as int therefore
		/// yields its default 0, and a class without such a constructor makes Activator throw.
		/// </summary>
		public static object CreateEmpty(TBoxed.cj Self, Type objectType)
		{
			if (objectType.IsArray)
				return Array.CreateInstance(objectType.GetElementType(), 0);
			else if (Object.Equals(objectType, typeof(string)))
				return "";
			else
				return Activator.CreateInstance(objectType);
		}
		
		/// <summary>
		/// These instance and class-level members forward to TObjectHelper unchanged, passing this
		/// or Self.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}
		
		[return: TAliasType(typeof(TClass))]
		public TClassRef ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		
		public static string ClassName(TBoxed.cj Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		
		public static bool ClassNameIs(TBoxed.cj Self, string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[return: TAliasType(typeof(TClass))]
		public static TClassRef ClassParent(TBoxed.cj Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		
		public static Type ClassInfo(TBoxed.cj Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		
		public static bool InheritsFrom(TBoxed.cj Self, TClassRef AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		public static MemberInfo MethodAddress(TBoxed.cj Self, string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		
		public static string MethodName(TBoxed.cj Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}
		
		public object FieldAddress(string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}
		
		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
	}
	
	public partial class TBoxedString : TBoxed
	{
		public static object Box(TBoxedString.ck Self, string Value)
		{
			// Null and empty both become "", so Box never returns null for a string.
			if (((Value == null) ? 0 : Value.Length) == 0)
				Value = "";
			return Value;
		}
		
		public static string UnBox(TBoxedString.ck Self, object Boxed)
		{
			// The as cast gives null rather than an exception for anything that is not a string.
			return Boxed as string;
		}
		
		public static Type MetaType(TBoxedString.ck Self)
		{
			return typeof(string);
		}
	}
	
	public partial class TBoxedCardinal : TBoxed
	{
		public static object Box(TBoxedCardinal.cl Self, uint Value)
		{
			return Value;
		}
		
		public static uint UnBox(TBoxedCardinal.cl Self, object Boxed)
		{
			// Unboxing needs the exact boxed type: a boxed int passed here throws
			// InvalidCastException instead of converting.
			return ((uint)(Boxed));
		}
		
		public static Type MetaType(TBoxedCardinal.cl Self)
		{
			return typeof(uint);
		}
	}
	
	public partial class TBoxedInteger : TBoxed
	{
		public static object Box(TBoxedInteger.cm Self, int Value)
		{
			return Value;
		}
		
		public static int UnBox(TBoxedInteger.cm Self, object Boxed)
		{
			return ((int)(Boxed));
		}
		
		public static Type MetaType(TBoxedInteger.cm Self)
		{
			return typeof(int);
		}
	}
	
	public partial class TBoxedBoolean : TBoxed
	{
		public static object Box(TBoxedBoolean.cn Self, bool Value)
		{
			object Result = default(object);
			Result = Value;
			if (Result == null)
				throw new BoldDefs.EBoldInternal("bad box");
			return Result;
		}
		
		public static bool UnBox(TBoxedBoolean.cn Self, object Boxed)
		{
			return ((bool)(Boxed));
		}
		
		public static Type MetaType(TBoxedBoolean.cn Self)
		{
			return typeof(bool);
		}
	}
	
	public partial class TBoxedDateTime : TBoxed
	{
		public static object Box(TBoxedDateTime.co Self, DateTime Value)
		{
			return Value;
		}
		
		public static DateTime UnBox(TBoxedDateTime.co Self, object Boxed)
		{
			// A null Boxed throws NullReferenceException here, as it does in every value-type
			// UnBox.
			return ((DateTime)(Boxed));
		}
		
		public static Type MetaType(TBoxedDateTime.co Self)
		{
			return typeof(DateTime);
		}
	}
	
	public partial class TBoxedTimeSpan : TBoxed
	{
		public static object Box(TBoxedTimeSpan.cp Self, TimeSpan Value)
		{
			return Value;
		}
		
		public static TimeSpan UnBox(TBoxedTimeSpan.cp Self, object Boxed)
		{
			return ((TimeSpan)(Boxed));
		}
		
		public static Type MetaType(TBoxedTimeSpan.cp Self)
		{
			return typeof(TimeSpan);
		}
	}
	
	public partial class TBoxedGUID : TBoxed
	{
		public static object Box(TBoxedGUID.cq Self, Guid Value)
		{
			return Value;
		}
		
		public static Guid UnBox(TBoxedGUID.cq Self, object Boxed)
		{
			return ((Guid)(Boxed));
		}
		
		public static Type MetaType(TBoxedGUID.cq Self)
		{
			return typeof(Guid);
		}
	}
	
	public partial class TBoxedClass : TBoxed
	{
		public static object Box(TBoxedClass.cr Self, [TAliasType(typeof(TClass))] TClassRef Value)
		{
			return Value;
		}
		
		[return: TAliasType(typeof(TClass))]
		public static TClassRef UnBox(TBoxedClass.cr Self, object Boxed)
		{
			return Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(Boxed);
		}
		
		public static Type MetaType(TBoxedClass.cr Self)
		{
			// Class references are reported as plain object, not as a more specific CLR type.
			return typeof(object);
		}
	}
	
	public partial class TBoxedInterface : TBoxed
	{
		public static object Box(TBoxedInterface.cs Self, object Value)
		{
			return Value;
		}
		
		public static object UnBox(TBoxedInterface.cs Self, object Boxed)
		{
			TClassRef exception = default(TClassRef);
			exception = Elrevia.Delphi.System.Unit.__nd4cd7ea24a2e75b168225417(typeof(Exception).TypeHandle);
			throw ExceptionHelper.CreateFmt(exception, BoldCommonConst.Unit.sNotImplemented, new object[] {TBoxedInterface.cs.bff, "Unbox"});
		}
		
		public static Type MetaType(TBoxedInterface.cs Self)
		{
			TClassRef exception = default(TClassRef);
			exception = Elrevia.Delphi.System.Unit.__nd4cd7ea24a2e75b168225417(typeof(Exception).TypeHandle);
			throw ExceptionHelper.CreateFmt(exception, BoldCommonConst.Unit.sNotImplemented, new object[] {TBoxedInterface.cs.bff, "MetaType"});
		}
	}
	
	public partial class TBoxedFloat : TBoxed
	{
		public static object Box(TBoxedFloat.ct Self, double Value)
		{
			return Value;
		}
		
		public static double UnBox(TBoxedFloat.ct Self, object Boxed)
		{
			return ((double)(Boxed));
		}
		
		public static Type MetaType(TBoxedFloat.ct Self)
		{
			return typeof(double);
		}
	}
	
	public partial class TBoxedInt16 : TBoxed
	{
		public static object Box(TBoxedInt16.cu Self, short Value)
		{
			return Value;
		}
		
		public static short UnBox(TBoxedInt16.cu Self, object Boxed)
		{
			return ((short)(Boxed));
		}
		
		public static Type MetaType(TBoxedInt16.cu Self)
		{
			return typeof(short);
		}
	}
	
	public partial class TBoxedInt64 : TBoxed
	{
		public static object Box(TBoxedInt64.cv Self, long Value)
		{
			return Value;
		}
		
		public static long UnBox(TBoxedInt64.cv Self, object Boxed)
		{
			return ((long)(Boxed));
		}
		
		public static Type MetaType(TBoxedInt64.cv Self)
		{
			return typeof(long);
		}
	}
	
	public partial class TBoxedSingle : TBoxed
	{
		public static object Box(TBoxedSingle.cw Self, float Value)
		{
			return Value;
		}
		
		public static Type MetaType(TBoxedSingle.cw Self)
		{
			return typeof(float);
		}
	}
	
	public partial class TBoxedChar : TBoxed
	{
		public static object Box(TBoxedChar.cx Self, char Value)
		{
			return Value;
		}
		
		public static Type MetaType(TBoxedChar.cx Self)
		{
			return typeof(char);
		}
	}
	
	public partial class TBoxedDecimal : TBoxed
	{
		public static object Box(TBoxedDecimal.cy Self, double Value)
		{
			// The double is converted to decimal, and MetaType reports decimal; NaN, infinities or
			// magnitudes beyond decimal's range throw OverflowException.
			return (decimal)Value;
		}
		
		public static Type MetaType(TBoxedDecimal.cy Self)
		{
			return typeof(decimal);
		}
	}
	
	public partial class TBoxedByte : TBoxed
	{
		public static object Box(TBoxedByte.cz Self, byte Value)
		{
			return Value;
		}
		
		public static byte UnBox(TBoxedByte.cz Self, object Boxed)
		{
			return ((byte)(Boxed));
		}
		
		public static Type MetaType(TBoxedByte.cz Self)
		{
			return typeof(byte);
		}
	}
	
	public partial class TBoxedArray : TBoxed
	{
		public static object Box(TBoxedArray.da Self, params object[] Value)
		{
			// The params array itself is returned, so Box with two values yields a new two-element
			// object array, while passing one object[] returns that same array.
			return Value;
		}
		
		public static object[] UnBox(TBoxedArray.da Self, object Boxed)
		{
			// Input that is not an object array gives null rather than throwing.
			return Boxed as object[];
		}
		
		public static Type MetaType(TBoxedArray.da Self)
		{
			return typeof(object[]);
		}
	}
}
