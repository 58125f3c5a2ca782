using Elrevia.Delphi;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldIdSQLStruct;
using Elrevia.Eco.Internal.BoldInterfaces;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldPMappers;
using Elrevia.Eco.Internal.BoldPMappersDefault;
using Elrevia.Eco.Internal.BoldPSDescrips;
using Elrevia.Eco.Internal.BoldPSDescriptionsSQL;
using Elrevia.Eco.Internal.BoldPSParamsSQL;
using Elrevia.Eco.Internal.BoldSortSupport;
using Elrevia.Eco.Internal.BoldSQLDefinitions;
using Elrevia.Eco.Internal.BoldSQLInterfaces;
using Elrevia.Eco.Internal.BoldSQLQuery;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.IOCL;
using Elrevia.Eco.Internal.BoldPSParams;
using Elrevia.Eco.Internal.BoldPMappersLinkDefault;
using Elrevia.Eco.IOCL.ListBaseTypes;
using Elrevia.Eco.Internal.BoldFilteredIterator;
using Elrevia.Eco.Internal.BoldDBInterfaces;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldRootObjectHandles;
using Elrevia.Eco.Internal.BoldNotificationManager;
using Elrevia.Eco.Internal.BoldSQLDatabaseConfig;
using Elrevia.Eco.PropertyEditors;
using Elrevia.Eco.Internal.BoldPerformance;
using Elrevia.Eco.Internal.BoldMemberExpressionTranslation;
using Elrevia.Eco.Internal.BoldNameValueList;
using Elrevia.Eco.Internal.BoldPasteEnvironment;
using Elrevia.Eco.Internal.BoldSOM;
using Elrevia.Eco.Collections.Interfaces;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Collections;
using Elrevia.Eco.Properties;

namespace Elrevia.Eco.Internal.BoldPMappersSQL
{
    #region Enums
    /// <summary>
    /// dsmUpdate has value 0 and dsmCreate has value 1, following declaration order, so
    /// default(TBoldDBStorageMode) is dsmUpdate.
    /// </summary>
    public enum TBoldDBStorageMode : byte
    {
        dsmUpdate,
        dsmCreate
    }
    #endregion

    #region Delegate Types
    /// <summary>
    /// Called with the system SQL mapper before the database type is initialized, which lets a
    /// handler adjust the mapper first.
    /// </summary>
    public delegate void TBoldPreInitializeBoldDbType(TBoldSystemSQLMapper SystemSQLMapper);
    #endregion
}
