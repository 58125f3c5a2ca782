/*
 * Numbers the connection options as one unbroken uint run from 0 to 0x21 (33), thirty-four
 * members. Decimal and hex literals are mixed, but no value repeats or is skipped.
 */
namespace Elrevia.Vcl.DBXpress
{
    public enum TSQLConnectionOption : uint
    {
        eConnAutoCommit = 0,
        eConnBlockingMode = 1,
        eConnBlobSize = 2,
        eConnRoleName = 3,
        eConnWaitOnLocks = 4,
        eConnCommitRetain = 5,
        eConnTxnIsoLevel = 6,
        eConnNativeHandle = 7,
        eConnServerVersion = 8,
        eConnCallBack = 9,
        eConnHostName = 10,
        eConnDatabaseName = 11,
        eConnCallBackInfo = 12,
        eConnObjectMode = 13,
        eConnMaxActiveComm = 14,
        eConnServerCharSet = 15,
        eConnSqlDialect = 0x10,
        eConnRollbackRetain = 0x11,
        eConnObjectQuoteChar = 0x12,
        eConnConnectionName = 0x13,
        /// <summary>
        /// Decimal 20 is 0x14, the slot between 0x13 and 0x15.
        /// </summary>
        eConnOSAuthentication = 20,
        eConnSupportsTransaction = 0x15,
        eConnMultipleTransaction = 0x16,
        eConnServerPort = 0x17,
        eConnOnLine = 0x18,
        eConnTrimChar = 0x19,
        eConnQualifiedName = 0x1a,
        eConnCatalogName = 0x1b,
        eConnSchemaName = 0x1c,
        eConnObjectName = 0x1d,
        eConnQuotedObjectName = 0x1e,
        eConnCustomInfo = 0x1f,
        eConnTimeOut = 0x20,
        /// <summary>
        /// Highest value, 0x21 = 33; the next option would take 0x22.
        /// </summary>
        eConnConnectionString = 0x21
    }
}
