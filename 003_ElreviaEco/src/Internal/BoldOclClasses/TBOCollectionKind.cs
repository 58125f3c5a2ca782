/*
 * Byte enum of three collection kinds: set, bag and sequence.
 */
namespace Elrevia.Eco.Internal.BoldOclClasses {
    public enum TBOCollectionKind : byte {
        OCLSet = 0,
        OCLBag = 1,
        OCLSequence = 2,
    }
}
