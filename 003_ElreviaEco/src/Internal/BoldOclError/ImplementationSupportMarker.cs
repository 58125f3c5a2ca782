/*
 * Marker enum stored in a byte, holding just None, zero.
 */
namespace Elrevia.Eco.Internal.BoldOclError {
    public enum ImplementationSupportMarker : byte {
        None = 0
    }
}
