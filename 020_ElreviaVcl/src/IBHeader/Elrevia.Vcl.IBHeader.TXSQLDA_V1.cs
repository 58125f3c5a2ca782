/*
 * Same header fields as TXSQLDA (version, 8-character id, byte count, sqln and sqld). The trailing
 * sqlvar block is 0x9c (156) characters instead of 300, so the two structs differ in size.
 */
namespace Elrevia.Vcl.IBHeader
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TXSQLDA_V1
    {
        public short version;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=8)]
        public string sqldaid;
        public int sqldabc;
        public short sqln;
        public short sqld;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x9c)]
        public string sqlvar;
        static TXSQLDA_V1()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
