/*
 * Numbers seventeen command options from 0 to 0x10 as uint. Values are written in decimal up to
 * 15, then in hex.
 */
namespace Elrevia.Vcl.DBXpress
{
    public enum TSQLCommandOption : uint
    {
        eCommRowsetSize = 0,
        eCommBlobSize = 1,
        eCommBlockRead = 2,
        eCommBlockWrite = 3,
        eCommParamCount = 4,
        eCommNativeHandle = 5,
        eCommCursorName = 6,
        eCommStoredProc = 7,
        eCommSQLDialect = 8,
        eCommTransactionID = 9,
        eCommPackageName = 10,
        eCommTrimChar = 11,
        eCommQualifiedName = 12,
        eCommCatalogName = 13,
        eCommSchemaName = 14,
        eCommObjectName = 15,
        /// <summary>
        /// 0x10 is 16, directly after eCommObjectName at 15.
        /// </summary>
        eCommQuotedObjectName = 0x10
    }
}
