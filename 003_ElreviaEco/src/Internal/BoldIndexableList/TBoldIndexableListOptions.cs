/*
 * Four byte-valued list options, numbered zero to three in order.
 */
namespace Elrevia.Eco.Internal.BoldIndexableList {
    public enum TBoldIndexableListOptions : byte {
        iloOwnsEntries = 0,
        iloDestroying = 1,
        iloKnowsSupportsNil = 2,
        iloSupportsNil = 3,
    }
}
