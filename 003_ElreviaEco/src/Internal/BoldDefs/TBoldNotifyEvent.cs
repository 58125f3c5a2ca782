/*
 * Notification delegate whose only argument is the sending object.
 */
namespace Elrevia.Eco.Internal.BoldDefs {
    public delegate void TBoldNotifyEvent(object Sender);
}
