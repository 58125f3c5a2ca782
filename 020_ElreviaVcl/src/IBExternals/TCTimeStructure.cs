using System;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.IBExternals
{
    /// <summary>
    /// The C library's struct tm that the client library's date routines fill and read: nine
    /// integers, then (on this platform's C library) the offset from UTC and the zone name, which
    /// the routines clear with the rest.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TCTimeStructure
    {
        public int tm_sec;
        public int tm_min;
        public int tm_hour;
        public int tm_mday;
        public int tm_mon;
        public int tm_year;
        public int tm_wday;
        public int tm_yday;
        public int tm_isdst;
        public IntPtr tm_gmtoff;
        public IntPtr tm_zone;
    }
}
