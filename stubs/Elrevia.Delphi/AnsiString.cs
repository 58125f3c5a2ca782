// Stand-in for the Delphi runtime's AnsiString: the string's bytes in the ANSI code page (Unit.AnsiEncoding).
namespace Elrevia.Delphi.System
{
    public struct AnsiString
    {
        public byte[] Data;
    }
}
