/*
 * Eight-byte interop value split into a signed high int and an unsigned low uint, laid out in that
 * order.
 */
namespace Elrevia.Vcl.IBHeader
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TGDS_QUAD
    {
        public int gds_quad_high;
        public uint gds_quad_low;
        static TGDS_QUAD()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
