/*
 * Byte-sized marker enum whose single member None is zero.
 */
namespace Elrevia.Eco.Internal.BoldOclError {
    public enum IntermediateEvaluatorSupportMarker : byte {
        None = 0
    }
}
