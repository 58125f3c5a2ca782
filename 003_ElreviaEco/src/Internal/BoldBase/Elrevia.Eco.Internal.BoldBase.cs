/*
 * Defines bit flag constants, one bit per flag, plus a helper that hands back its argument
 * unchanged.
 */
using System;

namespace Elrevia.Eco.Internal.BoldBase
{
	
	public class Unit
	{
		/// <summary>
		/// Flags 0 to 7 fit in a Byte, whose maximum is 255.
		/// </summary>
		public const Byte BoldElementFlag0 = 1;
		
		public const Byte BoldElementFlag1 = 2;
		
		public const Byte BoldElementFlag2 = 4;
		
		public const Byte BoldElementFlag3 = 8;
		
		public const Byte BoldElementFlag4 = 16;
		
		public const Byte BoldElementFlag5 = 32;
		
		public const Byte BoldElementFlag6 = 64;
		
		public const Byte BoldElementFlag7 = 128;
		
		/// <summary>
		/// From 256 on, a Byte cannot hold the value, so UInt16 is used up to 32768.
		/// </summary>
		public const UInt16 BoldElementFlag8 = 256;
		
		public const UInt16 BoldElementFlag9 = 512;
		
		public const UInt16 BoldElementFlag10 = 1024;
		
		public const UInt16 BoldElementFlag11 = 2048;
		
		public const UInt16 BoldElementFlag12 = 4096;
		
		public const UInt16 BoldElementFlag13 = 8192;
		
		public const UInt16 BoldElementFlag14 = 16384;
		
		public const UInt16 BoldElementFlag15 = 32768;
		
		/// <summary>
		/// 0x00010000 is 65536, one past the UInt16 maximum of 65535, so these flags need UInt32.
		/// </summary>
		public const UInt32 BoldElementFlag16 = 0x00010000;
		
		public const UInt32 BoldElementFlag17 = 0x00020000;
		
		public const UInt32 BoldElementFlag18 = 0x00040000;
		
		public const UInt32 BoldElementFlag19 = 0x00080000;
		
		public const UInt32 BoldElementFlag20 = 0x00100000;
		
		public const UInt32 BoldElementFlag21 = 0x00200000;
		
		public const UInt32 BoldElementFlag22 = 0x00400000;
		
		public const UInt32 BoldElementFlag23 = 0x00800000;

		/// <summary>
		/// Returns the same reference it receives, so null in gives null out.
		/// </summary>
		public static Object ObjectForInterface(Object @int)
		{
		    return @int;
		}
	}
}
