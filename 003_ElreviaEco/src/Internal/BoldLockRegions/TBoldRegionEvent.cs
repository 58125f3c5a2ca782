/*
 * Callback receiving the sending region and an integer event code.
 */
namespace Elrevia.Eco.Internal.BoldLockRegions {
    public delegate void TBoldRegionEvent(TBoldRegion Sender, int Event);
}
