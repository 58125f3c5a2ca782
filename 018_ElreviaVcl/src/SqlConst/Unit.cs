/*
 * Holds the string constants for SQL connection configuration: ini key names such as driver, host
 * and database entries, transaction isolation tokens, config file and registry setting names, and
 * a long run of resource key strings. Every member is const, so C# compiles each value into every
 * assembly that references it, and changing one means rebuilding those callers. The only runtime
 * behaviour is the static constructor, which forces the Delphi System unit's class constructor to
 * run and then calls the empty en hook.
 */
using System;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
namespace Elrevia.Vcl.SqlConst
{
  /// <summary>
  /// The public instance constructor has an empty body; every member is static or const, so nothing
  /// needs an instance.
  /// </summary>
  public class Unit
  {
    public Unit() {}
    /// <summary>
    /// Names of the two list sections, one for installed drivers and one for installed connections,
    /// as opposed to the per-entry key names that follow.
    /// </summary>
    public const string DRIVERS_KEY = "Installed Drivers";
    public const string CONNECTIONS_KEY = "Installed Connections";
    /// <summary>
    /// Key names are matched as written, including spaces and case, so renaming one changes which
    /// entry a lookup finds. Several differ from their constant names, for example DATABASENAME_KEY
    /// is Database and MAXBLOBSIZE_KEY is BlobSize.
    /// </summary>
    public const string DRIVERNAME_KEY = "DriverName";
    public const string HOSTNAME_KEY = "HostName";
    public const string ROLENAME_KEY = "RoleName";
    public const string DATABASENAME_KEY = "Database";
    public const string MAXBLOBSIZE_KEY = "BlobSize";
    public const string VENDORLIB_KEY = "VendorLib";
    public const string DLLLIB_KEY = "LibraryName";
    public const string GETDRIVERFUNC_KEY = "GetDriverFunc";
    public const string AUTOCOMMIT_KEY = "AutoCommit";
    public const string BLOCKINGMODE_KEY = "BlockingMode";
    public const string WAITONLOCKS_KEY = "WaitOnLocks";
    public const string COMMITRETAIN_KEY = "CommitRetain";
    /// <summary>
    /// Unlike the other key names, this one holds a %s placeholder, so it is a pattern with one
    /// slot to fill rather than a literal key.
    /// </summary>
    public const string TRANSISOLATION_KEY = "%s TransIsolation";
    public const string SQLDIALECT_KEY = "SqlDialect";
    public const string SQLLOCALE_CODE_KEY = "LocaleCode";
    public const string ERROR_RESOURCE_KEY = "ErrorResourceFile";
    public const string SQLSERVER_CHARSET_KEY = "ServerCharSet";
    public const string CONNECTION_STRING = "ConnectionString";
    /// <summary>
    /// These three values are plain lowercase tokens for isolation levels and are kept exactly as
    /// spelled here, so any comparison against them must use the same text.
    /// </summary>
    public const string SREADCOMMITTED = "readcommited";
    public const string SREPEATREAD = "repeatableread";
    public const string SDIRTYREAD = "dirtyread";
    /// <summary>
    /// Setting names for where the driver and connection files are found; both contain spaces and
    /// end in Registry File.
    /// </summary>
    public const string SDRIVERREG_SETTING = "Driver Registry File";
    public const string SCONNECTIONREG_SETTING = "Connection Registry File";
    /// <summary>
    /// Unlike most keys here, these two are upper case with an underscore, and SLocaleCode below is
    /// a short upper-case name that differs from SQLLOCALE_CODE_KEY.
    /// </summary>
    public const string szUSERNAME = "USER_NAME";
    public const string szPASSWORD = "PASSWORD";
    public const string SLocaleCode = "LCID";
    /// <summary>
    /// Further per-connection option names, several of which contain spaces, for example Server
    /// Port and Connection Timeout.
    /// </summary>
    public const string ROWSETSIZE_KEY = "RowsetSize";
    public const string OSAUTHENTICATION = "OS Authentication";
    public const string SERVERPORT = "Server Port";
    public const string MULTITRANSENABLED = "Multiple Transaction";
    public const string TRIMCHAR = "Trim Char";
    public const string CUSTOM_INFO = "Custom String";
    public const string CONN_TIMEOUT = "Connection Timeout";
    /// <summary>
    /// File names only, with no directory part, for the driver and connection ini files.
    /// </summary>
    public const string SDriverConfigFile = "dbxdrivers.ini";
    public const string SConnectionConfigFile = "dbxconnections.ini";
    /// <summary>
    /// Built by joining literal segments with backslashes and starting with one. Because every part
    /// is a constant, the joined string is still a compile-time constant.
    /// </summary>
    public const string SDBEXPRESSREG_SETTING = "\x5C"+"Software"+"\x5C"+"Elrevia"+"\x5C"+"BDS"+"\x5C"+"dbExpress";
    /// <summary>
    /// From here to the end, each constant is marked with TResourceKeyString, and its value is the
    /// namespace, a colon, then the constant's own name. For example, SLoginError holds
    /// Elrevia.Vcl.SqlConst:SLoginError, and a new constant SFoo would follow the same pattern.
    /// </summary>
    [TResourceKeyString()]
    public const string SLoginError = "Elrevia.Vcl.SqlConst:SLoginError";
    [TResourceKeyString()]
    public const string SMonitorActive = "Elrevia.Vcl.SqlConst:SMonitorActive";
    [TResourceKeyString()]
    public const string SMissingConnection = "Elrevia.Vcl.SqlConst:SMissingConnection";
    [TResourceKeyString()]
    public const string SDatabaseOpen = "Elrevia.Vcl.SqlConst:SDatabaseOpen";
    [TResourceKeyString()]
    public const string SDatabaseClosed = "Elrevia.Vcl.SqlConst:SDatabaseClosed";
    [TResourceKeyString()]
    public const string SMissingSQLConnection = "Elrevia.Vcl.SqlConst:SMissingSQLConnection";
    [TResourceKeyString()]
    public const string SConnectionNameMissing = "Elrevia.Vcl.SqlConst:SConnectionNameMissing";
    [TResourceKeyString()]
    public const string SEmptySQLStatement = "Elrevia.Vcl.SqlConst:SEmptySQLStatement";
    [TResourceKeyString()]
    public const string SNoParameterValue = "Elrevia.Vcl.SqlConst:SNoParameterValue";
    [TResourceKeyString()]
    public const string SNoParameterType = "Elrevia.Vcl.SqlConst:SNoParameterType";
    [TResourceKeyString()]
    public const string SParameterTypes = "Elrevia.Vcl.SqlConst:SParameterTypes";
    [TResourceKeyString()]
    public const string SDataTypes = "Elrevia.Vcl.SqlConst:SDataTypes";
    [TResourceKeyString()]
    public const string SResultName = "Elrevia.Vcl.SqlConst:SResultName";
    [TResourceKeyString()]
    public const string SNoTableName = "Elrevia.Vcl.SqlConst:SNoTableName";
    [TResourceKeyString()]
    public const string SNoSqlStatement = "Elrevia.Vcl.SqlConst:SNoSqlStatement";
    [TResourceKeyString()]
    public const string SNoDataSetField = "Elrevia.Vcl.SqlConst:SNoDataSetField";
    [TResourceKeyString()]
    public const string SNoCachedUpdates = "Elrevia.Vcl.SqlConst:SNoCachedUpdates";
    [TResourceKeyString()]
    public const string SMissingDataBaseName = "Elrevia.Vcl.SqlConst:SMissingDataBaseName";
    [TResourceKeyString()]
    public const string SMissingDataSet = "Elrevia.Vcl.SqlConst:SMissingDataSet";
    [TResourceKeyString()]
    public const string SMissingDriverName = "Elrevia.Vcl.SqlConst:SMissingDriverName";
    /// <summary>
    /// The value repeats the constant name exactly, so renaming a constant without changing its
    /// string leaves the two out of step.
    /// </summary>
    [TResourceKeyString()]
    public const string SPrepareError = "Elrevia.Vcl.SqlConst:SPrepareError";
    [TResourceKeyString()]
    public const string SObjectNameError = "Elrevia.Vcl.SqlConst:SObjectNameError";
    [TResourceKeyString()]
    public const string SSQLDataSetOpen = "Elrevia.Vcl.SqlConst:SSQLDataSetOpen";
    [TResourceKeyString()]
    public const string SNoActiveTrans = "Elrevia.Vcl.SqlConst:SNoActiveTrans";
    [TResourceKeyString()]
    public const string SActiveTrans = "Elrevia.Vcl.SqlConst:SActiveTrans";
    [TResourceKeyString()]
    public const string SDllLoadError = "Elrevia.Vcl.SqlConst:SDllLoadError";
    [TResourceKeyString()]
    public const string SDllProcLoadError = "Elrevia.Vcl.SqlConst:SDllProcLoadError";
    [TResourceKeyString()]
    public const string SConnectionEditor = "Elrevia.Vcl.SqlConst:SConnectionEditor";
    [TResourceKeyString()]
    public const string SCommandTextEditor = "Elrevia.Vcl.SqlConst:SCommandTextEditor";
    [TResourceKeyString()]
    public const string SMissingDLLName = "Elrevia.Vcl.SqlConst:SMissingDLLName";
    [TResourceKeyString()]
    public const string SMissingDriverRegFile = "Elrevia.Vcl.SqlConst:SMissingDriverRegFile";
    [TResourceKeyString()]
    public const string STableNameNotFound = "Elrevia.Vcl.SqlConst:STableNameNotFound";
    [TResourceKeyString()]
    public const string SNoCursor = "Elrevia.Vcl.SqlConst:SNoCursor";
    [TResourceKeyString()]
    public const string SMetaDataOpenError = "Elrevia.Vcl.SqlConst:SMetaDataOpenError";
    [TResourceKeyString()]
    public const string SErrorMappingError = "Elrevia.Vcl.SqlConst:SErrorMappingError";
    [TResourceKeyString()]
    public const string SStoredProcsNotSupported = "Elrevia.Vcl.SqlConst:SStoredProcsNotSupported";
    [TResourceKeyString()]
    public const string SPackagesNotSupported = "Elrevia.Vcl.SqlConst:SPackagesNotSupported";
    /// <summary>
    /// Upper-case names from here through SDBXNOCURSOR follow the same namespace-colon-name rule as
    /// the mixed-case ones above.
    /// </summary>
    [TResourceKeyString()]
    public const string SDBXUNKNOWNERROR = "Elrevia.Vcl.SqlConst:SDBXUNKNOWNERROR";
    [TResourceKeyString()]
    public const string SDBXNOCONNECTION = "Elrevia.Vcl.SqlConst:SDBXNOCONNECTION";
    [TResourceKeyString()]
    public const string SDBXNOMETAOBJECT = "Elrevia.Vcl.SqlConst:SDBXNOMETAOBJECT";
    [TResourceKeyString()]
    public const string SDBXNOCOMMAND = "Elrevia.Vcl.SqlConst:SDBXNOCOMMAND";
    [TResourceKeyString()]
    public const string SDBXNOCURSOR = "Elrevia.Vcl.SqlConst:SDBXNOCURSOR";
    /// <summary>
    /// This run of upper-case keys, through SSQLERROR, keeps the same pattern, each value ending
    /// with the constant's own name.
    /// </summary>
    [TResourceKeyString()]
    public const string SNOERROR = "Elrevia.Vcl.SqlConst:SNOERROR";
    [TResourceKeyString()]
    public const string SWARNING = "Elrevia.Vcl.SqlConst:SWARNING";
    [TResourceKeyString()]
    public const string SNOMEMORY = "Elrevia.Vcl.SqlConst:SNOMEMORY";
    [TResourceKeyString()]
    public const string SINVALIDFLDTYPE = "Elrevia.Vcl.SqlConst:SINVALIDFLDTYPE";
    [TResourceKeyString()]
    public const string SINVALIDHNDL = "Elrevia.Vcl.SqlConst:SINVALIDHNDL";
    [TResourceKeyString()]
    public const string SNOTSUPPORTED = "Elrevia.Vcl.SqlConst:SNOTSUPPORTED";
    [TResourceKeyString()]
    public const string SINVALIDTIME = "Elrevia.Vcl.SqlConst:SINVALIDTIME";
    [TResourceKeyString()]
    public const string SINVALIDXLATION = "Elrevia.Vcl.SqlConst:SINVALIDXLATION";
    [TResourceKeyString()]
    public const string SOUTOFRANGE = "Elrevia.Vcl.SqlConst:SOUTOFRANGE";
    [TResourceKeyString()]
    public const string SINVALIDPARAM = "Elrevia.Vcl.SqlConst:SINVALIDPARAM";
    [TResourceKeyString()]
    public const string SEOF = "Elrevia.Vcl.SqlConst:SEOF";
    [TResourceKeyString()]
    public const string SSQLPARAMNOTSET = "Elrevia.Vcl.SqlConst:SSQLPARAMNOTSET";
    [TResourceKeyString()]
    public const string SINVALIDUSRPASS = "Elrevia.Vcl.SqlConst:SINVALIDUSRPASS";
    [TResourceKeyString()]
    public const string SINVALIDPRECISION = "Elrevia.Vcl.SqlConst:SINVALIDPRECISION";
    [TResourceKeyString()]
    public const string SINVALIDLEN = "Elrevia.Vcl.SqlConst:SINVALIDLEN";
    [TResourceKeyString()]
    public const string SINVALIDXISOLEVEL = "Elrevia.Vcl.SqlConst:SINVALIDXISOLEVEL";
    [TResourceKeyString()]
    public const string SINVALIDTXNID = "Elrevia.Vcl.SqlConst:SINVALIDTXNID";
    [TResourceKeyString()]
    public const string SDUPLICATETXNID = "Elrevia.Vcl.SqlConst:SDUPLICATETXNID";
    [TResourceKeyString()]
    public const string SDRIVERRESTRICTED = "Elrevia.Vcl.SqlConst:SDRIVERRESTRICTED";
    [TResourceKeyString()]
    public const string SLOCALTRANSACTIVE = "Elrevia.Vcl.SqlConst:SLOCALTRANSACTIVE";
    [TResourceKeyString()]
    public const string SMULTIPLETRANSNOTENABLED = "Elrevia.Vcl.SqlConst:SMULTIPLETRANSNOTENABLED";
    [TResourceKeyString()]
    public const string SCONNECTIONFAILED = "Elrevia.Vcl.SqlConst:SCONNECTIONFAILED";
    [TResourceKeyString()]
    public const string SDRIVERINITFAILED = "Elrevia.Vcl.SqlConst:SDRIVERINITFAILED";
    [TResourceKeyString()]
    public const string SOPTLOCKFAILED = "Elrevia.Vcl.SqlConst:SOPTLOCKFAILED";
    [TResourceKeyString()]
    public const string SINVALIDREF = "Elrevia.Vcl.SqlConst:SINVALIDREF";
    [TResourceKeyString()]
    public const string SNOTABLE = "Elrevia.Vcl.SqlConst:SNOTABLE";
    [TResourceKeyString()]
    public const string SNODATA = "Elrevia.Vcl.SqlConst:SNODATA";
    [TResourceKeyString()]
    public const string SSQLERROR = "Elrevia.Vcl.SqlConst:SSQLERROR";
    /// <summary>
    /// These two keys differ only in their middle part, so the full constant name must be used to
    /// tell them apart.
    /// </summary>
    [TResourceKeyString()]
    public const string SDBXError = "Elrevia.Vcl.SqlConst:SDBXError";
    [TResourceKeyString()]
    public const string SSQLServerError = "Elrevia.Vcl.SqlConst:SSQLServerError";
    /// <summary>
    /// Keys about config files: moving one, one that is absent, and a driver not found in the file.
    /// </summary>
    [TResourceKeyString()]
    public const string SConfFileMoveError = "Elrevia.Vcl.SqlConst:SConfFileMoveError";
    [TResourceKeyString()]
    public const string SMissingConfFile = "Elrevia.Vcl.SqlConst:SMissingConfFile";
    [TResourceKeyString()]
    public const string SObjectViewNotTrue = "Elrevia.Vcl.SqlConst:SObjectViewNotTrue";
    [TResourceKeyString()]
    public const string SDriverNotInConfigFile = "Elrevia.Vcl.SqlConst:SDriverNotInConfigFile";
    [TResourceKeyString()]
    public const string SObjectTypenameRequired = "Elrevia.Vcl.SqlConst:SObjectTypenameRequired";
    [TResourceKeyString()]
    public const string SCannotCreateFile = "Elrevia.Vcl.SqlConst:SCannotCreateFile";
    /// <summary>
    /// Keys for dialog caption and filter text, followed by one for a log file filter.
    /// </summary>
    [TResourceKeyString()]
    public const string SDlgOpenCaption = "Elrevia.Vcl.SqlConst:SDlgOpenCaption";
    [TResourceKeyString()]
    public const string SDlgFilterTxt = "Elrevia.Vcl.SqlConst:SDlgFilterTxt";
    [TResourceKeyString()]
    public const string SLogFileFilter = "Elrevia.Vcl.SqlConst:SLogFileFilter";
    /// <summary>
    /// This is the last resource key; any new one placed after it should also carry the
    /// TResourceKeyString attribute.
    /// </summary>
    [TResourceKeyString()]
    public const string SCircularProvider = "Elrevia.Vcl.SqlConst:SCircularProvider";
    /// <summary>
    /// Forces the Delphi System unit's static constructor to run before en is called. DBConnAdmin's
    /// static constructor in turn triggers this one through RunClassConstructor.
    /// </summary>
    static Unit()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      en();
    }
    /// <summary>
    /// Empty hook called last by the static constructor; calling it from elsewhere runs no code.
    /// </summary>
    public static void en()
    {
    }
  }
}
