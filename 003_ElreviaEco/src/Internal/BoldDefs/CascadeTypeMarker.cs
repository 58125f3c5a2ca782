/*
 * Byte-sized marker enum whose only value is None, equal to zero.
 */
namespace Elrevia.Eco.Internal.BoldDefs {
    public enum CascadeTypeMarker : byte {
        None = 0
    }
}
