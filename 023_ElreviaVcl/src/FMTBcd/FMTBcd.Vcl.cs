/*
 * Delphi-style functions over the TBcd decimal type cover boxed variant creation, conversion to
 * and from strings, doubles, integers and currency, and arithmetic, comparison and formatting. The
 * conversion and arithmetic routines that produce a TBcd call CloneDigits on it before it reaches
 * the caller, either through a ref parameter or a returned local. The static constructor registers
 * TBcd as a custom variant type before any member is first used. The resulting id, exposed by
 * VarFMTBcd, is what DBCommon's VarTypeToDataType matches to ftFMTBcd. NormalizeBcd, CurrToBCD and
 * BCDToCurr return true whenever they return.
 */
namespace Elrevia.Vcl.FMTBcd;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.DBConsts;
using Elrevia.Vcl.Math;
using Elrevia.Vcl.RTLConsts;
using Elrevia.Vcl.SqlTimSt;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.TypInfo;
using Elrevia.Vcl.Variants;
using Currency = Elrevia.Delphi.System.Currency;
public class Unit
{
	public const byte MaxStringDigits = 100;
	public const short _NoDecimal = -255;
	public const byte _DefaultDecimals = 10;
	public const byte MaxFMTBcdFractionSize = 64;
	/// <summary>
	/// CurrToBCD defaults its precision to this value of 32.
	/// </summary>
	public const byte MaxFMTBcdDigits = 32;
	public const byte DefaultFMTBcdScale = 6;
	/// <summary>
	/// The double overload of VarFMTBcdCreate defaults to these two values: 18 digits of precision
	/// with 4 decimals.
	/// </summary>
	public const byte MaxBcdPrecision = 18;
	public const byte MaxBcdScale = 4;
	public const byte SizeOfFraction = 32;
	public const byte SizeOfTBCD = 34;
	/// <summary>
	/// Holds the custom variant id, which the static constructor sets before any other member of
	/// the class can be reached.
	/// </summary>
	internal static int BcdVariantType;
	static Unit() {
		RegisterBcdVariantType();
	}
	
	[return: Variant]
	public static object VarFMTBcdCreate([In] string AValue, ushort Precision, ushort Scale) => new TBcd(AValue, Precision, Scale);
	[return: Variant]
	public static object VarFMTBcdCreate([In] double AValue, ushort Precision = 18, ushort Scale = 4) => new TBcd(AValue, Precision, Scale);
	/// <summary>
	/// Boxes the struct into ADest. The parameterless overload and the TBcd overload below both
	/// build on this one.
	/// </summary>
	public static void VarFMTBcdCreate([Variant] ref object ADest, [In] TBcd ABcd) {
		ADest = ABcd;
	}
	
	[return: Variant]
	public static object VarFMTBcdCreate() {
		object Result = default;
		// Uses an empty TBcd, the same value NullBcd starts from.
		VarFMTBcdCreate(ref Result, TBcd.Empty());
		return Result;
	}
	
	[return: Variant]
	public static object VarFMTBcdCreate([In] TBcd ABcd) {
		object Result = default;
		VarFMTBcdCreate(ref Result, ABcd);
		return Result;
	}
	
	/// <summary>
	/// Returns true only for a boxed TBcd; null and every other type give false.
	/// </summary>
	public static bool VarIsFMTBcd([Variant] [In] object AValue) => AValue is TBcd;
	public static int VarFMTBcd() => BcdVariantType;
	/// <summary>
	/// Entries 7 to 25 hold 10 raised to (index - 11), running from 0.0001 at index 7 to 10^14 at
	/// index 25, so entry 13 is 100. All other entries are zero.
	/// </summary>
	internal static readonly Currency[] CurrencyTable = new Currency[] { /* 00 */ (Currency)0, /* 01 */ (Currency)0, /* 02 */ (Currency)0, /* 03 */ (Currency)0, /* 04 */ (Currency)0, /* 05 */ (Currency)0, /* 06 */ (Currency)0, /* 07 */ (Currency)0.0001, /* 08 */ (Currency)0.001, /* 09 */ (Currency)0.01, /* 10 */ (Currency)0.1, /* 11 */ (Currency)1, /* 12 */ (Currency)10, /* 13 */ (Currency)100, /* 14 */ (Currency)1000, /* 15 */ (Currency)10000, /* 16 */ (Currency)100000, /* 17 */ (Currency)1000000, /* 18 */ (Currency)10000000, /* 19 */ (Currency)100000000, /* 20 */ (Currency)1000000000, /* 21 */ (Currency)10000000000L, /* 22 */ (Currency)100000000000L, /* 23 */ (Currency)1000000000000L, /* 24 */ (Currency)10000000000000L, /* 25 */ (Currency)100000000000000L, /* 26 */ (Currency)0, /* 27 */ (Currency)0, /* 28 */ (Currency)0, /* 29 */ (Currency)0, /* 30 */ (Currency)0 };
	public static TBcd StrToBcd([In] string AValue) {
		TBcd tmp = default;
		tmp.__Initialize__();
		tmp = TBcd.Parse(AValue);
		tmp.CloneDigits();
		return tmp;
	}
	
