/*
 * Byte enum with six distinct values, zero to five; its last four members only alias earlier ones.
 */
namespace Elrevia.Eco.Internal.BoldDomainElement {
    public enum TBoldDomainElementProxyMode : byte {
        bdepContents = 0,
        bdepPMOut = 1,
        bdepPMIn = 2,
        bdepUnDo = 3,
        bdepInternalInitialize = 4,
        bdRemove = 5,
        bdepCurrentDB_Read = bdepPMIn,
        bdepStringifiedContent = bdepInternalInitialize,
        bdepDiffContents = bdepUnDo,
        pmNormal = bdepContents,
    }
}
