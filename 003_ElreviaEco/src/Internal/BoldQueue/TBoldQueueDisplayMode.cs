using System.Windows.Forms;
using Elrevia.Eco.Internal.BoldPSDescrips;
using Elrevia.Eco.Internal.BoldPSParams;
using Elrevia.Eco.Internal.BoldSortArrayPositions;
using Elrevia.Eco.Internal.BoldSortSupport;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Persistence.Internal.AbstractPersistenceHandleDB;
using Elrevia.Eco.Persistence.Internal.RenverelPersistenceMapper;

namespace Elrevia.Eco.Internal.BoldQueue
{
    #region Enums
    /// <summary>
    /// Chooses between showing one entry or all entries.
    /// </summary>
    public enum TBoldQueueDisplayMode : byte
    {
        dmDisplayOne,
        dmDisplayAll
    }
    #endregion
}
