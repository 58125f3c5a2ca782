/*
 * Groups a hash code, a native statement handle and SQL text in a sequential, one-byte-packed
 * layout.
 */
using System;
using System.Runtime.InteropServices;


namespace Elrevia.Vcl.DBTables
{

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TStmtInfo
    {
        public System.Int32 HashCode;
        public System.IntPtr StmtHandle;
        public string SQLText;
    }	// struct TStmtInfo
}
