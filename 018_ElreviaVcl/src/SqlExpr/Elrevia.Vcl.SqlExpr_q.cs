/*
 * Wraps one TFiler reference in an internal struct. Its Auto layout means it cannot be marshaled
 * to unmanaged code.
 */
namespace Elrevia.Vcl.SqlExpr
{
    using Elrevia.Vcl.Classes;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Auto)]
    internal struct FilerHolder
    {
        public TFiler Filer;
    }
}
