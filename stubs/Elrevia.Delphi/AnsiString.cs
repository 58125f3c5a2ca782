// Stand-in for the Delphi runtime's AnsiString: the string's bytes in the ANSI code page (Unit.AnsiEncoding).
namespace Elrevia.Delphi.System
{
    public struct AnsiString
    {
        public byte[] Data;
    }

    public partial class Unit
    {
        /// <summary>The ANSI bytes of one character (a character converted to an AnsiString).</summary>
        public static byte[] __n83b7ffbd5ea2d3d219decf45(char c) => BytesOf(c.ToString());
    }
}
