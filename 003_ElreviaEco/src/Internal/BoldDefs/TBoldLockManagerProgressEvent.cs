/*
 * Progress callback reporting two integer counts, named completed and queued.
 */
namespace Elrevia.Eco.Internal.BoldDefs {
    public delegate void TBoldLockManagerProgressEvent(int completed, int queued);
}
