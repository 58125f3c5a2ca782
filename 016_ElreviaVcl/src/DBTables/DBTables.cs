using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.BDE;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Microsoft.Win32;
using System;

namespace Elrevia.Vcl.DBTables
{
    #region Enums

    /// <summary>
    /// Lock kind at component level. Values start at 0 for a read lock, unlike DBILockType where 0
    /// is no lock, so the two must be mapped explicitly.
    /// </summary>
    public enum TLockType : byte
    {
        ltReadLock = 0,
        ltWriteLock = 1
    }

    /// <summary>
    /// Component-level isolation. Values line up with eXILType (0 dirty read, 1 read committed, 2
    /// repeatable read), which lets a direct numeric cast carry one into the other.
    /// </summary>
    public enum TTransIsolation : byte
    {
        tiDirtyRead = 0,
        tiReadCommitted = 1,
        tiRepeatableRead = 2
    }

    /// <summary>
    /// Table format. The default of 0 leaves the choice of format to other settings.
    /// </summary>
    public enum TTableType : byte
    {
        ttDefault = 0,

        /// <summary>
        /// Paradox 3.5
        /// </summary>
        ttParadox = 1,

        /// <summary>
        /// dBase for Windows
        /// </summary>
        ttDBase = 2,

        /// <summary>
        /// FoxPro
        /// </summary>
        ttFoxPro = 3,

        /// <summary>
        /// Character-delimited
        /// </summary>
        ttASCII = 4
    }

    /// <summary>
    /// Kind of record numbering a table supports.
    /// </summary>
    public enum TRecNoStatus : byte
    {
        /// <summary>
        /// dBase-style physical record numbers.
        /// </summary>
        rnDbase = 0,
        /// <summary>
        /// Paradox-style sequence numbers.
        /// </summary>
        rnParadox = 1,
        /// <summary>
        /// Record numbers are not available.
        /// </summary>
        rnNotSupported = 2
    }

    /// <summary>
    /// Ordinal of each trace option. Each value n corresponds to bit 1 shl n in TTraceFlags; for
    /// example tfStmt = 3 maps to 0x0008. Both enums must be changed together.
    /// </summary>
    public enum TTraceFlag : byte
    {
        /// <summary>
        /// Log for each query prepare
        /// </summary>
        tfQPrepare = 0,

        /// <summary>
        /// Log for each query execution
        /// </summary>
        tfQExecute = 1,

        /// <summary>
        /// Log for each error
        /// </summary>
        tfError = 2,

        /// <summary>
        /// Log for every SQL statement executed on server
        /// </summary>
        tfStmt = 3,

        /// <summary>
        /// Log for every connect/disconnect
        /// </summary>
        tfConnect = 4,

        /// <summary>
        /// Log for every SQL transaction execution
        /// </summary>
        tfTransact = 5,

        /// <summary>
        /// Log for every blob (all types) post/get
        /// </summary>
        tfBlob = 6,

        /// <summary>
        /// Log miscellaneous server type specific information
        /// </summary>
        tfMisc = 7,

        /// <summary>
        /// Log vendor calls
        /// </summary>
        tfVendor = 8,

        /// <summary>
        /// Log application parameters
        /// </summary>
        tfDataIn = 9,

        /// <summary>
        /// Log dataset parameters
        /// </summary>
        tfDataOut = 10
    }

    /// <summary>
    /// Set form of TTraceFlag. Each bit is 1 shl of that member's ordinal, so tfError (2) is
    /// 0x0004. Combine options with bitwise OR; zero means no tracing.
    /// </summary>
    [Serializable]
    [TSetElementType(typeof(TTraceFlag))]
    [Flags]
    public enum TTraceFlags : ushort 
    {
        /// <summary>
        /// Bit 0.
        /// </summary>
        tfQPrepare = 0x0001,			
        tfQExecute = 0x0002,			
        tfError    = 0x0004,	
        tfStmt     = 0x0008,			
        tfConnect  = 0x0010,		
        tfTransact = 0x0020,		
        tfBlob     = 0x0040,			
        tfMisc     = 0x0080,		
        tfVendor   = 0x0100,	
        tfDataIn   = 0x0200,			
        /// <summary>
        /// Bit 10, the highest flag; ushort leaves room for bits 11 to 15.
        /// </summary>
        tfDataOut  = 0x0400			
    }

