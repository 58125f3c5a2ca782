using DateTime = System.DateTime;
using Elrevia.Delphi;
using Elrevia.Eco.Collections.Interfaces;
using Elrevia.Eco.Internal.BoldDirtySupport;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldNameValueList;
using Elrevia.Eco.Internal.BoldPersistenceHandle;
using Elrevia.Eco.Internal.BoldPSParams;
using Elrevia.Eco.Internal.BoldRootObjectHandles;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldUndoInterfaces;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldMetaExternal;
using Elrevia.Eco.Internal.BoldMtsPSParams;
using Elrevia.Eco.Internal.BoldTraversal;
using Elrevia.Eco.Internal.BoldVSPersistenceControllerPassthrough;
using Elrevia.Eco.Internal.BoldPerformance;
using Elrevia.Eco.Internal.BoldExternalObjectSpaceInterfaces;
using Elrevia.Eco.Internal.BoldIndex;
using Elrevia.Eco.Internal.BoldMtsStubsHelper;
using Elrevia.Eco.Internal.BoldSortSupport;
using Elrevia.Eco.Internal.BoldExpressionHandle;
using Elrevia.Eco.Internal.BoldSelectQuery;
using Elrevia.Eco.Collections;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldSQLQuery;
using Elrevia.Eco.Internal.BoldUndoHandler;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.MoldModelProvider;
using Elrevia.Eco.ObjectRepresentation;

namespace Elrevia.Eco.Internal.BoldSystemPersistenceHandler
{
    #region Classes
    /// <summary>
    /// ValidateOnly and ListIsEnclosure are flags that travel with the object list for one update
    /// call.
    /// </summary>
    internal struct UpdateListContext
    {
        public IObjectList ObjectList;
        public bool ValidateOnly;
        public bool ListIsEnclosure;
    }

    /// <summary>
    /// Wraps the list of objects to be fetched.
    /// </summary>
    internal struct FetchListContext
    {
        public IObjectList FetchList;
    }
    #endregion
}
