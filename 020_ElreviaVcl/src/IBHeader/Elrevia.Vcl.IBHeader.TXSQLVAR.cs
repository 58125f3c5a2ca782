/*
 * Sequential layout of one variable descriptor, read and written by TSQLVAR_V2. It holds type,
 * scale, precision, subtype and length shorts, then data and indicator pointers, then four names,
 * each a short length followed by a 0x44 (68) character inline buffer.
 */
namespace Elrevia.Vcl.IBHeader
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TXSQLVAR
    {
        public short sqltype;
        public short sqlscale;
        public short sqlprecision;
        public short sqlsubtype;
        public short sqllen;
        public IntPtr sqldata;
        public IntPtr sqlind;
        /// <summary>
        /// TSQLVAR_V2.SetCharValue writes name bytes at this short's offset + 2, so each *_length
        /// field must stay directly before its string buffer.
        /// </summary>
        public short sqlname_length;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x44)]
        public string sqlname;
        public short relname_length;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x44)]
        public string relname;
        public short ownname_length;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x44)]
        public string ownname;
        public short aliasname_length;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x44)]
        public string aliasname;
        static TXSQLVAR()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
