/*
 * Declares the two storage modes of a database mapping and a callback type that receives the
 * system SQL mapper.
 */
using Elrevia.Delphi;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldPMappers;
using Elrevia.Eco.Internal.BoldPMappersDefault;
using Elrevia.Eco.Internal.BoldPSDescriptionsSQL;
using Elrevia.Eco.Internal.BoldPSParamsSQL;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Internal.BoldPSParams;
using Elrevia.Eco.Internal.BoldDBInterfaces;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldSystem;

namespace Elrevia.Eco.Internal.BoldPMappersSQL
{
    #region Enums
    /// <summary>
    /// dsmUpdate is the zero member, so a field of this type left at its default means update, not
    /// create.
    /// </summary>
    public enum TBoldDBStorageMode : byte
    {
        dsmUpdate,
        dsmCreate
    }
    #endregion

    #region Delegate Types
    public delegate void TBoldPreInitializeBoldDbType(TBoldSystemSQLMapper SystemSQLMapper);
    #endregion
}
