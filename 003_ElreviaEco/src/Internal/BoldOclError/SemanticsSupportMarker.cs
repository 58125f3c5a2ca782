/*
 * Marker enum of byte size with one member, None, zero.
 */
namespace Elrevia.Eco.Internal.BoldOclError {
    public enum SemanticsSupportMarker : byte {
        None = 0
    }
}
