/*
 * Byte enum choosing case-dependent (zero) or locale case-independent (one) comparison.
 */
namespace Elrevia.Eco.Internal.BoldHashIndexes {
    public enum TBoldStringCompareMode : byte {
        bscCaseDependent = 0,
        bscLocaleCaseIndependent = 1,
    }
}
