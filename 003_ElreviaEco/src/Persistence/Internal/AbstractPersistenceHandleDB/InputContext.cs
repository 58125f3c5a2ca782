/*
 * Holds one string in a struct.
 */
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldPersistenceController;
using Elrevia.Eco.Internal.BoldPersistenceHandle;
using Elrevia.Eco.Internal.BoldPMappers;
using Elrevia.Eco.Internal.BoldPMappersDefault;
using Elrevia.Eco.Internal.BoldPMappersSQL;
using Elrevia.Eco.Internal.BoldUndoHandler;
using Elrevia.Eco.Internal.BoldPSParams;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldUpdatePrecondition;


using Elrevia.Eco.Internal.BoldPSDescriptionsSQL;
using Elrevia.Eco.Internal.BoldPSParamsSQL;


using DateTime = System.DateTime;
using Elrevia.Eco.Internal.BoldFreeStandingValues;
using Elrevia.Vcl.Classes;

using Elrevia.Delphi;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldIndex;
using Elrevia.Eco.Internal.BoldDBInterfaces;
using Elrevia.Eco.Condition.Temporal;
using Elrevia.Data.Schema;
using Elrevia.Vcl.SysUtils;

namespace Elrevia.Eco.Persistence.Internal.AbstractPersistenceHandleDB
{
    #region Classes

    internal struct InputContext
    {
        /// <summary>
        /// The field is public, and a default-constructed struct leaves it null, so any reader must
        /// allow for a missing value.
        /// </summary>
        public string input;
    }

    #endregion
}
