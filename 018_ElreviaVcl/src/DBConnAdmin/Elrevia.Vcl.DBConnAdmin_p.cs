/*
 * Wraps one TStrings reference in an internal struct. Its Auto layout means it cannot be marshaled
 * to unmanaged code.
 */
namespace Elrevia.Vcl.DBConnAdmin
{
    using Elrevia.Vcl.Classes;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Auto)]
    internal struct ParamsHolder
    {
        public TStrings Params;
    }
}
