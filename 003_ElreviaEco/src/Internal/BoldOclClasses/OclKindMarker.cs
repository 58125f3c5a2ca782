/*
 * Byte-sized marker enum with the single value None, zero.
 */
namespace Elrevia.Eco.Internal.BoldOclClasses {
    public enum OclKindMarker : byte {
        None = 0
    }
}