	/// <summary>
	/// Writes the converted value straight into the caller's variable through a pinned pointer,
	/// replacing whatever it held before.
	/// </summary>
	public static unsafe void DoubleToBcd([In] double AValue, ref TBcd Bcd) {
		fixed (TBcd* Bcd_ = &Bcd)
		{
			*Bcd_ = (TBcd)AValue;
			(*Bcd_).CloneDigits();
		}
	}
	
	public static TBcd DoubleToBcd([In] double AValue) {
		TBcd tmp = default;
		tmp.__Initialize__();
		tmp = (TBcd)AValue;
		tmp.CloneDigits();
		return tmp;
	}
	
	public static TBcd VarToBcd([Variant] [In] object AValue) {
		TBcd tmp = default;
		tmp.__Initialize__();
		tmp = TBcd.op_Implicit(AValue);
		tmp.CloneDigits();
		return tmp;
	}
	
	public static TBcd IntegerToBcd([In] int AValue) {
		TBcd tmp = default;
		tmp.__Initialize__();
		tmp = (TBcd)AValue;
		tmp.CloneDigits();
		return tmp;
	}
	
	public static double BcdToDouble([In] TBcd Bcd) => (double)(Bcd);
	/// <summary>
	/// Adding 2^31 shifts the int range onto 0 to 2^32-1, so one unsigned comparison checks both
	/// bounds. For example, 2147483648 becomes 4294967296 and throws, while -2147483649 becomes -1,
	/// which as a ulong is huge and also throws.
	/// </summary>
	public static int BcdToInteger([In] TBcd Bcd, bool Truncate = false) {
		long i = TBcd.ToInt64(Bcd, Truncate);
		if ((ulong)(i + 2147483648) > 4294967295U)
			throw new System.OverflowException();
		return (int)i;
	}
	
	public static string RoundAt([In] string Value, short Position) => TBcd.RoundAt(Value, Position);
	public static TBcd NullBcd() {
		TBcd tmp = default;
		tmp.__Initialize__();
		tmp = TBcd.Empty();
		tmp.CloneDigits();
		return tmp;
	}
	
	/// <summary>
	/// Delegates entirely to TBcd.TryParse, including its success flag.
	/// </summary>
	public static bool TryStrToBcd([In] string AValue, ref TBcd Bcd) => TBcd.TryParse(AValue, ref Bcd);
	public static unsafe bool NormalizeBcd([In] TBcd InBcd, ref TBcd OutBcd, [In] ushort Prec, [In] ushort Scale) {
		fixed (TBcd* OutBcd_ = &OutBcd)
		{
			*OutBcd_ = InBcd.Normalize(Prec, Scale);
			(*OutBcd_).CloneDigits();
		}
		return true;
	}
	
	public static int BcdCompare([In] TBcd bcd1, [In] TBcd bcd2) => TBcd.Compare(bcd1, bcd2);
	public static unsafe void BcdSubtract([In] TBcd bcdIn1, [In] TBcd bcdIn2, ref TBcd bcdOut) {
		fixed (TBcd* bcdOut_ = &bcdOut)
		{
			*bcdOut_ = bcdIn1 - bcdIn2;
			(*bcdOut_).CloneDigits();
		}
	}
	
	/// <summary>
	/// Multiplies two numbers given as strings through TBcd.StringMultiply; the matching string
	/// overload of BcdDivide uses StringDivide.
	/// </summary>
	public static unsafe void BcdMultiply(string StringIn1, string StringIn2, ref TBcd bcdOut) {
		fixed (TBcd* bcdOut_ = &bcdOut)
		{
		*bcdOut_ = TBcd.StringMultiply(StringIn1, StringIn2);
		(*bcdOut_).CloneDigits();
		}
	}
	
