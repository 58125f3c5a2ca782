using Elrevia.Eco.Internal.BoldExprParser;
using Elrevia.Eco.Internal.BoldIdSQLStruct;
using Elrevia.Eco.Internal.BoldRegionDefinitionParser;
using Elrevia.Eco.Internal.BoldSQLInterfaces;
using Elrevia.Eco.Internal.BoldSortSupport;
using Elrevia.Eco.Collections.Interfaces;

namespace Elrevia.Eco.Internal.BoldSQLQuery
{
    #region Enums
    /// <summary>
    /// Kind of SQL statement a query produces; qmSelect is 0 and is the default value.
    /// </summary>
    public enum TBoldSQLQueryMode : byte
    {
        qmSelect,
        qmInsert,
        qmUpdate,
        qmDelete
    }
    #endregion
}
