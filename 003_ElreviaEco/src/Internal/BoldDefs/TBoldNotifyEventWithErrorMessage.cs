/*
 * Notification delegate passing the sender together with an error message string.
 */
namespace Elrevia.Eco.Internal.BoldDefs {
    public delegate void TBoldNotifyEventWithErrorMessage(object Sender, string ErrorMessage);
}
