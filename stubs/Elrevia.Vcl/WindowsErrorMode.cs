// Stand-in for the Windows API, what the BDE design package calls: the process's error mode (kept; the system
// loader shows no error boxes to suppress) and the ANSI to OEM conversion (text passes unconverted, as the BDE
// engine's stand-in keeps it).
using System.Text;

namespace Elrevia.Vcl.Windows
{
    public partial class Unit
    {
        static uint errorMode;

        /// <summary>Sets the error mode; the one before.</summary>
        public static uint SetErrorMode(uint uMode)
        {
            uint previous = errorMode;
            errorMode = uMode;
            return previous;
        }

        public static bool AnsiToOem(string lpszSrc, StringBuilder lpszDst)
        {
            lpszDst.Length = 0;
            lpszDst.Append(lpszSrc);
            return true;
        }
    }
}
