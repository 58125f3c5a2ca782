/*
 * Native-layout header holding a version, an 8-character id, a byte count and the sqln and sqld
 * shorts. It ends in a 300-character sqlvar block that marshals as one fixed-size string.
 */
namespace Elrevia.Vcl.IBHeader
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TXSQLDA
    {
        public short version;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=8)]
        public string sqldaid;
        public int sqldabc;
        public short sqln;
        public short sqld;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=300)]
        public string sqlvar;
        static TXSQLDA()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
