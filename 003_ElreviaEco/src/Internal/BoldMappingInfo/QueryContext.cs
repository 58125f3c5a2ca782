/*
 * Value-type record with one field, of the IBoldQuery interface type.
 */
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldDBInterfaces;

namespace Elrevia.Eco.Internal.BoldMappingInfo {
    [StructLayout(LayoutKind.Auto)]
    internal struct QueryContext {
        public IBoldQuery q;
    }
}
