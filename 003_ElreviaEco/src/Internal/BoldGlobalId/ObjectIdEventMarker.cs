/*
 * Byte-sized marker enum; its single member None equals zero.
 */
namespace Elrevia.Eco.Internal.BoldGlobalId {
    public enum ObjectIdEventMarker : byte {
        None = 0
    }
}
