/*
 * Defines day-of-week and month numbers twice. The d-prefixed constants count from 1, with Sunday
 * and January as 1, and the c-prefixed ones count from 0, with Sunday and January as 0. Alongside
 * them are a year offset of 1900 and a helper that resets a TCTimeStructure. The static
 * constructor runs the System, Windows and IBUtils class constructors before calling an
 * initialization hook that does nothing.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.IBUtils;

namespace Elrevia.Vcl.IBExternals
{
	public class Unit
	{
	public const byte dSun = 1;
	public const byte dMon = 2;
	public const byte dTue = 3;
	public const byte dWed = 4;
	public const byte dThu = 5;
	public const byte dFri = 6;
	public const byte dSat = 7;
	public const byte dJan = 1;
	public const byte dFeb = 2;
	public const byte dMar = 3;
	public const byte dApr = 4;
	public const byte dMay = 5;
	public const byte dJun = 6;
	public const byte dJul = 7;
	public const byte dAug = 8;
	public const byte dSep = 9;
	public const byte dOct = 10;
	public const byte dNov = 11;
	public const byte dDec = 12;
	public const ushort cYearOffset = 1900;
	public const byte cSun = 0;
	public const byte cMon = 1;
	public const byte cTue = 2;
	public const byte cWed = 3;
	public const byte cThu = 4;
	public const byte cFri = 5;
	public const byte cSat = 6;
	public const byte cJan = 0;
	public const byte cFeb = 1;
	public const byte cMar = 2;
	public const byte cApr = 3;
	public const byte cMay = 4;
	public const byte cJun = 5;
	public const byte cJul = 6;
	public const byte cAug = 7;
	public const byte cSep = 8;
	public const byte cOct = 9;
	public const byte cNov = 10;
	public const byte cDec = 11;
	/// <summary>
	/// Zeroes all nine fields in place; the record arrives by ref, so the caller's own variable is
	/// the one reset.
	/// </summary>
	public static void InitializeTCTimeStructure(ref TCTimeStructure tm_record)
	{
	
		tm_record.tm_sec = 0;
		tm_record.tm_min = 0;
		tm_record.tm_hour = 0;
		tm_record.tm_mday = 0;
		tm_record.tm_mon = 0;
		tm_record.tm_year = 0;
		tm_record.tm_wday = 0;
		tm_record.tm_yday = 0;
		tm_record.tm_isdst = 0;
	
	}
	
	static Unit()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBUtils.Unit).TypeHandle);
		InitializeExternals();
	}

	public static void InitializeExternals()
	{
	}
	}
}
