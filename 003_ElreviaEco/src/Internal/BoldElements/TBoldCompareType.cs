/*
 * Byte enum whose only member, ctDefault, has the value zero.
 */
namespace Elrevia.Eco.Internal.BoldElements {
    public enum TBoldCompareType : byte {
        ctDefault = 0, // typecode + content
    }
}
