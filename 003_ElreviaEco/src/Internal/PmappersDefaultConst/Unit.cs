/*
 * Declares resource key strings for the default persistence mappers. Each value has the form
 * namespace, colon, constant name, and each carries TResourceKeyStringAttribute. Callers use them
 * as keys into a message resource, the way BoldSqlSymbols passes its own key with a type when
 * building an EcoException. Because these are const, their values are copied into calling code at
 * compile time, so changing one needs those callers rebuilt.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.PmappersDefaultConst
{
  public class Unit
  {
    /// <summary>
    /// The three optimistic-locking keys are named for a timestamp, a missing row and a column.
    /// Each value repeats its constant name after the colon, so renaming one without the other
    /// leaves the two out of step.
    /// </summary>
    [TResourceKeyStringAttribute()]
    public const string sOptimisticLockingFailedOnTimeStamp = "Elrevia.Eco.Internal.PmappersDefaultConst:sOptimisticLockingFailedOnTimeStamp";
    [TResourceKeyStringAttribute()]
    public const string sOptimisticLockingFailedOnMissing = "Elrevia.Eco.Internal.PmappersDefaultConst:sOptimisticLockingFailedOnMissing";
    [TResourceKeyStringAttribute()]
    public const string sOptimisticLockingFailedOnColumn = "Elrevia.Eco.Internal.PmappersDefaultConst:sOptimisticLockingFailedOnColumn";
    /// <summary>
    /// Two keys for reporting failing IDs, named as a long form and a short form.
    /// </summary>
    [TResourceKeyStringAttribute()]
    public const string sFailureIDs = "Elrevia.Eco.Internal.PmappersDefaultConst:sFailureIDs";
    [TResourceKeyStringAttribute()]
    public const string sShortFailingIDs = "Elrevia.Eco.Internal.PmappersDefaultConst:sShortFailingIDs";
    /// <summary>
    /// Keys for fetch log lines: a general one, one by IDs and one for missing objects.
    /// </summary>
    [TResourceKeyStringAttribute()]
    public const string sPMLogFetch = "Elrevia.Eco.Internal.PmappersDefaultConst:sPMLogFetch";
    [TResourceKeyStringAttribute()]
    public const string sPMLogFetchIDs = "Elrevia.Eco.Internal.PmappersDefaultConst:sPMLogFetchIDs";
    [TResourceKeyStringAttribute()]
    public const string sPMLogFetchMissing = "Elrevia.Eco.Internal.PmappersDefaultConst:sPMLogFetchMissing";
    /// <summary>
    /// A single key named for a condition type that is not recognized.
    /// </summary>
    [TResourceKeyStringAttribute()]
    public const string sUnknownConditionType = "Elrevia.Eco.Internal.PmappersDefaultConst:sUnknownConditionType";
    /// <summary>
    /// Keys named for an ID that cannot be obtained and a DB ID that cannot be found.
    /// </summary>
    [TResourceKeyStringAttribute()]
    public const string sCantGetID = "Elrevia.Eco.Internal.PmappersDefaultConst:sCantGetID";
    [TResourceKeyStringAttribute()]
    public const string sCantFindDBID = "Elrevia.Eco.Internal.PmappersDefaultConst:sCantFindDBID";
    /// <summary>
    /// Keys about DB mapping: an operation that is not supported, a mapping change that is not
    /// supported, and a mapping that cannot be found.
    /// </summary>
    [TResourceKeyStringAttribute()]
    public const string sGetChangePointsNotSupported = "Elrevia.Eco.Internal.PmappersDefaultConst:sGetChangePointsNotSupported";
    [TResourceKeyStringAttribute()]
    public const string sUnsupportedDBMappingChange = "Elrevia.Eco.Internal.PmappersDefaultConst:sUnsupportedDBMappingChange";
    [TResourceKeyStringAttribute()]
    public const string sUnableToFindDBMapping = "Elrevia.Eco.Internal.PmappersDefaultConst:sUnableToFindDBMapping";
    /// <summary>
    /// The query field and parameter keys come in singular and plural forms, for one field or param
    /// versus the whole set.
    /// </summary>
    [TResourceKeyStringAttribute()]
    public const string sIllegalColumnIndex = "Elrevia.Eco.Internal.PmappersDefaultConst:sIllegalColumnIndex";
    [TResourceKeyStringAttribute()]
    public const string sErrorReadingQueryField = "Elrevia.Eco.Internal.PmappersDefaultConst:sErrorReadingQueryField";
    [TResourceKeyStringAttribute()]
    public const string sErrorSettingQueryParam = "Elrevia.Eco.Internal.PmappersDefaultConst:sErrorSettingQueryParam";
    [TResourceKeyStringAttribute()]
    public const string sErrorReadingQueryFields = "Elrevia.Eco.Internal.PmappersDefaultConst:sErrorReadingQueryFields";
    [TResourceKeyStringAttribute()]
    public const string sErrorSettingQueryParams = "Elrevia.Eco.Internal.PmappersDefaultConst:sErrorSettingQueryParams";
    /// <summary>
    /// Generic wrappers for error and message text.
    /// </summary>
    [TResourceKeyStringAttribute()]
    public const string sErrorString = "Elrevia.Eco.Internal.PmappersDefaultConst:sErrorString";
    [TResourceKeyStringAttribute()]
    public const string sMessageString = "Elrevia.Eco.Internal.PmappersDefaultConst:sMessageString";
    /// <summary>
    /// Key named for a locking mode that is not valid for timestamp locking.
    /// </summary>
    [TResourceKeyStringAttribute()]
    public const string sInvalidLockingModeTimeStamp = "Elrevia.Eco.Internal.PmappersDefaultConst:sInvalidLockingModeTimeStamp";
    /// <summary>
    /// Static constructor runs the empty Initialization, so loading the class does no work beyond
    /// the constants.
    /// </summary>
    static Unit()
    {
      Initialization();
    }
    public static void Initialization()
    {
    }
  }
}
