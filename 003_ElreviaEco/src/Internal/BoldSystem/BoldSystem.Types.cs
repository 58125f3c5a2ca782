/*
 * Declares byte enums for link marking, duplicate handling in lists, transaction mode and
 * transaction state, plus six single-member marker enums. It also declares three structs that
 * bundle related values, an interface for getting an element at a version, and two event
 * delegates.
 */
using System;
using Elrevia.Delphi;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldUndoInterfaces;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.ObjectRepresentation;

namespace Elrevia.Eco.Internal.BoldSystem
{
    #region Enums
    /// <summary>
    /// Each marker enum has only a zero member, so a default-initialized value always equals that
    /// member.
    /// </summary>
    public enum TBoldSystemMarkerF : byte
    {
        smfNone
    }

    public enum TBoldSystemMarkerC : byte
    {
        smcNone
    }

    public enum TBoldSystemMarkerE : byte
    {
        smeNone
    }

    public enum TBoldSystemMarkerB : byte
    {
        smbNone
    }

    public enum TBoldSystemMarkerD : byte
    {
        smdNone
    }

    public enum TBoldSystemMarkerA : byte
    {
        smaNone
    }

    public enum TBoldLinkUnlinkMode : byte
    {
        blulNone,
        blulMarkModified,
        blulMarkAdjusted
    }

    /// <summary>
    /// bldmMerge is the zero member, so a default-valued field of this type selects merging, not
    /// allowing duplicates or raising an error.
    /// </summary>
    public enum TBoldListDupMode : byte
    {
        bldmMerge,
        bldmAllow,
        bldmError
    }

    public enum TBoldSystemTransactionMode : byte
    {
        stmUnsafe,
        stmNormal
    }

    /// <summary>
    /// btsNone at zero is the state of a default-valued field. btsRollingBack is a separate value,
    /// not a flag combined with btsInTransaction.
    /// </summary>
    public enum TBoldTransactionState : byte
    {
        btsNone,
        btsInTransaction,
        btsRollingBack
    }
    #endregion

    #region Classes
    internal struct CheckedObjectsContext
    {
        public TBoldDomainElementCollection CheckedObjects;
        public bool Cascade;
    }

    internal struct ObjectListContext
    {
        public IObjectList ObjectList;
    }

    internal struct OldLinkContext
    {
        public IBoldValue OldLink;
        public TBoldIDTranslationList Translationlist;
    }
    #endregion

    #region Interfaces
    /// <summary>
    /// InternalAtTime takes an int version and returns an IElement for it; InternalGetVersion
    /// returns a version as an int.
    /// </summary>
    public interface IInternalVersioned
    {
        IElement InternalAtTime(int version);
        int InternalGetVersion();
    }
    #endregion

    #region Delegate Types
    public delegate void TBoldCreateApproximateObjectError(TBoldObject Obj);
    public delegate void TBoldOptimisticLockingFailedEvent(IObjectList UpdateList, IObjectList FailureList, string FailureReason);
    #endregion
}
