/*
 * Byte-sized marker enum; None, value zero, is its only member.
 */
namespace Elrevia.Eco.Internal.BoldOclError {
    public enum EvaluatorSupportMarker : byte {
        None = 0
    }
}
