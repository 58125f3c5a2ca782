/*
 * Declares value types shared by the client code: a one-field struct around a pointer-sized
 * integer, a byte-backed list of client error codes, and pairs of enums. In each pair, an ordinal
 * enum is mirrored by a [Flags] enum whose bit for each member is 1 shifted left by that member's
 * ordinal, so a set of members fits in one integer. For example, tfBlob has ordinal 7 in
 * TTraceFlag and value 128 = 1 << 7 in TTraceFlags. The TSetElementType attribute names the
 * ordinal enum that each flags enum mirrors.
 */
using System;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.IB
{
  /// <summary>
  /// Auto layout lets the runtime reorder fields, and platform invoke cannot marshal such a struct
  /// by value, so it stays managed-only.
  /// </summary>
  [StructLayout(LayoutKind.Auto)]
  internal struct PointerHolder
  {
    /// <summary>
    /// nint is 4 bytes in a 32-bit process and 8 bytes in a 64-bit one.
    /// </summary>
    public nint Value;
  }
  /// <summary>
  /// Members take ordinals 0 upward in declaration order, so ibxeUnknownError is 0. Inserting a
  /// member anywhere but the end shifts every later value. The last ordinal stays far below the
  /// byte limit of 255.
  /// </summary>
  public enum TIBClientError : byte
  {
    ibxeUnknownError,
    ibxeInterBaseMissing,
    ibxeInterBaseInstallMissing,
    ibxeIB60feature,
    ibxeNotSupported,
    ibxeNotPermitted,
    ibxeFileAccessError,
    ibxeConnectionTimeout,
    ibxeCannotSetDatabase,
    ibxeCannotSetTransaction,
    ibxeOperationCancelled,
    ibxeDPBConstantNotSupported,
    ibxeDPBConstantUnknown,
    ibxeTPBConstantNotSupported,
    ibxeTPBConstantUnknown,
    ibxeDatabaseClosed,
    ibxeDatabaseOpen,
    ibxeDatabaseNameMissing,
    ibxeNotInTransaction,
    ibxeInTransaction,
    ibxeTimeoutNegative,
    ibxeNoDatabasesInTransaction,
    ibxeUpdateWrongDB,
    ibxeUpdateWrongTR,
    ibxeDatabaseNotAssigned,
    ibxeTransactionNotAssigned,
    ibxeXSQLDAIndexOutOfRange,
    ibxeXSQLDANameDoesNotExist,
    ibxeEOF,
    ibxeBOF,
    ibxeInvalidStatementHandle,
    ibxeSQLOpen,
    ibxeSQLClosed,
    ibxeDatasetOpen,
    ibxeDatasetClosed,
    ibxeUnknownSQLDataType,
    ibxeInvalidColumnIndex,
    ibxeInvalidParamColumnIndex,
    ibxeInvalidDataConversion,
    ibxeColumnIsNotNullable,
    ibxeBlobCannotBeRead,
    ibxeBlobCannotBeWritten,
    ibxeEmptyQuery,
    ibxeCannotOpenNonSQLSelect,
    ibxeNoFieldAccess,
    ibxeFieldReadOnly,
    ibxeFieldNotFound,
    ibxeNotEditing,
    ibxeCannotInsert,
    ibxeCannotPost,
    ibxeCannotUpdate,
    ibxeCannotDelete,
    ibxeCannotRefresh,
    ibxeBufferNotSet,
    ibxeCircularReference,
    ibxeSQLParseError,
    ibxeUserAbort,
    ibxeDataSetUniDirectional,
    ibxeCannotCreateSharedResource,
    ibxeWindowsAPIError,
    ibxeColumnListsDontMatch,
    ibxeColumnTypesDontMatch,
    ibxeCantEndSharedTransaction,
    ibxeFieldUnsupportedType,
    ibxeCircularDataLink,
    ibxeEmptySQLStatement,
    ibxeIsASelectStatement,
    ibxeRequiredParamNotSet,
    ibxeNoStoredProcName,
    ibxeIsAExecuteProcedure,
    ibxeUpdateFailed,
    ibxeNotCachedUpdates,
    ibxeNotLiveRequest,
    ibxeNoProvider,
    ibxeNoRecordsAffected,
    ibxeNoTableName,
    ibxeCannotCreatePrimaryIndex,
    ibxeCannotDropSystemIndex,
    ibxeTableNameMismatch,
    ibxeIndexFieldMissing,
    ibxeInvalidCancellation,
    ibxeInvalidEvent,
    ibxeMaximumEvents,
    ibxeNoEventsRegistered,
    ibxeInvalidQueueing,
    ibxeInvalidRegistration,
    ibxeInvalidBatchMove,
    ibxeSQLDialectInvalid,
    ibxeSPBConstantNotSupported,
    ibxeSPBConstantUnknown,
    ibxeServiceActive,
    ibxeServiceInActive,
    ibxeServerNameMissing,
    ibxeQueryParamsError,
    ibxeStartParamsError,
    ibxeOutputParsingError,
    ibxeUseSpecificProcedures,
    ibxeSQLMonitorAlreadyPresent,
    ibxeCantPrintValue,
    ibxeEOFReached,
    ibxeEOFInComment,
    ibxeEOFInString,
    ibxeParamNameExpected,
    /// <summary>
    /// ibxeSuccess has a non-zero ordinal, so a default (zero) value of this enum means
    /// ibxeUnknownError, not success.
    /// </summary>
    ibxeSuccess,
    ibxeDelphiException,
    ibxeNoOptionsSet,
    ibxeNoDestinationDirectory,
    ibxeNosourceDirectory,
    ibxeNoUninstallFile,
    ibxeOptionNeedsClient,
    ibxeOptionNeedsServer,
    ibxeInvalidOption,
    ibxeInvalidOnErrorResult,
    ibxeInvalidOnStatusResult,
    ibxeDPBConstantUnknownEx,
    ibxeTPBConstantUnknownEx,
    ibxeUnknownPlan,
    ibxeFieldSizeMismatch,
    ibxeEventAlreadyRegistered,
    ibxeStringTooLarge,
    ibxeIB65feature,
    ibxeIB70Feature
  }
  public enum TIBDataBaseErrorMessage : byte
  {
    ShowSQLCode,ShowIBMessage,ShowSQLMessage
  }
  /// <summary>
  /// ShowSQLCode (ordinal 0) maps to 1 and ShowSQLMessage (ordinal 2) maps to 4, so all three
  /// options together give 7.
  /// </summary>
  [Serializable]
  [Elrevia.Delphi.System.TSetElementType(typeof(TIBDataBaseErrorMessage))]
  [Flags]
  public enum TIBDataBaseErrorMessages : byte
  {
    ShowSQLCode = 1,
    ShowIBMessage = 2,
    ShowSQLMessage = 4
  }
  public enum TTraceFlag : byte
  {
    tfQPrepare,tfQExecute,tfQFetch,tfError,tfStmt,tfConnect,tfTransact,tfBlob,tfService,tfMisc
  }
  /// <summary>
  /// The base type is ushort because tfMisc (ordinal 9) maps to 512, which is past a byte's maximum
  /// of 255.
  /// </summary>
  [Serializable]
  [Flags]
  [Elrevia.Delphi.System.TSetElementType(typeof(TTraceFlag))]
  public enum TTraceFlags : ushort
  {
    tfQPrepare = 1,
    tfQExecute = 2,
    tfQFetch = 4,
    tfError = 8,
    tfStmt = 16,
    tfConnect = 32,
    tfTransact = 64,
    tfBlob = 128,
    tfService = 256,
    tfMisc = 512
  }
}