    /// <summary>
    /// How query parameters are matched: by name or by position.
    /// </summary>
    public enum TParamBindMode : byte
    {
        /// <summary>
        /// Match parameters by name.
        /// </summary>
        pbByName = 0,
        /// <summary>
        /// Match parameters by position.
        /// </summary>
        pbByNumber = 1
    }

    /// <summary>
    /// Configuration modes for a database schema
    /// </summary>
    public enum TConfigModes : byte
    {
        /// <summary>
        /// Ordinals 0 to 2; TConfigMode holds the matching bits 1 shl n.
        /// </summary>
        cfmVirtual,
        cfmPersistent,
        cfmSession
    }

    /// <summary>
    /// Set form of TConfigModes. Bit 1 shl n stands for ordinal n, for example cfmSession = 2 maps
    /// to 0x04. Zero is the empty set.
    /// </summary>
    [Serializable]
    [TSetElementType(typeof(TConfigModes))]
    [Flags]
    public enum TConfigMode : byte
    {
        /// <summary>
        /// Ordinal 0 maps to bit 0.
        /// </summary>
        cfmVirtual = 0x01,
        cfmPersistent = 0x02,
        cfmSession = 0x04
    }

    /// <summary>
    /// Specifies the key to be used in setting table ranges
    /// </summary>
    public enum TKeyIndex : byte
    {
        /// <summary>
        /// Ordinals follow declaration order starting at 0; inserting a member shifts every later
        /// value.
        /// </summary>
        kiLookup,
        kiRangeStart,
        kiRangeEnd,
        kiCurRangeStart,
        kiCurRangeEnd,
        kiSave
    }

    /// <summary>
    /// Component batch mode. Declaration order gives 0 to 4, matching eBATMode numerically, with
    /// batDelete corresponding to batchSUBTRACT.
    /// </summary>
    public enum TBatchMode : byte
    {
        batAppend,
        batUpdate,
        batAppendUpdate,
        batDelete,
        batCopy
    }

    /// <summary>
    /// When a finalize notification is raised: before or after the list is finalized.
    /// </summary>
    public enum TFinalizeNotifyKind : byte
    {
        fnBeforeFinalizeList,
        fnAfterFinalizeList
    } 
    #endregion

    #region Events

    /// <summary>
    /// TDatabase-level event handling for database access logging
    /// </summary>
    public enum TDatabaseEvent : byte
    {
        /// <summary>
        /// Database open
        /// </summary>
        dbOpen,

        /// <summary>
        /// Database close
        /// </summary>
        dbClose,

        /// <summary>
        /// Database connection has been added
        /// </summary>
        dbAdd,

        /// <summary>
        /// Database connection has been removed
        /// </summary>
        dbRemove,

        /// <summary>
        /// Alias has been added
        /// </summary>
        dbAddAlias,

        /// <summary>
        /// Alias has been removed
        /// </summary>
        dbDeleteAlias,

        /// <summary>
        /// Database driver has been added
        /// </summary>
		dbAddDriver,

        /// <summary>
        /// Database driver has been deleted
        /// </summary>
        dbDeleteDriver
    }

    /// <summary>
    /// Password request handler. Continue is passed by reference; the handler sets it to decide
    /// whether processing goes on.
    /// </summary>
    public delegate void TPasswordEvent(object Sender, ref bool Continue);
    /// <summary>
    /// Notification of a TDatabaseEvent. Param has no fixed type and depends on the event.
    /// </summary>
    public delegate void TDatabaseNotifyEvent(TDatabaseEvent DBEvent, object Param);
    /// <summary>
    /// Login handler. It fills LoginParams with the values used to connect.
    /// </summary>
    public delegate void TDatabaseLoginEvent(TDatabase Database, TStrings LoginParams);
    /// <summary>
    /// Managed form of an engine callback. CBInfo points to engine-owned memory, and the returned
    /// CBRType is passed back to the engine.
    /// </summary>
    public delegate Elrevia.Vcl.BDE.CBRType TBDECallbackEvent(IntPtr CBInfo);
    /// <summary>
    /// Handler with no arguments, raised for finalize notifications.
    /// </summary>
    public delegate void TFinalizeNotifyProc();


    #endregion
}
