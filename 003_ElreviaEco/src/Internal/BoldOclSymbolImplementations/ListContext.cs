/*
 * Value-type record wrapping one element collection; identical in shape to OtherListContext.
 */
using System.Runtime.InteropServices;
using Elrevia.Eco.ObjectRepresentation;

namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations {
    [StructLayout(LayoutKind.Auto)]
    internal struct ListContext {
        public IElementCollection List;
    }
}
