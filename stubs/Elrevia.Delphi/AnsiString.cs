// Stand-in for the Delphi runtime's AnsiString: the string's bytes in the ANSI code page (Unit.AnsiEncoding).
namespace Elrevia.Delphi.System
{
    public struct AnsiString
    {
        public byte[] Data;

        /// <summary>A string converted to an AnsiString: its ANSI bytes.</summary>
        public static explicit operator AnsiString(string s) => new AnsiString { Data = Unit.BytesOf(s) };
    }

    public partial class Unit
    {
        /// <summary>The ANSI bytes of one character (a character converted to an AnsiString).</summary>
        public static byte[] __n83b7ffbd5ea2d3d219decf45(char c) => BytesOf(c.ToString());
    }
}
