
/*
 * Declares UML kinds as byte enums: aggregation, parameter direction, call concurrency,
 * changeability, message direction, ordering, pseudostates, scope and visibility.
 */
namespace Elrevia.Eco.Internal.BoldUMLTypes
{
    #region Enums
    public enum TAggregationKind : byte
    {
        akNone,
        akAggregate,
        akComposite
    }

    public enum TBoldParameterDirectionKind : byte
    {
        pdIn,
        pdOut,
        pdInout,
        pdReturn
    }

    public enum TCallConcurrencyKind : byte
    {
        cckSequential,
        cckGuarded,
        cckConcurrent
    }

    public enum TChangeableKind : byte
    {
        ckChangeable,
        ckFrozen,
        ckAddOnly
    }

    public enum TMessageDirectionKind : byte
    {
        mdkActivation,
        mdkReturn
    }

    public enum TOrderingKind : byte
    {
        okUnordered,
        okOrdered
    }

    /// <summary>
    /// The eight pseudostate kinds are numbered from 0 for pkInitial to 7 for pkFinal; reordering
    /// the members changes these numbers.
    /// </summary>
    public enum TPseudostateKind : byte
    {
        pkInitial,
        pkDeepHistory,
        pkShallowHistory,
        pkJoin,
        pkFork,
        pkBranch,
        pkJunction,
        pkFinal
    }

    public enum TScopeKind : byte
    {
        skInstance,
        skClassifier
    }

    /// <summary>
    /// vkPrivate is zero, so a default-valued visibility is private.
    /// </summary>
    public enum TVisibilityKind : byte
    {
        vkPrivate,
        vkProtected,
        vkPublic,
        vkPackage
    }
    #endregion
}
