/*
 * Descriptor layout read by TSQLVAR_V1. Like TXSQLVAR, but it has no sqlprecision field and 0x20
 * (32) character name buffers, each preceded by its short length.
 */
namespace Elrevia.Vcl.IBHeader
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TXSQLVAR_V1
    {
        public short sqltype;
        public short sqlscale;
        public short sqlsubtype;
        public short sqllen;
        public IntPtr sqldata;
        public IntPtr sqlind;
        /// <summary>
        /// The +2 in TSQLVAR_V1.SetCharValue assumes this short is immediately followed by sqlname;
        /// the same holds for the other three length/name pairs.
        /// </summary>
        public short sqlname_length;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x20)]
        public string sqlname;
        public short relname_length;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x20)]
        public string relname;
        public short ownname_length;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x20)]
        public string ownname;
        public short aliasname_length;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x20)]
        public string aliasname;
        static TXSQLVAR_V1()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
