/*
 * Value-type record pairing an object list named Enclosure with a ValidateOnly flag.
 */
using System.Runtime.InteropServices;
using Elrevia.Eco.ObjectRepresentation;

namespace Elrevia.Eco.Internal.BoldOptimisticLockingSupport {
    [StructLayout(LayoutKind.Auto)]
    internal struct EnclosureContext {
        public IObjectList Enclosure;
        public bool ValidateOnly;
    }
}
