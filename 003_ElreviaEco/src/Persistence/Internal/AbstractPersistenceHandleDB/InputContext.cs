using Elrevia.Eco.Internal.BoldIdSQLStruct;
using Elrevia.Eco.Internal.BoldInterfaces;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldMetaExternal;
using Elrevia.Eco.Internal.BoldMethodExpressionTranslation;
using Elrevia.Eco.Internal.BoldNotificationManager;
using Elrevia.Eco.Internal.BoldPersistenceController;
using Elrevia.Eco.Internal.BoldPersistenceHandle;
using Elrevia.Eco.Internal.BoldPMappers;
using Elrevia.Eco.Internal.BoldPMappersDefault;
using Elrevia.Eco.Internal.BoldPMappersLinkDefault;
using Elrevia.Eco.Internal.BoldPMappersSQL;
using Elrevia.Eco.Internal.BoldSQLDatabaseConfig;
using Elrevia.Eco.Internal.BoldSQLInterfaces;
using Elrevia.Eco.Internal.BoldSQLQuery;
using Elrevia.Eco.Internal.BoldTranslationList;
using Elrevia.Eco.Internal.BoldUndoHandler;
using Elrevia.Eco.Internal.BoldVSPersistenceMapper;
using Elrevia.Eco.Internal.BoldVSPersistenceController;
using Elrevia.Eco.IOCL.ListBaseTypes;
using Elrevia.Eco.Internal.BoldExprParser;
using Elrevia.Eco.Internal.BoldFilteredIterator;
using Elrevia.Eco.Internal.BoldPSDescrips;
using Elrevia.Eco.Internal.BoldPSParams;
using Elrevia.Eco.Internal.BoldSortSupport;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldMtsPS;
using Elrevia.Eco.Internal.BoldMtsPSParams;
using Elrevia.Eco.Internal.BoldSQLDefinitions;
using Elrevia.Eco.Internal.BoldUpdatePrecondition;

using Elrevia.Eco.Internal.BoldPerformance;
using Elrevia.Eco.Internal.BoldMemberExpressionTranslation;

using Elrevia.Eco.Internal.BoldPMappersTemporal;
using Elrevia.Eco.Internal.BoldPSDescriptionsSQL;
using Elrevia.Eco.Internal.BoldPSParamsSQL;

using Elrevia.Eco.Internal.BoldPMappersLinkSDDefault;
using Elrevia.Eco.Persistence.Internal.StreamPersistenceHandle;

using DateTime = System.DateTime;
using Elrevia.Eco.Internal.BoldRootObjectHandles;
using Elrevia.Eco.Internal.BoldFreeStandingValues;
using Elrevia.Vcl.Classes;

using Elrevia.Delphi;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldIndex;
using Elrevia.Eco.Internal.BoldDirtySupport;
using Elrevia.Vcl.FileCtrl;
using Elrevia.Eco.Internal.BoldDBInterfaces;
using Elrevia.Eco.Collections.Interfaces;
using Elrevia.Eco.Collections;
using Elrevia.Eco.Collections.Sorters;
using Elrevia.Eco.Condition.Temporal;
using Elrevia.Data.Schema;
using Elrevia.Eco.Properties;
using Elrevia.Vcl.SysUtils;

namespace Elrevia.Eco.Persistence.Internal.AbstractPersistenceHandleDB
{
    #region Classes

    /// <summary>
    /// Wraps an input string so it can be passed as one struct argument.
    /// </summary>
    internal struct InputContext
    {
        public string input;
    }

    #endregion
}
