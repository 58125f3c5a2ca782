/*
 * Declares replace options as positions and as a combinable byte set; rfReplaceAll | rfIgnoreCase
 * is 3, since each flag is 1 shifted by its position.
 */
using System;
using Elrevia.Eco.Internal.BoldIndex;
using Elrevia.Delphi;

namespace Elrevia.Eco.Internal.BoldUtils
{
    #region Enums
    public enum TReplaceFlag : byte
    {
        rfReplaceAll,
        rfIgnoreCase
    }

    [System.Serializable]
    [Elrevia.Delphi.System.TSetElementType(typeof(TReplaceFlag))]
    [System.Flags]
    public enum TReplaceFlags : byte
    {
        rfReplaceAll = 1,
        rfIgnoreCase = 2
    }
    #endregion
}
