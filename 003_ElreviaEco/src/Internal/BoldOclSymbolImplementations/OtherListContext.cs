/*
 * Value-type record wrapping one element collection, shaped exactly like ListContext.
 */
using System.Runtime.InteropServices;
using Elrevia.Eco.ObjectRepresentation;

namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations {
    [StructLayout(LayoutKind.Auto)]
    internal struct OtherListContext {
        public IElementCollection List;
    }
}
