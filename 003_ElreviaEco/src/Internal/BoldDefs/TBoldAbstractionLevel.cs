/*
 * Byte-sized enum with two levels: abstract is zero, concrete is one.
 */
namespace Elrevia.Eco.Internal.BoldDefs {
    public enum TBoldAbstractionLevel : byte {
        alAbstract = 0,
        alConcrete = 1,
    }
}
