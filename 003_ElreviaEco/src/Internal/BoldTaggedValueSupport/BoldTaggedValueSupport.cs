/*
 * Lists the choices for association end default regions, evolution state, optimistic locking,
 * storage, delete actions, function kinds and table mapping, each stored in a byte.
 */
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldUMLTypes;

namespace Elrevia.Eco.Internal.BoldTaggedValueSupport
{
    #region Enums
    public enum TBoldAssociationEndDefaultRegionMode : byte
    {
        aedrmDefault,
        aedrmNone,
        aedrmCascade,
        aedrmIndependentCascade,
        aedrmExistence
    }

    public enum TBoldEvolutionState : byte
    {
        esNormal,
        esToBeRemoved,
        esRemoved
    }

    /// <summary>
    /// bolmDefault here, like daDefault below, sits at zero apart from the explicit options. A
    /// default-valued field therefore holds "default" rather than an option such as bolmOff or
    /// daAllow.
    /// </summary>
    public enum TBoldOptimisticLockingMode : byte
    {
        bolmDefault,
        bolmOff,
        bolmModifiedMembers,
        bolmAllMembers,
        bolmTimeStamp
    }

    public enum TBoldStorage : byte
    {
        bsInternal,
        bsPartiallyExternal,
        bsExternal,
        bsExternalKey
    }

    public enum TDeleteAction : byte
    {
        daDefault,
        daAllow,
        daProhibit,
        daCascade
    }

    public enum TDelphiFunctionType : byte
    {
        dfNormal,
        dfVirtual,
        dfOverride,
        dfDynamic,
        dfAbstractVirtual
    }

    public enum TTableMapping : byte
    {
        tmOwn,
        tmParent,
        tmChildren,
        tmImported
    }
    #endregion
}
