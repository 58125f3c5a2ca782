/*
 * Declares an undo marker, an internal enum of object actions and the undo state. It also declares
 * a struct that holds object ids together with a redo value space and an undo value space.
 */
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldFreeStandingValues;
using Elrevia.Eco.Internal.BoldUndoInterfaces;

namespace Elrevia.Eco.Internal.BoldUndoHandler
{
    public enum TUndoHandlerMarker : byte
    {
        uhmNone
    }

    internal enum TObjectAction : byte
    {
        oaDelete,
        oaExisingPersistent,
        oaNewPersistent,
        oaTransient,
        oaUse
    }

    public enum TBoldUndoState : byte
    {
        /// <summary>
        /// busNormal is zero, so a default-valued state means neither undoing nor redoing.
        /// </summary>
        busNormal,
        busUndoing,
        busRedoing
    }
    #region Classes
    internal struct UndoRedoContext
    {
        public TBoldObjectIdList ObjectIds;
        public TBoldFreeStandingValueSpace RedoValueSpace;
        public TBoldFreeStandingValueSpace UnDoValueSpace;
    }
    #endregion
}
