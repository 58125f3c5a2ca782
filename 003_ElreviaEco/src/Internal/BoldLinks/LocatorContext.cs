/*
 * Value-type record pairing one object ID with a new object locator; runtime-chosen layout.
 */
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldSystem;

namespace Elrevia.Eco.Internal.BoldLinks {
    [StructLayout(LayoutKind.Auto)]
    internal struct LocatorContext {
        public TBoldObjectId Id;
        public TBoldObjectLocator NewLocator;
    }
}
