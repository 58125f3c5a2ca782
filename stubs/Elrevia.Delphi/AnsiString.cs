// Stand-in for the Delphi runtime's one-byte string type and the routine that makes one from a character.
namespace Elrevia.Delphi.System
{
    /// <summary>A string of one-byte characters, held as its bytes in the ANSI encoding.</summary>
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
