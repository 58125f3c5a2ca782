/*
 * Delegate for a notification with no arguments and no return value.
 */
namespace Elrevia.Eco.Internal.BoldDefs {
    public delegate void TBoldJustNotifyEvent();
}
