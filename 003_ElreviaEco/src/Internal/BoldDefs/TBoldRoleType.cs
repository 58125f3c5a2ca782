namespace Elrevia.Eco.Internal.BoldDefs {
    /// <summary>
    /// Kind of association role.
    /// </summary>
    public enum TBoldRoleType : byte {
        rtRole = 0,
        rtLinkRole = 1,
        rtInnerLinkRole = 2, // Link to element owning this item, regardless of if it's embedded
    }
}
