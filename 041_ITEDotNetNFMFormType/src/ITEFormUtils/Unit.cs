/*
 * Wraps the library's resource-to-text and text-to-resource stream conversions so that each runs
 * between a SwapLocale call and a restoring call. SwapLocale returns its argument unchanged, so
 * both wrappers pass ALCID in and get the same value back.
 */
using System.Runtime.CompilerServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.SysUtils;

namespace ITEFormUtils
{
	public class Unit
	{
		//----------------------------------------------------------------------------
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
			ITEFormUtils();
		}
		/// <summary>
		/// Returns the value it receives: passing 7 gives back 7.
		/// </summary>
		internal static uint SwapLocale(uint locale)
		{
			return locale;
		}
		public static void ITEObjectResourceToText(TStream Input, TStream Output,
			uint ALCID)
		{
			// previousLocale equals ALCID here, since SwapLocale returns its argument. The finally
			// block passes it back even if the conversion throws.
			uint previousLocale = SwapLocale(ALCID);
			try
			{
				Elrevia.Vcl.Classes.Unit.ObjectResourceToText(Input, Output);
			}
			finally
			{
				SwapLocale(previousLocale);
			}
		}
		public static void ITEObjectTextToResource(TStream Input, TStream Output,
			uint ALCID)
		{
			// Same pattern as the resource-to-text wrapper: ALCID in, the same value back as
			// previousLocale, restored in finally.
			uint previousLocale = SwapLocale(ALCID);
			try
			{
				Elrevia.Vcl.Classes.Unit.ObjectTextToResource(Input, Output);
			}
			finally
			{
				SwapLocale(previousLocale);
			}
		}
		public static void ITEFormUtils()
		{

		}
		//----------------------------------------------------------------------------
	}
}
