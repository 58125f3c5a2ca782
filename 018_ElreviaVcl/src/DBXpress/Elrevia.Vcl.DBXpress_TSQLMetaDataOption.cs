/*
 * Numbers seventeen metadata options from 0 to 0x10 over uint.
 */
namespace Elrevia.Vcl.DBXpress
{
    public enum TSQLMetaDataOption : uint
    {
        eMetaCatalogName = 0,
        eMetaSchemaName = 1,
        eMetaDatabaseName = 2,
        eMetaDatabaseVersion = 3,
        eMetaTransactionIsoLevel = 4,
        eMetaSupportsTransaction = 5,
        eMetaMaxObjectNameLength = 6,
        eMetaMaxColumnsInTable = 7,
        eMetaMaxColumnsInSelect = 8,
        eMetaMaxRowSize = 9,
        eMetaMaxSQLLength = 10,
        eMetaObjectQuoteChar = 11,
        eMetaSQLEscapeChar = 12,
        eMetaProcSupportsCursor = 13,
        /// <summary>
        /// This member and eMetaProcSupportsCursor differ only by a trailing s but hold 14 and 13.
        /// Likewise, eMetaSupportsTransaction is 5 and eMetaSupportsTransactions is 15.
        /// </summary>
        eMetaProcSupportsCursors = 14,
        eMetaSupportsTransactions = 15,
        eMetaPackageName = 0x10
    }
}