	public static unsafe void BcdMultiply([In] TBcd bcdIn1, [In] TBcd bcdIn2, ref TBcd bcdOut) {
		fixed (TBcd* bcdOut_ = &bcdOut)
		{
			*bcdOut_ = bcdIn1 * bcdIn2;
			(*bcdOut_).CloneDigits();
		}
	}
	
	public static unsafe void BcdMultiply([In] TBcd bcdIn, [In] double DoubleIn, ref TBcd bcdOut) {
		fixed (TBcd* bcdOut_ = &bcdOut)
		{
			*bcdOut_ = bcdIn * DoubleIn;
			(*bcdOut_).CloneDigits();
		}
	}
	
	public static unsafe void BcdMultiply([In] TBcd bcdIn, [In] string StringIn, ref TBcd bcdOut) {
		fixed (TBcd* bcdOut_ = &bcdOut)
		{
			*bcdOut_ = bcdIn * StringIn;
			(*bcdOut_).CloneDigits();
		}
	}
	
	public static unsafe void BcdDivide(string Dividend, string Divisor, ref TBcd bcdOut) {
		fixed (TBcd* bcdOut_ = &bcdOut)
		{
			*bcdOut_ = TBcd.StringDivide(Dividend, Divisor);
			(*bcdOut_).CloneDigits();
		}
	}
	
	public static unsafe void BcdDivide([In] TBcd Dividend, [In] TBcd Divisor, ref TBcd bcdOut) {
		fixed (TBcd* bcdOut_ = &bcdOut)
		{
			*bcdOut_ = Dividend / Divisor;
			(*bcdOut_).CloneDigits();
		}
	}
	
	public static unsafe void BcdDivide([In] TBcd Dividend, [In] double Divisor, ref TBcd bcdOut) {
		fixed (TBcd* bcdOut_ = &bcdOut)
		{
			*bcdOut_ = Dividend / Divisor;
			(*bcdOut_).CloneDigits();
		}
	}
	
	public static unsafe void BcdDivide([In] TBcd Dividend, [In] string Divisor, ref TBcd bcdOut) {
		fixed (TBcd* bcdOut_ = &bcdOut)
		{
			*bcdOut_ = Dividend / Divisor;
			(*bcdOut_).CloneDigits();
		}
	}
	
	public static unsafe void BcdAdd([In] TBcd bcdIn1, [In] TBcd bcdIn2, ref TBcd bcdOut) {
		fixed (TBcd* bcdOut_ = &bcdOut)
		{
	  *bcdOut_ = bcdIn1 + bcdIn2;
	  bcdOut_->CloneDigits();
		}
	}
	public static string BcdToStr([In] TBcd Bcd) => Bcd.ToString();
	public static ushort BcdPrecision([In] TBcd Bcd) => Bcd.SignificantDigits();
	public static ushort BcdScale([In] TBcd Bcd) => Bcd.Scale();
	public static bool IsBcdNegative([In] TBcd Bcd) => Bcd.IsNegative();
	/// <summary>
	/// The defaults give 32 digits of precision, matching MaxFMTBcdDigits, and 4 decimals, matching
	/// MaxBcdScale.
	/// </summary>
	public static unsafe bool CurrToBCD([In] Currency Curr, ref TBcd BCD, int Precision = 32, int Decimals = 4) {
		fixed (TBcd* BCD_ = &BCD)
		{
			*BCD_ = new TBcd(Curr, Precision, Decimals);
			(*BCD_).CloneDigits();
		}
		return true;
	}
	public static bool BCDToCurr([In] TBcd BCD, ref Currency Curr) {
		Curr = (Currency)(BCD);
		return true;
	}
	public static string BcdToStrF([In] TBcd Bcd, Elrevia.Vcl.SysUtils.TFloatFormat Format, [In] int Precision, [In] int Digits) => Bcd.ToString(Format, Precision, Digits);
	/// <summary>
	/// Bcd is taken by value, so CloneDigits runs on the method's own copy before formatting.
	/// </summary>
	public static string FormatBcd([In] string Format, TBcd Bcd) {
		Bcd.CloneDigits();
		return Bcd.Format(Format); 
	}
	public static void RegisterBcdVariantType() => BcdVariantType = Elrevia.Vcl.Variants.Unit.RegisterCustomVariantType(typeof(TBcd));
}
