namespace Elrevia.Eco.Internal.BoldDomainElement {
    /// <summary>
    /// Selects which proxy view of a domain element is used.
    /// </summary>
    public enum TBoldDomainElementProxyMode : byte {
        bdepContents = 0,
        bdepPMOut = 1,
        bdepPMIn = 2,
        bdepUnDo = 3,
        bdepInternalInitialize = 4,
        bdRemove = 5,
        bdepCurrentDB_Read = 6,
        bdepStringifiedContent = 7,
        bdepDiffContents = 8,
        pmNormal = bdepContents,
    }
}
