/*
 * Two display modes, one or all; the zero default is dmDisplayOne.
 */
using System.Windows.Forms;

namespace Elrevia.Eco.Internal.BoldQueue
{
    #region Enums
    public enum TBoldQueueDisplayMode : byte
    {
        dmDisplayOne,
        dmDisplayAll
    }
    #endregion
}
