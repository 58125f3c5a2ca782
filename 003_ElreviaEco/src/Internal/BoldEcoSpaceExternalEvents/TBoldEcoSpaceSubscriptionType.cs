/*
 * Byte enum of six subscription kinds, numbered zero to five in declaration order.
 */
namespace Elrevia.Eco.Internal.BoldEcoSpaceExternalEvents {
    public enum TBoldEcoSpaceSubscriptionType : byte {
        bsClassChanged = 0,
        bsEmbeddedStateOfObjectChanged = 1,
        bsNonEmbeddedStateOfObjectChanged = 2,
        bsGotLocks = 3,
        bsLockLost = 4,
        bsObjectDeleted = 5,
    }
}
