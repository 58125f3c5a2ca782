/*
 * Declares the types that a dataset's cached-update and live-edit handling uses. These are
 * internal structs holding native buffer pointers, enums for update status, update actions,
 * generator timing and live modes, and callbacks. Both update callbacks take the action by ref, so
 * a handler's assignment reaches the caller. Each flags enum maps a member's ordinal to a bit: for
 * example, cusDeleted (ordinal 3) becomes 8.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Db;

namespace Elrevia.Vcl.IBCustomDataSet
{
  public delegate IProviderSupport ProviderSupportResolver(TIBCustomDataSet DataSet);
  [StructLayout(LayoutKind.Auto)]
  internal struct CachedUpdateRecord
  {
    public nint Buffer;
    public TUpdateKind UpdateKind;
    public TIBUpdateAction UpdateAction;
    public bool bRecordsSkipped;
  }
  [StructLayout(LayoutKind.Auto)]
  internal struct RecordBuffers
  {
    /// <summary>
    /// Keeps the current buffer pointer next to the old one, so that both the edited and the prior
    /// record images stay reachable together.
    /// </summary>
    public nint Buffer;
    public nint OldBuffer;
  }
  public enum TCachedUpdateStatus : byte
  {
    cusUnmodified,cusModified,cusInserted,cusDeleted,cusUninserted
  }
  public enum TIBGeneratorApplyEvent : byte
  {
    gamOnNewRecord,gamOnPost,gamOnServer
  }
  public enum TIBUpdateAction : byte
  {
    uaFail,uaAbort,uaSkip,uaRetry,uaApply,uaApplied
  }
  /// <summary>
  /// The handler also gets the EDatabaseError that was raised for this update kind.
  /// </summary>
  public delegate void TIBUpdateErrorEvent(TDataSet DataSet, EDatabaseError E, TUpdateKind UpdateKind, ref TIBUpdateAction UpdateAction);
  public delegate void TIBUpdateRecordEvent(TDataSet DataSet, TUpdateKind UpdateKind, ref TIBUpdateAction UpdateAction);
  [Serializable]
  [Elrevia.Delphi.System.TSetElementType(typeof(TCachedUpdateStatus))]
  [Flags]
  public enum TIBUpdateRecordTypes : byte
  {
    /// <summary>
    /// cusUninserted (ordinal 4) maps to 16, and all five together give 31.
    /// </summary>
    cusUnmodified = 1,
    cusModified = 2,
    cusInserted = 4,
    cusDeleted = 8,
    cusUninserted = 16
  }
  public enum TLiveMode : byte
  {
    lmInsert,lmModify,lmDelete,lmRefresh
  }
  [Serializable]
  [Flags]
  [Elrevia.Delphi.System.TSetElementType(typeof(TLiveMode))]
  public enum TLiveModes : byte
  {
    /// <summary>
    /// lmRefresh (ordinal 3) maps to 8, and a set of insert and delete is 1 | 4 = 5.
    /// </summary>
    lmInsert = 1,
    lmModify = 2,
    lmDelete = 4,
    lmRefresh = 8
  }
}
