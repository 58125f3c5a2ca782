/*
 * Byte enum of four answers, yes-to-all through no-to-all, valued zero to three.
 */
namespace Elrevia.Eco.Internal.BoldDefs {
    public enum TBoldQueryResult : byte {
        qrYesAll = 0,
        qrYes = 1,
        qrNo = 2,
        qrNoAll = 3,
    }
}
