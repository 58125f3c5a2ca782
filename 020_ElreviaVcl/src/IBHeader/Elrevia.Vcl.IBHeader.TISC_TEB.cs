/*
 * Sequential interop struct that holds a database handle followed by a tpb length and a tpb
 * pointer, in that order for unmanaged marshaling.
 */
namespace Elrevia.Vcl.IBHeader
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TISC_TEB
    {
        public IntPtr db_handle;
        public int tpb_length;
        public IntPtr tpb_address;
        static TISC_TEB()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
